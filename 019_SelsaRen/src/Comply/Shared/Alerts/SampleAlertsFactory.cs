/*
 * Builds a preview report for an alert. It picks a canned input by the alert's type, builds a new
 * monitor of the matching kind, and returns what that monitor's FillOptions makes from the alert's
 * own report options. Two fixed instance identities are created first. The central one, built with
 * the flag true, goes to the central disk, CRD size and tampering samples. The auditing one, built
 * with false, goes to the data, auditing disk, custom SQL and SQL connectivity samples. Any
 * exception, including one for an unhandled type, becomes an options object whose title and
 * summary carry the error text.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Static factory for generating sample `AlertReportOptions` objects
    /// </summary>
    public static class SampleAlertsFactory
    {
        /// <summary>
        /// Generates a sample `AlertReportOptions` object for the given alert
        /// </summary>
        /// <param name="alert">The alert</param>
        /// <returns>The generated sample object</returns>
        public static AlertReportOptions Generate(AlertsMonitor alert)
        {
            // The try covers the whole method, so an exception from a constructor, Refresh,
            // FillOptions or the default branch never reaches the caller; an AlertReportOptions is
            // always returned.
            try
            {
                // A null alert throws here, and the catch below turns that into an "Unable to
                // generate preview" result instead of letting it escape.
                AlertType type = alert.AlertType;
                InstanceId id = new InstanceId(new InstanceName("CENTRALSERVER", "SQL2016"), true);
                InstanceId auditingId = new InstanceId(new InstanceName("AUDITINGSERVER", "SQL2016"), false);

                switch (type)
                {
                    // All nine data-related types fall through to one branch, so a DML, DDL,
                    // security or query alert all preview with the same insert event.
                    case AlertType.DataDml:

                    case AlertType.DataDdl:

                    case AlertType.DataSecurity:

                    case AlertType.DataDbcc:

                    case AlertType.DataBackupRestore:

                    case AlertType.DataError:

                    case AlertType.DataQuery:

                    case AlertType.DataExecute:

                    case AlertType.Data:
                        AuditEventMonitor sampleAuditEventMonitor = new AuditEventMonitor();
                        // The sample monitor keeps the result of alert.ReportOptions.Clone(),
                        // while FillOptions further down is passed alert.ReportOptions itself.
                        sampleAuditEventMonitor.ReportOptions = alert.ReportOptions.Clone();
                        // The condition requires Operation to equal Insert, and the event built
                        // below has Operation Insert, so the sample event satisfies the condition
                        // the monitor is given.
                        Condition sampleCondition = new Condition()
                        {
                            PropertyName = _<AuditEvent>.GetName(p => p.Operation),
                            MatchingOperation = MatchingOperation.Equals,
                            Values = new List<object>() { OperationType.Insert }
                        };
                        sampleAuditEventMonitor.AlertConditions = new List<Condition>() { sampleCondition };
                        sampleAuditEventMonitor.InstanceId = auditingId;

                        // ServerName is taken from auditingId, the identity the monitor was given.
                        // Id and StartTime are taken at call time, so two previews of the same
                        // alert differ in those fields.
                        AuditEvent aEvent = new AuditEvent()
                        {
                            ApplicationName = "SQL Server Management Studio",
                            ServerName = auditingId.Name.AccessName,
                            ClientHostName = "SomeHost",
                            DatabaseName = "AdventureWorks",
                            Id = Guid.NewGuid(),
                            LoginName = "DBAdmin",
                            ObjectName = "Table1",
                            Operation = OperationType.Insert,
                            SchemaName = "dbo",
                            StartTime = DateTimeOffset.Now,
                            Success = true,
                            TextData = "INSERT INTO Table1 VALUES('test')"
                        };
                        return sampleAuditEventMonitor.FillOptions(alert.ReportOptions, aEvent);

                    case AlertType.SystemAuditingDiskSpace:
                        // Refresh is called before the status reaches the monitor; an exception
                        // from it ends in the catch block's message.
                        DiskStatus diskStatusAuditing = new DiskStatus("C:\\");
                        diskStatusAuditing.Refresh();
                        // Both disk branches build their monitor with 200 and
                        // DiskSpaceUnit.Gigabyte; only the instance identity differs between them.
                        DiskSpaceMonitor spaceStatusAuditing = new DiskSpaceMonitor(200, DiskSpaceUnit.Gigabyte);
                        spaceStatusAuditing.InstanceId = auditingId;
                        return spaceStatusAuditing.FillOptions(alert.ReportOptions, diskStatusAuditing);

                    case AlertType.SystemCentralDiskSpace:
                        DiskStatus diskStatusCentral = new DiskStatus("C:\\");
                        diskStatusCentral.Refresh();
                        DiskSpaceMonitor spaceStatusCentral = new DiskSpaceMonitor(200, DiskSpaceUnit.Gigabyte);
                        spaceStatusCentral.InstanceId = id;
                        return spaceStatusCentral.FillOptions(alert.ReportOptions, diskStatusCentral);

                    case AlertType.SystemCrdFileSize:
                        // A fixed size is passed to the monitor here; no file is measured.
                        long CrdSize = 12468540014; // 12469 MB
                        CrdSizeMonitor CrdResult = new CrdSizeMonitor(200, DiskSpaceUnit.Gigabyte);
                        CrdResult.InstanceId = id;
                        return CrdResult.FillOptions(alert.ReportOptions, CrdSize); 

                    case AlertType.SystemDataTampering:
                        // The tampering, central connectivity and SQL connectivity samples each
                        // pass a constant true as the checked result.
                        bool TamperResult = true;
                        CrdTamperingMonitor tamper = new CrdTamperingMonitor();
                        tamper.InstanceId = id;
                        return tamper.FillOptions(alert.ReportOptions, TamperResult);

                    case AlertType.SystemConnectivityCentral:
                        bool canConnect = true;
                        ConnectivityMonitorCentral centralConn = new ConnectivityMonitorCentral();
                        // Unlike the other samples, this monitor is given no InstanceId before
                        // FillOptions.
                        return centralConn.FillOptions(alert.ReportOptions, canConnect);

                    case AlertType.CustomSql:
                        // The fake reader carries a result of 12 and a message. With TriggerLimit
                        // set to 4 below, the sample result is three times the limit.
                        var info = new FakeSqlDataReader(12, "This is a custom message returned from the script execution as a second column");

                        var customSql = new SelsaRen.Comply.Shared.Alerts.Monitors.CustomSqlAlertMonitor();
                        // The query is stored on the monitor but not run here; FillOptions
                        // receives the fixed values in info.
                        customSql.CustomSql = @"select count(*)
from information_schema.tables
where table_type='base table';";
                        customSql.TriggerLimit = 4;
                        customSql.InstanceId = auditingId;

                        return customSql.FillOptions(alert.ReportOptions, info);

					case AlertType.SystemConnectivitySql:
						bool connectionResult = true;
                        SqlConnectivityMonitor sqlConn = new SqlConnectivityMonitor();
                        sqlConn.InstanceId = auditingId;
                        return sqlConn.FillOptions(alert.ReportOptions, connectionResult);

                    case AlertType.BeforeAfterData:
                        BeforeAfterAuditEventMonitor sampleBeforeAfterMonitor = new BeforeAfterAuditEventMonitor();
                        // As in the data branch, the monitor keeps a Clone() of the report
                        // options, while FillOptions gets the original.
                        sampleBeforeAfterMonitor.ReportOptions = alert.ReportOptions.Clone();
                        // One Equals condition lists two values, Table_A and Table_B, for
                        // TableName.
                        Condition sampleBeforeAfterCondition = new Condition()
                        {
                            PropertyName = _<BeforeAfterAuditEvent>.GetName(p => p.TableName),
                            MatchingOperation = MatchingOperation.Equals,
                            Values = new List<object>() { "Table_A", "Table_B" }
                        };
                        sampleBeforeAfterMonitor.AlertConditions = new List<Condition>() { sampleBeforeAfterCondition };
                        sampleBeforeAfterMonitor.InstanceId = auditingId;

                        BeforeAfterAuditEvent baEvent = new BeforeAfterAuditEvent()
                        {
                            ApplicationName = "SQL Server Management Studio",
                            ClientHostName = "SomeHost",
                            DatabaseName = "AdventureWorks",
                            ServerName = auditingId.Name.AccessName,
                            Id = Guid.NewGuid(),
                            LoginName = "DBAdmin",
                            ObjectName = "Table1",
                            Operation = OperationType.Insert,
                            SchemaName = "dbo",
                            StartTime = DateTimeOffset.Now,
                            Success = true,
                            TextData = "INSERT INTO Table1 VALUES('test')",
                            Rows = new BeforeAfterRow[] 
                            {
                                new BeforeAfterRow()
                                {
                                    // The single row holds two column changes: Column1 goes from
                                    // the string "null" (not a null reference) to "Test", and
                                    // Column2 goes from "2" to "3".
                                    Id = Guid.NewGuid(),
                                    Values = new BeforeAfterValue[]
                                    {
                                        new BeforeAfterValue()
                                        {
                                            Column = "Column1",
                                            BeforeValue = "null",
                                            Value = "Test"
                                        },
                                        new BeforeAfterValue()
                                        {
                                            Column = "Column2",
                                            BeforeValue = "2",
                                            Value = "3"
                                        }
                                    }
                                }
                            }
                        };
                        return sampleBeforeAfterMonitor.FillOptions(alert.ReportOptions, baEvent);

                    default:
                        // An unlisted type throws with "type" as the parameter name and the type
                        // as the actual value, and the catch turns that into a preview message.
                        throw new ArgumentOutOfRangeException("type", type, null);
                }
            }
            catch (Exception ex)
            {
                // The text is the prefix plus only ex.Message; the stack and any inner exception
                // are dropped.
                string msg = string.Format("Unable to generate preview: {0}", ex.Message);

                // Only UserTitle and UserSummary are set, both to the same text; every other
                // property keeps its default.
                return new AlertReportOptions()
                {
                    UserTitle = msg,
                    UserSummary = msg,
                };
            }
        }

        /// <summary>
        /// Fake class to simulate return of the SQL Server script result from a data reader
        /// </summary>
        public class FakeSqlDataReader
        {
            /// <summary>
            /// Message is optional and stays null when omitted; the custom SQL sample passes both
            /// values.
            /// </summary>
            public FakeSqlDataReader(long result, string message = null)
            {
                this.Result = result;
                this.Message = message;
            }

            public string Message { get; set; }
            public long Result { get; set; }
        }
    }
}
