using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Discovery.Helpers;
using SelsaRen.Common.Discovery.Properties;
using SelsaRen.Common.Discovery.SCM;
using SelsaRen.Common.Discovery.SSRP;
using SelsaRen.Common.Discovery.WMI;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Discovery
{
    /// <summary>
    /// Finds SQL Server, SSAS, SSRS and SSIS instances with the enabled methods and connects to them
    /// </summary>
    public class DiscoveryManager
    {
        private const string MASTER_DB = "master";

        private readonly List<ServiceInstance> m_registeredInstances = new List<ServiceInstance>();

        #region Public properties

        public List<ServiceInstance> AllInstances { get; private set; } = new List<ServiceInstance>();

        public bool AutoLogin { get; set; }

        public string DomainName { get; set; }

        public bool DomainScanEnabled { get; set; }

        public string IpRangeEnd { get; set; }

        public bool IpRangeScanEnabled { get; set; }

        public string IpRangeStart { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public int PortRangeEnd { get; set; }

        public int PortRangeStart { get; set; }

        public bool PortScanEnabled { get; set; }

        public bool SCMScanEnabled { get; set; }

        public bool SqlServerInstScanEnabled { get; set; }

        public bool SSASInstScanEnabled { get; set; }

        public bool SSISInstScanEnabled { get; set; }

        public bool SSRPScanEnabled { get; set; }

        public bool SSRSInstScanEnabled { get; set; }

        public bool WMIScanEnabled { get; set; }

        // the names the Manage agent uses
        public bool ScmScanEnabled { get => SCMScanEnabled; set => SCMScanEnabled = value; }

        public bool SsrpScanEnabled { get => SSRPScanEnabled; set => SSRPScanEnabled = value; }

        public bool WmiScanEnabled { get => WMIScanEnabled; set => WMIScanEnabled = value; }

        public bool SsasInstScanEnabled { get => SSASInstScanEnabled; set => SSASInstScanEnabled = value; }

        public bool SsisInstScanEnabled { get => SSISInstScanEnabled; set => SSISInstScanEnabled = value; }

        public bool SsrsInstScanEnabled { get => SSRSInstScanEnabled; set => SSRSInstScanEnabled = value; }

        #endregion /Public properties

        public event EventHandler<ScanProgressEventArgs> ProgressChanged;

        public void AddRegisteredServers(List<ServiceInstance> instances)
        {
            foreach (ServiceInstance instance in instances)
            {
                AddInstance(m_registeredInstances, instance);
                AddInstance(AllInstances, instance);
            }
        }

        public async Task Connect(CancellationToken cancel)
        {
            foreach (ServiceInstance instance in AllInstances.Where(i => i.Type == InstanceType.SqlServer).ToList())
            {
                cancel.ThrowIfCancellationRequested();
                await ConnectSingle(instance, cancel);
            }
        }

        /// <summary>
        /// Connects to a SQL Server instance with its own login, or with Windows authentication when auto login is on
        /// </summary>
        /// <returns>The instance, with CanConnect, Version and CorrectLogin set from the connection</returns>
        public Task<object> ConnectSingle(ServiceInstance instance, CancellationToken cancel)
        {
            return Task.Run<object>(() =>
            {
                cancel.ThrowIfCancellationRequested();
                bool trusted = string.IsNullOrEmpty(instance.Login);
                if (trusted && !AutoLogin)
                    return instance;

                instance.SearchState |= SearchState.TryToConnect;
                try
                {
                    using (var connection = ConnectionHelper.Create(instance.ServerNamePort, MASTER_DB, trusted, instance.Login, instance.Password))
                    {
                        connection.Open();
                        instance.Version = connection.ServerVersion;
                    }

                    instance.IsTrustedConnection = trusted;
                    instance.CorrectLogin = new Login
                    {
                        Authentication = trusted ? AuthenticationType.Windows : AuthenticationType.CustomCredential,
                        Instance = instance.ServerNamePort,
                        Service = LoginArea.SQL,
                        Username = instance.Login,
                        Password = instance.Password
                    };
                    instance.CanConnect = true;
                    OnProgressChanged(ScanProgressActions.InstanceConnected, instance);
                }
                catch (Exception ex)
                {
                    instance.CanConnect = false;
                    Logger.Warning(Resources.WARN_TRYCONNNECTSQL_ERR, instance.ServerNamePort, ex.Message);
                }

                return instance;
            }, cancel);
        }

        public async Task Scan(CancellationToken cancel, bool isScheduledScan)
        {
            var found = new List<ServiceInstance>();
            try
            {
                var machines = new List<string> { null };
                if (DomainScanEnabled)
                    machines.AddRange(GetDomainComputers(cancel));

                foreach (string machine in machines)
                {
                    cancel.ThrowIfCancellationRequested();
                    if (SCMScanEnabled)
                        AddInstances(found, SCMCore.GetServiceList(cancel, machine, Login, Password, DomainName), machine);
                    if (WMIScanEnabled)
                        AddInstances(found, WMICore.GetWmiList(cancel, machine, Login, Password, DomainName), machine);
                }

                List<IPAddress> range = null;
                if (IpRangeScanEnabled)
                {
                    range = IpRangeHelper.GetRange(IpRangeStart, IpRangeEnd);
                    await IpScanHelper.CheckIpAddressesAsync(range, cancel);
                }

                if (SSRPScanEnabled)
                    AddInstances(found, await SSRPCore.GetSSRPList(range, cancel), null);

                if (PortScanEnabled && range != null)
                    AddInstances(found, await ScanPortsAsync(range, cancel), null);
            }
            catch (OperationCanceledException)
            {
                foreach (ServiceInstance instance in found)
                    instance.SearchState |= SearchState.Canceled;
            }

            foreach (ServiceInstance instance in m_registeredInstances)
                AddInstance(found, instance);

            foreach (ServiceInstance instance in found)
                instance.SearchState |= SearchState.Finished;

            AllInstances = found;
            OnProgressChanged(ScanProgressActions.Finished, null);
        }

        private void AddInstance(List<ServiceInstance> list, ServiceInstance instance)
        {
            ServiceInstance same = list.FirstOrDefault(i => i.EqualsInst(instance) || instance.EqualsInst(i));
            if (same == null)
            {
                list.Add(instance);
                return;
            }

            same.MethodFlag |= instance.MethodFlag;
            if (string.IsNullOrEmpty(same.IpAddress))
                same.IpAddress = instance.IpAddress;
            if (same.Port <= 0)
                same.Port = instance.Port;
            if (string.IsNullOrEmpty(same.Version))
                same.Version = instance.Version;
        }

        private void AddInstances(List<ServiceInstance> list, List<ServiceInstance> instances, string machine)
        {
            foreach (ServiceInstance instance in instances.Where(IsTypeEnabled))
            {
                if (!string.IsNullOrEmpty(machine))
                {
                    instance.MethodFlag |= DiscoveryMethod.DomainScan;
                    instance.SearchState |= SearchState.DomainDiscovered;
                }
                else if (!string.IsNullOrEmpty(instance.IpAddress))
                {
                    instance.SearchState |= SearchState.IpDiscovered;
                }

                AddInstance(list, instance);
                OnProgressChanged(ScanProgressActions.InstanceFound, instance);
            }
        }

        private List<string> GetDomainComputers(CancellationToken cancel)
        {
            var computers = new List<string>();
            try
            {
                using (var root = new DirectoryEntry("LDAP://" + DomainName, string.IsNullOrEmpty(Login) ? null : DomainName + "\\" + Login, Password))
                using (var searcher = new DirectorySearcher(root, "(objectCategory=computer)", new[] { "dNSHostName", "name" }))
                {
                    searcher.PageSize = 1000;
                    using (SearchResultCollection results = searcher.FindAll())
                    {
                        foreach (SearchResult result in results)
                        {
                            cancel.ThrowIfCancellationRequested();
                            string property = result.Properties.Contains("dNSHostName") ? "dNSHostName" : "name";
                            if (result.Properties[property].Count > 0)
                                computers.Add(result.Properties[property][0].ToString());
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Warning(Resources.WARN_DOMAINSCAN_ERR, DomainName, ex.Message);
            }

            return computers;
        }

        private bool IsTypeEnabled(ServiceInstance instance)
        {
            switch (instance.Type)
            {
                case InstanceType.SqlServer:
                    return SqlServerInstScanEnabled;
                case InstanceType.SSAS:
                    return SSASInstScanEnabled;
                case InstanceType.SSRS:
                    return SSRSInstScanEnabled;
                case InstanceType.SSIS:
                    return SSISInstScanEnabled;
                default:
                    return true;
            }
        }

        private void OnProgressChanged(ScanProgressActions action, ServiceInstance instance)
        {
            ProgressChanged?.Invoke(this, new ScanProgressEventArgs(AllInstances.Count, action, instance));
        }

        private async Task<List<ServiceInstance>> ScanPortsAsync(List<IPAddress> addresses, CancellationToken cancel)
        {
            var instances = new List<ServiceInstance>();
            foreach (IPAddress address in addresses.Where(a => IpScanHelper.AvailableIps.ContainsKey(a)))
            {
                for (int port = PortRangeStart; port <= PortRangeEnd; port++)
                {
                    cancel.ThrowIfCancellationRequested();
                    if (!await IpScanHelper.CheckPortAsync(address, port, cancel))
                        continue;

                    IpScanHelper.AvailableIps.TryGetValue(address, out byte[] mac);
                    instances.Add(new ServiceInstance(IpScanHelper.IpAddressToInt(address), mac)
                    {
                        IpAddress = address.ToString(),
                        Port = port,
                        Type = InstanceType.SqlServer,
                        MethodFlag = DiscoveryMethod.IpPortScan,
                        SearchState = SearchState.PortSeaching
                    });
                }
            }

            return instances;
        }
    }
}
