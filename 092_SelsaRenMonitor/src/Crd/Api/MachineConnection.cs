using System.Diagnostics;
using SelsaRen.Monitor.Core.Wmi;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Crd.Api
{
    public static class MachineConnection
    {
        public static PerformanceCounterCategory[] GetCategories(MonitorMachine machine)
        {
            return WmiConnection.GetCategories(GetParams(machine)) ?? new PerformanceCounterCategory[0];
        }

        public static bool IsAccessible(MonitorMachine machine)
        {
            return WmiConnection.IsAccessiblePing(machine.IP) || WmiConnection.IsAccessiblePing(machine.MachineName) || WmiConnection.IsAccessibleWMI(GetParams(machine));
        }

        private static WmiConnectionParams GetParams(MonitorMachine machine)
        {
            return new WmiConnectionParams(machine.MachineName, machine.IP, machine.Username, machine.Password.DecryptPassword());
        }
    }
}
