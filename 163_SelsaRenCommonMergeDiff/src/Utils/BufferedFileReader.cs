/*
 * Reads lines by byte range from a file opened read-only, with a 1 MB FileStream buffer under a
 * BufferedStream, and decodes each range with the encoding given at construction. Callers must
 * already know each line's start offset and byte length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelsaRen.Common.MergeDiff.Utils
{
    public class BufferedFileReader : IDisposable
    {
        private Dictionary<long, string> m_cache = new Dictionary<long, string>();
        private BufferedStream m_bs;
        private Encoding m_enc;
        private FileStream m_fs;

        public BufferedFileReader(string fname, Encoding enc)
        {
            this.m_fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576);
            this.m_bs = new BufferedStream(this.m_fs);
            this.m_enc = enc;
        }

        public void Dispose()
        {
            this.m_bs.Close();
            this.m_fs.Close();
        }

        public string ReadLine(long pos, long len)
        {
            if (this.m_cache.ContainsKey(pos))
            {
                return this.m_cache[pos];
            }
            else
            {
                //seek
                if (this.m_bs.Position != pos)
                {
                    // Seeks only when the stream is not already at pos. After a read the position
                    // is pos + len, so lines requested in file order skip the seek.
                    this.m_bs.Seek(pos, SeekOrigin.Begin);
                }
                //read
                byte[] buffer = new byte[len];
                this.m_bs.Read(buffer, 0, (int)len);
                string l = this.m_enc.GetString(buffer);
                // A line ending in CR or CRLF loses all trailing whitespace, including spaces. A
                // line ending only in LF keeps its terminator.
                if (l.EndsWith("\r") || l.EndsWith("\r\n"))
                {
                    l = l.TrimEnd();
                }
                return l;
            }
        }
    }
}
