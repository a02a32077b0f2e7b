/*
 * Enumerates the kinds of objects the documenter can select, from database items such as Table,
 * View and Procedure to server, agent and availability-group items. Members take implicit values
 * counted from zero in declaration order. Inside ITableColumnGenerator the name ObjectType refers
 * to that interface's type parameter, which hides this enum there.
 */
namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Options available for selection
    /// </summary>
    internal enum ObjectType
    {
        /// <summary>
        /// Unknown is 0, so it is also the default of an unset ObjectType.
        /// </summary>
        Unknown,
        Datatype,
        Default,
        FullTextCatalog,
        Function,
        Procedure,
        Role,
        Rule,
        Table,
        Trigger,
        User,
        View,
        FullTextStopList,
        Assembly,
        AsymmetricKey,
        Certificate,
        Contract,
        DDLTrigger,
        EventNotification,
        MessageType,
        PartitionFunction,
        PartitionScheme,
        Queue,
        RemoteServiceBinding,
        Route,
        Schema,
        Service,
        SymmetricKey,
        Synonym,
        XMLSchemaCollection,
        Index,
        Database,
        Key,
        SqlServer,
        Permission,
        Alert,
        BackupDevice,
        Credential,
        Job,
        LinkedServer,
        Login,
        Operator,
        ServerRole,
        SearchPropertyList,
        Sequence,
        SqlAgent,
        DatabaseMail,
        AvailabilityGroup,
        SystemDataType,
        SystemMessage,
        UserDefinedMessage,
        ServiceMasterKey,
        EndPoint,
        Collation,
        Audit,
        ServerAuditSpecification,
        CryptographicProvider,
        Language,
        FullTextService,
        ServerTrigger,
        SqlServerEngineServerRole,
        SqlServerEngineBackupDevice,
        SqlServerEngineCredential,
        SqlServerEngineLinkedServer,
        SqlServerEngineLogin,
        AvailabilityReplica,
        DatabaseReplicaState,
        Account,
        AvailabilityDatabase,
        GroupListener,
        ListenerIpAdress,
        ConfigurationValue,
        MailProfile,
        AlertCategory,
        ServerAlert,
        AletSystem,
        JobCategory,
        ServerJob,
        OperatorCategory,
        ServerOperator,
        ProxyAccount,
        Schedule,
        TargetServerGroup,
        TargetServer,
        /// <summary>
        /// None is the last of 85 members, with value 84 rather than 0, so default(ObjectType) is
        /// Unknown, not None.
        /// </summary>
        None
    }
}
