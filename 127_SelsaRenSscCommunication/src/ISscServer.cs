/*
 * Declares the WCF service contract for a remote server. The ServiceContract attribute marks the
 * interface, and each OperationContract attribute exposes one method as a request/reply operation.
 * The operations cover SQL Server and cluster queries, file transfer and execution, service
 * lifecycle control, port lookup and activation data. The contract itself imposes no order of
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.ServiceModel;
using SelsaRen.Common.Misc;

namespace SelsaRen.Ssc.Communication {
    /// <summary>
    /// The attribute is applied with no arguments, so the contract name and namespace fall back to
    /// WCF's defaults.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    internal interface ISscServer {
        
        [System.ServiceModel.OperationContractAttribute()]
        MvoInfo CheckSQLServerSupport(string sqlServerName);

        [System.ServiceModel.OperationContractAttribute()]
        bool IsGmsaSQLServerSysAdmin(string sqlServerName, string groupManagedServiceAccount);

        /// <summary>
        /// The out parameter is carried back in the reply message together with the bool result, so
        /// one round trip yields both the success flag and the file bytes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool CopyFileFromServer(string filename, string location, out byte[] data);

        [System.ServiceModel.OperationContractAttribute()]
        bool CopyFileToServer(string filename, byte[] data, string location);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool DeleteFromServer(string filenameWithPath);
        
        /// <summary>
        /// The defaults for userName, password and domain are C# compile-time values that the
        /// compiler fills in at call sites that omit them. They are not part of the message
        /// contract, so every call still sends all five values.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool ExecuteFile(string filenameWithPath, string arguments, string userName = "", SecureString password = null,
            string domain = "");
        
        [System.ServiceModel.OperationContractAttribute()]
        AlwaysOnData GetAlwaysOnData(string listenerIpAddressOrDnsName);
        
        /// <summary>
        /// This is a separate operation from GetAlwaysOnData with a different return type, so
        /// clients can call either one.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        AlwaysOnDataWithFCI GetAlwaysOnDataV1(string listenerIpAddressOrDnsName);

        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<SqlClusterData> GetClusterData();

        /// <summary>
        /// This operation takes a target name or address, whereas GetClusterData takes no argument,
        /// and both return the same list type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<SqlClusterData> GetClusterDataV1(string virtualServerNameOrIpAddress);

        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<string> GetInstalledSqlServerInstances();

        /// <summary>
        /// The failure detail is returned as an ordinary result value rather than raised as a
        /// fault.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        Exception GetLastError();

        [System.ServiceModel.OperationContractAttribute()]
        int GetNextAvailablePort(int startPort, int endPort);
        
        [System.ServiceModel.OperationContractAttribute()]
        ApplicationConfiguration GetServiceConfiguration(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsServiceInstalled(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsServiceMonitored(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsServiceRunning(string serviceId);
        
        /// <summary>
        /// Ping takes and returns nothing, so completing without a communication exception is its
        /// only result.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute()]
        bool RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration);
        
        [System.ServiceModel.OperationContractAttribute()]
        void RemoveAllServices();

        [System.ServiceModel.OperationContractAttribute()]
        int RemoveAllServicesWithBaseFolder(string baseFolder);

        [System.ServiceModel.OperationContractAttribute()]
        string ServiceVersion();

        [System.ServiceModel.OperationContractAttribute()]
        bool StartService(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool StartServiceAndUpdateServiceConfiguration(ApplicationConfiguration configuration);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool StopMonitoringService(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool StopService(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool StopServiceAndRemoveServiceConfiguration(string serviceId);
        
        [System.ServiceModel.OperationContractAttribute()]
        int TestConfiguration(ApplicationConfiguration configuration, int timeout);

        [System.ServiceModel.OperationContractAttribute()]
        byte[] ActivationRead(SelsaRenProductId productId, int majorVersion, string instanceName);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool ActivationWrite(SelsaRenProductId productId, int majorVersion, string instanceName, string data);
    }
}
