/*
 * Wraps another stream and forwards its members to it, reporting byte counts through ReadCallback
 * and WriteCallback. Reads report the bytes actually returned, while writes report the count
 * requested. Reads, writes, Seek and SetLength throw OperationCanceledException once the
 * constructor's token is cancelled; Flush does not check the token. The async versions link the
 * caller's token with the stored one. Disposing the wrapper disposes the wrapped stream.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Common.Misc
{
    public class ProgressStream : Stream
    {
        public override bool CanRead { get { return m_parentStream.CanRead; } }
        public override bool CanSeek { get { return m_parentStream.CanSeek; } }
        public override bool CanTimeout { get { return m_parentStream.CanTimeout; } }
        public override bool CanWrite { get { return m_parentStream.CanWrite; } }
        public override long Length { get { return m_parentStream.Length; } }
        public override long Position { get { return m_parentStream.Position; } set { m_parentStream.Position = value; } }

        public event Action<long> ReadCallback;
        public event Action<long> WriteCallback;

        /// <summary>
        /// Owned by this wrapper, because Dispose disposes it.
        /// </summary>
        Stream m_parentStream;
        CancellationToken m_token;

        public ProgressStream(Stream stream, CancellationToken token)
        {
            m_parentStream = stream;
            m_token = token;
        }

        public override void Flush()
        {
            m_parentStream.Flush();
        }

        public override Task FlushAsync(CancellationToken cancellationToken)
        {
            return m_parentStream.FlushAsync(cancellationToken);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            m_token.ThrowIfCancellationRequested();
            int _readed = m_parentStream.Read(buffer, offset, count);
            // Reports the count the wrapped stream returned. At end of stream that count is 0, so
            // listeners are also called with 0.
            ReadCallback?.Invoke(_readed);

            return _readed;
        }

        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            m_token.ThrowIfCancellationRequested();
            // The linked token is cancelled when either the stored token or the caller's token is.
            var linkedToken = CancellationTokenSource.CreateLinkedTokenSource(this.m_token, cancellationToken);

            int _readed = await m_parentStream.ReadAsync(buffer, offset, count, linkedToken.Token);
            ReadCallback?.Invoke(_readed);
            
            return _readed;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            m_token.ThrowIfCancellationRequested();
            return m_parentStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            m_token.ThrowIfCancellationRequested();
            m_parentStream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            m_token.ThrowIfCancellationRequested();
            m_parentStream.Write(buffer, offset, count);
            // Reported only after the wrapped Write returns without throwing.
            WriteCallback?.Invoke(count);
        }

        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            m_token.ThrowIfCancellationRequested();
            var linkedToken = CancellationTokenSource.CreateLinkedTokenSource(this.m_token, cancellationToken);

            Task _task = m_parentStream.WriteAsync(buffer, offset, count, linkedToken.Token);
            Action<long> callbackInvoke = WriteCallback;
            // Invoked as soon as the write is started, before the returned task completes.
            callbackInvoke?.Invoke(count);

            return _task;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_parentStream.Dispose();
        }
    }
}
