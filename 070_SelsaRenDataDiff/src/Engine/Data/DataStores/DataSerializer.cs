/*
 * Stores rows of column values in a binary file and reads them back in the same order, using a
 * typed encoding chosen per column. Init supplies one TypeCode per column and must come before
 * Read or Write. BeginWrite or BeginRead opens the file, and Position lets callers note where a
 * row starts and seek back to it. Each row is a null bitmap with one bit per column, then the
 * encoding of each non-null value, then a count and a bitmap of diff flags. Columns typed Object
 * carry an extra Int32 type id before the value, so values of mixed runtime types can be decoded.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.IO;
using System.Text;

namespace SelsaRen.DataDiff.Engine.Data.DataStores
{
    internal class DataSerializer : IDisposable
    {
        /// <summary>
        /// Ids for Object-column values with their own layouts. They start at 1000, well above
        /// every TypeCode value, so a stored id can also be a plain TypeCode cast to int, as Read
        /// relies on.
        /// </summary>
        private const int ByteArrayTypeId = 1000;
        private const int SqlDateTypeId = 1001;
        private const int DateTimeOffsetTypeId = 1002;
        private const int TimeSpanTypeId = 1003;
        private const int ClrTypeId = 1004;
        private const int SpatialTypeId = 1005;
        private const int BigBinaryTypeId = 1006;
        private const int BigStringTypeId = 1007;
        private const int SqlDecimalTypeId = 1008;

        private int columnCount = 0;
        private string fileName = string.Empty;
        private BinaryReader reader = null;
        /// <summary>
        /// One handle shared by the read and the write session; each Begin call replaces it.
        /// </summary>
        private FileStream stream = null;
        private TypeCode[] typeCodes = null;
        private BinaryWriter writer = null;


        internal DataSerializer(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Byte offset in the open file; reading it before a Write gives the row start, and setting
        /// it before Read jumps to that row.
        /// </summary>
        internal long Position
        {
            get { return this.stream.Position; }
            set { this.stream.Position = value; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public void Close()
        {
            if (this.stream != null)
            {
                this.stream.Close();
                this.stream = null;
            }
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.stream != null)
                    this.stream.Dispose();
            }
        }

        internal void BeginRead()
        {
            if (this.reader == null)
            {
                // Opens the file only if no reader exists yet; since this replaces the stream
                // field, the writer is closed with EndWrite before reading starts.
                this.stream = new FileStream(this.fileName, FileMode.Open, FileAccess.Read);
                this.reader = new BinaryReader(this.stream, Encoding.UTF8);
            }
        }

        internal void BeginWrite()
        {
            if (this.writer == null)
            {
                // FileMode.Create truncates the file, so a new write session discards previous
                // rows; strings are UTF-8 with a length prefix on both sides.
                this.stream = new FileStream(this.fileName, FileMode.Create, FileAccess.Write);
                this.writer = new BinaryWriter(this.stream, Encoding.UTF8);
            }
        }

        internal void EndRead()
        {
            if (this.reader != null)
            {
                // Closing the BinaryReader also closes the FileStream beneath it; EndWrite does
                // the same for the writer.
                this.reader.Close();
                this.reader = null;
            }
        }

        internal void EndWrite()
        {
            if (this.writer != null)
            {
                this.writer.Close();
                this.writer = null;
            }
        }

        /// <summary>
        /// Sets the column layout; Write indexes typeCodes by value position and Read loops exactly
        /// columnCount times, so both sides need the same array.
        /// </summary>
        internal void Init(TypeCode[] typeCodes)
        {
            this.typeCodes = typeCodes;
            this.columnCount = typeCodes.Length;
        }

        /// <summary>
        /// Appends one row's values to values in column order, adding DBNull for each null bit, and
        /// returns the row's diff flags. It consumes exactly the bytes Write produced, so the
        /// reader must sit at a row start.
        /// </summary>
        internal bool[] Read(ref ArrayList values)
        {
            // The null bitmap is ceil(columnCount / 8) bytes; BitArray puts column i in bit i % 8
            // of byte i / 8, least significant first. Example: 10 columns with columns 0 and 9
            // null read as bytes 0x01 and 0x02.
            var bytes = new byte[(this.columnCount + 7) / 8];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = this.reader.ReadByte();
            }
            var nullBits = new BitArray(bytes);
            // Drops the padding bits of the last byte, leaving one bit per column.
            nullBits.Length = this.columnCount;
            for (var i = 0; i < this.columnCount; i++)
            {
                if (nullBits.Get(i))
                {
                    values.Add(DBNull.Value);
                    continue;
                }
                var typeCode = this.typeCodes[i];
                if (typeCode == TypeCode.Object)
                {
                    // Object columns start with the Int32 id that Write emitted; the custom ids
                    // are handled here and any other id falls through as a TypeCode.
                    var typeId = this.reader.ReadInt32();
                    switch (typeId)
                    {
                        case ByteArrayTypeId:
                            // Byte arrays are stored as a Base64 string.
                            values.Add(Convert.FromBase64String(this.reader.ReadString()));
                            continue;
                        case SqlDateTypeId:
                            values.Add(SqlDate.Read(this.reader));
                            continue;
                        case DateTimeOffsetTypeId:
                            // Mirrors Write: the ticks of the DateTimeOffset's clock-time part,
                            // then the offset ticks.
                            var dateTime = this.reader.ReadInt64();
                            var offset = this.reader.ReadInt64();
                            var value = new DateTimeOffset(dateTime, new TimeSpan(offset));
                            values.Add(value);
                            continue;
                        case TimeSpanTypeId:
                            values.Add(new TimeSpan(this.reader.ReadInt64()));
                            continue;
                        case BigStringTypeId:
                            // The length prefix is read as Int32 and widened to long, then handed
                            // to the provider together with the reader.
                            long count = this.reader.ReadInt32();
                            var st = new BinaryReaderStringProvider(count, this.reader, -1, true);
                            var bigStr = new BigString(st);
                            values.Add(bigStr);
                            continue;
                        case BigBinaryTypeId:
                            long bufferlength = this.reader.ReadInt32();
                            var binp = new BinaryReaderBinaryProvider(bufferlength, this.reader, true, 0);
                            var bb = new BigBinaryData(binp);
                            values.Add(bb);
                            continue;
                        case ClrTypeId:
                            long clrBufferLength = this.reader.ReadInt32();
                            var clrBinp = new BinaryReaderBinaryProvider(clrBufferLength, this.reader, true, 0);
                            // A Boolean flag says whether a string follows; if it does, that
                            // string goes to the CLR constructor.
                            bool hasResult = this.reader.ReadBoolean();
                            if (hasResult)
                                values.Add(new CLR(clrBinp, reader.ReadString()));
                            else
                                values.Add(new CLR(clrBinp));
                            continue;
                        case SpatialTypeId:
                            // Spatial layout: geography flag, SRID, Int32 length for the binary
                            // provider, then the same optional-string flag as CLR values.
                            bool isSqlGeography = this.reader.ReadBoolean();
                            int SRID = this.reader.ReadInt32();
                            long spatialBufferlength = this.reader.ReadInt32();
                            var spatialBinp = new BinaryReaderBinaryProvider(spatialBufferlength, this.reader, true, 0);
                            bool hasResult2 = this.reader.ReadBoolean();
                            if (hasResult2)
                                values.Add(new SpatialCLRType(isSqlGeography, SRID, spatialBinp, reader.ReadString()));
                            else
                                values.Add(new SpatialCLRType(isSqlGeography, SRID, spatialBinp));
                            continue;
                        case SqlDecimalTypeId:
                            // SqlDecimal round-trips through the string form that Write stores
                            // with ToString.
                            values.Add(SqlDecimal.Parse(reader.ReadString()));
                            continue;
                    }
                    // Any other id is a TypeCode written by Write for DateTime, primitive or
                    // unrecognized Object values, and the switch below reads it like a typed
                    // column.
                    typeCode = (TypeCode) typeId;
                }

                switch (typeCode)
                {
                    case TypeCode.Boolean:
                        values.Add(this.reader.ReadBoolean());
                        break;
                    case TypeCode.Char:
                        values.Add(this.reader.ReadChar());
                        break;
                    case TypeCode.SByte:
                        values.Add(this.reader.ReadSByte());
                        break;
                    case TypeCode.Byte:
                        values.Add(this.reader.ReadByte());
                        break;
                    case TypeCode.Int16:
                        values.Add(this.reader.ReadInt16());
                        break;
                    case TypeCode.UInt16:
                        values.Add(this.reader.ReadUInt16());
                        break;
                    case TypeCode.Int32:
                        values.Add(this.reader.ReadInt32());
                        break;
                    case TypeCode.UInt32:
                        values.Add(this.reader.ReadUInt32());
                        break;
                    case TypeCode.Int64:
                        values.Add(this.reader.ReadInt64());
                        break;
                    case TypeCode.UInt64:
                        values.Add(this.reader.ReadUInt64());
                        break;
                    case TypeCode.Single:
                        values.Add(this.reader.ReadSingle());
                        break;
                    case TypeCode.Double:
                        values.Add(this.reader.ReadDouble());
                        break;
                    case TypeCode.Decimal:
                        values.Add(this.reader.ReadDecimal());
                        break;
                    case TypeCode.DateTime:
                        values.Add(DateTime.FromBinary(this.reader.ReadInt64()));
                        break;
                    case TypeCode.String:
                        values.Add(this.reader.ReadString());
                        break;
                    // Values of other type codes were written with ToString; ChangeType converts
                    // the text back, and if it throws ArgumentException the raw string is kept.
                    default:
                        var str = this.reader.ReadString();
                        try
                        {
                            values.Add(Convert.ChangeType(str, typeCode));
                        }
                        catch (ArgumentException)
                        {
                            values.Add(str);
                        }
                        break;
                }
            }

            // Diff flags are an Int32 count followed by ceil(count / 8) bitmap bytes. A count of
            // zero, which Write also stores for a null diffs array, yields an empty array, so null
            // does not come back as null.
            bool[] diffs = null;
            int diffsCount = this.reader.ReadInt32();
            if (diffsCount > 0)
            {
                var diffsBytes = new byte[(diffsCount + 7) / 8];
                for (var i = 0; i < diffsBytes.Length; i++)
                {
                    diffsBytes[i] = this.reader.ReadByte();
                }
                var diffsBitArray = new BitArray(diffsBytes);
                diffsBitArray.Length = diffsCount;
                diffs = new bool[diffsBitArray.Length];
                diffsBitArray.CopyTo(diffs, 0);
            }
            else diffs = new bool[0];
            return diffs;
        }

        /// <summary>
        /// Appends one row in the layout Read expects; values must have one entry per column, in
        /// Init order.
        /// </summary>
        internal void Write(ArrayList values, bool[] diffs)
        {
            var nullBits = new BitArray(values.Count);
            nullBits.SetAll(false);
            for (var i = 0; i < values.Count; i++)
            {
                // Null and DBNull are both flagged here, are skipped when values are written, and
                // come back as DBNull.
                if (values[i] == DBNull.Value || values[i] == null)
                {
                    nullBits.Set(i, true);
                }
            }
            // The bitmap takes ceil(Count / 8) bytes filled least significant bit first; for
            // example, 3 values with the middle one null give the single byte 0x02.
            var bytes = new byte[(values.Count + 7) / 8];
            nullBits.CopyTo(bytes, 0);
            this.writer.Write(bytes);
            for (var i = 0; i < values.Count; i++)
            {
                var value = values[i];
                if (value != DBNull.Value && value != null)
                {
                    var typeCode = this.typeCodes[i];
                    // Object columns need a type id so Read knows how to decode them; the id is
                    // written first, then the value.
                    if (typeCode == TypeCode.Object)
                    {
                        // Self-serializing values write their own id and payload; what Save emits
                        // must match what Read parses for that id.
                        var bse = value as IBinarySerializable;
                        if (bse != null)
                        {
                            this.writer.Write(bse.TypeId);
                            bse.Save(this.writer);
                            continue;
                        }
                        else
                        {
                            if (value.GetType() == typeof(byte[]))
                            {
                                this.writer.Write(ByteArrayTypeId);
                                // Base64 turns the bytes into a length-prefixed UTF-8 string.
                                this.writer.Write(Convert.ToBase64String((byte[]) value));
                                continue;
                            }
                            else if (value is DateTimeOffset)
                            {
                                // Stores the clock-time ticks without the offset, then the offset
                                // ticks; Read rebuilds the same DateTimeOffset from both.
                                var o = (DateTimeOffset) value;
                                this.writer.Write(DateTimeOffsetTypeId);
                                var dateTime = o.DateTime.Ticks;
                                this.writer.Write(dateTime);
                                var offset = o.Offset.Ticks;
                                this.writer.Write(offset);
                                continue;
                            }
                            else if (value is TimeSpan)
                            {
                                this.writer.Write(TimeSpanTypeId);
                                this.writer.Write(((TimeSpan) value).Ticks);
                                continue;
                            }
                            else if (value is SqlDate)
                            {
                                this.writer.Write(SqlDateTypeId);
                                ((SqlDate) value).Write(this.writer);
                                continue;
                            }
                            else if (value is DateTime)
                            {
                                // DateTime falls through to the typed switch, so its id is the
                                // DateTime TypeCode followed by its ToBinary value.
                                typeCode = TypeCode.DateTime;
                            }
                            else if (value is SqlDecimal)
                            {
                                this.writer.Write(SqlDecimalTypeId);
                                this.writer.Write(((SqlDecimal) value).ToString());
                                continue;
                            }
                            else if (value is bool || value is int || value is float || value is double || value is decimal)
                            {
                                // These primitives use their own TypeCode as the id. Any other
                                // unrecognized type keeps TypeCode.Object, so its id is Object's
                                // value and the switch writes its ToString, which Read handles in
                                // its default branch.
                                typeCode = Type.GetTypeCode(value.GetType());
                            }
                            this.writer.Write((int) typeCode);
                        }
                    }

                    switch (typeCode)
                    {
                        case TypeCode.Boolean:
                            this.writer.Write((bool) value);
                            break;
                        case TypeCode.Char:
                            this.writer.Write((char) value);
                            break;
                        case TypeCode.SByte:
                            this.writer.Write((sbyte) value);
                            break;
                        case TypeCode.Byte:
                            this.writer.Write((byte) value);
                            break;
                        case TypeCode.Int16:
                            this.writer.Write((short) value);
                            break;
                        case TypeCode.UInt16:
                            this.writer.Write((ushort) value);
                            break;
                        case TypeCode.Int32:
                            this.writer.Write((int) value);
                            break;
                        case TypeCode.UInt32:
                            this.writer.Write((uint) value);
                            break;
                        case TypeCode.Int64:
                            this.writer.Write((long) value);
                            break;
                        case TypeCode.UInt64:
                            this.writer.Write((ulong) value);
                            break;
                        case TypeCode.Single:
                            this.writer.Write((float) value);
                            break;
                        case TypeCode.Double:
                            this.writer.Write((double) value);
                            break;
                        case TypeCode.Decimal:
                            this.writer.Write((decimal) value);
                            break;
                        case TypeCode.DateTime:
                            // ToBinary keeps the DateTime's Kind along with its ticks, and Read
                            // reverses it with FromBinary.
                            long dt = ((DateTime)value).ToBinary();
                            this.writer.Write(dt);
                            break;
                        case TypeCode.String:
                            this.writer.Write((string) value);
                            break;
                        // Covers TypeCode.Object and any code without a case, storing the value as
                        // text.
                        default:
                            this.writer.Write(value.ToString());
                            break;
                    }
                }
            }

            // Diff flags follow the values as a count plus a bitmap; a null array is stored as
            // count zero with no bitmap bytes.
            if (diffs != null)
            {
                this.writer.Write(diffs.Length);
                var diffsBits = new BitArray(diffs.Length);
                diffsBits.SetAll(false);
                for (var i = 0; i < diffs.Length; i++)
                {
                    if (diffs[i])
                    {
                        diffsBits.Set(i, true);
                    }
                }
                var diffsBytes = new byte[(diffs.Length + 7) / 8];
                diffsBits.CopyTo(diffsBytes, 0);
                this.writer.Write(diffsBytes);
            }
            else this.writer.Write(0);
        }
    }
}
