/*
 * Splits a SQL Server name into machine and instance parts and decides, through DNS lookups,
 * whether the machine is this host.
 */
using SelsaRen.Common.Db;
using System;
using System.Linq;

namespace SelsaRen.Common.MsSQL.Db
{
    [Serializable]
    public class MsSQLServerName : BaseServerName
    {
        public MsSQLServerName(string fullServerName, string machineNetBiosAddress)
        {
            MachineNetBiosAddress = machineNetBiosAddress;

            if (fullServerName.Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                fullServerName.Equals(".", StringComparison.OrdinalIgnoreCase))
            {
                fullServerName = Environment.MachineName;
            }

            // "HOST\SQLEXPRESS" gives MachineAddress HOST and InstanceName SQLEXPRESS, and "HOST"
            // alone gives the instance "(local)". A name with no text besides backslashes leaves v
            // empty, and v[0] throws.
            var v = fullServerName.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);

            MachineAddress = v[0];
            InstanceName = v.Length > 1 ? v[1] : "(local)";

            IsLocalServer = IsLocalHost(MachineAddress);

            if (!string.IsNullOrWhiteSpace(MachineNetBiosAddress))
            {
                // A local match on either the address or the NetBIOS name marks the server as
                // local.
                IsLocalServer = IsLocalServer || IsLocalHost(MachineNetBiosAddress);
            }
        }

        public MsSQLServerName()
        {
        }

        public override string FullServerName => MachineAddress + @"\" + InstanceName;

        public bool IsLocalServer { get; private set; }
        public string MachineAddress { get; private set; }
        public string MachineNetBiosAddress { get; private set; }

        /// <summary>
        /// True when any address the host resolves to is a loopback address or one of this
        /// machine's own addresses; an empty name or a failed lookup gives false.
        /// </summary>
        public static bool IsLocalHost(string host)
        {
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }

            try
            {
                var hostIPs = System.Net.Dns.GetHostAddresses(host);
                var localIPs = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
                return hostIPs.Any(hostIp => System.Net.IPAddress.IsLoopback(hostIp) || localIPs.Contains(hostIp));
            }
            catch
            {
                return false;
            }
        }
    }
}
