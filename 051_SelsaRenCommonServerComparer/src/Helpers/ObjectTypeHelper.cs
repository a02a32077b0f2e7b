/*
 * Maps the runtime Type of a ServerLoader serialization object to its ObjectType enum value
 * through one static dictionary, which GetObjectType reads. The lookup matches the Type key
 * exactly. GetObjectType(typeof(Login)) returns ObjectType.LOGIN. A subclass of Login that is not
 * listed itself, or any other unlisted type, finds no entry, and the indexer throws
 * KeyNotFoundException. A null type throws ArgumentNullException. The static field initializer
 * builds the map once, before GetObjectType first runs, so placing the field after the method in
 * the source has no effect.
 */
using SelsaRen.Common.ServerLoader;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer.Helpers
{
    /// <summary>
    /// The class holds only static members, so callers use it without creating an instance. Each
    /// new ServerLoader type that must be resolved needs its own entry in s_typeMap. Each key may
    /// appear only once, because the collection initializer calls Add: a repeated Type throws
    /// ArgumentException during type initialization. That surfaces as TypeInitializationException
    /// on the first GetObjectType call and leaves the helper unusable for the rest of the process.
    /// Related types such as Job, JobStep and JobSchedule have separate entries, so a lookup for a
    /// nested object type never falls back to its parent's value.
    /// </summary>
    internal class ObjectTypeHelper
    {
        /// <summary>
        /// Dictionary that contains a correlation between a specific SelsaRen.Common.ServerLoaders object type and the ObjecType Enum.
        /// </summary>
        /// <param name="t">The SelsaRen.Common.ServerLoaders object type.</param>
        /// <returns>ObjectType</returns>
        public static ObjectType GetObjectType(Type t) =>
            s_typeMap[t];

        /// <summary>
        /// Map that correlates a ServerLoader Serialization object type with the internal ObjectType enum
        /// </summary>
        static Dictionary<Type, ObjectType> s_typeMap = new Dictionary<Type, ObjectType>
        {
            { typeof(SqlMail), ObjectType.SQLMAIL },
            { typeof(ConfigurationValue), ObjectType.CONFIGURATIONVALUE },
            { typeof(MailAccount), ObjectType.MAILACCOUNT },
            { typeof(MailProfile), ObjectType.MAILPROFILE},
            { typeof(MailServer), ObjectType.MAILSERVER },
            { typeof(FullTextService), ObjectType.FULLTEXTSERVICE },
            { typeof(Audit), ObjectType.AUDIT},
            { typeof(Login), ObjectType.LOGIN },
            { typeof(ServerRole), ObjectType.SERVERROLE },
            { typeof(BackupDevice), ObjectType.BACKUPDEVICE },
            { typeof(Collation), ObjectType.COLLATION },
            { typeof(Credential), ObjectType.CREDENTIAL },
            { typeof(CryptographicProvider), ObjectType.CRYPTOGRAPHICPROVIDER },
            { typeof(Language), ObjectType.LANGUAGE },
            { typeof(LinkedServer), ObjectType.LINKEDSERVER },
            { typeof(LinkedServerLogin), ObjectType.LINKEDSERVERLOGIN },
            { typeof(OleDbProviderSettings), ObjectType.OLEDBPROVIDERSETTINGS },
            { typeof(ServerAuditSpecification), ObjectType.SERVERAUDITSPECIFICATION },
            { typeof(ServerDdlTrigger), ObjectType.SERVERDDLTRIGGER },
            { typeof(ServerPermission), ObjectType.SERVERPERMISSION },
            { typeof(ServiceMasterKey), ObjectType.SERVICEMASTERKEY },
            { typeof(SystemDataType), ObjectType.SYSTEMDATATYPE },
            { typeof(SystemMessage), ObjectType.SYSTEMMESSAGE },
            { typeof(UserDefinedMessage), ObjectType.USERDEFINEDMESSAGE },
            { typeof(Alert), ObjectType.ALERT },
            { typeof(AlertCategory), ObjectType.ALERTCATEGORY },
            { typeof(AlertSystem), ObjectType.ALERTSYSTEM},
            { typeof(Job), ObjectType.JOB},
            { typeof(JobCategory), ObjectType.JOBCATEGORY },
            { typeof(JobSchedule), ObjectType.JOBSCHEDULE },
            { typeof(JobServer), ObjectType.JOBSERVER },
            { typeof(JobStep), ObjectType.JOBSTEP },
            { typeof(Operator), ObjectType.OPERATOR },
            { typeof(OperatorCategory), ObjectType.OPERATORCATEGORY },
            { typeof(ProxyAccount), ObjectType.PROXYACCOUNT},
            { typeof(TargetServer), ObjectType.TARGETSERVER },
            { typeof(TargetServerGroup), ObjectType.TARGETSERVERGROUP },
            { typeof(AvailabilityDatabase), ObjectType.AVAILABILITYDATABASE },
            { typeof(AvailabilityGroup), ObjectType.AVAILABILITYGROUP },
            { typeof(AvailabilityGroupListener), ObjectType.AVAILABILITYGROUPLISTENER },
            { typeof(AvailabilityGroupListenerIPAddress), ObjectType.AVAILABILITYGROUPLISTENERIPADDRESS },
            { typeof(AvailabilityReplica), ObjectType.AVAILABILITYREPLICA },
            { typeof(DatabaseReplicaState), ObjectType.DATABASEREPLICASTATE },
            { typeof(DatabaseMirroringPayload), ObjectType.DATABASEMIRRORINGPAYLOAD },
            { typeof(Endpoint), ObjectType.ENDPOINT},
            { typeof(HttpProtocol), ObjectType.HTTPPROTOCOL },
            { typeof(Payload), ObjectType.PAYLOAD },
            { typeof(Protocol), ObjectType.PROTOCOL},
            { typeof(ServiceBrokerPayload), ObjectType.SERVICEBROKERPAYLOAD },
            { typeof(SoapPayload), ObjectType.SOAPPAYLOAD },
            { typeof(SoapPayloadMethod), ObjectType.SOAPPAYLOADMETHOD },
            { typeof(TcpProtocol), ObjectType.TCPPROTOCOL },
            { typeof(Database), ObjectType.DATABASE },
            { typeof(DataFile), ObjectType.DATAFILE },
            { typeof(FileGroup), ObjectType.FILEGROUP },
            { typeof(ApplicationRole), ObjectType.APPLICATIONROLE },
            { typeof(AsymmetricKey), ObjectType.ASYMMETRICKEY },
            { typeof(Certificate), ObjectType.CERTIFICATE },
            { typeof(Check), ObjectType.CHECK },
            { typeof(Column), ObjectType.COLUMN },
            { typeof(DatabaseAuditSpecification), ObjectType.DATABASEAUDITSPECIFICATION },
            { typeof(DatabaseDdlTrigger), ObjectType.DATABASEDDLTRIGGER },
            { typeof(DatabaseEncryptionKey), ObjectType.DATABASEENCRYPTIONKEY },
            { typeof(DatabaseOptions), ObjectType.DATABASEOPTIONS },
            { typeof(DatabaseRole), ObjectType.DATABASEROLE },
            { typeof(DataType), ObjectType.DATATYPE },
            { typeof(Default), ObjectType.DEFAULT },
            { typeof(DefaultConstraint), ObjectType.DEFAULTCONSTRAINT },
            { typeof(DefaultLanguage), ObjectType.DEFAULTLANGUAGE },
            { typeof(ExtendedProperty), ObjectType.EXTENDEDPROPERTY },
            { typeof(ExtendedStoredProcedure), ObjectType.EXTENDEDSTOREDPROCEDURE },
            { typeof(ForeignKey), ObjectType.FOREIGNKEY },
            { typeof(ForeignKeyColumn), ObjectType.FOREIGNKEYCOLUMN },
            { typeof(FullTextCatalog), ObjectType.FULLTEXTCATALOG },
            { typeof(FullTextIndex), ObjectType.FULLTEXTINDEX },
            { typeof(FullTextIndexColumn), ObjectType.FULLTEXTINDEXCOLUMN },
            { typeof(FullTextStopList), ObjectType.FULLTEXTSTOPLIST },
            { typeof(Index), ObjectType.INDEX },
            { typeof(IndexedColumn), ObjectType.INDEXEDCOLUMN },
            { typeof(IndexedXmlPathNamespace), ObjectType.INDEXEDXMLPATHNAMESPACE },
            { typeof(IndexedXmlPath), ObjectType.INDEXEDXMLPATH },
            { typeof(MasterKey), ObjectType.MASTERKEY },
            { typeof(OrderColumn), ObjectType.ORDERCOLUMN },
            { typeof(PartitionFunction), ObjectType.PARTITIONFUNCTION },
            { typeof(PartitionFunctionParameter), ObjectType.PARTITIONFUNCTIONPARAMETER },
            { typeof(PartitionScheme), ObjectType.PARTITIONSCHEME },
            { typeof(PartitionSchemeParameter), ObjectType.PARTITIONSCHEMEPARAMETER },
            { typeof(PhysicalPartition), ObjectType.PHYSICALPARTITION },
            { typeof(PlanGuide), ObjectType.PLANGUIDE },
            { typeof(Rule), ObjectType.RULE },
            { typeof(Schema), ObjectType.SCHEMA },
            { typeof(SearchProperty), ObjectType.SEARCHPROPERTY },
            { typeof(SearchPropertyList), ObjectType.SEARCHPROPERTYLIST },
            { typeof(Sequence), ObjectType.SEQUENCE },
            { typeof(SqlAssembly), ObjectType.SQLASSEMBLY },
            { typeof(SqlAssemblyFile), ObjectType.SQLASSEMBLYFILE },
            { typeof(Statistic), ObjectType.STATISTIC },
            { typeof(StatisticColumn), ObjectType.STATISTICCOLUMN },
            { typeof(StoredProcedure), ObjectType.STOREDPROCEDURE },
            { typeof(StoredProcedureParameter), ObjectType.STOREDPROCEDUREPARAMETER },
            { typeof(SymmetricKey), ObjectType.SYMMETRICKEY },
            { typeof(Synonym), ObjectType.SYNONYM },
            { typeof(Table), ObjectType.TABLE },
            { typeof(Trigger), ObjectType.TRIGGER },
            { typeof(User), ObjectType.USER },
            { typeof(UserDefinedAggregate), ObjectType.USERDEFINEDAGGREGATE },
            { typeof(UserDefinedAggregateParameter), ObjectType.USERDEFINEDAGGREGATEPARAMETER },
            { typeof(UserDefinedDataType), ObjectType.USERDEFINEDDATATYPE },
            { typeof(UserDefinedFunction), ObjectType.USERDEFINEDFUNCTION },
            { typeof(UserDefinedFunctionParameter), ObjectType.USERDEFINEDFUNCTIONPARAMETER },
            { typeof(UserDefinedTableType), ObjectType.USERDEFINEDTABLETYPE },
            { typeof(UserDefinedType), ObjectType.USERDEFINEDTYPE },
            { typeof(View), ObjectType.VIEW },
            { typeof(XmlSchemaCollection), ObjectType.XMLSCHEMACOLLECTION },
            { typeof(LogFile), ObjectType.LOGFILE },
            { typeof(ServiceBroker), ObjectType.SERVICEBROKER},
            { typeof(MessageTypeMapping), ObjectType.MESSAGETYPEMAPPING},
            { typeof(MessageType), ObjectType.MESSAGETYPE },
            { typeof(ServiceContractMapping), ObjectType.SERVICECONTRACTMAPPING },
            { typeof(ServiceContract), ObjectType.SERVICECONTRACT },
            { typeof(ServiceQueue), ObjectType.SERVICEQUEUE },
            { typeof(ServiceRoute), ObjectType.SERVICEROUTE },
            { typeof(BrokerPriority), ObjectType.BROKERPRIORITY },
            { typeof(RemoteServiceBinding), ObjectType.REMOTESERVICEBINDING },
            { typeof(BrokerService), ObjectType.BROKERSERVICE},
            { typeof(LanguageInfo), ObjectType.LANGUAGEINFO }
        };
    }
}
