using System;
using System.IO;
using System.Text;
using SelsaRen.Common.Db;

namespace SelsaRen.Log.Exports
{
    /// <summary>
    /// A stream that runs what is written to it (Unicode T-SQL) on a database, one batch per
    /// flush; the errors the server answers go to the error stream.
    /// </summary>
    public sealed class DatabaseStreamWriter : Stream
    {
        private readonly Database m_database;
        private readonly Stream m_errorStream;
        private readonly MemoryStream m_batch = new MemoryStream();

        public DatabaseStreamWriter(Database database, Stream errorStream)
        {
            m_database = database;
            m_errorStream = errorStream;
        }

        /// <summary>
        /// Whether a batch run so far answered an error.
        /// </summary>
        public bool HasExecutionErrors { get; private set; }

        public override bool CanRead => false;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => m_batch.Length;

        public override long Position
        {
            get => m_batch.Position;
            set => throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            m_batch.Write(buffer, offset, count);
        }

        /// <summary>
        /// Runs the text written since the last flush.
        /// </summary>
        public override void Flush()
        {
            if (m_batch.Length == 0)
            {
                return;
            }

            string script = Encoding.Unicode.GetString(m_batch.ToArray()).TrimStart('\uFEFF');
            m_batch.SetLength(0);
            if (string.IsNullOrWhiteSpace(script))
            {
                return;
            }

            string errors = m_database.ExecuteScript(script, false);
            if (!string.IsNullOrEmpty(errors))
            {
                HasExecutionErrors = true;
                byte[] errorBytes = Encoding.UTF8.GetBytes(errors + Environment.NewLine);
                m_errorStream.Write(errorBytes, 0, errorBytes.Length);
            }
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Flush();
            }
            base.Dispose(disposing);
        }
    }
}
