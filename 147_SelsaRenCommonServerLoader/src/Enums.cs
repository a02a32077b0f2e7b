namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// How a live loader asks SMO to fetch object properties.
    /// </summary>
    public enum DefaultInitFieldsBehaviour
    {
        Default,
        DisableLazyLoading,
        NoInit,
        AdHoc,
        SnapshotDefault,
        LoadAllProperties,
        IgnoreExceptionInInitialization,
        IncludeNonDefaultComparisonProperties
    }

    /// <summary>
    /// The state of a wrapped object, with the names and values of SMO's SqlSmoState.
    /// </summary>
    public enum SQLState
    {
        Pending = 0,
        Creating = 1,
        Existing = 2,
        ToBeDropped = 3,
        Dropped = 4
    }

    /// <summary>
    /// The server-level objects a loader gives by name.
    /// </summary>
    public enum ServerObjects
    {
        Audits,
        AvailabilityGroups,
        BackupDevices,
        Collations,
        Configuration,
        Credentials,
        CryptographicProviders,
        Databases,
        Endpoints,
        FullTextService,
        Information,
        Jobs,
        JobServer,
        Languages,
        LinkedServers,
        Logins,
        Mail,
        Roles,
        ServerAuditSpecifications,
        ServiceMasterKey,
        Settings,
        SystemDataTypes,
        SystemMessages,
        Triggers,
        UserDefinedMessages,
        UserOptions
    }

    /// <summary>
    /// The object types a snapshot can leave out.
    /// </summary>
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

namespace SelsaRen.Common.ServerLoader
{
    // Snapshot copies of SMO enums: same names and values as the SMO enums of the same names.

    public enum DatabaseEncryptionAlgorithm
    {
        Aes128 = 0,
        Aes192 = 1,
        Aes256 = 2,
        TripleDes = 3
    }

    public enum DatabaseEncryptionState
    {
        None = 0,
        Unencrypted = 1,
        EncryptionInProgress = 2,
        Encrypted = 3,
        EncryptionKeyChangesInProgress = 4,
        DecryptionInProgress = 5
    }

    public enum DatabaseEncryptionType
    {
        ServerCertificate = 0,
        ServerAsymmetricKey = 1
    }

    public enum ServerMirroringRole
    {
        None = 0,
        Partner = 1,
        Witness = 2,
        All = 3
    }

    public enum EndpointAuthenticationOrder
    {
        Ntlm = 1,
        Kerberos = 2,
        Negotiate = 3,
        Certificate = 4,
        NtlmCertificate = 5,
        KerberosCertificate = 6,
        NegotiateCertificate = 7,
        CertificateNtlm = 8,
        CertificateKerberos = 9,
        CertificateNegotiate = 10
    }

    public enum EndpointEncryption
    {
        Disabled = 0,
        Supported = 1,
        Required = 2
    }

    public enum EndpointEncryptionAlgorithm
    {
        None = 0,
        RC4 = 1,
        Aes = 2,
        AesRC4 = 3,
        RC4Aes = 4
    }

    public enum CompletionResult
    {
        Failed = 0,
        Succeeded = 1,
        Retry = 2,
        Cancelled = 3,
        InProgress = 4,
        Unknown = 5
    }

    public enum StepCompletionAction
    {
        QuitWithSuccess = 1,
        QuitWithFailure = 2,
        GoToNextStep = 3,
        GoToStep = 4
    }

    public enum OSRunPriority
    {
        Normal = 0,
        AboveNormal = 1,
        TimeCritical = 15,
        Idle = -15,
        BelowNormal = -1
    }

    [System.Flags]
    public enum JobStepFlags
    {
        None = 0,
        AppendToLogFile = 2,
        AppendToJobHistory = 4,
        LogToTableWithOverwrite = 8,
        AppendToTableLog = 16,
        AppendAllCmdExecOutputToJobHistory = 32,
        ProvideStopProcessEvent = 64
    }

    public enum FileGrowthType
    {
        KB = 0,
        Percent = 1,
        None = 99
    }
}
