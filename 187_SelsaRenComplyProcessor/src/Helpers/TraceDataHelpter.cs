/*
 * Defines two enums for SQL Server trace data: the logical operators And (0) and Or (1) used to
 * join trace filters, and the kinds of object a trace can report, each tied to a fixed hexadecimal
 * code.
 */
namespace SelsaRen.Comply.Processor.Helpers
{
    /// <summary>
    /// SQL Server Trace Filter Logical Operators.
    /// </summary>
    internal enum TraceFilterLogicalOperator
    {
        /// <summary>
        /// Logical operator And.
        /// </summary>
        And = 0,

        /// <summary>
        /// Logical operator Or.
        /// </summary>
        Or = 1
    }

    /// <summary>
    /// Class that contains all TraceObjectType.
    /// </summary>
    internal enum TraceObjectType
    {
        /// <summary>
        /// Every value is set explicitly and the codes are sparse, so reordering members changes
        /// nothing, but each number must stay exactly as written; casting any other integer to this
        /// type still succeeds in C# and simply yields a value with no name.
        /// </summary>
        CheckConstraint = 0x2043,
        DefaultConstraintOrStandalone = 0x2044,
        ForeignKeyConstraint = 0x2046,
        StoredProcedure = 0x2050,
        Rule = 0x2052,
        SystemTable = 0x2053,
        TriggerOnServer = 0x2054,
        UserDefinedTable = 0x2055,
        View = 0x2056,
        ExtendedStoredProcedure = 0x2058,
        ClrTrigger = 0x4154,
        Database = 0x4244,
        Object = 0x424F,
        FullTextCatalog = 0x4346,
        ClrStoredProcedure = 0x4350,
        Schema = 0x4353,
        Credential = 0x4443,
        DdlEvent = 0x4453,
        ManagementEvent = 0x454D,
        SecurityEvent = 0x4553,
        UserEvent = 0x4555,
        ClrAggregateFunction = 0x4641,
        InlineTableValuedSqlFunction = 0x4649,
        PartitionFunction = 0x4650,
        ReplicationFilterProcedure = 0x4652,
        TableValuedSqlFunction = 0x4654,
        ServerRole = 0x4753,
        MicrosoftWindowsGroup = 0x4757,
        AsymmetricKey = 0x4B41,
        MasterKey = 0x4B4D,
        PrimaryKey = 0x4B50,
        ObfusKey = 0x4B53,
        AsymmetricKeyLogin = 0x4C41,
        /// <summary>
        /// The suffixes 1 and 2 keep the two certificate login members apart, since C# forbids
        /// repeated member names; they carry different codes, 0x4C43 here and 0x584C further down.
        /// </summary>
        CertificateLogin1 = 0x4C43,
        Role = 0x4C52,
        SqlLogin = 0x4C53,
        WindowsLogin = 0x4C57,
        RemoteServiceBinding = 0x4E42,
        EventNotificationOnDatabase = 0x4E44,
        EventNotification = 0x4E45,
        ScalarSqlFunction = 0x4E46,
        EventNotificationonObject = 0x4E4F,
        Synonym = 0x4E53,
        Sequence = 0x4F53,
        EndPoint = 0x5045,
        AdhocQueriesWhichMayBeCached = 0x5141,
        PreparedQueriesWhichMayBeCached = 0x5150,
        ServiceBrokerServiceQueue = 0x5153,
        UniqueConstraint = 0x5155,
        ApplicationRole = 0x5241,
        Certificate = 0x5243,
        Server = 0x5253,
        TransactSqlTrigger = 0x5254,
        Assembly = 0x5341,
        ClrScalarFunction = 0x5346,
        InlineScalarSqlFunction = 0x5349,
        PartitionScheme = 0x5350,
        /// <summary>
        /// User1 through User6 likewise share one base name with six distinct codes, so when
        /// converting to or from a string only the number suffix tells them apart.
        /// </summary>
        User1 = 0x5355,
        ServiceBrokerServiceContract = 0x5443,
        TriggerOnDatabase = 0x5444,
        ClrTableValuedFunction = 0x5446,
        InternalTable = 0x5449,
        ServiceBrokerMessageType = 0x544D,
        ServiceBrokerRoute = 0x5452,
        Statistics = 0x5453,
        User2 = 0x5541,
        User3 = 0x5543,
        User4 = 0x5547,
        User5 = 0x5553,
        User6 = 0x5557,
        ServiceBrokerService = 0x5653,
        Index = 0x5849,
        CertificateLogin2 = 0x584C,
        XmlSchema = 0x5853,
        Type = 0x5954
    }
}
