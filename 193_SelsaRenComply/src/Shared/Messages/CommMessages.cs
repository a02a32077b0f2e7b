/*
 * Defines the message types exchanged over the communication channel, all deriving from
 * CommMessageBase. The base class carries what every message shares: a message id that is
 * serialized with it, a wait handle and a reply slot that stay local to the process, and the
 * sender's product version stamped at construction. Most subclasses are plain property bags that
 * pair identifying fields, such as an instance id, with result fields, such as name lists. The
 * KnownType list on the base lets a serializer recognise each subclass when it is sent as a
 * CommMessageBase.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Status;
using SelsaRen.Comply.Shared.Types.Entities;


namespace SelsaRen.Comply.Shared.Messages
{
    // DataContractSerializer resolves a derived type that arrives where CommMessageBase is
    // declared only if the type appears in this list, so a new message class sent that way must be
    // added here. Non-message types such as SqlObjectName, List<SqlObjectName> and OperationType
    // are listed as well, since they appear as member values of messages.
    [Serializable]
    [ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
    [KnownType(typeof (CommEchoMessage))]
    [KnownType(typeof (CommLogsAuditingResponse))]
    [KnownType(typeof (CommRequestSqlServerInstaces))]
    [KnownType(typeof (CommGetListOfInstanceManagers))]
    [KnownType(typeof (CommAddServerMessage))]
    [KnownType(typeof (CommUpdateConfigurationMessage))]
    [KnownType(typeof (CommGetTablesAndColumnsMessage))]
    [KnownType(typeof (CommBeforeAfterSendConfiguration))]
    [KnownType(typeof (CommAreThereLegacyBeforeAfterDatabases))]
    [KnownType(typeof (CommUpgradeBeforeAfter))]
    [KnownType(typeof (CommCheckActivation))]
    [KnownType(typeof (Status.SystemStatus))]
    [KnownType(typeof (CommInstanceConfigurationRequest))]
    [KnownType(typeof (CommStartIntegrityCheckMessage))]
    [KnownType(typeof (CommStartArchiving))]
    [KnownType(typeof (CommInstanceStartStopMessage))]
    [KnownType(typeof (CommStopIntegrityCheckMessage))]
    [KnownType(typeof (CommSystemSettingsChangedMessage))]
    [KnownType(typeof (CommComplyAddMessage))]
    [KnownType(typeof (CommIntegrityProgressMessage))]
    [KnownType(typeof (CommRequestConfigurationMessage))]
    [KnownType(typeof (CommFilePieceRequestMessage))]
    [KnownType(typeof (CommAlertsSendTriggeredToCentral))]
    [KnownType(typeof (CommAlertsGetInstanceStatus))]
    [KnownType(typeof (CommLogsInitiateCollecting))]
    [KnownType(typeof (CommLogsCollectingProgress))]
    [KnownType(typeof (CommLogsCollectFromAuditing))]
    [KnownType(typeof (CommComplyIdMessage))]
    [KnownType(typeof (CommPackageAvailableMessage))]
    [KnownType(typeof (CommStartStopComply))]
    [KnownType(typeof (CommComplyRemoveMessage))]
    [KnownType(typeof (CommRequestDatabaseList))]
    [KnownType(typeof (List<SqlObjectName>))]
    [KnownType(typeof (CommUpdateApplication))]
    [KnownType (typeof (CommGetStatusDataMessage))]
    [KnownType (typeof (CommGetObjectsMessage))]
    [KnownType (typeof (CommRequestListOfLiveInstances))]
    [KnownType (typeof (CommAlertsReceived))]
    [KnownType (typeof (CommRequestAlertReports))]
    [KnownType (typeof (CommRemoveAlertActivity))]
    [KnownType (typeof (CommCanSendPackageMessagecs))]
    [KnownType (typeof (CommInstanceConfigurationPush))]
    [KnownType (typeof (CommUpgradeRequest))]
    [KnownType (typeof (IdMessage))]
    [KnownType (typeof (CommGetLoginNamesMessage))]
	[KnownType (typeof (CommGetApplicationNamesMessage))]
    [KnownType (typeof (CommExportReportMessage))]
    [KnownType (typeof(AuditEventMonitor))]
    [KnownType (typeof (OperationType))]
    [KnownType (typeof (ObjectFilter))]
    [KnownType (typeof (SqlObjectName))]
    [KnownType (typeof (CommReportExportStartMessage))]
    [KnownType (typeof (CommReportExportRemoveMessage))]
    [KnownType (typeof (CommGetDataSources))]
    [KnownType (typeof (CommReportEventsListMessage))]
    [KnownType (typeof (CommReportUserOptionsGetMessage))]
    [KnownType (typeof (CommReportUserOptionsSaveMessage))]
    [KnownType (typeof (CommReportDataSourceGetMessage))]
    [KnownType (typeof (CommReportDataSourceSaveMessage))]
    [KnownType (typeof (CommReportDataSourceDeleteMessage))]
    [KnownType (typeof (CommReportCustomDefinitionsListMessage))]
    [KnownType (typeof (CommReportCustomDefinitionSaveMessage))]
    [KnownType (typeof (CommReportCustomDefinitionDeleteMessage))]
    [KnownType (typeof (CommReportLookupsGetMessage))]
    [KnownType (typeof (CommGetLinkedServerStatus))]
    public abstract class CommMessageBase
    {
        // It is not marked NonSerialized, so its backing field is serialized with the message and
        // the id survives the trip, unlike the two fields below.
        internal Guid MessageId { get; set; }

        // A wait handle only means something in the process that created it. Excluding it from
        // serialization leaves this field null on any deserialized copy, so only the creating side
        // can wait on it.
        [NonSerialized]
        internal ManualResetEvent Event;

        // It is also excluded from serialization and is therefore null on a received copy. Being
        // internal, it can be read or set only from this assembly.
        [NonSerialized]
        internal ReplyMessage<CommMessageBase> ReplyMessage;

        public CommMessageBase()
        {
            // BinaryFormatter and DataContractSerializer do not run this constructor when they
            // rebuild an object. A received message therefore keeps the sender's version rather
            // than taking the receiver's Constants.Version.
            CurrentVersion = Constants.Version;
        }

        /// <summary>
        /// Current version of the product of communication object origin
        /// </summary>
        public Version CurrentVersion { get; set; }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommAlertsGetInstanceStatus : CommMessageBase
    {
        /// <summary>
        /// Leaves InstanceStatus null; the other constructor fills it in one step.
        /// </summary>
        public CommAlertsGetInstanceStatus()
        {
        }

        public CommAlertsGetInstanceStatus (Alerts.SystemStatus.AlertsSystemStatus instanceStatus)
        {
            InstanceStatus = instanceStatus;
        }

        public Alerts.SystemStatus.AlertsSystemStatus InstanceStatus { get; set; }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommAlertsReceived : CommMessageBase
    {
        public CommAlertsReceived()
        {
            // New messages start out marked as partial, so a sender that delivers the complete set
            // of alerts must set PartialList to false itself.
            PartialList = true;
        }

        /// <summary>
        /// True if this message contains only part of the alerts (the ones deemed new), otherwise false
        /// </summary>
        public bool PartialList { get; set; }

        /// <summary>
        /// List of alerts sent by the Comply server
        /// </summary>
        public IEnumerable<AlertReportEntity> Alerts { get; set; }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommCanSendPackageMessagecs : CommMessageBase
    {
        /// <summary>
        /// True if the information (log) package can be sent to the central SQLComply. Otherwise false.
        /// </summary>
        public bool CanSend { get; set; }

        /// <summary>
        /// Leaves CanSend at false, so a message that is built here and never updated reports that
        /// the package cannot be sent.
        /// </summary>
        public CommCanSendPackageMessagecs()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommGetApplicationNamesMessage : CommMessageBase
    {
        /// <summary>
        /// Instance Id for which applications names are requested
        /// </summary>
        public InstanceId Id { get; set; }

		/// <summary>
		/// List of applications' names
		/// </summary>
		/// <remarks>Plain text strings</remarks>
		public List<string> ApplicationNames { get; set;}

        public CommGetApplicationNamesMessage ()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommGetLoginNamesMessage : CommMessageBase
    {
        /// <summary>
        /// Instance Id for which login names are requested
        /// </summary>
        public InstanceId Id { get; set; }
        /// <summary>
        /// List of logins
        /// </summary>
        /// <remarks>Plain text strings</remarks>
		public List<string> LoginNames { get; set;}

        public CommGetLoginNamesMessage ()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommExportReportMessage : CommMessageBase
    {

        /// <summary>
        /// Report name
        /// </summary>
        public string ReportName { get; set; }


        /// <summary>
        /// Sets only ReportName; the parameterless constructor below leaves it null.
        /// </summary>
        public CommExportReportMessage (string reportName)
        {
            ReportName = reportName;
        }

        public CommExportReportMessage ()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommGetObjectsMessage : CommMessageBase
    {
        /// <summary>
        /// InstanceId of the instance for which object names are requested
        /// </summary>
        public InstanceId Id { get; set; }

        /// <summary>
        /// Optional database name of the database for which the objects names are requested
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Returned object names
        /// </summary>
        public List<SqlObjectName> Objects { get; set; }

        public CommGetObjectsMessage()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommGetStatusDataMessage : CommMessageBase
    {
        /// <summary>
        /// Total number of events captured since last restart.
        /// </summary>
        public long NumberOfEvents { get; set; }

        /// <summary>
        /// Most recent changes
        /// </summary>
        public DateTimeOffset? LastEventRecieved { get; set; }

        /// <summary>
        /// Information object changed
        /// </summary>
        public string LastEventTextData { get; set; }

        /// <summary>
        /// Operation most recently applied to an object
        /// </summary>
        public OperationType LastEventOperationType { get; set; }

        /// <summary>
        /// SQLComply service status
        /// </summary>
        public Status.SystemStatus SystemStatus { get; set; }

        /// <summary>
        /// The Statuses initializer runs as part of this constructor, so a newly built message
        /// holds an empty list rather than null. A deserialized message holds whatever the sender
        /// sent, because the initializer is skipped along with the constructor.
        /// </summary>
        public CommGetStatusDataMessage()
        {
        }

        /// <summary>
        /// Status of each instance (none when the central gives none)
        /// </summary>
        public IEnumerable<Comply.Shared.SystemStatus.InstanceStatus> Statuses { get; set; } = new List<Comply.Shared.SystemStatus.InstanceStatus>();
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommLogsAuditingResponse : CommMessageBase
    {
        /// <summary>
        /// Instance Id to collect logs from
        /// </summary>
        public InstanceId InstanceId { get; set; }

        /// <summary>
        /// The bytes are carried as they are; this class neither compresses nor checks them, and a
        /// null array is accepted.
        /// </summary>
        public byte[] ZippedLogs { get; set; }

        public CommLogsAuditingResponse()
        {
        }

        public CommLogsAuditingResponse (InstanceId instanceId, byte[] zippedLogs)
        {
            InstanceId = instanceId;
            ZippedLogs = zippedLogs;
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommLogsCollectFromAuditing : CommMessageBase
    {
        public CommLogsCollectFromAuditing()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommLogsCollectingProgress : CommMessageBase
    {
        public bool IsFinished { get; set; }

        /// <summary>
        /// Remains empty if IsFinished is true
        /// </summary>
        public IEnumerable<InstanceId> RemainingServers { get; set; }

        /// <summary>
        /// Chains to the two-argument constructor with (true, null). A default instance therefore
        /// reports that collecting is finished, and RemainingServers is null rather than an empty
        /// sequence.
        /// </summary>
        public CommLogsCollectingProgress() : this (true, null)
        {
        }

        public CommLogsCollectingProgress (bool isFinished, IEnumerable<InstanceId> remainingServers)
        {
            IsFinished = isFinished;
            RemainingServers = remainingServers;
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommLogsInitiateCollecting : CommMessageBase
    {
        public CommLogsInitiateCollecting()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommRemoveAlertActivity : CommMessageBase
    {
        public CommRemoveAlertActivity()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommRequestAlertReports : CommMessageBase
    {
        /// <summary>
        /// Page number and page size live only in these private readonly fields. As fields of a
        /// [Serializable] type they are serialized, while FirstRow and LastRow have no storage and
        /// are recomputed from them on whichever side reads them.
        /// </summary>
        private readonly int m_pageIndex;
        private readonly int m_pageSize;

        /// <summary>
        /// Leaves both fields at zero, which makes FirstRow and LastRow both 0.
        /// </summary>
        public CommRequestAlertReports()
        {
        }

        public CommRequestAlertReports(int pageIndex, int pageSize, IEnumerable<InstanceId> selectedServerIds)
        {
            m_pageIndex = pageIndex;
            m_pageSize = pageSize;
            SelectedServerIds = selectedServerIds;
        }

        /// <summary>
        /// AlertReports and TotalRows are set by neither constructor, so they start as null and 0
        /// until filled in.
        /// </summary>
        public IEnumerable<AlertReportEntity> AlertReports { get; set; }

        public int FirstRow
        {
            // pageIndex counts from 1: pageIndex 3 with pageSize 20 gives (3 - 1) * 20 = 40, and
            // pageIndex 0 with the same size gives -20.
            get { return (m_pageIndex - 1) * m_pageSize; }
        }

        public int LastRow
        {
            // Adds one page to FirstRow, so the example above gives LastRow 60.
            get { return FirstRow + m_pageSize; }
        }

        public IEnumerable<InstanceId> SelectedServerIds { get; set; }

        public int TotalRows { get; set; }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommAlertsSendTriggeredToCentral : CommMessageBase
    {
        public CommAlertsSendTriggeredToCentral()
        {
        }

        public CommAlertsSendTriggeredToCentral (string serializedTriggeredAlerts)
        {
            // The alerts travel as one pre-serialized string, and this message neither parses nor
            // validates it.
            SerializedTriggeredAlerts = serializedTriggeredAlerts;
        }

        public string SerializedTriggeredAlerts { get; set; }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommRequestDatabaseList : CommMessageBase
    {
        /// <summary>
        /// Instance Id for whom database list is requested
        /// </summary>
        public InstanceId Id { get; set; }

        /// <summary>
        /// List of database names
        /// </summary>
        public List<string> DatabaseNames { get; set; }

        public CommRequestDatabaseList()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommUpdateApplication : CommMessageBase
    {
        public CommUpdateApplication()
        {
        }

        public byte[] ApplicationFiles {get; set;}
    }


    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommGetListOfInstanceManagers : CommMessageBase
    {
        /// <summary>
        /// List of instances for which to get the names of the hosting machines
        /// </summary>
        public List<InstanceName> AuditingInstances { get; set; }

        /// <summary>
        /// The machines that host an instance manager
        /// </summary>
        public List<string> Servers { get; set; }

        public CommGetListOfInstanceManagers()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommInstanceConfigurationRequest : CommMessageBase
    {
        /// <summary>
        /// Client asks for this instance's configuration.
        /// This is received by the secondary server.
        /// </summary>
        public ConfigurationInfo ConfigInfo { get; private set; }

        /// <summary>
        /// The only constructor requires the configuration, and ConfigInfo has a private setter, so
        /// the value is fixed once the message is built. Serializers restore its backing field
        /// directly, so deserialization needs neither a parameterless constructor nor a public
        /// setter.
        /// </summary>
        public CommInstanceConfigurationRequest(ConfigurationInfo configInfo)
        {
            ConfigInfo = configInfo;
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommRequestSqlServerInstaces : CommMessageBase
    {
        /// <summary>
        /// Server name for which names of instances are required
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// List of instance names that are allowed to be added; Value is true if running
        /// </summary>
        public Dictionary<InstanceName, bool> SqlServerInstances { get; set; }

		/// <summary>
		/// List of all the cluster nodes
		/// </summary>
	    public List<string> NodeNames { get; set; }

        public CommRequestSqlServerInstaces()
        {
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommInstanceConfigurationPush : CommMessageBase
    {
        /// <summary>
        /// Client informs central that a new version of server configuration is available.
        /// </summary>
        public ConfigurationInfo ConfigInfo { get; private set; }

        /// <summary>
        /// This is built the same way as CommInstanceConfigurationRequest: ConfigInfo is given once
        /// here and cannot be reassigned from outside the class.
        /// </summary>
        public CommInstanceConfigurationPush(ConfigurationInfo configInfo)
        {
            ConfigInfo = configInfo;
        }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommRequestListOfLiveInstances : CommMessageBase
    {
        public CommRequestListOfLiveInstances()
        {
        }

        /// <summary>
        /// Sets only Id; Instances stays null until it is filled in.
        /// </summary>
        public CommRequestListOfLiveInstances (CommunicationId id)
        {
            Id = id;
        }

        public CommunicationId Id { get; set; }

        /// <summary>
        /// List of informations about some currently live instances
        /// </summary>
        public List<InstanceId> Instances { get; set; }
    }

    [Serializable]
    [ObfuscationAttribute (Exclude = true,ApplyToMembers = true)]
    public class CommUpgradeRequest : CommMessageBase
    {
        public CommUpgradeRequest()
        {
        }
    }

    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommAreThereLegacyBeforeAfterDatabases : CommMessageBase
    {
        public CommAreThereLegacyBeforeAfterDatabases()
        {
        }

        public bool AreThereLegacyDatabases { get; set; }
        
        public InstanceId Id { get; set; }
    }

    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommBeforeAfterSendConfiguration : CommMessageBase
    {
        public CommBeforeAfterSendConfiguration()
        { }

        /// <summary>
        /// Fills the configuration and the instance it belongs to; WarningMessage is left null.
        /// </summary>
        public CommBeforeAfterSendConfiguration(BeforeAfterConfiguration configuration, InstanceId instanceId)
        {
            Configuration = configuration;
            InstanceId = instanceId;
        }

        public BeforeAfterConfiguration Configuration { get; set; }
        public InstanceId InstanceId { get; set; }
        public string WarningMessage { get; set; }
    }

    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommGetTablesAndColumnsMessage : CommMessageBase
    {
        public CommGetTablesAndColumnsMessage()
        { }

        public InstanceId Id { get; set; }

        public string DatabaseName { get; set; }

        public List<ColumnName> Columns { get; set; }
        
        public List<SqlObjectName> TablesWithFirstTrigger { get; set; }
    }

    /// <summary>
    /// Unlike the message classes, this type has no [Serializable] attribute.
    /// DataContractSerializer handles such a plain type through its public parameterless
    /// constructor and its public read-write properties, and here the three strings name a column
    /// by schema, table and column.
    /// </summary>
    public class ColumnName
    {
        public ColumnName()
        { }

        public string TableSchema { get; set; }
        public string TableName { get; set; }
        public string Name { get; set; }
    }

    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommUpgradeBeforeAfter : CommMessageBase
    {
        public CommUpgradeBeforeAfter()
        {
        }

        public InstanceId Id { get; set; }
    }

    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommGetLinkedServerStatus : CommMessageBase
    {
        public InstanceName InstanceName { get; set; }

        public bool LinkedServerExists { get; set; }

        public CommGetLinkedServerStatus() { }

        /// <summary>
        /// Sets only InstanceName; LinkedServerExists stays false until it is set.
        /// </summary>
        public CommGetLinkedServerStatus(InstanceName instanceName)
        {
            InstanceName = instanceName;
        }
    }
}
