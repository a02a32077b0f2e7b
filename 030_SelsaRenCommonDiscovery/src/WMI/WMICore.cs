/*
 * Lists running SQL Server, Analysis Services, Reporting Services and Integration Services
 * services on the local or a named machine by querying the Win32_Service class through WMI.
 * GetWmiList connects a management scope, walks the returned services, matches each started one's
 * Name and DisplayName against fixed patterns and turns each match into a ServiceInstance tagged
 * with the WMI discovery method. GetServerPath derives the binary folder of a SQL Server service
 * from its PathName. Cancellation and caught errors end the scan early and return whatever was
 * collected so far.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Discovery.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Discovery.WMI
{
    internal class WMICore
    {
        /// <summary>
        /// A remote machine is queried only when both user and password are non-empty; otherwise an
        /// empty list is returned and no connection is attempted. An empty machineName uses the
        /// local root\cimv2 namespace with default credentials.
        /// </summary>
        public static List<ServiceInstance> GetWmiList(CancellationToken cancel, string machineName, string user = null, string password = null, string domain = null)
        {
            ManagementScope scope;
            var list = new List<ServiceInstance>();
            ConnectionOptions options;

            try
            {
                if (!string.IsNullOrEmpty(machineName))
                {
                    options = new ConnectionOptions();

                    if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password))
                    {
                        options.Username = user;
                        options.Password = password;
                        // The domain, when given, is passed as an NTLM authority so the account is
                        // resolved in that domain.
                        if (!string.IsNullOrEmpty(domain))
                            options.Authority = "ntlmdomain:" + domain;
                        options.Impersonation = ImpersonationLevel.Impersonate;
                        options.EnablePrivileges = true;
                        options.Authentication = AuthenticationLevel.Packet;
                    }
                    else
                        return list;

                    var managementPath = new ManagementPath();
                    managementPath.NamespacePath = @"\root\cimv2";
                    managementPath.Server = machineName;

                    scope = new ManagementScope(managementPath, options);
                }
                else
                    scope = new ManagementScope(@"\\.\root\cimv2");
                
                // Connecting before the query makes connection and credential failures surface
                // here, where the general catch below logs a warning and the still-empty list is
                // returned.
                scope.Connect();

                cancel.ThrowIfCancellationRequested();

                var query = new ObjectQuery("SELECT * FROM win32_service");
                
                using (var searcher = new ManagementObjectSearcher(scope, query))
                {
                    cancel.ThrowIfCancellationRequested();

                    searcher.Options.EnumerateDeep = false;
                    using (var collection = searcher.Get())
                    {
                        cancel.ThrowIfCancellationRequested();
                        foreach (ManagementObject service in collection)
                        {
                            cancel.ThrowIfCancellationRequested();

                            var properties = service.Properties;
                            // Properties are indexed by name so that absent ones can be detected;
                            // a service lacking Name, DisplayName or Started is skipped instead of
                            // failing the scan.
                            var propertiesByName = new Dictionary<string, PropertyData>();
                            foreach (PropertyData p in properties)
                            {
                                propertiesByName.Add(p.Name, p);
                            }

                            if (!propertiesByName.ContainsKey("Name") || !propertiesByName.ContainsKey("DisplayName") || !propertiesByName.ContainsKey("Started"))
                                continue;

                            Logger.Info("{0} => {1} =>{2}     {3} ", propertiesByName["Name"].Value as string, propertiesByName["DisplayName"].Value as string, (bool) propertiesByName["Started"].Value, machineName);

                            // Stopped services are logged above but produce no instance.
                            if (!(bool) propertiesByName["Started"].Value)
                                continue;

                            var name = propertiesByName["Name"].Value as string;
                            var pathName = propertiesByName["PathName"].Value as string;
                            var displayName = propertiesByName["DisplayName"].Value as string;

                            // Named SQL Server instances have service names like MSSQL$INST1; the
                            // default instance's service name MSSQLSERVER has no '$', so its Name
                            // stays the empty string set by the ServiceInstance constructor.
                            if (name.StartsWith("MSSQL$") && displayName.Contains("SQL Server") || name.Contains("sqlservr.exe") || name.Contains("MSSQLSERVER"))
                            {
                                var item = new ServiceInstance();
                                item.Type = InstanceType.SqlServer;
                                item.ComputerName = propertiesByName.ContainsKey("SystemName") ? propertiesByName["SystemName"].Value as string : null;

                                // For MSSQL$INST1, Split('$') gives MSSQL and INST1, so Name
                                // becomes INST1.
                                if (name.Split('$').Length > 1)
                                    item.Name = name.Split('$')[1];

                                if (!string.IsNullOrEmpty(pathName))
                                    item.Path = GetServerPath(pathName, item.Name);

                                item.ServiceName = name;

                                list.Add(item);
                            }

                            if (name.StartsWith("MSOLAP$") && displayName.Contains("Analysis"))
                            {
                                var item = new ServiceInstance();
                                item.Type = InstanceType.SSAS;
                                item.ComputerName = propertiesByName.ContainsKey("SystemName") ? propertiesByName["SystemName"].Value as string : null;
                                item.Name = name.Split('$')[1];
                                
                                list.Add(item);
                            }

                            if (name.StartsWith("ReportServer$") && displayName.Contains("Reporting"))
                            {
                                var item = new ServiceInstance();
                                item.Type = InstanceType.SSRS;
                                item.ComputerName = propertiesByName.ContainsKey("SystemName") ? propertiesByName["SystemName"].Value as string : null;
                                item.Name = name.Split('$')[1];
                                
                                list.Add(item);
                            }

                            // Integration Services entries carry only the computer name, with no
                            // instance name.
                            if (name.StartsWith("MsDtsServer") && displayName.Contains("Integration"))
                            {
                                var item = new ServiceInstance();
                                item.Type = InstanceType.SSIS;
                                item.ComputerName = propertiesByName.ContainsKey("SystemName") ? propertiesByName["SystemName"].Value as string : null;

                                list.Add(item);
                            }
                        }
                    }
                }

                // MethodFlag is assigned rather than combined, so each returned item carries
                // exactly the WMI flag.
                foreach (var item in list)
                {
                    item.MethodFlag = DiscoveryMethod.WMI;
                }

                // For a local scan the SystemName value read from WMI is replaced with the current
                // machine's name.
                if (string.IsNullOrEmpty(machineName)) //no domain
                    foreach (var item in list)
                    {
                        item.ComputerName = Environment.MachineName;
                    }
            }
            catch (OperationCanceledException)
            {
                // A cancelled scan returns the items gathered so far without the WMI flag or local
                // computer name that the steps after the loop would have set.
                return list;
            }
            catch (Exception ex)
            {
                Logger.Warning(Resources.WARN_WMISCAN_ERR, ex);
            }

            return list;
        }

        /// <summary>
        /// Drops the first character, such as the opening quote of a quoted PathName, then keeps
        /// everything before the last backslash. Example: "C:\X\Binn\sqlservr.exe" -sA loses its
        /// leading quote, and the last backslash precedes sqlservr.exe, so the result is C:\X\Binn.
        /// </summary>
        private static string GetServerPath(string path, string instance)
        {
            path = path.Substring(1);
            var index = path.LastIndexOf('\\');

            path = path.Substring(0, index);

            return path;

        }
    }
}
