using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Processor.Central;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.WebForms.Reports.Options;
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
            typeof(ManagerActor).GetProperty("Data").SetValue(manager, new InstanceData("localhost", true, Path.GetTempPath()));
            // the reports actor as the manager's constructor creates it
            typeof(CentralManagerActor).GetProperty("ReportsActor").SetValue(manager, new ReportsActor(manager));
            return new ExternalActor(manager);
        }

        // Sends as the console does: ReportsModel's handler, here handing the message to the actor as a received one.
        private static ReportsModel ConsoleModel(ExternalActor actor)
        {
            ReportsModel.SendMessageHandler = (message, timeout) =>
            {
                // through the services' serializer, as the message leaves the console
                var serializer = new DataContractSerializer(typeof(CommMessageBase));
                var stream = new MemoryStream();
                serializer.WriteObject(stream, message);
                stream.Position = 0;
                var e = new SendMessageEventArgs((CommMessageBase)serializer.ReadObject(stream));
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
    
        // The reports screens' messages (006's ReportsModel, as 021's screens send them) reach the central's reports actor,
        // which answers each from the repository; the export removal needs none.
        [Fact]
        public void ReportMessagesAreAnsweredByTheReportsActor()
        {
            var model = ConsoleModel(NewExternalActor());
            var user = model.CurrentUser;
            var common = CommonDefinition.Copy(CommonDefinition.ReportGroups.SelectMany(g => g.Reports).First());
            var page = new PagedReportDataRequest { Username = user, ReportDefinitionXml = common.ToXmlString(), RowsPerPage = 100, CurrentPage = 1 };
            var repositoryMessages = new CommMessageBase[]
            {
                new CommReportUserOptionsGetMessage(user),
                new CommReportUserOptionsSaveMessage(user, new UserOptionsData { QuickExportFormat = "CSV" }.ToXmlString()),
                new CommReportLookupsGetMessage { Username = user },
                new CommReportCustomDefinitionsListMessage(user),
                new CommReportCustomDefinitionSaveMessage(user, model.GetNewReportDefinition().ToXmlString()),
                new CommReportCustomDefinitionDeleteMessage(Guid.NewGuid()),
                new CommReportEventsListMessage(page),
            };

            foreach (var message in repositoryMessages)
            {
                var reply = model.SendMessage(message, 30000);
                Assert.False(reply.Success);
                Assert.DoesNotContain("Cannot find process method", reply.Error);
                // the events list's error path asks the server for its databases, which fails too: the external actor replies
                Assert.True(message is CommReportEventsListMessage || reply.StackTrace.Contains("System.Data.SqlClient"), message.GetType().Name);
            }
            Assert.True(model.SendMessage(new CommReportExportRemoveMessage(Guid.NewGuid(), user), 30000).Success);
        }

        // export_report's request (006's command line): the definition file's CliReportDefinition, in the format of its
        // user options; the central's export worker takes it and stops at the repository's connection.
        [Fact]
        public void ExportStartedFromTheCommandLineReachesTheExportWorker()
        {
            var actor = NewExternalActor();
            var model = ConsoleModel(actor);
            var definition = new CliReportDefinition
            {
                CommonDefinition = CommonDefinition.Copy(CommonDefinition.ReportGroups.SelectMany(g => g.Reports).First()),
                ExportReportType = ExportReportType.Common,
                UserOptions = new UserOptionsData { QuickExportFormat = "CSV" }
            };
            var request = new StartExportReportRequest
            {
                FileFormat = definition.UserOptions.QuickExportFormat,
                UserName = model.CurrentUser,
                ReportDefinitionXml = Serialization.ToXmlString(definition),
                RequestedDate = DateTime.Now,
                ExportedReportId = Guid.NewGuid(),
                FullFilename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv")
            };

            var reply = model.SendMessage(new CommReportExportStartMessage { StartExportReportRequest = request }, int.MaxValue);

            var reports = (ReportsActor)typeof(CentralManagerActor).GetProperty("ReportsActor").GetValue(actor.ManagerActor);
            Assert.Equal(reports.ExportingItems[request.ExportedReportId].Message.StartExportReportRequest.ReportDefinitionXml, request.ReportDefinitionXml);
            Assert.False(reply.Success);
            Assert.False(File.Exists(request.FullFilename));
        }
    }
}
