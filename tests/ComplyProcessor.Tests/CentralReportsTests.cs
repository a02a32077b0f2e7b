using System;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Processor.Central;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Messages;
using Xunit;

namespace ComplyProcessor.Tests
{
    // The central's external actor answering what the console's reports screens send through ReportsModel. No SQL
    // Server here: the repository is this machine over named pipes, which SqlClient can't open on this platform, so
    // each answer is the one the central sends when the repository can't be reached (the repository manager raises the
    // connect timeout to 300 seconds, which a closed TCP port would wait out).
    public class CentralReportsTests
    {
        private const string UnreachableRepository = "Data Source=np:localhost;Initial Catalog=SelsaRenCrd;User ID=audit;Password=audit";

        private static ExternalActor NewExternalActor()
        {
            // The repository's connection string carries the product version the programs set at start.
            typeof(ProductInfo).GetProperty("Version").SetValue(ProductInfo.Instance, new Version(3, 2, 0, 1100));
            // The manager's own constructor opens a package, whose hash needs the key material missing from the
            // sources; the external actor needs only its communication manager and repository.
            var manager = (CentralManagerActor)FormatterServices.GetUninitializedObject(typeof(CentralManagerActor));
            typeof(CentralManagerActor).GetProperty("CommunicationManager").SetValue(manager, new ServerCommunicationManager(new CentralCommunicationId("localhost", 1)));
            typeof(CentralManagerActor).GetField("m_crdConnectionString", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, UnreachableRepository);
            return new ExternalActor(manager);
        }

        // Sends as the console does: ReportsModel's handler, here handing the message to the actor as a received one.
        private static ReportsModel ConsoleModel(ExternalActor actor)
        {
            ReportsModel.SendMessageHandler = (message, timeout) =>
            {
                var e = new SendMessageEventArgs(message);
                typeof(ExternalActor).GetMethod("CommunicationManager_MessageReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(actor, new object[] { null, e });
                return e.ResponseMessage;
            };
            return new ReportsModel();
        }

        [Fact]
        public void DataSourcesAreReadFromTheRepository()
        {
            var model = ConsoleModel(NewExternalActor());

            var reply = model.SendMessage(new CommGetDataSources(), 30000);

            Assert.False(reply.Success);
            Assert.DoesNotContain("Cannot find process method", reply.Error);
            Assert.Contains("System.Data.SqlClient", reply.StackTrace);
        }
    }
}
