/*
 * Lists SQL object kinds, each with an explicit integer and, apart from None, a Description that
 * holds its display text. Because every value is written out, reordering members does not change
 * any number, but each number must stay unique and unchanged, since existing values depend on it.
 * Several names match members of ObjectType but carry different numbers, so Table is 1 here and 0
 * there, and a cast between the two enums gives the wrong kind. Description text does not always
 * follow the member name: TriggerServer reads "Server trigger" and XMLSchema reads "XML schema". A
 * lookup by label therefore has to use the attribute, not the name.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Comply.Shared
{
    [Serializable()]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum SqlObjectType
    {
        /// <summary>
        /// None is the default for an unset value and is the only member without a Description.
        /// Code that reads the label has to handle the attribute being absent here.
        /// </summary>
        None = 0,
        /// <summary>
        /// The named kinds use 1 to 70 with no gaps. A range check of 1..70 therefore accepts
        /// exactly the kinds other than None, and the next free number is 71.
        /// </summary>
        [Description("Table")]
        Table = 1,
        [Description("Stored procedure")]
        StoredProcedure = 2,
        [Description("View")]
        View = 3,
        [Description("Check constraint")]
        CheckConstraint = 4,
        [Description("Default")]
        Default = 5,
        [Description("Foreign key constraint")]
        ForeignKeyConstraint = 6,
        [Description("Internal table")]
        InternalTable = 7,
        [Description("Plan guide")]
        PlanGuide = 8,
        [Description("Primary key constraint")]
        PrimaryKeyConstraint = 9,
        [Description("Rule")]
        Rule = 10,
        [Description("Replication filter procedure")]
        ReplicationFilterProcedure = 11,
        [Description("System table")]
        SystemTable = 12,
        [Description("Synonym")]
        Synonym = 13,
        [Description("Sequence")]
        Sequence = 14,
        [Description("Table valued function")]
        TableValuedFunction = 15,
        [Description("Unique constraint")]
        UniqueConstraint = 16,
        [Description("Extended stored procedure")]
        ExtendedStoredProcedure = 17,
        /// <summary>
        /// Here the name and the label reverse their words, as does TriggerDatabase with "Database
        /// trigger". Matching by text has to use the Description.
        /// </summary>
        [Description("Server trigger")]
        TriggerServer = 18,
        [Description("CLR trigger")]
        CLRTrigger = 19,
        [Description("Database")]
        Database = 20,
        [Description("Object")]
        Object = 21,
        [Description("Full-text catalog")]
        FullTextCatalog = 22,
        [Description("CLR stored procedure")]
        CLRStoredProcedure = 23,
        [Description("Schema")]
        Schema = 24,
        [Description("Credential")]
        Credential = 25,
        [Description("DDL event")]
        DDLEvent = 26,
        [Description("Management event")]
        ManagementEvent = 27,
        [Description("Security event")]
        SecurityEvent = 28,
        [Description("User event")]
        UserEvent = 29,
        [Description("Inline table valued function")]
        InlineTableValuedFunction = 30,
        [Description("CLR aggregate function")]
        CLRAggregateFunction = 31,
        [Description("Partition function")]
        PartitionFunction = 32,
        [Description("Server role")]
        ServerRole = 33,
        [Description("Microsoft windows group")]
        MicrosoftWindowsGroup = 34,
        [Description("Asymmetric key")]
        AsymmetricKey = 35,
        [Description("Master key")]
        MasterKey = 36,
        [Description("Obfus key")]
        ObfusKey = 37,
        [Description("Asymmetric key login")]
        AsymmetricKeyLogin = 38,
        [Description("Certificate login")]
        CertificateLogin = 39,
        [Description("Role")]
        Role = 40,
        [Description("SQL login")]
        SQLLogin = 41,
        [Description("Windows login")]
        WindowsLogin = 42,
        [Description("Remote service binding")]
        RemoteServiceBinding = 43,
        [Description("Event notification database")]
        EventNotificationDatabase = 44,
        [Description("Event notification")]
        EventNotification = 45,
        [Description("Scalar function")]
        ScalarFunction = 46,
        [Description("Event notification object")]
        EventNotificationObject = 47,
        [Description("End point")]
        EndPoint = 48,
        [Description("Adhoc queries")]
        AdhocQueries = 49,
        [Description("Prepared queries")]
        PreparedQueries = 50,
        [Description("Service broker service queue")]
        ServiceBrokerServiceQueue = 51,
        [Description("Application role")]
        ApplicationRole = 52,
        [Description("Certificate")]
        Certificate = 53,
        [Description("Server")]
        Server = 54,
        [Description("Trigger")]
        Trigger = 55,
        [Description("Assembly")]
        Assembly = 56,
        [Description("CLR scalar function")]
        CLRScalarFunction = 57,
        [Description("Inline scalar function")]
        InlineScalarFunction = 58,
        [Description("Partition scheme")]
        PartitionScheme = 59,
        [Description("User")]
        User = 60,
        [Description("Service broker service contract")]
        ServiceBrokerServiceContract = 61,
        [Description("Database trigger")]
        TriggerDatabase = 62,
        [Description("CLR table valued function")]
        CLRTableValuedFunction = 63,
        [Description("Service broker message type")]
        ServiceBrokerMessageType = 64,
        [Description("Service broker route")]
        ServiceBrokerRoute = 65,
        [Description("Statistics")]
        Statistics = 66,
        [Description("Service broker service")]
        ServiceBrokerService = 67,
        [Description("Index")]
        Index = 68,
        [Description("XML schema")]
        XMLSchema = 69,
        /// <summary>
        /// Type = 70 is the highest value in this enum.
        /// </summary>
        [Description("Type")]
        Type = 70
    }
}
