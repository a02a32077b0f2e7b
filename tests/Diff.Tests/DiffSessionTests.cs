using SelsaRen.Diff.Engine;
using Xunit;

namespace Diff.Tests
{
    /// <summary>
    /// A side's logon data as the project file keeps it.
    /// </summary>
    public class DiffSessionTests
    {
        [Fact]
        public void TimeoutsAndEncryptionOfADatabaseSideAreReadBack()
        {
            using (CoreProject saved = CoreProject.NewProject())
            using (CoreProject loaded = CoreProject.NewProject())
            {
                saved.Database1.DatabaseInfo.ServerName = "SRV";
                saved.Database1.DatabaseInfo.DatabaseName = "Sales";
                saved.Database1.DatabaseInfo.Timeout = 45;
                saved.Database1.DatabaseInfo.ExecutionTimeout = 600;
                saved.Database1.DatabaseInfo.Encrypt = true;

                loaded.Database1.AsXml = saved.Database1.AsXml;

                Assert.Equal("Sales", loaded.Database1.DatabaseInfo.DatabaseName);
                Assert.Equal(45u, loaded.Database1.DatabaseInfo.Timeout);
                Assert.Equal(600, loaded.Database1.DatabaseInfo.ExecutionTimeout);
                Assert.True(loaded.Database1.DatabaseInfo.Encrypt);
            }
        }
    }
}
