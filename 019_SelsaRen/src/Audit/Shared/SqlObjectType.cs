using System;
using System.ComponentModel;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Each member has an explicit number from 0 to 70 because serialized values are stored as
    /// those numbers. Renumbering or reusing a number would make previously stored values read back
    /// as a different object type. Add new members at the end with the next unused number (71).
    /// Each member except None carries a Description attribute with its display text. None has no
    /// Description, so any code that reads descriptions has to handle a missing attribute for 0.
    /// The default value of this enum is None, since it is 0.
    /// </summary>
    [Serializable]
    public enum SqlObjectType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Table
        /// </summary>
        [Description("Table")]
        Table = 1,

        /// <summary>
        /// Stored procedure
        /// </summary>
        [Description("Stored procedure")]
        StoredProcedure = 2,

        /// <summary>
        /// View
        /// </summary>
        [Description("View")]
        View = 3,

        /// <summary>
        /// Check constraint
        /// </summary>
        [Description("Check constraint")]
        CheckConstraint = 4,

        /// <summary>
        /// Default
        /// </summary>
        [Description("Default")]
        Default = 5,

        /// <summary>
        /// Foreign key constraint
        /// </summary>
        [Description("Foreign key constraint")]
        ForeignKeyConstraint = 6,

        /// <summary>
        /// Internal table
        /// </summary>
        [Description("Internal table")]
        InternalTable = 7,

        /// <summary>
        /// Plan guide
        /// </summary>
        [Description("Plan guide")]
        PlanGuide = 8,

        /// <summary>
        /// Primary key constraint
        /// </summary>
        [Description("Primary key constraint")]
        PrimaryKeyConstraint = 9,

        /// <summary>
        /// Rule
        /// </summary>
        [Description("Rule")]
        Rule = 10,

        /// <summary>
        /// Replication filter procedure
        /// </summary>
        [Description("Replication filter procedure")]
        ReplicationFilterProcedure = 11,

        /// <summary>
        /// System table
        /// </summary>
        [Description("System table")]
        SystemTable = 12,

        /// <summary>
        /// Synonym
        /// </summary>
        [Description("Synonym")]
        Synonym = 13,

        /// <summary>
        /// Sequence
        /// </summary>
        [Description("Sequence")]
        Sequence = 14,

        /// <summary>
        /// Table valued function
        /// </summary>
        [Description("Table valued function")]
        TableValuedFunction = 15,

        /// <summary>
        /// Unique constraint
        /// </summary>
        [Description("Unique constraint")]
        UniqueConstraint = 16,

        /// <summary>
        /// Extended stored procedure
        /// </summary>
        [Description("Extended stored procedure")]
        ExtendedStoredProcedure = 17,

        /// <summary>
        /// Server trigger
        /// </summary>
        [Description("Server trigger")]
        TriggerServer = 18,

        /// <summary>
        /// CLR trigger
        /// </summary>
        [Description("CLR trigger")]
        CLRTrigger = 19,

        /// <summary>
        /// Database
        /// </summary>
        [Description("Database")]
        Database = 20,

        /// <summary>
        /// Object
        /// </summary>
        [Description("Object")]
        Object = 21,

        /// <summary>
        /// Full-text catalog
        /// </summary>
        [Description("Full-text catalog")]
        FullTextCatalog = 22,

        /// <summary>
        /// CLR stored procedure
        /// </summary>
        [Description("CLR stored procedure")]
        CLRStoredProcedure = 23,

        /// <summary>
        /// Schema
        /// </summary>
        [Description("Schema")]
        Schema = 24,

        /// <summary>
        /// Credential
        /// </summary>
        [Description("Credential")]
        Credential = 25,

        /// <summary>
        /// DDL event
        /// </summary>
        [Description("DDL event")]
        DDLEvent = 26,

        /// <summary>
        /// Management event
        /// </summary>
        [Description("Management event")]
        ManagementEvent = 27,

        /// <summary>
        /// Security event
        /// </summary>
        [Description("Security event")]
        SecurityEvent = 28,

        /// <summary>
        /// User event
        /// </summary>
        [Description("User event")]
        UserEvent = 29,

        /// <summary>
        /// Inline table valued function
        /// </summary>
        [Description("Inline table valued function")]
        InlineTableValuedFunction = 30,

        /// <summary>
        /// CLR aggregate function
        /// </summary>
        [Description("CLR aggregate function")]
        CLRAggregateFunction = 31,

        /// <summary>
        /// Partition function
        /// </summary>
        [Description("Partition function")]
        PartitionFunction = 32,

        /// <summary>
        /// Server role
        /// </summary>
        [Description("Server role")]
        ServerRole = 33,

        /// <summary>
        /// Microsoft windows group
        /// </summary>
        [Description("Microsoft windows group")]
        MicrosoftWindowsGroup = 34,

        /// <summary>
        /// Asymmetric key
        /// </summary>
        [Description("Asymmetric key")]
        AsymmetricKey = 35,

        /// <summary>
        /// Master key
        /// </summary>
        [Description("Master key")]
        MasterKey = 36,

        /// <summary>
        /// Obfus key
        /// </summary>
        [Description("Obfus key")]
        ObfusKey = 37,

        /// <summary>
        /// Asymmetric key login
        /// </summary>
        [Description("Asymmetric key login")]
        AsymmetricKeyLogin = 38,

        /// <summary>
        /// Certificate login
        /// </summary>
        [Description("Certificate login")]
        CertificateLogin = 39,

        /// <summary>
        /// Role
        /// </summary>
        [Description("Role")]
        Role = 40,

        /// <summary>
        /// SQL login
        /// </summary>
        [Description("SQL login")]
        SQLLogin = 41,

        /// <summary>
        /// Windows login
        /// </summary>
        [Description("Windows login")]
        WindowsLogin = 42,

        /// <summary>
        /// Remote service binding
        /// </summary>
        [Description("Remote service binding")]
        RemoteServiceBinding = 43,

        /// <summary>
        /// Event notification database
        /// </summary>
        [Description("Event notification database")]
        EventNotificationDatabase = 44,

        /// <summary>
        /// Event notification
        /// </summary>
        [Description("Event notification")]
        EventNotification = 45,

        /// <summary>
        /// Scalar function
        /// </summary>
        [Description("Scalar function")]
        ScalarFunction = 46,

        /// <summary>
        /// Event notification object
        /// </summary>
        [Description("Event notification object")]
        EventNotificationObject = 47,

        /// <summary>
        /// End point
        /// </summary>
        [Description("End point")]
        EndPoint = 48,

        /// <summary>
        /// Adhoc queries
        /// </summary>
        [Description("Adhoc queries")]
        AdhocQueries = 49,

        /// <summary>
        /// Prepared queries
        /// </summary>
        [Description("Prepared queries")]
        PreparedQueries = 50,

        /// <summary>
        /// Service broker service queue
        /// </summary>
        [Description("Service broker service queue")]
        ServiceBrokerServiceQueue = 51,

        /// <summary>
        /// Application role
        /// </summary>
        [Description("Application role")]
        ApplicationRole = 52,

        /// <summary>
        /// Certificate
        /// </summary>
        [Description("Certificate")]
        Certificate = 53,

        /// <summary>
        /// Server
        /// </summary>
        [Description("Server")]
        Server = 54,

        /// <summary>
        /// Trigger
        /// </summary>
        [Description("Trigger")]
        Trigger = 55,

        /// <summary>
        /// Assembly
        /// </summary>
        [Description("Assembly")]
        Assembly = 56,

        /// <summary>
        /// CLR scalar function
        /// </summary>
        [Description("CLR scalar function")]
        CLRScalarFunction = 57,

        /// <summary>
        /// Inline scalar function
        /// </summary>
        [Description("Inline scalar function")]
        InlineScalarFunction = 58,

        /// <summary>
        /// Partition scheme
        /// </summary>
        [Description("Partition scheme")]
        PartitionScheme = 59,

        /// <summary>
        /// User
        /// </summary>
        [Description("User")]
        User = 60,

        /// <summary>
        /// Service broker service contract
        /// </summary>
        [Description("Service broker service contract")]
        ServiceBrokerServiceContract = 61,

        /// <summary>
        /// Database trigger
        /// </summary>
        [Description("Database trigger")]
        TriggerDatabase = 62,

        /// <summary>
        /// CLR table valued function
        /// </summary>
        [Description("CLR table valued function")]
        CLRTableValuedFunction = 63,

        /// <summary>
        /// Service broker message type
        /// </summary>
        [Description("Service broker message type")]
        ServiceBrokerMessageType = 64,

        /// <summary>
        /// Service broker route
        /// </summary>
        [Description("Service broker route")]
        ServiceBrokerRoute = 65,

        /// <summary>
        /// Statistics
        /// </summary>
        [Description("Statistics")]
        Statistics = 66,

        /// <summary>
        /// Service broker service
        /// </summary>
        [Description("Service broker service")]
        ServiceBrokerService = 67,

        /// <summary>
        /// Index
        /// </summary>
        [Description("Index")]
        Index = 68,

        /// <summary>
        /// XML schema
        /// </summary>
        [Description("XML schema")]
        XMLSchema = 69,

        /// <summary>
        /// Type
        /// </summary>
        [Description("Type")]
        Type = 70
    }
}
