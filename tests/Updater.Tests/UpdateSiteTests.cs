using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace Updater.Tests
{
    public class UpdateSiteTests : IDisposable
    {
        private const string UPDATE_LIST =
            "<?xml version=\"1.0\"?><ArrayOfUpdateInfo>" +
            "<UpdateInfo><Key>selsarendiff</Key>" +
            "<Release><DownloadURL>http://updates.example/files/SelsaRenDiff.exe</DownloadURL><ProductName>SelsaRen Diff</ProductName><PublishDate>2020-01-01T00:00:00</PublishDate><Version>5.0.1</Version></Release>" +
            "<Patch><DownloadURL>http://updates.example/files/SelsaRenDiffPatch.exe</DownloadURL><ProductName>SelsaRen Diff</ProductName><PublishDate>2020-02-01T00:00:00</PublishDate><Version>5.0.2</Version></Patch>" +
            "</UpdateInfo></ArrayOfUpdateInfo>";

        private readonly string m_site;
        private readonly SiteHost m_host;

        // The site (markup, web.config and bin as the build lays it out) runs in an ASP.NET application domain of its own, with the test's update list.
        public UpdateSiteTests()
        {
            string outDir = AppDomain.CurrentDomain.BaseDirectory;
            m_site = Path.Combine(Path.GetTempPath(), "updater-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_site, "bin"));
            Directory.CreateDirectory(Path.Combine(m_site, "App_Data"));
            foreach (string name in new[] { "Update.aspx", "Manifest.aspx", "web.config" })
                File.Copy(Path.Combine(outDir, "UpdaterWeb", name), Path.Combine(m_site, name));
            foreach (string file in Directory.GetFiles(Path.Combine(outDir, "UpdaterWeb", "bin"), "*.dll"))
                File.Copy(file, Path.Combine(m_site, "bin", Path.GetFileName(file)));
            File.Copy(new Uri(typeof(UpdateSiteTests).Assembly.CodeBase).LocalPath, Path.Combine(m_site, "bin", "Updater.Tests.dll"));
            File.WriteAllText(Path.Combine(m_site, "App_Data", "UpdateInfo.xml"), UPDATE_LIST);

            m_host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", m_site);
        }

        public void Dispose()
        {
            Directory.Delete(m_site, true);
        }

        [Fact]
        public void Manifest_NamesTheReleaseInstaller()
        {
            string manifest = m_host.Get("Manifest.aspx", "app=SelsaRenDiff", out int status);

            Assert.Equal(200, status);
            Assert.Contains("<File Name=\"SelsaRenDiff.exe\" RemoteName=\"SelsaRenDiff.exe\" />", manifest);
            Assert.Contains("<AvailableVersion>5.0.1</AvailableVersion>", manifest);
            Assert.Contains("<FileDownLoadURL>http://updates.example/files/</FileDownLoadURL>", manifest);
        }

        [Fact]
        public void Update_OffersOnlyNewerVersions()
        {
            string older = m_host.Get("Update.aspx", "ProductName=selsarendiff&Version=5.0.0", out int status);
            Assert.Equal(200, status);
            Assert.Contains("<Version>5.0.1</Version>", older);
            Assert.Contains("<Version>5.0.2</Version>", older);

            string between = m_host.Get("Update.aspx", "ProductName=selsarendiff&Version=5.0.1", out status);
            Assert.DoesNotContain("<Release>", between);
            Assert.Contains("<Version>5.0.2</Version>", between);
        }

        [Fact]
        public void MissingParametersAndUnknownApplications_Give404()
        {
            m_host.Get("Manifest.aspx", "", out int status);
            Assert.Equal(404, status);
            m_host.Get("Manifest.aspx", "app=unknown", out status);
            Assert.Equal(404, status);
            m_host.Get("Update.aspx", "ProductName=selsarendiff", out status);
            Assert.Equal(404, status);
        }
    }

    public class SiteHost : MarshalByRefObject
    {
        public string Get(string page, string query, out int status)
        {
            using (var writer = new StringWriter())
            {
                var request = new StatusWorkerRequest(page, query, writer);
                HttpRuntime.ProcessRequest(request);
                request.Ended.WaitOne(10000);
                status = request.Status;
                return writer.ToString();
            }
        }

        private class StatusWorkerRequest : SimpleWorkerRequest
        {
            public StatusWorkerRequest(string page, string query, TextWriter output)
                : base(page, query, output)
            {
            }

            public System.Threading.ManualResetEvent Ended { get; } = new System.Threading.ManualResetEvent(false);

            public int Status { get; private set; }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
                base.SendStatus(statusCode, statusDescription);
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Ended.Set();
            }
        }
    }
}
