using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Alerting variable type
    /// </summary>
    [DataContract]
    public enum AlertingVariableType
    {

        // alert details

        /// <summary>
        /// Alert name
        /// </summary>
        [EnumMember]
        AlertName,
        /// <summary>
        /// Alert severity
        /// </summary>
        [EnumMember]
        AlertSeverity,
        /// <summary>
        /// Alert condition
        /// </summary>
        [EnumMember]
        AlertCondition,
        /// <summary>
        /// Alert type
        /// </summary>
        [EnumMember]
        AlertType,
        /// <summary>
        /// Alert creation date
        /// </summary>
        [EnumMember]
        AlertCreationDate,
        /// <summary>
        /// Alert modified date
        /// </summary>
        [EnumMember]
        AlertModifiedDate,

        // server details

        /// <summary>
        /// Friendly server name
        /// </summary>
        [EnumMember]
        FriendlyServerName,

        // event details
        /// <summary>
        /// Audit event error
        /// </summary>
        [EnumMember]
        AuditEventError,
        /// <summary>
        /// Audit event operation type
        /// </summary>
        [EnumMember]
        AuditEventOperationType,
        /// <summary>
        /// Audit event id
        /// </summary>
        [EnumMember]
        AuditEventId,
        /// <summary>
        /// Audit event start time
        /// </summary>
        [EnumMember]
        AuditEventStartTime,
        /// <summary>
        /// Audit event application name
        /// </summary>
        [EnumMember]
        AuditEventApplicationName,
        /// <summary>
        /// Audit event client host name
        /// </summary>
        [EnumMember]
        AuditEventClientHostName,
        /// <summary>
        /// Audit event login name
        /// </summary>
        [EnumMember]
        AuditEventLoginName,
        /// <summary>
        /// Audit event database name
        /// </summary>
        [EnumMember]
        AuditEventDatabaseName,
        /// <summary>
        /// Audit event schema name
        /// </summary>
        [EnumMember]
        AuditEventSchemaName,
        /// <summary>
        /// Audit event object name
        /// </summary>
        [EnumMember]
        AuditEventObjectName,
        /// <summary>
        /// Audit event success
        /// </summary>
        [EnumMember]
        AuditEventSuccess,
        /// <summary>
        /// Audit event transaction id
        /// </summary>
        [EnumMember]
        AuditEventTransactionId,
        /// <summary>
        /// Audit event text data
        /// </summary>
        [EnumMember]
        AuditEventTextData,

        // sql monitor

        /// <summary>
        /// Sql connectivity monitor tolerance period
        /// </summary>
        [EnumMember]
        SqlConnectivityMonitorTolerancePeriod,
        /// <summary>
        /// Custom sql monitor query
        /// </summary>
        [EnumMember]
        CustomSqlMonitorQuery,
        /// <summary>
        /// Custom sql monitor script
        /// </summary>
        [EnumMember]
        CustomSqlMonitorScriptResult,
        /// <summary>
        /// Custom sql monitor trigger limit
        /// </summary>
        [EnumMember]
        CustomSqlMonitorTriggerLimit,
        /// <summary>
        /// Custom sql monitor script result message
        /// </summary>
        [EnumMember]
        CustomSqlMonitorScriptResultMessage,

        // connectivity monitor

        /// <summary>
        /// Connectivity monitor lost connection instances
        /// </summary>
        [EnumMember]
        ConnectivityMonitorLostConnectionInstances,
        /// <summary>
        /// Connectivity monitor reconnected instances
        /// </summary>
        [EnumMember]
        ConnectivityMonitorReconnectedInstances,
        /// <summary>
        /// Connectivity monitor tolerance period
        /// </summary>
        [EnumMember]
        ConnectivityMonitorTolerancePeriod,

        // crd size monitor

        /// <summary>
        /// Crd size monitor maximum crd size
        /// </summary>
        [EnumMember]
        CrdSizeMonitorMaximumCrdSize,
        /// <summary>
        /// Crd size monitor crd size
        /// </summary>
        [EnumMember]
        CrdSizeMonitorCrdSize,
        /// <summary>
        /// Crd size monitor crd size unit
        /// </summary>
        [EnumMember]
        CrdSizeMonitorCrdSizeUnit,

        // disk space monitor

        /// <summary>
        /// Disk space monitor disk minimum space
        /// </summary>
        [EnumMember]
        DiskSpaceMonitorDiskMinimumSpace,
        /// <summary>
        /// Disk space monitor disk available space
        /// </summary>
        [EnumMember]
        DiskSpaceMonitorDiskAvailableSpace,
        /// <summary>
        /// Disk space monitor disk space unit
        /// </summary>
        [EnumMember]
        DiskSpaceMonitorDiskSpaceUnit,
        /// <summary>
        /// Disk space monitor drive letter
        /// </summary>
        [EnumMember]
        DiskSpaceMonitorDriveLetter,

        // Before after events

        /// <summary>
        /// BA audit event table name
        /// </summary>
        [EnumMember]
        BaAuditEventTableName,
        /// <summary>
        /// BA audit event changed rows
        /// </summary>
        [EnumMember]
        BaAuditEventChangedRows
    }
}
