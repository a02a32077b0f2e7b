using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using Xunit;

namespace Monitor.Tests
{
    public class ServerConnectionTests
    {
        [Fact]
        public void UnreachableServerGivesNoConnectionAndAnErrorMessage()
        {
            // A closed loopback port: the open fails at once.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            var server = new MonitorServer
            {
                Id = Guid.NewGuid(),
                UserEnteredServerFullName = "localhost," + port,
                AuthenticationType = ServerAuthenticationType.SqlAuth,
                Username = "monitor",
                Password = "secret".EncryptPassword(),
                ConnectionTimeout = 2
            };

            Assert.Null(SharedHelpers.GetOpenServerConnection(server, null, true));
            Assert.Contains("master database", SharedHelpers.ErrorMessage);
        }

        // --dropDatabase asks this first and answers ConnectionFailed when it is false.
        [Fact]
        public void ConnectionTestFailsForAnUnreachableServer()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            Assert.False(SqlServerConnection.TestConnection(new SqlConnectionParams("localhost," + port, string.Empty, string.Empty, ServerAuthenticationType.NtAuth)));
        }

        // A login password holding ';' and '=' reaches the server whole: the service's open fails
        // on the closed port, not on the connection string, and the collectors' string keeps it.
        [Fact]
        public void PasswordWithSemicolonStaysWhole()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            const string password = "se;cret=1\"";

            var server = new MonitorServer
            {
                Id = Guid.NewGuid(),
                UserEnteredServerFullName = "localhost," + port,
                AuthenticationType = ServerAuthenticationType.SqlAuth,
                Username = "monitor",
                Password = password.EncryptPassword(),
                ConnectionTimeout = 2
            };
            Assert.Null(SharedHelpers.GetOpenServerConnection(server, null, true));
            Assert.DoesNotContain("initialization string", SharedHelpers.ErrorMessage);

            var collector = new SqlConnectionParams("localhost," + port, "monitor", password, ServerAuthenticationType.SqlAuth);
            Assert.Equal(password, new SqlConnectionStringBuilder(collector.ConnectionString).Password);
        }
    }
}
