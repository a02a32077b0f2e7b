using System;

namespace SelsaRen.Common.Refactoring.Enums
{
    /// <summary>
    /// Specifies DB object types.
    /// </summary>
    [Flags]
    public enum SqlTypes : long
    {
        /// <summary>
        /// Enum.HasFlag(None) is always true, so test for None with equality.
        /// </summary>
        None = 0,

        /// <summary>
        /// SchemedObject, Object, ObjectWithColumns and SynonymObjects are fixed masks written as
        /// literals rather than built from members. Adding or moving a single bit does not update
        /// them, so check each mask whenever a member changes. HasFlag with a mask is true only
        /// when every bit of the mask is set. To test whether a value is any of the types, use
        /// (value &amp; mask) != 0.
        /// </summary>
        SchemedObject = 9570149210346223,

        /// <summary>
        /// Specifies DB object
        /// </summary>
        Object = 9575028293189871,

        /// <summary>
        /// ObjectWithColumns
        /// </summary>
        ObjectWithColumns = 9007199254757391,

        /// <summary>
        /// Principal
        /// </summary>
        Principal = Role | AppRole | User,

        /// <summary>
        /// DataSpace is 33554432 | 262144 = 33816576.
        /// </summary>
        DataSpace = Filegroup | PartitionScheme,

        /// <summary>
        /// Constraint
        /// </summary>
        Constraint = CheckConstraint | DefaultConstraint | Index | ForeignKey,

        /// <summary>
        /// SynonymObjects
        /// </summary>
        SynonymObjects = 9007199254741007,

        /// <summary>
        /// Function is 9007199254740992 | 1 = 9007199254740993. Aggregate sits far above
        /// FunctionObject, so neither order nor size shows the grouping.
        /// </summary>
        Function = Aggregate | FunctionObject,

        /// <summary>
        /// FunctionObject
        /// </summary>
        FunctionObject = 1,

        /// <summary>
        /// View
        /// </summary>
        View = 2,
        /// <summary>
        /// Table
        /// </summary>
        Table = 4,
        /// <summary>
        /// Procedure
        /// </summary>
        Procedure = 8,
        /// <summary>
        /// Role
        /// </summary>
        Role = 16,
        /// <summary>
        /// Default
        /// </summary>
        Default = 32,
        /// <summary>
        /// Rule
        /// </summary>
        Rule = 64,
        /// <summary>
        /// Trigger
        /// </summary>
        Trigger = 128,
        /// <summary>
        /// AppRole
        /// </summary>
        AppRole = 256,
        /// <summary>
        /// DataType
        /// </summary>
        DataType = 512,
        /// <summary>
        /// User
        /// </summary>
        User = 1024,
        /// <summary>
        /// Schema
        /// </summary>
        Schema = 2048,
        /// <summary>
        /// XmlSchemaCollection
        /// </summary>
        XmlSchemaCollection = 4096,
        /// <summary>
        /// FulltextCatalog
        /// </summary>
        FulltextCatalog = 8192,
        /// <summary>
        /// Synonym
        /// </summary>
        Synonym = 16384,
        /// <summary>
        /// Credential
        /// </summary>
        Credential = 32768,
        /// <summary>
        /// DdlTrigger
        /// </summary>
        DdlTrigger = 65536,
        /// <summary>
        /// PartitionFunction
        /// </summary>
        PartitionFunction = 131072,
        /// <summary>
        /// PartitionScheme
        /// </summary>
        PartitionScheme = 262144,
        /// <summary>
        /// Service
        /// </summary>
        Service = 524288,
        /// <summary>
        /// Route
        /// </summary>
        Route = 1048576,
        /// <summary>
        /// Queue
        /// </summary>
        Queue = 2097152,
        /// <summary>
        /// MessageType
        /// </summary>
        MessageType = 4194304,
        /// <summary>
        /// Contract
        /// </summary>
        Contract = 8388608,
        /// <summary>
        /// Assembly
        /// </summary>
        Assembly = 16777216,
        /// <summary>
        /// Filegroup
        /// </summary>
        Filegroup = 33554432,
        /// <summary>
        /// Certificate
        /// </summary>
        Certificate = 67108864,
        /// <summary>
        /// EventNotification
        /// </summary>
        EventNotification = 134217728,
        /// <summary>
        /// RemoteServiceBinding
        /// </summary>
        RemoteServiceBinding = 268435456,
        /// <summary>
        /// SymmetricKey
        /// </summary>
        SymmetricKey = 536870912,
        /// <summary>
        /// AsymmetricKey
        /// </summary>
        AsymmetricKey = 1073741824,
        /// <summary>
        /// Endpoint
        /// </summary>
        Endpoint = 2147483648,
        /// <summary>
        /// FulltextStoplist
        /// </summary>
        FulltextStoplist = 4294967296,
        /// <summary>
        /// TableType
        /// </summary>
        TableType = 68719476736,
        /// <summary>
        /// Partition
        /// </summary>
        Partition = 17179869184,
        /// <summary>
        /// CheckConstraint
        /// </summary>
        CheckConstraint = 137438953472,
        /// <summary>
        /// DefaultConstraint
        /// </summary>
        DefaultConstraint = 274877906944,
        /// <summary>
        /// Index
        /// </summary>
        Index = 549755813888,
        /// <summary>
        /// XmlIndex
        /// </summary>
        XmlIndex = 2199023255552,
        /// <summary>
        /// ForeignKey
        /// </summary>
        ForeignKey = 4398046511104,
        /// <summary>
        /// Statistics
        /// </summary>
        Statistics = 17592186044416,
        /// <summary>
        /// FulltextIndex
        /// </summary>
        FulltextIndex = 281474976710656,
        /// <summary>
        /// Sequence
        /// </summary>
        Sequence = 562949953421312,
        /// <summary>
        /// SearchPropertyList
        /// </summary>
        SearchPropertyList = 1125899906842624,
        /// <summary>
        /// TableVariable
        /// </summary>
        TableVariable = 2251799813685248,
        /// <summary>
        /// Database
        /// </summary>
        Database = 4503599627370496,
        /// <summary>
        /// Aggregate
        /// </summary>
        Aggregate = 9007199254740992,
        /// <summary>
        /// From Endpoint (2^31) upward the values do not fit in an int, so this enum must stay
        /// long. The bits are also not contiguous: TableType (2^36) is declared before Partition
        /// (2^34), and several powers are skipped. Confirm any new bit is unused before taking it.
        /// </summary>
        ExternalResourcePool = 18014398509481984,
        ExternalFileFormat = 36028797018963968,
        ExternalDataSource = 72057594037927936,
        SecurityPolicy = 144115188075855872,
        /// <summary>
        /// This is 2^58, so only bits 59 to 62 remain free before the sign bit.
        /// </summary>
        DatabaseScopedCredential = 288230376151711744
    }
}
