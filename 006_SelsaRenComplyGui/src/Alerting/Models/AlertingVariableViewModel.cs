/*
 * Wraps one AlertingVariable for display, pairing it with a human-readable description, a short
 * display name and an icon path picked by the variable's type. The constructor stores the variable
 * and then fills those three texts in a single switch, so they are computed once and never
 * refreshed afterwards. Placeholders and Type are not stored here but read through to the wrapped
 * variable on every access. A type the switch does not list makes construction throw, so no
 * instance can exist for it.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.Models
{
    /// <summary>
    /// Builds on BaseBindingViewModel, but the setters declared in this class are plain
    /// auto-properties, so assigning Description, FriendlyName, Icon or AlertingVariable after
    /// construction does not by itself raise any change notification from this class's code.
    /// </summary>
    public class AlertingVariableViewModel : BaseBindingViewModel
    {
        #region Constructor

        /// <summary>
        /// The argument must be non-null: its Type is read straight away, so a null argument ends
        /// in a NullReferenceException before the object is usable.
        /// </summary>
        public AlertingVariableViewModel(AlertingVariable alertingVariable)
        {
            // This assignment has to come before the call below, because
            // BuildGuiPropertiesBasedOnType is given AlertingVariable.Type and the forwarding
            // properties all depend on this field.
            AlertingVariable = alertingVariable;

            // The display texts are derived only here; if AlertingVariable is later replaced with
            // a variable of another type, Type and Placeholders follow the new one while
            // Description, FriendlyName and Icon keep the values chosen for the old type.
            BuildGuiPropertiesBasedOnType(AlertingVariable.Type);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Source object for the read-through properties Placeholders and Type; replacing it
        /// changes what they return on the next read.
        /// </summary>
        public AlertingVariable AlertingVariable { get; set; }

        /// <summary>
        /// Gets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Friendly name
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// Icon
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets the list with place holders (%%) associated with this alerting variable
        /// </summary>
        public List<string> Placeholders { get { return AlertingVariable.Placeholders; } }

        /// <summary>
        /// Gets the type of the alerting variable
        /// </summary>
        public AlertingVariableType Type { get { return AlertingVariable.Type; } }

        #endregion

        /// <summary>
        /// Builds GUI related properties based on event type
        /// </summary>
        /// <param name="type">Type of variable to create GUI properties for</param>
        private void BuildGuiPropertiesBasedOnType(AlertingVariableType type)
        {
            // Each case assigns all three display properties and then breaks, so after the switch
            // every one of them is set; for example AlertSeverity yields Description "The severity
            // of the alert that was triggered", FriendlyName "Severity" and an icon path ending in
            // AlertSeverity.png.
            switch (type)
            {
                case AlertingVariableType.AlertName:
                    Description = "The name of the alert that was triggered";
                    FriendlyName = "Name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AlertName.png";
                    break;
                case AlertingVariableType.AlertSeverity:
                    Description = "The severity of the alert that was triggered";
                    FriendlyName = "Severity";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AlertSeverity.png";
                    break;
                case AlertingVariableType.AlertCondition:
                    Description = "The condition that was set for the alert";
                    FriendlyName = "Condition";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AlertCondition.png";
                    break;
                case AlertingVariableType.AlertType:
                    Description = "The type of the alert that was triggered";
                    FriendlyName = "Type";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AlertType.png";
                    break;
                // The creation-date and modification-date cases differ in Description and
                // FriendlyName but point at the same AlertCreationDate.png file, so both show one
                // image.
                case AlertingVariableType.AlertCreatedDate:
                    Description = "The date when the alert was created";
                    FriendlyName = "Creation date";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AlertCreationDate.png";
                    break;
                case AlertingVariableType.AlertModificationDate:
                    Description = "The date when the alert was last modified";
                    FriendlyName = "Modification date";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AlertCreationDate.png";
                    break;
                // From here the cases switch from alert-level values to values taken from an
                // audited event; many descriptions end in "if available" because the event may not
                // carry that field.
                case AlertingVariableType.FriendlyServerName:
                    Description = "The formatted server name";
                    FriendlyName = "Formatted server name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/FriendlyServerName.png";
                    break;
                case AlertingVariableType.AuditEventError:
                    Description = "The error that was reported with the event, if available";
                    FriendlyName = "Error";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventError.png";
                    break;
                case AlertingVariableType.AuditEventOperationType:
                    Description = "The type of the operation that was captured";
                    FriendlyName = "Operation type";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventOperationType.png";
                    break;
                // FriendlyName values are short and can repeat across groups, so the Description
                // is what distinguishes otherwise similar entries in the list.
                case AlertingVariableType.AuditEventId:
                    Description = "The ID assigned to the captured event";
                    FriendlyName = "ID";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventId.png";
                    break;
                case AlertingVariableType.AuditEventStartTime:
                    Description = "Time when the event started, if available";
                    FriendlyName = "Start time";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventStartTime.png";
                    break;
                case AlertingVariableType.AuditEventApplicationName:
                    // Longer descriptions are split across two lines only for layout; the value is
                    // the single string on the next line.
                    Description =
                        "Name of the application that produced the event, if available";
                    FriendlyName = "Application name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventApplicationName.png";
                    break;
                case AlertingVariableType.AuditEventClientHostName:
                    Description =
                        "Name of the client host that produced the event, if available";
                    FriendlyName = "Client host name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventClientHostName.png";
                    break;
                case AlertingVariableType.AuditEventLoginName:
                    Description =
                        "Login name of the account that produced the event, if available";
                    FriendlyName = "Login name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventLoginName.png";
                    break;
                case AlertingVariableType.AuditEventDatabaseName:
                    Description =
                        "Name of the database on which the event happened, if available";
                    FriendlyName = "Database name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventDatabaseName.png";
                    break;
                case AlertingVariableType.AuditEventSchemaName:
                    Description =
                        "Name of the schema of the object on which the event happened, if available";
                    FriendlyName = "Schema name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventSchemaName.png";
                    break;
                case AlertingVariableType.AuditEventObjectName:
                    Description =
                        "Name of the object on which the event happened, if available";
                    FriendlyName = "Object name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventObjectName.png";
                    break;
                // The success flag gets its own icon file like the other audit-event fields that
                // each have a dedicated image.
                case AlertingVariableType.AuditEventSuccess:
                    Description = "Success state of the event, if available";
                    FriendlyName = "Success";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventSuccess.png";
                    break;
                case AlertingVariableType.AuditEventTransactionId:
                    Description =
                        "ID of the transaction on which the event happened, if available";
                    FriendlyName = "Transaction ID";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventTransactionId.png";
                    break;
                case AlertingVariableType.AuditEventTextData:
                    Description = "Text data associated with this event, if available";
                    FriendlyName = "Text data";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventTextData.png";
                    break;
                // This case and NetworkConnectivityMonitorTolerancePeriod share both the
                // FriendlyName "Tolerance period" and the
                // SqlConnectivityMonitorTolerancePeriod.png icon; only the Description tells the
                // SQL and network variants apart.
                case AlertingVariableType.SqlConnectivityMonitorTolerancePeriod:
                    Description =
                        "Maximum connection to SQL server interruption period after which the alert will trigger";
                    FriendlyName = "Tolerance period";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/SqlConnectivityMonitorTolerancePeriod.png";
                    break;
                // The four custom SQL monitor cases cover the query text, its result, the numeric
                // trigger limit and any message returned by running the query.
                case AlertingVariableType.CustomSqlMonitorQuery:
                    Description =
                        "SQL alert query";
                    FriendlyName = "SQL alert query";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CustomSqlMonitorQuery.png";
                    break;
                case AlertingVariableType.CustomSqlMonitorScriptResult:
                    Description =
                        "Result of the executed custom SQL query";
                    FriendlyName = "SQL query result";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CustomSqlMonitorScriptResult.png";
                    break;
                case AlertingVariableType.CustomSqlMonitorTriggerLimit:
                    Description =
                        "Number limit for custom SQL query";
                    FriendlyName = "SQL alert limit";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CustomSqlMonitorTriggerLimit.png";
                    break;
                case AlertingVariableType.CustomSqlMonitorScriptResultMessage:
                    Description =
                        "Message returned from executed custom SQL query, if available";
                    FriendlyName = "SQL query message";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CustomSqlMonitorScriptResultMessage.png";
                    break;
                // The lost-connection and reconnected cases describe lists of instances rather
                // than single values, and each has its own icon file.
                case AlertingVariableType.ConnectivityMonitorLostConnectionInstances:
                    Description = "List of instances that have lost the connection, if available";
                    FriendlyName = "Unavailable instances ";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/ConnectivityMonitorLostConnectionInstances.png";
                    break;
                case AlertingVariableType.ConnectivityMonitorReconnectedInstances:
                    Description = "List of instances that have reconnected to central, if available";
                    FriendlyName = "Reconnected instances ";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/ConnectivityMonitorReconnectedInstances.png";
                    break;
                // Reuses the SQL connectivity icon path, so the network tolerance period displays
                // with the same image as the SQL one.
                case AlertingVariableType.NetworkConnectivityMonitorTolerancePeriod:
                    Description =
                        "Maximum network connectivity interruption period after which the alert will trigger";
                    FriendlyName = "Tolerance period";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/SqlConnectivityMonitorTolerancePeriod.png";
                    break;
                // The central repository size group has three variables: the configured maximum,
                // the detected size and the unit that both sizes are expressed in.
                case AlertingVariableType.CrdSizeMonitorMaximumCrdSize:
                    Description =
                        "Maximum size of the central repository database after which the alert is triggered";
                    FriendlyName = "Maximum size";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CrdSizeMonitorMaximumCrdSize.png";
                    break;
                case AlertingVariableType.CrdSizeMonitorCrdSize:
                    Description = "Detected size of the central repository database";
                    FriendlyName = "Central repository size";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CrdSizeMonitorCrdSize.png";
                    break;
                case AlertingVariableType.CrdSizeMonitorCrdSizeUnit:
                    Description = "Unit of size for central repository";
                    FriendlyName = "Size unit";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CrdSizeMonitorCrdSizeUnit.png";
                    break;
                // The disk space group mirrors the repository size group: a minimum threshold, the
                // detected available space, the unit and, in addition, the drive letter that was
                // checked.
                case AlertingVariableType.DiskSpaceMonitorDiskMinimumSpace:
                    Description = "Minimum space before the alert is triggered";
                    FriendlyName = "Minimum disk space";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/DiskSpaceMonitorDiskMinimumSpace.png";
                    break;
                case AlertingVariableType.DiskSpaceMonitorDiskAvailableSpace:
                    Description = "Detected available space";
                    FriendlyName = "Available disk space";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/DiskSpaceMonitorDiskAvailableSpace.png";
                    break;
                // The disk unit shares CrdSizeMonitorCrdSizeUnit.png with the repository size
                // unit, so both unit variables look the same in the list.
                case AlertingVariableType.DiskSpaceMonitorDiskUnit:
                    Description = "Unit used for disk space calculations";
                    FriendlyName = "Disk space unit";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/CrdSizeMonitorCrdSizeUnit.png";
                    break;
                case AlertingVariableType.DiskSpaceMonitorDiskDriveLetter:
                    Description = "Letter of the drive that was checked for free space";
                    FriendlyName = "Drive letter";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/DiskSpaceMonitorDriveLetter.png";
                    break;
                // TableName borrows the audit-event object-name icon, while ChangedRows below uses
                // its own image file.
                case AlertingVariableType.TableName:
                    Description = "The name of the table that was changed";
                    FriendlyName = "Table name";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/AuditEventObjectName.png";
                    break;
                // Describes a collection of rows rather than one value, so whatever fills the
                // placeholder may produce multi-line text.
                case AlertingVariableType.ChangedRows:
                    Description = "The list of rows that were changed";
                    FriendlyName = "Changed rows";
                    Icon = "pack://application:,,,/Resources/Images/16/Alerts/Variables/BaAuditEventChangedRows.png";
                    break;

                // Any enum value without a case, such as a member added later or an integer cast
                // to AlertingVariableType outside the named members, throws
                // ArgumentOutOfRangeException carrying the parameter name "type" and the offending
                // value; because this runs inside the constructor, the whole view model creation
                // fails, so each new variable type needs a matching case here.
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
