/*
 * Declares two enums: the kinds of audit event, such as package, actor, trace file, configuration
 * and integrity check events, and the numbered categories that a trace event can belong to.
 */
using SelsaRen.Comply.Shared.Alerts.SystemStatus;
using SelsaRen.Comply.Shared.Versioning;
using SelsaRen.Comply.Shared.Communication;
using System.Collections.Generic;



namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// List of audit event types
    /// </summary>

    public enum AuditEventType
    {
        /// <summary>
        /// No member has an explicit value, so None is 0 and the default, and each later member
        /// takes its position; inserting a member shifts the value of every member after it.
        /// </summary>
        None,
        PackageCreated,
        PackageClosed,
        ActorStarted,
        ActorStopped,
        ActorHeartbeatSent,
        ActorHeartbeatReceived,
        ActorHeartbeatError,
        Error,
        Warning,
        TraceEvent,
        TraceFileCollectionStarted,
        TraceFileCollectionFinished,
        CreateEventError,
        PackageLoadingStarted,
        PackageLoadingSuccessful,
        PackageLoadingFinished,
        FileQuarantined,
        FileQuarantiningFailed,
        TraceFilePackingStarted,
        TraceFilePackingFinished,
        PackageTransferFailed,
        PackageTransferSuccess,
        ConnectingDistributedComplyFail,
        ConfigurationUpdatedSuccess,
        ConfigurationUpdatedFail,
        ConfigurationUpdatedByUserSuccess,
        ConfigurationUpdatedByUserFailure,
        IntegrityCheckStarted,
        IntegrityCheckFinished,
        IntegrityCheckCancel,
        DiskFillingActorsEnabled,
        DiskFillingActorsDisabled,
        Info,
        TraceMissing,
        UnableToConnectToInstance,
        UnableToCreateTrace,
        Information,
        LoadPackageFailed
    }

    /// <summary>
    /// The values are explicit and run from 1 to 21 with no gaps, so the default value 0 matches no
    /// category.
    /// </summary>
    public enum TraceEventCategoryId
    {
        Cursors = 1,
        Database = 2,
        ErrorsAndWarnings = 3,
        Locks = 4,
        Objects = 5,
        Performance = 6,
        Scans = 7,
        SecurityAudit = 8,
        Server = 9,
        Sessions = 10,
        StoredProcedures = 11,
        Transactions = 12,
        TSql = 13,
        UserConfigurable = 14,
        OleDb = 15,
        Broker = 16,
        FullText = 17,
        Deprecation = 18,
        ProgressReport = 19,
        Clr = 20,
        QueryNotifications = 21
    }


}
