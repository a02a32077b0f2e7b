/*
 * Returns a group's servers: a group tied to an availability group is looked up by that id, any
 * other group by its own id, and either result is copied into a list.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.BusinessLayer.Extensions
{
    public static class MonitorGroupExtensions
    {
        public static List<MonitorServer> GetServers(this MonitorGroup group)
        {
            if (group.AvailabilityGroupId.HasValue)
            {
                return Communication.Invoke.GetServersByAvailabilityGroupId(group.AvailabilityGroupId.Value).ToList();
            }
            else
            {
                return Communication.Invoke.GetServersByGroupId(group.Id, true).ToList();
            }
        }
    }
}
