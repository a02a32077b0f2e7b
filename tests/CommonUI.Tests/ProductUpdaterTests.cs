using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SelsaRen.Common.Misc;
using SelsaRen.Updater;
using Xunit;

namespace CommonUI.Tests
{
    public class ProductUpdaterTests
    {
        // The update list names the product with a folder part; the installer is still saved in the temp folder,
        // named after the product. Both answers come through a loopback proxy.
        [Fact]
        public void DownloadUpdate_SavesTheInstallerInTheTempFolder()
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Diff);
            string installer = Path.Combine(Path.GetTempPath(), "Diff 9.exe");
            File.Delete(installer);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            try
            {
                var updater = new ProductUpdater();
                Task served = Task.Run(() => ServeOnce(listener, "<UpdateInfo><Release><DownloadURL>http://updates.example/Diff.exe</DownloadURL>" +
                    "<ProductName>SelsaRen/Diff 9</ProductName><PublishDate>2020-01-01T00:00:00</PublishDate><Version>9.0</Version></Release></UpdateInfo>"));
                updater.DownloadUpdateInfo();
                served.Wait();
                served = Task.Run(() => ServeOnce(listener, "installer 9"));

                Assert.True(updater.DownloadUpdate(false));
                Assert.Equal("installer 9", File.ReadAllText(installer));
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
                listener.Stop();
                File.Delete(installer);
            }
        }

        private static void ServeOnce(TcpListener listener, string body)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                byte[] answer = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\n\r\n" + body);
                stream.Write(answer, 0, answer.Length);
            }
        }
    }
}
