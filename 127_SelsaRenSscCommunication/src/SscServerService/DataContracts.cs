// The service reference's data and message contracts, as the proxy in this folder uses them: the same wire
// names as the agent's own contracts, kept apart so that SscController converts between the two.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SelsaRen.Ssc.Communication.SscServerService
{
    internal static class ContractNamespaces
    {
        internal const string DATA = "http://schemas.datacontract.org/2004/07/SelsaRen.Ssc.Communication";
    }

    [DataContract(Name = "MvoInfo", Namespace = ContractNamespaces.DATA)]
    public class MvoInfo
    {
        [DataMember(EmitDefaultValue = false)]
        public bool Allowed { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ExceptionMessage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsMvoException { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServerVersionName { get; set; }
    }

    [DataContract(Name = "HostInfo", Namespace = ContractNamespaces.DATA)]
    public class HostInfo
    {
        [DataMember(EmitDefaultValue = false)]
        public List<string> HostAddresses { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string HostName { get; set; }
    }

    [DataContract(Name = "SqlClusterData", Namespace = ContractNamespaces.DATA)]
    public class SqlClusterData
    {
        [DataMember(EmitDefaultValue = false)]
        public HostInfo ClusterName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<HostInfo> ClusterNodes { get; set; }
    }

    [DataContract(Name = "AlwaysOnData", Namespace = ContractNamespaces.DATA)]
    [KnownType(typeof(AlwaysOnDataWithFCI))]
    public class AlwaysOnData
    {
        [DataMember(EmitDefaultValue = false)]
        public HostInfo AgListener { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<HostInfo> Replicas { get; set; }
    }

    [DataContract(Name = "AlwaysOnDataWithFCI", Namespace = ContractNamespaces.DATA)]
    public class AlwaysOnDataWithFCI : AlwaysOnData
    {
        [DataMember(EmitDefaultValue = false)]
        public List<SqlClusterData> FciReplicas { get; set; }
    }

    [DataContract(Name = "ApplicationConfiguration", Namespace = ContractNamespaces.DATA)]
    public class ApplicationConfiguration
    {
        [DataMember(EmitDefaultValue = false)]
        public int ApplicationType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Domain { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServiceArgs { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServiceExe { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServiceFolder { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool StartOnDemand { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Username { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsGmsa { get; set; }
    }

    [MessageContract(WrapperName = "CopyFileFromServer", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CopyFileFromServerRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string filename;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string location;
    }

    [MessageContract(WrapperName = "CopyFileFromServerResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CopyFileFromServerResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool CopyFileFromServerResult;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public byte[] data;
    }
}
