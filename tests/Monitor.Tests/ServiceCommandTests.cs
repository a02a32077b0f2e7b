using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

namespace Monitor.Tests
{
    /// <summary>
    /// The monitor service's setup commands, run through the service program's entry point as the installer runs it.
    /// </summary>
    public class ServiceCommandTests
    {
        private static int RunService(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaRen.Monitor.Service.exe");
            return (int)Assembly.LoadFrom(exe).EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// --testPort: a port another program listens on is in use (-21); once it is let go the port is free (0).
        /// </summary>
        [Fact]
        public void TestPort_TellsAPortInUseFromAFreeOne()
        {
            var listener = new TcpListener(Dns.GetHostEntry("localhost").AddressList[0], 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            try
            {
                Assert.Equal(-21, RunService("--testPort", port, "0"));
            }
            finally
            {
                listener.Stop();
            }
            Assert.Equal(0, RunService("--testPort", port, "0"));
        }

        /// <summary>
        /// --checkDatabaseExists on a server that does not answer reports the failed connection (-1), and a
        /// command missing its arguments reports them missing (-19).
        /// </summary>
        [Fact]
        public void CheckDatabaseExists_OnAServerThatDoesNotAnswerReportsTheFailedConnection()
        {
            Assert.Equal(-1, RunService("--checkDatabaseExists", "localhost,1", "SelsaRenMonitor"));
            Assert.Equal(-19, RunService("--checkDatabaseExists", "localhost,1"));
        }
    }
}
