/*
 * Classifies internal audit events, such as package and actor lifecycle, heartbeats, trace file
 * collection and packing, configuration updates, integrity checks and errors. Unlike the alert
 * enums it has no DataContract or EnumMember attributes. None is 0, so a default-initialized value
 * reads as no type. Values are implicit by position and run up to 38.
 */
using System;

namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// Type of Event
    /// </summary>
    public enum AuditEventType
    {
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
        /// <summary>
        /// BeforeAfterEvent and BeforeAfterConfigurationUpdate come last and take 37 and 38. The
        /// trailing comma after the final member is allowed.
        /// </summary>
        BeforeAfterEvent,
        BeforeAfterConfigurationUpdate,
    }
}
