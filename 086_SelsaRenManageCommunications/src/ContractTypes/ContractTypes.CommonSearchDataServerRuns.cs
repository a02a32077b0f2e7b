namespace SelsaRen.Manage.Communications.ContractTypes {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums", IsNullable=true)]
    public enum AuthenticationType {
        
        /// <remarks/>
        WINDOWS,
        
        /// <remarks/>
        SQL,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule", IsNullable=true)]
    public enum DailyOccuranceType {
        
        /// <remarks/>
        OnceAt,
        
        /// <remarks/>
        EveryTime,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums", IsNullable=true)]
    public enum DiscoveryMethod {
        
        /// <remarks/>
        Registry = 1,
        
        /// <remarks/>
        WMI = 2,
        
        /// <remarks/>
        SCM = 4,
        
        /// <remarks/>
        SSRP = 8,
        
        /// <remarks/>
        IpPortScan = 16,
        
        /// <remarks/>
        DomainScan = 32,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum HealthCheckCategoryEnum {
        
        /// <remarks/>
        ServerSettings,
        
        /// <remarks/>
        Database,
        
        /// <remarks/>
        SQLAgent,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum HealthCheckResultEnum {
        
        /// <remarks/>
        Pass,
        
        /// <remarks/>
        Fail,
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Ignored,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum HealthCheckSeverityEnum {
        
        /// <remarks/>
        Low,
        
        /// <remarks/>
        Medium,
        
        /// <remarks/>
        High,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums", IsNullable=true)]
    public enum InstanceType {
        
        /// <remarks/>
        Unknown = 0,
        
        /// <remarks/>
        SqlServer = 1,
        
        /// <remarks/>
        SSRS = 2,
        
        /// <remarks/>
        SSAS = 3,
        
        /// <remarks/>
        SSIS = 4,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum JobResultEnum {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Fail,
        
        /// <remarks/>
        Info,
        
        /// <remarks/>
        Cancel,
        
        /// <remarks/>
        Skipped,
        
        /// <remarks/>
        Running,
        
        /// <remarks/>
        Partial,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum JobStatusEnum {
        
        /// <remarks/>
        Idle,
        
        /// <remarks/>
        Running,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums", IsNullable=true)]
    public enum LoginArea {
        
        /// <remarks/>
        SQL = 1,
        
        /// <remarks/>
        SSIS = 2,
        
        /// <remarks/>
        SSAS = 4,
        
        /// <remarks/>
        SSRS = 8,
        
        /// <remarks/>
        WMI = 16,
        
        /// <remarks/>
        SCM = 32,
        
        /// <remarks/>
        ALL = 64,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum MaintenanceType {
        
        /// <remarks/>
        None = 1,
        
        /// <remarks/>
        Healthcheck = 2,
        
        /// <remarks/>
        Comparison = 4,
        
        /// <remarks/>
        Snapshot = 8,
        
        /// <remarks/>
        Documentation = 16,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule", IsNullable=true)]
    public enum MonthlySegment {
        
        /// <remarks/>
        First = 1,
        
        /// <remarks/>
        Second = 2,
        
        /// <remarks/>
        Third = 4,
        
        /// <remarks/>
        Fourth = 8,
        
        /// <remarks/>
        Last = 16,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule", IsNullable=true)]
    public enum MonthlySheduleType {
        
        /// <remarks/>
        OnMonthDay,
        
        /// <remarks/>
        OnMonthSegmentWeekDay,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum NotifyEvents {
        
        /// <remarks/>
        Failure,
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Canceled,
        
        /// <remarks/>
        Skipped,
        
        /// <remarks/>
        Info,
        
        /// <remarks/>
        Dependent,
        
        /// <remarks/>
        Dependent2,
        
        /// <remarks/>
        ComparisonReport,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.ServerComparer")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.ServerComparer", IsNullable=true)]
    public enum ObjectType {
        
        /// <remarks/>
        SERVER,
        
        /// <remarks/>
        ALERT,
        
        /// <remarks/>
        ALERTCATEGORY,
        
        /// <remarks/>
        ALERTSYSTEM,
        
        /// <remarks/>
        APPLICATIONROLE,
        
        /// <remarks/>
        ASYMMETRICKEY,
        
        /// <remarks/>
        AUDIT,
        
        /// <remarks/>
        AVAILABILITYDATABASE,
        
        /// <remarks/>
        AVAILABILITYGROUP,
        
        /// <remarks/>
        AVAILABILITYGROUPLISTENER,
        
        /// <remarks/>
        AVAILABILITYGROUPLISTENERIPADDRESS,
        
        /// <remarks/>
        AVAILABILITYREPLICA,
        
        /// <remarks/>
        BACKUPDEVICE,
        
        /// <remarks/>
        BROKERPRIORITY,
        
        /// <remarks/>
        BROKERSERVICE,
        
        /// <remarks/>
        CERTIFICATE,
        
        /// <remarks/>
        CHECK,
        
        /// <remarks/>
        COLLATION,
        
        /// <remarks/>
        COLUMN,
        
        /// <remarks/>
        CONFIGURATIONVALUE,
        
        /// <remarks/>
        CREDENTIAL,
        
        /// <remarks/>
        CRYPTOGRAPHICPROVIDER,
        
        /// <remarks/>
        DATABASE,
        
        /// <remarks/>
        DATABASEAUDITSPECIFICATION,
        
        /// <remarks/>
        DATABASEDDLTRIGGER,
        
        /// <remarks/>
        DATABASEENCRYPTIONKEY,
        
        /// <remarks/>
        DATABASEFILE,
        
        /// <remarks/>
        DATABASEMIRRORINGPAYLOAD,
        
        /// <remarks/>
        DATABASEOPTIONS,
        
        /// <remarks/>
        DATABASEREPLICASTATE,
        
        /// <remarks/>
        DATABASEROLE,
        
        /// <remarks/>
        DATAFILE,
        
        /// <remarks/>
        DATATYPE,
        
        /// <remarks/>
        DEFAULT,
        
        /// <remarks/>
        DEFAULTCONSTRAINT,
        
        /// <remarks/>
        DEFAULTLANGUAGE,
        
        /// <remarks/>
        ENDPOINT,
        
        /// <remarks/>
        EXTENDEDPROPERTY,
        
        /// <remarks/>
        EXTENDEDSTOREDPROCEDURE,
        
        /// <remarks/>
        FEDERATION,
        
        /// <remarks/>
        FILEGROUP,
        
        /// <remarks/>
        FOREIGNKEY,
        
        /// <remarks/>
        FOREIGNKEYCOLUMN,
        
        /// <remarks/>
        FULLTEXTCATALOG,
        
        /// <remarks/>
        FULLTEXTINDEX,
        
        /// <remarks/>
        FULLTEXTINDEXCOLUMN,
        
        /// <remarks/>
        FULLTEXTSERVICE,
        
        /// <remarks/>
        FULLTEXTSTOPLIST,
        
        /// <remarks/>
        HTTPPROTOCOL,
        
        /// <remarks/>
        INDEX,
        
        /// <remarks/>
        INDEXEDCOLUMN,
        
        /// <remarks/>
        INDEXEDXMLPATH,
        
        /// <remarks/>
        INDEXEDXMLPATHNAMESPACE,
        
        /// <remarks/>
        JOB,
        
        /// <remarks/>
        JOBCATEGORY,
        
        /// <remarks/>
        JOBSCHEDULE,
        
        /// <remarks/>
        JOBSERVER,
        
        /// <remarks/>
        JOBSTEP,
        
        /// <remarks/>
        LANGUAGE,
        
        /// <remarks/>
        LANGUAGEINFO,
        
        /// <remarks/>
        LINKEDSERVER,
        
        /// <remarks/>
        LINKEDSERVERLOGIN,
        
        /// <remarks/>
        LOGFILE,
        
        /// <remarks/>
        LOGIN,
        
        /// <remarks/>
        MAILACCOUNT,
        
        /// <remarks/>
        MAILPROFILE,
        
        /// <remarks/>
        MAILSERVER,
        
        /// <remarks/>
        MASTERKEY,
        
        /// <remarks/>
        MESSAGETYPE,
        
        /// <remarks/>
        MESSAGETYPEMAPPING,
        
        /// <remarks/>
        OLEDBPROVIDERSETTINGS,
        
        /// <remarks/>
        OPERATOR,
        
        /// <remarks/>
        OPERATORCATEGORY,
        
        /// <remarks/>
        ORDERCOLUMN,
        
        /// <remarks/>
        PARTITIONFUNCTION,
        
        /// <remarks/>
        PARTITIONFUNCTIONPARAMETER,
        
        /// <remarks/>
        PARTITIONSCHEME,
        
        /// <remarks/>
        PARTITIONSCHEMEPARAMETER,
        
        /// <remarks/>
        PAYLOAD,
        
        /// <remarks/>
        PHYSICALPARTITION,
        
        /// <remarks/>
        PLANGUIDE,
        
        /// <remarks/>
        PROTOCOL,
        
        /// <remarks/>
        PROXYACCOUNT,
        
        /// <remarks/>
        REMOTESERVICEBINDING,
        
        /// <remarks/>
        RULE,
        
        /// <remarks/>
        SCHEMA,
        
        /// <remarks/>
        SEARCHPROPERTY,
        
        /// <remarks/>
        SEARCHPROPERTYLIST,
        
        /// <remarks/>
        SEQUENCE,
        
        /// <remarks/>
        SERVERAUDITSPECIFICATION,
        
        /// <remarks/>
        SERVERDDLTRIGGER,
        
        /// <remarks/>
        SERVERPERMISSION,
        
        /// <remarks/>
        SERVERROLE,
        
        /// <remarks/>
        SERVICEBROKER,
        
        /// <remarks/>
        SERVICEBROKERPAYLOAD,
        
        /// <remarks/>
        SERVICECONTRACT,
        
        /// <remarks/>
        SERVICECONTRACTMAPPING,
        
        /// <remarks/>
        SERVICEMASTERKEY,
        
        /// <remarks/>
        SERVICEQUEUE,
        
        /// <remarks/>
        SERVICEROUTE,
        
        /// <remarks/>
        SOAPPAYLOAD,
        
        /// <remarks/>
        SOAPPAYLOADMETHOD,
        
        /// <remarks/>
        SQLASSEMBLY,
        
        /// <remarks/>
        SQLASSEMBLYFILE,
        
        /// <remarks/>
        SQLMAIL,
        
        /// <remarks/>
        STATISTIC,
        
        /// <remarks/>
        STATISTICCOLUMN,
        
        /// <remarks/>
        STOREDPROCEDURE,
        
        /// <remarks/>
        STOREDPROCEDUREPARAMETER,
        
        /// <remarks/>
        SYMMETRICKEY,
        
        /// <remarks/>
        SYNONYM,
        
        /// <remarks/>
        SYSTEMDATATYPE,
        
        /// <remarks/>
        SYSTEMMESSAGE,
        
        /// <remarks/>
        TABLE,
        
        /// <remarks/>
        TARGETSERVER,
        
        /// <remarks/>
        TARGETSERVERGROUP,
        
        /// <remarks/>
        TCPPROTOCOL,
        
        /// <remarks/>
        TRIGGER,
        
        /// <remarks/>
        USER,
        
        /// <remarks/>
        USERDEFINEDAGGREGATE,
        
        /// <remarks/>
        USERDEFINEDAGGREGATEPARAMETER,
        
        /// <remarks/>
        USERDEFINEDDATATYPE,
        
        /// <remarks/>
        USERDEFINEDFUNCTION,
        
        /// <remarks/>
        USERDEFINEDFUNCTIONPARAMETER,
        
        /// <remarks/>
        USERDEFINEDMESSAGE,
        
        /// <remarks/>
        USERDEFINEDTABLETYPE,
        
        /// <remarks/>
        USERDEFINEDTYPE,
        
        /// <remarks/>
        VIEW,
        
        /// <remarks/>
        XMLSCHEMACOLLECTION,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums", IsNullable=true)]
    public enum SearchState {
        
        /// <remarks/>
        IpDiscovered = 1,
        
        /// <remarks/>
        DomainDiscovered = 2,
        
        /// <remarks/>
        PortSeaching = 4,
        
        /// <remarks/>
        TryToConnect = 8,
        
        /// <remarks/>
        RegistryDiscovered = 16,
        
        /// <remarks/>
        Canceled = 32,
        
        /// <remarks/>
        Finished = 64,
    }
}

namespace SelsaRen.Manage.Communications.ContractTypes {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum ServerStatus {
        
        /// <remarks/>
        Connecting,
        
        /// <remarks/>
        Online,
        
        /// <remarks/>
        Offline,
        
        /// <remarks/>
        Refreshing,
        
        /// <remarks/>
        LoginError,
        
        /// <remarks/>
        Unknown,
    }
}
