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
