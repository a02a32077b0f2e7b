/*
 * Abstract base of the communication messages. The KnownType attributes name the subclasses and
 * payload types that a DataContractSerializer accepts when a value is declared as CommMessageBase,
 * so a new type sent under that declaration has to be made known, for example by adding an
 * attribute here. The constructor stamps the running version on every instance, MessageId is left
 * for the sender to assign, and MessageShortInfo turns type and id into a string for logs. The
 * Event and ReplyMessage fields are internal and marked NonSerialized, so they exist only inside
 * the local process. A ManualResetEvent lets a thread block until it is signalled, and the reply
 * object sits beside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.E_mail;
using SelsaRen.Audit.Shared.Reports;
using SelsaRen.Audit.Shared.Status;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Base message class for data communication
    /// </summary>
    [Serializable]
    [KnownType(typeof(CommStartIntegrityCheckMessage))]
	[KnownType(typeof(CommStartArchiving))]
	[KnownType(typeof(CommStopIntegrityCheckMessage))]
	[KnownType(typeof(CommEchoMessage))]
    [KnownType(typeof(CommSystemSettingsChangedMessage))]
	[KnownType(typeof(CommInstanceAddMessage))]
	[KnownType(typeof(CommIntegrityProgressMessage))]
	[KnownType(typeof(CommRequestConfigurationMessage))]
	[KnownType(typeof(CommAlertsSendTriggeredToCentral))]
	[KnownType(typeof(CommAlertsGetInstanceStatus))]
	[KnownType(typeof(CommLogsInitiateCollecting))]
	[KnownType(typeof(CommLogsCollectingProgress))]
	[KnownType(typeof(CommLogsCollectFromAuditing))]
	[KnownType(typeof(CommLogsAuditingResponse))]
	[KnownType(typeof(CommPackageAvailableMessage))]
	[KnownType(typeof(CommInstanceStartStopMessage))]
	[KnownType(typeof(CommInstanceRemoveMessage))]
	[KnownType(typeof(CommUpdateConfigurationMessage))]
    [KnownType(typeof(CommCheckActivation))]
    [KnownType(typeof(CommInstanceConfigurationRequest))]
    [KnownType(typeof(CommInstanceConfigurationPush))]
	[KnownType(typeof(CommGetStatusDataMessage))]
    [KnownType(typeof(CommGetObjectsMessage))]
    [KnownType(typeof(CommAlertsReceived))]
    [KnownType(typeof(CommRequestAlertReports))]
    [KnownType(typeof(CommRemoveAlertActivity))]
    [KnownType(typeof(CommCanSendPackageMessagecs))]
    [KnownType(typeof(IdMessage))]
    [KnownType(typeof(CommUpdateAuditingConfigurationMessage))]
    [KnownType(typeof(CommGetDataSources))]
    [KnownType(typeof(CommUpdateAuditingConfigurationMessage))]
    [KnownType(typeof(CommReportExportStartMessage))]
    [KnownType(typeof(CommReportExportRemoveMessage))]
    [KnownType(typeof(CommReportEventsListMessage))]
    [KnownType(typeof(CommReportUserOptionsGetMessage))]
    [KnownType(typeof(CommReportUserOptionsSaveMessage))]
    [KnownType(typeof(CommReportDataSourceSaveMessage))]
    [KnownType(typeof(CommReportDataSourceDeleteMessage))]
    [KnownType(typeof(CommReportCustomDefinitionsListMessage))]
    [KnownType(typeof(CommReportCustomDefinitionSaveMessage))]
    [KnownType(typeof(CommReportCustomDefinitionDeleteMessage))]
    [KnownType(typeof(CommReportLookupsGetMessage))]
    [KnownType(typeof(CommGetSchemaNamesMessage))]
    [KnownType(typeof(CommGetTablesAndColumnsMessage))]
    [KnownType(typeof(CommBeforeAfterSendConfiguration))]
    [KnownType(typeof(CommRemoveSelectedAlertActivity))]
    [KnownType(typeof(SqlObjectType))]
    [KnownType(typeof(AuditEventMonitor))]
    [KnownType(typeof(BeforeAfterAuditEventMonitor))]
    [KnownType(typeof(OperationType))]
    [KnownType(typeof(ObjectFilter))]
    [KnownType(typeof(SqlObjectName))]
    [KnownType(typeof(List<SqlObjectName>))]
    [KnownType(typeof(Status.SystemStatus))]
    [KnownType(typeof(RootInstanceId))]
    [KnownType(typeof(DataSource))]
    [KnownType(typeof(StartExportReportRequest))]
    [KnownType(typeof(PagedReportDataRequest))]
    [KnownType(typeof(CommBeforeAfterPackageMessage))]
    [KnownType(typeof(CommPrepareForUninstall))]
    [KnownType(typeof(CommGetLinkedServerStatus))]
    [KnownType(typeof(List<ColumnName>))]
    [KnownType(typeof(ColumnName))]
    [KnownType(typeof(CommGetAllInstanceData))]
    [KnownType(typeof(CommCheckGuiUpdate))]
    public abstract class CommMessageBase
    {
        #region Members

        /// <summary>
        /// Event to signalize that answer message is available
        /// </summary>
        [NonSerialized]
        internal ManualResetEvent Event;

        /// <summary>
        /// Reply message
        /// </summary>
        [NonSerialized]
        internal ReplyMessage<CommMessageBase> ReplyMessage;

        #endregion // Members

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommMessageBase"/> class.
        /// </summary>
        public CommMessageBase()
        {
            // This runs only when an instance is built locally. Field-based deserializers such as
            // BinaryFormatter and DataContractSerializer do not call constructors, so a received
            // message holds the sender's serialized version rather than this process's
            // Constants.Version, and the two can be compared.
            CurrentVersion = Constants.Version;
        }

        #endregion // Constructors and destructor

        #region Properties

        /// <summary>
        /// Gets or sets the current version of Audit Data service.
        /// </summary>
        /// <value>The current version.</value>
        public Version CurrentVersion { get; set; }

        /// <summary>
        /// Gets or sets the message id.
        /// </summary>
        /// <value>The message id.</value>
        public Guid MessageId { get; set; }

        /// <summary>
        /// Gets short info about message
        /// </summary>
        public string MessageShortInfo
        {
            // The value is computed on each read and has no backing field, so field-based
            // serializers never write it, and it follows the current runtime type and MessageId.
            get
            {                
                // GetType returns the concrete subclass, not CommMessageBase. For a
                // CommEchoMessage the result reads "type
                // SelsaRen.Audit.Shared.Messages.CommEchoMessage id ", followed by the GUID in its
                // default hyphenated 32-digit form.
                return string.Format("type {0} id {1}", GetType().FullName, MessageId);
            }
        }
        #endregion // Properties
    }
}
