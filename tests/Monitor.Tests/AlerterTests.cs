using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SelsaRen.Monitor.Scheduler;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitoring.SNMP;
using Xunit;

namespace Monitor.Tests
{
    public class AlerterTests
    {
        // The alert settings' "test trap" button: the trap goes to the configured receiver and arrives there.
        [Fact]
        public void TestSnmpTrapFromTheSettingsArrivesAtTheReceiver()
        {
            int port;
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
            var listener = new SNMPListener();
            TrappedEventArgs received = null;
            var arrived = new ManualResetEventSlim();
            listener.m_Trapped += (sender, e) => { received = e; arrived.Set(); };
            listener.Listen(new IPEndPoint(IPAddress.Loopback, port), "alerts");
            try
            {
                var settings = new MonitorSnmpSettings { Id = Guid.NewGuid(), Name = "ops", Ip = "127.0.0.1", Port = port, Community = "alerts", Version = (int)ProtocolVersion.V2 };

                Assert.True(Alerter.Instance.TestSnmpTrap(settings));

                Assert.True(arrived.Wait(5000), "no trap arrived");
                Assert.Equal(ProtocolVersion.V2, received.Version);
            }
            finally
            {
                listener.StopListening();
            }
        }

        // The alert settings' "test mail" button: the mail goes out through the configured SMTP server (a loopback sink here).
        [Fact]
        public void TestMailFromTheSettingsReachesTheSmtpServer()
        {
            var sink = new TcpListener(IPAddress.Loopback, 0);
            sink.Start();
            var received = new System.Text.StringBuilder();
            var session = System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = sink.AcceptTcpClient())
                {
                    var reader = new System.IO.StreamReader(client.GetStream());
                    var writer = new System.IO.StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 sink");
                    bool data = false;
                    for (string line; (line = reader.ReadLine()) != null; received.AppendLine(line))
                    {
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 queued"); } }
                        else if (line == "DATA") { data = true; writer.WriteLine("354 go on"); }
                        else if (line == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
            });
            try
            {
                var settings = new MonitorSmtpSettings { Id = Guid.NewGuid(), Host = "127.0.0.1", Port = ((IPEndPoint)sink.LocalEndpoint).Port, SenderAddress = "monitor@shop.example" };

                var result = SelsaRen.Monitor.Communication.Communication.Invoke.TestSmtpSettings(settings, "dba@shop.example", null);

                Assert.Equal(HubActionResultCode.Ok, result.ResultCode);
                Assert.True(session.Wait(10000));
                Assert.Contains("RCPT TO:<dba@shop.example>", received.ToString());
                Assert.Contains("Subject: SelsaRen Monitor test message", received.ToString());
            }
            finally
            {
                sink.Stop();
            }
        }

        // An alert action's command gets every action tag replaced by its value, and runs as one line.
        [Fact]
        public void ActionCommandGetsTagValuesOnOneLine()
        {
            var tags = AlertActionTags.ActionTags;
            var values = tags.Select((t, i) => "v" + i).ToArray();
            values[1] = null;
            var command = "notify " + tags[0] + "\n" + tags[1] + " " + tags[tags.Length - 1];

            var result = Alerter.Instance.ReplaceCommand(command, tags, values);

            Assert.Equal("notify v0  v" + (tags.Length - 1), result);
        }
    }
}
