using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// HTTP content over a stream that reports the bytes sent so far and the total to send.
    /// </summary>
    public class ProgressStreamContent : HttpContent
    {
        private const int BUFFER_SIZE = 81920;
        private readonly Stream m_stream;
        private readonly CancellationToken m_token;

        public event Action<long, long> Progress;

        public ProgressStreamContent(Stream stream, CancellationToken token)
        {
            m_stream = stream ?? throw new ArgumentNullException(nameof(stream));
            m_token = token;
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            long total = m_stream.CanSeek ? m_stream.Length : -1;
            long sent = 0;
            byte[] buffer = new byte[BUFFER_SIZE];
            int read;
            while ((read = await m_stream.ReadAsync(buffer, 0, buffer.Length, m_token)) > 0)
            {
                await stream.WriteAsync(buffer, 0, read, m_token);
                sent += read;
                Progress?.Invoke(sent, total);
            }
        }

        protected override bool TryComputeLength(out long length)
        {
            length = m_stream.CanSeek ? m_stream.Length : -1;
            return m_stream.CanSeek;
        }
    }
}
