using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using Xunit;

namespace Updater.Tests
{
    // Scans cover 127.0.0.1 only: an address range is always given, so no broadcast is sent.
    public class DiscoveryTests
    {
        private static DiscoveryManager LoopbackScan()
        {
            return new DiscoveryManager
            {
                IpRangeScanEnabled = true,
                IpRangeStart = "127.0.0.1",
                IpRangeEnd = "127.0.0.1",
                SqlServerInstScanEnabled = true
            };
        }

        [Fact]
        public async Task Scan_ReadsTheInstancesOfAnSsrpAnswer()
        {
            string instances = "ServerName;HOST;InstanceName;SALES;IsClustered;No;Version;15.0.2000.5;tcp;50123;;" +
                               "ServerName;HOST;InstanceName;MSSQLSERVER;IsClustered;No;Version;14.0.1000.169;np;\\\\HOST\\pipe\\sql\\query;;";
            byte[] text = Encoding.UTF8.GetBytes(instances);
            byte[] answer = new byte[] { 5, (byte)text.Length, (byte)(text.Length >> 8) }.Concat(text).ToArray();

            using (var browser = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434)))
            {
                Task serve = Task.Run(async () =>
                {
                    UdpReceiveResult request = await browser.ReceiveAsync();
                    Assert.Equal(new byte[] { 2 }, request.Buffer);
                    await browser.SendAsync(answer, answer.Length, request.RemoteEndPoint);
                });

                DiscoveryManager manager = LoopbackScan();
                manager.SSRPScanEnabled = true;
                await manager.Scan(CancellationToken.None, false);
                await serve;

                ServiceInstance named = manager.AllInstances.Single(i => i.Name == "SALES");
                Assert.Equal(@"HOST\SALES,50123", named.ServerNamePort);
                Assert.Equal("15.0.2000.5", named.Version);
                Assert.Equal("127.0.0.1", named.IpAddress);
                Assert.Equal(DiscoveryMethod.SSRP, named.MethodFlag);
                ServiceInstance defaultInstance = manager.AllInstances.Single(i => i.Name == "");
                Assert.Equal("HOST", defaultInstance.ServerName);
                Assert.Equal(0, defaultInstance.Port);
                Assert.Equal(2, manager.AllInstances.Count);
            }
        }

        [Fact]
        public async Task Scan_FindsAnOpenPortInTheRange()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                int port = ((IPEndPoint)server.LocalEndpoint).Port;
                DiscoveryManager manager = LoopbackScan();
                manager.PortScanEnabled = true;
                manager.PortRangeStart = port - 1;
                manager.PortRangeEnd = port;

                await manager.Scan(CancellationToken.None, false);

                ServiceInstance found = Assert.Single(manager.AllInstances);
                Assert.Equal("tcp:127.0.0.1," + port, found.ServerNamePort);
                Assert.Equal(InstanceType.SqlServer, found.Type);
                Assert.Equal(DiscoveryMethod.IpPortScan, found.MethodFlag);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public async Task Scan_LeavesOutDisabledInstanceTypesAndKeepsRegisteredServers()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                int port = ((IPEndPoint)server.LocalEndpoint).Port;
                DiscoveryManager manager = LoopbackScan();
                manager.SqlServerInstScanEnabled = false;
                manager.PortScanEnabled = true;
                manager.PortRangeStart = port;
                manager.PortRangeEnd = port;
                var registered = new ServiceInstance { ComputerName = "REGISTERED", Type = InstanceType.SqlServer };
                manager.AddRegisteredServers(new[] { registered }.ToList());

                await manager.Scan(CancellationToken.None, false);

                Assert.Same(registered, Assert.Single(manager.AllInstances));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
