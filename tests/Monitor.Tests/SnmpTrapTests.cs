using System.Net;
using System.Net.Sockets;
using System.Threading;
using SelsaRen.Monitoring.SNMP;
using Xunit;

namespace Monitor.Tests
{
    public class SnmpTrapTests
    {
        private static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
        }

        // The alert trap the scheduler sends: every TrapInfo field goes out under its OID and comes back through the listener.
        [Theory]
        [InlineData(ProtocolVersion.V1)]
        [InlineData(ProtocolVersion.V2)]
        public void AlertTrapIsReadBackOnLoopback(ProtocolVersion version)
        {
            int port = FreeUdpPort();
            var listener = new SNMPListener();
            TrappedEventArgs received = null;
            var arrived = new ManualResetEventSlim();
            listener.m_Trapped += (sender, e) => { received = e; arrived.Set(); };
            listener.Listen(new IPEndPoint(IPAddress.Loopback, port), "monitor");
            try
            {
                var sent = new TrapInfo
                {
                    Machine = "HOST1", Instance = "HOST1\\SQL2019", Database = "Sales", Metric = "CPU usage",
                    Value = "97", Severity = "High", Description = "CPU usage above 90 %", Comments = ""
                };

                SNMPMessenger.Trap(sent, "127.0.0.1", port, "monitor", version);

                Assert.True(arrived.Wait(5000), "no trap arrived");
                Assert.Equal(version, received.Version);
                Assert.Equal(IPAddress.Loopback, received.Address);
                Assert.Equal(12, received.TrapVariables.Count);
                var info = received.GetTrapInfo();
                Assert.Equal("HOST1", info.Machine);
                Assert.Equal("HOST1\\SQL2019", info.Instance);
                Assert.Equal("Sales", info.Database);
                Assert.Equal("CPU usage", info.Metric);
                Assert.Equal("97", info.Value);
                Assert.Equal("High", info.Severity);
                Assert.Equal("CPU usage above 90 %", info.Description);
                Assert.Equal("", info.Device);
            }
            finally
            {
                listener.StopListening();
            }
        }

        // A test trap carries no variables: it arrives without variables and without trap information.
        [Fact]
        public void TrapWithoutVariablesArrivesWithoutTrapInfo()
        {
            int port = FreeUdpPort();
            var listener = new SNMPListener();
            TrappedEventArgs received = null;
            var arrived = new ManualResetEventSlim();
            listener.m_Trapped += (sender, e) => { received = e; arrived.Set(); };
            listener.Listen(new IPEndPoint(IPAddress.Loopback, port));
            try
            {
                SNMPMessenger.Trap("127.0.0.1", port);

                Assert.True(arrived.Wait(5000), "no trap arrived");
                Assert.Equal(ProtocolVersion.V1, received.Version);
                Assert.Null(received.TrapVariables);
                Assert.Null(received.GetTrapInfo());
            }
            finally
            {
                listener.StopListening();
            }
        }
    }
}
