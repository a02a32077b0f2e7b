/*
 * Resolves a shared comparer instance for a given runtime type. A static table maps each compared
 * type to the type of the comparer that handles it, and two lazily filled caches hold one instance
 * per comparer type. GetObjectComparer serves single-object comparers typed as IBaseComparer.
 * GetObjectCollectionComparer serves collection comparers typed as IBaseCollectionComparer. Both
 * read the same table but fill different caches, creating a comparer with Activator on the first
 * request for its type and returning that same instance afterwards. The table and both caches are
 * static, so they live for the whole process and are shared by every caller.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerComparer.Interfaces;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Has only static members, so callers use it through the class name, and creating an instance
    /// gives access to nothing extra. All work goes through the two lookup methods at the end. Each
    /// reads s_comparerMap and then reads from and writes to one of the two caches.
    /// </summary>
    public class ComparerFactory
    {
        /// <summary>
        /// Cache of single-object comparers filled by GetObjectComparer, keyed by comparer type
        /// rather than by the compared type. It starts empty and only grows: an entry is added on
        /// the first request for its comparer type and is never removed by this class. Because the
        /// field is internal, other code in the same assembly can clear or replace entries, after
        /// which the next request builds a fresh instance.
        /// </summary>
        internal static Dictionary<Type, IBaseComparer> s_cache = new Dictionary<Type, IBaseComparer>();

        /// <summary>
        /// Cache of collection comparers filled by GetObjectCollectionComparer, kept apart from
        /// s_cache so that each dictionary's values already have the interface type its method
        /// returns and a cache hit needs no cast. If one comparer type were requested through both
        /// methods, each cache would hold its own separate instance of it. Keyed by comparer type,
        /// like s_cache.
        /// </summary>
        internal static Dictionary<Type, IBaseCollectionComparer> s_cacheCollections = new Dictionary<Type, IBaseCollectionComparer>();

        /// <summary>
        /// Maps the exact runtime type being compared to the comparer type that handles it. Keys
        /// include single objects (Login to LoginComparer), collections (LoginCollection to
        /// SqlObjectCollectionComparer&lt;Login, LoginCollection&gt;) and framework types such as
        /// System.Version, System.Net.IPAddress and IEnumerable&lt;LanguageInfo&gt;. Named-object
        /// collections use SqlNamedObjectCollectionComparer with a third type argument from the
        /// Microsoft.SqlServer.Management.Smo namespaces, and some collections have a dedicated
        /// comparer class. The initializer calls Add, so a duplicate key throws while the static
        /// fields initialize, and the class then fails with TypeInitializationException on first
        /// use.
        /// </summary>
        internal static Dictionary<Type, Type> s_comparerMap = new Dictionary<Type, Type>
        {
            {typeof(SqlMail), typeof(SqlMailComparer)},
            {typeof(MailAccount), typeof(MailAccountComparer)},
            {typeof(ConfigurationValue), typeof(ConfigurationValueComparer)},
            {typeof(MailProfile), typeof(MailProfileComparer)},
            {typeof(MailServer), typeof(MailServerComparer)},
            {typeof(MailProfileCollection), typeof(SqlObjectCollectionComparer<MailProfile, MailProfileCollection>)},
            {typeof(MailAccountCollection), typeof(SqlObjectCollectionComparer<MailAccount, MailAccountCollection>)},
            {typeof(Audit), typeof(AuditComparer)},
            {typeof(Login), typeof(LoginComparer)},
            {typeof(ServerRole), typeof(ServerRoleComparer)},
            {typeof(BackupDevice), typeof(BackupDeviceComparer)},
            {typeof(Collation), typeof(CollationComparer)},
            {typeof(Credential), typeof(CredentialComparer)},
            {typeof(CryptographicProvider), typeof(CryptographicProviderComparer)},
            {typeof(Language), typeof(LanguageComparer)},
            {typeof(LinkedServer), typeof(LinkedServerComparer)},
            {typeof(LinkedServerLogin), typeof(LinkedServerLoginComparer)},
            {typeof(OleDbProviderSettings), typeof(OleDbProviderSettingsComparer)},
            {typeof(ServerAuditSpecification), typeof(ServerAuditSpecificationComparer)},
            {typeof(ServerDdlTrigger), typeof(ServerDdlTriggerComparer)},
            {typeof(ServerPermission), typeof(ServerPermissionComparer)},
            {typeof(ServiceMasterKey), typeof(ServiceMasterKeyComparer)},
            {typeof(SystemDataType), typeof(SystemDataTypeComparer)},
            {typeof(SystemMessage), typeof(SystemMessageComparer)},
            {typeof(UserDefinedMessage), typeof(UserDefinedMessageComparer)},
            {
                typeof(ConfigurationValueCollection),
                typeof(SqlNamedObjectCollectionComparer<
                    ConfigurationValue,
                    ConfigurationValueCollection,
                    Microsoft.SqlServer.Management.Smo.Mail.ConfigurationValue>)
            },
            {
                typeof(LoginCollection), typeof(SqlObjectCollectionComparer<Login, LoginCollection>)
            },
            {
                typeof(ServerRoleCollection), typeof(SqlObjectCollectionComparer<ServerRole, ServerRoleCollection>)
            },
            {
                typeof(DdlTriggerCollection),
                typeof(SqlObjectCollectionComparer<ServerDdlTrigger, DdlTriggerCollection>)
            },
            {
                typeof(SystemMessageCollection),
                typeof(SqlObjectCollectionComparer<SystemMessage, SystemMessageCollection>)
            },
            {
                typeof(UserDefinedMessageCollection), typeof(UserDefinedMessageCollectionComparer)
            },
            {
                typeof(SystemDataTypeCollection),
                typeof(SqlObjectCollectionComparer<SystemDataType, SystemDataTypeCollection>)
            },
            {typeof(Alert), typeof(AlertComparer)},
            {typeof(AlertCategory), typeof(AlertCategoryComparer)},
            {typeof(AlertSystem), typeof(AlertSystemComparer)},
            {typeof(Job), typeof(JobComparer)},
            {typeof(JobCategory), typeof(JobCategoryComparer)},
            {typeof(JobSchedule), typeof(JobScheduleComparer)},
            {typeof(JobServer), typeof(JobServerComparer)},
            {typeof(JobStep), typeof(JobStepComparer)},
            {typeof(Operator), typeof(OperatorComparer)},
            {typeof(OperatorCategory), typeof(OperatorCategoryComparer)},
            {typeof(ProxyAccount), typeof(ProxyAccountComparer)},
            {typeof(TargetServer), typeof(TargetServerComparer)},
            {typeof(TargetServerGroup), typeof(TargetServerGroupComparer)},
            {typeof(AvailabilityDatabase), typeof(AvailabilityDatabaseComparer)},
            {typeof(AvailabilityGroup), typeof(AvailabilityGroupComparer)},
            {typeof(AvailabilityGroupListener), typeof(AvailabilityGroupListenerComparer)},
            {typeof(AvailabilityGroupListenerIPAddress), typeof(AvailabilityGroupListenerIPAddressComparer)},
            {typeof(AvailabilityReplica), typeof(AvailabilityReplicaComparer)},
            {typeof(DatabaseReplicaState), typeof(DatabaseReplicaStateComparer)},
            {typeof(DatabaseMirroringPayload), typeof(DatabaseMirroringPayloadComparer)},
            {typeof(Endpoint), typeof(EndpointComparer)},
            {typeof(HttpProtocol), typeof(HttpProtocolComparer)},
            {typeof(Payload), typeof(PayloadComparer)},
            {typeof(Protocol), typeof(ProtocolComparer)},
            {typeof(ServiceBrokerPayload), typeof(ServiceBrokerPayloadComparer)},
            {typeof(SoapPayload), typeof(SoapPayloadComparer)},
            {typeof(SoapPayloadMethod), typeof(SoapPayloadMethodComparer)},
            {typeof(TcpProtocol), typeof(TcpProtocolComparer)},
            {typeof(Database), typeof(DatabaseComparer)},
            {typeof(DataFile), typeof(DataFileComparer)},
            {typeof(FileGroup), typeof(FileGroupComparer)},
            {typeof(ApplicationRole), typeof(ApplicationRoleComparer)},
            {typeof(AsymmetricKey), typeof(AsymmetricKeyComparer)},
            {typeof(Certificate), typeof(CertificateComparer)},
            {typeof(Check), typeof(CheckComparer)},
            {typeof(Column), typeof(ColumnComparer)},
            {typeof(DatabaseAuditSpecification), typeof(DatabaseAuditSpecificationComparer)},
            {typeof(DatabaseDdlTrigger), typeof(DatabaseDdlTriggerComparer)},
            {typeof(DatabaseEncryptionKey), typeof(DatabaseEncryptionKeyComparer)},
            {typeof(DatabaseOptions), typeof(DatabaseOptionsComparer)},
            {typeof(DatabaseRole), typeof(DatabaseRoleComparer)},
            {typeof(DataType), typeof(DataTypeComparer)},
            {typeof(Default), typeof(DefaultComparer)},
            {typeof(DefaultConstraint), typeof(DefaultConstraintComparer)},
            {typeof(DefaultLanguage), typeof(DefaultLanguageComparer)},
            {typeof(ExtendedProperty), typeof(ExtendedPropertyComparer)},
            {typeof(ExtendedStoredProcedure), typeof(ExtendedStoredProcedureComparer)},
            {typeof(ForeignKey), typeof(ForeignKeyComparer)},
            {typeof(ForeignKeyColumn), typeof(ForeignKeyColumnComparer)},
            {typeof(FullTextCatalog), typeof(FullTextCatalogComparer)},
            {typeof(FullTextIndex), typeof(FullTextIndexComparer)},
            {typeof(FullTextIndexColumn), typeof(FullTextIndexColumnComparer)},
            {typeof(FullTextStopList), typeof(FullTextStopListComparer)},
            {typeof(Index), typeof(IndexComparer)},
            {typeof(IndexedColumn), typeof(IndexedColumnComparer)},
            {typeof(IndexedXmlPathNamespace), typeof(IndexedXmlPathNamespaceComparer)},
            {typeof(MasterKey), typeof(MasterKeyComparer)},
            {typeof(OrderColumn), typeof(OrderColumnComparer)},
            {typeof(PartitionFunction), typeof(PartitionFunctionComparer)},
            {typeof(PartitionFunctionParameter), typeof(PartitionFunctionParameterComparer)},
            {typeof(PartitionScheme), typeof(PartitionSchemeComparer)},
            {typeof(PartitionSchemeParameter), typeof(PartitionSchemeParameterComparer)},
            {typeof(PhysicalPartition), typeof(PhysicalPartitionComparer)},
            {typeof(PlanGuide), typeof(PlanGuideComparer)},
            {typeof(Rule), typeof(RuleComparer)},
            {typeof(Schema), typeof(SchemaComparer)},
            {typeof(SearchProperty), typeof(SearchPropertyComparer)},
            {typeof(SearchPropertyList), typeof(SearchPropertyListComparer)},
            {typeof(Sequence), typeof(SequenceComparer)},
            {typeof(SqlAssembly), typeof(SqlAssemblyComparer)},
            {typeof(SqlAssemblyFile), typeof(SqlAssemblyFileComparer)},
            {typeof(Statistic), typeof(StatisticComparer)},
            {typeof(StatisticColumn), typeof(StatisticColumnComparer)},
            {typeof(StoredProcedure), typeof(StoredProcedureComparer)},
            {typeof(StoredProcedureParameter), typeof(StoredProcedureParameterComparer)},
            {typeof(SymmetricKey), typeof(SymmetricKeyComparer)},
            {typeof(Synonym), typeof(SynonymComparer)},
            {typeof(Table), typeof(TableComparer)},
            {typeof(Trigger), typeof(TriggerComparer)},
            {typeof(User), typeof(UserComparer)},
            {typeof(UserDefinedAggregate), typeof(UserDefinedAggregateComparer)},
            {typeof(UserDefinedAggregateParameter), typeof(UserDefinedAggregateParameterComparer)},
            {typeof(UserDefinedDataType), typeof(UserDefinedDataTypeComparer)},
            {typeof(UserDefinedFunction), typeof(UserDefinedFunctionComparer)},
            {typeof(UserDefinedFunctionParameter), typeof(UserDefinedFunctionParameterComparer)},
            {typeof(UserDefinedTableType), typeof(UserDefinedTableTypeComparer)},
            {typeof(UserDefinedType), typeof(UserDefinedTypeComparer)},
            {typeof(View), typeof(ViewComparer)},
            {typeof(XmlSchemaCollection), typeof(XmlSchemaCollectionComparer)},
            {typeof(System.Version), typeof(VersionComparer)},
            {typeof(System.Net.IPAddress), typeof(IPAddressComparer)},
            {typeof(MessageTypeMapping), typeof(MessageTypeMappingComparer)},
            {typeof(ServiceContractMapping), typeof(ServiceContractMappingComparer)},
            {typeof(FullTextService), typeof(FullTextServiceComparer)},
            {typeof(ServerPermissionCollection), typeof(ServerPermissionCollectionComparer)},
            {typeof(LogFile), typeof(LogFileComparer)},
            {typeof(ServiceBroker), typeof(ServiceBrokerComparer)},
            {typeof(BrokerPriority), typeof(BrokerPriorityComparer)},
            {typeof(BrokerService), typeof(BrokerServiceComparer)},
            {typeof(MessageType), typeof(MessageTypeComparer)},
            {typeof(RemoteServiceBinding), typeof(RemoteServiceBindingComparer)},
            {typeof(ServiceContract), typeof(ServiceContractComparer)},
            {typeof(ServiceQueue), typeof(ServiceQueueComparer)},
            {typeof(ServiceRoute), typeof(ServiceRouteComparer)},
            {typeof(IndexedXmlPath), typeof(IndexedXmlPathComparer)},
            {typeof(LanguageInfo), typeof(LanguageInfoComparer)},
            {typeof(Microsoft.SqlServer.Management.Smo.DataType), typeof(SmoDataTypeComparer)},

            {
                typeof(AlertCategoryCollection),
                typeof(SqlNamedObjectCollectionComparer<AlertCategory, AlertCategoryCollection,
                    Microsoft.SqlServer.Management.Smo.Agent.AlertCategory>)
            },
            {
                typeof(AlertCollection),
                typeof(SqlNamedObjectCollectionComparer<Alert, AlertCollection,
                    Microsoft.SqlServer.Management.Smo.Agent.Alert>)
            },
            {
                typeof(JobCategoryCollection),
                typeof(SqlNamedObjectCollectionComparer<JobCategory, JobCategoryCollection, Microsoft.SqlServer.Management.Smo.Agent.JobCategory>)
            },
            {
                typeof(JobScheduleCollection),
                typeof(SqlNamedObjectCollectionComparer<JobSchedule, JobScheduleCollection, Microsoft.SqlServer.Management.Smo.Agent.JobSchedule>)
            },
            {
                typeof(JobStepCollection),
                typeof(SqlNamedObjectCollectionComparer<JobStep, JobStepCollection, Microsoft.SqlServer.Management.Smo.Agent.JobStep>)
            },
            {
                typeof(OperatorCategoryCollection),
                typeof(SqlNamedObjectCollectionComparer<OperatorCategory, OperatorCategoryCollection,
                    Microsoft.SqlServer.Management.Smo.Agent.OperatorCategory>)
            },
            {
                typeof(OperatorCollection),
                typeof(SqlNamedObjectCollectionComparer<Operator, OperatorCollection, Microsoft.SqlServer.Management.Smo.Agent.Operator>)
            },
            {
                typeof(ProxyAccountCollection),
                typeof(SqlNamedObjectCollectionComparer<ProxyAccount, ProxyAccountCollection, Microsoft.SqlServer.Management.Smo.Agent.ProxyAccount>)
            },
            {
                typeof(TargetServerCollection),
                typeof(SqlNamedObjectCollectionComparer<TargetServer, TargetServerCollection, Microsoft.SqlServer.Management.Smo.Agent.TargetServer>)
            },
            {
                typeof(TargetServerGroupCollection),
                typeof(SqlNamedObjectCollectionComparer<TargetServerGroup, TargetServerGroupCollection,
                    Microsoft.SqlServer.Management.Smo.Agent.TargetServerGroup>)
            },
            {
                typeof(ApplicationRoleCollection),
                typeof(SqlObjectCollectionComparer<ApplicationRole, ApplicationRoleCollection>)
            },
            {
                typeof(AsymmetricKeyCollection),
                typeof(SqlObjectCollectionComparer<AsymmetricKey, AsymmetricKeyCollection>)
            },
            {
                typeof(AuditCollection),
                typeof(SqlObjectCollectionComparer<Audit, AuditCollection>)
            },
            {
                typeof(AvailabilityDatabaseCollection),
                typeof(SqlObjectCollectionComparer<AvailabilityDatabase, AvailabilityDatabaseCollection>)
            },
            {
                typeof(AvailabilityGroupCollection),
                typeof(SqlObjectCollectionComparer<AvailabilityGroup, AvailabilityGroupCollection>)
            },
            {
                typeof(AvailabilityGroupListenerCollection),
                typeof(SqlObjectCollectionComparer<AvailabilityGroupListener, AvailabilityGroupListenerCollection>)
            },
            {
                typeof(AvailabilityGroupListenerIPAddressCollection),
                typeof(SqlObjectCollectionComparer<AvailabilityGroupListenerIPAddress,
                    AvailabilityGroupListenerIPAddressCollection>)
            },
            {
                typeof(AvailabilityReplicaCollection),
                typeof(SqlObjectCollectionComparer<AvailabilityReplica, AvailabilityReplicaCollection>)
            },
            {
                typeof(BackupDeviceCollection),
                typeof(SqlObjectCollectionComparer<BackupDevice, BackupDeviceCollection>)
            },
            {
                typeof(CertificateCollection),
                typeof(SqlObjectCollectionComparer<Certificate, CertificateCollection>)
            },
            {
                typeof(CheckCollection),
                typeof(SqlObjectCollectionComparer<Check, CheckCollection>)
            },
            {
                typeof(CollationCollection),
                typeof(SqlObjectCollectionComparer<Collation, CollationCollection>)
            },
            {
                typeof(ColumnCollection), typeof(SqlObjectCollectionComparer<Column, ColumnCollection>)
            },
            {
                typeof(CredentialCollection),
                typeof(SqlObjectCollectionComparer<Credential, CredentialCollection>)
            },
            {
                typeof(CryptographicProviderCollection),
                typeof(SqlObjectCollectionComparer<CryptographicProvider, CryptographicProviderCollection>)
            },
            {
                typeof(DataFileCollection),
                typeof(SqlObjectCollectionComparer<DataFile, DataFileCollection>)
            },
            {
                typeof(DatabaseAuditSpecificationCollection),
                typeof(SqlObjectCollectionComparer<DatabaseAuditSpecification, DatabaseAuditSpecificationCollection>)
            },
            {
                typeof(DatabaseCollection),
                typeof(SqlObjectCollectionComparer<Database, DatabaseCollection>)
            },
            {
                typeof(DatabaseDdlTriggerCollection),
                typeof(SqlObjectCollectionComparer<DatabaseDdlTrigger, DatabaseDdlTriggerCollection>)
            },
            {
                typeof(DatabaseReplicaStateCollection),
                typeof(SqlObjectCollectionComparer<DatabaseReplicaState, DatabaseReplicaStateCollection>)
            },
            {
                typeof(DatabaseRoleCollection),
                typeof(SqlObjectCollectionComparer<DatabaseRole, DatabaseRoleCollection>)
            },
            {typeof(DefaultCollection), typeof(DefaultCollectionComparer)},
            {
                typeof(EndpointCollection),
                typeof(SqlObjectCollectionComparer<Endpoint, EndpointCollection>)
            },
            {
                typeof(ExtendedPropertyCollection),
                typeof(SqlObjectCollectionComparer<ExtendedProperty, ExtendedPropertyCollection>)
            },
            {
                typeof(ExtendedStoredProcedureCollection), typeof(ExtendedStoredProcedureCollectionComparer)
            },
            {
                typeof(FileGroupCollection),
                typeof(SqlObjectCollectionComparer<FileGroup, FileGroupCollection>)
            },
            {
                typeof(ForeignKeyCollection),
                typeof(SqlObjectCollectionComparer<ForeignKey, ForeignKeyCollection>)
            },
            {
                typeof(ForeignKeyColumnCollection),
                typeof(SqlObjectCollectionComparer<ForeignKeyColumn, ForeignKeyColumnCollection>)
            },
            {
                typeof(FullTextIndexColumnCollection),
                typeof(SqlObjectCollectionComparer<FullTextIndexColumn, FullTextIndexColumnCollection>)
            },
            {
                typeof(IndexCollection),
                typeof(SqlObjectCollectionComparer<Index, IndexCollection>)
            },
            {
                typeof(IndexedColumnCollection),
                typeof(SqlObjectCollectionComparer<IndexedColumn, IndexedColumnCollection>)
            },
            {
                typeof(IndexedXmlPathCollection),
                typeof(SqlObjectCollectionComparer<IndexedXmlPath, IndexedXmlPathCollection>)
            },
            {
                typeof(IndexedXmlPathNamespaceCollection),
                typeof(SqlObjectCollectionComparer<IndexedXmlPathNamespace, IndexedXmlPathNamespaceCollection>)
            },
            {
                typeof(JobCollection),
                typeof(SqlObjectCollectionComparer<Job, JobCollection>)
            },
            {
                typeof(LanguageCollection),
                typeof(SqlObjectCollectionComparer<Language, LanguageCollection>)
            },
            {
                typeof(LinkedServerCollection),
                typeof(SqlObjectCollectionComparer<LinkedServer, LinkedServerCollection>)
            },
            {
                typeof(LinkerServerLoginCollection),
                typeof(SqlObjectCollectionComparer<LinkedServerLogin, LinkerServerLoginCollection>)
            },
            {
                typeof(LogFileCollection),
                typeof(SqlObjectCollectionComparer<LogFile, LogFileCollection>)
            },
            {
                typeof(OrderColumnCollection),
                typeof(SqlObjectCollectionComparer<OrderColumn, OrderColumnCollection>)
            },
            {
                typeof(PartitionFunctionCollection),
                typeof(SqlObjectCollectionComparer<PartitionFunction, PartitionFunctionCollection>)
            },
            {
                typeof(PartitionFunctionParameterCollection),
                typeof(SqlObjectCollectionComparer<PartitionFunctionParameter, PartitionFunctionParameterCollection>)
            },
            {
                typeof(PartitionSchemeCollection),
                typeof(SqlObjectCollectionComparer<PartitionScheme, PartitionSchemeCollection>)
            },
            {
                typeof(PartitionSchemeParameterCollection),
                typeof(SqlObjectCollectionComparer<PartitionSchemeParameter, PartitionSchemeParameterCollection>)
            },
            {
                typeof(PhysicalPartitionCollection), typeof(PhysicalPartitionCollectionComparer)
            },
            {
                typeof(PlanGuideCollection),
                typeof(SqlObjectCollectionComparer<PlanGuide, PlanGuideCollection>)
            },
            {typeof(RuleCollection), typeof(RuleCollectionComparer)},
            {
                typeof(SchemaCollection),
                typeof(SqlObjectCollectionComparer<Schema, SchemaCollection>)
            },
            {
                typeof(SearchPropertyCollection),
                typeof(SqlObjectCollectionComparer<SearchProperty, SearchPropertyCollection>)
            },
            {
                typeof(ServerAuditSpecificationCollection),
                typeof(SqlObjectCollectionComparer<ServerAuditSpecification, ServerAuditSpecificationCollection>)
            },
            {
                typeof(SoapPayloadMethodCollection),
                typeof(SqlObjectCollectionComparer<SoapPayloadMethod, SoapPayloadMethodCollection>)
            },
            {
                typeof(SqlAssemblyFileCollection),
                typeof(SqlObjectCollectionComparer<SqlAssemblyFile, SqlAssemblyFileCollection>)
            },
            {
                typeof(StatisticCollection),
                typeof(SqlObjectCollectionComparer<Statistic, StatisticCollection>)
            },
            {
                typeof(StatisticColumnCollection),
                typeof(SqlObjectCollectionComparer<StatisticColumn, StatisticColumnCollection>)
            },
            {
                typeof(StoredProcedureParameterCollection),
                typeof(SqlObjectCollectionComparer<StoredProcedureParameter, StoredProcedureParameterCollection>)
            },
            {typeof(SynonymCollection), typeof(SynonymCollectionComparer)},
            {typeof(SequenceCollection), typeof(SequenceCollectionComparer)},
            {
                typeof(SymmetricKeyCollection),
                typeof(SqlObjectCollectionComparer<SymmetricKey, SymmetricKeyCollection>)
            },
            {
                typeof(TriggerCollection),
                typeof(SqlObjectCollectionComparer<Trigger, TriggerCollection>)
            },
            {
                typeof(UserCollection),
                typeof(SqlObjectCollectionComparer<User, UserCollection>)
            },
            {
                typeof(UserDefinedAggregateParameterCollection),
                typeof(SqlObjectCollectionComparer<UserDefinedAggregateParameter,
                    UserDefinedAggregateParameterCollection>)
            },
            {typeof(UserDefinedDataTypeCollection), typeof(UserDefinedDataTypeCollectionComparer)},
            {typeof(UserDefinedFunctionCollection), typeof(UserDefinedFunctionCollectionComparer)},
            {
                typeof(UserDefinedFunctionParameterCollection),
                typeof(SqlObjectCollectionComparer<UserDefinedFunctionParameter,
                    UserDefinedFunctionParameterCollection>)
            },
            {typeof(UserDefinedTableTypeCollection), typeof(UserDefinedTableTypeCollectionComparer)},
            {typeof(ViewCollection), typeof(ViewCollectionComparer)},
            {
                typeof(XmlSchemaCollectionCollection), typeof(XmlSchemaCollectionCollectionComparer)
            },
            {
                typeof(BrokerPriorityCollection),
                typeof(SqlObjectCollectionComparer<BrokerPriority, BrokerPriorityCollection>)
            },
            {
                typeof(BrokerServiceCollection),
                typeof(SqlObjectCollectionComparer<BrokerService, BrokerServiceCollection>)
            },
            {
                typeof(FullTextCatalogCollection),
                typeof(SqlObjectCollectionComparer<FullTextCatalog, FullTextCatalogCollection>)
            },
            {
                typeof(FullTextStopListCollection),
                typeof(SqlObjectCollectionComparer<FullTextStopList, FullTextStopListCollection>)
            },
            {
                typeof(MessageTypeCollection),
                typeof(SqlObjectCollectionComparer<MessageType, MessageTypeCollection>)
            },
            {
                typeof(RemoteServiceBindingCollection),
                typeof(SqlObjectCollectionComparer<RemoteServiceBinding, RemoteServiceBindingCollection>)
            },
            {
                typeof(SearchPropertyListCollection),
                typeof(SqlObjectCollectionComparer<SearchPropertyList, SearchPropertyListCollection>)
            },
            {
                typeof(ServiceContractCollection),
                typeof(SqlObjectCollectionComparer<ServiceContract, ServiceContractCollection>)
            },
            {typeof(ServiceQueueCollection), typeof(ServiceQueueCollectionComparer)},
            {
                typeof(ServiceRouteCollection),
                typeof(SqlObjectCollectionComparer<ServiceRoute, ServiceRouteCollection>)
            },
            {
                typeof(SqlAssemblyCollection),
                typeof(SqlObjectCollectionComparer<SqlAssembly, SqlAssemblyCollection>)
            },
            {typeof(StoredProcedureCollection), typeof(StoredProcedureCollectionComparer)},
            {typeof(TableCollection), typeof(TableCollectionComparer)},
            {typeof(UserDefinedAggregateCollection), typeof(UserDefinedAggregateCollectionComparer)},
            {typeof(UserDefinedTypeCollection), typeof(UserDefinedTypeCollectionComparer)},
            {
                typeof(OleDbProviderSettingsCollection),
                typeof(SqlObjectCollectionComparer<OleDbProviderSettings, OleDbProviderSettingsCollection>)
            },
            {
                typeof(MessageTypeMappingCollection),
                typeof(SqlObjectCollectionComparer<MessageTypeMapping, MessageTypeMappingCollection>)
            },
            {
                typeof(ServiceContractMappingCollection),
                typeof(SqlObjectCollectionComparer<ServiceContractMapping, ServiceContractMappingCollection>)
            },
            {
                typeof(MailServerCollection),
                typeof(SqlObjectCollectionComparer<MailServer, MailServerCollection>)
            },
            {
                typeof(IEnumerable<LanguageInfo>),
                typeof(LanguageInfoCollectionComparer)
            }
        };
        /// <summary>
        /// Returns the shared collection comparer for collection type tp, creating it on first use.
        /// For tp = typeof(LoginCollection), the map gives SqlObjectCollectionComparer&lt;Login,
        /// LoginCollection&gt;. The first call constructs one, stores it in s_cacheCollections and
        /// returns it, and every later call with LoginCollection returns that same object. Because
        /// the instance is reused by all callers, any state a comparer keeps between calls carries
        /// over from one comparison to the next.
        /// </summary>
        public static IBaseCollectionComparer GetObjectCollectionComparer(Type tp)
        {
            // Lookup is by exact type. A subclass of a mapped collection is not found, and neither
            // is a concrete list passed where the key is IEnumerable<LanguageInfo>. An unmapped tp
            // throws KeyNotFoundException from the indexer before any cache is touched, and a null
            // tp throws ArgumentNullException.
            Type comparerType = s_comparerMap[tp];
            // The cache is keyed by the comparer type found above, not by tp, so two map keys that
            // resolve to the same comparer type would share a single instance. For example, a
            // later request for LoginCollection finds SqlObjectCollectionComparer<Login,
            // LoginCollection> already present and skips creation.
            if (!s_cacheCollections.ContainsKey(comparerType))
            {
                // CreateInstance needs a public parameterless constructor on the comparer type and
                // throws MissingMethodException otherwise. Every map value is a non-generic or
                // closed generic type, so it can be constructed directly. If the created object
                // does not implement IBaseCollectionComparer, the cast throws
                // InvalidCastException. The Add below is then skipped, nothing is cached, and the
                // next call tries again.
                IBaseCollectionComparer comparer = (IBaseCollectionComparer)Activator.CreateInstance(comparerType);
                // Stores the instance only after construction and the cast have both succeeded, so
                // a failed creation never leaves a partial or wrongly typed entry in the cache.
                s_cacheCollections.Add(comparerType, comparer);
            }

            // Reads back from the cache instead of returning the local variable, so the first call
            // and every later call take the same path and return the instance held in
            // s_cacheCollections.
            return s_cacheCollections[comparerType];
        }

        /// <summary>
        /// Returns the shared single-object comparer for type tp. It follows the same steps as
        /// GetObjectCollectionComparer but fills s_cache and casts to IBaseComparer. For tp =
        /// typeof(System.Version), the map gives VersionComparer: the first call creates and caches
        /// it, and later calls return the same instance. Both methods read one map, which does not
        /// mark entries as single-object or collection comparers, so the caller must pick the
        /// method whose interface the mapped comparer implements.
        /// </summary>
        public static IBaseComparer GetObjectComparer(Type tp)
        {
            // Same exact-type lookup as the collection method, and an unmapped type throws
            // KeyNotFoundException. typeof(DataType) and
            // typeof(Microsoft.SqlServer.Management.Smo.DataType) are listed as separate entries,
            // resolving to DataTypeComparer and SmoDataTypeComparer, so the caller must pass the
            // precise type it holds.
            Type comparerType = s_comparerMap[tp];
            // Only s_cache is checked. An instance of the same comparer type already held in
            // s_cacheCollections is not reused here, so requesting one comparer type through both
            // methods would build two separate objects.
            if (!s_cache.ContainsKey(comparerType))
            {
                // Constructs the comparer through its public parameterless constructor. The cast
                // throws InvalidCastException if the mapped comparer does not implement
                // IBaseComparer, for instance a collection comparer that implements only
                // IBaseCollectionComparer. In that case the cache is left unchanged.
                IBaseComparer comparer = (IBaseComparer)Activator.CreateInstance(comparerType);
                // Caches the instance so later requests for any key that maps to this comparer
                // type skip construction. This class never removes entries.
                s_cache.Add(comparerType, comparer);
            }

            // Returns the cached instance, which is the same object for the first and all later
            // calls that resolve to this comparer type. A caller can therefore keep the result,
            // and a later request will not hand back a different object unless the cache was
            // changed elsewhere in the assembly.
            return s_cache[comparerType];
        }
    }
}
