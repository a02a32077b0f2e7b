/*
 * Extension methods that write and read the extra types this product needs on BinaryWriter and
 * BinaryReader, in a fixed binary layout. Each Write overload has a matching Read method, and a
 * reader must call them in the same order and with the same types as the writer, because nothing
 * in the stream marks what a value is. Nullable values and byte arrays begin with a boolean flag
 * where true means null; only false is followed by the value. Strings and Guids are stored as byte
 * arrays, so they carry both the flag and an Int64 length prefix.
 */
using System;
using System.IO;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Shared.Helpers
{
    public static class BinaryReaderWriterExtensions
    {
        public static void Write(this BinaryWriter writer, bool? value)
        {
            if (value == null)
            {
                // True is the null marker here; ReadNullableBoolean reads it back with the same
                // meaning.
                writer.Write(true);
                return;
            }

            writer.Write(false);
            writer.Write(value.Value);
        }

        public static bool? ReadNullableBoolean(this BinaryReader reader)
        {
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                return null;
            }

            return reader.ReadBoolean();
        }

        public static void Write(this BinaryWriter writer, int? value)
        {
            if (value == null)
            {
                writer.Write(true);
                return;
            }

            writer.Write(false);
            writer.Write(value.Value);
        }

        public static int? ReadNullableInt32(this BinaryReader reader)
        {
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                return null;
            }

            return reader.ReadInt32();
        }

        public static void Write(this BinaryWriter writer, long? value)
        {
            if (value == null)
            {
                writer.Write(true);
                return;
            }

            writer.Write(false);
            writer.Write(value.Value);
        }

        public static long? ReadNullableInt64(this BinaryReader reader)
        {
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                return null;
            }

            return reader.ReadInt64();
        }

        public static void Write(this BinaryWriter writer, Guid value)
        {
            // The Guid's 16 bytes go out as a variable-length array: false flag, Int64 length 16,
            // then the bytes, 25 bytes in all.
            var buffer = value.ToByteArray();
            WriteVariableBytes(writer, buffer);
        }

        public static Guid ReadGuid(this BinaryReader reader)
        {
            var buffer = ReadVariableBytes(reader);
            return new Guid(buffer);
        }

        public static void Write(this BinaryWriter writer, DateTimeOffset value)
        {
            // Writes the clock ticks and the offset ticks as two Int64 values, 16 bytes; the
            // reader rebuilds the same local time and offset from them.
            writer.Write(value.Ticks);
            writer.Write(value.Offset.Ticks);
        }

        public static DateTimeOffset ReadDateTimeOffset(this BinaryReader reader)
        {
            long ticks = reader.ReadInt64();
            long offsetTicks = reader.ReadInt64();
            return new DateTimeOffset(ticks, new TimeSpan(offsetTicks));
        }

        public static void Write(this BinaryWriter writer, DateTimeOffset? value)
        {
            if (value == null)
            {
                writer.Write(true);
                return;
            }

            writer.Write(false);
            writer.Write(value.Value);
        }

        public static DateTimeOffset? ReadNullableDateTimeOffset(this BinaryReader reader)
        {
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                return null;
            }

            return reader.ReadDateTimeOffset();
        }

        public static void Write(this BinaryWriter writer, AuditEventType value)
        {
            // Stored as Int64 and read back with ReadInt64, so the written width has to stay the
            // same for existing data to read back correctly.
            writer.Write((long)value);
        }

        public static AuditEventType ReadAuditEventType(this BinaryReader reader)
        {
            return (AuditEventType)reader.ReadInt64();
        }

        public static void Write(this BinaryWriter writer, SqlOperationCategory value)
        {
            // Stored as Int16; ReadOperationCategory must use the same width.
            writer.Write((short)value);
        }

        public static SqlOperationCategory ReadOperationCategory(this BinaryReader reader)
        {
            return (SqlOperationCategory)reader.ReadInt16();
        }

        public static void WriteVariableBytes(this BinaryWriter writer, byte[] value)
        {
            if (value == null)
            {
                writer.Write(true);
                return;
            }

            WriteVariableBytes(writer, value, value.LongLength);
        }

        /// <summary>
        /// Writes at most count bytes from the start of the buffer after the flag and length; for a
        /// 10-byte buffer and count 4 the stream gets false, 4L and bytes 0 to 3.
        /// </summary>
        public static void WriteVariableBytes(this BinaryWriter writer, byte[] buffer, long count)
        {
            if (buffer == null)
            {
                writer.Write(true);
                return;
            }

            writer.Write(false);

            // A count at or past the buffer length writes the whole buffer with its real length.
            if (count >= buffer.LongLength)
            {
                writer.Write(buffer.LongLength);
                writer.Write(buffer);
                return;
            }

            if (count <= 0)
            {
                // A zero or negative count is written as an empty array, so the reader gets a
                // zero-length array, not null.
                writer.Write(0L);
                return;
            }

            writer.Write(count);
            // With a long count this call resolves to the extension overload below rather than
            // BinaryWriter's own int-based Write.
            writer.Write(buffer, 0, count);
        }

        public static void Write(this BinaryWriter writer, byte[] buffer, long offset, long count)
        {
            // Writes nothing for a null buffer, an offset past the end or a non-positive count.
            if (buffer == null || offset >= buffer.LongLength || count <= 0)
                return;

            // Clamps to the buffer end: offset 2 and count 100 on a 50-byte buffer give end 50, so
            // 48 bytes are written.
            long end = Math.Min(buffer.LongLength, offset + count);

            // When every value fits in an int, a single native write is used; otherwise the range
            // is copied out through a 1 MB buffer one piece at a time.
            if (end < int.MaxValue && offset < int.MaxValue && count < int.MaxValue)
            {
                writer.Write(buffer, (int)offset, (int)(end - offset));
                return;
            }

            int chunkSize = 1024 * 1024; // 1 MB, can read GBs of data
            var chunkBuffer = new byte[chunkSize];

            for (long i = offset; i < end; i += chunkSize)
            {
                int size = (int)Math.Min(end - i, chunkSize);
                Array.Copy(buffer, i, chunkBuffer, 0, size);
                writer.Write(chunkBuffer, 0, size);
            }
        }

        public static byte[] ReadVariableBytes(this BinaryReader reader)
        {
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                return null;
            }

            long longLength = reader.ReadInt64();
            // Lengths below int.MaxValue are read with one ReadBytes call, which returns fewer
            // bytes than asked when the stream ends early.
            if (longLength < int.MaxValue)
                return reader.ReadBytes((int)longLength);

            var buffer = new byte[longLength];
            int chunkSize = 1024 * 1024; // 1 MB, can read GBs of data
            for (long i = 0; i < longLength; i += chunkSize)
            {
                int size = (int)Math.Min(chunkSize, longLength - i);
                var chunk = reader.ReadBytes(size);
                Array.Copy(buffer, i, chunk, 0, size);
            }

            return buffer;
        }

        public static void WriteNullableString(this BinaryWriter writer, string value)
        {
            if (value == null)
            {
                writer.Write(true);
                return;
            }

            writer.Write(false);
            // Encodes as UTF-8 and writes it as a byte array, so a non-null "hello" takes 15
            // bytes: false, false again from the array, the Int64 length 5, then 5 bytes.
            WriteVariableBytes(writer, System.Text.Encoding.UTF8.GetBytes(value));
        }

        public static string ReadNullableString(this BinaryReader reader)
        {
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                return null;
            }

            // Reads the second flag and the length through ReadVariableBytes, mirroring
            // WriteNullableString.
            return System.Text.Encoding.UTF8.GetString(ReadVariableBytes(reader));
        }
    }
}
