/*
 * Buffers one large value, as bytes or UTF-16 characters, in a 32 KB MemoryStream until a write
 * would overflow it. At that point it copies everything written so far to the start of a file and
 * carries on writing there. Reader and Stream point at whichever store is active, so callers read
 * the value back without knowing where it lives. Open must run before Write or Reset, because it
 * creates the file and both reader/writer pairs. Reset empties the value for reuse, and Close
 * resets and then releases everything.
 */
using System;
using System.Data.SqlTypes;
using System.IO;
using System.Text;

namespace SelsaRen.DataDiff.Engine.Data.DataStores
{
    internal class BigValueStorage : IDisposable
    {
        /// <summary>
        /// Memory capacity in bytes; a write that would end past this offset moves the value to the
        /// file.
        /// </summary>
        private const int memStreamSize = 32768;
        private readonly string fileName;
        private BinaryReader memReader;
        private MemoryStream memStream;
        private BinaryWriter memWriter;
        private BinaryReader reader;
        private FileStream stream;
        /// <summary>
        /// True while the value lives in memory; Write clears it on the first overflow and only
        /// Reset sets it again.
        /// </summary>
        private bool useMemStream;
        private BinaryWriter writer;

        public BigValueStorage(string fileName)
        {
            this.fileName = fileName;
            useMemStream = true;
        }

        public BinaryReader Reader
        {
            get { return useMemStream ? memReader : reader; }
        }

        public Stream Stream
        {
            get { return useMemStream ? memStream : (Stream) stream; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public void Close()
        {
            if (stream != null)
            {
                Reset();
                stream.Close();
                reader.Close();
                writer.Close();
                memStream.Close();
                memReader.Close();
                memWriter.Close();
                stream = null;
                reader = null;
                writer = null;
                memStream = null;
                memReader = null;
                memWriter = null;
            }
        }

        public void Open()
        {
            Close();

            // FileMode.Create truncates any existing file, and both stores use UTF-16, so a char
            // count maps to two bytes each, as Write(char[]) assumes.
            stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            reader = new BinaryReader(stream, Encoding.Unicode);
            writer = new BinaryWriter(stream, Encoding.Unicode);
            memStream = new MemoryStream(memStreamSize);
            memReader = new BinaryReader(memStream, Encoding.Unicode);
            memWriter = new BinaryWriter(memStream, Encoding.Unicode);
        }

        public void Reset()
        {
            // The file is truncated only if it was in use; the memory stream is emptied in every
            // case, so the next Write starts at offset zero in memory.
            if (!useMemStream && !stream.SafeFileHandle.IsClosed)
                stream.SetLength(0);
            useMemStream = true;
            memWriter.BaseStream.SetLength(0);
        }

        public void Write(byte[] bytes, int index, int count)
        {
            // Example: with 30000 bytes buffered, writing 2000 stays in memory (32000 ≤ 32768),
            // but writing 4000 would reach 34000, so the spill path runs.
            if (useMemStream && memStream.Position + count <= memStreamSize)
            {
                memWriter.Write(bytes, index, count);
            }
            else
            {
                if (useMemStream)
                {
                    // This spill happens once: it copies the buffered bytes up to the current
                    // position to the file start, then switches to file mode so later writes
                    // append after them.
                    writer.Seek(0, SeekOrigin.Begin);
                    writer.Write(memStream.GetBuffer(), 0, (int) memStream.Position);
                    useMemStream = false;
                }
                writer.Write(bytes, index, count);
            }
        }

        public void Write(char[] chars, int index, int count)
        {
            // Each char costs two bytes in UTF-16, so the capacity check doubles count.
            if (useMemStream && memStream.Position + count * 2 <= memStreamSize)
            {
                memWriter.Write(chars, index, count);
            }
            else
            {
                if (useMemStream)
                {
                    writer.Seek(0, SeekOrigin.Begin);
                    writer.Write(memStream.GetBuffer(), 0, (int) memStream.Position);
                    useMemStream = false;
                }
                writer.Write(chars, index, count);
            }
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (stream != null)
                    stream.Dispose();
                if (memStream != null)
                    memStream.Dispose();
            }
        }
    }
}
