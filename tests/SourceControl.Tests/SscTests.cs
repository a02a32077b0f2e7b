using System;
using System.IO;
using System.Reflection;
using SelsaRen.Ssc.Communication;
using Xunit;

namespace SourceControl.Tests
{
    public class SscTests
    {
        [Fact]
        public void AFileCopiedToTheHostComesBackAndIsDeleted()
        {
            var location = Path.Combine(Path.GetTempPath(), "scssc-" + Guid.NewGuid().ToString("N"), "Agent");
            var server = new SscServer();
            try
            {
                Assert.True(server.CopyFileToServer("agent.cfg", new byte[] { 1, 2, 3 }, location));
                Assert.True(server.CopyFileFromServer("agent.cfg", location, out var data));
                Assert.Equal(new byte[] { 1, 2, 3 }, data);

                Assert.True(server.DeleteFromServer(Path.Combine(location, "agent.cfg")));
                Assert.False(server.CopyFileFromServer("agent.cfg", location, out data));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(location), true);
            }
        }

        [Fact]
        public void AConfigurationAddedFromTheHostsCommandLineNamesTheServiceFolderAndExe()
        {
            var folder = Path.Combine(Path.GetTempPath(), "scssc-" + Guid.NewGuid().ToString("N"));
            // the host keeps its services' configurations beside its own folder
            var configurationPath = Path.GetFullPath(SscServer.BaseFolder + @"\" + "services_configuration.xml");
            var saved = File.Exists(configurationPath) ? File.ReadAllBytes(configurationPath) : null;
            var addConfig = Assembly.Load("SelsaRen.Ssc.Host").GetType("SelsaRen.Ssc.Host.HostController")
                .GetMethod("AddConfig", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                Assert.Equal(0, (int)addConfig.Invoke(null, new object[] { new[] { "--add", "2", "agent.exe", folder, "true" } }));

                var config = ApplicationManager.Instance.GetServiceConfiguration(ApplicationConfiguration.GetServiceId(folder, "agent.exe"));
                Assert.Equal(folder, config.ServiceFolder);
                Assert.Equal("agent.exe", config.ServiceExe);
                Assert.Equal(2, config.ApplicationType);
                Assert.False(config.StartOnDemand);
            }
            finally
            {
                if (saved != null)
                    File.WriteAllBytes(configurationPath, saved);
                else if (File.Exists(configurationPath))
                    File.Delete(configurationPath);
            }
        }
    }
}
