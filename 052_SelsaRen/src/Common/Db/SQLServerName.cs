using System;
using System.Linq;
using System.Net;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A Sql Server instance name
    /// </summary>
    [Serializable]
    public class SqlServerName
    {
        /// <summary>
        /// Constructs an instance name.
        /// </summary>
        /// <param name="fullServerName">A fully formed server name</param>
        /// <param name="machineNetBiosAddress">A NetBios hostname of this machine</param>
        public SqlServerName(string fullServerName, string machineNetBiosAddress)
        {
            MachineNetBiosAddress = machineNetBiosAddress;

            // "(local)" and "." are rewritten to this machine's name before parsing, so
            // MachineAddress is never one of those aliases.
            if (fullServerName.Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                fullServerName.Equals(".", StringComparison.OrdinalIgnoreCase))
            {
                fullServerName = Environment.MachineName;
            }

            // An empty or all-backslash name leaves no parts, and the index that follows then
            // throws.
            string[] parsedParts = fullServerName.Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries); ;

            MachineAddress = parsedParts[0];
            // A name with no instance part maps to "(local)", so FullServerName for "SRV" reads
            // "SRV\(local)".
            InstanceName = parsedParts.Length > 1 ? parsedParts[1] : "(local)";
            IsLocalServer = IsLocalHost(MachineAddress);

            // A NetBIOS name is only a fallback: the server counts as local if either its address
            // or that name resolves to this host.
            if (false == string.IsNullOrWhiteSpace(MachineNetBiosAddress))
            {
                IsLocalServer = IsLocalServer || IsLocalHost(MachineNetBiosAddress);
            }
        }

        /// <summary>
        /// Leaves every property null, so FullServerName gives just "\" and IsLocalServer is false.
        /// </summary>
        public SqlServerName()
        {
        }

        /// <summary>
        /// A fully qualified server name in the form MACHINE\INSTANCE
        /// </summary>
        public string FullServerName
        {
            get => MachineAddress + "\\" + InstanceName;
        }

        /// <summary>
        /// The instance (local to the machine) name
        /// </summary>
        public string InstanceName { get; private set; }

        /// <summary>
        /// Returns true if this represents a local server
        /// </summary>
        public bool IsLocalServer { get; private set; }

        /// <summary>
        /// Returns the machine address (not including the instance part of the full name)
        /// </summary>
        public string MachineAddress { get; private set; }

        /// <summary>
        /// Returns a machine netbios address
        /// </summary>
        public string MachineNetBiosAddress { get; private set; }

        /// <summary>
        /// Works out is host is loopback host
        /// </summary>
        /// <param name="host">Host name</param>
        /// <returns>True if host is loopback</returns>
        public static bool IsLocalHost(string host)
        {
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }

            // Lookup failures of any kind, such as an unresolvable host, report the host as not
            // local.
            try
            {
                var ipAddresses = Dns.GetHostAddresses(host);
                var localIPs = Dns.GetHostAddresses(Dns.GetHostName());

                // A host counts as local if any of its addresses is loopback or is one of this
                // machine's own addresses.
                return ipAddresses.Any(hostIp => IPAddress.IsLoopback(hostIp) || localIPs.Contains(hostIp));
            }
            catch
            {
                return false;
            }
        }
    }
}
