/*
 * Static helpers that query SQL Server and Windows failover clustering for the local machine.
 * Sysadmin checks run T-SQL over a connection, and cluster lookups read the root\MSCluster WMI
 * namespace. Local instances come from the registry's InstalledInstances value, and each one goes
 * through GetVirtualServerName to set its cluster flag and name. GetNodeNamesForCurrentServer uses
 * the same lookup to connect through the virtual server name. Several methods swallow failures and
 * return false, null or an empty result.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Security;
using System.Text.RegularExpressions;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared;
using Microsoft.Win32;
using static System.Environment;

namespace SelsaRen.Comply
{
    public static class Utils
    {
        /// <summary>
        /// Checks whether a connection to the given SQL server instance can be opened and its
        /// login is a member of the sysadmin fixed server role.
        /// </summary>
        public static bool CheckConnectionAndSqlUserIsSysAdmin(InstanceName instanceName)
        {
            try
            {
                using (var connection = new SqlConnection(instanceName.AsConnectionString()))
                {
                    connection.Open();
                    const string checkRoleSql = "SELECT IS_SRVROLEMEMBER('sysadmin') AS Result";
                    var command = new SqlCommand(checkRoleSql) { Connection = connection };
                    var result = command.ExecuteScalar();

                    // IS_SRVROLEMEMBER yields 1, 0 or NULL; NULL comes back as DBNull, whose text
                    // is empty, so only 1 counts, and any connection or query failure is caught
                    // and reported as false.
                    return result.ToString().Equals("1");
                }
            }
            catch
            {
                /* Trap errors quitely */
            }
            return false;
        }

        public static bool CheckSqlUserIsSysAdmin(IDatabaseInfo session, string loginName)
        {
            Database connect = new Database(session);
            try
            {
                connect.Connect();
                //Check whether the given login is sysadmin
                const string checkRoleSql = "SELECT ISNULL((SELECT sysadmin FROM master..syslogins WHERE name = @LoginName), 0)";
                SqlCommand command = new SqlCommand(checkRoleSql, connect.Connection);
                SqlParameter loginNameParam = new SqlParameter("@LoginName", System.Data.SqlDbType.NVarChar, 1000);
                loginNameParam.Value = loginName;
                command.Parameters.Add(loginNameParam);

                var result = (int)connect.ExecuteScalar(command);
                return result == 1;
            }
            finally
            {
                connect.CloseConnection();
            }
        }

        public static List<InstanceId> GetInstalledComplyInstances(bool includeCa, bool includeDa)
        {
            SystemConfig systemConfig = SystemConfig.Read();
            var result = new List<InstanceId>();
            if(systemConfig == null)
            {
                return result;
            }

            foreach (var i in systemConfig.Instances)
            {
                // includeDa selects instances whose IsCentral is false and includeCa those where
                // it is true; both false gives an empty list, as does a missing SystemConfig.
                if ((includeDa && !i.Instance.IsCentral) || (includeCa && i.Instance.IsCentral))
                {
                    result.Add(i.Instance);
                }
            }

            return result;
            }

        public static bool IsActiveClusterNode(InstanceName name)
        {
            // A null node name from a failed lookup never equals the machine name, so such a
            // server is not treated as the active node.
            return Environment.MachineName.Equals(GetActiveSqlServerNode(name), StringComparison.CurrentCultureIgnoreCase);
        }
        public static string GetActiveSqlServerNode(InstanceName name)
        {
            try
            {
                // A default instance maps to the cluster resource named "SQL Server" and a named
                // one to "SQL Server (NAME)"; the association's PartComponent is compared with
                // this path ignoring case.
                string propertyName = name.IsDefaultInstance ?
                    "MSCluster_Resource.Name=\"SQL Server\"" :
                    "MSCluster_Resource.Name=\"SQL Server (" + name.SqlInstanceName + ")\"";

                var searcher = new ManagementObjectSearcher("root\\MSCluster", "SELECT * FROM MSCluster_NodeToActiveResource");
                var activeSqlResourcee = searcher.Get()
                                                 .Cast<ManagementObject>()
                                                 .Where(o => o["PartComponent"].ToString()
                                                                               .Equals(propertyName,
                                                                                       StringComparison.CurrentCultureIgnoreCase))
                                                 .FirstOrDefault();
                if (activeSqlResourcee != null)
                {
                    var groupComponentNode = activeSqlResourcee["GroupComponent"].ToString();
                    // GroupComponent is a WMI path such as MSCluster_Node.Name="NODE-1"; the
                    // capture group takes the node name, here NODE-1.
                    var match = Regex.Match(groupComponentNode, "MSCluster_Node.Name=\"([\\w-_]+)\"");
                    if (match.Groups.Count > 1)
                    {
                        return match.Groups[1].Value;
                    }
                }
            }
            catch (ManagementException)
            {

            }
            // Reached when no matching resource is found or a ManagementException is raised.
            return null;
        }

        public static List<string> GetNodeNamesForCurrentServer(InstanceName server)
        {
            try
            {
                var clusterInfo = GetVirtualServerName(server);
                // Only a clustered instance is queried, through its virtual server name with
                // Windows authentication; any failure falls through to an empty list.
                if (clusterInfo.Item1)
                {
                    var sqlBuilder = new SqlConnectionStringBuilder
                    {
                        DataSource = clusterInfo.Item2,
                        InitialCatalog = "master",
                        IntegratedSecurity = true
                    };

                    using (var connection = new SqlConnection(sqlBuilder.ToString()))
                    {
                        return SqlHelper.GetData(connection, "SELECT NodeName FROM sys.dm_os_cluster_nodes", 
                            r => r.GetString(0), 10).ToList();
                    }
                }
            }
            catch { }
            return new List<string>();
        }
        public static Tuple<bool, string> GetVirtualServerName(InstanceName name)
        {
            try
            {
                var searcher = new ManagementObjectSearcher("root\\MSCluster", "SELECT * FROM MSCluster_Resource");
                // Resources are matched on their Name property, with the same default or
                // named-instance naming as GetActiveSqlServerNode, ignoring case.
                var clusterResourcee = searcher.Get()
                                                 .Cast<ManagementObject>()
                                                 .Where(o => o["Name"].ToString()
                                                                      .Equals(name.IsDefaultInstance ?
                                                                              "sql server" :
                                                                              "sql server (" + name.SqlInstanceName + ")",
                                                                              StringComparison.CurrentCultureIgnoreCase));

                if (clusterResourcee != null)
                {
                    foreach (var clusterResource in clusterResourcee)
                    {
                        // Each resource is read inside its own try, so one without a readable
                        // VirtualServerName is skipped; the first non-empty value is returned with
                        // true.
                        try
                        {
                            dynamic privateProperties = clusterResource["PrivateProperties"];
                            var propertyDataCollection = privateProperties.Properties as PropertyDataCollection;
                            var value = propertyDataCollection["VirtualServerName"].Value.ToString();
                            
                            if (!string.IsNullOrEmpty(value))
                            {
                                return Tuple.Create(true, value);                             
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            // (false, empty string) means no clustered resource for this instance was found or
            // readable.
            return Tuple.Create(false, string.Empty);
        }

        public static IEnumerable<InstanceName> ReadLocalServersFromRegistry()
        {
            var value = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances", null);
            // InstalledInstances is a multi-string value; a missing value or any other type is
            // logged and yields an empty list.
            if (value == null || !(value is string[]))
            {
                Logger.Info("No SQL Server instances have been detected in registry.");
                return new List<InstanceName>();
            }

            var instanceNames = value as string[];
            // Each name is paired with the local machine name through the statically imported
            // Environment.MachineName.
            var result = (from string instanceName in instanceNames select new InstanceName(MachineName, instanceName)).ToList();

            foreach(var r in result)
            {
                var clusterInfo = GetVirtualServerName(r);
                r.IsCluster = clusterInfo.Item1;
                // A default instance is addressed by the virtual name alone, while a named one
                // appends its instance name: virtual server SQLVS with instance INST1 becomes
                // SQLVS\INST1.
                r.ClusterName = r.IsDefaultInstance ? clusterInfo.Item2 : clusterInfo.Item2 + @"\" + r.SqlInstanceName;
            }
            
            return result;
        }
    }
}
