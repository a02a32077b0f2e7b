/*
 * Defines one binary encoding shared by these readers and writers. Every nullable value starts
 * with a Boolean that is true for null, and variable-length byte data adds an Int64 length after
 * that flag. Enums and DateTimeOffset values are stored as fixed-size integers. The format carries
 * no tags or type names, so a stream can only be read back by calling the Read methods in the same
 * order and with the same types as the Write overloads. Strings travel as UTF-8 bytes through the
 * same variable-length path as Guids and raw buffers.
 */
using System;
using System.IO;
using System.Text;

using AuditEventType = SelsaRen.Audit.Shared.Event.AuditEventType;
using OperationCategory = SelsaRen.Audit.Shared.OperationCategory;

namespace SelsaRen.Audit
{
    public static class BinaryReaderWriterExtensions
    {
        /// <summary>
        /// Reads the eight bytes that Write(AuditEventType) produces; the number is cast without
        /// checking that it names a defined member.
        /// </summary>
        public static AuditEventType ReadAuditEventType(this BinaryReader reader)
        {
            return (AuditEventType)reader.ReadInt64();
        }

        /// <summary>
        /// Matches Write(DateTimeOffset): first the ticks of the local clock time, then the offset
        /// in ticks, which the DateTimeOffset constructor requires to be whole minutes within 14
        /// hours or it throws.
        /// </summary>
        public static DateTimeOffset ReadDateTimeOffset(this BinaryReader reader)
        {
            long ticks = reader.ReadInt64();
            long offsetTicks = reader.ReadInt64();
            return new DateTimeOffset(ticks, new TimeSpan(offsetTicks));
        }

        /// <summary>
        /// Guids are stored as a false flag, an Int64 length of 16 and the 16 bytes from
        /// ToByteArray, so they are read through ReadVariableBytes.
        /// </summary>
        public static Guid ReadGuid(this BinaryReader reader)
        {
            return new Guid(reader.ReadVariableBytes());
        }

        public static bool? ReadNullableBoolean(this BinaryReader reader)
        {
            // The flag is inverted: true means null, and false means a second Boolean follows
            // holding the value.
            return reader.ReadBoolean() ? default(bool?) : reader.ReadBoolean();
        }

        public static DateTimeOffset? ReadNullableDateTimeOffset(this BinaryReader reader)
        {
            return reader.ReadBoolean() ? default(DateTimeOffset?) : reader.ReadDateTimeOffset();
        }

        public static int? ReadNullableInt32(this BinaryReader reader)
        {
            return reader.ReadBoolean() ? default(int?) : reader.ReadInt32();
        }

        public static long? ReadNullableInt64(this BinaryReader reader)
        {
            return reader.ReadBoolean() ? default(long?) : reader.ReadInt64();
        }

        public static string ReadNullableString(this BinaryReader reader)
        {
            // Strings carry two flags, the one read here and the one ReadVariableBytes reads,
            // matching WriteNullableString.
            return reader.ReadBoolean() ? null : Encoding.UTF8.GetString(reader.ReadVariableBytes());
        }

        public static OperationCategory ReadOperationCategory(this BinaryReader reader)
        {
            return (OperationCategory)reader.ReadInt16();
        }

        public static byte[] ReadVariableBytes(this BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                return null;
            }

            // A negative length cannot come from WriteVariableBytes, so it is reported as corrupt
            // data.
            long count = reader.ReadInt64();
            if (count < 0)
            {
                throw new InvalidDataException("Invalid byte count in stream.");
            }

            Stream stream = reader.BaseStream;
            if (stream.CanSeek)
            {
                // On a seekable stream the length is clamped to the bytes left: a stored length of
                // 100 with 40 bytes remaining reads 40, and a position past the end gives 0.
                count = Math.Min(count, Math.Max(0L, stream.Length - stream.Position));
                // ReadBytes takes an int, so only lengths below int.MaxValue are read in one call;
                // larger ones fall through to the chunked loop.
                if (count < int.MaxValue)
                {
                    return reader.ReadBytes((int)count);
                }
            }

            const int BUFFER_SIZE = 1024 * 1024;
            using (MemoryStream buffer = new MemoryStream())
            {
                // Non-seekable streams, or lengths too large for one call, are read in 1 MiB
                // chunks: a length of 2,500,000 reads 1,048,576, then 1,048,576, then 402,848
                // bytes.
                for (long offset = 0; offset < count; offset += BUFFER_SIZE)
                {
                    int bytesToCopy = (int)Math.Min(BUFFER_SIZE, count - offset);
                    byte[] chunk = reader.ReadBytes(bytesToCopy);
                    buffer.Write(chunk, 0, chunk.Length);
                    // ReadBytes returns fewer bytes than asked only at end of stream, so a short
                    // chunk ends the loop and the result comes back shorter instead of throwing.
                    if (chunk.Length < bytesToCopy)
                    {
                        break;
                    }
                }
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Like the other nullable writers, writes true alone for null, or false followed by the
        /// value; ReadNullableBoolean reads it back.
        /// </summary>
        public static void Write(this BinaryWriter writer, bool? value)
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
        /// Produces false, 16L and the 16 Guid bytes, the exact layout ReadGuid expects.
        /// </summary>
        public static void Write(this BinaryWriter writer, Guid value)
        {
            byte[] bytes = value.ToByteArray();
            writer.WriteVariableBytes(bytes);
        }

        /// <summary>
        /// Ticks here are the local clock time of the value, not UTC, so the offset must travel
        /// with it to restore the same instant.
        /// </summary>
        public static void Write(this BinaryWriter writer, DateTimeOffset value)
        {
            writer.Write(value.Ticks);
            writer.Write(value.Offset.Ticks);
        }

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
        /// Enum widths are part of the format: AuditEventType takes eight bytes and
        /// OperationCategory two, matching ReadAuditEventType and ReadOperationCategory.
        /// </summary>
        public static void Write(this BinaryWriter writer, AuditEventType value)
        {
            writer.Write((long)value);
        }

        public static void Write(this BinaryWriter writer, OperationCategory value)
        {
            writer.Write((short)value);
        }

        /// <summary>
        /// Writes raw bytes with no flag or length, and writes nothing for a null buffer, an offset
        /// at or past the end, or a count of zero or less.
        /// </summary>
        public static void Write(this BinaryWriter writer, byte[] buffer, long offset, long count)
        {
            if (buffer == null || offset >= buffer.Length || count <= 0)
            {
                return;
            }

            // limit is the exclusive end position capped at the buffer length: offset 10 and count
            // 100 on a 50-byte buffer give 50.
            long limit = Math.Min(buffer.Length, offset + count);
            const int BUFFER_SIZE = 1024 * 1024;

            // When every position fits in an int the writer's own int overload is used; otherwise
            // the range is copied out through a 1 MiB buffer so long offsets can be handled.
            if (limit < int.MaxValue && offset < int.MaxValue && count < int.MaxValue)
            {
                writer.Write(buffer, (int)offset, (int)count);
            }
            else
            {
                byte[] chunk = new byte[BUFFER_SIZE];

                for (long pos = offset; pos < limit; pos += BUFFER_SIZE)
                {
                    int bytesToCopy = (int)Math.Min(limit - pos, BUFFER_SIZE);
                    Array.Copy(buffer, pos, chunk, 0, bytesToCopy);
                    writer.Write(chunk, 0, bytesToCopy);
                }
            }
        }

        /// <summary>
        /// Writes false for a present string, then hands the UTF-8 bytes to WriteVariableBytes,
        /// which writes its own false flag and Int64 length.
        /// </summary>
        public static void WriteNullableString(this BinaryWriter writer, string value)
        {
            if (value == null)
            {
                writer.Write(true);
            }
            else
            {
                writer.Write(false);
                writer.WriteVariableBytes(Encoding.UTF8.GetBytes(value));
            }
        }

        /// <summary>
        /// A null array writes only the true flag; otherwise the whole array is written with its
        /// length.
        /// </summary>
        public static void WriteVariableBytes(this BinaryWriter writer, byte[] value)
        {
            if (value == null)
            {
                writer.Write(true);
                return;
            }

            WriteVariableBytes(writer, value, value.Length);
        }

        public static void WriteVariableBytes(this BinaryWriter writer, byte[] buffer, long count)
        {
            if (buffer == null)
            {
                writer.Write(true);
                return;
            }

            writer.Write(false);

            // count decides how much is written from index 0: at least the buffer length writes
            // all, zero or less writes length 0 and no bytes, and in between writes that prefix,
            // so a 10-byte buffer with count 4 writes false, 4L and the first four bytes.
            if (count >= buffer.Length)
            {
                writer.Write((long)buffer.Length);
                writer.Write(buffer);
            }
            else if (count <= 0)
            {
                writer.Write(0L);
            }
            else
            {
                writer.Write(count);
                writer.Write(buffer, 0, count);
            }
        }
    }
}
