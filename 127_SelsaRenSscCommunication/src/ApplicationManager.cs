/*
 * A single shared manager keeps a table of ApplicationConfiguration entries keyed by service id.
 * It saves that table to a file under SscServer.BaseFolder as a list of separately encrypted byte
 * arrays, and it starts, watches, stops and uninstalls the matching executables as operating
 * system processes. Each started or found process goes into m_services with an Exited handler that
 * restarts it unless the service is started on demand. StartManager loads the file and then
 * attaches to or starts each service, with one delayed retry pass. Adding, updating or removing a
 * configuration also rewrites a netsh firewall rule and the file, and static WMI helpers plus a
 * SQL query describe failover cluster instances, availability-group listeners and their nodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management; //needs System.Management.dll
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Services;
using Microsoft.Win32;

namespace SelsaRen.Ssc.Communication
{
    /// <summary>
    /// Callers reach the one object through Instance. StartManager and StopManager bracket the
    /// monitoring state, while the configuration, firewall and cluster methods can be called
    /// without StartManager having run.
    /// </summary>
    public class ApplicationManager
    {
        /// <summary>
        /// Instance name that GetAlwaysOnData looks for in the registry list. GetClusterDataV1
        /// assumes it when a name has no backslash part, and a name that carries it gets no
        /// instance suffix.
        /// </summary>
        public const string DEFAULT_SQL_SERVER_NAME = "MSSQLSERVER";

        /// <summary>
        /// Compared with MSCluster_Resource.Type. In the name branch of WMIGetFCIOrAGResource it
        /// also selects matching by the resource Name instead of by VirtualServerName.
        /// </summary>
        public const string WMI_RESOURCE__TYPE_AG = "SQL Server Availability Group";

        /// <summary>
        /// Resource type for failover cluster instances. In the name branch these resources are
        /// matched by their VirtualServerName private property.
        /// </summary>
        public const string WMI_RESOURCE_TYPE_FCI = "SQL Server";

        private const string ALWAYS_ON_LISTENER_NODES = @"SELECT DISTINCT RCS.replica_server_name, dns_name, name, join_state
								FROM sys.availability_groups_cluster AS AGC
								INNER JOIN sys.dm_hadr_availability_replica_cluster_states AS RCS
								ON RCS.group_id = AGC.group_id
								INNER JOIN sys.dm_hadr_availability_replica_states AS ARS
								ON  ARS.replica_id = RCS.replica_id
								INNER JOIN sys.availability_group_listeners AS AGL
								ON AGL.group_id = ARS.group_id
								INNER JOIN sys.availability_group_listener_ip_addresses AS AGIP
								ON AGL.listener_id = AGIP.listener_id
								WHERE AGIP.ip_address = @listener OR AGL.dns_name LIKE @listener
								ORDER BY RCS.replica_server_name";

        /// <summary>
        /// The name says XML, but SaveEncryptedConfiguration writes BinaryFormatter output to this
        /// file.
        /// </summary>
        private const string CONFIGURATION_FILENAME = @"services_configuration.xml";

        /// <summary>
        /// Windows service name of the gMSA host. Whether it exists chooses --start or --install in
        /// GetServiceProcess, and ValidateGmsa compares its logon account with the configured
        /// account.
        /// </summary>
        private const string HOST_GMSA_SERVICE_NAME = "SelsaRenSscHostGmsa";

        /// <summary>
        /// 10000 ms. It is the wait after killing a service process, and also the limit for netsh
        /// to finish before it is killed.
        /// </summary>
        private const int PROCESS_KILL_WAIT = 10000;

        /// <summary>
        /// With a maximum of 1, the counter starts at 0 and 0 &lt; 1 schedules one retry pass.
        /// After that the counter is 1, and 1 &lt; 1 blocks any further pass.
        /// </summary>
        private const int RETRY_START_SERVICES_COUNT_MAX = 1;

        /// <summary>
        /// 5 × 60000 = 300000 ms, so the retry pass runs five minutes after the first pass.
        /// </summary>
        private const int RETRY_START_SERVICES_WAIT = 5 * 60_000;

        /// <summary>
        /// Milliseconds the --uninstall run may take before
        /// StopServiceAndRemoveServiceConfiguration kills it.
        /// </summary>
        private const int UNINSTALL_WAIT = 15000;

        /// <summary>
        /// Created lazily by Instance and never replaced afterwards.
        /// </summary>
        private static ApplicationManager s_instance;

        /// <summary>
        /// One static lock guards m_configurations, m_services and the configuration file. C# lock
        /// is re-entrant, so the nested takes in Exited → StartService → AttachToProcess do not
        /// block the same thread.
        /// </summary>
        private static object s_lock = new object();

        /// <summary>
        /// The key is ServiceId, which GetFullServicePath treats as the executable's path relative
        /// to BaseFolder. Stored entries keep their passwords; GetServiceConfiguration hands out
        /// copies whose Password is cleared before CheckGmsa runs.
        /// </summary>
        private Dictionary<string, ApplicationConfiguration> m_configurations;

        /// <summary>
        /// Exit code of the process launched by TestConfiguration. It is reset to 0 before each
        /// test and written by TestProcess_Exited.
        /// </summary>
        private int m_exitCode;

        /// <summary>
        /// Holds the latest exception caught by most methods and is returned by GetLastError. It is
        /// overwritten by each failure and never cleared, so it may describe an earlier call.
        /// </summary>
        private Exception m_lastException;

        /// <summary>
        /// Set during a RegisterOrStartServices pass when a start fails and a retry is still
        /// allowed. It is read and reset at the end of that pass.
        /// </summary>
        private bool m_retryStartServices;

        private int m_retryStartServicesCounter;

        /// <summary>
        /// StartManager sets it after loading and starting services. StopManager returns early
        /// while it is false, so a second StopManager call does nothing.
        /// </summary>
        private bool m_running;

        /// <summary>
        /// Processes currently monitored, keyed by service id. AttachToProcess adds entries with
        /// Dictionary.Add, and DetachFromProcess removes them.
        /// </summary>
        private Dictionary<string, Process> m_services;

        /// <summary>
        /// Recreated by each TestConfiguration call and set by TestProcess_Exited. Because it is
        /// one field, only the latest test's event is reachable.
        /// </summary>
        private ManualResetEvent m_signal;

        /// <summary>
        /// Private, so the only instance comes from Instance.
        /// </summary>
        private ApplicationManager()
        {
            m_services = new Dictionary<string, Process>();
            m_configurations = new Dictionary<string, ApplicationConfiguration>();
        }

        public static ApplicationManager Instance
        {
            get
            {
               // The ?? assignment builds the object on the first read and returns the stored one
               // after that.
               return s_instance ?? (s_instance = new ApplicationManager());
            }
        }

        private string ConfigurationPath
        {
            get
            {
                // Example: BaseFolder C:\Ssc gives C:\Ssc\services_configuration.xml. GetFullPath
                // resolves any relative BaseFolder against the current directory.
                return Path.GetFullPath(SscServer.BaseFolder + @"\" + CONFIGURATION_FILENAME);
            }
        }

        /// <summary>
        /// Search on WMI for FCI resource (MSCluster_Resource) by valid IP address, DNS or VIRTUAL-SERVER-NAME
        /// </summary>
        /// <param name="ipAddressOrName">IP address or VIRTUAL-SERVER-NAME</param>
        /// <param name="resourceType">Resources type: "SQL Server Availability Group" or "SQL Server"</param>
        /// <returns></returns>
        public static ManagementObject WMIGetFCIOrAGResource(string ipAddressOrName, string resourceType)
        {
            // Every failure, whether a WMI error, an absent property or First on an empty
            // sequence, falls to the catch at the end. Callers therefore get either a matching
            // resource or null.
            try
            {
                if (string.IsNullOrEmpty(ipAddressOrName))
                {
                    return null;
                }

                ipAddressOrName = HostInfo.RemovePort(ipAddressOrName);

                // A backslash means host\instance. Such names return null here, so only bare host
                // names or addresses reach the WMI lookups.
                if (ipAddressOrName.Split('\\').Count() > 1)
                {
                    return null;
                }

                // IP branch: it finds the IP Address resource whose private Address equals the
                // input, then follows two dependency hops through WMIGetResourceNameByDependant.
                // The second resource name reached is then looked up by name and checked against
                // resourceType.
                if (IPAddress.TryParse(ipAddressOrName, out _))
                {
                    //search IP address resource type (MSCluster_Resource)
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\MSCluster", "SELECT * FROM MSCluster_Resource");
                
                    // The && short-circuits, so Address is read only on resources of type IP
                    // Address. The sequence is lazy and is evaluated by Count and First below.
                    IEnumerable<ManagementObject> ipAddressResources1 = searcher.Get().Cast<ManagementObject>().Where(o => o["Type"].ToString().Equals("IP Address", StringComparison.CurrentCultureIgnoreCase) && (o["PrivateProperties"] as ManagementBaseObject)["Address"].ToString().Equals(ipAddressOrName, StringComparison.CurrentCultureIgnoreCase));
                    if ((ipAddressResources1 == null) || (ipAddressResources1.Count() == 0))
                    {
                        return null;
                    }

                    // First hop: the antecedent of the IP resource. Each hop needs exactly one
                    // dependency row, otherwise the chain stops with null.
                    string dependencyResourceName = WMIGetResourceNameByDependant(ipAddressResources1.First()["Name"].ToString());
                    if (string.IsNullOrEmpty(dependencyResourceName))
                    {
                        return null;
                    }

                    // Second hop, starting from the first hop's result. Example: IP resource →
                    // name X → name Y, and Y is the name looked up below.
                    string resourceName = WMIGetResourceNameByDependant(dependencyResourceName);
                    if (string.IsNullOrEmpty(resourceName))
                    {
                        return null;
                    }

                    //search name resource type (MSCluster_Resource)
                    IEnumerable<ManagementObject> nameResource = searcher.Get().Cast<ManagementObject>().Where(o => o["Name"].ToString().Equals(resourceName, StringComparison.CurrentCultureIgnoreCase));

                    //wrong VIRTUAL-SERVER-NAME or IP address
                    if ((nameResource == null) || (nameResource.Count() != 1))
                    {
                        return null;
                    }
                    
                    // If the single resource has another type, Where leaves nothing, First throws
                    // and the catch returns null.
                    return nameResource.Where(o => o["Type"].ToString().Equals(resourceType, StringComparison.CurrentCultureIgnoreCase)).First();
                }
                else
                {
                    // Name branch: here the type comparison is ordinal and case-sensitive, unlike
                    // the case-insensitive comparison in the IP branch.
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\MSCluster", "SELECT * FROM MSCluster_Resource");
                    IEnumerable<ManagementObject> fciResources = searcher.Get().Cast<ManagementObject>().Where(o => o["Type"].ToString().Equals(resourceType));
                    
                    //name resource type
                    if (resourceType.Equals(WMI_RESOURCE__TYPE_AG))
                    {
                        return fciResources.Where(o => o["Name"].ToString().Equals(ipAddressOrName, StringComparison.CurrentCultureIgnoreCase)).First();
                    }
                    else //fci or ag (virtual server name resource)
                    {
                        return fciResources.Where(o => ((ManagementBaseObject)o["PrivateProperties"])["VirtualServerName"].ToString().Equals(ipAddressOrName, StringComparison.CurrentCultureIgnoreCase)).First();
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reccursive search on WMI table by dependent
        /// </summary>
        /// <param name="dependentResName"></param>
        /// <returns></returns>
        public static string WMIGetResourceNameByDependant(string dependentResName)
        {
            // Keeps the dependency rows whose Dependent reference equals
            // MSCluster_Resource.Name="<name>", ignoring case. This method has no try, so WMI
            // errors go to the caller; WMIGetFCIOrAGResource turns them into null.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\MSCluster", "SELECT * FROM MSCluster_ResourceToDependentResource");
            IEnumerable<ManagementObject> resources = searcher.Get().Cast<ManagementObject>().Where(o => o["Dependent"].ToString().Equals("MSCluster_Resource.Name=\"" + dependentResName + "\"", StringComparison.CurrentCultureIgnoreCase));
            
            if ((resources != null) && (resources.Count() == 1))
            {
                // Only a single match counts. Its Antecedent such as MSCluster_Resource.Name="Res
                // A" loses the quotes and the prefix, giving Res A. Zero or several matches return
                // null.
                return resources.First()["Antecedent"].ToString().Replace("\"", "").Replace("MSCluster_Resource.Name=", "");
            }

            return null;
        }

        /// <summary>
        /// Merges one configuration into the table, refreshes its firewall rule and rewrites the
        /// whole file. CheckGmsa runs on the incoming object before the lock, and ValidateGmsa
        /// calls it again inside the lock.
        /// </summary>
        public void AddOrUpdateConfiguration(ApplicationConfiguration configuration)
        {
            string key = configuration.ServiceId;
            configuration.CheckGmsa(configuration.Password);

            // The lock covers only the if/else. The firewall and log calls run outside it, and
            // SaveEncryptedConfiguration takes the lock again on its own.
            lock (s_lock)
            if (m_configurations.ContainsKey(key))
            {
                //update configuration limitations and rights
                string password = configuration.Password;
                string domain = configuration.Domain;
                string username = configuration.Username;

                //if configuration password is NULL, this is probability restart service from host and used encrypted password from file,
                //the password is NULL only when running SelsaRenSscServer.exe, Account manager can't set to blank
                if (password == null)
                {
                    password = m_configurations[key].Password;
                }

                //gmsa
                if (!ValidateGmsa(configuration))
                {
                    domain = m_configurations[key].Domain;
                    username = m_configurations[key].Username;
                }
                
                //stop service is implemented directly on ssc.host
                m_configurations[key] = configuration;
                m_configurations[key].Domain = domain;
                m_configurations[key].Username = username;
                m_configurations[key].Password = password;
            
                //start service is implemented directly on ssc.host
            }
            else
            {
                // A new id is stored as given, including a null password if one was passed.
                m_configurations.Add(key, configuration);
            }
            // The rule is deleted and added again on every call, so repeated updates do not pile
            // up rules under one name.
            AddWindowsFirewallException(key);
            
            Logger.Info("Configuration updated for {0} service.", key);
            SaveEncryptedConfiguration();
        }
        
        /// <summary>
        /// Reloads the table from the file first, so the save that follows writes the file's
        /// entries plus this change. If the file does not exist, the in-memory table is used
        /// unchanged.
        /// </summary>
        public void AddOrUpdateConfigurationExternally(ApplicationConfiguration configuration)
        {
            OpenEncryptedConfiguration();
            AddOrUpdateConfiguration(configuration);
        }

        /// <summary>
        /// Register windows firewall for inbound connections
        /// </summary>
        /// <param name="serviceId">Serice id</param>
        public void AddWindowsFirewallException(string serviceId)
        {
            // Removing first keeps at most one rule per service id, since netsh deletes every rule
            // with the given name.
            RemoveWindowsFirewallException(serviceId);

            // Quotes are stripped so the rule name and program path cannot end the quoted netsh
            // values early. The program path is the same executable that StartService launches,
            // and inbound traffic is allowed on all profiles.
            string arguments = $"advfirewall firewall add rule name=\"{serviceId?.Replace("\"", string.Empty)}\" dir=in action=allow program=\"{GetFullServicePath(serviceId).Replace("\"", string.Empty)}\" enable=yes profile=any";
            RunNetsh(arguments);
        }

        /// <summary>
        /// Check if current SQL Server has support for M-V-O
        /// </summary>
        /// <param name="sqlServerName"></param>
        /// <returns></returns>
        public MvoInfo CheckSQLServerSupport(string sqlServerName) 
        {
            // Maps the connection attempt into MvoInfo. Success gives Allowed with the version.
            // UnsupportedSqlServerException gives not allowed, IsMvoException set and the version
            // if the connection object exists. Any other exception gives not allowed with only the
            // message.
            Logger.Info("Checking SQL Server support");

            MvoInfo mvoInfo = new MvoInfo();

            MsSQLConnection connection = null;

            try
            {
                MsSQLConnectionInfo connectionInfo = new MsSQLConnectionInfo(sqlServerName, "master", true, "", "");
                connection = new MsSQLConnection(connectionInfo);
                connection.Connect();

                mvoInfo.Allowed = true;
                mvoInfo.ServerVersionName = connection.ServerVersionName;
            }
            catch (UnsupportedSqlServerException ex)
            {
                Logger.Warning(ex.Message);
                mvoInfo.Allowed = false;
                // connection is still null if the MsSQLConnection constructor threw, and the ?.
                // then leaves the version null.
                mvoInfo.ServerVersionName = connection?.ServerVersionName;

                //custom SQL Server not supported exceptions
                mvoInfo.IsMvoException = true;
                mvoInfo.ExceptionMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                mvoInfo.Allowed = false;

                //generic exceptions
                mvoInfo.IsMvoException = false;
                mvoInfo.ExceptionMessage = ex.Message;
            }

            return mvoInfo;
        }

        /// <summary>
        /// Direct connection from host app on AG listener.
        /// Call only in case when service is not on virtual environment (FCI or AG) and when no returned data for WMI
        /// </summary>
        /// <param name="listenerIpAddressOrDnsName"></param>
        /// <returns></returns>
        public AlwaysOnData GetAlwaysOnData(string listenerIpAddressOrDnsName)
        {
            // Each precondition failure is raised as an exception so that all of them reach the
            // single catch, which logs at Debug and returns null. Null is also returned when the
            // query finds no rows.
            AlwaysOnData alwaysOnData = null;

            try
            {
                if (listenerIpAddressOrDnsName == null)
                {
                    throw new Exception("Listener value is null");
                }

                if (listenerIpAddressOrDnsName.Split('\\').Count() > 1)
                {
                    throw new Exception("Named instance detected");
                }

                RegistryKey findDefaultInstanceKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MICROSOFT\Microsoft SQL Server");

                if (findDefaultInstanceKey == null)
                {
                    throw new Exception("\"Microsoft SQL Server\" key is null");
                }

                object instalted = findDefaultInstanceKey.GetValue("InstalledInstances");

                if (instalted == null)
                {
                    throw new Exception("\"InstalledInstances\" value is null");
                }

                // InstalledInstances is read as string[]. A value of any other registry kind
                // becomes null and is reported as no default instance.
                string[] instances = instalted as string[];

                // The listener is queried only when this machine has a local default instance
                // registered.
                if (instances == null || ((instances != null) && (instances.ToList().Contains(DEFAULT_SQL_SERVER_NAME) == false)))
                {
                    throw new Exception("Default instance not exist");
                }

                SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
                // DataSource keeps any ",port", so the connection uses that port. The query
                // parameter uses only the text before the first comma, so "listener1,1450"
                // connects on port 1450 and matches "listener1".
                connectionString.DataSource = listenerIpAddressOrDnsName;
                connectionString.InitialCatalog = "master";
                connectionString.IntegratedSecurity = true;
                connectionString.ApplicationName = "SelsaRen Ssc";

                string listener = listenerIpAddressOrDnsName.Split(',').First();

                
                using (SqlConnection connection = new SqlConnection(connectionString.ToString()))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand(ALWAYS_ON_LISTENER_NODES, connection))
                    {
                        cmd.Parameters.AddWithValue("@listener", listener);
                        SqlDataReader sqlReader = cmd.ExecuteReader();

                        // The object is created only when rows exist, and the loop body runs only
                        // for rows, so it is never null inside the loop.
                        if (sqlReader.HasRows)
                        {
                            alwaysOnData = new AlwaysOnData();
                        }

                        // Holds the group name of the last row read. If several groups match, only
                        // that one appears in the log line.
                        string name = string.Empty;
                        while (sqlReader.Read())
                        {
                            name = sqlReader["name"].ToString();

                            if (alwaysOnData.AgListener == null)
                            {
                                // The listener is taken from the first row's dns_name, even when
                                // the input was an IP address.
                                alwaysOnData.AgListener = new HostInfo(sqlReader["dns_name"].ToString());
                            }

                            if (alwaysOnData.Replicas == null)
                            {
                                alwaysOnData.Replicas = new List<HostInfo>();
                            }
                            // Every row adds a replica. Rows come in replica_server_name order,
                            // and names keep any \instance part.
                            alwaysOnData.Replicas.Add(new HostInfo(sqlReader["replica_server_name"].ToString()));
                        }
                        sqlReader.Close();

                        if (alwaysOnData != null)
                        {
                            Logger.Info(@"Availability group: " + name + " (on " + listenerIpAddressOrDnsName + "):");
                            foreach (HostInfo host in alwaysOnData.Replicas)
                            {
                                Logger.Info("\t" + host.HostName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("AlwaysOn data not found: " + ex.Message);
            }

            return alwaysOnData;
        }

        /// <summary>
        /// V1 - 17.06.2022
        /// Get AG data for AG WITH (OR NOT) FCI replica
        /// </summary>
        /// <param name="listenerIpAddressOrDnsName">IP address listener or DNS listener or ip:port or name</param>
        /// <returns></returns>
        public AlwaysOnDataWithFCI GetAlwaysOnDataV1(string listenerIpAddressOrDnsName)
        {
            // Unlike GetAlwaysOnData, it first requires an availability-group cluster resource for
            // the listener. It keeps the listener text as given and splits rows by join_state into
            // failover-instance replicas and plain replicas. Any exception, including a failed WMI
            // lookup, returns null.
            try
            {
                //AG Listener must be FCI resource
                if (WMIGetFCIOrAGResource(listenerIpAddressOrDnsName, WMI_RESOURCE__TYPE_AG) == null)
                {
                    return null;
                }

                AlwaysOnDataWithFCI alwaysOnData = null;

                SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
                connectionString.DataSource = listenerIpAddressOrDnsName;
                connectionString.InitialCatalog = "master";
                connectionString.IntegratedSecurity = true;
                connectionString.ApplicationName = "SelsaRen Ssc";

                // The query parameter drops the port with HostInfo.RemovePort, while DataSource
                // keeps it for the connection.
                string listener = HostInfo.RemovePort(listenerIpAddressOrDnsName);

                using (SqlConnection connection = new SqlConnection(connectionString.ToString()))
                {
                    connection.Open();
                    SqlCommand cmd = new SqlCommand(ALWAYS_ON_LISTENER_NODES, connection);
                    cmd.Parameters.AddWithValue("@listener", listener);
                    SqlDataReader sqlReader = cmd.ExecuteReader();

                    if (sqlReader.HasRows)
                    {
                        alwaysOnData = new AlwaysOnDataWithFCI();
                    }

                    string name = string.Empty;
                    while (sqlReader.Read())
                    {
                        name = sqlReader["name"].ToString();

                        if (alwaysOnData.AgListener == null)
                        {
                            // Set from the caller's input, so any port stays in the listener host
                            // info.
                            alwaysOnData.AgListener = new HostInfo(listenerIpAddressOrDnsName);
                        }

                        // "VSNAME\INST" becomes "VSNAME". GetClusterDataV1 then assumes the
                        // default instance, so only a failover-instance replica whose WMI
                        // InstanceName is MSSQLSERVER passes its instance check.
                        string hostName = sqlReader["replica_server_name"].ToString().Split('\\')[0];

                        //FCI replicas
                        //if (join_state == 2 -> host_name = FCI resource
                        if (sqlReader["join_state"].ToString().Equals("2"))
                        {
                            if (alwaysOnData.FciReplicas == null)
                            {
                                alwaysOnData.FciReplicas = new List<SqlClusterData>();
                            }

                            string vsna = hostName;
                            List<SqlClusterData> fciReplica = GetClusterDataV1(vsna);

                            //FCI replica data V1
                            if ((fciReplica != null) && (fciReplica.Count == 1))
                            {
                                alwaysOnData.FciReplicas.AddRange(fciReplica);
                            }

                        }
                        else //not FCI replicas
                        {
                            if (alwaysOnData.Replicas == null)
                            {
                                alwaysOnData.Replicas = new List<HostInfo>();
                            }

                            //AG replicas
                            alwaysOnData.Replicas.Add(new HostInfo(hostName));
                        }
                    }
                    sqlReader.Close();

                    if (alwaysOnData != null)
                    {
                        Logger.Info(@"Availability group: " + name + " (on " + listenerIpAddressOrDnsName + "):");
                        if (alwaysOnData.Replicas != null)
                        {
                            foreach (HostInfo host in alwaysOnData.Replicas)
                            {
                                Logger.Info("\t" + host.HostName);
                            }
                        }

                        if (alwaysOnData.FciReplicas != null)
                        {
                            foreach (SqlClusterData fciReplicas in alwaysOnData.FciReplicas)
                            {
                                Logger.Info(string.Format("FCI replica: {0}", fciReplicas.ClusterName));
                                foreach (HostInfo host in fciReplicas.ClusterNodes)
                                {
                                    Logger.Info("\t" + host.HostName);
                                }
                            }
                        }
                    }
                }

                return alwaysOnData;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Handles every cluster resource whose Name, not Type, is "sql server" ignoring case. Each
        /// one with a non-empty VirtualServerName is paired with every MSCluster_Node. An empty
        /// list means no such resource, and null means a WMI or property error.
        /// </summary>
        public List<SqlClusterData> GetClusterData()
        {
            try
            {
                List<SqlClusterData> sqlClusterData = new List<SqlClusterData>();

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\MSCluster", "SELECT * FROM MSCluster_Resource");
                foreach (ManagementObject obj in searcher.Get().Cast<ManagementObject>().Where(o => o["Name"].ToString().Equals("sql server", StringComparison.CurrentCultureIgnoreCase)))
                {
                    object temp = obj["PrivateProperties"];
                    // PrivateProperties comes back as an embedded WMI object. Its Properties
                    // collection is reached through reflection to read VirtualServerName, and a
                    // null value throws into the catch.
                    string vsna = (temp.GetType().GetProperty("Properties").GetValue(temp, null) as PropertyDataCollection)["VirtualServerName"].Value.ToString();
                    if (!string.IsNullOrEmpty(vsna))
                    {
                        // The node query is repeated for each resource, and each entry gets the
                        // full node list rather than the resource's possible owners.
                        ManagementObjectSearcher clusterNodes = new ManagementObjectSearcher(@"root\MSCluster", "SELECT * FROM MSCluster_Node");
                        IEnumerable<ManagementObject> nodes = clusterNodes.Get().Cast<ManagementObject>();

                        List<string> sqlNodes = new List<string>();
                        foreach (ManagementObject node in nodes)
                        {
                            string name = node["Name"].ToString();
                            sqlNodes.Add(name);
                        }

                        sqlClusterData.Add(new SqlClusterData(vsna, sqlNodes));
                    }
                }
                return sqlClusterData;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// V1 - 17.06.2022
        /// Direct query from WMI database with cluster data for FCI, or AG FCI
        /// Virtual server name = FCI virtual server name, = AG FCI virtual server name, = IP address resource for FCI, = IP address resource for AG FCI
        /// </summary>
        /// <param name="virtualServerNameOrIpAddress">SQL instance on FCI or AG FCI in format IP address or VIRTUAL-SERVER-NAME</param>
        /// <returns></returns>
        public List<SqlClusterData> GetClusterDataV1(string virtualServerNameOrIpAddress)
        {
            // Example: "SQLVS\INST2" splits into host SQLVS and instance INST2. "SQLVS" keeps
            // MSSQLSERVER. Any exception from WMI or a property read returns null.
            try
            {
                //read the node name or node's IP address and name
                string[] hostNameWithInstanceName = virtualServerNameOrIpAddress.Split('\\');

                //host name or IP address
                string vsnaOrIpAddress = hostNameWithInstanceName.FirstOrDefault();

                //instance name - in case that FCI or AG FCI is not default instance
                string instanceName = DEFAULT_SQL_SERVER_NAME;
                // Only exactly two parts set the instance. "a\b\c" keeps the default instance
                // name.
                if (hostNameWithInstanceName.Count() == 2)
                {
                    instanceName = hostNameWithInstanceName[1];
                }

                // (1) Search comming information FCI resource type - (MSCluster_Resource) - for virtual server name or IP address resource type
                ManagementObject clusterResource = WMIGetFCIOrAGResource(vsnaOrIpAddress, WMI_RESOURCE_TYPE_FCI);
                if (clusterResource == null)
                {
                    return null;
                }

                //check if instance is default
                string dataInstanceName = ((ManagementBaseObject)clusterResource["PrivateProperties"])["InstanceName"].ToString();
                // An empty or null instance name from WMI ends the lookup. A property that is null
                // makes ToString throw, and the catch also returns null.
                if (string.IsNullOrEmpty(dataInstanceName))
                {
                    Logger.Error("WMI instance name is NULL!!!");
                    return null;
                }

                //print and break if instance name is different
                if (!dataInstanceName.Equals(HostInfo.RemovePort(instanceName), StringComparison.CurrentCultureIgnoreCase))
                {
                    Logger.Error("SQL Server instance name is not equal: WMI instance name: '" + dataInstanceName + "', SQL Server instance name: '" + instanceName + "'");
                    Logger.Info("Cluster resource Name: " + clusterResource["Name"].ToString());
                    return null;
                }

                // (2) Search "possible owners" (MSCluster_ResourceToPossibleOwner) - for comming information for cluster resorsec (by cluster resource name from RESULT OF PREVIOUS QUERY (1))
                ManagementObjectSearcher possibleOwner = new ManagementObjectSearcher(@"root\MSCluster", "SELECT * FROM MSCluster_ResourceToPossibleOwner");
                // Keeps the possible-owner rows whose GroupComponent references the resource found
                // in step (1) by its exact Name, ignoring case.
                IEnumerable<ManagementObject> possibleOwners = possibleOwner.Get().Cast<ManagementObject>().Where(o => o["GroupComponent"].ToString().Equals("MSCluster_Resource.Name=\"" + clusterResource["Name"].ToString() + "\"", StringComparison.CurrentCultureIgnoreCase));
                
                //(3) Get comming cluster Nodes
                List<string> nodes = null;
                // nodes stays null, not empty, when the resource has no possible owners.
                if ((possibleOwners != null) && (possibleOwners.Count() > 0))
                {
                    nodes = new List<string>();
                    foreach (ManagementObject node in possibleOwners)
                    {
                        // A PartComponent of MSCluster_Node.Name="NODE1" becomes NODE1.
                        nodes.Add(node["PartComponent"].ToString().Replace("\"", "").Replace("MSCluster_Node.Name=", ""));
                    }
                }

                string vsna = ((ManagementBaseObject)clusterResource["PrivateProperties"])["VirtualServerName"].ToString();

                //if named instance
                if (!string.IsNullOrEmpty(instanceName) && !instanceName.Equals(DEFAULT_SQL_SERVER_NAME, StringComparison.CurrentCultureIgnoreCase))
                {
                    vsna += "\\" + instanceName;
                }

                return new List<SqlClusterData>() { new SqlClusterData(vsna, nodes) };
            }
            catch 
            {
                return null;
            }
        }

        public Exception GetLastError()
        {
            return m_lastException;
        }

        /// <summary>
        /// Builds a copy through the constructor, so changes to the copy do not touch the stored
        /// entry. Unknown ids return null.
        /// </summary>
        public ApplicationConfiguration GetServiceConfiguration(string serviceId)
        {
            if (!m_configurations.ContainsKey(serviceId))
            {
                return null;
            }

            ApplicationConfiguration appConf = m_configurations[serviceId];

            ApplicationConfiguration appConfCloned = new ApplicationConfiguration(appConf.ApplicationType, appConf.ServiceFolder, appConf.ServiceExe, appConf.ServiceArgs, appConf.Username, appConf.Password, appConf.Domain, appConf.StartOnDemand);
            // Password is cleared before CheckGmsa runs with the stored password. Whatever
            // CheckGmsa derives therefore comes from the stored value and not from the copy.
            appConfCloned.Password = null;
            appConfCloned.CheckGmsa(appConf.Password);

            return appConfCloned;
        }

        public bool IsServiceInstalled(string serviceId)
        {
            // Reloads from the file first, so the answer reflects the file whenever it exists.
            OpenEncryptedConfiguration();
            return m_configurations.ContainsKey(serviceId);
        }

        public bool IsServiceMonitored(string serviceId)
        {
            // Monitored means attached in m_services. A service can be running without being
            // monitored, and the reverse briefly after exit.
            return m_services.ContainsKey(serviceId);
        }

        public bool IsServiceRunning(string serviceId)
        {
            try
            {
                // Running is decided by finding an operating system process with the service's
                // full executable path.
                return GetRunningProcess(GetFullServicePath(serviceId)) != null;
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Register or start on demand services and update services configuration
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public bool RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration)
        {
            //on SelsaRenSscServer start registered App config will be cleaned and re-read on host
            //for host kill process any way stop service!
            AddOrUpdateConfiguration(configuration);

            //on demand service running
            if (RegisterRunningService(configuration.ServiceId))
            {
                return true;
            }

            //start on demand service
            return StartServiceAndUpdateServiceConfiguration(configuration);
        }

        /// <summary>
        /// Check GMSA account is SQL sysadmin
        /// </summary>
        /// <param name="sqlServerName">SQL Server name</param>
        /// <param name="groupManagedServiceAccount">GMSA account</param>
        /// <returns></returns>
        public bool IsGmsaSQLServerSysAdmin(string sqlServerName, string groupManagedServiceAccount)
        {
            return CheckLoginIsSQLServerSysAdmin(sqlServerName, groupManagedServiceAccount);
        }

        /// <summary>
        /// Iterates a copy of the values, since each removal changes m_configurations. Each service
        /// is stopped, uninstalled with --uninstall, removed from the table and file, and has its
        /// folder deleted. A failure is logged and the loop moves on.
        /// </summary>
        public void RemoveAllServices()
        {
            foreach (ApplicationConfiguration config in m_configurations.Values.ToList())
            {
                try
                {
                    StopServiceAndRemoveServiceConfiguration(config.ServiceId, true);
                    Directory.Delete(Path.GetFullPath(SscServer.BaseFolder + @"\" + config.ServiceFolder), true);
                }
                catch (Exception exec)
                {
                    Logger.Exception(exec);
                }
            }
        }
        
        /// <summary>
        /// Remove all clients
        /// </summary>
        public int RemoveAllServicesWithBaseFolder(string baseFolder)
        {
            // Matches service ids by prefix. Matching services are stopped and removed without
            // running --uninstall and without deleting folders. The count returned is the number
            // of configurations left.
            foreach(string appConfigKey in m_configurations.Keys.ToList())
            {
                if (appConfigKey.StartsWith(baseFolder))
                {
                    StopServiceAndRemoveServiceConfiguration(appConfigKey, false);
                }
            }
            return m_configurations.Count;
        }

        /// <summary>
        /// Remove windows firewall inbound connections for Service ID
        /// </summary>
        /// <param name="serviceId">Service id</param>
        public void RemoveWindowsFirewallException(string serviceId)
        {
            // netsh's exit code is not checked, so this reports nothing when no rule has that
            // name.
            string arguments = $"advfirewall firewall delete rule name=\"{serviceId?.Replace("\"", string.Empty)}\"";
            RunNetsh(arguments);
        }

        public bool StartService(string serviceId)
        {
            try
            {
                // An already running service returns true here without being attached to
                // m_services.
                if (IsServiceRunning(serviceId))
                {
                    return true;
                }

                ApplicationConfiguration config = null;
                if (m_configurations.ContainsKey(serviceId))
                {
                    config = m_configurations[serviceId];
                }

                if (config == null)
                {
                    // Thrown so the catch records it in m_lastException and returns false.
                    throw new Exception("Could not find configuration for " + serviceId + " service. Starting service unsuccessful");
                }

                string onDemand = config.StartOnDemand ? "on demand " : "";
                Logger.Info($"Starting {onDemand}service: {config.ServiceId} [{config.ApplicationType}]");
                LogConfigurationData(config);

                // A null process means the launcher or gMSA host gave no process for the
                // executable path.
                Process process = GetServiceProcess(config);
                if (process == null)
                {
                    Logger.Fatal(config.ServiceId + " service failed to start");
                    return false;
                }

                Logger.Info(serviceId + " service started");
                // Attaching adds the Exited handler, so from here on an exit restarts the service
                // unless it starts on demand.
                AttachToProcess(serviceId, process);

                return true;
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
                return false;
            }
        }

        public bool StartServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration)
        {
            // Stopping first means the new account and arguments take effect on the next launch.
            // StopService returns true when nothing is running.
            StopService(configuration.ServiceId);
            AddOrUpdateConfiguration(configuration);
            return StartService(configuration.ServiceId);
        }

        public void StopManager()
        {
            if (!m_running)
            {
                return;
            }

            Logger.Info("Service manager stopping...");

            // Iterates a copy because DetachFromProcess removes entries. The processes are only
            // detached, not killed, so they keep running.
            foreach (KeyValuePair<string, Process> kv in new Dictionary<string, Process>(m_services))
            {
                Process prc = kv.Value;
                if (prc != null)
                {
                    DetachFromProcess(kv.Key, prc);
                }
            }

            // Both tables are emptied. A later StartManager reloads the file and attaches to the
            // processes still running.
            ClearManagerData();

            Logger.Info("Service manager stopped.");
            m_running = false;
        }

        /// <summary>
        /// Stop monitoring service
        /// </summary>
        /// <param name="key">Service Id</param>
        /// <returns></returns>
        public bool StopMonitoringService(string key)
        {
            try
            {
                // An id that is not monitored counts as success.
                if (!m_services.ContainsKey(key))
                {
                    Logger.Info("Service " + key + " is not present in monitoring list");
                    return true;
                }

                DetachFromProcess(key, m_services[key]);
                return true;
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
                return false;
            }
        }

        public bool StopService(string key)
        {
            try
            {
                // The process is found by path, so a copy of the executable started outside this
                // manager is stopped as well.
                Process matchingProcess = GetRunningProcess(GetFullServicePath(key));
                if (matchingProcess == null)
                {
                    return true;
                }

                // Detaching before Kill removes the Exited handler, so this exit does not trigger
                // the automatic restart.
                DetachFromProcess(key, matchingProcess);
                matchingProcess.Kill();
                // Waits up to 10 s and returns true whether or not the process has exited by then.
                matchingProcess.WaitForExit(PROCESS_KILL_WAIT);
                Logger.Info(key + " service stopped");
                return true;
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// The configuration is removed, the firewall rule deleted and the file saved even when
        /// StopService fails. Only the stop result is returned.
        /// </summary>
        public bool StopServiceAndRemoveServiceConfiguration(string serviceId, bool performUninstall = false)
        {
            bool retVal = StopService(serviceId);
            if (performUninstall && m_configurations.TryGetValue(serviceId, out ApplicationConfiguration configuration))
            {
                try
                {
                    // The uninstall run uses the same executable and account as the service, with
                    // "--uninstall " placed before its stored arguments. Any error during the
                    // uninstall is ignored.
                    Process process = ProcessStarter.StartProcess(GetFullServicePath(configuration.ServiceId), "--uninstall " + configuration.ServiceArgs, configuration.Username, configuration.Domain, configuration.Password);
                    if ((process != null) && (!process.WaitForExit(UNINSTALL_WAIT)))
                    {
                        process.Kill();
                    }
                }
                catch
                {
                }
            }
            lock (s_lock)
            {
                m_configurations.Remove(serviceId);
            }

            //remove firewall inbound connection
            RemoveWindowsFirewallException(serviceId);

            SaveEncryptedConfiguration();
            Logger.Info(serviceId + " service configuration removed");
            return retVal;
        }

        /// <summary>
        /// Return codes: -10001 when no process started or ValidateGmsa failed, -10002 when the
        /// process is still running after timeout ms, -10000 on an exception, otherwise the process
        /// exit code. ValidateGmsa is checked only after the process has been launched.
        /// </summary>
        public int TestConfiguration(ApplicationConfiguration configuration, int timeout)
        {
            try
            {
                Logger.Info("Testing configuration: {0} [{1}]", configuration.ServiceId, configuration.ApplicationType);
                LogConfigurationData(configuration);

                string password = configuration.Password;
                // A null password is taken from the stored entry with the same id. A new id keeps
                // the null password.
                if ((password == null) && (m_configurations.ContainsKey(configuration.ServiceId)))
                {
                    //configuration is loaded from SelsaRenSscHost
                    password = m_configurations[configuration.ServiceId].Password;
                }

                // Reset so that a code left by an earlier test is not returned.
                m_exitCode = 0;
                Process prc = ProcessStarter.StartProcess(GetFullServicePath(configuration.ServiceId), configuration.ServiceArgs, configuration.Username, configuration.Domain, password);
                if ((prc == null) || !ValidateGmsa(configuration))
                {
                    Logger.Fatal(configuration.ServiceId + " service failed to start");
                    return -10001;
                }

                m_signal = new ManualResetEvent(false);
                prc.Exited -= TestProcess_Exited;
                prc.Exited += TestProcess_Exited;
                prc.EnableRaisingEvents = true;
                if (!prc.HasExited)
                {
                    if (!prc.WaitForExit(timeout))
                    {
                        return -10002;
                    }
                }

                // The wait handle is created before events are enabled, and WaitOne returns after
                // Exited has set it, whether or not the process had already exited.
                m_signal.WaitOne();
                return m_exitCode;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return -10000;
            }
        }

        /// <summary>
        /// Loading must come before RegisterOrStartServices, which walks the table. m_running is
        /// set even when some starts failed.
        /// </summary>
        internal void StartManager()
        {
            OpenEncryptedConfiguration();

            RegisterOrStartServices();

            m_running = true;
        }

        /// <summary>
        /// Dictionary.Add throws when the id is already attached. RegisterRunningService catches
        /// that and reports false.
        /// </summary>
        private void AttachToProcess(string key, Process process)
        {
            if (process == null)
            {
                return;
            }

            process.EnableRaisingEvents = true;
            // Removing before adding keeps a single subscription when the same Process object is
            // attached again.
            process.Exited -= serviceProcess_Exited;
            process.Exited += serviceProcess_Exited;
            lock (s_lock)
            {
                m_services.Add(key, process);
            }

            Logger.Info("Attached to {0} service", key);
        }

        /// <summary>
        /// The ?. calls allow either table to be null. Only the in-memory tables are cleared, not
        /// the file.
        /// </summary>
        private void ClearManagerData()
        {
            m_services?.Clear();
            m_configurations?.Clear();
        }

        /// <summary>
        /// Events are disabled and the handler removed before the entry is dropped, so a later exit
        /// of this process no longer restarts it. The lock covers only the Remove and its log line.
        /// </summary>
        private void DetachFromProcess(string key, Process process)
        {
            try
            {
                if (process != null)
                {
                    process.EnableRaisingEvents = false;
                    process.Exited -= serviceProcess_Exited;
                    lock (s_lock)
                    if (m_services.Remove(key))
                    {
                        Logger.Info("Detached from " + key + " service");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Example: domain "DOM" and user "svc$" give "DOM\svc$". An empty domain returns the user
        /// name alone.
        /// </summary>
        private static string GetAccount(string domain, string username)
        {
            if (!string.IsNullOrEmpty(domain))
            {
                return domain + @"\" + username;
            }

            return username;
        }

        /// <summary>
        /// Reads StartName of the Windows service through WMI. An empty string means no value or
        /// any failure, which ValidateGmsa treats as no host account.
        /// </summary>
        private static string GetAccountFromService(string serviceName)
        {
            try
            {
                using (ManagementObject wmiService = new ManagementObject(new ManagementPath("Win32_Service.Name='" + serviceName + "'")))
                {
                    wmiService.Get();
                    return wmiService["startname"]?.ToString() ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Get full service path
        /// </summary>
        /// <param name="serviceId">Service id</param>
        /// <returns></returns>
        private string GetFullServicePath(string serviceId)
        {
            // serviceId is a path relative to BaseFolder. Example: "App\Svc.exe" under C:\Ssc
            // gives C:\Ssc\App\Svc.exe.
            return Path.GetFullPath(SscServer.BaseFolder + @"\" + serviceId);
        }

        private Process GetRunningProcess(string fullProcessPath)
        {
            try
            {
                // Candidates are the processes whose name is the file name without extension. The
                // first one whose main module path equals the full path, ignoring case, is
                // returned.
                Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(fullProcessPath));
                foreach (Process process in processes)
                {
                    // MainModule can throw for processes this one cannot inspect. Such an
                    // exception ends the search, is stored in m_lastException, and null is
                    // returned.
                    if (string.Compare(process.MainModule.FileName, fullProcessPath, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return process;
                    }
                }
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
            }
            return null;
        }
        
        /// <summary>
        /// Check if login is a sysadmin on SQL Server
        /// </summary>
        /// <param name="sqlServerName">SQL Server name</param>
        /// <param name="password">Login password</param>
        /// <returns></returns>
        private bool CheckLoginIsSQLServerSysAdmin(string sqlServerName, string login, string password = "")
        {
            try
            {
                //try to login
                MsSQLConnectionInfo connectionInfo = new MsSQLConnectionInfo(sqlServerName, "master", true, login, password);
                MsSQLConnection connection = new MsSQLConnection(connectionInfo);

                string query = "SELECT IS_SRVROLEMEMBER('sysadmin', @login)";

                // The command is bound to the underlying connection before Connect opens it, and
                // it runs only after the open.
                using (SqlCommand command = new SqlCommand(query, connection.Connection))
                {
                    command.Parameters.Add(new SqlParameter("@login", login));

                    connection.Connect();
                    string isSysadmin = command.ExecuteScalar().ToString();
                    connection.CloseConnection();

                    return (isSysadmin.Equals("1"));
                }
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
            }

            return false;
        }

        private bool IsHostServiceInstalled(string serviceName)
        {
            try
            {
                // ServiceController reads the status lazily. Reading Status throws when no service
                // of that name exists, and that is read as not installed.
                using (ServiceController host = new ServiceController(serviceName))
                {
                    var status = host.Status;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// For gMSA accounts, the host executable is run under the configured account with no
        /// password. The service process is then looked up by its path once the host finishes.
        /// Other accounts start the executable directly with the stored password.
        /// </summary>
        private Process GetServiceProcess(ApplicationConfiguration configuration)
        {
            string fullPath = GetFullServicePath(configuration.ServiceId);
            if (configuration.IsGmsa)
            {
                // The host is asked to install its Windows service the first time and only to
                // start it after that.
                string hostInstall = IsHostServiceInstalled(HOST_GMSA_SERVICE_NAME) ? "--start" : "--install";

                //start host
                string host = Path.Combine(SscServer.BaseFolder,  "SelsaRenSsc", "SelsaRen.Ssc.Host.Gmsa.exe");
                
                string name = GetAccount(configuration.Domain, configuration.Username);

                // Arguments are joined with single spaces; only the service path is quoted, so an
                // account or argument containing spaces splits into several arguments.
                Process p = ProcessStarter.StartProcess(host, hostInstall + " " + name + " \"" + fullPath + "\" " + configuration.ServiceArgs, configuration.Username, configuration.Domain, null);
                
                return GetChildProcess(p, fullPath);
            }

            return ProcessStarter.StartProcess(fullPath, configuration.ServiceArgs, configuration.Username, configuration.Domain, configuration.Password);
        }
        
        /// <summary>
        /// Polls once a second until the parent exits or 20 s pass, then looks for the child by
        /// path either way. A null parent throws, which StartService's catch turns into false.
        /// </summary>
        private Process GetChildProcess(Process parent, string childProcessName)
        {
            Stopwatch processStartTimer = new Stopwatch();
            processStartTimer.Start();

            //child process timeout 20 seconds
            while (processStartTimer.ElapsedMilliseconds < 20000)
            {
                if (parent.HasExited)
                {
                    break;
                }
                Thread.Sleep(1000);
            }

            return GetRunningProcess(childProcessName);
        }

        private void LogConfigurationData(ApplicationConfiguration configuration)
        {
            // Only the account and arguments are logged, never the password.
            if (!string.IsNullOrEmpty(configuration.Username))
            {
                string domain = "";
                if (!string.IsNullOrEmpty(configuration.Domain))
                {
                    domain = configuration.Domain + @"\";
                }
                Logger.Info("\tUsername: {0}{1}", domain, configuration.Username);
            }

            if (!string.IsNullOrEmpty(configuration.ServiceArgs))
            {
                Logger.Info("\tArguments: {0}", configuration.ServiceArgs);
            }
        }

        private void OpenEncryptedConfiguration()
        {
            try
            {
                lock (s_lock)
                {
                    // If the file does not exist, the current in-memory table is left unchanged.
                    if (!File.Exists(ConfigurationPath))
                    {
                        return;
                    }

                    Stream openFileStream = File.Open(ConfigurationPath, FileMode.Open);
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder allows only List<byte[]> and byte[]. Any other type in the stream
                    // throws before the table is cleared.
                    formatter.Binder = new ConfigurationBinder();

                    List<byte[]> configurations = (List<byte[]>)formatter.Deserialize(openFileStream);
                    openFileStream.Close();

                    ApplicationConfiguration tempConfiguration;

                    // The table is cleared only after the stream has been read, so a failed read
                    // leaves the old entries in place.
                    m_configurations.Clear();

                    foreach (byte[] config in configurations)
                    {
                        tempConfiguration = new ApplicationConfiguration();
                        tempConfiguration = EncryptedSerializer<ApplicationConfiguration>.FromEncryptedByteArray(config);
                        // Each byte array is decrypted on its own. A repeated ServiceId makes Add
                        // throw, and the catch leaves the entries loaded so far.
                        m_configurations.Add(tempConfiguration.ServiceId, tempConfiguration);
                    }
                }
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// For each configuration, a running executable is attached. Otherwise a service that is
        /// not on demand is started, and a failed start flags one retry. Services started on demand
        /// and not running are left alone.
        /// </summary>
        private void RegisterOrStartServices()
        {
            foreach (KeyValuePair<string, ApplicationConfiguration> conf in m_configurations)
            {
                if (!RegisterRunningService(conf.Key))
                {
                    if (!conf.Value.StartOnDemand)
                    {
                        if (!StartService(conf.Key))
                        {
                            // Example: the counter is 0 on the first pass, so a failure flags a
                            // retry. The retry pass sees a counter of 1, and 1 < 1 is false.
                            m_retryStartServices = m_retryStartServicesCounter < RETRY_START_SERVICES_COUNT_MAX;
                        }
                    }
                }
            }

            if (m_retryStartServices)
            {
                m_retryStartServices = false;
                m_retryStartServicesCounter++;

                // The retry is a whole new pass, so services that were already attached are
                // handled again. They fail the duplicate attach and are then seen as running by
                // StartService.
                Task.Run(() =>
                {
                    Thread.Sleep(RETRY_START_SERVICES_WAIT);
                    Logger.Info("There are services that failed to start, try to start again...");
                    // This runs on a pool thread and walks m_configurations and m_services under
                    // s_lock, which the calls that change them also take.
                    lock (s_lock)
                    {
                        RegisterOrStartServices();
                    }
                });
            }
        }

        /// <summary>
        /// Returns true only when the executable is running and it has just been attached. It
        /// returns false when the executable is not running or any step throws.
        /// </summary>
        private bool RegisterRunningService(string serviceId)
        {
            try
            {
                Process matchingProcess = GetRunningProcess(GetFullServicePath(serviceId));
                if (matchingProcess != null)
                {
                    AttachToProcess(serviceId, matchingProcess);
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
            }
            return false;
        }

        /// <summary>
        /// Register service for inbound connections
        /// </summary>
        /// <param name="arguments">Netsh parameters</param>
        private void RunNetsh(string arguments)
        {
            try
            {
                // Start windows firewall
                Process netsh = new Process();
                netsh.StartInfo.FileName = "netsh.exe";
                netsh.StartInfo.Arguments = arguments;
                // Indicates is process should be started in shell
                netsh.StartInfo.UseShellExecute = false;
                // Redirect output to StdOutput
                netsh.StartInfo.RedirectStandardOutput = true;
                // Create no window
                netsh.StartInfo.CreateNoWindow = true;

                // Start netsh process
                netsh.Start();

                if (!netsh.WaitForExit(PROCESS_KILL_WAIT))
                {
                    netsh.Kill();
                    // Give os time to kill process or handle will not be released
                    netsh.WaitForExit(PROCESS_KILL_WAIT);

                    Logger.Error($"Timeout exceeded while waiting for 'netsh.exe' to complete.");
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Each configuration is encrypted separately, and the list of byte arrays is written with
        /// BinaryFormatter. FileMode.Create truncates the old file. Order does not matter because
        /// loading keys entries by ServiceId.
        /// </summary>
        private void SaveEncryptedConfiguration()
        {
            try
            {
                lock (s_lock)
                {
                    List<byte[]> configurations = new List<byte[]>();
                    foreach (ApplicationConfiguration config in m_configurations.Values)
                    {
                        configurations.Add(EncryptedSerializer<ApplicationConfiguration>.ToEncryptedByteArray(config));
                    }

                    Stream openFileStream = File.Open(ConfigurationPath, FileMode.Create);
                    BinaryFormatter formatter = new BinaryFormatter();

                    formatter.Serialize(openFileStream, configurations);
                    openFileStream.Close();
                }
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Runs on a pool thread when a monitored process exits. It finds the entry by Process
        /// reference, detaches it and restarts it unless the configuration starts on demand.
        /// </summary>
        private void serviceProcess_Exited(object sender, EventArgs e)
        {
            //remove from monitoring
            Process service = sender as Process;
            if (service == null)
            {
                return;
            }

            lock (s_lock)
            try
            {
                IEnumerable<KeyValuePair<string, Process>> services = m_services.Where(c => c.Value == service);
                if (!services.Any())
                {
                    // No entry means the process was already detached, for example by StopService
                    // before Kill, so no restart happens.
                    return;
                }

                string key = services.FirstOrDefault().Key;
                DetachFromProcess(key, service);

                //process will be started on demand
                if ((m_configurations.ContainsKey(key)) && (m_configurations[key].StartOnDemand))
                {
                    return;
                }

                Logger.Info("Process " + key + " has exited, restarting");
                // If the id has no configuration, StartService throws internally and returns
                // false, so no restart takes place.
                StartService(key);
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Stores the exit code before setting the signal, so TestConfiguration reads the code
        /// after WaitOne returns.
        /// </summary>
        private void TestProcess_Exited(object sender, EventArgs e)
        {
            Process process = sender as Process;
            if (process != null)
            {
                m_exitCode = process.ExitCode;
            }
            m_signal?.Set();
        }
        
        private static bool ValidateGmsa(ApplicationConfiguration configuration)
        {
            try
            {
                //normalize password for GMSA
                configuration.CheckGmsa(configuration.Password);

                //gmsa
                if (configuration.IsGmsa)
                {
                    string accountName = GetAccount(configuration.Domain, configuration.Username);

                    //by design - first gmsa service is used for host
                    string hostServiceName = GetAccountFromService(HOST_GMSA_SERVICE_NAME);

                    //first service for ssc, second for host
                    return string.IsNullOrEmpty(hostServiceName) || accountName.Equals(hostServiceName);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Allows only the list of encrypted configurations to be read from the configuration file
        /// </summary>
        private sealed class ConfigurationBinder : SerializationBinder
        {
            /// <summary>
            /// Called for each type name in the stream during Deserialize. The
            /// SerializationException ends the read, and OpenEncryptedConfiguration's catch logs
            /// it.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(List<byte[]>) || type == typeof(byte[]))
                {
                    return type;
                }

                throw new SerializationException("Unexpected type in configuration file: " + typeName);
            }
        }
    }
}
