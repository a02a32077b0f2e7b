/*
 * Wraps calls to a remote host service for one machine and adds UDP discovery of such hosts. The
 * constructor turns a machine address into a fixed endpoint address, and GetClient builds each
 * service client from that address. Every remote operation passes a lambda to the inherited
 * Execute, which is given the client. Results and arguments are mapped between the generated
 * service types and the local types by the Convert overloads. Many wrappers catch exceptions, log
 * them and return false, null or -1, while others let exceptions reach the caller. Update copies a
 * fixed set of files, starts the host with "--update", and then pings until the host answers or
 * the wait runs out.
 */
using System;
using System.Net.Sockets;
using System.ServiceModel;
using System.Collections.Generic;
using System.ServiceModel.Discovery;
using SelsaRen.Ssc.Communication.SscServerService;
using SelsaRen.Common.Misc;
using System.Security;
using SelsaRen.Common.Logging;
using System.Linq;
using System.ServiceModel.Channels;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace SelsaRen.Ssc.Communication
{
    /// <summary>
    /// The generic arguments give the base class the generated client type and the service
    /// contract, so Execute hands every lambda an SscServerClient.
    /// </summary>
    public class SscController : ControllerBase<SscServerClient, SscServerService.ISscServer>
    {
        private const string COMMON_ACTIVATION_DLL = "SelsaRen.Activation.dll";
        private const string COMMON_NETFRAMEWORK_DLL = "SelsaRen.Common.NetFramework.dll";
        private const string COMMON_MSSQL_DLL = "SelsaRen.Common.MsSQL.dll";
        private const string COMMON_SHARED_DLL = "SelsaRen.Common.Shared.dll";
        private const string COMMUNICATION_DLL = "SelsaRen.Ssc.Communication.dll";
        private const string MS_DATA_SQLCLIENT_DLL = "Microsoft.Data.SqlClient.dll";
        private const string MS_DATA_SNI_X86_DLL = "Microsoft.Data.SqlClient.SNI.x86.dll";
        private const string MS_DATA_SNI_X64_DLL = "Microsoft.Data.SqlClient.SNI.x64.dll";
        private const string QUEST_REACTIVE_DLL = "Quest.Reactive.dll";
        private const string HOST_EXE = "SelsaRen.Ssc.Host.exe";
        private const string HOST_GMSA_EXE = "SelsaRen.Ssc.Host.Gmsa.exe";

        /// <summary>
        /// Seconds, not milliseconds: FindServices passes this as the seconds part of a TimeSpan.
        /// </summary>
        private const int SCAN_TIMEOUT = 3;
        private const string UPDATE_FOLDER = "SelsaRenSscHostUpdate";
        /// <summary>
        /// These three values are milliseconds: a 10 s pause after starting the update, then a ping
        /// every 1 s for up to 20 s.
        /// </summary>
        private const int UPDATE_PROCESS_INITIAL_WAIT = 10 * 1000;
        private const int UPDATE_PROCESS_PING_INTERVAL = 1 * 1000;
        private const int UPDATE_PROCESS_PING_WAIT = 20 * 1000;
        /// <summary>
        /// Set only in the constructor and reused by every client GetClient creates, so one
        /// controller always talks to one machine.
        /// </summary>
        private EndpointAddress m_serviceAddress;

        public SscController(string machineAddress)
        {
            // Only the first entry of a comma-separated list is kept, so "hostA,hostB" becomes
            // "hostA". An empty string still yields one empty element, so First does not throw.
            machineAddress = machineAddress.Split(',').First();
            var uri = SscServer.GetUri(machineAddress);
            m_serviceAddress = new EndpointAddress(uri);
        }

        /// <summary>
        /// Find Hosts (services) using UDP discovery
        /// </summary>
        /// <returns></returns>
        public static List<string> FindServices()
        {
            var endpoints = new List<string>();
            try
            {
                // Ad hoc WS-Discovery over UDP multicast finds only hosts that answer on the local
                // network segment.
                var discoveryClient = new DiscoveryClient(new UdpDiscoveryEndpoint());
                var criteria = new FindCriteria(typeof(ISscServer));
                // Find blocks for the whole Duration, so this call takes about SCAN_TIMEOUT
                // seconds even when hosts answer at once.
                criteria.Duration = new TimeSpan(0, 0, SCAN_TIMEOUT); //Limit query to SCAN_TIMEOUT seconds

                var results = discoveryClient.Find(criteria);
                foreach (EndpointDiscoveryMetadata item in results.Endpoints)
                {
                    // Only the host part of each endpoint URI is kept and nothing is
                    // de-duplicated, so a host announcing two matching endpoints appears twice.
                    endpoints.Add(item.Address.Uri.Host);
                }
            }
            catch (Exception e)
            {
                // A failure is logged and the list gathered so far is returned, which is empty if
                // Find itself threw.
                Logger.Exception(e);
            }
            return endpoints;
        }

        public static bool ServiceExists(string machineAddress)
        {
            // Builds a throwaway controller for the address and pings it with error logging off
            // and the default of 3 retries. Any failure therefore reads as "does not exist".
            var controller = new SscController(machineAddress);
            var result = controller.Ping(false);
            return result;
        }

        #region IScsController
        public MvoInfo CheckSQLServerSupport(string sqlServerName)
        {
            // There is no catch here, unlike many wrappers below, so any exception from Execute or
            // the conversion reaches the caller.
            return Execute(client => Convert(client.CheckSQLServerSupport(sqlServerName)));
        }

        public List<LogFileData> CollectLogFiles(List<Tuple<string, string>> additionalLogFiles)
        {
            // The host's own log is tried first, then each extra file. Item1 is the file name and
            // Item2 the remote folder. A file that fails to copy is skipped, so the list can be
            // shorter than requested or empty. A null list is allowed.
            var logFiles = new List<LogFileData>();
            //Host log
            if (CopyFileFromServer("SelsaRenSsc.log", @"SelsaRenSsc\Log", 
                out byte[] data))
            {
                logFiles.Add(new LogFileData("SelsaRenSsc.log", data));
            }
            //custom files
            if (additionalLogFiles != null)
            {
                foreach (var tuple in additionalLogFiles)
                {
                    if (CopyFileFromServer(tuple.Item1, tuple.Item2, 
                        out byte[] additionalData))
                    {
                        logFiles.Add(new LogFileData(tuple.Item1, additionalData));
                    }
                }
            }
            return logFiles;
        }

        public bool CopyFileFromServer(string filename, string location, out byte[] data)
        {
            data = null;
            try
            {
                // A lambda cannot assign an out parameter, so the captured local receives the
                // bytes and is copied to data afterwards. On failure data stays null.
                byte[] bytes = null;
                var result = Execute(client => client.CopyFileFromServer(filename, location, out bytes));
                data = bytes;
                return result;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public bool CopyFileToServer(string filename, byte[] data, string location)
        {
            try
            {
                return Execute(client => client.CopyFileToServer(filename, data, location));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public byte[] ActivationRead(SelsaRenProductId productId, int majorVersion, string instanceName)
        {
            try
            {
                // Null means failure here, and the exception is only logged.
                return Execute(client => client.ActivationRead(productId, majorVersion, instanceName));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        public bool ActivationWrite(SelsaRenProductId productId, int majorVersion, string instanceName, string data)
        {
            try
            {
                return Execute(client => client.ActivationWrite(productId, majorVersion, instanceName, data));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Copy ("upload") file from local to remote host
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="destinationLocation"></param>
        /// <returns></returns>
        public bool CopyFileToServer(string localPath, string destinationLocation, string newFilename = "")
        {
            try
            {
                // The whole file is read into one buffer before anything is sent. An exception
                // while opening or reading is logged and gives false.
                var fileStream = new FileStream(localPath, FileMode.Open, FileAccess.Read);
                var data = new byte[fileStream.Length];
                fileStream.Read(data, 0, (int)fileStream.Length);
                fileStream.Close();

                // An empty newFilename keeps the local name: "C:\build\a.dll" is stored remotely
                // as "a.dll".
                var filename = string.IsNullOrEmpty(newFilename) ? Path.GetFileName(localPath) : newFilename;
                // Resolves to the byte[] overload, which performs the remote call and its own
                // error handling.
                return CopyFileToServer(filename, data, destinationLocation);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public bool DeleteFromServer(string filenameWithPath)
        {
            try
            {
                return Execute(client => client.DeleteFromServer(filenameWithPath));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public bool ExecuteFile(string filenameWithPath, string arguments, string userName = "", SecureString password = null, string domain = "")
        {
            try
            {
                // The empty default credentials and null password are passed on unchanged, so the
                // remote side decides which account runs the file.
                return Execute(client => client.ExecuteFile(filenameWithPath, arguments, userName, password, domain));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public AlwaysOnData GetAlwaysOnData(string listenerIpAddressOrDnsName)
        {
            return Execute(client => Convert(client.GetAlwaysOnData(listenerIpAddressOrDnsName)));
        }

        public AlwaysOnDataWithFCI GetAlwaysOnDataV1(string listenerIpAddressOrDnsName)
        {
            return Execute(client => Convert(client.GetAlwaysOnDataV1(listenerIpAddressOrDnsName)));
        }

        public List<SqlClusterData> GetClusterData()
        {
            return Execute(client => Convert(client.GetClusterData()));
        }

        public List<SqlClusterData> GetClusterDataV1(string virtualServerNameOrIpAddress)
        {
            return Execute(client => Convert(client.GetClusterDataV1(virtualServerNameOrIpAddress)));
        }

        public List<string> GetInstalledSqlServerInstances()
        {
            try
            {
                // Null signals a failure, unlike an empty list, which is a successful answer with
                // no instances.
                return Execute(client => client.GetInstalledSqlServerInstances());
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        public Exception GetLastError()
        {
            return Execute(client => client.GetLastError());
        }

        public bool GetLogFile(out byte[] data)
        {
            data = null;
            try
            {
                byte[] bytes = null;
                // Same remote file and folder as the first step of CollectLogFiles. The bytes come
                // back through a captured local because lambdas cannot write out parameters.
                var result = Execute(client => client.CopyFileFromServer(@"SelsaRenSsc.log", @"SelsaRenSsc\Log", out bytes));
                data = bytes;
                return result;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public int GetNextAvailablePort(int startPort, int endPort)
        {
            return Execute(client => client.GetNextAvailablePort(startPort, endPort));
        }

        public ApplicationConfiguration GetServiceConfiguration(string serviceId)
        {
            return Execute(client => Convert(client.GetServiceConfiguration(serviceId)));
        }

        public bool IsServiceInstalled(string serviceId)
        {
            return Execute(client => client.IsServiceInstalled(serviceId));
        }

        public bool IsServiceMonitored(string serviceId)
        {
            return Execute(client => client.IsServiceMonitored(serviceId));
        }

        public bool IsServiceRunning(string serviceId)
        {
            return Execute(client => client.IsServiceRunning(serviceId));
        }

        public bool IsGmsaSQLServerSysAdmin(string sqlServerName, string groupManagedServiceAccount)
        {
            return Execute(client => client.IsGmsaSQLServerSysAdmin(sqlServerName, groupManagedServiceAccount));
        }

        public string LocalVersion()
        {
            var assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
            return $"{assemblyVersion.Major}.{assemblyVersion.Minor}.{assemblyVersion.Build}";
        }

        public bool Ping(bool logErrors = true, int retryCount = 3)
        {
            try
            {
                // RefreshClient runs before every ping. The ping is then passed to Execute with
                // retryCount, which Update lowers to 1 for quick polling.
                RefreshClient();
                return Execute(client =>
                {
                    client.Ping();
                    return true;
                }, retryCount);
            }
            catch (Exception e) 
            {
                // ServiceExists and Update pass false, so probing a host that is absent or
                // restarting does not fill the log.
                if(logErrors)
                {
                    Logger.Exception(e);
                }
                return false; 
            }
        }

        public bool RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration)
        {
            try
            {
                return Execute(client => client.RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(Convert(configuration)));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public void RemoveAllServices()
        {
            try
            {
                // Every exception is swallowed without logging, and the method returns nothing, so
                // callers cannot tell success from failure.
                Execute(client => 
                                  { 
                                      client.RemoveAllServices();
                                      return true;
                                  });
            }
            catch
            { }
        }

        public int RemoveAllServicesWithBaseFolder(string baseFolder)
        {
            try
            {
                return Execute(client => client.RemoveAllServicesWithBaseFolder(baseFolder));
            }
            catch
            {
                // -1 marks any failure, which is not logged; otherwise the remote result passes
                // through unchanged.
                return -1;
            }
        }

        public string ServiceVersion()
        {
            return Execute(client => client.ServiceVersion());
        }

        public bool StartAndUpdateServiceConfiguration(ApplicationConfiguration configuration)
        {
            try
            {
                return Execute(client => client.StartServiceAndUpdateServiceConfiguration(Convert(configuration)));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public bool StartService(string serviceId)
        {
            // These service-control wrappers have no catch, so exceptions reach the caller instead
            // of becoming false.
            return Execute(client => client.StartService(serviceId));
        }

        public bool StopMonitoringService(string serviceId)
        {
            return Execute(client => client.StopMonitoringService(serviceId));
        }

        public bool StopService(string serviceId)
        {
            return Execute(client => client.StopService(serviceId));
        }

        public bool StopServiceAndRemoveServiceConfiguration(string serviceId)
        {
            return Execute(client => client.StopServiceAndRemoveServiceConfiguration(serviceId));
        }

        public int TestConfiguration(ApplicationConfiguration configuration, int timeout)
        {
            try
            {
                return Execute(client => client.TestConfiguration(Convert(configuration), timeout));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // -1 marks a failure here; other values come straight from the remote
                // TestConfiguration.
                return -1;
            }
        }

        public void TestOpenConnection(int duration, int repeat)
        {
            // Calls ServiceVersion repeat times, each through its own Execute. A repeat of zero or
            // less makes no call. Exceptions are not caught, so the first failure ends the loop.
            for (int i = 0; i < repeat; i++)
            {
                Execute(client =>
                {
                    client.ServiceVersion();
                    return true;
                });
            }
        }

        #endregion

        #region object
        public override string ToString()
        {
            // m_client and m_forceRecreateClient are base-class fields; the address is included so
            // log lines show which machine a controller targets.
            return $"Client: {m_client}, ForceRecreateClient: {m_forceRecreateClient}, ServiceAddress: {m_serviceAddress}";
        }
        #endregion

        public bool Update(string fromPath)
        {
            try
            {
                // The string-string call resolves to the local-path overload. Each file keeps its
                // own name in the remote update folder, and the first failed copy aborts with
                // false, leaving the files already copied in place.
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.HOST_EXE), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.COMMON_ACTIVATION_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.COMMON_NETFRAMEWORK_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.COMMON_MSSQL_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.COMMON_SHARED_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.COMMUNICATION_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.MS_DATA_SQLCLIENT_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.MS_DATA_SNI_X86_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.MS_DATA_SNI_X64_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.QUEST_REACTIVE_DLL), SscController.UPDATE_FOLDER)) { return false; }
                if (!CopyFileToServer(Path.Combine(fromPath, SscController.HOST_GMSA_EXE), SscController.UPDATE_FOLDER)) { return false; }

                // Runs the copied host from the update folder with "--update", so every file above
                // must be in place before it starts.
                if (!ExecuteFile(Path.Combine(SscController.UPDATE_FOLDER, SscController.HOST_EXE), "--update")) { return false; }

                // The host is given time to restart before polling. The stopwatch starts only
                // after this pause, so the worst case is about 10 s plus 20 s plus the time of the
                // last ping.
                Thread.Sleep(SscController.UPDATE_PROCESS_INITIAL_WAIT);
                var updated = false;
                var timer = new Stopwatch();
                timer.Start();
                while (!updated && timer.ElapsedMilliseconds < SscController.UPDATE_PROCESS_PING_WAIT)
                {
                    // One retry per ping keeps each poll short. For example, if the host answers
                    // 14 s after launch, the pings at about 10 to 13 s fail and the one at about
                    // 14 s returns true.
                    updated = Ping(false, 1);
                    if (updated) { break; }
                    Thread.Sleep(SscController.UPDATE_PROCESS_PING_INTERVAL);
                }
                return updated;

            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public bool UpdateNeeded()
        {
            string serviceVersion = string.Empty;
            // The lambda captures the version string, and true is returned only because Execute
            // needs a result.
            Execute(client => { serviceVersion = client.ServiceVersion(); return true; });

            // Both versions are compared numerically part by part when they parse, so "10.0.0"
            // sorts after "9.0.0". If the service call throws, the exception reaches the caller.
            // If the service version cannot be parsed, an ordinal string comparison is used, and
            // for null CompareTo gives a positive result and an update is reported as needed.
            if (Version.TryParse(LocalVersion(), out Version local) && Version.TryParse(serviceVersion, out Version service))
            {
                // An update is needed only when the local version is strictly newer. For example,
                // local 2.1.0 against service 2.0.5 gives true, while equal or older local
                // versions give false.
                return local.CompareTo(service) > 0;
            }
            return LocalVersion().CompareTo(serviceVersion) > 0;
        }

        #region Client
        protected override SscServerClient GetClient()
        {
            // A new client is built from the shared TCP binding and the stored address each time
            // the base class asks for one.
            return new SscServerClient(SscServer.GetTcpBinding(), m_serviceAddress);
        }
        #endregion

        #region Conversions
        private MvoInfo Convert(SscServerService.MvoInfo data)
        {
            // Each Convert maps null to null, so a missing reply from the service stays null for
            // the caller.
            if (data == null) { return null; }
            return new MvoInfo
            {
                Allowed = data.Allowed,
                ExceptionMessage = data.ExceptionMessage,
                IsMvoException = data.IsMvoException,
                ServerVersionName = data.ServerVersionName
            };
        }

        private AlwaysOnData Convert(SscServerService.AlwaysOnData data)
        {
            if (data == null) { return null; }
            // Replicas is enumerated without a null check, so a reply with a null replica list
            // makes Select throw ArgumentNullException.
            return new AlwaysOnData(Convert(data.AgListener), data.Replicas.Select(p => Convert(p)).ToList());
        }

        private AlwaysOnDataWithFCI Convert(SscServerService.AlwaysOnDataWithFCI data)
        {
            if (data == null) { return null; }
            return new AlwaysOnDataWithFCI(Convert(data.AgListener), data.Replicas.Select(p => Convert(p)).ToList(),
                Convert(data.FciReplicas));
        }

        private List<SqlClusterData> Convert(List<SscServerService.SqlClusterData> data)
        {
            if (data == null) { return null; }

            var sqlClusterData = new List<SqlClusterData>();
            foreach (var d in data)
            {
                // Each cluster entry is rebuilt from its converted name and converted nodes. A
                // null ClusterNodes list makes Select throw.
                sqlClusterData.Add(new SqlClusterData(Convert(d.ClusterName), d.ClusterNodes.Select(p => Convert(p)).ToList()));
            }
            return sqlClusterData;
        }

        private HostInfo Convert(SscServerService.HostInfo info)
        {
            if(info == null) { return null; }

            var converted = new HostInfo();
            converted.HostName = info.HostName;
            // A null address list is not replaced, so HostAddresses keeps whatever HostInfo sets
            // by default. Otherwise the addresses are copied into a new list.
            if (info.HostAddresses != null)
            {
                converted.HostAddresses = new List<string>();
                foreach (var address in info.HostAddresses)
                {
                    converted.HostAddresses.Add(address);
                }
            }

            return converted;
        }

        private ApplicationConfiguration Convert(SscServerService.ApplicationConfiguration configuration)
        {
            if (configuration == null) { return null; }
            // This field-by-field copy, Password included, mirrors the reverse mapping below. A
            // field added to either type must be added in both directions or it is silently
            // dropped.
            return new ApplicationConfiguration()
            {
                ApplicationType = configuration.ApplicationType,
                ServiceFolder = configuration.ServiceFolder,
                ServiceExe = configuration.ServiceExe,
                ServiceArgs = configuration.ServiceArgs,
                Username = configuration.Username,
                Password = configuration.Password,
                Domain = configuration.Domain,
                StartOnDemand = configuration.StartOnDemand,
                IsGmsa = configuration.IsGmsa
            };
        }

        private SscServerService.ApplicationConfiguration Convert(ApplicationConfiguration configuration)
        {
            if (configuration == null) { return null; }
            // Used when sending configurations to the service. Register, start and test all go
            // through this mapping.
            return new SscServerService.ApplicationConfiguration()
            {
                ApplicationType = configuration.ApplicationType,
                ServiceFolder = configuration.ServiceFolder,
                ServiceExe = configuration.ServiceExe,
                ServiceArgs = configuration.ServiceArgs,
                Username = configuration.Username,
                Password = configuration.Password,
                Domain = configuration.Domain,
                StartOnDemand = configuration.StartOnDemand,
                IsGmsa = configuration.IsGmsa
            };
        }
        #endregion
        
    }
}
