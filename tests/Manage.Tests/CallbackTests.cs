using System;
using System.ServiceModel;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.UI.Classes.UIService;
using Xunit;

namespace Manage.Tests
{
    public class CallbackTests
    {
        private class Handler : IUI
        {
            public int JobId;
            public JobStatusEnum Status;
            public bool Ping() { return true; }
            public void UpdateJobStatus(int jobId, JobStatusEnum status) { JobId = jobId; Status = status; }
            public void NotifyCommandExecuted(Guid jobId, OperationStatus status) { }
        }

        [Fact]
        public void AgentsCallbackReachesTheConsolesHost()
        {
            var handler = new Handler();
            var server = new UIServer();
            server.SetServiceHandler(handler);
            string address = UIServer.GetUri(Environment.MachineName);
            using (var host = new ServiceHost(server, new Uri(address)))
            {
                host.AddServiceEndpoint(typeof(IUI), UIServer.GetTcpBinding(), address);
                host.Open();

                // the client the agent's UIServiceController creates
                var client = ServiceUtils.GetUIClient(Environment.MachineName);
                Assert.True(client.Ping());
                client.UpdateJobStatus(17, JobStatusEnum.Running);
                client.Close();
                host.Close();
            }

            Assert.Equal(17, handler.JobId);
            Assert.Equal(JobStatusEnum.Running, handler.Status);
        }
    }
}
