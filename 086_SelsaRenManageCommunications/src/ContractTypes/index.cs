using System;

namespace SelsaRen.Manage.Communications.ContractTypes
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.ServerLoader")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.ServerLoader", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    public enum SnapObjectType
    {
        
        SERVER,
        
        ALERT,
        
        ALERTCATEGORY,
        
        ALERTSYSTEM,
        
        APPLICATIONROLE,
        
        ASYMMETRICKEY,
        
        AUDIT,
        
        AVAILABILITYDATABASE,
        
        AVAILABILITYGROUP,
        
        AVAILABILITYGROUPLISTENER,
        
        AVAILABILITYGROUPLISTENERIPADDRESS,
        
        AVAILABILITYREPLICA,
        
        BACKUPDEVICE,
        
        BROKERPRIORITY,
        
        BROKERSERVICE,
        
        CERTIFICATE,
        
        CHECK,
        
        COLLATION,
        
        COLUMN,
        
        CONFIGURATIONVALUE,
        
        CREDENTIAL,
        
        CRYPTOGRAPHICPROVIDER,
        
        DATABASE,
        
        DATABASEAUDITSPECIFICATION,
        
        DATABASEDDLTRIGGER,
        
        DATABASEENCRYPTIONKEY,
        
        DATABASEMIRRORINGPAYLOAD,
        
        DATABASEOPTIONS,
        
        DATABASEREPLICASTATE,
        
        DATABASEROLE,
        
        DATAFILE,
        
        DATATYPE,
        
        DEFAULT,
        
        DEFAULTCONSTRAINT,
        
        DEFAULTLANGUAGE,
        
        ENDPOINT,
        
        EXTENDEDPROPERTY,
        
        EXTENDEDSTOREDPROCEDURE,
        
        FEDERATION,
        
        FILEGROUP,
        
        FOREIGNKEY,
        
        FOREIGNKEYCOLUMN,
        
        FULLTEXTCATALOG,
        
        FULLTEXTINDEX,
        
        FULLTEXTINDEXCOLUMN,
        
        FULLTEXTSERVICE,
        
        FULLTEXTSTOPLIST,
        
        HTTPPROTOCOL,
        
        INDEX,
        
        INDEXEDCOLUMN,
        
        INDEXEDXMLPATH,
        
        INDEXEDXMLPATHNAMESPACE,
        
        JOB,
        
        JOBCATEGORY,
        
        JOBSCHEDULE,
        
        JOBSERVER,
        
        JOBSTEP,
        
        LANGUAGE,
        
        LINKEDSERVER,
        
        LINKEDSERVERLOGIN,
        
        LOGFILE,
        
        LOGIN,
        
        MAILACCOUNT,
        
        MAILPROFILE,
        
        MAILSERVER,
        
        MASTERKEY,
        
        MESSAGETYPE,
        
        MESSAGETYPEMAPPING,
        
        OLEDBPROVIDERSETTINGS,
        
        OPERATOR,
        
        OPERATORCATEGORY,
        
        ORDERCOLUMN,
        
        PARTITIONFUNCTION,
        
        PARTITIONFUNCTIONPARAMETER,
        
        PARTITIONSCHEME,
        
        PARTITIONSCHEMEPARAMETER,
        
        PAYLOAD,
        
        PHYSICALPARTITION,
        
        PLANGUIDE,
        
        PROTOCOL,
        
        PROXYACCOUNT,
        
        REMOTESERVICEBINDING,
        
        RULE,
        
        SCHEMA,
        
        SEARCHPROPERTY,
        
        SEARCHPROPERTYLIST,
        
        SEQUENCE,
        
        SERVERAUDITSPECIFICATION,
        
        SERVERPERMISSION,
        
        SERVERROLE,
        
        SERVICEBROKER,
        
        SERVICEBROKERPAYLOAD,
        
        SERVICECONTRACT,
        
        SERVICECONTRACTMAPPING,
        
        SERVICEMASTERKEY,
        
        SERVICEQUEUE,
        
        SERVICEROUTE,
        
        SOAPPAYLOAD,
        
        SOAPPAYLOADMETHOD,
        
        SQLASSEMBLY,
        
        SQLASSEMBLYFILE,
        
        SQLMAIL,
        
        STATISTIC,
        
        STATISTICCOLUMN,
        
        STOREDPROCEDURE,
        
        STOREDPROCEDUREPARAMETER,
        
        SYMMETRICKEY,
        
        SYNONYM,
        
        SYSTEMDATATYPE,
        
        TABLE,
        
        TARGETSERVER,
        
        TARGETSERVERGROUP,
        
        TCPPROTOCOL,
        
        TRIGGER,
        
        USER,
        
        USERDEFINEDAGGREGATE,
        
        USERDEFINEDAGGREGATEPARAMETER,
        
        USERDEFINEDDATATYPE,
        
        USERDEFINEDFUNCTION,
        
        USERDEFINEDFUNCTIONPARAMETER,
        
        USERDEFINEDMESSAGE,
        
        USERDEFINEDTABLETYPE,
        
        USERDEFINEDTYPE,
        
        VIEW,
        
        XMLSCHEMACOLLECTION,
    }
}

namespace SelsaRen.Manage.Communications.UIServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UIServiceReference.IUI")]
    public interface IUI {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUI/Ping", ReplyAction="http://tempuri.org/IUI/PingResponse")]
        bool Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUI/Ping", ReplyAction="http://tempuri.org/IUI/PingResponse")]
        System.Threading.Tasks.Task<bool> PingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUI/UpdateJobStatus", ReplyAction="http://tempuri.org/IUI/UpdateJobStatusResponse")]
        void UpdateJobStatus(int jobId, SelsaRen.Manage.Shared.Enums.JobStatusEnum status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUI/UpdateJobStatus", ReplyAction="http://tempuri.org/IUI/UpdateJobStatusResponse")]
        System.Threading.Tasks.Task UpdateJobStatusAsync(int jobId, SelsaRen.Manage.Shared.Enums.JobStatusEnum status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUI/NotifyCommandExecuted", ReplyAction="http://tempuri.org/IUI/NotifyCommandExecutedResponse")]
        void NotifyCommandExecuted(System.Guid jobId, SelsaRen.Manage.Shared.Classes.OperationStatus status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUI/NotifyCommandExecuted", ReplyAction="http://tempuri.org/IUI/NotifyCommandExecutedResponse")]
        System.Threading.Tasks.Task NotifyCommandExecutedAsync(System.Guid jobId, SelsaRen.Manage.Shared.Classes.OperationStatus status);
    }
}
