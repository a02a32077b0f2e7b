using System.ComponentModel;

namespace SelsaRen.Audit.Shared.Event
{
    /// <summary>
    /// Audit event type
    /// </summary>
    public enum AuditEventType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Package created
        /// </summary>
        [Description("Package created")]
        PackageCreated = 1,
        /// <summary>
        /// Package closed
        /// </summary>
        [Description("Package closed")]
        PackageClosed = 2,
        /// <summary>
        /// Actor started
        /// </summary>
        [Description("Actor started")]
        ActorStarted = 3,
        /// <summary>
        /// Actor stopped
        /// </summary>
        [Description("Actor stopped")]
        ActorStopped = 4,
        /// <summary>
        /// Actor heartbeat sent
        /// </summary>
        [Description("Actor heartbeat sent")]
        ActorHeartbeatSent = 5,
        /// <summary>
        /// Actor heartbeat received
        /// </summary>
        [Description("Actor heartbeat received")]
        ActorHeartbeatReceived = 6,
        /// <summary>
        /// Actor heartbeat error
        /// </summary>
        [Description("Actor heartbeat error")]
        ActorHeartbeatError = 7,
        /// <summary>
        /// Error
        /// </summary>
        [Description("Error")]
        Error = 8,
        /// <summary>
        /// Warning
        /// </summary>
        [Description("Warning")]
        Warning = 9,
        /// <summary>
        /// Trace event
        /// </summary>
        [Description("Trace event")]
        TraceEvent = 10,
        /// <summary>
        /// Trace file collection started
        /// </summary>
        [Description("Trace file collection started")]
        TraceFileCollectionStarted = 11,
        /// <summary>
        /// Trace file collection finished
        /// </summary>
        [Description("Trace file collection finished")]
        TraceFileCollectionFinished = 12,
        /// <summary>
        /// Createvent error
        /// </summary>
        [Description("Create event error")]
        CreateEventError = 13,
        /// <summary>
        /// Package loading started
        /// </summary>
        [Description("Package loading started")]
        PackageLoadingStarted = 14,
        /// <summary>
        /// Package loading successful
        /// </summary>
        [Description("Package loading successful")]
        PackageLoadingSuccessful = 15,
        /// <summary>
        /// Package loading finished
        /// </summary>
        [Description("Package loading finished")]
        PackageLoadingFinished = 16,
        /// <summary>
        /// File quarantined
        /// </summary>
        [Description("File quarantined")]
        FileQuarantined = 17,
        /// <summary>
        /// File quarantining failed
        /// </summary>
        [Description("File quarantining failed")]
        FileQuarantiningFailed = 18,
        /// <summary>
        /// Trace file packing started
        /// </summary>
        [Description("Trace file packing started")]
        TraceFilePackingStarted = 19,
        /// <summary>
        /// Trace file packing finished
        /// </summary>
        [Description("Trace file packing finished")]
        TraceFilePackingFinished = 20,
        /// <summary>
        /// Package transfer failed
        /// </summary>
        [Description("Package transfer failed")]
        PackageTransferFailed = 21,
        /// <summary>
        /// Package transfer success
        /// </summary>
        [Description("Package transfer success")]
        PackageTransferSuccess = 22,
        /// <summary>
        /// Connecting audited instance failed
        /// </summary>
        [Description("Connecting audited instance failed")]
        ConnectingDistributedComplyFail = 23,
        /// <summary>
        /// Configuration updated
        /// </summary>
        [Description("Configuration updated successfully")]
        ConfigurationUpdatedSuccess = 24,
        /// <summary>
        /// Configuration update failed
        /// </summary>
        [Description("Configuration update failed")]
        ConfigurationUpdatedFail = 25,
        /// <summary>
        /// User config update
        /// </summary>
        [Description("Configuration successfully updated by user")]
        ConfigurationUpdatedByUserSuccess = 26,
        /// <summary>
        /// User update config
        /// </summary>
        [Description("Configuration failed to be updated by user")]
        ConfigurationUpdatedByUserFailure = 27,
        /// <summary>
        /// Integrity check started
        /// </summary>
        [Description("Integrity check started")]
        IntegrityCheckStarted = 28,
        /// <summary>
        /// Integrity check finished
        /// </summary>
        [Description("Integrity check finished")]
        IntegrityCheckFinished = 29,
        /// <summary>
        /// Integrity check canceled
        /// </summary>
        [Description("Integrity check canceled")]
        IntegrityCheckCancel = 30,
        /// <summary>
        /// Disk filling actors enabled
        /// </summary>
        [Description("Disk filling actors enabled")]
        DiskFillingActorsEnabled = 31,
        /// <summary>
        /// Disk filling actors disabled
        /// </summary>
        [Description("Disk filling actors disabled")]
        DiskFillingActorsDisabled = 32,
        /// <summary>
        /// Info
        /// </summary>
        [Description("Info")]
        Info = 33,
        /// <summary>
        /// Trace file is missing
        /// </summary>
        [Description("Trace missing")]
        TraceMissing = 34,
        /// <summary>
        /// Unable to connect
        /// </summary>
        [Description("Unable to connect to instance")]
        UnableToConnectToInstance = 35,
        /// <summary>
        /// Unable to start trace
        /// </summary>
        [Description("Unable to create trace")]
        UnableToCreateTrace = 36,
        /// <summary>
        /// Before after event
        /// </summary>
        [Description("Before after event")]
        BeforeAfterEvent = 37,
        /// <summary>
        /// Before after configuration update
        /// </summary>
        [Description("Before after configuration update")]
        BeforeAfterConfigurationUpdate = 38
    }
}
