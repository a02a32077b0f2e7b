/*
 * Maps each alerting variable type to the placeholder token that report templates use for it. The
 * constructor records the type and fills the placeholder list through a single switch. Every
 * instance that constructs successfully carries exactly one token, and a type without a case makes
 * construction throw. Both properties are data members, so the type and its token list are
 * serialized together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.Shared.Event;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// When DataContractSerializer reads this type back it does not run the constructor, so Type
    /// and Placeholders hold only what the serialized data supplied and the switch is not re-run.
    /// </summary>
    [DataContract]
    public class AlertingVariable
    {
        /// <summary>
        /// Worked example: new AlertingVariable(AlertingVariableType.AlertSeverity) ends with Type
        /// set to AlertSeverity and Placeholders holding the single entry "%AlertSeverity%".
        /// </summary>
        public AlertingVariable(AlertingVariableType type)
        {
            Type = type;
            // The list is created before the switch runs because every case appends to it; without
            // this line the first Add would throw a NullReferenceException.
            Placeholders = new List<string>();
            BuildVariableBasedOnType(type);
        }

        /// <summary>
        /// The list is public and settable, so callers and deserialization can replace or extend it
        /// after construction; the constructor itself adds only one entry.
        /// </summary>
        [DataMember]
        public List<string> Placeholders { get; set; }

        [DataMember]
        public AlertingVariableType Type { get; set; }


        /// <summary>
        /// Each token wraps a name in percent signs. The general alert cases reuse the enum member
        /// name, but most audit-event and monitor cases use a shorter name. For example,
        /// AuditEventError becomes "%Error%" rather than "%AuditEventError%", so templates must use
        /// the short form.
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
                // The audit-event cases below cover the fields that BeforeAfterAuditEventMonitor
                // maps from a BeforeAfterAuditEvent, plus AuditEventSuccess, which that monitor
                // does not map.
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
                // SqlConnectivityMonitorTolerancePeriod here and
                // ConnectivityMonitorTolerancePeriod below both produce "%Tolerance%", so the
                // token alone does not tell which of the two types it came from.
                case AlertingVariableType.SqlConnectivityMonitorTolerancePeriod:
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
                case AlertingVariableType.ConnectivityMonitorTolerancePeriod:
                    Placeholders.Add("%Tolerance%");
                    break;
                // Size and space values and their unit are separate tokens, so a template shows
                // both a number and its unit only if it includes both tokens.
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
                // Any value without a case, such as an integer cast to the enum, throws here, so
                // the constructor fails and no instance is created.
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
