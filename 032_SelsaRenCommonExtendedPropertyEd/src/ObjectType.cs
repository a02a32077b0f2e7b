namespace SelsaRen.Common.ExtendedPropertyEditor {
    /// <summary>
    /// Supported T-SQL database object types
    /// This enumaration should be reviewed after any SQL Server release in order to stay covered
    /// with all server side DB objects
    /// Last review: 13.03.2013
    /// </summary>
    public enum ObjectType {
        /// <summary>
        /// Unknown is first, so default(ObjectType) is Unknown. Members use implicit ordinals, so
        /// inserting one renumbers every later member. New kinds belong after Sequence.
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
        Sequence
    }
}
