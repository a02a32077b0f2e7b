namespace SelsaRen.Ssc.Communication.SscServerService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SscServerClient : System.ServiceModel.ClientBase<ISscServer>, ISscServer {
        
        public SscServerClient() {
        }
        
        public SscServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SscServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SscServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SscServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MvoInfo CheckSQLServerSupport(string sqlServerName) {
            return base.Channel.CheckSQLServerSupport(sqlServerName);
        }
        
        public System.Threading.Tasks.Task<MvoInfo> CheckSQLServerSupportAsync(string sqlServerName) {
            return base.Channel.CheckSQLServerSupportAsync(sqlServerName);
        }
        
        public bool IsGmsaSQLServerSysAdmin(string sqlServerName, string groupManagedServiceAccount) {
            return base.Channel.IsGmsaSQLServerSysAdmin(sqlServerName, groupManagedServiceAccount);
        }
        
        public System.Threading.Tasks.Task<bool> IsGmsaSQLServerSysAdminAsync(string sqlServerName, string groupManagedServiceAccount) {
            return base.Channel.IsGmsaSQLServerSysAdminAsync(sqlServerName, groupManagedServiceAccount);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CopyFileFromServerResponse ISscServer.CopyFileFromServer(CopyFileFromServerRequest request) {
            return base.Channel.CopyFileFromServer(request);
        }
        
        public bool CopyFileFromServer(string filename, string location, out byte[] data) {
            CopyFileFromServerRequest inValue = new CopyFileFromServerRequest();
            inValue.filename = filename;
            inValue.location = location;
            CopyFileFromServerResponse retVal = ((ISscServer)(this)).CopyFileFromServer(inValue);
            data = retVal.data;
            return retVal.CopyFileFromServerResult;
        }
        
        public System.Threading.Tasks.Task<CopyFileFromServerResponse> CopyFileFromServerAsync(CopyFileFromServerRequest request) {
            return base.Channel.CopyFileFromServerAsync(request);
        }
        
        public bool CopyFileToServer(string filename, byte[] data, string location) {
            return base.Channel.CopyFileToServer(filename, data, location);
        }
        
        public System.Threading.Tasks.Task<bool> CopyFileToServerAsync(string filename, byte[] data, string location) {
            return base.Channel.CopyFileToServerAsync(filename, data, location);
        }
        
        public bool DeleteFromServer(string filenameWithPath) {
            return base.Channel.DeleteFromServer(filenameWithPath);
        }
        
        public System.Threading.Tasks.Task<bool> DeleteFromServerAsync(string filenameWithPath) {
            return base.Channel.DeleteFromServerAsync(filenameWithPath);
        }
        
        public bool ExecuteFile(string filenameWithPath, string arguments, string userName, System.Security.SecureString password, string domain) {
            return base.Channel.ExecuteFile(filenameWithPath, arguments, userName, password, domain);
        }
        
        public System.Threading.Tasks.Task<bool> ExecuteFileAsync(string filenameWithPath, string arguments, string userName, System.Security.SecureString password, string domain) {
            return base.Channel.ExecuteFileAsync(filenameWithPath, arguments, userName, password, domain);
        }
        
        public AlwaysOnData GetAlwaysOnData(string listenerIpAddressOrDnsName) {
            return base.Channel.GetAlwaysOnData(listenerIpAddressOrDnsName);
        }
        
        public System.Threading.Tasks.Task<AlwaysOnData> GetAlwaysOnDataAsync(string listenerIpAddressOrDnsName) {
            return base.Channel.GetAlwaysOnDataAsync(listenerIpAddressOrDnsName);
        }
        
        public AlwaysOnDataWithFCI GetAlwaysOnDataV1(string listenerIpAddressOrDnsName) {
            return base.Channel.GetAlwaysOnDataV1(listenerIpAddressOrDnsName);
        }
        
        public System.Threading.Tasks.Task<AlwaysOnDataWithFCI> GetAlwaysOnDataV1Async(string listenerIpAddressOrDnsName) {
            return base.Channel.GetAlwaysOnDataV1Async(listenerIpAddressOrDnsName);
        }
        
        public System.Collections.Generic.List<SqlClusterData> GetClusterData() {
            return base.Channel.GetClusterData();
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.List<SqlClusterData>> GetClusterDataAsync() {
            return base.Channel.GetClusterDataAsync();
        }
        
        public System.Collections.Generic.List<SqlClusterData> GetClusterDataV1(string virtualServerNameOrIpAddress) {
            return base.Channel.GetClusterDataV1(virtualServerNameOrIpAddress);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.List<SqlClusterData>> GetClusterDataV1Async(string virtualServerNameOrIpAddress) {
            return base.Channel.GetClusterDataV1Async(virtualServerNameOrIpAddress);
        }
        
        public System.Collections.Generic.List<string> GetInstalledSqlServerInstances() {
            return base.Channel.GetInstalledSqlServerInstances();
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetInstalledSqlServerInstancesAsync() {
            return base.Channel.GetInstalledSqlServerInstancesAsync();
        }
        
        public System.Exception GetLastError() {
            return base.Channel.GetLastError();
        }
        
        public System.Threading.Tasks.Task<System.Exception> GetLastErrorAsync() {
            return base.Channel.GetLastErrorAsync();
        }
        
        public int GetNextAvailablePort(int startPort, int endPort) {
            return base.Channel.GetNextAvailablePort(startPort, endPort);
        }
        
        public System.Threading.Tasks.Task<int> GetNextAvailablePortAsync(int startPort, int endPort) {
            return base.Channel.GetNextAvailablePortAsync(startPort, endPort);
        }
        
        public ApplicationConfiguration GetServiceConfiguration(string serviceId) {
            return base.Channel.GetServiceConfiguration(serviceId);
        }
        
        public System.Threading.Tasks.Task<ApplicationConfiguration> GetServiceConfigurationAsync(string serviceId) {
            return base.Channel.GetServiceConfigurationAsync(serviceId);
        }
        
        public bool IsServiceInstalled(string serviceId) {
            return base.Channel.IsServiceInstalled(serviceId);
        }
        
        public System.Threading.Tasks.Task<bool> IsServiceInstalledAsync(string serviceId) {
            return base.Channel.IsServiceInstalledAsync(serviceId);
        }
        
        public bool IsServiceMonitored(string serviceId) {
            return base.Channel.IsServiceMonitored(serviceId);
        }
        
        public System.Threading.Tasks.Task<bool> IsServiceMonitoredAsync(string serviceId) {
            return base.Channel.IsServiceMonitoredAsync(serviceId);
        }
        
        public bool IsServiceRunning(string serviceId) {
            return base.Channel.IsServiceRunning(serviceId);
        }
        
        public System.Threading.Tasks.Task<bool> IsServiceRunningAsync(string serviceId) {
            return base.Channel.IsServiceRunningAsync(serviceId);
        }
        
        public void Ping() {
            base.Channel.Ping();
        }
        
        public System.Threading.Tasks.Task PingAsync() {
            return base.Channel.PingAsync();
        }
        
        public bool RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration) {
            return base.Channel.RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(configuration);
        }
        
        public System.Threading.Tasks.Task<bool> RegisterOrStartOnDemandServiceAndUpdateServiceConfigurationAsync(ApplicationConfiguration configuration) {
            return base.Channel.RegisterOrStartOnDemandServiceAndUpdateServiceConfigurationAsync(configuration);
        }
        
        public void RemoveAllServices() {
            base.Channel.RemoveAllServices();
        }
        
        public System.Threading.Tasks.Task RemoveAllServicesAsync() {
            return base.Channel.RemoveAllServicesAsync();
        }
        
        public int RemoveAllServicesWithBaseFolder(string baseFolder) {
            return base.Channel.RemoveAllServicesWithBaseFolder(baseFolder);
        }
        
        public System.Threading.Tasks.Task<int> RemoveAllServicesWithBaseFolderAsync(string baseFolder) {
            return base.Channel.RemoveAllServicesWithBaseFolderAsync(baseFolder);
        }
        
        public string ServiceVersion() {
            return base.Channel.ServiceVersion();
        }
        
        public System.Threading.Tasks.Task<string> ServiceVersionAsync() {
            return base.Channel.ServiceVersionAsync();
        }
        
        public bool StartService(string serviceId) {
            return base.Channel.StartService(serviceId);
        }
        
        public System.Threading.Tasks.Task<bool> StartServiceAsync(string serviceId) {
            return base.Channel.StartServiceAsync(serviceId);
        }
        
        public bool StartServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration) {
            return base.Channel.StartServiceAndUpdateServiceConfiguration(configuration);
        }
        
        public System.Threading.Tasks.Task<bool> StartServiceAndUpdateServiceConfigurationAsync(ApplicationConfiguration configuration) {
            return base.Channel.StartServiceAndUpdateServiceConfigurationAsync(configuration);
        }

        public bool StopMonitoringService(string serviceId) {
            return base.Channel.StopMonitoringService(serviceId);
        }
        
        public System.Threading.Tasks.Task<bool> StopMonitoringServiceAsync(string serviceId) {
            return base.Channel.StopMonitoringServiceAsync(serviceId);
        }
        
        public bool StopService(string serviceId) {
            return base.Channel.StopService(serviceId);
        }
        
        public System.Threading.Tasks.Task<bool> StopServiceAsync(string serviceId) {
            return base.Channel.StopServiceAsync(serviceId);
        }
        
        public bool StopServiceAndRemoveServiceConfiguration(string serviceId) {
            return base.Channel.StopServiceAndRemoveServiceConfiguration(serviceId);
        }
        
        public System.Threading.Tasks.Task<bool> StopServiceAndRemoveServiceConfigurationAsync(string serviceId) {
            return base.Channel.StopServiceAndRemoveServiceConfigurationAsync(serviceId);
        }
        
        public int TestConfiguration(ApplicationConfiguration configuration, int timeout) {
            return base.Channel.TestConfiguration(configuration, timeout);
        }
        
        public System.Threading.Tasks.Task<int> TestConfigurationAsync(ApplicationConfiguration configuration, int timeout) {
            return base.Channel.TestConfigurationAsync(configuration, timeout);
        }

        public byte[] ActivationRead(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName) {
            return base.Channel.ActivationRead(productId, majorVersion, instanceName);
        }
        
        public System.Threading.Tasks.Task<byte[]> ActivationReadAsync(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName) {
            return base.Channel.ActivationReadAsync(productId, majorVersion, instanceName);
        }
        
        public bool ActivationWrite(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName, string data) {
            return base.Channel.ActivationWrite(productId, majorVersion, instanceName, data);
        }
        
        public System.Threading.Tasks.Task<bool> ActivationWriteAsync(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName, string data) {
            return base.Channel.ActivationWriteAsync(productId, majorVersion, instanceName, data);
        }
    }
}
