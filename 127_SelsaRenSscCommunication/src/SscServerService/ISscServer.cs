namespace SelsaRen.Ssc.Communication.SscServerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SscServerService.ISscServer")]
    public interface ISscServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/CheckSQLServerSupport", ReplyAction="http://tempuri.org/ISscServer/CheckSQLServerSupportResponse")]
        MvoInfo CheckSQLServerSupport(string sqlServerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/CheckSQLServerSupport", ReplyAction="http://tempuri.org/ISscServer/CheckSQLServerSupportResponse")]
        System.Threading.Tasks.Task<MvoInfo> CheckSQLServerSupportAsync(string sqlServerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsGmsaSQLServerSysAdmin", ReplyAction="http://tempuri.org/ISscServer/IsGmsaSQLServerSysAdminResponse")]
        bool IsGmsaSQLServerSysAdmin(string sqlServerName, string groupManagedServiceAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsGmsaSQLServerSysAdmin", ReplyAction="http://tempuri.org/ISscServer/IsGmsaSQLServerSysAdminResponse")]
        System.Threading.Tasks.Task<bool> IsGmsaSQLServerSysAdminAsync(string sqlServerName, string groupManagedServiceAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/CopyFileFromServer", ReplyAction="http://tempuri.org/ISscServer/CopyFileFromServerResponse")]
        CopyFileFromServerResponse CopyFileFromServer(CopyFileFromServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/CopyFileFromServer", ReplyAction="http://tempuri.org/ISscServer/CopyFileFromServerResponse")]
        System.Threading.Tasks.Task<CopyFileFromServerResponse> CopyFileFromServerAsync(CopyFileFromServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/CopyFileToServer", ReplyAction="http://tempuri.org/ISscServer/CopyFileToServerResponse")]
        bool CopyFileToServer(string filename, byte[] data, string location);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/CopyFileToServer", ReplyAction="http://tempuri.org/ISscServer/CopyFileToServerResponse")]
        System.Threading.Tasks.Task<bool> CopyFileToServerAsync(string filename, byte[] data, string location);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/DeleteFromServer", ReplyAction="http://tempuri.org/ISscServer/DeleteFromServerResponse")]
        bool DeleteFromServer(string filenameWithPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/DeleteFromServer", ReplyAction="http://tempuri.org/ISscServer/DeleteFromServerResponse")]
        System.Threading.Tasks.Task<bool> DeleteFromServerAsync(string filenameWithPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ExecuteFile", ReplyAction="http://tempuri.org/ISscServer/ExecuteFileResponse")]
        bool ExecuteFile(string filenameWithPath, string arguments, string userName, System.Security.SecureString password, string domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ExecuteFile", ReplyAction="http://tempuri.org/ISscServer/ExecuteFileResponse")]
        System.Threading.Tasks.Task<bool> ExecuteFileAsync(string filenameWithPath, string arguments, string userName, System.Security.SecureString password, string domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetAlwaysOnData", ReplyAction="http://tempuri.org/ISscServer/GetAlwaysOnDataResponse")]
        AlwaysOnData GetAlwaysOnData(string listenerIpAddressOrDnsName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetAlwaysOnData", ReplyAction="http://tempuri.org/ISscServer/GetAlwaysOnDataResponse")]
        System.Threading.Tasks.Task<AlwaysOnData> GetAlwaysOnDataAsync(string listenerIpAddressOrDnsName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetAlwaysOnDataV1", ReplyAction="http://tempuri.org/ISscServer/GetAlwaysOnDataV1Response")]
        AlwaysOnDataWithFCI GetAlwaysOnDataV1(string listenerIpAddressOrDnsName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetAlwaysOnDataV1", ReplyAction="http://tempuri.org/ISscServer/GetAlwaysOnDataV1Response")]
        System.Threading.Tasks.Task<AlwaysOnDataWithFCI> GetAlwaysOnDataV1Async(string listenerIpAddressOrDnsName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetClusterData", ReplyAction="http://tempuri.org/ISscServer/GetClusterDataResponse")]
        System.Collections.Generic.List<SqlClusterData> GetClusterData();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetClusterData", ReplyAction="http://tempuri.org/ISscServer/GetClusterDataResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<SqlClusterData>> GetClusterDataAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetClusterDataV1", ReplyAction="http://tempuri.org/ISscServer/GetClusterDataV1Response")]
        System.Collections.Generic.List<SqlClusterData> GetClusterDataV1(string virtualServerNameOrIpAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetClusterDataV1", ReplyAction="http://tempuri.org/ISscServer/GetClusterDataV1Response")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<SqlClusterData>> GetClusterDataV1Async(string virtualServerNameOrIpAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetInstalledSqlServerInstances", ReplyAction="http://tempuri.org/ISscServer/GetInstalledSqlServerInstancesResponse")]
        System.Collections.Generic.List<string> GetInstalledSqlServerInstances();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetInstalledSqlServerInstances", ReplyAction="http://tempuri.org/ISscServer/GetInstalledSqlServerInstancesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetInstalledSqlServerInstancesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetLastError", ReplyAction="http://tempuri.org/ISscServer/GetLastErrorResponse")]
        System.Exception GetLastError();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetLastError", ReplyAction="http://tempuri.org/ISscServer/GetLastErrorResponse")]
        System.Threading.Tasks.Task<System.Exception> GetLastErrorAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetNextAvailablePort", ReplyAction="http://tempuri.org/ISscServer/GetNextAvailablePortResponse")]
        int GetNextAvailablePort(int startPort, int endPort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetNextAvailablePort", ReplyAction="http://tempuri.org/ISscServer/GetNextAvailablePortResponse")]
        System.Threading.Tasks.Task<int> GetNextAvailablePortAsync(int startPort, int endPort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/GetServiceConfigurationResponse")]
        ApplicationConfiguration GetServiceConfiguration(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/GetServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/GetServiceConfigurationResponse")]
        System.Threading.Tasks.Task<ApplicationConfiguration> GetServiceConfigurationAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsServiceInstalled", ReplyAction="http://tempuri.org/ISscServer/IsServiceInstalledResponse")]
        bool IsServiceInstalled(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsServiceInstalled", ReplyAction="http://tempuri.org/ISscServer/IsServiceInstalledResponse")]
        System.Threading.Tasks.Task<bool> IsServiceInstalledAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsServiceMonitored", ReplyAction="http://tempuri.org/ISscServer/IsServiceMonitoredResponse")]
        bool IsServiceMonitored(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsServiceMonitored", ReplyAction="http://tempuri.org/ISscServer/IsServiceMonitoredResponse")]
        System.Threading.Tasks.Task<bool> IsServiceMonitoredAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsServiceRunning", ReplyAction="http://tempuri.org/ISscServer/IsServiceRunningResponse")]
        bool IsServiceRunning(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/IsServiceRunning", ReplyAction="http://tempuri.org/ISscServer/IsServiceRunningResponse")]
        System.Threading.Tasks.Task<bool> IsServiceRunningAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/Ping", ReplyAction="http://tempuri.org/ISscServer/PingResponse")]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/Ping", ReplyAction="http://tempuri.org/ISscServer/PingResponse")]
        System.Threading.Tasks.Task PingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/RegisterOrStartOnDemandServiceAndUpdateServiceConfigura" +
            "tionResponse")]
        bool RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/RegisterOrStartOnDemandServiceAndUpdateServiceConfigura" +
            "tionResponse")]
        System.Threading.Tasks.Task<bool> RegisterOrStartOnDemandServiceAndUpdateServiceConfigurationAsync(ApplicationConfiguration configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/RemoveAllServices", ReplyAction="http://tempuri.org/ISscServer/RemoveAllServicesResponse")]
        void RemoveAllServices();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/RemoveAllServices", ReplyAction="http://tempuri.org/ISscServer/RemoveAllServicesResponse")]
        System.Threading.Tasks.Task RemoveAllServicesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/RemoveAllServicesWithBaseFolder", ReplyAction="http://tempuri.org/ISscServer/RemoveAllServicesWithBaseFolderResponse")]
        int RemoveAllServicesWithBaseFolder(string baseFolder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/RemoveAllServicesWithBaseFolder", ReplyAction="http://tempuri.org/ISscServer/RemoveAllServicesWithBaseFolderResponse")]
        System.Threading.Tasks.Task<int> RemoveAllServicesWithBaseFolderAsync(string baseFolder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ServiceVersion", ReplyAction="http://tempuri.org/ISscServer/ServiceVersionResponse")]
        string ServiceVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ServiceVersion", ReplyAction="http://tempuri.org/ISscServer/ServiceVersionResponse")]
        System.Threading.Tasks.Task<string> ServiceVersionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StartService", ReplyAction="http://tempuri.org/ISscServer/StartServiceResponse")]
        bool StartService(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StartService", ReplyAction="http://tempuri.org/ISscServer/StartServiceResponse")]
        System.Threading.Tasks.Task<bool> StartServiceAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StartServiceAndUpdateServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/StartServiceAndUpdateServiceConfigurationResponse")]
        bool StartServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StartServiceAndUpdateServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/StartServiceAndUpdateServiceConfigurationResponse")]
        System.Threading.Tasks.Task<bool> StartServiceAndUpdateServiceConfigurationAsync(ApplicationConfiguration configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StopMonitoringService", ReplyAction="http://tempuri.org/ISscServer/StopMonitoringServiceResponse")]
        bool StopMonitoringService(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StopMonitoringService", ReplyAction="http://tempuri.org/ISscServer/StopMonitoringServiceResponse")]
        System.Threading.Tasks.Task<bool> StopMonitoringServiceAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StopService", ReplyAction="http://tempuri.org/ISscServer/StopServiceResponse")]
        bool StopService(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StopService", ReplyAction="http://tempuri.org/ISscServer/StopServiceResponse")]
        System.Threading.Tasks.Task<bool> StopServiceAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StopServiceAndRemoveServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/StopServiceAndRemoveServiceConfigurationResponse")]
        bool StopServiceAndRemoveServiceConfiguration(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/StopServiceAndRemoveServiceConfiguration", ReplyAction="http://tempuri.org/ISscServer/StopServiceAndRemoveServiceConfigurationResponse")]
        System.Threading.Tasks.Task<bool> StopServiceAndRemoveServiceConfigurationAsync(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/TestConfiguration", ReplyAction="http://tempuri.org/ISscServer/TestConfigurationResponse")]
        int TestConfiguration(ApplicationConfiguration configuration, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/TestConfiguration", ReplyAction="http://tempuri.org/ISscServer/TestConfigurationResponse")]
        System.Threading.Tasks.Task<int> TestConfigurationAsync(ApplicationConfiguration configuration, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ActivationRead", ReplyAction="http://tempuri.org/ISscServer/ActivationReadResponse")]
        byte[] ActivationRead(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ActivationRead", ReplyAction="http://tempuri.org/ISscServer/ActivationReadResponse")]
        System.Threading.Tasks.Task<byte[]> ActivationReadAsync(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ActivationWrite", ReplyAction="http://tempuri.org/ISscServer/ActivationWriteResponse")]
        bool ActivationWrite(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName, string data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISscServer/ActivationWrite", ReplyAction="http://tempuri.org/ISscServer/ActivationWriteResponse")]
        System.Threading.Tasks.Task<bool> ActivationWriteAsync(SelsaRen.Common.Misc.SelsaRenProductId productId, int majorVersion, string instanceName, string data);
    }
}
