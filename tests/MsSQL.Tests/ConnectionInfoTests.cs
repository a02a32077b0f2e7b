using System;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using Xunit;

namespace MsSQL.Tests
{
    public class ConnectionInfoTests
    {
        public ConnectionInfoTests()
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
        }

        [Fact]
        public void BuildConnectionString_SqlLogin_CarriesCredentials_RemovePasswordMasksIt()
        {
            var info = new MsSQLConnectionInfo("srv\\inst", "Sales", false, "bob", "pw") { Timeout = 30, Encrypt = true, Pooling = false };

            var built = new SqlConnectionStringBuilder(info.BuildConnectionString());
            var shown = new SqlConnectionStringBuilder(info.BuildConnectionString(true));

            Assert.Equal("srv\\inst", built.DataSource);
            Assert.Equal("Sales", built.InitialCatalog);
            Assert.False(built.IntegratedSecurity);
            Assert.Equal("bob", built.UserID);
            Assert.Equal("pw", built.Password);
            Assert.Equal(30, built.ConnectTimeout);
            Assert.False(built.Pooling);
            Assert.Equal("SelsaRen Test", built.ApplicationName);
            Assert.Equal("REMOVED", shown.Password);
            Assert.Equal(info.BuildConnectionString(), info.ConnectionString);
        }

        [Fact]
        public void BuildConnectionString_TrustedLocalServer_NamesThisMachine_WithoutCredentials()
        {
            var info = new MsSQLConnectionInfo("(local)", "master", true, "bob", "pw");

            var built = new SqlConnectionStringBuilder(info.BuildConnectionString());

            Assert.Equal(Environment.MachineName, built.DataSource);
            Assert.True(built.IntegratedSecurity);
            Assert.Equal("", built.UserID);
            Assert.Equal("", built.Password);
        }

        [Fact]
        public void BuildConnectionString_ActiveDirectory_PasswordSignInSendsIt_InteractiveDoesNot()
        {
            var password = new MsSQLConnectionInfo("srv", "db", false, "bob@example.com", "pw", SqlAuthenticationMethod.ActiveDirectoryPassword);
            var interactive = new MsSQLConnectionInfo("srv", "db", false, "bob@example.com", "pw", SqlAuthenticationMethod.ActiveDirectoryInteractive, useAzureInteractiveProvider: false);

            var builtPassword = new SqlConnectionStringBuilder(password.BuildConnectionString());
            var builtInteractive = new SqlConnectionStringBuilder(interactive.BuildConnectionString());

            Assert.Equal(SqlAuthenticationMethod.ActiveDirectoryPassword, builtPassword.Authentication);
            Assert.Equal("bob@example.com", builtPassword.UserID);
            Assert.Equal("pw", builtPassword.Password);
            Assert.Equal(SqlAuthenticationMethod.ActiveDirectoryInteractive, builtInteractive.Authentication);
            Assert.Equal("bob@example.com", builtInteractive.UserID);
            Assert.Equal("", builtInteractive.Password);
        }

        [Fact]
        public void Clone_CopiesEverySetting_SharesSignInOptions()
        {
            var info = new MsSQLConnectionInfo("srv", "Sales", false, "bob", "pw", SqlAuthenticationMethod.ActiveDirectoryPassword, true)
            {
                Timeout = 30, ExecutionTimeout = 60, Encrypt = true, TrustServerCertificate = true, Pooling = false
            };

            MsSQLConnectionInfo copy = info.Clone();
            copy.DatabaseName = "Other";

            Assert.Equal("Sales", info.DatabaseName);
            Assert.Equal(info.BuildConnectionString().Replace("Sales", "Other"), copy.BuildConnectionString());
            Assert.False(copy.TrustedConnection);
            Assert.True(copy.StoreEncryptedPassword);
            Assert.Equal(60u, copy.ExecutionTimeout);
            Assert.Same(info.AzureInteractive, copy.AzureInteractive);
        }
    }
}
