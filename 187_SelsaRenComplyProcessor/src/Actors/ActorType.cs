namespace SelsaRen.Comply.Processor.Actors
{
    /// <summary>
    /// Current actor type
    /// </summary>
    internal enum ActorType
    {
        /// <summary>
        /// Indicates that the instance of Actor class represents an external actor (actor running on another thread).
        /// </summary>
        ExternalActor,

        /// <summary>
        /// Indicates that current actor is main actor which is responsible for managing other actors.
        /// </summary>
        ManagerActor,

        /// <summary>
        /// Indicates that current actor is TraceFile auditing actor.
        /// </summary>
        TraceFileAuditingActor,

        /// <summary>
        /// Indicates that current actor is TraceFile collecting actor.
        /// </summary>
        TraceFileCollectingActor,

        /// <summary>
        /// Indicates that current actor is PackageLoad actor.
        /// </summary>
        PackageLoadingActor,

        /// <summary>
        /// Indicates that current actor is SelfIntegrityActor.
        /// </summary>
        SelfIntegrityActor,

        /// <summary>
        /// Indicates that current actor is Statistics.
        /// </summary>
        StatisticsActor,

        /// <summary>
        /// Indicates that the instance of Actor class represents a COMPLy data (CRD) integrity actor.
        /// </summary>
        CrdIntegrityActor,

        /// <summary>
        /// Indicates that the instance of Actor class represents an external actor proxy actor on actor manager thread.
        /// </summary>
        ExternalActorProxyActor,

        /// <summary>
        /// Indicates that the instance of Actor class is responsible for packing trace file data into proper format.
        /// </summary>
        TraceFilePackingActor,

        /// <summary>
        /// Indicates that the instance of Actor class is responsible for distributing alerts on distributed instances, 
        /// such as adding alert on alert queue.
        /// </summary>
        AlertsDistributedActor,

        /// <summary>
        /// Indicates that the instance of Actor class is responsible for distributing alerts on central instance, 
        /// such as processing received alerts.
        /// </summary>
        AlertsCentralActor,
        
        /// <summary>
        /// Indicates that the instance of Actor class is responsible for inserting alerts into CRD.
        /// </summary>
        AlertsCrdActor,

        /// <summary>
        /// Indicates that the instance of Actor class is responsible for sending alert reports via mail.
        /// </summary>
        AlertsMailActor,

        /// <summary>
        /// Indicates that the instance of Actor class is responsible for file system alerts updating.
        /// </summary>
        AlertsCentralFileSystemActor,

        /// <summary>
        /// Indicates that the instance of Actor class is responsible for file system alerts on distributed instances.
        /// </summary>
        AlertsDistributedFileSystemActor,

        /// <summary>
        /// Indicates that current actor is PackageSendingActor.
        /// </summary>
        PackageSendingActor,

        None
    }
}
