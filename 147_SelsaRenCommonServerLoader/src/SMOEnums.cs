/*
 * Declares value sets for SQL Server Agent, audit, key, backup, full-text catalog and
 * availability-group settings; the types hold no logic. When these values pass through
 * XmlSerializationHelper, GetEncodedValue writes an enum by its member name and
 * GetAppropriateValue reads it back with Enum.Parse. Renaming a member therefore stops older
 * snapshots from loading, while the explicit numbers matter to any code that casts from integers.
 */
using System;
namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Implicit values start at zero, so default(AgentMailType) is SqlAgentMail.
    /// </summary>
    public enum AgentMailType
    {
        SqlAgentMail,
        DatabaseMail
    }
    public enum AgentSubSystem
    {
        /// <summary>
        /// Numbered 1 through 12 with no zero member, so a default-initialised field holds 0, which
        /// matches no name.
        /// </summary>
        TransactSql = 0x1,
        ActiveScripting = 0x2,
        CmdExec = 0x3,
        Snapshot = 0x4,
        LogReader = 0x5,
        Distribution = 0x6,
        Merge = 0x7,
        QueueReader = 0x8,
        AnalysisQuery = 0x9,
        AnalysisCommand = 0xa,
        Ssis = 0xb,
        PowerShell = 0xc
    }
    /// <summary>
    /// Bit flags: Errors | Warnings gives 3, and All (7) is all three bits set, so a new level must
    /// also be added into All.
    /// </summary>
    [Flags]
    public enum AgentLogLevels
    {
        Errors = 0x1,
        Warnings = 0x2,
        Informational = 0x4,
        All = 0x7
    }
    public enum CatalogPopulationStatus
    {
        Idle,
        CrawlinProgress,
        Paused,
        Throttled,
        Recovering,
        Shutdown,
        Incremental,
        UpdatingIndex,
        DiskFullPause,
        Notification
    }

    public enum AbortAfterWait
    {
        None,
        Blockers,
        Self
    }
    /// <summary>
    /// Starts at 2 with no 0 or 1 member, so Self is 4 and the default value names nothing.
    /// </summary>
    public enum ActivationExecutionContext
    {
        Owner = 0x2,
        ExecuteAsUser = 0x3,
        Self = 0x4,
    }
    /// <summary>
    /// None sits between First (0) and Last (2), so ordering by value puts None in the middle.
    /// </summary>
    public enum ActivationOrder
    {
        First,
        None,
        Last,
    }

    /// <summary>
    /// One-based: LocalJob is 1, MultiServerJob 2 and None 3; zero has no name.
    /// </summary>
    public enum CategoryType
    {
        LocalJob = 1,
        MultiServerJob,
        None
    }

    public enum AlertType
    {
        SqlServerEvent = 1,
        SqlServerPerformanceCondition,
        NonSqlServerEvent,
        WmiEvent,
    }
    public enum AuditDestinationType
    {
        File = 0x0,
        SecurityLog = 0x1,
        ApplicationLog = 0x2,
    }
    public enum AuditFileSizeUnit
    {
        Mb = 0x0,
        Gb = 0x1,
        Tb = 0x2,
    }
    /// <summary>
    /// All is the union of Success and Failure, value 3; None (0) is the empty set.
    /// </summary>
    [Flags()]
    public enum AuditLevel
    {
        None = 0x0,
        Success = 0x1,
        Failure = 0x2,
        All = (Success | Failure),
    }
    public enum AssemblySecurityLevel
    {
        Safe = 0x1,
        External = 0x2,
        Unrestricted = 0x3
    }
    public enum AsymmetricKeyEncryptionAlgorithm
    {
        /// <summary>
        /// The only negative value; the Rsa sizes run 0 to 4.
        /// </summary>
        CryptographicProviderDefined = -1,
        Rsa512 = 0x0,
        Rsa1024 = 0x1,
        Rsa2048 = 0x2,
        Rsa3072 = 0x3,
        Rsa4096 = 0x4
    }
    public enum AuthenticationType
    {
        None = 0x0,
        Instance = 0x1,
        Database = 0x2,
        Windows = 0x3,
        External = 0x4
    }
    /// <summary>
    /// Values have gaps (no 0, 1 or 8) and Unknown is 0x64, that is 100, so members cannot be
    /// treated as a dense range.
    /// </summary>
    public enum BackupDeviceType
    {
        Disk = 0x2,
        FloppyA = 0x3,
        FloppyB = 0x4,
        Tape = 0x5,
        Pipe = 0x6,
        CDRom = 0x7,
        Url = 0x9,
        Unknown = 0x64,
    }
    public enum AvailabilityGroupListenerIPState
    {
        Offline,
        Online,
        OnlinePending,
        Failure,
        Unknown,
    }
    public enum AvailabilityDatabaseSynchronizationState
    {
        NotSynchronizing,
        Synchronizing,
        Synchronized,
        Reverting,
        Initializing,
    }
    public enum AvailabilityReplicaAvailabilityMode
    {
        AsynchronousCommit,
        SynchronousCommit,
        Unknown,
    }
    public enum AvailabilityReplicaConnectionModeInPrimaryRole
    {
        /// <summary>
        /// Numbering starts at 2, giving AllowReadWriteConnections 3 and Unknown 4.
        /// </summary>
        AllowAllConnections = 2,
        AllowReadWriteConnections,
        Unknown,
    }
    public enum AvailabilityReplicaConnectionModeInSecondaryRole
    {
        AllowNoConnections,
        AllowReadIntentConnectionsOnly,
        AllowAllConnections,
        Unknown,
    }
    public enum AvailabilityReplicaConnectionState
    {
        Disconnected,
        Connected,
        Unknown
    }
    public enum AvailabilityReplicaFailoverMode
    {
        Automatic,
        Manual,
        Unknown,
    }
    public enum AvailabilityReplicaRollupRecoveryState
    {
        InProgress,
        Online,
        Unknown,
    }
    public enum AvailabilityReplicaOperationalState
    {
        PendingFailover,
        Pending,
        Online,
        Offline,
        Failed,
        FailedNoQuorum,
        Unknown,
    }
    public enum AvailabilityReplicaJoinState
    {
        NotJoined,
        JoinedStandaloneInstance,
        JoinedFailoverClusterInstance,
        /// <summary>
        /// Unknown is 99, not 3; the join states above it are 0 to 2.
        /// </summary>
        Unknown = 99,
    }
    public enum AvailabilityReplicaRole
    {
        Resolving,
        Primary,
        Secondary,
        Unknown,
    }
    public enum AvailabilityReplicaRollupSynchronizationState
    {
        NotSynchronizing,
        Synchronizing,
        Synchronized,
        Unknown,
    }
    public enum AvailabilityGroupFailureConditionLevel
    {
        /// <summary>
        /// One-based, so Unknown is 6 and no member is 0.
        /// </summary>
        OnServerDown = 1,
        OnServerUnresponsive,
        OnCriticalServerErrors,
        OnModerateServerErrors,
        OnAnyQualifiedFailureCondition,
        Unknown,
    }
    public enum AvailabilityGroupAutomatedBackupPreference
    {
        Primary,
        SecondaryOnly,
        Secondary,
        None,
        Unknown,
    }
    public enum AllObjects
    {
        Alert,
        AlertCategory,
        AlertSystem,
    }    
}
