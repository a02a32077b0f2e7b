/*
 * Defines the root of the messages exchanged between components, plus small messages for
 * before/after auditing, table and column lookup, linked server status and upgrade. The KnownType
 * list on the base registers derived message classes and the payload types they carry. This lets a
 * data contract serializer read and write them through a CommMessageBase reference, so any new
 * type sent that way needs an entry there. Every message carries a MessageId used to pair replies
 * and a version stamped at construction. Event and ReplyMessage are NonSerialized, so they stay
 * local to the process and are never sent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Shared.Messages
{
	///<summary>
	/// Base class for messages
	///</summary>
	[Serializable]
	[KnownType(typeof(CommStopIntegrityCheckMessage))]
	[KnownType(typeof(CommReportExportStartMessage))]
	[KnownType(typeof(CommReportExportRemoveMessage))]
	[KnownType(typeof(CommExportReportMessage))]
	[KnownType(typeof(CommUpdateAuditingConfigurationMessage))]
	[KnownType(typeof(SelsaRen.Comply.Shared.Communication.IdMessage))]
	[KnownType(typeof(CommGetLoginNamesMessage))]
	[KnownType(typeof(ColumnName))]
	[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
	[KnownType(typeof(CommStartIntegrityCheckMessage))]
	[KnownType(typeof(CommStartArchiving))]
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
	[KnownType(typeof(CommIdMessage))]
	[KnownType(typeof(CommPackageAvailableMessage))]
	[KnownType(typeof(CommInstanceStartStopMessage))]
	[KnownType(typeof(CommInstanceRemoveMessage))]
	[KnownType(typeof(CommUpdateConfigurationMessage))]
	[KnownType(typeof(CommCheckActivation))]
	[KnownType(typeof(CommAddServerMessage))]
	[KnownType(typeof(CommGetListOfInstanceManagers))]
	[KnownType(typeof(CommRequestSqlServerInstaces))]
	[KnownType(typeof(CommInstanceConfigurationRequest))]
	[KnownType(typeof(CommInstanceConfigurationPush))]
    [KnownType(typeof(CommUpdateApplication))]
	[KnownType(typeof(CommGetStatusDataMessage))]
	[KnownType(typeof(CommGetObjectsMessage))]
	[KnownType(typeof(CommRequestListOfLiveInstances))]
	[KnownType(typeof(CommAlertsReceived))]
	[KnownType(typeof(CommRequestAlertReports))]
	[KnownType(typeof(CommRemoveAlertActivity))]
	[KnownType(typeof(CommCanSendPackageMessagecs))]
	[KnownType(typeof(CommRequestDatabaseList))]
	[KnownType(typeof(CommUpgradeRequest))]
	[KnownType(typeof(CommGetApplicationNamesMessage))]
	[KnownType(typeof(CommGetDataSources))]
	[KnownType(typeof(CommUpdateAuditingConfigurationMessage))]
	[KnownType(typeof(CommReportEventsListMessage))]
	[KnownType(typeof(CommReportUserOptionsGetMessage))]
	[KnownType(typeof(CommReportUserOptionsSaveMessage))]
	[KnownType(typeof(CommReportDataSourceGetMessage))]
	[KnownType(typeof(CommReportDataSourceSaveMessage))]
	[KnownType(typeof(CommReportDataSourceDeleteMessage))]
	[KnownType(typeof(CommReportCustomDefinitionsListMessage))]
	[KnownType(typeof(CommReportCustomDefinitionSaveMessage))]
	[KnownType(typeof(CommReportCustomDefinitionDeleteMessage))]
	[KnownType(typeof(CommReportLookupsGetMessage))]
	[KnownType(typeof(CommGetSchemaNamesMessage))]
	[KnownType(typeof(CommGetTablesAndColumnsMessage))]
	[KnownType(typeof(CommBeforeAfterSendConfiguration))]
	[KnownType(typeof(CommAreThereLegacyBeforeAfterDatabases))]
	[KnownType(typeof(CommUpgradeBeforeAfter))]
	[KnownType(typeof(SqlObjectType))]
	[KnownType(typeof(SelsaRen.Comply.Shared.Alerts.AuditEventMonitor))]
	[KnownType(typeof(SelsaRen.Comply.Shared.Alerts.BeforeAfterAuditEventMonitor))]
	[KnownType(typeof(OperationType))]
	[KnownType(typeof(ObjectFilter))]
	[KnownType(typeof(SqlObjectName))]
	[KnownType(typeof(List<SqlObjectName>))]
	[KnownType(typeof(SelsaRen.Comply.Shared.Status.SystemStatus))]
	[KnownType(typeof(RootInstanceId))]
	[KnownType(typeof(SelsaRen.Comply.Shared.Types.DataSource))]
	[KnownType(typeof(SelsaRen.Comply.Shared.Reports.StartExportReportRequest))]
	[KnownType(typeof(SelsaRen.Comply.Shared.Reports.PagedReportDataRequest))]
	[KnownType(typeof(CommBeforeAfterPackageMessage))]
	[KnownType(typeof(CommBeforeAfterGetState))]
	[KnownType(typeof(CommBeforeAfterUpgradeDb))]
	[KnownType(typeof(CommPrepareForUninstall))]
	[KnownType(typeof(CommGetLinkedServerStatus))]
	[KnownType(typeof(List<ColumnName>))]
	public abstract class CommMessageBase
	{
		///<summary>
		/// User-defined id of message, used to identify response messages
		///</summary>
		public Guid MessageId { get; set; }

		///<summary>
		/// Event that is set when message reply is received
		///</summary>
		[NonSerialized]
		internal ManualResetEvent Event;
		///<summary>
		/// Message reply
		///</summary>
		[NonSerialized]
		internal ReplyMessage<CommMessageBase> ReplyMessage;

		/// <summary>
		/// Initializes a new instance of the CommMessageBase class.
		/// </summary>
		public CommMessageBase()
		{
			// Serializers for [Serializable] types do not run this constructor when reading, so a
			// received message keeps the version its sender wrote, not the receiver's
			// Constants.Version.
			CurrentVersion = Constants.Version;
		}

		/// <summary>
		/// Version
		/// </summary>
		public Version CurrentVersion { get; set; }

		/// <summary>
		/// String containing information about message type and id
		/// </summary>
		public string MessageShortInfo
		{
			// The text is rebuilt on every read from the current type, MessageId and extra info,
			// so it reflects any later change to them.
			get
			{
                // The format gets the runtime type's full name, not the declared type's, followed
                // by the id and whatever a subclass adds.
                return "type {0} id {1} {2}".With(this.GetType().FullName, this.MessageId, this.GetAdditionalShortMessageInfo());
			}
		}

		/// <summary>
		/// Returns short message information about object
		/// </summary>
		public virtual string GetAdditionalShortMessageInfo()
		{
			// The base adds an empty string, not null, so MessageShortInfo still formats when a
			// subclass does not override this.
			return "";
		}

	}

	/// <summary>
	/// Holds an instance Id and a yes/no field; nothing in this class sets AreThereLegacyDatabases,
	/// so it stays false until the handler assigns it.
	/// </summary>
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

	/// <summary>
	/// The parameterless constructor leaves every property null. The two-argument one sets
	/// Configuration and InstanceId, and WarningMessage stays null until assigned.
	/// </summary>
	[Serializable]
	[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
	public class CommBeforeAfterSendConfiguration : CommMessageBase
	{
		public CommBeforeAfterSendConfiguration()
		{ }

		public CommBeforeAfterSendConfiguration(BeforeAfterConfiguration configuration, InstanceId instanceId)
		{
			Configuration = configuration;
			InstanceId = instanceId;
		}

		public BeforeAfterConfiguration Configuration { get; set; }
		public InstanceId InstanceId { get; set; }
		public string WarningMessage { get; set; }
	}

	/// <summary>
	/// Id and DatabaseName name the database to inspect. Columns and TablesWithFirstTrigger are
	/// lists that stay null until assigned.
	/// </summary>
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
	/// Not a message itself; it crosses the wire through the base class's KnownType entries for
	/// ColumnName and List&lt;ColumnName&gt;.
	/// </summary>
	public class ColumnName
	{
		public ColumnName()
		{ }

		public string TableSchema { get; set; }
		public string TableName { get; set; }
		public string Name { get; set; }
	}

	/// <summary>
	/// LinkedServerExists stays false until set; the one-argument constructor fills only
	/// InstanceName.
	/// </summary>
	[Serializable]
	[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
	public class CommGetLinkedServerStatus : CommMessageBase
	{
			public InstanceName InstanceName { get; set; }

			public bool LinkedServerExists  { get; set; }
			
			public CommGetLinkedServerStatus() { }
			
			public CommGetLinkedServerStatus(InstanceName instanceName) {
					InstanceName = instanceName;
			}

	}

	/// <summary>
	/// Carries only the target instance Id beyond the base message fields.
	/// </summary>
	[Serializable]
	[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
	public class CommUpgradeBeforeAfter : CommMessageBase
	{
		public CommUpgradeBeforeAfter()
		{
		}

		public InstanceId Id { get; set; }
	}
}
