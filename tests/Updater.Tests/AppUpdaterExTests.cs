using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UpdaterService;
using Xunit;

namespace Updater.Tests
{
    public class AppUpdaterExTests
    {
        private const string MANIFEST =
            "<?xml version=\"1.0\"?><ManifestDetails><AvailableVersion>5.1.0.0</AvailableVersion><FileDownLoadURL></FileDownLoadURL>" +
            "<InstallerFiles><File Name=\"Setup.exe\" /></InstallerFiles><ValidateFiles>false</ValidateFiles></ManifestDetails>";

        // The in-product check reads the manifest served over HTTP, finds a newer version and downloads the installer from
        // the manifest's own folder (the manifest names no download URL).
        [Fact]
        public void CheckForUpdates_FindsNewerVersionAndDownloadsInstallerBesideTheManifest()
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(5, 0));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string baseUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/upd/";
            string target = Path.Combine(Path.GetTempPath(), "appupdater-" + Guid.NewGuid().ToString("N") + ".exe");
            try
            {
                var updater = new AppUpdaterEx();
                Task<string> served = Task.Run(() => ServeOnce(listener, MANIFEST));
                Assert.True(updater.CheckForUpdates(baseUrl + "manifest.xml", "5.0.0.0"));
                Assert.StartsWith("GET /upd/manifest.xml", served.Result);

                served = Task.Run(() => ServeOnce(listener, "installer bytes"));
                updater.DownloadInstaller(target);
                Assert.StartsWith("GET /upd/Setup.exe", served.Result);
                Assert.Equal("installer bytes", File.ReadAllText(target));
            }
            finally
            {
                listener.Stop();
                if (File.Exists(target))
                    File.Delete(target);
            }
        }

        private static string ServeOnce(TcpListener listener, string body)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                byte[] content = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\nContent-Length: " + content.Length + "\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
                return requestLine;
            }
        }
    }
}
