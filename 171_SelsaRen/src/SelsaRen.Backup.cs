/*
 * Pointer-level helpers on Module1 that read and write unmanaged structures at fixed byte offsets.
 * Several overload families share a pattern: accessors that pass an embedded part at offset 16 to
 * a helper or read a flag byte at offset 100; four-byte slots that hold a GCHandle value for a Row
 * or a Field; and wrappers whose flag byte at offset 0 says whether an abt value is present at
 * offset 4. Other helpers treat a value as eight 16-bit words, with word-wise add-with-carry,
 * bitwise complement and reads of the last two words. FieldFactoryVisitor callbacks wrap one SQL
 * or CLR value per call into a Field tied to a Row. The shared pointer dor is created lazily by dy
 * through dx and released by dv.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Runtime.InteropServices;
using SelsaRen.Backup;

internal partial class Module1
{
    // Functions
    internal static unsafe uint h(rd* self)
    {
        // h and g both pass the part at offset 16 to exz, so for the same rd they give the same
        // result.
        return exz((az9*)((nint)self + 16));
    }
    internal static unsafe uint g(rd* self)
    {
        return exz((az9*)((nint)self + 16));
    }
    internal static unsafe ea f(rd* self)
    {
        // Fixed per pointer type: 167 for rd, 240 for a1j, 241 for ado; nothing in the object is
        // read.
        return (ea)167;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool e(rd* self)
    {
        // True when the byte at offset 100 is nonzero; the a1j overload reads no such byte and
        // always returns false.
        return *(byte*)((nint)self + 100) != 0;
    }
    internal static unsafe void* d(rd* self)
    {
        // Returns the address of the part at offset 16, not a copy, so writes through it change
        // the rd itself.
        return (void*)((nint)self + 16);
    }
    internal static unsafe uint h(a1j* self)
    {
        return fen((avo*)((nint)self + 16));
    }
    internal static unsafe uint g(a1j* self)
    {
        return fen((avo*)((nint)self + 16));
    }
    internal static unsafe ea f(a1j* self)
    {
        return (ea)240;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool e(a1j* self)
    {
        return false;
    }
    internal static unsafe void* d(a1j* self)
    {
        return (void*)((nint)self + 16);
    }
    internal static unsafe void* c(a1j* self)
    {
        return (void*)((nint)self + 16);
    }
    internal static unsafe uint h(ado* self)
    {
        return eyb((ahk*)((nint)self + 16));
    }
    internal static unsafe uint g(ado* self)
    {
        return eyb((ahk*)((nint)self + 16));
    }
    internal static unsafe ea f(ado* self)
    {
        return (ea)241;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool e(ado* self)
    {
        return *(byte*)((nint)self + 100) != 0;
    }
    internal static unsafe void* d(ado* self)
    {
        return (void*)((nint)self + 16);
    }
    [DebuggerStepThrough]
    internal static unsafe lk* b(lk* self)
    {
        // Allocates a handle with no target yet and stores its IntPtr as a 32-bit int in the
        // slot's first four bytes; ToInt32 throws OverflowException if the handle value does not
        // fit in an int.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)self = handle.ToInt32();
        return self;
    }
    [DebuggerStepThrough]
    internal static unsafe void a(lk* self)
    {
        // Frees the handle rebuilt from the stored int, then zeroes the slot, so a later read of
        // this slot gets 0, which GCHandle.FromIntPtr rejects, instead of a released handle value.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }
    [DebuggerStepThrough]
    internal static unsafe lk* a(lk* self, Row row)
    {
        // Retargets the existing handle rather than allocating a new one, so b must have set up
        // the slot and a(lk*) must not yet have freed it.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = row;
        return self;
    }
    internal static unsafe Row fan(lk* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        // The cast throws InvalidCastException if the target is not a Row; an unset target comes
        // back as null.
        return (Row)handle.Target;
    }
    [DebuggerStepThrough]
    internal static unsafe av2* b(av2* self)
    {
        // Same handle-slot scheme as the lk overloads above, holding a Field instead of a Row.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)self = handle.ToInt32();
        return self;
    }
    [DebuggerStepThrough]
    internal static unsafe void a(av2* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }
    [DebuggerStepThrough]
    internal static unsafe av2* a(av2* self, Field field)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = field;
        return self;
    }
    internal static unsafe Field fao(av2* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        return (Field)handle.Target;
    }
    internal static unsafe m1* dy()
    {
        // The first call runs dx, which is expected to set dor; later calls return the stored
        // pointer until dv clears it.
        if (dor == null)
        {
            dx();
        }
        return dor;
    }
    internal static unsafe void* a(mb* self, uint flags)
    {
        // Runs a(self) first, then hands the memory to fef only when bit 0 of flags is set; other
        // bits are ignored, and the pointer is returned either way.
        a(self);
        if ((flags & 1u) != 0u)
        {
            fef((void*)self);
        }
        return (void*)self;
    }
    internal static unsafe void exp(a1k* left, a1k* right)
    {
        aus* second;
        // Exchanges both fields of two a1k values: the pe pointer at offset 0 and the aus pointer
        // at offset 4, which places the second field four bytes in.
        pe* first = *(pe**)left;
        *(pe**)left = *(pe**)right;
        *(pe**)right = first;
        second = *(aus**)((nint)right + 4);
        *(aus**)((nint)right + 4) = *(aus**)((nint)left + 4);
        *(aus**)((nint)left + 4) = second;
    }
    internal static unsafe uint b(ayn* self)
    {
        // Joins the 16-bit words at offsets 12 and 14, high word first: words 0x0001 and 0x0002
        // give 65538.
        return (uint)(*(ushort*)((nint)self + 12) * 65536 + *(ushort*)((nint)self + 14));
    }
    internal static unsafe ayn* a(ayn* left, ayn* result, ayn* right)
    {
        ayn* word;
        // Adds two eight-word values from the last word (offset 14) to the first (offset 0); this
        // first sum has no carry in, and bit 16 of each sum carries into the next word.
        uint sum = (uint)(*(ushort*)((nint)right + 14)) + (uint)(*(ushort*)((nint)left + 14));
        *(short*)((nint)result + 14) = (short)sum;
        // The loop body runs seven times, for count 6 down to 0, covering the words at offsets 12
        // down to 0.
        int count = 6;
        word = (ayn*)((nint)left + 12);
        int resultOffset;
        // right and result are reached through their distance from left, so the single moving
        // pointer word indexes all three values.
        int rightOffset = (int)((nint)right - (nint)left);
        resultOffset = (int)((nint)result - (nint)left);
        do
        {
            // Example: words 0xFFFF and 0x0001 sum to 0x10000, the stored word is 0 and a carry of
            // 1 goes into the word two bytes lower; a carry out of offset 0 is dropped.
            sum = (uint)(*(ushort*)(rightOffset + (nint)word)) + (uint)(ushort)(sum >> 16) + *(ushort*)word;
            *(short*)(resultOffset + (nint)word) = (short)sum;
            count = count - 1;
            word = (ayn*)((nint)word - 2);
        } while (count >= 0);
        return result;
    }
    internal static unsafe void a(atw*** self)
    {
    }
    internal static unsafe FieldFactoryVisitor* fap(mb* self)
    {
        // Reads the first pointer-sized field of an mb as a FieldFactoryVisitor pointer.
        return *(FieldFactoryVisitor**)self;
    }
    internal static unsafe int exr(ayn* self)
    {
        // Same join as b(ayn*) but signed: a high word of 0x8000 or more gives a negative int.
        return *(ushort*)((nint)self + 12) * 65536 + *(ushort*)((nint)self + 14);
    }
    /// <summary>
    /// Stores the bitwise NOT of each of the eight 16-bit words; each word is read before it is
    /// written, so result may be the same address as source.
    /// </summary>
    internal static unsafe ayn* eop(ayn* source, ayn* result)
    {
        *(short*)result = (short)~*(ushort*)source;
        *(short*)((nint)result + 2) = (short)~*(ushort*)((nint)source + 2);
        *(short*)((nint)result + 4) = (short)~*(ushort*)((nint)source + 4);
        *(short*)((nint)result + 6) = (short)~*(ushort*)((nint)source + 6);
        *(short*)((nint)result + 8) = (short)~*(ushort*)((nint)source + 8);
        *(short*)((nint)result + 10) = (short)~*(ushort*)((nint)source + 10);
        *(short*)((nint)result + 12) = (short)~*(ushort*)((nint)source + 12);
        *(short*)((nint)result + 14) = (short)~*(ushort*)((nint)source + 14);
        return result;
    }
    internal static unsafe rb* a(rb* self, rb* other)
    {
        *(sbyte*)self = 0;
        void* storage;
        abt* value;
        // The flag is cleared before anything else, so if the copy fails self stays marked empty.
        byte hasValue = *(byte*)other;
        if (hasValue != 0)
        {
            storage = (void*)((nint)self + 4);
            value = (abt*)storage;
            bool constructed = false;
            try
            {
                if (storage != null)
                {
                    // evt builds the copy in place at offset 4 from the value at offset 4 of
                    // other.
                    evt((abt*)storage, (abt*)((nint)other + 4));
                }
                constructed = true;
            }
            finally
            {
                // If evt throws, constructed stays false and b(value, storage) runs before the
                // exception leaves the method; the flag is then never set to 1.
                if (!constructed)
                {
                    b((void*)value, storage);
                }
            }
            *(sbyte*)self = 1;
        }
        return self;
    }
    internal static unsafe void a(rb* self)
    {
        // eoa runs only when a value is present, and the flag is cleared afterwards, so a second
        // call does nothing.
        if (*(byte*)self != 0)
        {
            eoa((abt*)((nint)self + 4));
            *(sbyte*)self = 0;
        }
    }
    internal static unsafe abt* c(a2b* self)
    {
        // Gives the value slot at offset 4 whether or not the flag byte is set; b, fbv and fby
        // return the same address.
        return (abt*)((nint)self + 4);
    }
    internal static unsafe void c(ahh* self)
    {
    }
    internal static unsafe void dv()
    {
        // After b and fef run on dor, dor is set to null and doq to true, so a later dy call runs
        // dx again.
        m1* instance = dor;
        if (dor != null)
        {
            b(dor);
            fef((void*)instance);
        }
        dor = null;
        doq = true;
    }
    internal static unsafe m1* ds()
    {
        // Requests 40 bytes from c and builds an m1 there with fbx; if fbx throws, the finally
        // block hands the memory to fef, and if c returns null, the result is null and fbx is
        // skipped.
        m1* memory = (m1*)c(40u);
        bool constructed = false;
        m1* result;
        try
        {
            if (memory != null)
            {
                result = fbx(memory);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                fef((void*)memory);
            }
        }
        return result;
    }
    internal static unsafe an6* b(an6* self)
    {
        return self;
    }
    internal static unsafe void a(an6* self)
    {
    }
    internal static unsafe void a(rr* self)
    {
    }
    internal static unsafe void a(ff* self)
    {
    }
    internal static unsafe void a(eq* self)
    {
    }
    internal static unsafe void a(q1* self)
    {
    }
    internal static unsafe void b(s6* self)
    {
    }
    internal static unsafe a2b* a(a2b* self, a2b* other)
    {
        *(sbyte*)self = 0;
        void* storage;
        abt* value;
        // Same copy steps as the rb overload: flag cleared first, evt into offset 4, b on failure,
        // flag set only after success.
        byte hasValue = *(byte*)other;
        if (hasValue != 0)
        {
            storage = (void*)((nint)self + 4);
            value = (abt*)storage;
            bool constructed = false;
            try
            {
                if (storage != null)
                {
                    evt((abt*)storage, (abt*)((nint)other + 4));
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    b((void*)value, storage);
                }
            }
            *(sbyte*)self = 1;
        }
        return self;
    }
    internal static unsafe void d(a2b* self)
    {
        if (*(byte*)self != 0)
        {
            eoa((abt*)((nint)self + 4));
            *(sbyte*)self = 0;
        }
    }
    internal static unsafe abt* b(a2b* self)
    {
        return (abt*)((nint)self + 4);
    }
    internal static unsafe abt* a(a2b* self, abt* value, tb tag)
    {
        // Returns value unchanged; self and tag are not read.
        return value;
    }
    internal static unsafe int faq(aal* self)
    {
        // Negative stored values map through -1 - value: -1 gives 0, -5 gives 4, and int.MinValue
        // gives int.MaxValue without overflow, so the result is never negative.
        int value = *(int*)self;
        if (value < 0)
        {
            return -1 - value;
        }
        return value;
    }
    internal static unsafe int fat(auy* self)
    {
        int value = *(int*)self;
        if (value < 0)
        {
            return -1 - value;
        }
        return value;
    }
    internal static unsafe int faw(w7* self)
    {
        int value = *(int*)self;
        if (value < 0)
        {
            return -1 - value;
        }
        return value;
    }
    internal static unsafe int faz(da* self)
    {
        int value = *(int*)self;
        if (value < 0)
        {
            return -1 - value;
        }
        return value;
    }
    internal static unsafe void a(m1* self)
    {
        // Does nothing for null; otherwise runs b and then fef, the same steps as a(m1*, 1).
        if (self != null)
        {
            b(self);
            fef((void*)self);
        }
    }
    internal static unsafe rr* a(rr* self, aal* value)
    {
        *(aal**)self = value;
        return self;
    }
    internal static unsafe ff* a(ff* self, auy* value)
    {
        *(auy**)self = value;
        return self;
    }
    internal static unsafe eq* a(eq* self, w7* value)
    {
        *(w7**)self = value;
        return self;
    }
    internal static unsafe q1* a(q1* self, da* value)
    {
        *(da**)self = value;
        return self;
    }
    internal static unsafe void a(abx* self)
    {
    }
    internal static unsafe void* a(m1* self, uint flags)
    {
        // Same pattern as the mb overload: b always runs, and fef only when bit 0 of flags is set.
        b(self);
        if ((flags & 1u) != 0u)
        {
            fef((void*)self);
        }
        return (void*)self;
    }
    internal static unsafe s6* a(s6* self)
    {
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool a(a2b* self)
    {
        return *(byte*)self != 0;
    }
    internal static unsafe void a(a2b* self, abt* source)
    {
        // The flag is neither checked nor cleared first, so this expects an empty wrapper; a value
        // already at offset 4 would be overwritten without eoa.
        void* storage = (void*)((nint)self + 4);
        abt* value = (abt*)storage;
        bool constructed = false;
        try
        {
            if (storage != null)
            {
                evt((abt*)storage, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)value, storage);
            }
        }
        *(sbyte*)self = 1;
    }
    internal static unsafe void fbe(a2b* self)
    {
        // Same guarded teardown as d(a2b*): eoa only when the flag is set, then the flag is
        // cleared.
        if (*(byte*)self != 0)
        {
            eoa((abt*)((nint)self + 4));
            *(sbyte*)self = 0;
        }
    }
    internal static unsafe void* a(zq* self)
    {
        return (void*)self;
    }
    internal static unsafe void a(aal* self, int value)
    {
        *(int*)self = value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fbf(aal* self)
    {
        // True exactly for negative stored values, the range faq maps through -1 - value.
        return *(int*)self < 0;
    }
    internal static unsafe ahh* b(ahh* self)
    {
        return self;
    }
    internal static unsafe void* a(ahh* self)
    {
        return (void*)self;
    }
    internal static unsafe void a(auy* self, int value)
    {
        *(int*)self = value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fbj(auy* self)
    {
        // Same sign test as fbf, for auy.
        return *(int*)self < 0;
    }
    internal static unsafe void a(w7* self, int value)
    {
        *(int*)self = value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fbn(w7* self)
    {
        return *(int*)self < 0;
    }
    internal static unsafe void a(da* self, int value)
    {
        *(int*)self = value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fbr(da* self)
    {
        return *(int*)self < 0;
    }
    internal static unsafe void a(a2b* self, tb tag)
    {
        // Unlike d and fbe this runs eoa without checking the flag, so it must only be called when
        // a value is present; tag is not read.
        eoa((abt*)((nint)self + 4));
        *(sbyte*)self = 0;
    }
    internal static unsafe void* fbz(zq* self)
    {
        return (void*)self;
    }
    internal static unsafe void* a(tx* self)
    {
        return (void*)self;
    }
    internal static unsafe abt* fbv(a2b* self)
    {
        return (abt*)((nint)self + 4);
    }
    internal static unsafe abt* fby(a2b* self)
    {
        return (abt*)((nint)self + 4);
    }
    internal static unsafe abt* fbw(a2b* self, abt* value, tb tag)
    {
        return value;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlBytes value)
    {
        // Each callback reads the Row through the handle int at offset 132, builds a Field from
        // the value, that Row and a pointer to the a1k at offset 136, and stores it in the handle
        // at offset 144 for the caller to read.
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        // SqlBytes gets UncomparableFieldImplementation; SqlXml below does too, and every other
        // type here gets ComparableFieldImplementation.
        Field field = new UncomparableFieldImplementation<SqlBytes>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        // Assigning Target replaces any earlier target, so only the Field from the latest callback
        // remains in the result handle.
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlDecimal value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        // The a1k is passed by pointer into the visitor, not copied, so the visitor must stay
        // valid while the Field uses it.
        Field field = new ComparableFieldImplementation<SqlDecimal>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, DateTime value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<DateTime>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlMoney value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlMoney>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlString value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlString>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, long value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<long>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    /// <summary>
    /// The U1 attribute gives the bool a one-byte form when it is marshalled.
    /// </summary>
    internal static unsafe void a(FieldFactoryVisitor* visitor, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<bool>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlDateTime value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlDateTime>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, DateTimeOffset value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        // DateTimeOffset and DateTime each get their own comparable Field type; neither is
        // converted to the other.
        Field field = new ComparableFieldImplementation<DateTimeOffset>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlDouble value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlDouble>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlInt32 value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlInt32>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlSingle value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlSingle>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlInt16 value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlInt16>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, TimeSpan value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<TimeSpan>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlByte value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlByte>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlGuid value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        Field field = new ComparableFieldImplementation<SqlGuid>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(FieldFactoryVisitor* visitor, SqlXml value)
    {
        Row row = (Row)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 132))).Target;
        // SqlXml, like SqlBytes, is wrapped in UncomparableFieldImplementation rather than the
        // comparable form.
        Field field = new UncomparableFieldImplementation<SqlXml>(value, row, (a1k*)((nint)visitor + 136));
        GCHandle result = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)visitor + 144)));
        result.Target = field;
    }
    internal static unsafe void a(pe** left, pe** right)
    {
        // Swaps two pe pointers, the same exchange exp performs on the first field of two a1k
        // values.
        pe* first = *left;
        *left = *right;
        *right = first;
    }
}
