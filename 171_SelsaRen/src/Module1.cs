/*
 * Reads fixed-layout records through raw pointers. For every record type here, GetData returns the
 * address 16 bytes in. Per-type overloads report a byte length, a stored length, an ea tag and an
 * off-row flag, and in every overload shown the stored length equals the length. Most Visit
 * overloads read one record, build a managed SQL value from it (SqlInt32, SqlMoney,
 * DateTimeOffset, SqlXml and so on), and pass it to an a or b overload with the visitor pointer
 * moved back by a fixed amount. The visitor memory holds 32-bit GCHandle values, one leading to a
 * Row and one that receives a created field, so all offsets must match the struct layouts exactly.
 */
using System;

internal unsafe partial class Module1
{
    /// <summary>
    /// GetLength(sn) calls ewy on the aoh embedded 16 bytes into an sn, so that overload and this
    /// one report the same count for the same aoh.
    /// </summary>
    internal static unsafe uint GetLength(aoh* self)
    {
        return ewy(self);
    }
    /// <summary>
    /// GetLength(qm) calls d on the abt at offset 16, so a qm reports exactly what this overload
    /// returns for its embedded abt.
    /// </summary>
    internal static unsafe uint GetLength(abt* self)
    {
        return d(self);
    }
    /// <summary>
    /// The leading signed 32-bit int is reinterpreted as uint, so a stored -1 comes back as
    /// 4294967295 rather than failing.
    /// </summary>
    internal static unsafe uint GetLength(f5* self)
    {
        return (uint)(*(int*)self);
    }
    /// <summary>
    /// Reads the same leading int as the f5 overload. Visit(ado) casts the f5* returned by fba to
    /// fq*, and the length stays readable through either overload.
    /// </summary>
    internal static unsafe uint GetLength(fq* self)
    {
        return (uint)(*(int*)self);
    }
    /// <summary>
    /// Same rule as the f5 and fq overloads: the first 32-bit word, reinterpreted as unsigned.
    /// </summary>
    internal static unsafe uint GetLength(ct* self)
    {
        return (uint)(*(int*)self);
    }
    /// <summary>
    /// Builds a NullFieldImplementation and hands it back through a GCHandle instead of a return
    /// value. The int at offset 132 is turned back into a GCHandle whose Target must be a Row, or
    /// the cast throws InvalidCastException. The address at offset 136 goes in as an a1k*. The int
    /// at offset 144 is the handle whose Target receives the new field. Both handles are kept as
    /// 32-bit ints and widened through IntPtr(int) before conversion. A zero handle value makes the
    /// GCHandle conversion throw InvalidOperationException.
    /// </summary>
    internal static unsafe void CreateNullField(SelsaRen.Backup.FieldFactoryVisitor* visitor)
    {
        IntPtr resultHandlePointer;
        SelsaRen.Backup.Field field;
        var rowHandlePointer = new IntPtr(*(int*)(((sbyte*)visitor)+132));
        System.Runtime.InteropServices.GCHandle resultHandle;
        var rowHandle = (System.Runtime.InteropServices.GCHandle)rowHandlePointer;
        field = new SelsaRen.Backup.NullFieldImplementation((SelsaRen.Backup.Row)rowHandle.Target, (a1k*)(((sbyte*)visitor)+136));
        resultHandlePointer = new IntPtr(*(int*)(((sbyte*)visitor)+144));
        resultHandle = (System.Runtime.InteropServices.GCHandle)resultHandlePointer;
        // The result handle at offset 144 must already be allocated before the call, since
        // assigning Target is the only way the new field leaves this method.
        resultHandle.Target = field;
    }
    /// <summary>
    /// The azq value is never read: any azq record yields a null field. The pointer is moved back 4
    /// bytes first, so CreateNullField's offsets 132, 136 and 144 land 128, 132 and 140 bytes past
    /// the pointer given here.
    /// </summary>
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, azq* value)
    {
        CreateNullField((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-4));
    }
    /// <summary>
    /// Passes the 64-bit integer at offset 16, where GetData(akc) points. Each Visit overload
    /// subtracts its own fixed amount from the visitor pointer, here 8; using another overload's
    /// amount would make the callee read visitor fields at the wrong addresses.
    /// </summary>
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, akc* value)
    {
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-8), *(long*)(((sbyte*)value)+16));
    }
    /// <summary>
    /// Any nonzero byte at offset 16 becomes true, so stored values 1 and 255 both map to true and
    /// only 0 maps to false.
    /// </summary>
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, uu* value)
    {
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-16), (*(sbyte*)(((sbyte*)value)+16) != 0));
    }
    /// <summary>
    /// Passes two addresses instead of a value: the atw at offset 8, which lies before the payload,
    /// and the aoh at offset 16 whose length GetLength(sn) reports.
    /// </summary>
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, sn* value)
    {
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-20), (atw*)(((sbyte*)value)+8), (aoh*)(((sbyte*)value)+16));
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, ail* value)
    {
        System.DateTime date;
        // ewa turns the 3-byte payload at offset 16 into a tick count. System.DateTime reads it as
        // 100-nanosecond ticks, and a count outside DateTime's range makes the constructor throw
        // ArgumentOutOfRangeException.
        var ticks = ewa((agn*)(((sbyte*)value)+16));
        date = new System.DateTime(ticks);
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-24), date);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, ts* value)
    {
        // The int at offset 20 becomes SqlDateTime's day count and the int at offset 16 its time
        // ticks, so the second half of the 8-byte payload is read first. Swapping them would give
        // a different moment or a range exception.
        var dateTime = new System.Data.SqlTypes.SqlDateTime(*(int*)(((sbyte*)value)+20), *(int*)(((sbyte*)value)+16));
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-28), dateTime);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, aw2* value)
    {
        System.DateTime dateTime;
        // Same construction as Visit(ail), but the ticks come from ewf on the tu at offset 16, the
        // record whose length follows the scale byte at offset 19.
        var ticks = ewf((tu*)(((sbyte*)value)+16));
        dateTime = new System.DateTime(ticks);
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-32), dateTime);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, df* value)
    {
        System.DateTimeOffset dateTimeOffset;
        // The offset is the signed 16-bit count of minutes at offset 26. DateTimeOffset accepts
        // only offsets within plus or minus 14 hours, so larger values make ToOffset throw.
        var offset = System.TimeSpan.FromMinutes(*(short*)(((sbyte*)value)+26));
        // The ticks are first pinned to a zero offset, and ToOffset then only changes how that
        // instant is shown. For example, ticks for 10:00 with 120 stored at offset 26 give 12:00
        // +02:00, the same instant.
        dateTimeOffset = new System.DateTimeOffset(ewf((tu*)(((sbyte*)value)+16)), System.TimeSpan.Zero).ToOffset(offset);
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-36), dateTimeOffset);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, jp* value)
    {
        // Passes the address of the auo at offset 16. The length at offset 36 is not passed.
        // Visit(lq) does the same and differs only in its 68-byte shift.
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-40), (auo*)(((sbyte*)value)+16));
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, apf* value)
    {
        // Wraps the 8-byte double at offset 16, the size GetLength(apf) reports, in a SqlDouble.
        var number = new System.Data.SqlTypes.SqlDouble(*(double*)(((sbyte*)value)+16));
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-44), number);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, nz* value)
    {
        // Reads the 4-byte int that GetLength(nz) reports and passes it with a 52-byte pointer
        // shift.
        var number = new System.Data.SqlTypes.SqlInt32(*(int*)(((sbyte*)value)+16));
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-52), number);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, aun* value)
    {
        // The stored 64-bit integer counts ten-thousandths, so raw 123456 becomes 12.3456.
        var scaleFactor = (decimal)10000;
        var rawAmount = *(long*)(((sbyte*)value)+16);
        System.Data.SqlTypes.SqlMoney money;
        decimal amount;
        var divisor = scaleFactor;
        // Dividing in decimal keeps all four places exact. Any long divided by 10000 lies within
        // SqlMoney's range, so the constructor below cannot overflow here.
        amount = decimal.Divide((decimal)rawAmount, divisor);
        money = new System.Data.SqlTypes.SqlMoney(amount);
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-56), money);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, lq* value)
    {
        // Same layout and call as Visit(jp): the auo address at offset 16 passes unchanged, and
        // only the visitor shift of 68 differs.
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-68), (auo*)(((sbyte*)value)+16));
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, ao1* value)
    {
        // Wraps the 4-byte float at offset 16 in SqlSingle, matching the 4 bytes GetLength(ao1)
        // reports.
        var number = new System.Data.SqlTypes.SqlSingle(*(float*)(((sbyte*)value)+16));
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-76), number);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, xo* value)
    {
        // The ushort at offset 18 becomes the day count. The ushort at offset 16, multiplied by
        // 18000, becomes the time ticks. SqlDateTime counts time in 1/300-second ticks, so 18000
        // (60 × 300) turns minutes into ticks: a stored 90 gives 1620000 ticks, 01:30. The int
        // product peaks below 1.2 billion and does not overflow. A value of 1440 or more reaches a
        // full day of ticks, which SqlDateTime rejects.
        var dateTime = new System.Data.SqlTypes.SqlDateTime(*(ushort*)(((sbyte*)value)+18), *(ushort*)(((sbyte*)value)+16)*18000);
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-80), dateTime);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, a0p* value)
    {
        // Wraps the signed 16-bit value at offset 16 in SqlInt16, the 2 bytes GetLength(a0p)
        // reports.
        var number = new System.Data.SqlTypes.SqlInt16(*(short*)(((sbyte*)value)+16));
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-84), number);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, et* value)
    {
        var scaleFactor = (decimal)10000;
        // Like Visit(aun), but the stored amount is a 32-bit int widened to long before scaling,
        // so raw -50000 becomes -5.0000.
        var rawAmount = (long)*(int*)(((sbyte*)value)+16);
        System.Data.SqlTypes.SqlMoney money;
        decimal amount;
        var divisor = scaleFactor;
        amount = decimal.Divide((decimal)rawAmount, divisor);
        money = new System.Data.SqlTypes.SqlMoney(amount);
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-88), money);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, bf* value)
    {
        // Unlike the other overloads, this passes the whole bf record to b, not its payload;
        // GetVariant(bf) is the way to reach the g6 at offset 16.
        b((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-92), value);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, rw* value)
    {
        // b on the alo at offset 16 yields a tick count that TimeSpan reads as 100-nanosecond
        // units, so 36000000000 ticks is one hour.
        var time = System.TimeSpan.FromTicks(b((alo*)(((sbyte*)value)+16)));
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-100), time);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, a0a* value)
    {
        // Wraps the single unsigned byte at offset 16 in SqlByte.
        var number = new System.Data.SqlTypes.SqlByte(*(byte*)(((sbyte*)value)+16));
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-108), number);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, af1* value)
    {
        System.Data.SqlTypes.SqlGuid sqlGuid;
        // The 16-byte cb at offset 16 is dereferenced and passed by value to a, and the result is
        // then wrapped in SqlGuid.
        var guid = a(*(cb*)(((sbyte*)value)+16));
        sqlGuid = new System.Data.SqlTypes.SqlGuid(guid);
        a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-112), sqlGuid);
    }
    internal static unsafe void Visit(SelsaRen.Backup.FieldFactoryVisitor* visitor, ado* value)
    {
        f5* binaryData;
        // Chooses between two sources for the same SqlXml. The byte at offset 100 is the one that
        // the IsOffRow overloads for a1b, rx, aa1, k and al4 test, 84 bytes into the struct
        // embedded at offset 16. When it is nonzero, the data is streamed from the row's table.
        // Otherwise, it is built from the binary data held inside the record.
        if ((*(sbyte*)(((sbyte*)value)+100) != 0))
        {
            SelsaRen.Backup.Row row;
            // Offsets in this branch are relative to the incoming pointer, while the call below
            // moves it back 128 bytes. Offsets +4 and +8 are therefore +132 and +136 from the
            // shifted visitor: the same row-handle and a1k slots that CreateNullField reads.
            var rowHandlePointer = new IntPtr(*(int*)(((sbyte*)visitor)+4));
            System.Runtime.InteropServices.GCHandle rowHandle;
            rowHandle = (System.Runtime.InteropServices.GCHandle)rowHandlePointer;
            row = (SelsaRen.Backup.Row)rowHandle.Target;
            a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-128), new System.Data.SqlTypes.SqlXml((System.IO.Stream)SelsaRen.Backup.BlobBinaryStream.CreateFromField(row.Table, (a1k*)(((sbyte*)visitor)+8))));
        }
        else
        {
            // fba returns an f5*, which is cast to fq* below; GetLength(f5) and GetLength(fq) read
            // the same leading int.
            binaryData = fba((da*)(((sbyte*)value)+16));
            a((SelsaRen.Backup.FieldFactoryVisitor*)((sbyte*)visitor-128), new System.Data.SqlTypes.SqlXml((System.IO.Stream)SelsaRen.Backup.BlobBinaryStream.CreateFromBinaryData((fq*)binaryData)));
        }
    }
    /// <summary>
    /// Zeroes both 32-bit words of an a1k in place and returns the same pointer, so GetPage on a
    /// freshly constructed a1k yields a null pe*.
    /// </summary>
    internal static unsafe a1k* Construct(a1k* self)
    {
        *(int*)self = default(int);
        *(int*)(((sbyte*)self)+4) = default(int);
        return self;
    }
    internal static unsafe pe* GetPage(a1k* self)
    {
        // Reinterprets the first 32-bit word as a pe address without dereferencing it; after
        // Construct this is null.
        return (pe*)*(int*)self;
    }
    internal static unsafe ayn* Construct(ayn* self)
    {
        return self;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEqual(ayn* self, ayn* other)
    {
        // True exactly when c(self, other) returns 0. The 1/0 byte matches the U1 marshalling
        // above, under which the bool crosses a native boundary as one byte.
        return (c(self, other) == 0 ? (System.Byte)1 : (System.Byte)0) != 0;
    }
    internal static unsafe arr* Construct(arr* self)
    {
        return self;
    }
    internal static unsafe void Destroy(arr* self)
    {
    }
    /// <summary>
    /// GetPointer, GetConstPointer and Dereference on atw return the same thing: the first 32-bit
    /// word read as an ak8 address.
    /// </summary>
    internal static unsafe ak8* GetPointer(atw* self)
    {
        return (ak8*)*(int*)self;
    }
    internal static unsafe ak8* GetConstPointer(atw* self)
    {
        return (ak8*)*(int*)self;
    }
    internal static unsafe ak8* Dereference(atw* self)
    {
        return (ak8*)*(int*)self;
    }
    /// <summary>
    /// Both ek accessors read the first 32-bit word as a kw address and differ only in name.
    /// </summary>
    internal static unsafe kw* GetPointer(ek* self)
    {
        return (kw*)*(int*)self;
    }
    internal static unsafe kw* Dereference(ek* self)
    {
        return (kw*)*(int*)self;
    }
    /// <summary>
    /// The off-row flag is the byte 84 bytes in, and any nonzero value counts as true. The av3, az9
    /// and ahk overloads read the same byte. Records that embed these structs at offset 16 read it
    /// at offset 100.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(avp* self)
    {
        return (*(sbyte*)(((sbyte*)self)+84) != 0);
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(av3* self)
    {
        return (*(sbyte*)(((sbyte*)self)+84) != 0);
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(az9* self)
    {
        return (*(sbyte*)(((sbyte*)self)+84) != 0);
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(ahk* self)
    {
        return (*(sbyte*)(((sbyte*)self)+84) != 0);
    }
    /// <summary>
    /// An akc holds a fixed 8-byte payload at offset 16, so its length and stored length are
    /// constants.
    /// </summary>
    internal static unsafe uint GetLength(akc* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe uint GetStoredLength(akc* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe ea GetSqlType(akc* self)
    {
        return ea.BigInt;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(akc* self)
    {
        return false;
    }
    /// <summary>
    /// GetData and GetValue return the same address, where Visit(akc) reads its long.
    /// </summary>
    internal static unsafe void* GetData(akc* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(akc* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// The length is the int at offset 16, the same address GetData(aj1) returns, so the data
    /// pointer starts at the length field itself.
    /// </summary>
    internal static unsafe uint GetLength(aj1* self)
    {
        return (uint)*(int*)(((sbyte*)self)+16);
    }
    internal static unsafe uint GetStoredLength(aj1* self)
    {
        return (uint)*(int*)(((sbyte*)self)+16);
    }
    internal static unsafe ea GetSqlType(aj1* self)
    {
        return ea.Binary;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(aj1* self)
    {
        return false;
    }
    internal static unsafe void* GetData(aj1* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(aj1* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// A uu payload is one byte, the one Visit(uu) tests for nonzero.
    /// </summary>
    internal static unsafe uint GetLength(uu* self)
    {
        return (System.UInt32)1;
    }
    internal static unsafe uint GetStoredLength(uu* self)
    {
        return (System.UInt32)1;
    }
    internal static unsafe ea GetSqlType(uu* self)
    {
        return ea.Bit;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(uu* self)
    {
        return false;
    }
    internal static unsafe void* GetData(uu* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(uu* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Same call GetLength(aoh) makes, applied to the aoh at offset 16.
    /// </summary>
    internal static unsafe uint GetLength(sn* self)
    {
        return ewy((aoh*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(sn* self)
    {
        return ewy((aoh*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(sn* self)
    {
        return ea.Char;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(sn* self)
    {
        return false;
    }
    internal static unsafe void* GetData(sn* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(sn* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// The ail payload is a fixed 3 bytes, which ewa converts to ticks in Visit(ail).
    /// </summary>
    internal static unsafe uint GetLength(ail* self)
    {
        return (System.UInt32)3;
    }
    internal static unsafe uint GetStoredLength(ail* self)
    {
        return (System.UInt32)3;
    }
    internal static unsafe ea GetSqlType(ail* self)
    {
        return ea.Date;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(ail* self)
    {
        return false;
    }
    internal static unsafe void* GetData(ail* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(ail* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// 8 bytes: the two ints at offsets 16 and 20 that Visit(ts) reads.
    /// </summary>
    internal static unsafe uint GetLength(ts* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe uint GetStoredLength(ts* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe ea GetSqlType(ts* self)
    {
        return ea.DateTime;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(ts* self)
    {
        return false;
    }
    internal static unsafe void* GetData(ts* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(ts* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// The length follows the scale byte at offset 19. Scales 0 to 2 take 3 time bytes, 3 to 4 take
    /// 4, and 5 or more take 5, and 3 more bytes are added. Scale 7 gives 5 + 3 = 8, and scale 2
    /// gives 6. Comparing a byte with the double literals is exact for every byte value.
    /// </summary>
    internal static unsafe uint GetLength(aw2* self)
    {
        uint timeLength;
        var scale = *(byte*)(((sbyte*)self)+19);
        if ((scale < 3.0))
        {
            timeLength = (System.UInt32)3;
        }
        else
        {
            System.Int32 scaledLength;
            if ((scale >= 5.0))
            {
                scaledLength = 5;
            }
            else
            {
                scaledLength = 4;
            }
            timeLength = (System.UInt32)scaledLength;
        }
        return (timeLength + (System.UInt32)3);
    }
    /// <summary>
    /// Repeats GetLength(aw2) line for line; a change to the scale rule has to be made in both.
    /// </summary>
    internal static unsafe uint GetStoredLength(aw2* self)
    {
        uint timeLength;
        var scale = *(byte*)(((sbyte*)self)+19);
        if ((scale < 3.0))
        {
            timeLength = (System.UInt32)3;
        }
        else
        {
            System.Int32 scaledLength;
            if ((scale >= 5.0))
            {
                scaledLength = 5;
            }
            else
            {
                scaledLength = 4;
            }
            timeLength = (System.UInt32)scaledLength;
        }
        return (timeLength + (System.UInt32)3);
    }
    internal static unsafe ea GetSqlType(aw2* self)
    {
        return ea.DateTime2;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(aw2* self)
    {
        return false;
    }
    internal static unsafe void* GetData(aw2* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(aw2* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Same scale rule and offset 19 as aw2, but 5 is added instead of 3: scale 7 gives 10 and
    /// scale 0 gives 8.
    /// </summary>
    internal static unsafe uint GetLength(df* self)
    {
        uint timeLength;
        var scale = *(byte*)(((sbyte*)self)+19);
        if ((scale < 3.0))
        {
            timeLength = (System.UInt32)3;
        }
        else
        {
            System.Int32 scaledLength;
            if ((scale >= 5.0))
            {
                scaledLength = 5;
            }
            else
            {
                scaledLength = 4;
            }
            timeLength = (System.UInt32)scaledLength;
        }
        return (timeLength + (System.UInt32)5);
    }
    /// <summary>
    /// Repeats GetLength(df) exactly, so the two must change together.
    /// </summary>
    internal static unsafe uint GetStoredLength(df* self)
    {
        uint timeLength;
        var scale = *(byte*)(((sbyte*)self)+19);
        if ((scale < 3.0))
        {
            timeLength = (System.UInt32)3;
        }
        else
        {
            System.Int32 scaledLength;
            if ((scale >= 5.0))
            {
                scaledLength = 5;
            }
            else
            {
                scaledLength = 4;
            }
            timeLength = (System.UInt32)scaledLength;
        }
        return (timeLength + (System.UInt32)5);
    }
    internal static unsafe ea GetSqlType(df* self)
    {
        return ea.DateTimeOffset;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(df* self)
    {
        return false;
    }
    internal static unsafe void* GetData(df* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(df* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// The length is the int at offset 36, 20 bytes past the payload start, read as unsigned.
    /// </summary>
    internal static unsafe uint GetLength(jp* self)
    {
        return (uint)*(int*)(((sbyte*)self)+36);
    }
    internal static unsafe uint GetStoredLength(jp* self)
    {
        return (uint)*(int*)(((sbyte*)self)+36);
    }
    internal static unsafe ea GetSqlType(jp* self)
    {
        return ea.Decimal;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(jp* self)
    {
        return false;
    }
    internal static unsafe void* GetData(jp* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(jp* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// A fixed 8 bytes, the double that Visit(apf) reads.
    /// </summary>
    internal static unsafe uint GetLength(apf* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe uint GetStoredLength(apf* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe ea GetSqlType(apf* self)
    {
        return ea.Float;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(apf* self)
    {
        return false;
    }
    internal static unsafe void* GetData(apf* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(apf* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// exx on the av3 embedded at offset 16 gives the length; al4 uses the same call.
    /// </summary>
    internal static unsafe uint GetLength(a1b* self)
    {
        return exx((av3*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(a1b* self)
    {
        return exx((av3*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(a1b* self)
    {
        return ea.Image;
    }
    /// <summary>
    /// Byte 100 is byte 84 of the av3 at offset 16, so this matches IsOffRow on that embedded av3.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(a1b* self)
    {
        return (*(sbyte*)(((sbyte*)self)+100) != 0);
    }
    internal static unsafe void* GetData(a1b* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Fixed 4 bytes, the int Visit(nz) reads.
    /// </summary>
    internal static unsafe uint GetLength(nz* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe uint GetStoredLength(nz* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe ea GetSqlType(nz* self)
    {
        return ea.Int;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(nz* self)
    {
        return false;
    }
    internal static unsafe void* GetData(nz* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(nz* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Fixed 8 bytes, the long that Visit(aun) scales by 10000.
    /// </summary>
    internal static unsafe uint GetLength(aun* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe uint GetStoredLength(aun* self)
    {
        return (System.UInt32)8;
    }
    internal static unsafe ea GetSqlType(aun* self)
    {
        return ea.Money;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(aun* self)
    {
        return false;
    }
    internal static unsafe void* GetData(aun* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(aun* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Same as GetLength(abt) on the abt at offset 16.
    /// </summary>
    internal static unsafe uint GetLength(qm* self)
    {
        return d((abt*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(qm* self)
    {
        return d((abt*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(qm* self)
    {
        return ea.NChar;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(qm* self)
    {
        return false;
    }
    internal static unsafe void* GetData(qm* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(qm* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// exv on the avp at offset 16; aa1 uses the same call and layout.
    /// </summary>
    internal static unsafe uint GetLength(rx* self)
    {
        return exv((avp*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(rx* self)
    {
        return exv((avp*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(rx* self)
    {
        return ea.NText;
    }
    /// <summary>
    /// Byte 100 is byte 84 of the embedded avp, so this matches IsOffRow on that avp.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(rx* self)
    {
        return (*(sbyte*)(((sbyte*)self)+100) != 0);
    }
    internal static unsafe void* GetData(rx* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Same offset-36 length as jp; the two record types share this layout.
    /// </summary>
    internal static unsafe uint GetLength(lq* self)
    {
        return (uint)*(int*)(((sbyte*)self)+36);
    }
    internal static unsafe uint GetStoredLength(lq* self)
    {
        return (uint)*(int*)(((sbyte*)self)+36);
    }
    internal static unsafe ea GetSqlType(lq* self)
    {
        return ea.Numeric;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(lq* self)
    {
        return false;
    }
    internal static unsafe void* GetData(lq* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(lq* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Identical to GetLength(rx): exv on the avp at offset 16.
    /// </summary>
    internal static unsafe uint GetLength(aa1* self)
    {
        return exv((avp*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(aa1* self)
    {
        return exv((avp*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(aa1* self)
    {
        return ea.NVarChar;
    }
    /// <summary>
    /// Byte 100 is the embedded avp's off-row byte, read the same way as for rx.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(aa1* self)
    {
        return (*(sbyte*)(((sbyte*)self)+100) != 0);
    }
    internal static unsafe void* GetData(aa1* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Fixed 4 bytes, the float Visit(ao1) reads.
    /// </summary>
    internal static unsafe uint GetLength(ao1* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe uint GetStoredLength(ao1* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe ea GetSqlType(ao1* self)
    {
        return ea.Real;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(ao1* self)
    {
        return false;
    }
    internal static unsafe void* GetData(ao1* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(ao1* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// 4 bytes: the two ushorts at offsets 16 and 18 that Visit(xo) reads.
    /// </summary>
    internal static unsafe uint GetLength(xo* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe uint GetStoredLength(xo* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe ea GetSqlType(xo* self)
    {
        return ea.SmallDateTime;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(xo* self)
    {
        return false;
    }
    internal static unsafe void* GetData(xo* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(xo* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Fixed 2 bytes, the short Visit(a0p) reads.
    /// </summary>
    internal static unsafe uint GetLength(a0p* self)
    {
        return (System.UInt32)2;
    }
    internal static unsafe uint GetStoredLength(a0p* self)
    {
        return (System.UInt32)2;
    }
    internal static unsafe ea GetSqlType(a0p* self)
    {
        return ea.SmallInt;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(a0p* self)
    {
        return false;
    }
    internal static unsafe void* GetData(a0p* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(a0p* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Fixed 4 bytes, the int that Visit(et) widens and scales.
    /// </summary>
    internal static unsafe uint GetLength(et* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe uint GetStoredLength(et* self)
    {
        return (System.UInt32)4;
    }
    internal static unsafe ea GetSqlType(et* self)
    {
        return ea.SmallMoney;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(et* self)
    {
        return false;
    }
    internal static unsafe void* GetData(et* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(et* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Returns the payload address typed as g6 without reading it; GetLength(bf) hands the same
    /// address to a.
    /// </summary>
    internal static unsafe g6* GetVariant(bf* self)
    {
        return (g6*)((sbyte*)self+16);
    }
    internal static unsafe uint GetLength(bf* self)
    {
        return a((g6*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(bf* self)
    {
        return a((g6*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(bf* self)
    {
        return ea.SqlVariant;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(bf* self)
    {
        return false;
    }
    internal static unsafe void* GetData(bf* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(bf* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// exz on the az9 embedded at offset 16 supplies the length.
    /// </summary>
    internal static unsafe uint GetLength(k* self)
    {
        return exz((az9*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(k* self)
    {
        return exz((az9*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(k* self)
    {
        return ea.Text;
    }
    /// <summary>
    /// Byte 100 is byte 84 of the az9 at offset 16, so this matches IsOffRow on that az9.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(k* self)
    {
        return (*(sbyte*)(((sbyte*)self)+100) != 0);
    }
    internal static unsafe void* GetData(k* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Same 3/4/5 scale rule as aw2, with no extra bytes added and the scale read from offset 16,
    /// the payload start: scale 4 gives 4 and scale 7 gives 5.
    /// </summary>
    internal static unsafe uint GetLength(rw* self)
    {
        uint timeLength;
        var scale = *(byte*)(((sbyte*)self)+16);
        if ((scale < 3.0))
        {
            timeLength = (System.UInt32)3;
        }
        else
        {
            System.Int32 scaledLength;
            if ((scale >= 5.0))
            {
                scaledLength = 5;
            }
            else
            {
                scaledLength = 4;
            }
            timeLength = (System.UInt32)scaledLength;
        }
        return timeLength;
    }
    /// <summary>
    /// Repeats GetLength(rw); both must change together.
    /// </summary>
    internal static unsafe uint GetStoredLength(rw* self)
    {
        uint timeLength;
        var scale = *(byte*)(((sbyte*)self)+16);
        if ((scale < 3.0))
        {
            timeLength = (System.UInt32)3;
        }
        else
        {
            System.Int32 scaledLength;
            if ((scale >= 5.0))
            {
                scaledLength = 5;
            }
            else
            {
                scaledLength = 4;
            }
            timeLength = (System.UInt32)scaledLength;
        }
        return timeLength;
    }
    internal static unsafe ea GetSqlType(rw* self)
    {
        return ea.Time;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(rw* self)
    {
        return false;
    }
    internal static unsafe void* GetData(rw* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(rw* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// The int at offset 16 is the length, and GetData(ms) points at that same offset.
    /// </summary>
    internal static unsafe uint GetLength(ms* self)
    {
        return (uint)*(int*)(((sbyte*)self)+16);
    }
    internal static unsafe uint GetStoredLength(ms* self)
    {
        return (uint)*(int*)(((sbyte*)self)+16);
    }
    internal static unsafe ea GetSqlType(ms* self)
    {
        return ea.Timestamp;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(ms* self)
    {
        return false;
    }
    internal static unsafe void* GetData(ms* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(ms* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Fixed 1 byte, the value Visit(a0a) wraps in SqlByte.
    /// </summary>
    internal static unsafe uint GetLength(a0a* self)
    {
        return (System.UInt32)1;
    }
    internal static unsafe uint GetStoredLength(a0a* self)
    {
        return (System.UInt32)1;
    }
    internal static unsafe ea GetSqlType(a0a* self)
    {
        return ea.TinyInt;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(a0a* self)
    {
        return false;
    }
    internal static unsafe void* GetData(a0a* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(a0a* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Fixed 16 bytes, the cb value Visit(af1) passes by value.
    /// </summary>
    internal static unsafe uint GetLength(af1* self)
    {
        return (System.UInt32)16;
    }
    internal static unsafe uint GetStoredLength(af1* self)
    {
        return (System.UInt32)16;
    }
    internal static unsafe ea GetSqlType(af1* self)
    {
        return ea.UniqueIdentifier;
    }
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(af1* self)
    {
        return false;
    }
    internal static unsafe void* GetData(af1* self)
    {
        return (System.SByte*)self+16;
    }
    internal static unsafe void* GetValue(af1* self)
    {
        return (System.SByte*)self+16;
    }
    /// <summary>
    /// Same exx call on the av3 at offset 16 as GetLength(a1b).
    /// </summary>
    internal static unsafe uint GetLength(al4* self)
    {
        return exx((av3*)(((sbyte*)self)+16));
    }
    internal static unsafe uint GetStoredLength(al4* self)
    {
        return exx((av3*)(((sbyte*)self)+16));
    }
    internal static unsafe ea GetSqlType(al4* self)
    {
        return ea.VarBinary;
    }
    /// <summary>
    /// Byte 100 is the av3's off-row byte 84, read as it is for a1b.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOffRow(al4* self)
    {
        return (*(sbyte*)(((sbyte*)self)+100) != 0);
    }
    internal static unsafe void* GetData(al4* self)
    {
        return (System.SByte*)self+16;
    }
}
