/*
 * Checks measurement results against fixed thresholds or statistical baselines, counts repeated
 * breaches per result and key, and once enough have built up stores an alert and runs the action
 * profile attached to the measurement. CheckAlert uses dynamic dispatch to reach the HasAlert
 * overload for the result's runtime type; composite results fan out into SimpleResult checks.
 * ProcessAlert keeps an AlertCounter per result and key in the singleton's shared dictionary and
 * calls RaiseAlert when the count equals the number needed for the configured threshold counter
 * and period. RaiseAlert saves the alert, sends emails, then runs the other actions in order on a
 * background task, stopping at the first failure. The Test methods run one action or SNMP trap
 * outside this flow.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Mail;
using SelsaRen.Monitor.Core;
using SelsaRen.Monitor.Core.Measurements;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitoring.SNMP;

namespace SelsaRen.Monitor.Scheduler
{
    /// <summary>
    /// Singleton. The static helpers below reach the shared counter dictionary through Instance, so
    /// every check in the process adds to the same breach counts.
    /// </summary>
    public class Alerter
    {
        /// <summary>
        /// Built on first access to Instance; Lazy&lt;T&gt; with its default mode runs the factory
        /// only once, even under concurrent first access.
        /// </summary>
        private static readonly Lazy<Alerter> m_instance = new Lazy<Alerter>(() => new Alerter());

        /// <summary>
        /// Pending breach counters keyed by result and key. ProcessAlert adds entries, a
        /// non-breaching SimpleResult or RemoveAlert removes them, and ResetAlertCounter clears
        /// them all. A concurrent dictionary is used because checks and resets may run on different
        /// threads.
        /// </summary>
        private ConcurrentDictionary<AlertKey, AlertCounter> m_alerts = new ConcurrentDictionary<AlertKey, AlertCounter>();

        /// <summary>
        /// Compared with the measurement's AlertOperator character. Only '&lt;' reverses the
        /// comparison; any character other than '&lt;' or '=' is handled like '&gt;'.
        /// </summary>
        internal const char OPERATOR_EQUALS = '=';

        internal const char OPERATOR_GREATER_THAN = '>';

        internal const char OPERATOR_LESS_THAN = '<';

        /// <summary>
        /// The checks use this order and stop at the first threshold that is breached, so the most
        /// severe matching level wins.
        /// </summary>
        private static List<AlertSeverity> s_severities = new List<AlertSeverity> { AlertSeverity.High, AlertSeverity.Medium, AlertSeverity.Low };

        public static Alerter Instance
        {
            get
            {
                return m_instance.Value;
            }
        }

        /// <summary>
        /// Replaces each tag with the value at the same index, in order; a null value becomes an
        /// empty string. actionTagValues must be at least as long as actionTags. Because the
        /// replacements run in sequence, a value that contains a later tag is replaced as well.
        /// Newlines become spaces so the command stays on one line for cmd /c. Example: with tag
        /// "{M}" and value "srv1", "echo {M}" becomes "echo srv1".
        /// </summary>
        public string ReplaceCommand(string command, string[] actionTags, string[] actionTagValues)
        {
            for (int i = 0; i < actionTags.Length; i++)
            {
                string tag = actionTags[i];
                string value = actionTagValues[i];

                command = command.Replace(tag, value ?? "");
            }
            command = command.Replace("\n", " ");
            return command;
        }

        /// <summary>
        /// Executes alert action with test values
        /// </summary>
        /// <param name="action">Action to execute</param>
        /// <param name="errors">Action execution validation errors if any</param>
        /// <param name="paramValues">Action tags replacement values</param>
        /// <param name="sourceId">Source identifier</param>
        /// <returns>true if action execution is successful; otherwise false</returns>
        public bool TestAlertAction(MonitorAlertAction action, out string errors, string[] paramValues, Guid? sourceId = null)
        {
            // Without a sourceId the source stays null and is passed as null to the executor.
            MonitorSourceDesc source = null;
            if (sourceId != null)
            {
                source = MonitorCache.Cache.SourceDescs.GetById<MonitorSourceDesc>(sourceId);
            }

            // A missing array is sized to the tag list, with every entry null, so every tag except
            // the backup path is replaced by an empty string.
            if(paramValues == null)
            {
                paramValues = new string[AlertActionTags.ActionTags.Length];
            }

            // Set backup path tag value
            paramValues[paramValues.Length - 1] = ServiceOptions.Instance.DefaultPath;

            // waitforexecute is true here, so a SQL action commits its transaction. For commands,
            // errors receives any stderr output.
            bool success = ExecuteAlertAction(source, paramValues, action, out errors, true);
            if (!success)
            {
                Logger.Error("Failed to execute alert action: {0}", action.ActionText);
            }

            return success;
        }

        /// <summary>
        /// Executes a test SNMP trap with a configured SNMP settings
        /// </summary>
        /// <param name="snmpSettings">Configured settings</param>
        /// <returns>True - if the test SNMP trap was successfully sent, otherwise false</returns>
        public bool TestSnmpTrap(MonitorSnmpSettings snmpSettings)
        {
            // No alert data is passed, so ExecuteSnmpTrap sends a plain test trap. Exceptions it
            // logs and rethrows reach the caller of this method.
            bool success = ExecuteSnmpTrap(snmpSettings);
            if (!success)
            {
                Logger.Error("Failed to execute snmp trap: {0}", snmpSettings.Name);
            }

            return success;
        }

        /// <summary>
        /// Entry point for each measured result. A null result is ignored. The dynamic cast makes
        /// the runtime pick the HasAlert overload for the result's actual type. Any exception,
        /// including a binder error when no overload matches, is logged and not rethrown.
        /// </summary>
        internal void CheckAlert(ResultBase result)
        {
            try
            {
                if (result == null)
                {
                    return;
                }

                HasAlert((dynamic)result, null);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        #region GenerateAlert

        /// <summary>
        /// Replaces the tags in the action text, then routes by action type. Only command and SQL
        /// actions are executed here. Any other type returns false with errors left null.
        /// waitforexecute only affects SQL actions.
        /// </summary>
        private static bool ExecuteAlertAction(MonitorSourceDesc source, string[] paramValues, MonitorAlertAction action, out string errors, bool waitforexecute = true)
        {
            string command = Instance.ReplaceCommand(action.ActionText, AlertActionTags.ActionTags, paramValues);
            bool success = false;
            errors = null;
            switch (action.ActionType)
            {
                case AlertActionType.ExecuteCommmand:
                    success = ExecuteExternalProcess(source, command, out errors);
                    break;
                case AlertActionType.ExecuteSql:
                    success = ExecuteSQLCommand(source, command, waitforexecute);
                    break;
                default:
                    break;
            }

            return success;
        }

        /// <summary>
        /// Loads the alert's source and measurement once and builds a single tag-value array shared
        /// by every action. The actions run in the order given. SNMP actions use the cached
        /// settings whose key equals the action's SnmpSettingsId. Types not handled are skipped
        /// without counting as a failure. The first action that returns false stops the rest. An
        /// exception thrown by a helper also stops the queue and is logged here with the profile id
        /// of the first action.
        /// </summary>
        private static void ExecuteAlertActions(List<MonitorAlertAction> actions, double? value, MonitorAlert alert)
        {
            MonitorAlertAction lastExecutedAction = null;
            try
            {
                MonitorSourceDesc source = MonitorCache.Cache.SourceDescs.GetById<MonitorSourceDesc>(alert.SourceId);
                MonitorMeasurement metric = MonitorCache.Cache.Measurments.GetById<MonitorMeasurement>(alert.MeasurementId);

                string[] paramValues = GetParamValues(value, alert, source, metric);

                foreach (MonitorAlertAction action in actions)
                {
                    lastExecutedAction = action;
                    string errors = null;
                    bool success = false;
                    switch (action.ActionType)
                    {
                        case AlertActionType.SendSNMPTrap:
                            success = ExecuteSnmpTrap(MonitorCache.Cache.SnmpSettings.FirstOrDefault(i => i.Key == action.SnmpSettingsId).Value, source, value, alert, metric);
                            break;
                        case AlertActionType.ExecuteCommmand:
                        case AlertActionType.ExecuteSql:
                            success = ExecuteAlertAction(source, paramValues, action, out errors);
                            break;
                        default:
                            continue;
                    }

                    if (!success)
                    {
                        Logger.Error("Failed to execute alert action: {0} stopping the execution queue", action.ActionText);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error appeared during alert action profile execution: {0}", actions.First().ProfileId);
                if (lastExecutedAction != null)
                {
                    Logger.Error("Failed to execute alert action: {0}. Stopping the execution queue", lastExecutedAction.ActionText);
                }

                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Runs the text through cmd.exe with /v (delayed variable expansion) and /c (run, then
        /// exit), in a hidden window. Any text written to stderr makes the result false and is
        /// returned in errors. A null process counts as success. Exceptions are logged and
        /// rethrown.
        /// </summary>
        private static bool ExecuteExternalProcess(MonitorSourceDesc source, string command, out string errors)
        {
            try
            {
                Process proc = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = "cmd.exe",
                    Arguments = $"/v /c {command}",
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                });

                errors = null;
                if (proc != null)
                {
                    // Standard output is read asynchronously and stderr is read to the end before
                    // WaitForExit, so neither redirected pipe can fill up and block the child
                    // process while this thread waits.
                    proc.BeginOutputReadLine();
                    errors = proc.StandardError.ReadToEnd();

                    proc.WaitForExit();

                    if (!string.IsNullOrEmpty(errors))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to execute command: {0}", command);
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns true or throws. When value, alert and metric are all null it sends a bare test
        /// trap with only the connection settings. Otherwise it needs source, metric, alert and
        /// value all set to build the trap fields. The stored Version number is cast to the
        /// library's ProtocolVersion.
        /// </summary>
        private static bool ExecuteSnmpTrap(MonitorSnmpSettings snmnpSettings, MonitorSourceDesc source = null, double? value = null, MonitorAlert alert = null, MonitorMeasurement metric = null)
        {
            try
            {
                // Test SNMP trap Or Generating a SNMP alert with no alert data
                if (value == null && alert == null && metric == null)
                {
                    // Send Test SNMP trap
                    SNMPMessenger.Trap(snmnpSettings.Ip, snmnpSettings.Port, snmnpSettings.Community, (ProtocolVersion)snmnpSettings.Version);
                }
                else
                {
                    // TimeRaised is formatted with the invariant culture so the trap text does not
                    // depend on the host's regional settings.
                    SNMPMessenger.Trap(new TrapInfo
                    {
                        Machine = source.MachineName,
                        Instance = source.ServerName,
                        Device = source.DeviceName,
                        Database = source.DatabaseName,
                        Metric = metric.Caption,
                        MetricDescription = metric.Description,
                        Value = value.Value.ToString(),
                        TimeStamp = alert.TimeRaised.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        Severity = alert.Severity.ToString(),
                        Description = alert.Description,
                        Comments = alert.Comment,
                    }, snmnpSettings.Ip, snmnpSettings.Port, snmnpSettings.Community, (ProtocolVersion)snmnpSettings.Version);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to execute SNMP trap: {0}", snmnpSettings.Name);
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Resolves the target server and database from the source's ids. Then it runs the query
        /// inside a transaction, which is committed when waitforexecute is true and rolled back
        /// otherwise. Query errors are logged and rethrown. The using block disposes the connection
        /// on both paths.
        /// </summary>
        private static bool ExecuteSQLCommand(MonitorSourceDesc source, string query, bool waitforexecute)
        {
            MonitorServer server = MonitorCache.Cache.Servers.GetById<MonitorServer>(source.ServerId);
            MonitorDatabase database = MonitorCache.Cache.Databases.GetById<MonitorDatabase>(source.DatabaseId);

            //If the server or the database is not specified for the source
            if (server == null && database == null)
            {
                //Check that source is machine. Inform the user about the missing data
                if (source.Type != MonitoredObjectType.Machine && source.Type != MonitoredObjectType.ScheduledJobs)
                {
                    Logger.Error("Unable to execute command: \"{0}\". Server or database not specified", query);
                    return false;
                }

                // A machine-level source may only use its machine's server when exactly one is
                // registered. With none, or with several, no target can be chosen and false is
                // returned.
                IEnumerable<MonitorServer> machineServers = MonitorCache.Cache.Servers.GetAllByParent(source.MachineId.Value);
                if (machineServers.IsNullOrEmpty() || machineServers.Count() > 1)
                {
                    Logger.Error("Unable to execute command: \"{0}\". Server or database not specified. More than one server is added for selected machine: {1}", query, source.MachineName);
                    return false;
                }

                server = machineServers.First();
            }

            using (ServerConnection connection = SharedHelpers.GetOpenServerConnection(server, database, false, 0, true))
            {
                try
                {
                    using (var trans = connection.BeginTransaction())
                    {
                        connection.Execute(query, transaction: trans);
                        //Commit transaction only if it is ok to wait for alert action to execute
                        if (waitforexecute)
                        {
                            trans.Commit();
                        }
                        else
                        {
                            //Otherwise rollback the transaction
                            trans.Rollback();
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error("Failed to execute sql query: {0}", query);
                    Logger.Exception(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns null when baseline alerting is off or no baselines are cached, and GetThreshold
        /// then skips every severity. resultKey narrows the match to the wait type with that name.
        /// If no wait type has that name, as with a null key, baselines of any wait type may match.
        /// A null DayOfWeek or HourOfDay matches any day or hour. Example: a result measured on a
        /// Tuesday at 14:20 matches a baseline with DayOfWeek 2 and HourOfDay 14. The first match
        /// found in the cache is used.
        /// </summary>
        private static MonitorBaselineValue GetBaseLine(SimpleResult result, string resultKey)
        {
            if (!result.Config.AlertUsingBaselines || MonitorCache.Cache.BaselineValues.IsNullOrEmpty())
            {
                return null;
            }

            var waitType = MonitorCache.Cache.WaitTypes.Values.FirstOrDefault(i => i.WaitTypeName == resultKey);

            return MonitorCache.Cache.BaselineValues.Values.FirstOrDefault(
                i => i.SourceId == result.Config.Source.Id &&
                i.MeasurementId == result.Config.MeasurmentDesc.Id &&
                (waitType == null || i.WaitTypeId == waitType.Id) &&
                (i.DayOfWeek == null || i.DayOfWeek == (int)result.MeasuredAt.DayOfWeek) &&
                (i.HourOfDay == null || i.HourOfDay == result.MeasuredAt.Hour)
                );
        }

        /// <summary>
        /// Builds values whose positions must match AlertActionTags, because ReplaceCommand pairs
        /// tags and values by index. Server details are only loaded for server and database
        /// sources, so other sources leave the instance, user and password entries null. The stored
        /// password is decrypted only when it is not empty. A null value gives an empty string, and
        /// TimeRaised is formatted with the current culture.
        /// </summary>
        private static string[] GetParamValues(double? value, MonitorAlert alert, MonitorSourceDesc source, MonitorMeasurement metric)
        {
            MonitorServer server = null;

            // If the source for the alert is either a server or a database its instance information should be added to the script
            if (source.Type == MonitoredObjectType.Server || source.Type == MonitoredObjectType.Database)
            {
                server = MonitorCache.Cache.Servers.GetById<MonitorServer>(source.ServerId);
            }

            string pass = server?.Password;

            // assign tag values; order should match order within AlertActionTags 
            return new String[]{
                    source.MachineName,
                    source.ServerName,
                    source.DatabaseName,
                    server != null ? server.GetServerFullName() : null,
                    server != null ? server.Username : null,
                    !pass.IsNullOrEmpty() ? server.Password.DecryptPassword() : null,
                    alert.Severity.ToString(),
                    alert.TimeRaised.ToString(),
                    value.ToString(),
                    metric.Caption,
                    null,
                    ServiceOptions.Instance.DefaultPath//Path for backup
                };
        }

        /// <summary>
        /// Converts the threshold counter into the number of breaching results needed. A counter of
        /// 0 means the first breach raises the alert. Example: counter 300 with period 60 gives
        /// 300/60 + 0 + 1 = 6. Counter 150 gives 2.5 + 1 + 1 = 4.5, truncated to 4. Counter 30
        /// gives 0.5 + 0 + 1, truncated to 1, because the extra 1 is only added when the counter is
        /// above the period and not a multiple of it.
        /// </summary>
        private static int GetRequiredNumbersOfAlerts(ResultBase result)
        {
            double maxWaitTime = result.Config.AlertThresholdCounter;
            if (maxWaitTime == 0)
            {
                return 1;
            }

            double period = result.Config.Period;
            double adder = maxWaitTime > period && maxWaitTime % period > 0 ? 1d : 0d;
            return (int)((maxWaitTime) / period + adder + 1);
        }

        /// <summary>
        /// In baseline mode the threshold is average plus or minus standard deviation times the
        /// severity's integer value, clamped at 0. It moves above the average for '&gt;' and below
        /// it for '&lt;'. Example: average 100, deviation 10 and a severity value of 2 give 120 for
        /// '&gt;' and 80 for '&lt;'. A missing baseline gives null, so that severity is skipped.
        /// Otherwise the fixed value configured for the severity is returned.
        /// </summary>
        static double? GetThreshold(SelsaRen.Monitor.Core.Measurements.MeasurementConfig config, MonitorBaselineValue baseline, AlertSeverity severity)
        {
            double op = config.AlertOperator == OPERATOR_LESS_THAN ? -1 : 1;
            if (config.AlertUsingBaselines)
            {
                if (baseline == null)
                {
                    return null;
                }

                double? average = baseline.Average;
                double? multiplierValue = op * (baseline.StdDeviation * (int)severity);
                double? threshold = average + multiplierValue;
                return Math.Max(threshold.Value, 0);
            }

            switch (severity)
            {
                case AlertSeverity.High:
                    return config.AlertThresholdValueHigh;
                case AlertSeverity.Medium:
                    return config.AlertThresholdValueMedium;
                case AlertSeverity.Low:
                    return config.AlertThresholdValueLow;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The same result object is reused. Each query wait's id, time, database, handle and
        /// timestamp are copied into it before the SimpleResult check. After the loop the object
        /// holds the last wait's values. ProcessAlert does not store counters for this type, so
        /// each wait is judged on its own.
        /// </summary>
        private static void HasAlert(QueryWaitsResult result, string resultKey)
        {
            foreach (MonitorQueryWaits wait in result.Queries)
            {
                result.Id = wait.Id;
                result.Value = wait.WaitTime;
                result.CurrentDatabaseName = wait.DatabaseName;
                result.CurrentHandle = wait.SqlHandle;
                result.MeasuredAt = wait.MeasuredAt;
                HasAlert((SimpleResult)result, resultKey);
            }
        }

        /// <summary>
        /// Deadlocks use the plain value check; ProcessAlert treats every deadlock breach as a
        /// single untracked alert.
        /// </summary>
        static void HasAlert(DeadlocksResult result, string resultKey)
        {
            HasAlert((SimpleResult)result, resultKey);
        }

        /// <summary>
        /// Skips results with no config, no value or alerting disabled. For '&lt;', op is -1 and
        /// both sides are negated, so "greater than" becomes "less than". Example, '&gt;' with
        /// thresholds 90/70/50 and value 75: High fails, Medium passes, so Medium is processed.
        /// Example, '&lt;' with thresholds 10/30/50 and value 40: -40 &gt; -10 and -40 &gt; -30
        /// fail, -40 &gt; -50 passes, so Low is processed. '=' needs exact equality.
        /// </summary>
        static void HasAlert(SimpleResult result, string resultKey)
        {
            if (result?.Config == null || result.Value == null || !result.Config.AlertEnabled)
            {
                return;
            }
            double op = result.Config.AlertOperator == OPERATOR_LESS_THAN ? -1 : 1;
            var baseline = GetBaseLine(result, resultKey);
            bool alert = false;

            foreach (AlertSeverity? severity in s_severities)
            {
                var threshold = GetThreshold(result.Config, baseline, severity.Value);
                if (threshold == null)
                {
                    continue;
                }
                if (result.Config.AlertOperator != OPERATOR_EQUALS && result.Value * op > threshold * op ||
                   result.Config.AlertOperator == OPERATOR_EQUALS && result.Value == threshold)
                {
                    ProcessAlert(severity.Value, result, resultKey);
                    alert = true;
                    break;
                }
            }

            // A non-breaching value drops any pending counter, so breaches must come one after
            // another to reach the required count.
            if (!alert)
            {
                AlertCounter alertCounter;
                AlertKey alertKey = new AlertKey { Result = result, Key = resultKey };
                Instance.m_alerts.TryRemove(alertKey, out alertCounter);
            }
        }

        /// <summary>
        /// Each inner result is dispatched by its runtime type with a null key; the key passed in
        /// is not used.
        /// </summary>
        private static void HasAlert(CombinedResult result, string resultKey)
        {
            foreach (ResultBase r in result.Values)
            {
                HasAlert((dynamic)r, null);
            }
        }

        /// <summary>
        /// Each wait type is checked under its own name, so counters and baseline lookups stay
        /// separate per wait type.
        /// </summary>
        static void HasAlert(WaitStatsResult result, string resultKey)
        {
            foreach (KeyValuePair<string, SimpleResult> kv in result.Values)
            {
                HasAlert(kv.Value, kv.Key);
            }
        }

        /// <summary>
        /// With a threshold counter of 0, every reported change raises a High alert and nothing
        /// else is checked. Otherwise a value that differs from the High threshold value counts
        /// toward a High alert. A value equal to it drops the pending counter.
        /// </summary>
        static void HasAlert(ChangedResult result, string resultKey)
        {
            if (!result.Config.AlertEnabled)
            {
                return;
            }

            if (result.Config.AlertThresholdCounter == 0 && result.ResultChanged)
            {
                ProcessAlert(AlertSeverity.High, result, resultKey);
                return;
            }
            else if (result.Config.AlertThresholdCounter == 0)
            {
                return;
            }

            if (result.Value != result.Config.AlertThresholdValueHigh)
            {
                ProcessAlert(AlertSeverity.High, result, resultKey);
            }
            else if (result.ResultChanged && result.Value == result.Config.AlertThresholdValueHigh && result.Config.AlertThresholdValueLow > 0)
            {
                //remove alert at normal checks with 0 at alert threshold counter to prevent alert jumping from high to normal
                var thresholdCounter = result.Config.AlertThresholdCounter;
                // Setting the counter to 0 makes ProcessAlert treat the Low alert as a single
                // alert: a fresh untracked counter with a required count of one. The Low alert is
                // only raised when the removed counter shows a High alert was raised. The second
                // RemoveAlert ensures no counter is left. The finally block restores the
                // configured counter even if raising throws.
                result.Config.AlertThresholdCounter = 0;
                try
                {
                    var counter = RemoveAlert(result, resultKey);
                    if (counter != null && counter.AlertHighRaised)
                    {
                        ProcessAlert(AlertSeverity.Low, result, resultKey);
                    }
                    RemoveAlert(result, resultKey);
                }
                finally
                {
                    result.Config.AlertThresholdCounter = thresholdCounter;
                }
            }
            else
            {
                RemoveAlert(result, resultKey);
            }
        }

        /// <summary>
        /// Clears every pending streak, so the next breach of any result starts counting from zero.
        /// </summary>
        internal void ResetAlertCounter()
        {
            Instance.m_alerts.Clear();
        }

        /// <summary>
        /// Returns the removed counter, or null when none was pending.
        /// </summary>
        private static AlertCounter RemoveAlert(ResultBase result, string key)
        {
            AlertKey alertKey = new AlertKey { Result = result, Key = key };
            AlertCounter alert;
            Instance.m_alerts.TryRemove(alertKey, out alert);
            return alert;
        }

        /// <summary>
        /// Adds one breach at the given severity to the counter for this result and key. New
        /// counters are not stored for query waits, deadlocks, or change results with a zero
        /// counter, so those are always evaluated on a fresh counter. The required count is
        /// recalculated on every call, so configuration changes take effect at once. The alert is
        /// raised only when the count equals the required number exactly. Raising does not remove
        /// the entry here.
        /// </summary>
        private static void ProcessAlert(AlertSeverity severity, ResultBase result, string resultKey)
        {
            AlertKey alertKey = new AlertKey { Result = result, Key = resultKey };
            AlertCounter alert = null;
            var singleAlert = (result is ChangedResult && result.Config.AlertThresholdCounter == 0) || result is DeadlocksResult;
            if (!Instance.m_alerts.TryGetValue(alertKey, out alert))
            {
                alert = new AlertCounter();
                //don't track the jobs with zero wait or changed results type duration
                if (!(result is QueryWaitsResult || singleAlert))
                {
                    Instance.m_alerts[alertKey] = alert;
                }
            }
            alert.RequiredNumberOfAlerts = GetRequiredNumbersOfAlerts(result);
            alert.AddAlert(severity);
            if (alert.NumberOfAlerts() == alert.RequiredNumberOfAlerts && alert.HasAlert() != AlertSeverity.None)
            {
                RaiseAlert(alertKey, alert);
            }

        }

        /// <summary>
        /// Collects the profile's enabled non-email actions, sorted by OrderNumber. The list is
        /// built before the task starts, and the task is not awaited, so the caller returns without
        /// waiting for commands, SQL or traps. Exceptions inside the task are caught by
        /// ExecuteAlertActions.
        /// </summary>
        private static void ProcessAlertActions(Guid alertProfileID, double? value, MonitorAlert alert)
        {
            var actions = MonitorCache.Cache.AlertActions.Values.Where(a => a.ProfileId == alertProfileID && a.Enabled && a.ActionType != AlertActionType.SendEmail).OrderBy(a => a.OrderNumber).ToList();

            if (actions.IsNullOrEmpty())
            {
                return;
            }

            //Run in a different thread
            Task.Run(() =>
            {
                ExecuteAlertActions(actions, value, alert);
            });
        }

        /// <summary>
        /// Builds the alert from the triggering result: time from when it was measured, severity
        /// from the counter's LowestLevelAlert, and a description generated by the result. The
        /// alert is saved before any action runs. The value is null when the result is not a
        /// SimpleResult. Email actions are handled here one by one. All other action types are
        /// passed to ProcessAlertActions.
        /// </summary>
        private static void RaiseAlert(AlertKey key, AlertCounter alert)
        {
            MonitorAlert persistedAlert = new MonitorAlert
            {
                Id = Guid.NewGuid(),
                SourceId = key.Result.Config.Source.Id,
                MeasurementId = key.Result.Config.MeasurmentDesc.Id,
                MeasuredValueId = key.Result.Id,
                Name = String.Empty,
                Checked = false,
                State = AlertState.NotFixed,
                Comment = null,
                UserResolved = String.Empty,
                TimeRaised = key.Result.MeasuredAt,
                Severity = alert.LowestLevelAlert,
                Description = key.Result.GenerateDescription()
            };

            MonitorDatabaseManager.Instance.AddAlerts(persistedAlert);

            //Alert value
            double? value = (key.Result as SimpleResult)?.Value;

            //Alert actions
            if (key.Result.Config.AlertActionProfileId != null)
            {
                var alertProfileID = (Guid)key.Result.Config.AlertActionProfileId;
                // Email actions are not sorted by OrderNumber; each one is validated and sent on
                // its own.
                var emailActions = MonitorCache.Cache.AlertActions.Values.Where(a => a.ProfileId == alertProfileID && a.Enabled && a.ActionType == AlertActionType.SendEmail).ToList();

                if (emailActions.Any())
                {
                    foreach (var action in emailActions)
                    {
                        SendInstantAlertEmail(value, persistedAlert, action);
                    }
                }

                ProcessAlertActions(alertProfileID, value, persistedAlert);
            }
        }

        /// <summary>
        /// Checks the action's email rules, then resolves the email profile and its SMTP settings
        /// and builds the body on the calling thread. Only the send runs on a background task.
        /// Errors while preparing the email are logged and do not stop the caller's other actions.
        /// </summary>
        private static void SendInstantAlertEmail(double? value, MonitorAlert newAlert, MonitorAlertAction alertAction)
        {
            try
            {
                if (!ValidateInstantEmailAlert(newAlert, alertAction))
                {
                    return;
                }

                MonitorEmailProfile email = MonitorCache.Cache.EmailProfiles.GetById<MonitorEmailProfile>(alertAction.EmailProfileId.Value);

                //Get The smtp settings for the email profile
                MonitorSmtpSettings settings = MonitorCache.Cache.SMTPSettings.GetById<MonitorSmtpSettings>(email.SmtpSettingsId);
                //Email sender based on settings
                EmailSender mailer = new EmailSender(settings);

                string body = mailer.GenerateInstantMailBody(newAlert.MeasurementId, newAlert, value);
                Task.Run(() => {
                    mailer.SendMail(email.ToAddress, email.CcAddress, "SelsaRen Monitor alert", body);
                });

            }
            catch (Exception ex)
            {
                Logger.Error("Error appeared while sending alert email: {0}", ex.Message);
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Returns false when the action's frequency is Ignore or it has no email profile.
        /// Otherwise it returns true only if the action opts in to the alert's severity. Example:
        /// an action with only EmailHighAlerts set returns false for a Medium alert.
        /// </summary>
        private static bool ValidateInstantEmailAlert(MonitorAlert newAlert, MonitorAlertAction alertAction)
        {
            //check if ignore
            if (alertAction.EmailFrequencyType == EmailFrequencyType.Ignore)
            {
                return false;
            }

            //check email profile
            if (alertAction.EmailProfileId == null)
            {
                return false;
            }

            //check alert severity
            if ((alertAction.EmailHighAlerts && newAlert.Severity == AlertSeverity.High) ||
                (alertAction.EmailMediumAlerts && newAlert.Severity == AlertSeverity.Medium) ||
                (alertAction.EmailLowAlerts && newAlert.Severity == AlertSeverity.Low))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
