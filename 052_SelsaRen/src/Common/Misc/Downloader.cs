/*
 * Fetches a URL over HTTP(S) into a stream, into a file, or into an object deserialized from XML.
 * The static helpers each create a fresh Downloader and call the instance DownloadFile. That
 * method reads the response in blocks of up to 1024 bytes and writes each block to the output
 * stream. After every block it raises OnDownloadProgress with a percentage. CancelDownload sets a
 * volatile flag that the read loop checks after each write, so another thread can call it.
 * DownloadAndDeserialize holds the whole body in memory before parsing it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;

namespace SelsaRen.Common.Misc
{
    public class Downloader
    {
        /// <summary>
        /// Reset at the start of every DownloadFile call, so a cancel issued before a download
        /// begins does not affect that download.
        /// </summary>
        private volatile bool m_downloadCancelled = false;

        public event System.Action<int> OnDownloadProgress;

        /// <summary>
        /// FileMode.Create creates or truncates the file. The stream is closed whether the download
        /// finishes or throws.
        /// </summary>
        public static void DownloadFile(string urlPath, string filePath, int timeout, string postData = "")
        {
            using (var _fileStream = new FileStream(filePath, FileMode.Create))
            {
                new Downloader().DownloadFile(urlPath, _fileStream, timeout, postData);
            }
        }

        public static T DownloadClass<T>(string urlPath, int timeout, string postData = "")
        {
            return new Downloader().DownloadAndDeserialize<T>(urlPath, timeout, postData);
        }

        public T DownloadAndDeserialize<T>(string urlPath, int timeout, string postData = "")
        {
            using (var outputStream = new MemoryStream())
            {
                DownloadFile(urlPath, outputStream, timeout, postData);
                try
                {
                    // DownloadFile leaves the memory stream positioned at its end, so it must be
                    // rewound before parsing.
                    outputStream.Position = 0;

                    var serializer = new XmlSerializer(typeof(T));
                    // Prohibiting DTD processing makes any document that declares a DTD fail to
                    // parse.
                    return (T)serializer.Deserialize(new XmlTextReader(outputStream) { DtdProcessing = DtdProcessing.Prohibit });
                }
                catch
                { 
                    // Any rewind or parse failure surfaces as this generic exception, and the
                    // original exception is not attached to it.
                    throw new Exception("XML Parsing error");
                }
            }
        }

        public void DownloadFile(string urlPath, Stream outputStream, int timeout, string postData = "")
        {
            m_downloadCancelled = false;
            HttpWebResponse _response = null;
            try
            {
                // ORs TLS 1.0, 1.1 and 1.2 into the process-wide protocol set, keeping any
                // protocols already enabled.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // The callback accepts a certificate only when the TLS policy reports no errors.
                ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;

                if (!string.IsNullOrWhiteSpace(postData))
                    urlPath += "?" + postData;

                var _request = (HttpWebRequest)HttpWebRequest.Create(urlPath);
                _request.Timeout = timeout;
                _request.AllowAutoRedirect = true;
                _request.UserAgent = GenerateUserAgent();
                _response = (HttpWebResponse)_request.GetResponse();

                var _fullLength = _response.ContentLength;
                
                var _size = _fullLength;
                // ContentLength is -1 when the server sends no length. Both that case and lengths
                // above int range are capped, so the buffer size fits an int. For example, a
                // 500-byte body gets a 500-byte buffer and an unknown length gets 1024.
                if (_size == -1 || _size > int.MaxValue)
                    _size = int.MaxValue;

                var _buffer = new byte[Math.Min(1024, (int)_size)];
                using (var _stream = _response.GetResponseStream())
                {
                    long _totalReaded = 0L;
                    int _readed;
                    do
                    {
                        // Read input
                        _readed = _stream.Read(_buffer, 0, _buffer.Length);
                        _totalReaded += _readed;
                        outputStream.Write(_buffer, 0, _readed);

                        // Checked after writing, so a cancelled download returns with its last
                        // block already written and skips the length check.
                        if (m_downloadCancelled)
                            return;

                        // Example: 2048 bytes read of 4096 gives 50.
                        int _percentProgress = (int)((double)_totalReaded / (double)_fullLength * 100);
                        if (OnDownloadProgress != null)
                            OnDownloadProgress(_percentProgress);

                    } while (_readed != 0);

                    outputStream.Flush();

                    // Skipped when the length is unknown (-1) or zero.
                    if (_fullLength > 0 && _fullLength != _totalReaded)
                        throw new ApplicationException(
                        string.Format("File length mismatch: expected {0} bytes, read {1} bytes.", _fullLength, _totalReaded));

                    _stream.Close();
                }
            }
            finally
            {
                // Runs even when a read or the length check throws.
                if (_response != null)
                    _response.Close();
            }
        }

        public void CancelDownload()
        {
            m_downloadCancelled = true;
        }

        private static string GenerateUserAgent()
        {
            var _assemblyName = Assembly.GetExecutingAssembly().GetName();
            return string.Format("{0} {1}", _assemblyName.Name, _assemblyName.Version);
        }

        private static bool ValidateServerCertificate(
            object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
