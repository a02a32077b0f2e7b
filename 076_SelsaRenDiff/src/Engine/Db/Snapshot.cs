/*
 * Writes and reads snapshot files laid out as a 1000-character text header, a "HASH:" line holding
 * a base64 SHA-1, then a base64 body of gzip-compressed UTF-8 XML. SaveSnapshot has the scripter
 * write XML to a temporary file, compresses it into a second temporary file while hashing the
 * UTF-16 form of the same text, then writes header, hash and body to the target path. Reading goes
 * through GetStream, which on its first call has GetSnapshotStream decode the file into a
 * temporary file, checks the hash, caches that stream and then rewinds it on every call.
 * GetSnapshotInfo reads attributes from the first "database" element of that stream. Dispose
 * closes the cached stream, and since temporary files are opened with DeleteOnClose, closing them
 * removes them.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using SelsaRen.Common.Compress.GZip;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine.Helper;
using System.Text;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Represents a snapshot file.
    /// </summary>
    public class Snapshot : IDisposable
    {
        /// <summary>
        /// Chunk size for the temporary file streams and for the byte and char buffers used when
        /// saving and loading.
        /// </summary>
        const int BUFFER_SIZE = 4096;
        /// <summary>
        /// Path given to the constructor; nothing is opened until GetStream is first called.
        /// </summary>
        readonly string m_fileName;
        bool m_disposed;
        /// <summary>
        /// Cached decoded snapshot content, created by the first GetStream call and released by
        /// Dispose; every caller shares this one instance, so disposing it elsewhere makes the next
        /// GetStream fail on Seek.
        /// </summary>
        FileStream m_stream;
        /// <summary>
        /// Set by GetSnapshotStream to the file's last write time and stays MinValue until the file
        /// has been loaded.
        /// </summary>
        DateTime m_lastWriteTime = DateTime.MinValue;

        /// <summary>
        /// Creates a snapshot object from the specified filename.
        /// </summary>
        /// <param name="fileName">The path for the file.</param>
        public Snapshot(String fileName)
        {
            m_fileName = fileName;
        }

        /// <summary>
        /// Returns the file name of this Snapshot
        /// </summary>
        public String FileName
        {
            get
            {
                return m_fileName;
            }
        }

        /// <summary>
        /// Loads and verifies the file only on the first call, so a bad header or hash mismatch
        /// surfaces as an exception here; later calls return the same stream rewound to position 0.
        /// </summary>
        public Stream GetStream()
        {
            if (m_stream == null)
            {
                m_stream = GetSnapshotStream(m_fileName);
            }
            m_stream.Seek(0, SeekOrigin.Begin);
            return m_stream;
        }

        /// <summary>
        /// Gets some info about the database from the snapshot.
        /// </summary>
        /// <param name="serverName">returns the name of the server that the database is on</param>
        /// <param name="serverVersion">returns the version of the server that the database is on</param>
        /// <param name="dbName">returns the name of the database</param>
        /// <param name="dbVersion">returns the version of the database</param>
        /// <param name="snapshotLastWriteTime">Returns the time of when snapshot is last written to</param>
        /// <returns>returns true if information was retrieved succesfully </returns>
        public bool GetSnapshotInfo(out String serverName, out Int32 serverVersion, out String dbName, out Int32 dbVersion, out DateTime snapshotLastWriteTime)
        {
            // All outputs get defaults first, so they are defined on every path, including
            // failure.
            bool retValue = false;
            dbVersion = 0;
            dbName = String.Empty;
            serverVersion = 0;
            serverName = String.Empty;
            snapshotLastWriteTime = DateTime.MinValue;
            try
            {
                XmlTextReader reader = new XmlTextReader(GetStream());
                // DTD processing is ignored and the resolver is null, so parsing fetches no
                // external resources.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;
                bool found = false;
                // Stops on the first element named "database" (case-insensitive), leaving the
                // reader on it so GetAttribute reads that element's attributes.
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    if (nType == XmlNodeType.Element)
                    {
                        if (String.Compare(reader.Name, "database", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            found = true;
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                }
                // This exception is caught below and turns into a false return.
                if (!found)
                {
                    throw new DiffApplicationException(strings.InvalidSnapshotFile);
                }
                // A missing or non-numeric attribute makes Int32.Parse throw and the method return
                // false; outputs assigned before the throw keep their values, e.g. a bad
                // serverversion leaves dbVersion and dbName filled.
                dbVersion = Int32.Parse(reader.GetAttribute("dbversion"));
                dbName = reader.GetAttribute("dbname");
                serverVersion = Int32.Parse(reader.GetAttribute("serverversion"));
                serverName = reader.GetAttribute("servername");
                snapshotLastWriteTime = m_lastWriteTime;
                retValue = true;
            }
            catch
            {
                // Any failure, including from GetStream loading the file, is reported only as
                // false.
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Releases all resources used by this Snapshot.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls are no-ops.
            if (!m_disposed)
            {
                if (m_stream != null)
                {
                    // The stream was opened with DeleteOnClose, so closing it deletes the
                    // temporary file.
                    m_stream.Close();
                    m_stream.Dispose();
                    m_stream = null;
                }
                m_disposed = true;
            }
        }



        /// <summary>
        /// Serializes the scripter's snapshot into the file format that GetSnapshotStream reads,
        /// overwriting fileName.
        /// </summary>
        static public void SaveSnapshot(Scripting scripter, String fileName)
        {
            try
            {
                // Temporary file holding the uncompressed XML written by the scripter.
                using (Stream sqlPwStr = CreateFileStream())
                {
                    scripter.CreateSnapshot2(sqlPwStr);
                    // Rewound so the reader starts at what the scripter just wrote.
                    sqlPwStr.Seek(0, SeekOrigin.Begin);
                    StreamReader reader = new StreamReader(sqlPwStr);
                    // A third of the buffer size in chars, because UTF-8 can need up to 3 bytes
                    // per char, so 1365 chars always fit the 4096-byte buffer, as does their
                    // UTF-16 form.
                    char[] charBuffer = new char[BUFFER_SIZE / 3];
                    byte[] byteBuffer = new byte[BUFFER_SIZE];
                    // Second temporary file that receives the gzip-compressed bytes.
                    using (Stream memStr = CreateFileStream())
                    {
                        using (SelsaRen.Common.Compress.GZip.GZipOutputStream compressingStream = new GZipOutputStream(memStr))
                        {
                            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();



                            while (!reader.EndOfStream)
                            {
                                int readCount = reader.Read(charBuffer, 0, charBuffer.Length);
                                if (readCount == 0)
                                {
                                    break;
                                }
                                // The UTF-8 bytes go to the compressor before byteBuffer is
                                // overwritten by the UTF-16 bytes below, so this order must be
                                // kept.
                                int bytesCount = Encoding.UTF8.GetBytes(charBuffer, 0, readCount, byteBuffer, 0);
                                compressingStream.Write(byteBuffer, 0, bytesCount);
                                bytesCount = Encoding.Unicode.GetBytes(charBuffer, 0, readCount, byteBuffer, 0);

                                // The hash covers the UTF-16 encoding of the text, not the
                                // compressed bytes; GetSnapshotStream recomputes it the same way.
                                sha1.TransformBlock(byteBuffer, 0, bytesCount, byteBuffer, 0);
                            }
                            // Writes the remaining compressed data and the gzip trailer into
                            // memStr before it is read back for base64 encoding.
                            compressingStream.Finish();
                            sha1.TransformFinalBlock(new byte[] { }, 0, 0);

                            String hashValue = Convert.ToBase64String(sha1.Hash);


                            using (StreamWriter w = new StreamWriter(fileName))
                            {
                                try
                                {

                                    StringBuilder sb = new StringBuilder();
                                    // Header is the product line plus a second line, padded with
                                    // spaces to exactly 1000 characters, e.g. 60 characters of
                                    // text get 940 spaces; GetSnapshotStream skips the first 1000
                                    // characters.
                                    sb.Append(String.Format("{0} {1}", ProductInfo.Instance.ProductName, ProductInfo.Instance.FormatVersion));
                                    sb.Append("\r\n");
                                    sb.Append("http://www.dbtools-vendor.example");
                                    sb.Append("\r\n");
                                    sb.Append(" ".PadRight(1000 - sb.Length));
                                    w.Write(sb.ToString());
                                    w.Write("\r\nHASH:");
                                    w.Write(hashValue);
                                    w.Write("\r\n");
                                    memStr.Seek(0, SeekOrigin.Begin);
                                    char[] chrBuff = new char[BUFFER_SIZE];
                                    int read;
                                    // 4096 / 4 * 3 = 3072 bytes, a multiple of 3, so a full chunk
                                    // encodes to exactly 4096 base64 characters with no padding
                                    // and fits chrBuff.
                                    int readBlock = byteBuffer.Length / 4 * 3;
                                    while ((read = memStr.Read(byteBuffer, 0, readBlock)) > 0)
                                    {
                                        int chars = Convert.ToBase64CharArray(byteBuffer, 0, read, chrBuff, 0);
                                        w.Write(chrBuff, 0, chars);
                                    }
                                    w.Flush();
                                    w.Close();
                                }
                                catch (Exception)
                                {
                                    // A failed write closes and deletes the partial file, then
                                    // rethrows.
                                    w.Close();
                                    try
                                    {
                                        System.IO.File.Delete(fileName);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    throw;
                                }
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Creates a randomly named file in Core.TemporaryPath, creating the directory if needed;
        /// DeleteOnClose means the data lasts only while the stream is open.
        /// </summary>
        static FileStream CreateFileStream()
        {
            String path = Path.Combine(Core.TemporaryPath, Path.GetRandomFileName());
            if (!Directory.Exists(Core.TemporaryPath))
            {
                Directory.CreateDirectory(Core.TemporaryPath);
            }
            return new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, BUFFER_SIZE, FileOptions.DeleteOnClose);
        }

       /// <summary>
       /// Validates the header, decodes the base64 body, decompresses it into a new temporary file
       /// and checks the stored hash before returning that file rewound.
       /// </summary>
       FileStream GetSnapshotStream(String fileName)
        {

            using (StreamReader r = new StreamReader(fileName))
            {
                // Recorded for GetSnapshotInfo to report.
                m_lastWriteTime = File.GetLastWriteTime(fileName);
                char[] chars = new char[BUFFER_SIZE];
                // read the file in chunks
                int read = r.Read(chars, 0, chars.Length);
                StringBuilder sb = new StringBuilder();
                sb.Append(chars, 0, read);
                //check the header
                String text = sb.ToString();
                // Reads only the first chunk of up to 4096 characters; a file that does not go
                // past the 1000-character header is rejected.
                if (text.Length <= 1000)
                {
                    throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHeader);
                }
                // The text after the header starts with the "HASH:" line; the removal below drops
                // the header and everything up to the last CRLF in this chunk, leaving the start
                // of the base64 body in sb.
                String snapshotData = text.Substring(1000, text.Length - 1000);
                int hashOffset = snapshotData.IndexOf("HASH:", StringComparison.Ordinal) + "HASH:".Length;
                int endLineOffset = snapshotData.LastIndexOf("\r\n", StringComparison.Ordinal) + "\r\n".Length;

                if (hashOffset < 0 || endLineOffset < hashOffset)
                {
                    throw new DiffApplicationException(strings.SnapshotFileDoesNotHaveHash);
                }
                String hash = snapshotData.Substring(hashOffset, endLineOffset - 9);
                sb.Remove(0, 1000 + endLineOffset);
                
                //the file content is sure base64 encoded
                using (Stream memoryStream = CreateFileStream())
                {
                    //read the whole file
                    while (!r.EndOfStream)
                    {
                        read = r.Read(chars, sb.Length, chars.Length - sb.Length);
                        sb.Append(chars, sb.Length, read);
                        // Base64 text is collected in sb and decoded into the temporary file in
                        // batches, then sb is cleared.
                        if (sb.Length >= 4096)
                        {
                            if (sb.Length > 2)
                            {
                                byte[] buffer = Convert.FromBase64String(sb.ToString());
                                memoryStream.Write(buffer, 0, buffer.Length);
                            }
                            sb.Length = 0;
                        }
                    }
                    //hande the rest
                    if (sb.Length > 2)
                    {
                        byte[] buffer = Convert.FromBase64String(sb.ToString());
                        memoryStream.Write(buffer, 0, buffer.Length);
                    }

                    //at this point the memory stream is filled with compressed data
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    // Receives the decompressed UTF-8 bytes and becomes the returned stream; on
                    // any failure it is disposed, which deletes its temporary file.
                    FileStream r2f = CreateFileStream();
                    try
                    {
                        using (GZipInputStream decomressingStream = new GZipInputStream(memoryStream))
                        {
                            // a small buffer
                            int cnt = BUFFER_SIZE;
                            byte[] data = new byte[cnt];

                            // Sized with GetMaxCharCount and GetMaxByteCount so one decoded chunk
                            // and its UTF-16 form always fit.
                            char[] chars2 = new char[Encoding.UTF8.GetMaxCharCount(cnt)];
                            byte[] bs = new byte[Encoding.Unicode.GetMaxByteCount(chars2.Length)];

                            // A stateful Decoder with flush false carries a multi-byte character
                            // split across reads into the next call, so the hashed text matches
                            // what SaveSnapshot hashed.
                            Decoder utf8Decoder = Encoding.UTF8.GetDecoder();
                            Encoding sqlDecoder = Encoding.Unicode;

                            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                            while (true)
                            {

                                cnt = decomressingStream.Read(data, 0, data.Length);
                                if (cnt <= 0)
                                {
                                    break;
                                }

                                int charCount = utf8Decoder.GetChars(data, 0, cnt, chars2, 0, false);

                                // Bytes are stored unchanged, so the returned stream holds the
                                // original UTF-8 XML.
                                r2f.Write(data, 0, cnt);

                                // Re-encoded as UTF-16 to rebuild the hash input used by
                                // SaveSnapshot.
                                int bytesCount = sqlDecoder.GetBytes(chars2, 0, charCount, bs, 0);

                                sha1.TransformBlock(bs, 0, bytesCount, bs, 0);
                            }
                            sha1.TransformFinalBlock(new Byte[] { }, 0, 0);

                            String hashValue = Convert.ToBase64String(sha1.Hash);

                            // A mismatch with the stored hash throws, and the catch below disposes
                            // r2f.
                            if (String.Compare(hash, hashValue, StringComparison.Ordinal) != 0)
                            {
                                throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHashValue);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        if (r2f != null)
                        {
                            r2f.Dispose();
                        }
                        throw;
                    }

                    // Rewound before returning; GetStream also rewinds on every call.
                    r2f.Flush();
                    r2f.Seek(0, SeekOrigin.Begin);
                    return r2f;
                }
            }
        }
    }
}
