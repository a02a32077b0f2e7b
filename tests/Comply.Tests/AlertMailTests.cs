using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using SelsaRen.Comply;
using SelsaRen.Comply.Processor.Central;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Email;
using SelsaRen.Comply.Shared.Settings;
using Xunit;

namespace Comply.Tests
{
    public class AlertMailTests
    {
        [Fact]
        public void MailActor_DeliversAnIndividualAlertToTheSmtpServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            var sink = new Thread(() => RunSmtpSink(listener, received)) { IsBackground = true };
            sink.Start();
            try
            {
                // The manager's own constructor opens a package, whose hash needs the key material
                // missing from the sources; the mail actor only needs its settings event.
                var manager = (CentralManagerActor)FormatterServices.GetUninitializedObject(typeof(CentralManagerActor));
                var mailer = new AlertsMailActor(manager);
                var smtp = new SmtpSettingsLocalhost { Port = ((IPEndPoint)listener.LocalEndpoint).Port, From = "Audit", Email = "audit@shop.example" };
                manager.SystemSettings = new SystemSettings { SmtpSettings = smtp };

                var monitor = new DiskSpaceMonitor { InstanceId = new InstanceId(new InstanceName("SQLHOST", "AUDITED")) };
                monitor.ReportOptions.EmailTo = "dba@shop.example";
                monitor.ReportOptions.ShouldBeAggregated = false;
                monitor.ReportOptions.UserTitle = "Disk low";
                monitor.ReportOptions.UserSummary = "Drive almost full";
                mailer.EnqueueMailReports(new AlertReport[] { new DiskSpaceReport(monitor) }).Wait();
                mailer.SendIndividualEmail().Wait();

                Assert.True(sink.Join(10000));
                var text = string.Join("\n", received);
                Assert.Contains("RCPT TO:<dba@shop.example>", text);
                Assert.Contains("Subject: Disk low", text);
                Assert.Contains("Drive almost full", text);
            }
            finally
            {
                listener.Stop();
            }
        }

        static void RunSmtpSink(TcpListener listener, List<string> received)
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 sink ready");
                bool inData = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    received.Add(line);
                    if (inData)
                    {
                        if (line == ".")
                        {
                            inData = false;
                            writer.WriteLine("250 queued");
                        }
                        continue;
                    }
                    var verb = line.Split(' ', ':')[0].ToUpperInvariant();
                    if (verb == "DATA")
                    {
                        inData = true;
                        writer.WriteLine("354 go on");
                    }
                    else if (verb == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        return;
                    }
                    else
                    {
                        writer.WriteLine("250 ok");
                    }
                }
            }
        }
    }
}
