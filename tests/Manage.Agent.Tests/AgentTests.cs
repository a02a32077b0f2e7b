using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using SelsaRen.Manage.Agent;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.Communications.Agent;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using Xunit;

namespace Manage.Agent.Tests
{
    public class AgentTests
    {
        // no server listens on port 1 of this machine: the job stops at its SQL connection
        private static JobInfo TSqlJob(int id)
        {
            var address = new SqlInstanceAddressInfo("127.0.0.1", "", 1);
            var connection = new SqlConnectionInfo(address, "master", new SqlConnectionParams(SqlServerAuthenticationEnum.Windows, null));
            return new JobInfo(id)
            {
                Command = new ExecuteTSQLCommand { ConnectionInfo = connection, InstanceAddress = address, TSQLScript = "SELECT 1", ScheduleName = "nightly script" },
                Notification = new NotificationInfo()
            };
        }

        [Fact]
        public void JobQueuedThroughTheHandlerLeavesItsAlertForTheRepository()
        {
            string alertsPath = Path.Combine(Utils.AgentFolder, "alerts.dat");
            if (File.Exists(alertsPath))
                File.Delete(alertsPath);

            new AgentServiceHandler().ExecuteCommand(Guid.NewGuid(), TSqlJob(41));

            Alert alert = null;
            for (int i = 0; i < 300 && alert == null; i++)
            {
                Thread.Sleep(100);
                if (File.Exists(alertsPath))
                {
                    try { alert = GenericDataContractSerializer.DeserializeEncrypted<Alert>(alertsPath).FirstOrDefault(a => a.JobId == 41); }
                    catch (IOException) { }
                }
            }

            Assert.NotNull(alert);
            Assert.Equal(JobResultEnum.Fail, alert.Result);
            Assert.Equal("nightly script", alert.JobName);
            Assert.Equal("127.0.0.1", alert.ServerInstance);
            Assert.False(string.IsNullOrEmpty(alert.Message));
        }

        // A discovery run now over this machine's address (the scan settings in the command's discovery manager, as the
        // console's discovery controller writes them) finds the port a server listens on; its alert is a success and
        // the command's message names the scan.
        [Fact]
        public void DiscoveryRunNowScansItsIpRangeAndFindsTheListeningPort()
        {
            string alertsPath = Path.Combine(Utils.AgentFolder, "alerts.dat");
            if (File.Exists(alertsPath))
                File.Delete(alertsPath);
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            var command = new DiscoveryCommand { ScheduleName = "loopback scan" };
            command.Manager.IpRangeScanEnabled = true;
            command.Manager.IpRangeStart = "127.0.0.1";
            command.Manager.IpRangeEnd = "127.0.0.1";
            command.Manager.PortScanEnabled = true;
            command.Manager.PortRangeStart = port;
            command.Manager.PortRangeEnd = port;
            command.Manager.SqlServerInstScanEnabled = true;
            try
            {
                new AgentServiceHandler().ExecuteCommand(Guid.NewGuid(), new JobInfo(43) { Command = command, Notification = new NotificationInfo() });

                Alert alert = null;
                for (int i = 0; i < 300 && alert == null; i++)
                {
                    Thread.Sleep(100);
                    if (File.Exists(alertsPath))
                    {
                        try { alert = GenericDataContractSerializer.DeserializeEncrypted<Alert>(alertsPath).FirstOrDefault(a => a.JobId == 43); }
                        catch (IOException) { }
                    }
                }

                Assert.NotNull(alert);
                Assert.Equal(JobResultEnum.Success, alert.Result);
                Assert.Equal("loopback scan", alert.JobName);
                Assert.EndsWith("Using IP range scan from 127.0.0.1 to 127.0.0.1", command.Message);
                var found = Assert.Single(command.Manager.AllInstances);
                Assert.Equal("127.0.0.1", found.IpAddress);
                Assert.Equal(port, found.Port);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AgentHostAnswersAJobCallOverNetTcp()
        {
            var server = new AgentServer();
            server.SetServiceHandler(new AgentServiceHandler());
            string address = AgentServer.GetUri(Environment.MachineName);
            using (var host = new ServiceHost(server, new Uri(address)))
            {
                host.AddServiceEndpoint(typeof(IAgent), AgentServer.GetTcpBinding(), address);
                host.Open();

                var client = ServiceUtils.GetAgentClient(Environment.MachineName);
                Assert.True(client.Ping());
                OperationStatus status = client.ExecuteCommandSync(TSqlJob(42));
                client.Close();
                host.Close();

                Assert.Equal(JobResultEnum.Fail, status.Result);
                Assert.False(string.IsNullOrEmpty(status.Message));
            }
        }
    }
}
