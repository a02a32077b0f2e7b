using System;
using System.IO;
using System.ServiceModel;
using SelsaRen.Ssc.Communication;
using SelsaRen.Ssc.Installer;
using Xunit;

namespace SourceControl.Tests
{
    public class SscInstallerTests
    {
        [Fact]
        public void CopyFilesModeCopiesTheAgentFilesToTheHost()
        {
            var folder = Path.Combine(Path.GetTempPath(), "sscinst-" + Guid.NewGuid().ToString("N"));
            var uri = SscServer.GetUri("localhost");
            var host = new ServiceHost(new SscServer(), new Uri(uri));
            host.AddServiceEndpoint(typeof(SscServer).GetInterface("ISscServer"), SscServer.GetTcpBinding(), uri);
            host.Open();
            try
            {
                var config = new ApplicationConfiguration(1, folder, "agent.exe", "", "", "", "");
                var agent = new RemoteAgent(config, new[] { new RemoteFile("SelsaRen.Ssc.Installer.dll", "bin") });
                var installer = new PermanentAgentInstaller("localhost", agent);

                Assert.True(installer.StartWork());
                Assert.True(File.Exists(Path.Combine(folder, "bin", "SelsaRen.Ssc.Installer.dll")));
            }
            finally
            {
                host.Close();
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AnAgentIsNeitherInstalledNorStartedWhereNoHostAnswers()
        {
            var folder = Path.Combine(Path.GetTempPath(), "sscinst-" + Guid.NewGuid().ToString("N"));
            var config = new ApplicationConfiguration(1, folder, "agent.exe", "", "", "", "");
            var installer = new AgentInstaller("localhost", new RemoteAgent(config, new[] { new RemoteFile("SelsaRen.Ssc.Installer.dll") }));

            Assert.False(installer.CheckAndStartAgent());
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void RemoteInstallArgumentsQuoteTheCredentials()
        {
            var execData = new ExecData(@"CORP\svc", "pa ss\"w\\", "srv01");

            Assert.Equal(@"\\srv01 -u ""CORP\svc"" -p ""pa ss\""w\\"" -to 30 -i -h -c -f -csrc ""/opt/ssc.exe"" ""ssc.exe"" /SP",
                execData.GetCompiledArguments("/opt/ssc.exe", "/SP"));
            Assert.Equal("CORP", execData.Domain);
            Assert.Equal("svc", execData.UsernameWithoutDomain);
        }
    }
}
