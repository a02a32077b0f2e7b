namespace SelsaRen.Manage.Communications.AgentServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceType", Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    public enum InstanceType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SqlServer = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSRS = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSAS = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSIS = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginArea", Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    [System.FlagsAttribute()]
    public enum LoginArea : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQL = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSIS = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSAS = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSRS = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        WMI = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SCM = 32,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ALL = 65535,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectType", Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.ServerComparer")]
    public enum ObjectType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVER = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ALERT = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ALERTCATEGORY = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ALERTSYSTEM = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        APPLICATIONROLE = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASYMMETRICKEY = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AUDIT = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AVAILABILITYDATABASE = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AVAILABILITYGROUP = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AVAILABILITYGROUPLISTENER = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AVAILABILITYGROUPLISTENERIPADDRESS = 10,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AVAILABILITYREPLICA = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BACKUPDEVICE = 12,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BROKERPRIORITY = 13,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BROKERSERVICE = 14,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CERTIFICATE = 15,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CHECK = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        COLLATION = 17,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        COLUMN = 18,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONFIGURATIONVALUE = 19,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CREDENTIAL = 20,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CRYPTOGRAPHICPROVIDER = 21,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASE = 22,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEAUDITSPECIFICATION = 23,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEDDLTRIGGER = 24,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEENCRYPTIONKEY = 25,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEFILE = 26,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEMIRRORINGPAYLOAD = 27,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEOPTIONS = 28,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEREPLICASTATE = 29,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEROLE = 30,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATAFILE = 31,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATATYPE = 32,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULT = 33,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULTCONSTRAINT = 34,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULTLANGUAGE = 35,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENDPOINT = 36,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTENDEDPROPERTY = 37,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTENDEDSTOREDPROCEDURE = 38,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FEDERATION = 39,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILEGROUP = 40,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FOREIGNKEY = 41,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FOREIGNKEYCOLUMN = 42,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTCATALOG = 43,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTINDEX = 44,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTINDEXCOLUMN = 45,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTSERVICE = 46,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTSTOPLIST = 47,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        HTTPPROTOCOL = 48,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEX = 49,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEXEDCOLUMN = 50,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEXEDXMLPATH = 51,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEXEDXMLPATHNAMESPACE = 52,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOB = 53,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBCATEGORY = 54,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBSCHEDULE = 55,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBSERVER = 56,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBSTEP = 57,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LANGUAGE = 58,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LANGUAGEINFO = 59,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LINKEDSERVER = 60,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LINKEDSERVERLOGIN = 61,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGFILE = 62,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN = 63,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAILACCOUNT = 64,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAILPROFILE = 65,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAILSERVER = 66,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MASTERKEY = 67,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MESSAGETYPE = 68,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MESSAGETYPEMAPPING = 69,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        OLEDBPROVIDERSETTINGS = 70,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        OPERATOR = 71,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        OPERATORCATEGORY = 72,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORDERCOLUMN = 73,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONFUNCTION = 74,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONFUNCTIONPARAMETER = 75,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONSCHEME = 76,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONSCHEMEPARAMETER = 77,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PAYLOAD = 78,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PHYSICALPARTITION = 79,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PLANGUIDE = 80,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROTOCOL = 81,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROXYACCOUNT = 82,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        REMOTESERVICEBINDING = 83,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RULE = 84,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SCHEMA = 85,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SEARCHPROPERTY = 86,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SEARCHPROPERTYLIST = 87,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SEQUENCE = 88,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVERAUDITSPECIFICATION = 89,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVERDDLTRIGGER = 90,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVERPERMISSION = 91,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVERROLE = 92,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEBROKER = 93,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEBROKERPAYLOAD = 94,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICECONTRACT = 95,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICECONTRACTMAPPING = 96,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEMASTERKEY = 97,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEQUEUE = 98,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEROUTE = 99,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOAPPAYLOAD = 100,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOAPPAYLOADMETHOD = 101,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLASSEMBLY = 102,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLASSEMBLYFILE = 103,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLMAIL = 104,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATISTIC = 105,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATISTICCOLUMN = 106,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        STOREDPROCEDURE = 107,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        STOREDPROCEDUREPARAMETER = 108,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SYMMETRICKEY = 109,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SYNONYM = 110,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SYSTEMDATATYPE = 111,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SYSTEMMESSAGE = 112,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TABLE = 113,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TARGETSERVER = 114,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TARGETSERVERGROUP = 115,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TCPPROTOCOL = 116,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TRIGGER = 117,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USER = 118,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDAGGREGATE = 119,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDAGGREGATEPARAMETER = 120,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDDATATYPE = 121,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDFUNCTION = 122,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDFUNCTIONPARAMETER = 123,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDMESSAGE = 124,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDTABLETYPE = 125,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDTYPE = 126,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        VIEW = 127,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        XMLSCHEMACOLLECTION = 128,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchState", Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.Discovery.Enums")]
    [System.FlagsAttribute()]
    public enum SearchState : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        IpDiscovered = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DomainDiscovered = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortSeaching = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TryToConnect = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistryDiscovered = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Canceled = 32,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finished = 65535,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AgentServiceReference.IAgent")]
    public interface IAgent {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/AddColumn", ReplyAction="http://tempuri.org/IAgent/AddColumnResponse")]
        bool AddColumn(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string database, string table, string column, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/AddColumn", ReplyAction="http://tempuri.org/IAgent/AddColumnResponse")]
        System.Threading.Tasks.Task<bool> AddColumnAsync(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string database, string table, string column, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/CheckFilepath", ReplyAction="http://tempuri.org/IAgent/CheckFilepathResponse")]
        bool CheckFilepath(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/CheckFilepath", ReplyAction="http://tempuri.org/IAgent/CheckFilepathResponse")]
        System.Threading.Tasks.Task<bool> CheckFilepathAsync(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/ExecuteCommand", ReplyAction="http://tempuri.org/IAgent/ExecuteCommandResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.ExecuteTSQLCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.SnapshotCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.DocumentCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.DiscoveryCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.ComparisonCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.HealthCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.OneTimeSchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.RecurringSchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.DailySchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.WeeklySchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.MonthlySchedule))]
        void ExecuteCommand(System.Guid jobId, SelsaRen.Manage.Shared.Info.JobInfo job);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/ExecuteCommand", ReplyAction="http://tempuri.org/IAgent/ExecuteCommandResponse")]
        System.Threading.Tasks.Task ExecuteCommandAsync(System.Guid jobId, SelsaRen.Manage.Shared.Info.JobInfo job);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/ExecuteCommandSync", ReplyAction="http://tempuri.org/IAgent/ExecuteCommandSyncResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.ExecuteTSQLCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.SnapshotCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.DocumentCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.DiscoveryCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.ComparisonCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Manage.Shared.Info.Commands.HealthCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.OneTimeSchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.RecurringSchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.DailySchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.WeeklySchedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SelsaRen.Common.CommonLib.Schedule.MonthlySchedule))]
        SelsaRen.Manage.Shared.Classes.OperationStatus ExecuteCommandSync(SelsaRen.Manage.Shared.Info.JobInfo job);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/ExecuteCommandSync", ReplyAction="http://tempuri.org/IAgent/ExecuteCommandSyncResponse")]
        System.Threading.Tasks.Task<SelsaRen.Manage.Shared.Classes.OperationStatus> ExecuteCommandSyncAsync(SelsaRen.Manage.Shared.Info.JobInfo job);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetLogFile", ReplyAction="http://tempuri.org/IAgent/GetLogFileResponse")]
        GetLogFileResponse GetLogFile(GetLogFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetLogFile", ReplyAction="http://tempuri.org/IAgent/GetLogFileResponse")]
        System.Threading.Tasks.Task<GetLogFileResponse> GetLogFileAsync(GetLogFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/Sync", ReplyAction="http://tempuri.org/IAgent/SyncResponse")]
        void Sync(SelsaRen.Manage.Shared.Enums.SyncFlagsEnum flags);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/Sync", ReplyAction="http://tempuri.org/IAgent/SyncResponse")]
        System.Threading.Tasks.Task SyncAsync(SelsaRen.Manage.Shared.Enums.SyncFlagsEnum flags);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetProcessID", ReplyAction="http://tempuri.org/IAgent/GetProcessIDResponse")]
        SelsaRen.Manage.Shared.Info.CurrentJobInfo[] GetProcessID(string dbName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetProcessID", ReplyAction="http://tempuri.org/IAgent/GetProcessIDResponse")]
        System.Threading.Tasks.Task<SelsaRen.Manage.Shared.Info.CurrentJobInfo[]> GetProcessIDAsync(string dbName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetRunningJobs", ReplyAction="http://tempuri.org/IAgent/GetRunningJobsResponse")]
        int[] GetRunningJobs();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetRunningJobs", ReplyAction="http://tempuri.org/IAgent/GetRunningJobsResponse")]
        System.Threading.Tasks.Task<int[]> GetRunningJobsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetVersion", ReplyAction="http://tempuri.org/IAgent/GetVersionResponse")]
        System.Version GetVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/GetVersion", ReplyAction="http://tempuri.org/IAgent/GetVersionResponse")]
        System.Threading.Tasks.Task<System.Version> GetVersionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/IsAzure", ReplyAction="http://tempuri.org/IAgent/IsAzureResponse")]
        bool IsAzure(SelsaRen.Manage.Shared.Info.SqlConnectionInfo sqlConnectionInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/IsAzure", ReplyAction="http://tempuri.org/IAgent/IsAzureResponse")]
        System.Threading.Tasks.Task<bool> IsAzureAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo sqlConnectionInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/IsServerRunning", ReplyAction="http://tempuri.org/IAgent/IsServerRunningResponse")]
        bool IsServerRunning(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/IsServerRunning", ReplyAction="http://tempuri.org/IAgent/IsServerRunningResponse")]
        System.Threading.Tasks.Task<bool> IsServerRunningAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/KillProcess", ReplyAction="http://tempuri.org/IAgent/KillProcessResponse")]
        void KillProcess(int id, string dbName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/KillProcess", ReplyAction="http://tempuri.org/IAgent/KillProcessResponse")]
        System.Threading.Tasks.Task KillProcessAsync(int id, string dbName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/Ping", ReplyAction="http://tempuri.org/IAgent/PingResponse")]
        bool Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/Ping", ReplyAction="http://tempuri.org/IAgent/PingResponse")]
        System.Threading.Tasks.Task<bool> PingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/RunJobNow", ReplyAction="http://tempuri.org/IAgent/RunJobNowResponse")]
        void RunJobNow(int jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/RunJobNow", ReplyAction="http://tempuri.org/IAgent/RunJobNowResponse")]
        System.Threading.Tasks.Task RunJobNowAsync(int jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/SaveHealthServer", ReplyAction="http://tempuri.org/IAgent/SaveHealthServerResponse")]
        void SaveHealthServer(SelsaRen.Manage.Shared.ViewModels.HealthCheckViewModel healthCheck);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/SaveHealthServer", ReplyAction="http://tempuri.org/IAgent/SaveHealthServerResponse")]
        System.Threading.Tasks.Task SaveHealthServerAsync(SelsaRen.Manage.Shared.ViewModels.HealthCheckViewModel healthCheck);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/StartAgentUpdater", ReplyAction="http://tempuri.org/IAgent/StartAgentUpdaterResponse")]
        bool StartAgentUpdater();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/StartAgentUpdater", ReplyAction="http://tempuri.org/IAgent/StartAgentUpdaterResponse")]
        System.Threading.Tasks.Task<bool> StartAgentUpdaterAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/StopAgentUpdater", ReplyAction="http://tempuri.org/IAgent/StopAgentUpdaterResponse")]
        bool StopAgentUpdater();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/StopAgentUpdater", ReplyAction="http://tempuri.org/IAgent/StopAgentUpdaterResponse")]
        System.Threading.Tasks.Task<bool> StopAgentUpdaterAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/StoreAgentInfo", ReplyAction="http://tempuri.org/IAgent/StoreAgentInfoResponse")]
        void StoreAgentInfo(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/StoreAgentInfo", ReplyAction="http://tempuri.org/IAgent/StoreAgentInfoResponse")]
        System.Threading.Tasks.Task StoreAgentInfoAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/TestConnection", ReplyAction="http://tempuri.org/IAgent/TestConnectionResponse")]
        bool TestConnection(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/TestConnection", ReplyAction="http://tempuri.org/IAgent/TestConnectionResponse")]
        System.Threading.Tasks.Task<bool> TestConnectionAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/UpdateAgentUpdater", ReplyAction="http://tempuri.org/IAgent/UpdateAgentUpdaterResponse")]
        bool UpdateAgentUpdater(byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgent/UpdateAgentUpdater", ReplyAction="http://tempuri.org/IAgent/UpdateAgentUpdaterResponse")]
        System.Threading.Tasks.Task<bool> UpdateAgentUpdaterAsync(byte[] data);
    }
}
