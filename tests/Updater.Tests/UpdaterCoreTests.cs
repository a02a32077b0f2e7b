using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using SelsaRen.Common.Misc;
using SelsaRen.Updater.Core.Classes;
using SelsaRen.Updater.Core.Controllers;
using Xunit;

namespace Updater.Tests
{
    public class UpdaterCoreTests
    {
        // Mono reads MONO_REGISTRY_PATH once per process: every test of the class keeps its registry there.
        private static readonly string Registry_ = SetRegistryPath();

        private static string SetRegistryPath()
        {
            string registry = Path.Combine(Path.GetTempPath(), "updater-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            return registry;
        }

        private const string UPDATE_LIST =
            "<?xml version=\"1.0\"?><UpdateInfo><Key>selsarenupdater</Key>" +
            "<Release><DownloadURL>http://updates.example/SelsaRenUpdater.exe</DownloadURL><ProductName>SelsaRen Updater</ProductName>" +
            "<PublishDate>2020-01-01T00:00:00</PublishDate><Version>9.1.2.3</Version></Release></UpdateInfo>";

        // The update check goes to the fixed update address through a proxy, which is this loopback listener answering with the update list.
        [Fact]
        public void GetAvailableUpdates_ReadsTheServedUpdateListForAnInstalledProduct()
        {
            string registry = Registry_;
            string installDir = Path.GetDirectoryName(typeof(SelsaRen.Updater.Controllers.UpdateController).Assembly.Location);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Updater_is1"))
                key.SetValue("InstallLocation", installDir);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            try
            {
                Task<string> served = Task.Run(() => ServeOnce(listener, UPDATE_LIST));

                var updates = ApplicationController.Instance.GetAvailableUpdates();

                AvailableVersion update = Assert.Single(updates);
                Assert.Equal(SelsaRenProductId.Updater, update.InstalledApplication.Application.ProductId);
                Assert.Equal(installDir, update.InstalledApplication.InstallationPath);
                Assert.Equal(new Version(9, 1, 2, 3), update.UpdateInfo.Release.SystemVersion);
                Assert.Null(update.UpdateInfo.Patch);
                string requestLine = served.Result;
                Assert.StartsWith("GET http://updates.example/Updater/Update.aspx?ProductName=selsarenupdater&Version=", requestLine);
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
                listener.Stop();
                if (Directory.Exists(registry))
                    Directory.Delete(registry, true);
            }
        }

        // UPD-1: the update service downloads the release installer of an available update into its own folder, named
        // after the product (the update list and the installer served through the proxy as above).
        [Fact]
        public void DownloadUpdate_WritesTheReleaseInstallerIntoTheUpdatersFolder()
        {
            string registry = Registry_;
            string installDir = Path.GetDirectoryName(typeof(SelsaRen.Updater.Controllers.UpdateController).Assembly.Location);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Updater_is1"))
                key.SetValue("InstallLocation", installDir);
            string installer = Path.Combine(UpdaterConfiguration.BaseFolder, "SelsaRenUpdater.exe");
            if (File.Exists(installer))
                File.Delete(installer);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            try
            {
                Task<string> served = Task.Run(() => ServeOnce(listener, UPDATE_LIST));
                AvailableVersion update = Assert.Single(ApplicationController.Instance.GetAvailableUpdates());
                served.Wait();

                Task<string> download = Task.Run(() => ServeOnce(listener, "installer 9.1.2.3"));
                Assert.True(SelsaRen.Updater.Controllers.DownloadController.Instance.DownloadUpdate(update));

                Assert.StartsWith("GET http://updates.example/SelsaRenUpdater.exe", download.Result);
                Assert.Equal("installer 9.1.2.3", File.ReadAllText(installer));
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
                listener.Stop();
                if (Directory.Exists(registry))
                    Directory.Delete(registry, true);
                if (File.Exists(installer))
                    File.Delete(installer);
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
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nConnection: close\r\nContent-Length: " + content.Length + "\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
                return requestLine;
            }
        }
    }
}
