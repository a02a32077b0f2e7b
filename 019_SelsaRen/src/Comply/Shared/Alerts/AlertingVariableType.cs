/*
 * Names the variables an alert can expose. The existing comments group them into general alert
 * properties, audit event fields, and the values of each monitor: SQL connectivity, custom SQL
 * query, connectivity, CRD size and disk space. Each member serializes by name through EnumMember,
 * so renaming one breaks values already serialized under the old name. Numeric values are implicit
 * by position, from AlertName = 0 to BaAuditEventChangedRows = 36, so inserting a member in the
 * middle shifts every later number.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    [DataContract]
    public enum AlertingVariableType
    {
        [EnumMember]
        AlertName,
        [EnumMember]
        AlertSeverity,
        [EnumMember]
        AlertCondition,
        /// <summary>
        /// This member has the same name as the AlertType enum in this namespace but is a separate
        /// value of this enum. Qualify it where both are in scope.
        /// </summary>
        [EnumMember]
        AlertType,
        [EnumMember]
        AlertCreationDate,
        [EnumMember]
        AlertModifiedDate,
        [EnumMember]
        FriendlyServerName,
        [EnumMember]
        AuditEventError,
        [EnumMember]
        AuditEventOperationType,
        [EnumMember]
        AuditEventId,
        [EnumMember]
        AuditEventStartTime,
        [EnumMember]
        AuditEventApplicationName,
        [EnumMember]
        AuditEventClientHostName,
        [EnumMember]
        AuditEventLoginName,
        [EnumMember]
        AuditEventDatabaseName,
        [EnumMember]
        AuditEventSchemaName,
        [EnumMember]
        AuditEventObjectName,
        [EnumMember]
        AuditEventSuccess,
        [EnumMember]
        AuditEventTransactionId,
        [EnumMember]
        AuditEventTextData,
        //SQL server monitor
        [EnumMember]
        SqlConnectivityMonitorTolerancePeriod,
        //SQL custom query monitor
        [EnumMember]
        CustomSqlMonitorQuery,
        [EnumMember]
        CustomSqlMonitorScriptResult,
        [EnumMember]
        CustomSqlMonitorTriggerLimit,
        [EnumMember]
        CustomSqlMonitorScriptResultMessage,
        //Connectivity monitor
        [EnumMember]
        ConnectivityMonitorLostConnectionInstances,
        [EnumMember]
        ConnectivityMonitorReconnectedInstances,
        [EnumMember]
        ConnectivityMonitorTolerancePeriod,
        //CRD size monitor
        [EnumMember]
        CrdSizeMonitorMaximumCrdSize,
        [EnumMember]
        CrdSizeMonitorCrdSize,
        [EnumMember]
        CrdSizeMonitorCrdSizeUnit,
        //Disk space monitor
        [EnumMember]
        DiskSpaceMonitorDiskMinimumSpace,
        [EnumMember]
        DiskSpaceMonitorDiskAvailableSpace,
        [EnumMember]
        DiskSpaceMonitorDiskSpaceUnit,
        [EnumMember]
        DiskSpaceMonitorDriveLetter,
        /// <summary>
        /// These two follow the disk space group without a group comment of their own. Being last,
        /// they take 35 and 36.
        /// </summary>
        [EnumMember]
        BaAuditEventTableName,
        [EnumMember]
        BaAuditEventChangedRows

    }
}
