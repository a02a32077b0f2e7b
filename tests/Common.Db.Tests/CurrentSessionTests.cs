using System.Data.SqlClient;
using SelsaRen.Common.Db;
using Xunit;

namespace Common.Db.Tests
{
    public class CurrentSessionTests
    {
        [Fact]
        public void AsXml_DatabaseSession_RoundTripsWithEncryptedPassword()
        {
            var saved = new CurrentSession(@"srv\inst", "Sales", false, "bob", "s3cret!", true)
            {
                SnapshotFilename = "sales.snp",
                AuthenticationMethod = SqlAuthenticationMethod.SqlPassword
            };

            string xml = saved.AsXml;
            Assert.DoesNotContain("s3cret!", xml);

            var loaded = new CurrentSession { AsXml = xml };

            Assert.Equal(DataSourceType.Database, loaded.SourceType);
            Assert.Equal(@"srv\inst", loaded.ServerName);
            Assert.Equal("Sales", loaded.DatabaseName);
            Assert.Equal("bob", loaded.Login);
            Assert.Equal("sales.snp", loaded.SnapshotFilename);
            Assert.False(loaded.TrustedConnection);
            Assert.True(loaded.StoreEncryptedPassword);
            Assert.Equal(SqlAuthenticationMethod.SqlPassword, loaded.AuthenticationMethod);
            Assert.Equal("s3cret!", loaded.Password);
        }

        [Fact]
        public void AsXml_PasswordNotStored_IsLeftOutAndKeptOnLoad()
        {
            var saved = new CurrentSession("srv", "Sales", false, "bob", "s3cret!", false);

            string xml = saved.AsXml;
            Assert.DoesNotContain("s3cret!", xml);

            var loaded = new CurrentSession { Password = "typed" };
            loaded.AsXml = xml;

            Assert.Equal("typed", loaded.Password);
        }

        [Fact]
        public void AsXml_BackupSession_RoundTripsFilesOnly()
        {
            var saved = new CurrentSession
            {
                ServerName = "srv",
                SourceType = DataSourceType.Backup,
                BackupFiles = new[] { @"c:\b\full.bak", "  ", null, @"c:\b\diff.bak" }
            };

            var loaded = new CurrentSession { AsXml = saved.AsXml };

            Assert.Equal(DataSourceType.Backup, loaded.SourceType);
            Assert.Equal(new[] { @"c:\b\full.bak", @"c:\b\diff.bak" }, loaded.BackupFiles);
            Assert.Equal("(local)", loaded.ServerName);
        }

        [Fact]
        public void AsXml_OldXmlWithoutTypeOrTrustedConnection_ReadsAsDatabaseAndTrustsEmptyLogin()
        {
            var loaded = new CurrentSession { SourceType = DataSourceType.Snapshot, TrustedConnection = false };

            loaded.AsXml = "<Database ServerName=\"srv\" Login=\"\" DatabaseName=\"db\" AuthenticationMethod=\"NotSpecified\" />";

            Assert.Equal(DataSourceType.Database, loaded.SourceType);
            Assert.True(loaded.TrustedConnection);
        }
    }
}
