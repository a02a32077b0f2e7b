using System;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.ServerLoader;
using Xunit;

namespace ServerLoader.Tests
{
    public class SnapshotTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "slt_" + Guid.NewGuid().ToString("N"));

        public SnapshotTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_dir, true); } catch { }
        }

        private static string B(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }

        // A snapshot as the loader writes it: one element a line, values Base64, children linked by ParentId.
        private string WriteServerSnapshot()
        {
            var file = Path.Combine(m_dir, "server.snap");
            var lines = new[]
            {
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<SnapRoot>",
                "  <Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B("SRV1") + "\" ConnectionString=\"" + B("Data Source=SRV1") + "\" Language=\"" + B("us_english") + "\" State=\"" + B("Existing") + "\" />",
                "  <DatabaseCollection UniqId=\"2\" ParentId=\"1\" State=\"" + B("Existing") + "\" />",
                "  <Database UniqId=\"3\" ParentId=\"2\" Name=\"" + B("Sales") + "\" Collation=\"" + B("Latin1_General_CI_AS") + "\" State=\"" + B("Existing") + "\" />",
                "  <Database UniqId=\"4\" ParentId=\"2\" Name=\"" + B("HR") + "\" Collation=\"" + B("SQL_Latin1_General_CP1_CI_AS") + "\" State=\"" + B("Existing") + "\" />",
                "</SnapRoot>"
            };
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void ServerModelReadFromSnapshotIsSavedAndLoadedBack()
        {
            var loader = new Loader(WriteServerSnapshot(), SnapOptions.OptionsTemplateLazyLoad);
            Assert.Equal("SRV1", loader.Name);
            Assert.Equal(new[] { "Sales", "HR" }, loader.Databases.Select(d => d.Name).ToArray());

            var saved = Path.Combine(m_dir, "saved.snap");
            loader.SaveToXml(saved, new SnapOptions());

            var back = new Loader(saved, SnapOptions.OptionsTemplateLazyLoad);
            Assert.Equal("SRV1", back.Name);
            Assert.Equal("Data Source=SRV1", back.ConnectionString);
            Assert.Equal(2, back.Databases.Count);
            Assert.Equal("Latin1_General_CI_AS", back.Databases["Sales"].Collation);
            Assert.Equal("SQL_Latin1_General_CP1_CI_AS", back.Databases["HR"].Collation);
        }
    }
}
