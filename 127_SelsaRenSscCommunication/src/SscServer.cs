using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceModel;
using Microsoft.Win32;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Ssc.Communication
{
    /// <summary>
    /// The agent side of <see cref="ISscServer"/>, hosted by the SelsaRenSscHost service. Services are managed
    /// by <see cref="ApplicationManager"/>; files live under <see cref="BaseFolder"/>, the folder that holds
    /// the host's own SelsaRenSsc folder.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SscServer : ISscServer
    {
        private const int PORT = 8733;
        private const string SERVICE_PATH = "SelsaRenSscServer";
        private const string LOG_FOLDER = @"SelsaRenSsc\Log";
        private const string LOG_FILENAME = "SelsaRenSsc.log";
        private const int MAX_MESSAGE_SIZE = int.MaxValue;

        public static string BaseFolder
        {
            get
            {
                var hostFolder = Path.GetDirectoryName(Path.GetFullPath((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location));
                return Path.GetDirectoryName(hostFolder) ?? hostFolder;
            }
        }

        public static string GetUri(string machineAddress)
        {
            return $"net.tcp://{machineAddress}:{PORT}/{SERVICE_PATH}";
        }

        public static NetTcpBinding GetTcpBinding()
        {
            return new NetTcpBinding
            {
                MaxReceivedMessageSize = MAX_MESSAGE_SIZE,
                MaxBufferSize = MAX_MESSAGE_SIZE,
                ReaderQuotas = { MaxArrayLength = MAX_MESSAGE_SIZE, MaxStringContentLength = MAX_MESSAGE_SIZE }
            };
        }

        public static void InitializeLogging(string header)
        {
            Logger.LogFolder = Path.Combine(BaseFolder, LOG_FOLDER);
            Logger.LogFileName = LOG_FILENAME;
            Logger.Header = header;
        }

        private static string GetServerPath(string location, string filename = "")
        {
            return Path.GetFullPath(Path.Combine(BaseFolder, location ?? string.Empty, filename ?? string.Empty));
        }

        public MvoInfo CheckSQLServerSupport(string sqlServerName)
        {
            return ApplicationManager.Instance.CheckSQLServerSupport(sqlServerName);
        }

        public bool IsGmsaSQLServerSysAdmin(string sqlServerName, string groupManagedServiceAccount)
        {
            return ApplicationManager.Instance.IsGmsaSQLServerSysAdmin(sqlServerName, groupManagedServiceAccount);
        }

        public bool CopyFileFromServer(string filename, string location, out byte[] data)
        {
            data = null;
            try
            {
                data = File.ReadAllBytes(GetServerPath(location, filename));
                return true;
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
                var path = GetServerPath(location, filename);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
                return true;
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
                var path = GetServerPath(filenameWithPath);
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                else
                {
                    File.Delete(path);
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }

        public bool ExecuteFile(string filenameWithPath, string arguments, string userName = "", SecureString password = null, string domain = "")
        {
            IntPtr plainPassword = IntPtr.Zero;
            try
            {
                plainPassword = password == null ? IntPtr.Zero : Marshal.SecureStringToGlobalAllocUnicode(password);
                using (var process = ProcessStarter.StartProcess(GetServerPath(filenameWithPath), arguments, userName, domain,
                    plainPassword == IntPtr.Zero ? null : Marshal.PtrToStringUni(plainPassword)))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
            finally
            {
                if (plainPassword != IntPtr.Zero)
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(plainPassword);
                }
            }
        }

        public AlwaysOnData GetAlwaysOnData(string listenerIpAddressOrDnsName)
        {
            return ApplicationManager.Instance.GetAlwaysOnData(listenerIpAddressOrDnsName);
        }

        public AlwaysOnDataWithFCI GetAlwaysOnDataV1(string listenerIpAddressOrDnsName)
        {
            return ApplicationManager.Instance.GetAlwaysOnDataV1(listenerIpAddressOrDnsName);
        }

        public List<SqlClusterData> GetClusterData()
        {
            return ApplicationManager.Instance.GetClusterData();
        }

        public List<SqlClusterData> GetClusterDataV1(string virtualServerNameOrIpAddress)
        {
            return ApplicationManager.Instance.GetClusterDataV1(virtualServerNameOrIpAddress);
        }

        public List<string> GetInstalledSqlServerInstances()
        {
            var instances = new List<string>();
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (var key = root.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server"))
                {
                    if (key?.GetValue("InstalledInstances") is string[] names)
                    {
                        foreach (var name in names)
                        {
                            if (!instances.Contains(name))
                            {
                                instances.Add(name);
                            }
                        }
                    }
                }
            }
            return instances;
        }

        public Exception GetLastError()
        {
            return ApplicationManager.Instance.GetLastError();
        }

        public int GetNextAvailablePort(int startPort, int endPort)
        {
            for (var port = startPort; port <= endPort; port++)
            {
                var listener = new TcpListener(IPAddress.Any, port);
                try
                {
                    listener.Start();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    listener.Stop();
                }
            }
            return -1;
        }

        public ApplicationConfiguration GetServiceConfiguration(string serviceId)
        {
            return ApplicationManager.Instance.GetServiceConfiguration(serviceId);
        }

        public bool IsServiceInstalled(string serviceId)
        {
            return ApplicationManager.Instance.IsServiceInstalled(serviceId);
        }

        public bool IsServiceMonitored(string serviceId)
        {
            return ApplicationManager.Instance.IsServiceMonitored(serviceId);
        }

        public bool IsServiceRunning(string serviceId)
        {
            return ApplicationManager.Instance.IsServiceRunning(serviceId);
        }

        public void Ping()
        {
        }

        public bool RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration)
        {
            return ApplicationManager.Instance.RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(configuration);
        }

        public void RemoveAllServices()
        {
            ApplicationManager.Instance.RemoveAllServices();
        }

        public int RemoveAllServicesWithBaseFolder(string baseFolder)
        {
            return ApplicationManager.Instance.RemoveAllServicesWithBaseFolder(baseFolder);
        }

        /// <summary>
        /// Major.Minor.Build, as SscController.LocalVersion gives it on the other side.
        /// </summary>
        public string ServiceVersion()
        {
            var version = typeof(SscServer).Assembly.GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        public bool StartService(string serviceId)
        {
            return ApplicationManager.Instance.StartService(serviceId);
        }

        public bool StartServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration)
        {
            return ApplicationManager.Instance.StartServiceAndUpdateServiceConfiguration(configuration);
        }

        public bool StopMonitoringService(string serviceId)
        {
            return ApplicationManager.Instance.StopMonitoringService(serviceId);
        }

        public bool StopService(string serviceId)
        {
            return ApplicationManager.Instance.StopService(serviceId);
        }

        public bool StopServiceAndRemoveServiceConfiguration(string serviceId)
        {
            return ApplicationManager.Instance.StopServiceAndRemoveServiceConfiguration(serviceId);
        }

        public int TestConfiguration(ApplicationConfiguration configuration, int timeout)
        {
            return ApplicationManager.Instance.TestConfiguration(configuration, timeout);
        }

        /// <summary>
        /// Activation data is not handed out by this host: the product's own activation check decides.
        /// </summary>
        public byte[] ActivationRead(SelsaRenProductId productId, int majorVersion, string instanceName)
        {
            return null;
        }

        public bool ActivationWrite(SelsaRenProductId productId, int majorVersion, string instanceName, string data)
        {
            return false;
        }
    }
}
