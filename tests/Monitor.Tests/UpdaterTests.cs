using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Monitor.Updater;
using Xunit;

namespace Monitor.Tests
{
    // The update site (175) runs in its own process under the WebHost stand-in on a loopback port, with the test's update list.
    // The updater asks its fixed address through a proxy: a loopback relay that hands the request on to the site.
    public class UpdaterTests : IDisposable
    {
        private const string UPDATE_LIST =
            "<?xml version=\"1.0\"?><ArrayOfUpdateInfo><UpdateInfo><Key>selsarenmonitor</Key>" +
            "<Release><DownloadSizeInMb>5</DownloadSizeInMb><DownloadURL>http://updates.example/SelsaRenMonitor.exe</DownloadURL>" +
            "<ProductName>SelsaRen Monitor</ProductName><PublishDate>2020-01-01T00:00:00</PublishDate><Version>9.1.2.3</Version></Release>" +
            "</UpdateInfo></ArrayOfUpdateInfo>";

        private readonly string m_site;
        private readonly Process m_host;
        private readonly int m_sitePort;

        public UpdaterTests()
        {
            string outDir = AppDomain.CurrentDomain.BaseDirectory;
            m_site = Path.Combine(Path.GetTempPath(), "monitor-updater-site-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(outDir, "UpdaterWeb"), "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(m_site, file.Substring(Path.Combine(outDir, "UpdaterWeb").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            File.WriteAllText(Path.Combine(m_site, "App_Data", "UpdateInfo.xml"), UPDATE_LIST);

            m_sitePort = FreePort();
            m_host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(outDir, "WebHost.exe") + "\" \"" + m_site + "\" " + m_sitePort) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", m_sitePort))
                        break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            if (!m_host.HasExited)
                m_host.Kill();
            m_host.WaitForExit(5000);
            Directory.Delete(m_site, true);
        }

        [Fact]
        public void CheckForUpdates_ReachesTheUpdateSiteAndShowsTheAvailableVersion()
        {
            var relay = new TcpListener(IPAddress.Loopback, 0);
            relay.Start();
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)relay.LocalEndpoint).Port);
            Task<string> relayed = Task.Run(() => RelayOnce(relay, m_sitePort));
            var shown = new List<string>();
            try
            {
                // The updater program's own start: the dialog checks, shows what it found, and is closed here.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                var watch = Stopwatch.StartNew();
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "UpdaterForm");
                    if (form == null)
                        return;
                    shown.Clear();
                    CollectTexts(form, shown);
                    if (shown.Any(t => t.Contains("9.1.2.3")) || watch.Elapsed > TimeSpan.FromSeconds(30))
                    {
                        timer.Stop();
                        form.Close();
                    }
                };
                timer.Start();
                typeof(UpdateOptions).Assembly.GetType("SelsaRen.Monitor.Updater.Program").GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
                timer.Dispose();
                foreach (Form owner in Application.OpenForms.Cast<Form>().ToList())
                    owner.Close();

                Assert.Contains(shown, t => t.Contains("SelsaRen Monitor 9.1.2.3"));
                Assert.StartsWith("GET http://updates.example/Updater/Update.aspx?ProductName=selsarenmonitor&Version=" + typeof(UpdateOptions).Assembly.GetName().Version, relayed.Result);
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
                relay.Stop();
            }
        }

        private static void CollectTexts(Control control, List<string> texts)
        {
            if (!string.IsNullOrEmpty(control.Text))
                texts.Add(control.Text);
            foreach (Control child in control.Controls)
                CollectTexts(child, texts);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Hands one proxied request on to the site (the site serves from its root what the update address has under /Updater)
        // and its answer back; returns the request line the updater sent.
        private static string RelayOnce(TcpListener relay, int sitePort)
        {
            using (TcpClient client = relay.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                string path = new Uri(requestLine.Split(' ')[1]).PathAndQuery;
                path = path.StartsWith("/Updater/", StringComparison.OrdinalIgnoreCase) ? path.Substring("/Updater".Length) : path;
                using (var site = new TcpClient("127.0.0.1", sitePort))
                using (NetworkStream siteStream = site.GetStream())
                {
                    byte[] request = Encoding.ASCII.GetBytes("GET " + path + " HTTP/1.0\r\nHost: 127.0.0.1:" + sitePort + "\r\nConnection: close\r\n\r\n");
                    siteStream.Write(request, 0, request.Length);
                    siteStream.CopyTo(stream);
                }
                return requestLine;
            }
        }
    }
}
