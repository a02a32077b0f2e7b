/*
 * Describes one substitution variable for alert text: its type and the placeholder tokens that
 * stand for it. The constructor fixes the type and fills the placeholder list from a switch, so a
 * variable is complete as soon as it is built. Both properties are data members and are carried
 * through data-contract serialization. A data-contract deserializer does not run constructors, so
 * deserialized instances rely on the serialized Placeholders rather than on the switch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
	[DataContract]
	public class AlertingVariable
	{
		[DataMember]
		public List<string> Placeholders { get; set; }

		[DataMember]
		public AlertingVariableType Type { get; set; }

		public AlertingVariable(AlertingVariableType type)
		{
			Type = type;
			// The list must exist before BuildVariableBasedOnType runs, because that method only
			// adds to it.
			Placeholders = new List<string>();

			BuildVariableBasedOnType(type);
		}
		
		/// <summary>
		/// Adds exactly one token per type, wrapped in percent signs. The token does not always
		/// repeat the enum name; for example, AuditEventOperationType maps to %Operation%.
		/// </summary>
		private void BuildVariableBasedOnType(AlertingVariableType type)
		{
			switch (type)
			{
				case AlertingVariableType.AlertName:
					Placeholders.Add("%AlertName%");
					break;

				case AlertingVariableType.AlertSeverity:
					Placeholders.Add("%AlertSeverity%");
					break;

				case AlertingVariableType.AlertCondition:
					Placeholders.Add("%AlertCondition%");
					break;

				case AlertingVariableType.AlertType:
					Placeholders.Add("%AlertType%");
					break;

				case AlertingVariableType.AlertCreationDate:
					Placeholders.Add("%AlertCreationDate%");
					break;

				case AlertingVariableType.AlertModifiedDate:
					Placeholders.Add("%AlertModifiedDate%");
					break;

				case AlertingVariableType.FriendlyServerName:
					Placeholders.Add("%FriendlyServerName%");
					break;

				// Audit event tokens drop the AuditEvent prefix of their enum names, as the cases
				// below also do.
				case AlertingVariableType.AuditEventError:
					Placeholders.Add("%Error%");
					break;

				case AlertingVariableType.AuditEventOperationType:
					Placeholders.Add("%Operation%");
					break;

				case AlertingVariableType.AuditEventId:
					Placeholders.Add("%Id%");
					break;

				case AlertingVariableType.AuditEventStartTime:
					Placeholders.Add("%StartTime%");
					break;

				case AlertingVariableType.AuditEventApplicationName:
					Placeholders.Add("%ApplicationName%");
					break;

				case AlertingVariableType.AuditEventClientHostName:
					Placeholders.Add("%ClientHostName%");
					break;

				case AlertingVariableType.AuditEventLoginName:
					Placeholders.Add("%LoginName%");
					break;

				case AlertingVariableType.AuditEventDatabaseName:
					Placeholders.Add("%DatabaseName%");
					break;

				case AlertingVariableType.AuditEventSchemaName:
					Placeholders.Add("%SchemaName%");
					break;

				case AlertingVariableType.AuditEventObjectName:
					Placeholders.Add("%ObjectName%");
					break;

				case AlertingVariableType.AuditEventTransactionId:
					Placeholders.Add("%TransactionId%");
					break;

				case AlertingVariableType.AuditEventTextData:
					Placeholders.Add("%TextData%");
					break;

				case AlertingVariableType.AuditEventSuccess:
					Placeholders.Add("%Success%");
					break;

				// Both tolerance types share one token, so alert text written for either monitor
				// uses the same placeholder.
				case AlertingVariableType.SqlConnectivityMonitorTolerancePeriod:
				case AlertingVariableType.ConnectivityMonitorTolerancePeriod:
					Placeholders.Add("%Tolerance%");
					break;

				case AlertingVariableType.CustomSqlMonitorQuery:
					Placeholders.Add("%CustomSQL%");
					break;

				case AlertingVariableType.CustomSqlMonitorScriptResult:
					Placeholders.Add("%ScriptResult%");
					break;

				case AlertingVariableType.CustomSqlMonitorTriggerLimit:
					Placeholders.Add("%TriggerLimit%");
					break;

				case AlertingVariableType.CustomSqlMonitorScriptResultMessage:
					Placeholders.Add("%ScriptResultMessage%");
					break;

				case AlertingVariableType.ConnectivityMonitorLostConnectionInstances:
					Placeholders.Add("%LostConnectionInstances%");
					break;

				case AlertingVariableType.ConnectivityMonitorReconnectedInstances:
					Placeholders.Add("%ReconnectedInstances%");
					break;

				// CRD size tokens come as limit, current value and unit; the disk space group
				// below follows the same pattern and adds a drive letter.
				case AlertingVariableType.CrdSizeMonitorMaximumCrdSize:
					Placeholders.Add("%MaximumCrdSize%");
					break;

				case AlertingVariableType.CrdSizeMonitorCrdSize:
					Placeholders.Add("%CrdSize%");
					break;

				case AlertingVariableType.CrdSizeMonitorCrdSizeUnit:
					Placeholders.Add("%CrdSizeUnit%");
					break;

				case AlertingVariableType.DiskSpaceMonitorDiskMinimumSpace:
					Placeholders.Add("%DiskMinimumSpace%");
					break;

				case AlertingVariableType.DiskSpaceMonitorDiskAvailableSpace:
					Placeholders.Add("%DiskAvailableSpace%");
					break;

				case AlertingVariableType.DiskSpaceMonitorDiskSpaceUnit:
					Placeholders.Add("%DiskSpaceUnit%");
					break;

				case AlertingVariableType.DiskSpaceMonitorDriveLetter:
					Placeholders.Add("%DriveLetter%");
					break;

				case AlertingVariableType.BaAuditEventTableName:
					Placeholders.Add("%TableName%");
					break;

				case AlertingVariableType.BaAuditEventChangedRows:
					Placeholders.Add("%ChangedRows%");
					break;

				// Types without a case throw, so a new enum member needs a case here or
				// constructing its variable fails.
				default:
					throw new ArgumentOutOfRangeException("type", type, null);
			}
		}
	}
}
