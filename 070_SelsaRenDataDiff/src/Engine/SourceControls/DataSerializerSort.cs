/*
 * Stores rows in a binary file as a doubly linked list kept in key order, so rows can be appended
 * in any order and read back sorted. The file starts with a 16-byte header: the row count, then
 * the offset of the first record. Each record holds previous and next offsets (-1 for none), a
 * null bitmap, then the non-null values, with Object columns prefixed by an int type tag. Writing
 * runs BeginWrite, Init, Write per row, then EndWrite; reading runs BeginRead, Init, SortRead
 * until IsSortReaderEnd, then EndRead. The reader and writer share one FileStream, so every
 * operation sets the position itself before using it.
 */
using System;
using System.Data.SqlTypes;
using System.Collections;
using System.IO;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Data.DataStores;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    internal class DataSerializerSort : IDisposable
    {
        private int columnCount;
        private string fileName = string.Empty;
        /// <summary>
        /// Number of records linked into the list; EndWrite stores it in the header and BeginRead
        /// loads it to bound SortRead.
        /// </summary>
        private long m_countItems;
        /// <summary>
        /// How many records SortRead has returned since BeginRead; IsSortReaderEnd compares it with
        /// m_countItems.
        /// </summary>
        private long m_countReadItems;
        /// <summary>
        /// Offset of the record the next SortRead returns; it starts at the header's first offset
        /// and follows each record's next link until that link is -1.
        /// </summary>
        private long m_curPosition = -1;
        private ICoreProject m_currentProject;
        private SelsaRen.DataDiff.Engine.Data.CatalogObjects.CatalogDataColumn[] m_keyColumns;
        /// <summary>
        /// Offset of the lowest-sorting record, or -1 while the list is empty; Write changes it
        /// when a row lands at the front, and EndWrite stores it in the header.
        /// </summary>
        private long m_firstPosition = -1;
        /// <summary>
        /// Offset of the highest-sorting record while writing; it is not stored in the file, and
        /// Write starts its backward scan here.
        /// </summary>
        private long m_lastPosition = -1;
        private BinaryReader reader;
        private FileStream stream;
        /// <summary>
        /// Column types set by Init; Read and Write index it by column, so it needs one entry per
        /// value in each row.
        /// </summary>
        private TypeCode[] typeCodes;
        private BinaryWriter writer;

        internal DataSerializerSort(string fileName, SelsaRen.DataDiff.Engine.Data.CatalogObjects.CatalogDataColumn[] keyColumns, ICoreProject currentProject)
        {
            this.fileName = fileName;
            m_keyColumns = keyColumns;
            m_currentProject = currentProject;
        }

        /// <summary>
        /// True at the physical end of the stream. Records sit in arrival order, not key order, so
        /// this does not mark the end of the sorted sequence; IsSortReaderEnd does that.
        /// </summary>
        internal bool IsReaderEnd
        {
            get { return reader.BaseStream.Position >= reader.BaseStream.Length; }
        }

        /// <summary>
        /// Ends sorted traversal by count rather than by a -1 next link, so it depends on the
        /// header count that EndWrite writes.
        /// </summary>
        internal bool IsSortReaderEnd
        {
            get { return m_countReadItems >= m_countItems; }
        }

        internal long Position
        {
            get { return stream.Position; }
            set { stream.Position = value; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Closes the shared stream that both the reader and writer wrap; setting it to null makes
        /// a later Dispose skip it.
        /// </summary>
        public void Close()
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }

        /// <summary>
        /// Disposes only the stream, and does nothing once Close has cleared it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && stream != null)
            {
                stream.Dispose();
            }
        }

        /// <summary>
        /// Loads the header and points the sorted cursor at the first record. It does nothing if a
        /// reader already exists, as it does between BeginWrite and EndWrite.
        /// </summary>
        internal void BeginRead()
        {
            // Open the file using a stream. 
            if (reader == null)
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(stream, System.Text.Encoding.UTF8);
                // Same header order that BeginWrite reserves and EndWrite fills in: count first,
                // then head offset.
                m_countItems = reader.ReadInt64();
                m_firstPosition = reader.ReadInt64();
                m_curPosition = m_firstPosition;
                m_countReadItems = 0;
            }
        }

        /// <summary>
        /// FileMode.Create truncates any existing file. The stream needs ReadWrite access and its
        /// own reader because Write reads earlier records to find where a new one belongs. Writing
        /// count 0 and head -1 here reserves the 16 header bytes so the first record starts after
        /// them.
        /// </summary>
        internal void BeginWrite()
        {
            // Open the file using a stream. 
            if (writer == null)
            {
                stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
                writer = new BinaryWriter(stream, System.Text.Encoding.UTF8);
                reader = new BinaryReader(stream, System.Text.Encoding.UTF8);
                m_firstPosition = -1;
                m_lastPosition = -1;
                m_countItems = 0;
                writer.Write(m_countItems);
                writer.Write(m_firstPosition);
            }
        }

        internal void EndRead()
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
        }

        /// <summary>
        /// Replaces the header placeholders with the final count and head offset; without this step
        /// a reader would see 0 rows and a head of -1. Closing the writer closes the shared stream
        /// before the reader is closed.
        /// </summary>
        internal void EndWrite()
        {
            if (writer != null)
            {
                writer.BaseStream.Position = 0;
                writer.Write(m_countItems);
                writer.Write(m_firstPosition);
                writer.Close();
                writer = null;
                reader.Close();
                reader = null;
            }
        }

        /// <summary>
        /// Must run before Read or Write, because it sets how many bitmap bytes and values each
        /// record holds.
        /// </summary>
        internal void Init(TypeCode[] typeCodes)
        {
            this.typeCodes = typeCodes;
            columnCount = typeCodes.Length;
        }

        /// <summary>
        /// Decodes the record at the current stream position. It appends the values to values and
        /// returns the record's links through prevPosition and nextPosition. The bitmap takes
        /// (columnCount + 7) / 8 bytes; for example, 10 columns read 2 bytes, and trimming the
        /// BitArray drops the 6 padding bits. A null column adds DBNull.Value and reads nothing
        /// more.
        /// </summary>
        internal void Read(ref ArrayList values, ref long prevPosition, ref long nextPosition)
        {
            prevPosition = reader.ReadInt64();
            nextPosition = reader.ReadInt64();
            var nullsBytes = new byte[(columnCount + 7) / 8];
            for (var col = 0; col < nullsBytes.Length; col++)
            {
                nullsBytes[col] = reader.ReadByte();
            }

            // BitArray maps bit i to bit i % 8 of byte i / 8, starting from the least significant
            // bit, which matches the CopyTo layout Write uses.
            var nullsBitArray = new BitArray(nullsBytes);
            nullsBitArray.Length = columnCount;
            for (var col = 0; col < columnCount; col++)
            {
                if (nullsBitArray.Get(col))
                {
                    values.Add(DBNull.Value);
                }
                else
                {
                    var typeCode = typeCodes[col];
                    // Object columns carry an int tag. A tag that matches a SerializationMap case
                    // picks a dedicated layout and skips the primitive switch with continue. Any
                    // other tag is treated as a TypeCode; for example, a DateTime in an Object
                    // column is tagged (int)TypeCode.DateTime and then read with
                    // DateTime.FromBinary.
                    if (typeCode == TypeCode.Object)
                    {
                        var typeId = reader.ReadInt32();
                        switch (typeId)
                        {
                            case SerializationMap.BYTE_ARRAY:
                                values.Add(Convert.FromBase64String(reader.ReadString()));
                                continue;
                            case SerializationMap.DATE:
                                values.Add(SqlDate.Read(reader));
                                continue;
                            case SerializationMap.DATE_TIME_OFFSET:
                                var dtTicks = reader.ReadInt64();
                                var offsetTicks = reader.ReadInt64();
                                var dateTimeOffset = new DateTimeOffset(dtTicks, new TimeSpan(offsetTicks));
                                values.Add(dateTimeOffset);
                                continue;
                            case SerializationMap.TIME_SPAN:
                                values.Add(TimeSpan.FromTicks(reader.ReadInt64()));
                                continue;
                            // Write has no explicit branch for this tag or for BLOB, CLR and
                            // SPATIAL, so those arrive through IBinarySerializable.TypeId, and the
                            // layout read here must match what that value's Save wrote.
                            case SerializationMap.BIG_STRING:
                                var countChars = reader.ReadInt32();
                                var providerS = new BinaryReaderStringProvider(countChars, reader, -1, true);
                                var bigString = new BigString(providerS);
                                values.Add(bigString);
                                continue;
                            case SerializationMap.BLOB:
                                var countBytes = reader.ReadInt32();
                                var providerB = new BinaryReaderBinaryProvider(countBytes, reader, true, 0);
                                var bigBinaryData = new BigBinaryData(providerB);
                                values.Add(bigBinaryData);
                                continue;
                            case SerializationMap.CLR:
                            {
                                var countBytes1 = reader.ReadInt32();
                                var providerB1 = new BinaryReaderBinaryProvider(countBytes1, reader, true, 0);
                                var hasAssemblyName = reader.ReadBoolean();
                                if (hasAssemblyName)
                                    values.Add(new CLR(providerB1, reader.ReadString()));
                                else
                                    values.Add(new CLR(providerB1));
                                continue;
                            }
                            case SerializationMap.SPATIAL:
                            {
                                var isGeography = reader.ReadBoolean();
                                var uniqueId = reader.ReadInt32();
                                var countBytes1 = reader.ReadInt32();
                                var providerB1 = new BinaryReaderBinaryProvider(countBytes1, reader, true, 0);
                                var hasAssemblyName = reader.ReadBoolean();
                                if (hasAssemblyName)
                                    values.Add(new SpatialCLRType(isGeography, uniqueId, providerB1, reader.ReadString()));
                                else
                                    values.Add(new SpatialCLRType(isGeography, uniqueId, providerB1));
                                continue;
                            }
                            case SerializationMap.SQL_DECIMAL:
                                values.Add(SqlDecimal.Parse(reader.ReadString()));
                                continue;
                            case SerializationMap.GUID:
                                values.Add(Guid.Parse(reader.ReadString()));
                                continue;
                            default:
                                // The tag names a primitive type, which the switch below decodes.
                                typeCode = (TypeCode) typeId;
                                break;
                        }
                    }

                    switch (typeCode)
                    {
                        case TypeCode.Boolean:
                            values.Add(reader.ReadBoolean());
                            break;
                        case TypeCode.Char:
                            values.Add(reader.ReadChar());
                            break;
                        case TypeCode.SByte:
                            values.Add(reader.ReadSByte());
                            break;
                        case TypeCode.Byte:
                            values.Add(reader.ReadByte());
                            break;
                        case TypeCode.Int16:
                            values.Add(reader.ReadInt16());
                            break;
                        case TypeCode.UInt16:
                            values.Add(reader.ReadUInt16());
                            break;
                        case TypeCode.Int32:
                            values.Add(reader.ReadInt32());
                            break;
                        case TypeCode.UInt32:
                            values.Add(reader.ReadUInt32());
                            break;
                        case TypeCode.Int64:
                            values.Add(reader.ReadInt64());
                            break;
                        case TypeCode.UInt64:
                            values.Add(reader.ReadUInt64());
                            break;
                        case TypeCode.Single:
                            values.Add(reader.ReadSingle());
                            break;
                        case TypeCode.Double:
                            values.Add(reader.ReadDouble());
                            break;
                        case TypeCode.Decimal:
                            values.Add(reader.ReadDecimal());
                            break;
                        case TypeCode.DateTime:
                            values.Add(DateTime.FromBinary(reader.ReadInt64()));
                            break;
                        case TypeCode.String:
                            values.Add(reader.ReadString());
                            break;
                        // Other TypeCodes were written with ToString. ChangeType restores the
                        // value, and the raw string is kept when conversion throws
                        // ArgumentException.
                        default:
                            var strValue = reader.ReadString();
                            try
                            {
                                values.Add(Convert.ChangeType(strValue, typeCode));
                            }
                            catch (ArgumentException)
                            {
                                values.Add(strValue);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next row in key order: it seeks to m_curPosition, decodes the record and
        /// moves the cursor to its next link. Check IsSortReaderEnd first, because after the last
        /// row the cursor is -1.
        /// </summary>
        internal void SortRead(ref ArrayList values)
        {
            reader.BaseStream.Position = m_curPosition;
            long prevPosition = -1;
            long nextPosition = -1;
            Read(ref values, ref prevPosition, ref nextPosition);
            m_curPosition = nextPosition;
            m_countReadItems++;
        }

        /// <summary>
        /// Appends the row at the end of the file and splices it into the sorted list. The scan
        /// walks backward from the tail and stops at the first record whose key is less than or
        /// equal to the new key. Rows arriving in key order therefore cost one comparison each,
        /// reverse order visits every record, and rows with equal keys keep their arrival order.
        /// </summary>
        internal void Write(object[] values)
        {
            long prevPosition = -1;
            long nextPosition = -1;
            // Each Read overwrites prevPosition and nextPosition with the visited record's links.
            // Example: list A(1) to B(3), new key 2. B compares higher, so nextPosition = B. A
            // compares lower, so prevPosition = A, and nextPosition is A's next, which is B. If
            // the scan runs past the head, prevPosition stays -1 and the row becomes first.
            for (var curPosition = m_lastPosition; curPosition != -1; curPosition = prevPosition)
            {
                var otherValues = new ArrayList();
                reader.BaseStream.Position = curPosition;
                Read(ref otherValues, ref prevPosition, ref nextPosition);
                if (CompareValues(values, otherValues) >= 0)
                {
                    prevPosition = curPosition;
                    break;
                }

                nextPosition = curPosition;
            }

            // Existing records never move; new data always goes at the end and only links are
            // patched.
            writer.BaseStream.Position = writer.BaseStream.Length;
            var curValPosition = writer.BaseStream.Position;
            writer.Write(prevPosition);
            writer.Write(nextPosition);
            // Both null and DBNull.Value set the bit, and both read back as DBNull.Value.
            var nullsBitArray = new BitArray(values.Length);
            nullsBitArray.SetAll(false);
            for (var col = 0; col < values.Length; col++)
            {
                if (values[col] == DBNull.Value || values[col] == null)
                {
                    nullsBitArray.Set(col, true);
                }
            }

            // For example, 3 columns with only column 1 null produce the single byte 0x02.
            var nullsBytes = new byte[(values.Length + 7) / 8];
            nullsBitArray.CopyTo(nullsBytes, 0);
            writer.Write(nullsBytes);

            for (var col = 0; col < values.Length; col++)
            {
                var value = values[col];
                if (value != DBNull.Value && value != null)
                {
                    var typeCode = typeCodes[col];
                    // Object columns get an int tag so Read can pick the decoder.
                    // IBinarySerializable values write their own TypeId and body. DateTime and the
                    // listed primitives switch typeCode so both the tag and the encoding follow
                    // their real type. Any other value keeps the Object tag and is written with
                    // ToString.
                    if (typeCode == TypeCode.Object)
                    {
                        var serializable = value as IBinarySerializable;
                        if (serializable != null)
                        {
                            writer.Write(serializable.TypeId);
                            serializable.Save(writer);
                            continue;
                        }
                        if (value.GetType() == typeof (byte[]))
                        {
                            writer.Write(SerializationMap.BYTE_ARRAY);
                            writer.Write(Convert.ToBase64String((byte[]) value));
                            continue;
                        }
                        // Stored as clock ticks plus offset ticks, which Read recombines with the
                        // DateTimeOffset constructor.
                        if (value is DateTimeOffset)
                        {
                            var dtOffset = (DateTimeOffset) value;
                            writer.Write(SerializationMap.DATE_TIME_OFFSET);
                            var year = dtOffset.DateTime.Ticks;
                            writer.Write(year);
                            var offsetTicks = dtOffset.Offset.Ticks;
                            writer.Write(offsetTicks);
                            continue;
                        }
                        if (value is TimeSpan)
                        {
                            writer.Write(SerializationMap.TIME_SPAN);
                            writer.Write(((TimeSpan) value).Ticks);
                            continue;
                        }
                        if (value is SqlDate)
                        {
                            writer.Write(SerializationMap.DATE);
                            ((SqlDate) value).Write(writer);
                            continue;
                        }
                        if (value is DateTime)
                            typeCode = TypeCode.DateTime;
                        if (value is SqlDecimal)
                        {
                            writer.Write(SerializationMap.SQL_DECIMAL);
                            writer.Write(((SqlDecimal)value).ToString());
                            continue;
                        }
                        if (value is Guid)
                        {
                            writer.Write(SerializationMap.GUID);
                            writer.Write(value.ToString());
                            continue;
                        }
                        if (value is bool || value is int || value is float || value is double || value is decimal)
                        {
                            typeCode = Type.GetTypeCode(value.GetType());
                        }

                        writer.Write((int) typeCode);
                    }

                    switch (typeCode)
                    {
                        // An int in a Boolean column is stored as true only when it equals 1.
                        case TypeCode.Boolean:
                            if (value is bool)
                                writer.Write((bool)value);
                            else
                                writer.Write((int)value == 1);
                            break;
                        case TypeCode.Char:
                            writer.Write((char) value);
                            break;
                        case TypeCode.SByte:
                            writer.Write((sbyte) value);
                            break;
                        case TypeCode.Byte:
                            writer.Write((byte) value);
                            break;
                        case TypeCode.Int16:
                            writer.Write((short) value);
                            break;
                        case TypeCode.UInt16:
                            writer.Write((ushort) value);
                            break;
                        case TypeCode.Int32:
                            writer.Write((int) value);
                            break;
                        case TypeCode.UInt32:
                            writer.Write((uint) value);
                            break;
                        case TypeCode.Int64:
                            writer.Write((long) value);
                            break;
                        case TypeCode.UInt64:
                            writer.Write((ulong) value);
                            break;
                        case TypeCode.Single:
                            writer.Write((float) value);
                            break;
                        case TypeCode.Double:
                            writer.Write((double) value);
                            break;
                        case TypeCode.Decimal:
                            writer.Write((decimal) value);
                            break;
                        case TypeCode.DateTime:
                            var year = ((DateTime) value).ToBinary();
                            writer.Write(year);
                            break;
                        case TypeCode.String:
                            writer.Write((string) value);
                            break;
                        default:
                            writer.Write(value.ToString());
                            break;
                    }
                }
            }

            // A record's prev field is at its offset and its next field is 8 bytes later. With no
            // successor the new row becomes the in-memory tail; otherwise the successor's prev
            // field is pointed at it.
            if (nextPosition == -1)
            {
                m_lastPosition = curValPosition;
            }
            else
            {
                writer.BaseStream.Position = nextPosition;
                writer.Write(curValPosition);
            }
            // With no predecessor the row becomes the head that EndWrite records; otherwise the
            // predecessor's next field at prevPosition + 8 is pointed at it.
            if (prevPosition == -1)
            {
                m_firstPosition = curValPosition;
            }
            else
            {
                writer.BaseStream.Position = prevPosition + 8;
                writer.Write(curValPosition);
            }
            m_countItems++;
        }

        /// <summary>
        /// Compares key columns in order and returns the first non-zero helper result; a positive
        /// result places the new row after the stored one. Keys are matched by position, so key
        /// values must come first in each row. If either row has fewer values than there are keys,
        /// it returns 0, and Write then puts the row straight after the tail.
        /// </summary>
        private int CompareValues(object[] newValues, ArrayList values)
        {
            var keysCount = m_keyColumns.Length;
            if (values.Count >= keysCount && newValues.Length >= keysCount)
            {
                for (var i = 0; i < keysCount; i++)
                {
                    var result = m_keyColumns[i].Helper.Compare(newValues[i], values[i], m_keyColumns[i], m_currentProject);
                    if (result != 0)
                    {
                        return result;
                    }
                }
            }

            return 0;
        }
    }
}
