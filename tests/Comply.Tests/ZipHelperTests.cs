using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using SelsaRen.Comply.Shared.Helpers;
using Xunit;

namespace Comply.Tests
{
    public class ZipHelperTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "ComplyZip" + Guid.NewGuid().ToString("N"));

        public ZipHelperTests()
        {
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void LogFiles_ZipAndUnzip_KeepsFolderLayoutAndSkipsOtherFiles()
        {
            var logs = Directory.CreateDirectory(Path.Combine(m_root, "logs"));
            Directory.CreateDirectory(Path.Combine(logs.FullName, "Central"));
            File.WriteAllText(Path.Combine(logs.FullName, "Service.log"), "service started");
            File.WriteAllText(Path.Combine(logs.FullName, "Central", "Processor.log"), "processor started");
            File.WriteAllText(Path.Combine(logs.FullName, "notes.txt"), "not a log");

            var zipFile = Path.Combine(m_root, "logs.zip");
            using (var zipped = ZipHelper.ZipLogFiles(new[] { logs }))
            {
                File.WriteAllBytes(zipFile, zipped.ToArray());
            }

            var target = Path.Combine(m_root, "out");
            ZipHelper.UnzipFile(zipFile, target);

            Assert.Equal("service started", File.ReadAllText(Path.Combine(target, "Service.log")));
            Assert.Equal("processor started", File.ReadAllText(Path.Combine(target, "Central", "Processor.log")));
            Assert.False(File.Exists(Path.Combine(target, "notes.txt")));
        }

        [Fact]
        public void LogFiles_ZippedStreamCanBeRewoundAndRead()
        {
            var logs = Directory.CreateDirectory(Path.Combine(m_root, "logs"));
            File.WriteAllText(Path.Combine(logs.FullName, "Service.log"), "service started");

            using (var zipped = ZipHelper.ZipLogFiles(new[] { logs }))
            {
                zipped.Position = 0;
                using (var zip = new ZipFile(zipped))
                {
                    Assert.NotNull(zip.GetEntry("Service.log"));
                }
            }
        }

        [Fact]
        public void Unzip_RefusesEntryOutsideTheTargetFolder()
        {
            var zipFile = Path.Combine(m_root, "evil.zip");
            using (var zos = new ZipOutputStream(File.Create(zipFile)))
            {
                zos.PutNextEntry(new ZipEntry("../escaped.txt"));
                var data = new byte[] { 1, 2, 3 };
                zos.Write(data, 0, data.Length);
                zos.CloseEntry();
            }

            var target = Path.Combine(m_root, "out");
            Assert.Throws<IOException>(() => ZipHelper.UnzipFile(zipFile, target));
            Assert.False(File.Exists(Path.Combine(m_root, "escaped.txt")));
        }

        // The server's log zip is made again over an older, larger file of the same name.
        [Fact]
        public void ServerLogZip_MadeAgainOverALargerFile_HoldsOnlyTheNewLogs()
        {
            var log = Path.Combine(m_root, "Service.log");
            File.WriteAllText(log, "service started");
            var zipFile = Path.Combine(m_root, "SelsaRenLogsServer.zip");
            File.WriteAllBytes(zipFile, new byte[200000]);

            Assert.True(LogFileHelper.ZippFileCollection(zipFile, new[] { log }));

            using (var zip = new ZipFile(zipFile))
            {
                var entry = Assert.Single(zip.Cast<ZipEntry>());
                Assert.Equal("Service.log", entry.Name);
            }
        }
    }
}
