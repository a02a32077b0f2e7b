using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class MercurialTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "schg-" + Guid.NewGuid().ToString("N"));
        private readonly string m_remote;
        private readonly string m_local;
        private readonly ISourceControlImplementor m_implementor;

        public MercurialTests()
        {
            m_remote = Path.Combine(m_root, "remote");
            m_local = Path.Combine(m_root, "local");
            Directory.CreateDirectory(m_root);
            RunHg(m_root, "init", m_remote);
            m_implementor = Drivers.Implementor(SCNativeType.Mercurial);
            m_implementor.Login("login=tester;password=;branch=default;repository=;keypairpath=;url=" + m_remote, m_local, false);
        }

        public void Dispose()
        {
            m_implementor.Logout();
            Directory.Delete(m_root, true);
        }

        private static string RunHg(string folder, params string[] args)
        {
            var info = new ProcessStartInfo("hg", string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            info.EnvironmentVariables["HGUSER"] = "other";
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }

        // adding files checks them in and pushes them
        private ISourceControlResponse Add(string name, string text, string comment)
        {
            var source = Path.Combine(m_root, "new", name);
            Directory.CreateDirectory(Path.GetDirectoryName(source));
            File.WriteAllText(source, text);
            return m_implementor.Root.AddFiles(new[] { source }, comment);
        }

        [Fact]
        public void AddFilesCommitsTheFileAndPushesIt()
        {
            var response = Add("Table1.sql", "CREATE TABLE t1 (a int)", "add t1");

            Assert.False(response.IsError, response.ToString());
            Assert.Equal("CREATE TABLE t1 (a int)", RunHg(m_remote, "cat", "-r", "tip", "Table1.sql"));
            m_implementor.Root.Refresh(true);
            Assert.Equal("add t1", m_implementor.Root.Versions.First().Comment.Trim());
        }
    }
}
