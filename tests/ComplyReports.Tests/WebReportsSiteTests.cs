using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace ComplyReports.Tests
{
    public class WebReportsSiteTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void CopyTree(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static int Get(string url, out string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.AllowAutoRedirect = false;
            request.Timeout = 60000;
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    body = reader.ReadToEnd();
                    return (int)response.StatusCode;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                    body = reader.ReadToEnd();
                return (int)response.StatusCode;
            }
        }

        // The site as the build lays it out, served by WebHost on a loopback port: the start page sends the browser on
        // to the reports, and the data source editor answers on its master page with the site's messages.
        [Fact]
        public void WebReports_AnswerTheirPagesOnLoopbackThroughWebHost()
        {
            string outDir = AppDomain.CurrentDomain.BaseDirectory;
            string site = Path.Combine(Path.GetTempPath(), "web-reports-" + Guid.NewGuid().ToString("N"));
            CopyTree(Path.Combine(outDir, "ComplyWebReports"), site);
            int port = FreePort();
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(outDir, "WebHost.exe") + "\" \"" + site + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process host = Process.Start(start))
            {
                try
                {
                    Assert.StartsWith("Serving", host.StandardOutput.ReadLine());

                    Assert.Equal(302, Get("http://127.0.0.1:" + port + "/Default.aspx", out string body));
                    Assert.Contains("/Reports/Common/Common.aspx", body);

                    Assert.Equal(200, Get("http://127.0.0.1:" + port + "/Reports/Options/DataSourceEdit.aspx", out body));
                    Assert.Contains("SelsaRen Audit - Edit Data Source", body);
                    // an anonymous request may not manage data sources: the page says so instead of showing the editor
                    Assert.Contains("your account does not have administrator privileges", body);
                    Assert.DoesNotContain("btnDataSourceEditorApply", body);
                }
                finally
                {
                    host.Kill();
                    host.WaitForExit(10000);
                    Directory.Delete(site, true);
                }
            }
        }
    }
}
