using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Common.Cli;
using SelsaRen.Comply.Gui.CommandLine;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Processor.Central;
using Xunit;

namespace ComplyGui.Tests
{
    public class CommandLineTests
    {
        static CommandLineTests()
        {
            // As the suite's other programs do at their start
            ProductUrl.InitializeProductInfo(typeof(CommandLineInterface).Assembly);
            // Mono reports a zero console width when the output is redirected; a console has 80 columns
            typeof(CliSwitch).GetProperty("ConsoleWidth").SetValue(null, 80);
        }

        private static int Run(StringWriter output, params string[] args)
        {
            var old = SelsaRen.Common.Misc.Console.Out;
            SelsaRen.Common.Misc.Console.SetOut(output);
            try
            {
                return new CommandLineInterface().Process(args);
            }
            finally
            {
                SelsaRen.Common.Misc.Console.SetOut(old);
            }
        }

        [Fact]
        public void CommandAndExportOptionsAreParsedAndValidated()
        {
            var output = new StringWriter();

            // /test stops after the switches are parsed and validated, before any command runs
            int code = Run(output, "/export_report:report.xml", "/export_format:CSV", "/output_filename:out.csv", "/test");

            Assert.True(code == 0, output.ToString());
            string text = output.ToString();
            Assert.Contains("report.xml", text);
            Assert.Contains("CSV", text);
            Assert.Contains("out.csv", text);
        }

        [Fact]
        public void TwoCommandsAreRefusedWithUsageErrorCode()
        {
            var output = new StringWriter();

            int code = Run(output, "/start_instance:SQL1", "/archive_repository", "/test");

            Assert.Equal(2, code);
            Assert.Contains("Please specify a single command.", output.ToString());
        }
    

        [Fact]
        public void StartInstanceIsSentToTheCentralAndItsAnswerPrinted()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            const string key = @"System\CurrentControlSet\services\SelsaRenComply";
            object saved;
            using (var reg = Registry.LocalMachine.CreateSubKey(key))
                saved = reg.GetValue("SystemConfig");
            new SystemConfig { CentralHostName = "localhost", CentralPort = port, Folder = Path.GetTempPath(), Version = "test" }.Save();
            // the central's end: answers the start request
            CommInstanceStartStopMessage received = null;
            var central = new ServerCommunicationManager(new CentralCommunicationId("localhost", port));
            central.MessageReceived += (sender, e) =>
            {
                var request = e.Message as CommInstanceStartStopMessage;
                if (request == null)
                    return;
                received = request;
                e.ResponseMessage = new ReplyMessage<CommInstanceStartStopMessage>(request).ConvertToBase();
            };
            central.Start();
            try
            {
                var output = new StringWriter();
                int code = Run(output, "/start_instance:SQL1");

                Assert.True(code == 0, output.ToString());
                Assert.False(received.Stop);
                Assert.Equal("SQL1", received.Instance.Name.FullName);
                Assert.Contains("Starting instance SQL1", output.ToString());
                Assert.Contains("Instance started successfully.", output.ToString());
            }
            finally
            {
                central.Stop();
                using (var reg = Registry.LocalMachine.CreateSubKey(key))
                {
                    if (saved == null)
                        reg.DeleteValue("SystemConfig", false);
                    else
                        reg.SetValue("SystemConfig", saved);
                }
            }
        }

        // The central's own external actor on loopback. No SQL Server here: the repository is this machine over named pipes,
        // which SqlClient can't open on this platform, so the start/stop answers with the repository's error.
        [Fact]
        public void AnIntegrityCheckTheCentralDoesNotStartEndsWithMinusOne()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            const string key = @"System\CurrentControlSet\services\SelsaRenComply";
            object saved;
            using (var reg = Registry.LocalMachine.CreateSubKey(key))
                saved = reg.GetValue("SystemConfig");
            // no central listens on the port
            new SystemConfig { CentralHostName = "localhost", CentralPort = port, Folder = Path.GetTempPath(), Version = "test" }.Save();
            try
            {
                var output = new StringWriter();
                Assert.Equal(-1, Run(output, "/verify_repository_integrity"));
            }
            finally
            {
                using (var reg = Registry.LocalMachine.CreateSubKey(key))
                {
                    if (saved == null)
                        reg.DeleteValue("SystemConfig", false);
                    else
                        reg.SetValue("SystemConfig", saved);
                }
            }
        }

        [Fact]
        public void StopInstanceIsAnsweredByTheCentralsStartStop()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            const string key = @"System\CurrentControlSet\services\SelsaRenComply";
            object saved;
            using (var reg = Registry.LocalMachine.CreateSubKey(key))
                saved = reg.GetValue("SystemConfig");
            new SystemConfig { CentralHostName = "localhost", CentralPort = port, Folder = Path.GetTempPath(), Version = "test" }.Save();
            // The manager's own constructor opens a package, whose hash needs the key material missing from the sources;
            // the external actor needs only its communication manager and repository.
            var manager = (CentralManagerActor)FormatterServices.GetUninitializedObject(typeof(CentralManagerActor));
            var central = new ServerCommunicationManager(new CentralCommunicationId("localhost", port));
            typeof(CentralManagerActor).GetProperty("CommunicationManager").SetValue(manager, central);
            typeof(CentralManagerActor).GetField("m_crdConnectionString", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, "Data Source=np:localhost;Initial Catalog=SelsaRenCrd;User ID=audit;Password=audit");
            new ExternalActor(manager);
            central.Start();
            try
            {
                var output = new StringWriter();
                int code = Run(output, "/stop_instance:SQL1");

                string text = output.ToString();
                Assert.Equal(1, code);
                Assert.DoesNotContain("Cannot find process method", text);
                Assert.Contains("Process (SelsaRen.Comply.Shared.Messages.CommStartStopComply message)", text);
                Assert.Contains("System.Data.SqlClient", text);
            }
            finally
            {
                central.Stop();
                using (var reg = Registry.LocalMachine.CreateSubKey(key))
                {
                    if (saved == null)
                        reg.DeleteValue("SystemConfig", false);
                    else
                        reg.SetValue("SystemConfig", saved);
                }
            }
        }
    }
}
