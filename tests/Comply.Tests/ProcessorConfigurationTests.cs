using System;
using System.IO;
using System.Linq;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared;
using Xunit;

namespace Comply.Tests
{
    public class ProcessorConfigurationTests
    {
        // The trace processor's configuration as the builder makes it for a new instance, stored the
        // way the instance and the CRD keep it and read back: the folders and the per-database
        // filters must come back unchanged.
        [Fact]
        public void DefaultConfiguration_ComesBackFromItsStoredFormWithFoldersAndDatabaseFilters()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ComplyConfig" + Guid.NewGuid().ToString("N"));
            try
            {
                var data = new InstanceData("HOST\\SQL1", false, folder);
                var configuration = ConfigurationBuilder.BuildDefaultTamperProofConfiguration(data, true);

                var stored = Configuration.CryptoDeserializeConfiguration(Configuration.CryptoSerializeConfiguration(configuration));
                var builder = new ConfigurationBuilder(stored);

                Assert.Equal(data.GetFolder("Packages"), builder.PackagesPath);
                Assert.Equal(data.GetFolder("ActiveTraces"), builder.ActiveTraceFilePath);
                Assert.True(builder.ExcludeSystemObjects);
                Assert.True(builder.AuditAllNewDatabasesDetected);
                Assert.Equal(configuration.ServerAuditedCategories, builder.ServerAuditedCategories);
                Assert.Equal(
                    configuration.DatabasesConfigurations.Keys.Select(k => k.ToString()).OrderBy(k => k),
                    builder.DatabasesConfiguration.Keys.Select(k => k.ToString()).OrderBy(k => k));
                Assert.NotEmpty(builder.DatabasesConfiguration);
                Assert.Equal(string.Empty, Configuration.GenerateDifference("HOST\\SQL1", configuration, builder.BuildConfiguration()));
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        // A configuration edited through a builder keeps its "stop the trace on error" setting.
        [Fact]
        public void Builder_FromAConfiguration_KeepsShutdownOnTraceError()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ComplyConfig" + Guid.NewGuid().ToString("N"));
            try
            {
                var configuration = ConfigurationBuilder.BuildDefaultTamperProofConfiguration(new InstanceData("HOST\\SQL1", false, folder), true);
                Assert.True(configuration.ShutdownOnErrorTracing);

                Assert.True(new ConfigurationBuilder(configuration).BuildConfiguration().ShutdownOnErrorTracing);
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
