/*
 * Gives names to numeric object-type codes. The values are sparse and are not grouped by kind, so
 * a cast from an unlisted number yields an unnamed value that Enum.IsDefined rejects. There is no
 * zero member, so default(TraceObjectType) is unnamed as well.
 */
using System;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    /// <summary>
    /// Members are listed in ascending numeric order, from CheckConstraint at 8259 to Type at
    /// 22868.
    /// </summary>
    public enum TraceObjectType
    {
        CheckConstraint = 8259,

        DefaultConstraintOrStandalone = 8260,

        ForeignKeyConstraint = 8262,

        StoredProcedure = 8272,

        Rule = 8274,

        SystemTable = 8275,

        TriggerOnServer = 8276,

        UserDefinedTable = 8277,

        View = 8278,

        ExtendedStoredProcedure = 8280,

        ClrTrigger = 16724,

        Database = 16964,

        Object = 16975,

        FullTextCatalog = 17222,

        ClrStoredProcedure = 17232,

        Schema = 17235,

        Credential = 17475,

        DdlEvent = 17491,

        ManagementEvent = 17741,

        SecurityEvent = 17747,

        UserEvent = 17749,

        ClrAggregateFunction = 17985,

        InlineTableValuedSqlFunction = 17993,

        PartitionFunction = 18000,

        ReplicationFilterProcedure = 18002,

        TableValuedSqlFunction = 18004,

        ServerRole = 18259,

        MicrosoftWindowsGroup = 18263,

        AsymmetricKey = 19265,

        MasterKey = 19277,

        PrimaryKey = 19280,

        ObfusKey = 19283,

        AsymmetricKeyLogin = 19521,

        /// <summary>
        /// CertificateLogin1 and CertificateLogin2 name two separate codes, 19523 and 22604.
        /// </summary>
        CertificateLogin1 = 19523,

        Role = 19538,

        SqlLogin = 19539,

        WindowsLogin = 19543,

        RemoteServiceBinding = 20034,

        EventNotificationOnDatabase = 20036,

        EventNotification = 20037,

        ScalarSqlFunction = 20038,

        EventNotificationonObject = 20047,

        Synonym = 20051,

        Sequence = 20307,

        EndPoint = 20549,

        AdhocQueriesWhichMayBeCached = 20801,

        PreparedQueriesWhichMayBeCached = 20816,

        ServiceBrokerServiceQueue = 20819,

        UniqueConstraint = 20821,

        ApplicationRole = 21057,

        Certificate = 21059,

        Server = 21075,

        TransactSqlTrigger = 21076,

        Assembly = 21313,

        ClrScalarFunction = 21318,

        InlineScalarSqlFunction = 21321,

        PartitionScheme = 21328,

        /// <summary>
        /// The numbered names User1 to User6 sit on six different codes, so matching on any one of
        /// them misses the other five.
        /// </summary>
        User1 = 21333,

        ServiceBrokerServiceContract = 21571,

        TriggerOnDatabase = 21572,

        ClrTableValuedFunction = 21574,

        InternalTable = 21577,

        ServiceBrokerMessageType = 21581,

        ServiceBrokerRoute = 21586,

        Statistics = 21587,

        User2 = 21825,

        User3 = 21827,

        User4 = 21831,

        User5 = 21843,

        User6 = 21847,

        ServiceBrokerService = 22099,

        Index = 22601,

        CertificateLogin2 = 22604,

        XmlSchema = 22611,

        /// <summary>
        /// Type shares its name with TraceColumnId.Type, a different enum, so code using both needs
        /// the enum-qualified names.
        /// </summary>
        Type = 22868,
    }
}
