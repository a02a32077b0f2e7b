using System;
using System.IO;
using System.Text;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply
{
    #region Class BinaryReaderWriterExtensions
    /// <summary>
    /// Provides extension methods for the <see cref="BinaryReader"/>/<see cref="BinaryWriter"/> class
    /// </summary>
    public static class BinaryReaderWriterExtensions
    {
        /// <summary>
        /// Writes a <see cref="Nullable{Boolean}"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, bool? value)
        {
            // Format is a leading boolean that is true for null, followed by the value only when
            // not null; the read methods expect exactly this order.
            if (value == null)
            {
                writer.Write(true);
            }
            else
            {
                writer.Write(false);
                writer.Write(value.Value);
            }
        }

        /// <summary>
        /// Reads a nullable boolean value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Null or bool value</returns>
        public static bool? ReadNullableBoolean(this BinaryReader reader)
        {
            var isNull = reader.ReadBoolean();
            if (isNull)
                return null;

            return reader.ReadBoolean();
        }

        /// <summary>
        /// Writes a <see cref="Nullable{Int32}"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, int? value)
        {
            if (value == null)
            {
                writer.Write(true);
            }
            else
            {
                writer.Write(false);
                writer.Write(value.Value);
            }
        }

        /// <summary>
        /// Reads a nullable int value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Null or int value</returns>
        public static int? ReadNullableInt32(this BinaryReader reader)
        {
            var isNull = reader.ReadBoolean();
            if (isNull)
                return null;

            return reader.ReadInt32();
        }

        /// <summary>
        /// Writes a <see cref="Nullable{Int64}"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, long? value)
        {
            if (value == null)
            {
                writer.Write(true);
            }
            else
            {
                writer.Write(false);
                writer.Write(value.Value);
            }
        }

        /// <summary>
        /// Reads a nullable long value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Null or long value</returns>
        public static long? ReadNullableInt64(this BinaryReader reader)
        {
            var isNull = reader.ReadBoolean();
            if (isNull)
                return null;

            return reader.ReadInt64();
        }

        /// <summary>
        /// Writes a <see cref="Guid"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, Guid value)
        {
            // The 16 Guid bytes are written with the variable bytes framing: a null flag, an Int64
            // length of 16, then the bytes, 25 bytes in total.
            var bytes = value.ToByteArray();
            writer.WriteVariableBytes(bytes);
        }

        /// <summary>
        /// Reads a guid value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Guid value</returns>
        public static Guid ReadGuid(this BinaryReader reader)
        {
            var bytes = reader.ReadVariableBytes();
            return new Guid(bytes);
        }

        /// <summary>
        /// Writes a <see cref="DateTimeOffset"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, DateTimeOffset value)
        {
            // Stores local ticks and the offset separately so the reader can rebuild the same
            // clock time and offset, not just the instant.
            writer.Write(value.Ticks);
            writer.Write(value.Offset.Ticks);
        }

        /// <summary>
        /// Reads a DateTimeOffset value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>DateTimeOffset value</returns>
        public static DateTimeOffset ReadDateTimeOffset(this BinaryReader reader)
        {
            var ticks = reader.ReadInt64();
            var offsetTicks = reader.ReadInt64();
            return new DateTimeOffset(ticks, new TimeSpan(offsetTicks));
        }

        /// <summary>
        /// Writes a <see cref="Nullable{DateTimeOffset}"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, DateTimeOffset? value)
        {
            if (value == null)
            {
                writer.Write(true);
            }
            else
            {
                writer.Write(false);
                writer.Write(value.Value);
            }
        }

        /// <summary>
        /// Reads a nullable DateTimeOffset value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Null or DateTimeOffset value</returns>
        public static DateTimeOffset? ReadNullableDateTimeOffset(this BinaryReader reader)
        {
            var isNull = reader.ReadBoolean();
            if (isNull)
                return null;

            return reader.ReadDateTimeOffset();
        }

        /// <summary>
        /// Writes a <see cref="AuditEventType"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, AuditEventType value)
        {
            // Written as eight bytes; ReadAuditEventType must read Int64 to stay aligned.
            writer.Write((long)value);
        }

        /// <summary>
        /// Reads a identifier value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Audit event type value</returns>
        public static AuditEventType ReadAuditEventType(this BinaryReader reader)
        {
            return (AuditEventType)reader.ReadInt64();
        }

        /// <summary>
        /// Writes a <see cref="OperationCategory"/> value 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The value to write</param>
        public static void Write(this BinaryWriter writer, OperationCategory value)
        {
            // Written as two bytes; values outside the short range would be truncated by the cast.
            writer.Write(((short)value));
        }

        /// <summary>
        /// Reads a <see cref="OperationCategory"/> value 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Operation category value</returns>
        public static OperationCategory ReadOperationCategory(this BinaryReader reader)
        {
            return (OperationCategory)reader.ReadInt16();
        }

        #region VariableBytes

        /// <summary>
        /// Writes a variable length array of bytes 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The bytes to write</param>
        public static void WriteVariableBytes(this BinaryWriter writer, byte[] value)
        {
            // A null array writes only the true flag; a non-null array delegates, which writes
            // false then length and data.
            if (value == null)
            {
                writer.Write(true);
            }
            else
            {
                WriteVariableBytes(writer, value, value.LongLength);
            }
        }

        /// <summary>
        /// Writes a limited number of bytes from a buffer
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="buffer">Bytes</param>
        /// <param name="count">Maximum number of bytes to write </param>
        public static void WriteVariableBytes(this BinaryWriter writer, byte[] buffer, long count)
        {
            if (buffer == null)
            {
                writer.Write(true);
                return;
            }

            writer.Write(false);

            // Count is clamped to the buffer: larger counts write the whole buffer, and zero or
            // negative write a length of 0 with no data.
            if (count >= buffer.LongLength)
            {
                writer.Write(buffer.LongLength);
                writer.Write(buffer);
            }
            else if (count <= 0)
            {
                writer.Write((long)0);
            }
            else
            {
                writer.Write(count);
                // Uses the long overload below, so buffers beyond the int range still work.
                writer.Write(buffer, 0, count);
            }
        }

        /// <summary>
        /// Writes bytes from a buffer at specified offset and length
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="buffer">Bytes</param>
        /// <param name="offset">Offset in the buffer</param>
        /// <param name="count">Maximum number of bytes to write </param>
        public static void Write(this BinaryWriter writer, byte[] buffer, long offset, long count)
        {
            // Null buffer, an offset past the end, or a non-positive count writes nothing at all,
            // not even a length.
            if (buffer == null || offset >= buffer.LongLength || count <= 0)
            {
                return;
            }

            // End is clamped to the buffer length; for example length 10, offset 4, count 100
            // writes bytes 4 through 9.
            long end = Math.Min(buffer.LongLength, offset + count);
            // The int overload of BinaryWriter.Write can only take int offsets and counts, so
            // larger ranges go through a chunked copy.
            if (end < int.MaxValue && offset < int.MaxValue && count < int.MaxValue)
            {
                writer.Write(buffer, (int)offset, (int)(end - offset));
            }
            else
            {
                // One 1 MiB scratch buffer is reused for every segment to keep memory bounded.
                byte[] tempBuffer = new byte[1024 * 1024];
                for (long position = offset; position < end; position += 1024 * 1024)
                {
                    int segmentSize = (int)Math.Min(end - position, (long)1024 * 1024);
                    Array.Copy(buffer, position, tempBuffer, 0, segmentSize);
                    writer.Write(tempBuffer, 0, segmentSize);
                }
            }
        }

        /// <summary>
        /// Reads a variable length array of bytes 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>Bytes</returns>
        public static byte[] ReadVariableBytes(this BinaryReader reader)
        {
            // Mirrors WriteVariableBytes: a true flag means null and no length follows.
            if (reader.ReadBoolean())
            {
                return null;
            }
            long length = reader.ReadInt64();
            // ReadBytes may return fewer bytes than asked at end of stream, so a truncated stream
            // yields a shorter array rather than an error.
            if (length < int.MaxValue)
            {
                return reader.ReadBytes((int)length);
            }

            byte[] allBytes = new byte[length];
            // Lengths beyond the int range are read in 1 MiB chunks into one large array.
            for (long position = 0; position < length; position += 1024 * 1024)
            {
                int toRead = (int)Math.Min((long) 1024*1024, length - position);

                var bytes = reader.ReadBytes(toRead);
                Array.Copy(bytes, 0, allBytes, position, bytes.Length);
            }

            return allBytes;
        }

        /// <summary>
        /// Writes a variable length array of bytes 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="value">The string to write</param>
        public static void WriteNullableString(this BinaryWriter writer, string value)
        {
            // A null string writes one true flag; a non-null string writes false followed by the
            // full variable bytes record, which carries its own null flag as well.
            if (value == null)
            {
                writer.Write(true);
            }
            else
            {
                writer.Write(false);
                WriteVariableBytes(writer, Encoding.UTF8.GetBytes(value));
            }

        }

        /// <summary>
        /// Reads a variable length array of bytes 
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <returns>String</returns>
        public static string ReadNullableString(this BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                return null;
            }

            // Two flags are read in sequence: this method's own and the one inside the variable
            // bytes record.
            return Encoding.UTF8.GetString(ReadVariableBytes(reader));

        }
        #endregion
    }
    #endregion
}
