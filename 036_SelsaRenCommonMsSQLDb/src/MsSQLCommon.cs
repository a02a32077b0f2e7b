/*
 * Builds SQL Server names from machine and instance names, and lists the instances installed on
 * this machine by reading the registry in both its 32-bit and 64-bit views.
 */
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.MsSQL.Db
{
    public class MsSQLCommon
    {
        public static string BuildSQLServerName(string serverName, string instanceName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(instanceName))
            {
                return serverName;
            }

            // The default instance gets no suffix: ("HOST", " mssqlserver ") gives "HOST", while
            // ("HOST", "SQLEXPRESS") gives "HOST\SQLEXPRESS". The match trims and ignores case,
            // but a named instance is appended untrimmed.
            var defaultInstances = new[] { "MSSQLSERVER" };

            return defaultInstances.Any(di => string.Compare(instanceName.Trim(), di, StringComparison.OrdinalIgnoreCase) == 0)
                ? serverName
                : serverName + "\\" + instanceName;
        }

        public static List<string> GetLocalSQLServers()
        {
            var localServers = new List<string>();

            foreach (var windowsSystem in new[] { Microsoft.Win32.RegistryView.Registry32, Microsoft.Win32.RegistryView.Registry64 })
            {
                var regKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, windowsSystem)
                    .OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false);

                try
                {
                    // A missing registry key leaves regKey null and adds nothing; errors while
                    // reading value names are logged and that view is skipped.
                    localServers.AddRange(regKey?.GetValueNames()
                        .Select(instance => BuildSQLServerName(Environment.MachineName, instance))
                        ?? new List<string>());
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            return localServers;
        }
    } // public class MsSQLCommon
}
