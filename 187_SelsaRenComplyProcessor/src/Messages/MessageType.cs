namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message Type
    /// </summary>
    internal enum MessageType
    {
        /// <summary>
        /// StartActor
        /// </summary>
        StartActor = 0, 

        /// <summary>
        /// ActorHeartbeat
        /// </summary>
        ActorHeartbeat, 

        /// <summary>
        /// StopActor
        /// </summary>
        StopActor, 

        /// <summary>
        /// ManagedActorStopped
        /// </summary>
        ManagedActorStopped, 

        /// <summary>
        /// Exception
        /// </summary>
        Exception,

        /// <summary>
        /// Reply
        /// </summary>
        Reply,

        /// <summary>
        /// Configuration update
        /// </summary>
        UpdateConfiguration,

        /// <summary>
        /// Configuration changed
        /// </summary>
        ConfigurationChanged, 

        /// <summary>
        /// UpdateStatistics
        /// </summary>
        UpdateStatistics,

        /// <summary>
        /// CollectFinishedTraceFiles
        /// </summary>
        CollectFinishedTraceFiles,

        /// <summary>
        /// CollectTraceFile
        /// </summary>
        CollectTraceFile,

        /// <summary>
        /// CheckTraceStatus
        /// </summary>
        CheckTraceStatus,

        /// <summary>
        /// Error
        /// </summary>
        Error, 

        /// <summary>
        /// CollectPackagesForLoading
        /// </summary>
        CollectPackagesForLoading,

        /// <summary>
        /// LoadPackageIntoCrd
        /// </summary>
        LoadPackageIntoCrd,

        /// <summary>
        /// RenewPackage
        /// </summary>
        RenewPackage,

        /// <summary>
        /// UpdateConfigurationToDistributedComplyInstances
        /// </summary>
        UpdateConfigurationToDistributedComplyInstances,

        /// <summary>
        /// FinishedCollectionForComply
        /// </summary>
        FinishedCollectionForComply,

        /// <summary>
        /// Message to be processed from another thread
        /// </summary>
        ExternalMessageProcess,

        /// <summary>
        /// Direct message to be dispatched to targeted actor
        /// </summary>
        Dispatch,

        /// <summary>
        /// Direct message to be broadcasted to targeted actor
        /// </summary>
        Broadcast,

        /// <summary>
        /// Shutdown actor message
        /// </summary>
        Shutdown, 

        /// <summary>
        /// PackTraceFileData
        /// </summary>
        PackTraceFileData,

        /// <summary>
        /// Request configuration
        /// </summary>
        RequestConfiguration,

        /// <summary>
        /// Tracing message
        /// </summary>
        StartStopTracing,

        /// <summary>
        /// Check activation status
        /// </summary>
        CheckActivationStatus,

        /// <summary>
        /// Archiving message
        /// </summary>
        StartStopArchiving,

        /// <summary>
        /// Send alert reports to central
        /// </summary>
        SendAlertReports,

        /// <summary>
        /// Incoming alert reports from distributed instance
        /// </summary>
        IncomingAlertReports,
        
        /// <summary>
        /// Tampering with system/process/service/crd/smo or COMPLy Audit events stopped
        /// </summary>
        TamperingDetected,

        /// <summary>
        /// Send mail
        /// </summary>
        SendMail,

        /// <summary>
        /// Send aggregate email
        /// </summary>
        SendAggregateEmail,

        /// <summary>
        /// Send individual email
        /// </summary>
        SendIndividualEmail,

        /// <summary>
        /// Reads settings from persist file
        /// </summary>
        ReadSettings,

        /// <summary>
        /// Change SMTP server
        /// </summary>
        ChangeSmtpServer,

        /// <summary>
        /// Change system settings
        /// </summary>
        ChangeSystemSettings,

        /// <summary>
        /// Update alerts on this instance
        /// </summary>
        UpdateAlertsOnThisInstance,

        /// <summary>
        /// Insert alert reports to CRD settings
        /// </summary>
        InsertAlertReportsIntoCrd,

        /// <summary>
        /// Get CRD db size
        /// </summary>
        CrdSizeCheck,

        /// <summary>
        /// Get CRD db size reply
        /// </summary>
        CrdSizeReply,

        /// <summary>
        /// Send messages to mail aggregator
        /// </summary>
        EnqueueMailReportsMessage,

        /// <summary>
        /// Send logs to central COMPLy instance.
        /// </summary>
        SendLogsToCentral,

        /// <summary>
        /// Notify central COMPLy instance to start collecting logs from distributed COMPLy instance.
        /// </summary>
        LogsInitiateCollecting,

        /// <summary>
        /// Notify distributed COMPLy instance that logs has arrived. 
        /// </summary>
        LogsArrived,

        /// <summary>
        /// Checks system alert list to update alerts.
        /// </summary>
        CheckSystemAlerts,

        /// <summary>
        /// Checks local database size on Distributed instance and inserts alert if database file is full.
        /// </summary>
        CheckDataAlerts,

        /// <summary>
        ///  Message which enables or disables actors which depends on secondary disk.
        /// </summary>
        EnableDisableDiskFillingActors,

        /// <summary>
        /// Send alert message to central COMPLy instance.
        /// </summary>
        SendMessageToCentral,

        /// <summary>
        /// Indicates that new SendMessageToCentral can be created.
        /// </summary>
        ProcessSendMessageToCentral,

        /// <summary>
        /// Message which notifies actor manager actor to check package inconsistencies on file system.
        /// </summary>
        CheckPackagesOnFs,

        /// <summary>
        /// RenewTrace
        /// </summary>
        RenewTrace
    }
}
