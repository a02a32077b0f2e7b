using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Status;
using SelsaRen.Comply.Shared.SystemStatus;
using Xunit;

namespace ComplyGui.Tests
{
    public class StatusOverviewTests
    {
        // The overview tab's model (StatusControlViewModel) reads the central's status reply; its server view
        // models load WPF types (not in Mono), so the reply is followed through the services' serializer up to it.
        private static CommGetStatusDataMessage RoundTrip(CommGetStatusDataMessage message)
        {
            var serializer = new DataContractSerializer(typeof(ReplyMessage<CommMessageBase>));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, new ReplyMessage<CommGetStatusDataMessage>(message).ConvertToBase());
                stream.Position = 0;
                return (CommGetStatusDataMessage)((ReplyMessage<CommMessageBase>)serializer.ReadObject(stream)).Message;
            }
        }

        [Fact]
        public void TheStatusReplyBringsTheLookupsTimeAndEachInstancesProblems()
        {
            var changedOn = new DateTime(2026, 12, 1, 8, 30, 0);
            var stopped = new AuditingInstanceStatus(new InstanceId(new InstanceName("SQLHOST", "AUDITED")));
            stopped.AddProblem(new StatusProblem(ProblemId.ConfigurationIsStopped));
            var message = new CommGetStatusDataMessage
            {
                SystemStatus = new SystemStatus { FullInstanceCount = 1, StoppedCount = 1, IsActivated = true, LookupsLastChangedOn = changedOn },
                Statuses = new[] { stopped }.ToList<InstanceStatus>()
            };

            var received = RoundTrip(message);

            Assert.Equal(changedOn, received.SystemStatus.LookupsLastChangedOn);
            InstanceStatus status = Assert.Single(received.Statuses);
            Assert.True(status.HasProblem(ProblemId.ConfigurationIsStopped));

            // 188's central fills no per-instance statuses: the model's sync then finds an empty list
            var fromCentral = RoundTrip(new CommGetStatusDataMessage { SystemStatus = new SystemStatus() });
            Assert.Empty(fromCentral.Statuses);
        }
    }
}
