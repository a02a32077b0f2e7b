using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Misc;
using SelsaRen.Discover.ConsoleScheduler.CLI;
using SelsaRen.Discover.UI;
using SelsaRen.Discover.UI.Classes;
using Xunit;

namespace Discover.Tests
{
    // The scans cover 127.0.0.1 only. Schedules go to the program's own Schedulers.dat and are deleted afterwards.
    public class ScheduledScanTests
    {
        public ScheduledScanTests()
        {
            // The test host is not the entry assembly, so the console's version is handed in.
            ProductInfo.Instance.Initialize(SelsaRenProductId.Discover, typeof(ManageConsole).Assembly.GetName().Version);
        }

        private static int RunConsole(params string[] args)
        {
            using (var console = new ManageConsole())
                return console.Process(args);
        }

        [Fact]
        public async Task ScheduledScan_ScansTheSavedScheduleOverItsIpRangeAndSavesWhatItFound()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var schedule = new SchedulerClass
            {
                ID = "DiscoverTestsLoopbackScan",
                Schedule = "Loopback",
                DiscoveryOptions = new DiscoveryOptions
                {
                    IpScanEnabled = true,
                    IpRangeFrom = "127.0.0.1",
                    IpRangeTo = "127.0.0.1",
                    PortScanEnabled = true,
                    SQLScanEnabled = true
                }
            };
            try
            {
                int port = ((IPEndPoint)server.LocalEndpoint).Port;
                schedule.DiscoveryOptions.PortRangeFrom = port;
                schedule.DiscoveryOptions.PortRangeTo = port;
                SchedulerList.Instance.Save(schedule);

                // What the scan command runs once the licence check has passed.
                SchedulerList.Instance.Load();
                SchedulerClass loaded = SchedulerList.Instance.RegisteredSchedulers.Single(i => i.ID == schedule.ID);
                DiscoveryController.Instance.SetDiscoveryScanOptions(loaded.DiscoveryOptions);
                await DiscoveryController.Instance.ScheduledScan(loaded);
                loaded.FoundServers = DiscoveryController.Instance.FoundServers;
                SchedulerList.Instance.Save(loaded);

                SchedulerClass saved = new SchedulerList().Load(schedule.ID).RegisteredSchedulers.Single();
                ServiceInstance found = Assert.Single(saved.FoundServers);
                Assert.Equal("127.0.0.1", found.IpAddress);
                Assert.Equal(port, found.Port);
                Assert.Equal(DiscoveryMethod.IpPortScan, found.MethodFlag);
            }
            finally
            {
                server.Stop();
                SchedulerList.Instance.Delete(schedule);
            }
        }

        [Fact]
        public void ScanCommand_IsParsedAndStopsAtTheLicenceCheck()
        {
            // The command line the scheduled task is given.
            Assert.Equal((int)CliSwitchCollection.StandardReturnCodesEnum.USER_CANCELLED_OPERATION,
                RunConsole("/cmd:", "scan", "/ID:", "DiscoverTestsNoSuchSchedule"));
            Assert.Equal(ErrorCodes.InvalidSwitch, RunConsole("-c", "scan"));
        }
    }
}
