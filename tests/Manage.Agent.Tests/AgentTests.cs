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
