namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    ///  Defines the different steps that can be presented to user during 
    /// the documentation creation
    /// </summary>
    public enum WizardStep
    {
        /// <summary>
        ///     Unknown step.
        /// </summary>
        None,
        /// <summary>
        ///  Output page - output options.
        /// </summary>
        Output,
        /// <summary>
        ///  Formatting page - formatting properties
        /// </summary>
        Formatting,
        /// <summary>
        /// CustomText page - custom text properties
        /// </summary>
        CustomText,
        /// <summary>
        ///  Naming page - property naming options
        /// </summary>
        Naming,
        /// <summary>
        /// Copyright page - copyright options
        /// </summary>
        Copyright,
        /// <summary>
        ///  Hxs attributes page
        /// </summary>
        HxsAttributes,
        /// <summary>
        ///  Filter options
        /// </summary>
        ServerObjectFilter,
        /// <summary>
        ///  Sql server login page
        /// </summary>
        Login,
        /// <summary>
        ///  Object types page
        /// </summary>
        ObjectTypes,
        /// <summary>
        ///  Database connection page 
        /// </summary>
        DataSource,
        /// <summary>
        ///  Database dependency options page
        /// </summary>
        DependencyOptions,
        /// <summary>
        ///  Database details options page
        /// </summary>
        DatabaseDetailsOptions,
        /// <summary>
        ///  Relationship options page
        /// </summary>
        RelationshipOptions,
        /// <summary>
        ///  Index options page
        /// </summary>
        IndexOptions,
        /// <summary>
        ///  Trigger options page
        /// </summary>
        TriggerOptions,
        /// <summary>
        ///  Table options page
        /// </summary>
        TableOptions,
        /// <summary>
        ///  View options page
        /// </summary>
        ViewOptions,
        /// <summary>
        ///  User options page
        /// </summary>
        UserOptions,
        /// <summary>
        ///  Role options page
        /// </summary>
        RoleOptions,
        /// <summary>
        ///  Rule options page
        /// </summary>
        RuleOptions,
        /// <summary>
        ///  Procedure options page
        /// </summary>
        ProcedureOptions,
        /// <summary>
        ///  Function options page
        /// </summary>
        FunctionOptions,
        /// <summary>
        ///  Default options page
        /// </summary>
        DefaultOptions,
        /// <summary>
        ///  Datatype options page
        /// </summary>
        DataTypeOptions,
        /// <summary>
        ///  Assembly options page
        /// </summary>
        AssemblyOptions,
        /// <summary>
        ///  Synonym options page
        /// </summary>
        SynonymOptions,
        /// <summary>
        ///  Partition function options page
        /// </summary>
        PartitionFunctionOptions,
        /// <summary>
        ///  Partition schema options page
        /// </summary>
        PartitionSchemaOptions,
        /// <summary>
        ///  Fulltext catalog options page
        /// </summary>
        FullTextCatalogOptions,
        /// <summary>
        ///  Fulltext stoplist options
        /// </summary>
        FullTextStopListOptions,
        /// <summary>
        ///  Schema options page
        /// </summary>
        SchemaOptions,
        /// <summary>
        ///  XML schema collection page
        /// </summary>
        XmlSchemaCollectionOptions,
        /// <summary>
        ///  Ddl trigger options page
        /// </summary>
        DdlTriggerOptions,
        /// <summary>
        ///  Message type options page
        /// </summary>
        MessageTypeOptions,
        /// <summary>
        ///  Contract options page
        /// </summary>
        ContractOptions,
        /// <summary>
        ///  Queue options page
        /// </summary>
        QueueOptions,
        /// <summary>
        ///  Service options page
        /// </summary>
        ServiceOptions,
        /// <summary>
        ///  Sequence options page
        /// </summary>
        SequenceOptions,
        /// <summary>
        ///  Route options page
        /// </summary>
        RouteOptions,
        /// <summary>
        ///  Event notification options page
        /// </summary>
        EventNotificationOptions,
        /// <summary>
        ///  Remote Service Binding options page
        /// </summary>
        RemoteServiceBindingOptions,
        /// <summary>
        ///  Asymmetric keys options page
        /// </summary>
        AsymmetricKeyOptions,
        /// <summary>
        ///  Symmetric keys options page
        /// </summary>
        SymmetricKeyOptions,
        /// <summary>
        ///  Certificate options page
        /// </summary>
        CertificateOptions,
        /// <summary>
        ///  Additional groupings options page
        /// </summary>
        AdditionalGroupings,
        /// <summary>
        ///  The options that don't belong to any category
        /// </summary>
        OptionalItems,
        /// <summary>
        ///  Performance table options page
        /// </summary>
        PerformanceTableOptions,
        /// <summary>
        ///  Performance database options page
        /// </summary>
        PerformanceDatabaseOptions,
        /// <summary>
        ///  Ddl script options page
        /// </summary>
        PerformanceDdlScriptOptions,
        /// <summary>
        ///  Result set options page
        /// </summary>
        PerformanceResultSet,
        /// <summary>
        ///  Server details options page
        /// </summary>
        ServerDetails,
        /// <summary>
        ///  Table of contents options page
        /// </summary>
        TocOptions,
        /// <summary>
        ///  Database miscellaneous options page
        /// </summary>
        DatabaseMiscellaneous,
        /// <summary>
        ///  Extended properties options page
        /// </summary>
        ExtendedProperties,
        /// <summary>
        ///  Database object types page
        /// </summary>
        DatabaseObjectTypes,
        /// <summary>
        ///  Alerts options page
        /// </summary>
        Alerts,
        /// <summary>
        /// Backup devices options page
        /// </summary>
        BackupDevices,
        /// <summary>
        /// Credentials options page
        /// </summary>
        Credentials,
        /// <summary>
        /// Jobs options page
        /// </summary>
        Jobs,
        /// <summary>
        /// Linked servers options page
        /// </summary>
        LinkedServers,
        /// <summary>
        /// Operators options page
        /// </summary>
        Operators,
        /// <summary>
        /// Server roles options page
        /// </summary>
        ServerRoles,
        /// <summary>
        /// Database engine items options page
        /// </summary>
        DatabaseEngine,
        /// <summary>
        /// Server engine items options page
        /// </summary>
        ServerEngine,
        /// <summary>
        ///  Server engine options page.
        /// </summary>
        ServerEngineObjects,
        /// <summary>
        ///  Database information options page
        /// </summary>
        DatabaseInformation,
        /// <summary>
        ///  Database options page
        /// </summary>
        DatabaseOptions,
        /// <summary>
        /// Object selection options page
        /// </summary>
        ObjectSelection,
        /// <summary>
        ///  Help2 chm options page.
        /// </summary>
        Help2,
        /// <summary>
        /// Integration services / SSIS details options page
        /// </summary>
        IntegrationServicesDetails,
        /// <summary>
        /// Database filter options page.
        /// </summary>
        ObjectFilter,
        /// <summary>
        ///  Datatype filter options page.
        /// </summary>
        DataTypeFilter,
        /// <summary>
        ///  Default filter options page.
        /// </summary>
        DefaultFilter,
        /// <summary>
        ///  Fulltext catalog filter options page.
        /// </summary>
        FullTextCatalogFilter,
        /// <summary>
        ///  Function filter options page.
        /// </summary>
        FunctionFilter,
        /// <summary>
        ///  Procedure filter options page.
        /// </summary>
        ProcedureFilter,
        /// <summary>
        ///  Role filter options page.
        /// </summary>
        RoleFilter,
        /// <summary>
        ///  Rule filter options page.
        /// </summary>
        RuleFilter,
        /// <summary>
        ///  Table filter options page.
        /// </summary>
        TableFilter,
        /// <summary>
        ///  Trigger filter options page.
        /// </summary>
        TriggerFilter,
        /// <summary>
        ///  User filter options page.
        /// </summary>
        UserFilter,
        /// <summary>
        ///  View filter options page.
        /// </summary>
        ViewFilter,
        /// <summary>
        ///  Assembly filter options page.
        /// </summary>
        AssemblyFilter,
        /// <summary>
        ///  Asymmetric keys filter options page.
        /// </summary>
        AsymmetricKeyFilter,
        /// <summary>
        ///  Certificate filter options page.
        /// </summary>
        CertificateFilter,
        /// <summary>
        ///  Contract filter options page.
        /// </summary>
        ContractFilter,
        /// <summary>
        ///  Ddl trigger filter options page.
        /// </summary>
        DdlTriggerFilter,
        /// <summary>
        ///  Event notification filter options page.
        /// </summary>
        EventNotificationFilter,
        /// <summary>
        ///  Message type filter options page.
        /// </summary>
        MessageTypeFilter,
        /// <summary>
        ///  Partition function filter options page.
        /// </summary>
        PartitionFunctionFilter,
        /// <summary>
        ///  Partition schema filter options page.
        /// </summary>
        PartitionSchemaFilter,
        /// <summary>
        ///  Queue filter options page.
        /// </summary>
        QueueFilter,
        /// <summary>
        ///  Remote Service Binding filter options page.
        /// </summary>
        RemoteServiceBindingFilter,
        /// <summary>
        ///  Route filter options page.
        /// </summary>
        RouteFilter,
        /// <summary>
        ///  Schema filter options page.
        /// </summary>
        SchemaFilter,
        /// <summary>
        ///  Service filter options page.
        /// </summary>
        ServiceFilter,
        /// <summary>
        ///  Sequence filter options page.
        /// </summary>
        SequenceFilter,
        /// <summary>
        ///  Symmetric keys filter options page.
        /// </summary>
        SymmetricKeyFilter,
        /// <summary>
        ///  Synonym filter options page.
        /// </summary>
        SynonymFilter,
        /// <summary>
        ///  XML schema collection filter options page.
        /// </summary>
        XmlSchemaCollectionFilter,
        /// <summary>
        ///  Fulltext stoplist filter options page.
        /// </summary>
        FullTextStopListFilter,
        /// <summary>
        ///  Integration services details page.
        /// </summary>
        IntegrationEngine,
        /// <summary>
        ///  Analysis engine details page.
        /// </summary>
        AnalysisEngine,
        /// <summary>
        ///  Analysis engine multidimensional page.
        /// </summary>
        AnalysisEngineMultidimensionalDetails,
        /// <summary>
        ///  Analysis engine tabular details page.
        /// </summary>
        AnalysisEngineTabularDetails,
        /// <summary>
        ///  Tableau engine details page.
        /// </summary>
        TableauEngine,
        /// <summary>
        ///  Tableau engine site details page.
        /// </summary>
        TableauEngineSiteDetails,
        /// <summary>
        ///  SharePoint engine details page
        /// </summary>
        SharePointEngine,
        /// <summary>
        ///  Reporting services details page.
        /// </summary>
        ReportingEngine,
        /// <summary>
        ///  Report details page.
        /// </summary>
        ReportingEngineReportDetails,
        /// <summary>
        ///  Shared details page
        /// </summary>
        ReportingEngineSharedItemsDetails,
        /// <summary>
        ///  Documentation performance options page
        /// </summary>
        PerformanceOptions,
        /// <summary>
        ///  Search property list options page.
        /// </summary>
        SearchPropertyListOptions,
        /// <summary>
        ///  Search property list filter options page.
        /// </summary>
        SearchPropertyListFilter,
        /// <summary>
        ///  Server SQL Agent details options page.
        /// </summary>
        SqlAgent,
        /// <summary>
        ///  Databases options page.
        /// </summary>
        Databases,
        /// <summary>
        ///  Database mail options page.
        /// </summary>
        DatabaseMail,
        /// <summary>
        ///  Server engine server roles options page.
        /// </summary>
        SqlServerEngineServerRoles,
        /// <summary>
        ///  Availability groups options page.
        /// </summary>
        AvailabilityGroups,
        /// <summary>
        ///  System data types options page.
        /// </summary>
        SystemDataTypes,
        /// <summary>
        ///  System messages options page.
        /// </summary>
        SystemMessages,
        /// <summary>
        ///  User defined messages options page.
        /// </summary>
        UserDefinedMessages,
        /// <summary>
        ///  Service master key options page.
        /// </summary>
        ServiceMasterKey,
        /// <summary>
        ///  Endpoints options page.
        /// </summary>
        EndPoints,
        /// <summary>
        ///  Collations options page.
        /// </summary>
        Collations,
        /// <summary>
        ///  Audits options page.
        /// </summary>
        Audits,
        /// <summary>
        ///  Server audit specifications options page.
        /// </summary>
        ServerAuditSpecifications,
        /// <summary>
        ///  Server engine backup devices options page.
        /// </summary>
        SqlServerEngineBackupDevices,
        /// <summary>
        ///  Server engine credentials options page.
        /// </summary>
        SqlServerEngineCredentials,
        /// <summary>
        ///  Server engine cryptographic providers options page.
        /// </summary>
        CryptographicProviders,
        /// <summary>
        ///  Server engine languages options page.
        /// </summary>
        Languages,
        /// <summary>
        ///  Server engine full text service options page.
        /// </summary>
        FullTextService,
        /// <summary>
        ///  Server engine linked servers options page.
        /// </summary>
        SqlServerEngineLinkedServers,
        /// <summary>
        ///  Server engine server triggers options page.
        /// </summary>
        ServerTriggers,
        /// <summary>
        ///  Server engine logins options page.
        /// </summary>
        SqlServerEngineLogins,
        /// <summary>
        ///  Availability replica options page.
        /// </summary>
        AvailabilityReplica,
        /// <summary>
        ///  Database replica state options page.
        /// </summary>
        DatabaseReplicaState,
        /// <summary>
        ///  Database mail accounts options page.
        /// </summary>
        Account,
        /// <summary>
        ///  Availability database options page.
        /// </summary>
        AvailabilityDatabase,
        /// <summary>
        ///  Group listener options page.
        /// </summary>
        GroupListener,
        /// <summary>
        ///  Listener IP adress options page.
        /// </summary>
        ListenerIpAdress,
        /// <summary>
        ///  Configuration value options page.
        /// </summary>
        ConfigurationValue,
        /// <summary>
        ///  Mail profile options page.
        /// </summary>
        MailProfile,
        /// <summary>
        ///  Alert category options page.
        /// </summary>
        AlertCategory,
        /// <summary>
        ///  Server alert options page.
        /// </summary>
        ServerAlert,
        /// <summary>
        ///  Alert system options page.
        /// </summary>
        AletSystem,
        /// <summary>
        ///  Job category options page.
        /// </summary>
        JobCategory,
        /// <summary>
        ///  Server job options page.
        /// </summary>
        ServerJob,
        /// <summary>
        ///  Operator category options page.
        /// </summary>
        OperatorCategory,
        /// <summary>
        ///  Server operator options page.
        /// </summary>
        ServerOperator,
        /// <summary>
        ///  Proxy account options page.
        /// </summary>
        ProxyAccount,
        /// <summary>
        ///  Schedule options page.
        /// </summary>
        Schedule,
        /// <summary>
        ///  Target server group options page.
        /// </summary>
        TargetServerGroup,
        /// <summary>
        ///  Target server options page.
        /// </summary>
        TargetServer,
        /// <summary>
        ///  Tabular data models options page.
        /// </summary>
        DataModels,
        /// <summary>
        ///  Dependencies options page.
        /// </summary>
        Dependencies,
        /// <summary>
        ///  Explicitly parse code objects.
        /// </summary>
        ExplicitlyParse,
        /// <summary>
        ///  Generate 'Dependencies' section.
        /// </summary>
        GrDeps,
        /// <summary>
        ///  Use short name in dependencies.
        /// </summary>
        DependencyUseShortName
    }
}
