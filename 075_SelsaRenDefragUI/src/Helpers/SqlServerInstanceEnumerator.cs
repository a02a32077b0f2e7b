/*
 * Lists SQL Server instances as server strings, either by network discovery or from the local
 * machine's registry. Each lookup runs on a thread-pool task, so callers can await it without
 * blocking the UI thread.
 */
using System.Collections.Generic;
using System.Data.Sql;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace SelsaRen.Defrag.UI.Helpers
{
    static class SqlServerInstanceEnumerator
    {
        public async static Task<IEnumerable<string>> EnumerateNetworkAsync()
        {
            List<string> instances = new List<string>();

            // GetDataSources blocks while it queries the network, so it runs on the pool;
            // ConfigureAwait(false) lets the loop continue there instead of returning to the
            // caller's context.
            using (var dt = await Task.Run(() => SqlDataSourceEnumerator.Instance.GetDataSources()).ConfigureAwait(false))
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    StringBuilder buffer = new StringBuilder(row["ServerName"].ToString());

                    string instanceName = row["InstanceName"].ToString();
                    if (!string.IsNullOrEmpty(instanceName))
                    {
                        // Example: ServerName "HOST" with InstanceName "SQLEXPRESS" gives
                        // "HOST\SQLEXPRESS"; an empty instance name leaves just "HOST".
                        buffer.AppendFormat(@"\{0}", instanceName);
                    }

                    instances.Add(buffer.ToString());
                }
            }

            return instances;
        }

        public static Task<IEnumerable<string>> EnumerateLocalAsync()
        {
            return Task.Run(() =>
            {
                var instances = new List<string>();

                try
                {
                    // Reads the value names under both the native and the WOW6432Node keys; a
                    // missing key is null and any error is swallowed, so a failure on one key
                    // keeps the other key's results.
                    using (RegistryKey regKey64 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        if (regKey64 != null)
                        {
                            instances.AddRange(regKey64.GetValueNames());
                        }
                    }
                }
                catch { }

                try
                {
                    using (RegistryKey regKey32 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Microsoft SQL Server\Instance Names\SQL", RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        if (regKey32 != null)
                        {
                            instances.AddRange(regKey32.GetValueNames());
                        }
                    }
                }
                catch { }

                string hostName = System.Environment.MachineName;
                // Names that appear under both keys are merged regardless of case. "MSSQLSERVER"
                // becomes the bare machine name and others are prefixed: on machine PC1,
                // "SQLEXPRESS" gives "PC1\SQLEXPRESS".
                return instances.Distinct(System.StringComparer.OrdinalIgnoreCase)
                    .Select((string i) => string.Equals(i, "MSSQLSERVER", System.StringComparison.OrdinalIgnoreCase) ? hostName : string.Join(@"\", hostName, i));
            });
        }
    }
}
