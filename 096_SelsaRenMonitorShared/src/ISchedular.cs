/*
 * Scheduler contract: refresh configuration for a Dirty mask, check server maintenance, test SNMP
 * traps and alert actions, substitute action tags and reset an alert counter.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface ISchedular
    {
        void RefreshConfig(Dirty dirty);
        bool IsServerUnderMaintenance(Guid serverId);
        bool TestSnmpTrap(MonitorSnmpSettings snmpSettings);
        bool TestAlertAction(MonitorAlertAction action, out string errors, string[] paramValues, Guid? sourceId);
        string ReplaceCommand(string command, string[] actionTags, string[] actionTagValues);
        void ResetAlertCounter();
    }
}
