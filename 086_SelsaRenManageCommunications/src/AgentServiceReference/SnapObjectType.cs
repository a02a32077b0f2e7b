namespace SelsaRen.Manage.Communications.AgentServiceReference {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SnapObjectType", Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.ServerLoader")]
    public enum SnapObjectType : int {
        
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
        DATABASEMIRRORINGPAYLOAD = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEOPTIONS = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEREPLICASTATE = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASEROLE = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATAFILE = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATATYPE = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULT = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULTCONSTRAINT = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULTLANGUAGE = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENDPOINT = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTENDEDPROPERTY = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTENDEDSTOREDPROCEDURE = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FEDERATION = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILEGROUP = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FOREIGNKEY = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FOREIGNKEYCOLUMN = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTCATALOG = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTINDEX = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTINDEXCOLUMN = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTSERVICE = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FULLTEXTSTOPLIST = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HTTPPROTOCOL = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEX = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEXEDCOLUMN = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEXEDXMLPATH = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INDEXEDXMLPATHNAMESPACE = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOB = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBCATEGORY = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBSCHEDULE = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBSERVER = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOBSTEP = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LANGUAGE = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LINKEDSERVER = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LINKEDSERVERLOGIN = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGFILE = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOGIN = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAILACCOUNT = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAILPROFILE = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAILSERVER = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MASTERKEY = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MESSAGETYPE = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MESSAGETYPEMAPPING = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OLEDBPROVIDERSETTINGS = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OPERATOR = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OPERATORCATEGORY = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORDERCOLUMN = 71,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONFUNCTION = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONFUNCTIONPARAMETER = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONSCHEME = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PARTITIONSCHEMEPARAMETER = 75,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PAYLOAD = 76,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PHYSICALPARTITION = 77,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PLANGUIDE = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROTOCOL = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROXYACCOUNT = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REMOTESERVICEBINDING = 81,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RULE = 82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SCHEMA = 83,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SEARCHPROPERTY = 84,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SEARCHPROPERTYLIST = 85,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SEQUENCE = 86,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVERAUDITSPECIFICATION = 87,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVERPERMISSION = 88,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVERROLE = 89,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEBROKER = 90,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEBROKERPAYLOAD = 91,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICECONTRACT = 92,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICECONTRACTMAPPING = 93,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEMASTERKEY = 94,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEQUEUE = 95,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVICEROUTE = 96,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOAPPAYLOAD = 97,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SOAPPAYLOADMETHOD = 98,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLASSEMBLY = 99,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLASSEMBLYFILE = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLMAIL = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATISTIC = 102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATISTICCOLUMN = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STOREDPROCEDURE = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STOREDPROCEDUREPARAMETER = 105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SYMMETRICKEY = 106,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SYNONYM = 107,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SYSTEMDATATYPE = 108,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TABLE = 109,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TARGETSERVER = 110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TARGETSERVERGROUP = 111,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TCPPROTOCOL = 112,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TRIGGER = 113,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USER = 114,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDAGGREGATE = 115,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDAGGREGATEPARAMETER = 116,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDDATATYPE = 117,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDFUNCTION = 118,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDFUNCTIONPARAMETER = 119,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDMESSAGE = 120,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDTABLETYPE = 121,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USERDEFINEDTYPE = 122,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VIEW = 123,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XMLSCHEMACOLLECTION = 124,
    }
}
