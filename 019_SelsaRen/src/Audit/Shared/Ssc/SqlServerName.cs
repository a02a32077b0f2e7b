/*
 * Parses a machine\instance SQL Server name into machine, instance and display name. It also
 * resolves the machine through DNS, both to decide whether it is this computer and to build a
 * canonical name for comparing two server names. All lookups happen in the constructor, and
 * failures there are swallowed: IsLocalServer stays false, or the raw machine name is used
 * instead.
 */
namespace SelsaRen.Audit.Shared.Ssc
{
    using System.Linq;
    using System.Net;

    public class SqlServerName
    {
        /// <summary>
        /// Canonical DNS host name, plus \instance when an instance was given; read only by
        /// ServersAreTheSame.
        /// </summary>
        private string m_comparisonFullName;

        public SqlServerName(string fullSqlServerName)
        {
            // Parts after the second are ignored. serverParts[0] throws when the name is empty or
            // consists only of backslashes.
            var serverParts = fullSqlServerName.Split(new[] { @"\" }, System.StringSplitOptions.RemoveEmptyEntries);
            this.ExtractMachineName(serverParts[0]);

            this.FullName = this.MachineName;

            if (serverParts.Length > 1 && !string.IsNullOrWhiteSpace(serverParts[1]))
            {
                this.InstanceName = serverParts[1];
                this.FullName = string.Format(@"{0}\{1}", this.MachineName, this.InstanceName);
                this.m_comparisonFullName = string.Format(@"{0}\{1}", this.m_comparisonFullName, this.InstanceName);
            }
            else
            {
                // For the default instance, FullName stays the bare machine name while
                // InstanceName becomes MSSQLSERVER.
                this.InstanceName = "MSSQLSERVER";
            }
        }

        public string InstanceName { get; private set; }

        public bool IsLocalServer { get; private set; }

        public string MachineName { get; private set; }

        public string FullName { get; set; }

        public static string GetMachineName(string fullSqlServerName)
        {
            return new SqlServerName(fullSqlServerName).MachineName;
        }

        /// <summary>
        /// Both names go through full parsing and DNS resolution, and the comparison ignores case.
        /// So .\sql1 and MYPC\SQL1 match on machine MYPC when both resolve to the same host name.
        /// </summary>
        public static bool ServersAreTheSame(string server1, string server2)
        {
            var sqlServer2 = new SqlServerName(server1);
            var sqlServer1 = new SqlServerName(server2);
            return string.Compare(sqlServer2.m_comparisonFullName, sqlServer1.m_comparisonFullName, true) == 0;
        }

        private void ExtractMachineName(string address)
        {
            if (address.Equals("(local)", System.StringComparison.OrdinalIgnoreCase) || address.Equals(".", System.StringComparison.OrdinalIgnoreCase))
            {
                this.MachineName = System.Environment.MachineName;
            }
            else
            {
                this.MachineName = address;
            }

            try
            {
                var hostIPs = Dns.GetHostAddresses(this.MachineName);
                var localIPs = Dns.GetHostAddresses(Dns.GetHostName());
                // True when any address of the server is loopback or belongs to this computer; a
                // failed lookup leaves the default false.
                this.IsLocalServer = hostIPs.Any(hostIP => IPAddress.IsLoopback(hostIP) || localIPs.Contains(hostIP));
            }
            catch
            {
            }

            try
            {
                // The host name is resolved twice to reach a canonical name; if either lookup
                // fails, the raw machine name is used instead.
                var host = Dns.GetHostEntry(this.MachineName).HostName;
                this.m_comparisonFullName = Dns.GetHostEntry(host).HostName;
            }
            catch
            {
                this.m_comparisonFullName = this.MachineName;
            }

        }
    }
}
