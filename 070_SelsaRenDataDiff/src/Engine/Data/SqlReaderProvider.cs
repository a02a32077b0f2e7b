using System.Data;
using System.Data.SqlClient;
using System.Text;
using SelsaRen.DataDiff.Engine.Data.DataStores;
using System.IO;
using System;

namespace SelsaRen.DataDiff.Engine.Data
{
    /// <summary>
    /// Provides Big binary big value data created from sql reader
    /// that reads big value data (ie. from text column)
    /// </summary>
    [System.Serializable()]
    internal struct SqlReaderBinaryProvider
    {
        #region Methods

        /// <summary>
        /// Creates Big binary big value data
        /// </summary>
        /// <param name="ordinal">Column ordinal in data reader</param>
        /// <param name="reader">Data reader that reads column</param>
        /// <param name="storage">Big value data storage</param>
        /// <param name="hasChecksum">Column has CheckSum</param>
        /// <returns>Provider for binary big value data</returns>
        public static BigDataProvider<byte> CreateBigDataProvider(int ordinal, IDataReader reader,
            BigValueStorage storage, bool hasChecksum)
        {
            // The value is always copied in full into storage, whatever its size, and the stream
            // position is restored afterwards.
            long offset = 0;
            long readBytes;
            byte[] buffer = new byte[4096];
            // The caller's stream position is saved, because writes go to the end and the restore
            // below puts the position back for the next reader.
            long pos = storage.Stream.Position;
            storage.Stream.Seek(0, SeekOrigin.End);
            do
            {
                // The loop ends on the first read that returns 0 bytes, so offset ends up as the
                // total byte length; an empty value gives 0.
                readBytes = reader.GetBytes(ordinal, offset, buffer, 0, buffer.Length);
                if (readBytes > 0)
                {
                    storage.Write(buffer, 0, (int)readBytes);
                    offset += readBytes;
                }
            } while (readBytes > 0);
            storage.Stream.Seek(pos, SeekOrigin.Begin);
            // The checksum sits in the column after the value and is read only for a SqlDataReader
            // that has one; otherwise it is 0.
            var provider = new BinaryReaderBinaryProvider(offset, storage.Reader, true, reader is SqlDataReader & hasChecksum ? reader.GetInt32(ordinal + 1) : 0);
            return provider;
        }
        #endregion
    }

    /// <summary>
    /// Provides Big string big value data created from sql reader
    /// that reads big value data (ie. from text column)
    /// </summary>
    [System.Serializable()]
    internal struct SqlReaderStringProvider
    {
        #region Methods

        /// <summary>
        /// Creates Big string big value data
        /// </summary>
        /// <param name="ordinal">Column ordinal in data reader</param>
        /// <param name="reader">Data reader that reads column</param>
        /// <param name="storage">Big value data storage</param>
        /// <returns>Provider for string big value data</returns>
        public static BigDataProvider<char> CreateBigDataProvider(int ordinal, IDataReader reader, BigValueStorage storage)
        {
            long offset = 0;
            long readChars = 0;
            char[] buffer = new char[4096];
            bool data_is_small = true;
            BigDataProvider<char> result = null;
            long pos = 0;
            do
            {
                // The first read decides the path: fewer than 4096 chars means the whole value is
                // in the buffer and nothing is written to storage.
                readChars = reader.GetChars(ordinal, offset, buffer, 0, buffer.Length);
                if (data_is_small)
                {
                    // A value of exactly 4096 chars takes the storage path, and the next read,
                    // which returns 0, ends the loop.
                    if (readChars < buffer.Length) //we got whole value in the first read
                    {
                        result = new BinaryReaderStringProvider(readChars, buffer);
                        break;
                    }
                    else
                    {
                        // Position is saved only once storage is used; the provider later reads
                        // from pos.
                        pos = storage.Stream.Position;
                        storage.Stream.Seek(0, SeekOrigin.End);
                        data_is_small = false;
                    }
                }

                if (readChars > 0)
                {
                    storage.Write(buffer, 0, (int)readChars);
                    offset += readChars;
                }
            } while (readChars > 0);

            // result is still null only on the storage path, where offset holds the total char
            // count.
            if (result == null) //we read more info, ending with 0
            {
                result = new BinaryReaderStringProvider(offset, storage.Reader, pos, false);
            }
            return result;
        }

        /// <summary>
        /// Creates Big string big value data
        /// </summary>
        /// <param name="ordinal">Column ordinal in data reader</param>
        /// <param name="reader">Data reader that reads column</param>
        /// <param name="storage">Big value data storage</param>
        /// <param name="encoding">String data encoding</param>
        /// <returns>Provider for string big value data</returns>
        public static BigDataProvider<char> CreateBigDataProvider(int ordinal, IDataReader reader, BigValueStorage storage, Encoding encoding)
        {
            long offset = 0;
            int realLen;
            byte[] buffer = new byte[8192];
            long pos = storage.Stream.Position;
            storage.Stream.Seek(0, SeekOrigin.End);

            // One decoder is kept across chunks, so a multibyte character split across two
            // 8192-byte reads still decodes correctly.
            System.Text.Decoder decoder = encoding.GetDecoder();
            decoder.Reset();
            // The output buffer is sized for the largest char count any 8192-byte chunk can decode
            // to, so GetChars never overflows it.
            int bufferLen = encoding.GetMaxCharCount(buffer.Length);
            char[] decodedBuffer = new char[bufferLen];
            int dataIndex = 0;

            do
            {
                // dataIndex counts source bytes, while offset counts decoded chars; the two differ
                // for multibyte encodings.
                realLen = (int)reader.GetBytes(ordinal, dataIndex, buffer, 0, buffer.Length);
                if (realLen > 0)
                {
                    int charsDecodedCount = decoder.GetChars(buffer, 0, realLen, decodedBuffer, 0);

                    storage.Write(decodedBuffer, 0, charsDecodedCount);
                    offset += charsDecodedCount;

                    dataIndex += realLen;
                }
            } while (realLen > 0);

            return new BinaryReaderStringProvider(offset, storage.Reader, pos, false);
        }

        /// <summary>
        /// Creates Big string big value data
        /// </summary>
        /// <param name="ordinal">Column ordinal in data reader</param>
        /// <param name="reader">Data reader that reads column</param>
        /// <param name="storage">Big value data storage</param>
        /// <returns>Provider for string big value data</returns>
        public static BigDataProvider<char> CreateBigDataProviderForStringValue(int ordinal, IDataReader reader,
            BigValueStorage storage)
        {
            char[] buffer = new char[4096];
            BigDataProvider<char> result = null;
            string s = (string) reader.GetValue(ordinal);
            // A null value is treated as an empty string, so the length is 0 and no storage is
            // used.
            if (s == null) s = string.Empty;

            int pos = 0;

            var length = s.Length;
            // Values up to 4096 chars are kept in memory, so the storage stream is untouched.
            if (length <= buffer.Length) //we got whole value in the first read
            {
                result = new BinaryReaderStringProvider(length, s.ToCharArray());
            }
            else
            {
                var streamPos = storage.Stream.Position;
                storage.Stream.Seek(0, SeekOrigin.End);

                while (pos < length)
                {
                    int readBytes;
                    // Full 4096-char chunks are copied until the last one, which takes the
                    // remainder. For example, 10000 chars are copied as 4096, 4096 and 1808.
                    if (pos + buffer.Length < length)
                    {
                        readBytes = buffer.Length;
                    }
                    else
                    {
                        readBytes = length - pos;
                    }

                    s.CopyTo(pos, buffer, 0, readBytes);
                    storage.Write(buffer, 0, readBytes);
                    pos += readBytes;
                }

                result = new BinaryReaderStringProvider(length, storage.Reader, streamPos, false);
            }
            return result;
        }

        #endregion
    }
}
