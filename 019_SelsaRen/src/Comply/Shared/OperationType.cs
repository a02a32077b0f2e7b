/*
 * Numbers every audited server operation with an explicit value. The values run without gaps from
 * 0 to 176, so adding members never renumbers existing ones, and a new member appended at 177
 * leaves every stored number valid. The enum is [Serializable], and binary serialization keeps the
 * numeric value, so changing a number would change how previously stored data reads back. Members
 * marked Obsolete keep their values, so those numbers stay taken.
 */
using System;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    public enum OperationType
    {
        /// <summary>
        /// None (0) and Unknown (1) are separate values: one means no operation and the other an
        /// operation that could not be classified.
        /// </summary>
        None = 0,
        Unknown = 1,
        /// <summary>
        /// Values 2 to 6 cover trace and server lifecycle events and assembly loads rather than
        /// statements run against data.
        /// </summary>
        TraceStarted = 2,
        TraceClosed = 3,
        AuditServerAlterTraceEvent = 4,
        AuditServerStartsAndStops = 5,
        AssemblyLoad = 6,
        /// <summary>
        /// Values 7 to 14 are data-changing statements, including bulk and text writes and MERGE.
        /// </summary>
        Insert = 7,
        Update = 8,
        Delete = 9,
        BulkInsert = 10,
        SelectInto = 11,
        WriteText = 12,
        Merge = 13,
        UpdateText = 14,
        /// <summary>
        /// Select, ReadText and Exec (15 to 17) are reads and executions that change no data
        /// themselves.
        /// </summary>
        Select = 15,
        ReadText = 16,
        Exec = 17,
        /// <summary>
        /// Values 18 to 50 are the first block of object-definition operations, mostly in create,
        /// drop, alter order per object kind.
        /// </summary>
        CreateTable = 18,
        DropTable = 19,
        AlterTable = 20,
        CreateView = 21,
        DropView = 22,
        AlterView = 23,
        CreateProcedure = 24,
        DropProcedure = 25,
        AlterProcedure = 26,
        CreateIndex = 27,
        DropIndex = 28,
        CreateFunction = 29,
        DropFunction = 30,
        AlterFunction = 31,
        CreateTrigger = 32,
        DropTrigger = 33,
        AlterTrigger = 34,
        EnableTrigger = 35,
        DisableTrigger = 36,
        CreateRule = 37,
        DropRule = 38,
        RenameObject = 39,
        CreateDefault = 40,
        DropDefault = 41,
        CreateType = 42,
        DropType = 43,
        CreateStatistics = 44,
        DropStatistics = 45,
        CreateSchema = 46,
        DropSchema = 47,
        CreateSequence = 48,
        AlterSequence = 49,
        DropSequence = 50,
        /// <summary>
        /// Values 51 to 56 are grant, deny and revoke, first at database scope and then at server
        /// scope.
        /// </summary>
        GrantDatabasePermissions = 51,
        DenyDatabasePermissions = 52,
        RevokeDatabasePermissions = 53,
        GrantServerPermissions = 54,
        DenyServerPermissions = 55,
        RevokeServerPermissions = 56,
        /// <summary>
        /// Backup and Restore are single values, 57 and 58.
        /// </summary>
        Backup = 57,
        Restore = 58,
        ErrorAttention = 59,
        /// <summary>
        /// The compiler warns wherever this member is used, but value 60 stays defined and
        /// reserved.
        /// </summary>
        [Obsolete]
        AddSignature = 60,
        /// <summary>
        /// Values 61 to 68 cover master key and symmetric key operations and Revert.
        /// </summary>
        CreateMasterKey = 61,
        AlterMasterKey = 62,
        DropMasterKey = 63,
        CloseMasterKey = 64,
        CloseSymmetricKey = 65,
        OpenMasterKey = 66,
        OpenSymmetricKey = 67,
        Revert = 68,
        /// <summary>
        /// Values 69 to 71 are maintenance commands: DBCC, truncate and statistics updates.
        /// </summary>
        Dbcc = 69,
        TruncateTable = 70,
        UpdateStatistics = 71,
        /// <summary>
        /// Values 72 to 147 are a second, wider block of create, alter and drop operations that
        /// continues the numbering instead of being placed next to the earlier DDL values.
        /// </summary>
        CreateDatabase = 72,
        CreateAggregate = 73,
        CreateApplicationRole = 74,
        CreateAssembly = 75,
        CreateAsymmetricKey = 76,
        CreateCertificate = 77,
        CreateContract = 78,
        CreateCredential = 79,
        CreateEndpoint = 80,
        CreateEventNotification = 81,
        CreateFullTextCatalog = 82,
        CreateFullTextIndex = 83,
        CreateLogin = 84,
        CreateMessageType = 85,
        CreatePartitionFunction = 86,
        CreatePartitionScheme = 87,
        CreateQueue = 88,
        CreateRemoteServiceBinding = 89,
        CreateRole = 90,
        CreateRoute = 91,
        CreateService = 92,
        CreateSymmetricKey = 93,
        CreateSynonym = 94,
        CreateUser = 95,
        CreateXmlSchemaCollection = 96,
        AlterApplicationRole = 97,
        AlterAssembly = 98,
        AlterAsymmetricKey = 99,
        AlterAuthorization = 100,
        AlterCertificate = 101,
        AlterCredential = 102,
        AlterDatabase = 103,
        AlterEndpoint = 104,
        AlterFullTextCatalog = 105,
        AlterFullTextIndex = 106,
        AlterIndex = 107,
        AlterLogin = 108,
        AlterMessageType = 109,
        AlterPartitionFunction = 110,
        AlterPartitionScheme = 111,
        AlterQueue = 112,
        AlterRemoteServiceBinding = 113,
        AlterRole = 114,
        AlterRoute = 115,
        AlterSchema = 116,
        AlterService = 117,
        AlterServiceMasterKey = 118,
        AlterSymmetricKey = 119,
        AlterUser = 120,
        AlterXmlSchemaCollection = 121,
        DropAggregate = 122,
        DropApplicationRole = 123,
        DropAssembly = 124,
        DropAsymmetricKey = 125,
        DropCertificate = 126,
        DropContract = 127,
        DropCredential = 128,
        DropDatabase = 129,
        DropEndpoint = 130,
        DropEventNotification = 131,
        DropFulltextCatalog = 132,
        DropFulltextIndex = 133,
        DropLogin = 134,
        DropMessageType = 135,
        DropPartitionFunction = 136,
        DropPartitionScheme = 137,
        DropQueue = 138,
        DropRemoteServiceBinding = 139,
        DropRoute = 140,
        DropRole = 141,
        DropService = 142,
        /// <summary>
        /// Like AddSignature, this value (143) is obsolete but still reserved.
        /// </summary>
        [Obsolete]
        DropSignature = 143,
        DropSymmetricKey = 144,
        DropSynonym = 145,
        DropUser = 146,
        DropXmlSchemaCollection = 147,
        /// <summary>
        /// Values 148 to 162 are warnings, errors and diagnostic events, not statements.
        /// </summary>
        BitmapWarning = 148,
        BackgroundJobError = 149,
        BlockedProcessReport = 150,
        ErrorLog = 151,
        EventLog = 152,
        Exception = 153,
        UserErrorMessage = 154,
        DatabaseSuspectDataPage = 155,
        ExchangeSpillEvent = 156,
        ExecutionWarnings = 157,
        CpuThresholdExceeded = 158,
        HashWarning = 159,
        MissingColumnStatistics = 160,
        MissingJoinPredicate = 161,
        SortWarnings = 162,
        /// <summary>
        /// Values 163 to 165 are login, failed-login and logout events.
        /// </summary>
        AuditLoginFailed = 163,
        AuditLogin = 164,
        AuditLogout = 165,
        /// <summary>
        /// Values 166 to 174 are server role and database or server trigger operations, added after
        /// the main blocks.
        /// </summary>
        CreateServerRole = 166,
        AlterServerRole = 167,
        DropServerRole = 168,
        DropDatabaseTrigger = 169,
        AlterDatabaseTrigger = 170,
        CreateDatabaseTrigger = 171,
        CreateServerTrigger = 172,
        AlterServerTrigger = 173,
        DropServerTrigger = 174,
        /// <summary>
        /// The last two values, 175 and 176, record impersonation at server and at database scope.
        /// </summary>
        ServerPrincipalImpersonation = 175,
        DatabasePrincipalImpersonation = 176
    }
}
