/*
 * Keeps an in-memory list of alert rules and edits those rules inside each instance's
 * configuration. Each editing method fetches the instance configurations from
 * Communication.Instance and changes the alert lists of the configs whose SessionInfo matches the
 * alert's servers. It pushes each changed config back with UpdateConfiguration and then calls
 * RefreshAlerts, which clears AlertsManagementList and rebuilds it, merging entries that share an
 * Id across instances into one wrapper. Import and export move rule lists through XML files, and
 * import raises AlertRulesUpdated so a handler can supply servers for queued rules. The private
 * summary helpers turn an alert into indented SummaryItemWrapper lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.UI.Shared.Classes;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.Summary;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement
{
    /// <summary>
    /// Alerts/Notifications module view model
    /// </summary>
    public partial class AlertsManagementViewModel
    {
        /// <summary>
        /// All existing alerts
        /// </summary>
        public List<AlertsManagementWrapper> AlertsManagementList = new
           List<AlertsManagementWrapper>();

        /// <summary>
        /// Event raised on import of alert rules; returns names of newly added servers
        /// </summary>
        public event Func<List<string>> AlertRulesUpdated;

        /// <summary>
        /// Formatted export file name
        /// </summary>
        public string FormatAlertsRules
        {
            get
            {
                // The timestamp is taken on every read, so two reads can yield different names.
                var timeStamp = FileSystem.DateTimeExportFormat();

                // Joins three parts with underscores: a fixed name with its spaces removed, the
                // localized alert-rules caption and the timestamp, so parts P, R and T give
                // "P_R_T". No file extension is added here.
                return string.Format("{0}_{1}_{2}",
                    "SelsaRen Audit".Replace(" ", string.Empty),
                    GuiStrings.AlertRules,
                    timeStamp);
            }
        }

        /// <summary>
        /// Add a new alert or update existing alert
        /// </summary>
        /// <param name="alert">The alert to add or update</param>
        public void AddOrUpdateAlert(AlertsManagementWrapper alert)
        {
            List<ConfigurationInfo> instanceConfigs =
                GetInstanceConfigs();

            // With no configurations nothing is saved and the list is not refreshed either.
            if (instanceConfigs == null) return;

            // The wrapper's Servers holds where the rule is saved now, and the monitor's Servers
            // holds where it should be. For example, wrapper servers {A, B} and monitor servers
            // {B, C} put only A in this list, while B and C are saved by the loop below.
            List<InstanceId> serversToRemove = alert.Servers.Except
                (alert.AlertMonitor.Servers).ToList();

            if (serversToRemove.Count() > 0)
                RemoveServersFromAlert(alert, instanceConfigs, serversToRemove);

            foreach (InstanceId server in alert.AlertMonitor.Servers)
            {
                var config = instanceConfigs.FirstOrDefault(p =>
                    p.SessionInfo == server);

                // A server with no fetched configuration is skipped, so the rule is not saved
                // there. DateModified is only stamped when at least one server matches.
                if (config == null) continue;

                alert.AlertMonitor.DateModified = DateTimeOffset.Now;

                // The same monitor object is written into each matching config, replacing any
                // entry there with the same Id.
                AddOrUpdateAlertFromConfig(config, alert.AlertMonitor);
            }
            // The rebuild makes the merged server sets match what was just saved.
            RefreshAlerts();
        }

        /// <summary>
        /// Enable or disable a single alert
        /// </summary>
        /// <param name="alert">The alert name to enable or disable</param>
        /// <param name="enable">Enable(true) or Disable(false) the alert</param>
        public void EnableDisableAlert(AlertsManagementWrapper alert, bool enable)
        {
            // Wrapping one alert in a list keeps a single toggle on the same path as a batch: one
            // configuration fetch and one refresh.
            EnableDisableAlerts(new List<AlertsManagementWrapper>() { alert }, enable);
        }

        /// <summary>
        /// Enable or disable selected alerts
        /// </summary>
        /// <param name="alerts">The alerts name to enable or disable</param>
        /// <param name="enable">Enable(true) or Disable(false) the alert</param>
        public void EnableDisableAlerts(List<AlertsManagementWrapper> alerts, bool enable)
        {
            List<ConfigurationInfo> instanceConfigs =
                GetInstanceConfigs();

            if (instanceConfigs == null) return;

            foreach (var alert in alerts)
            {
                // The loop walks the servers the wrapper lists now, not the monitor's servers, so
                // the flag is written wherever the rule is currently saved.
                foreach (var server in alert.Servers)
                {
                    var config = instanceConfigs.FirstOrDefault(p =>
                        p.SessionInfo == server);

                    if (config != null)
                    {
                        // The monitor is reloaded from each server's own config by AlertId before
                        // the flag is set, so each config gets back its own entry. After the loop
                        // alert.AlertMonitor holds the entry from the last matching server.
                        alert.AlertMonitor = ((ConfigurationBase)config.Config).AlertingConfiguration.Alerts.
                            Find(p => p.Id == alert.AlertId);
                        alert.AlertMonitor.Enabled = enable;
                        alert.AlertMonitor.DateModified =
                            DateTimeOffset.Now;

                        AddOrUpdateAlertFromConfig(config,
                            alert.AlertMonitor);
                    }
                }
            }
            RefreshAlerts();
        }

        /// <summary>
        /// Export alert rules
        /// </summary>
        /// <param name="alertsToExport">Alerts that will be exported</param>
        /// <param name="fileNameToExport">Export file name</param>
        /// <returns>Success or failed message</returns>
        public string ExportAlerts(List<AlertsManagementWrapper> alertsToExport, string fileNameToExport)
        {
            // An empty selection means export every rule currently in AlertsManagementList.
            alertsToExport = alertsToExport.Count == 0 ? AlertsManagementList :
                alertsToExport;

            // The file is opened before the try block, so an error while opening it leaves as an
            // exception rather than as the returned message.
            using (var textWriter = new StreamWriter(fileNameToExport))
            {
                try
                {
                    // The serializer is built from the list's runtime type,
                    // List<AlertsManagementWrapper>, which is the type ImportAlerts reads back.
                    var serializer = new XmlSerializer(alertsToExport.GetType());
                    serializer.Serialize(textWriter, alertsToExport);
                    // An empty string stands for success, the same convention ImportAlerts and the
                    // validation methods use.
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    Logger.Info("An error occurred while exporting alerts");
                    Logger.Exception(ex);

                    // The message gets no plural suffix for exactly one alert and gets "s" for any
                    // other count.
                    var name = alertsToExport.Count == 1 ? string.Empty : "s";

                    return string.Format(GuiStrings.AlertReportsExportFailed, name);
                }
            }
        }

        /// <summary>
        /// Import alert rules
        /// </summary>
        /// <param name="fileNameToImport">Imported file name</param>
        /// <returns>Success or failed message</returns>
        public string ImportAlerts(string fileNameToImport)
        {
            List<ConfigurationInfo> instanceConfigs =
                GetInstanceConfigs();

            using (var textReader = new StreamReader(fileNameToImport))
            {
                try
                {
                    // Reads the same list type that ExportAlerts writes.
                    var serializer = new XmlSerializer(typeof(List<AlertsManagementWrapper>));
                    var deserializer = (List<AlertsManagementWrapper>)serializer.Deserialize(textReader);
                    var imports = new List<AlertsManagementWrapper>();

                    //Change all enum types from int to OperationType
                    foreach (var alert in deserializer)
                    {
                        if (alert.AlertConditionsXml != null)
                        {
                            // Only "Operation" conditions whose first value parses as an integer
                            // are converted; every other condition keeps its values as
                            // deserialized.
                            var alerConditions = alert.AlertConditionsXml.ToList().FindAll(c =>
                                c.PropertyName.Equals("Operation") && c.Values.Count > 0 &&
                                int.TryParse(c.Values[0].ToString(), out var value));

                            foreach (var cond in alerConditions)
                            {
                                var intValue = 0;

                                // Each value that parses as an integer is replaced by the enum
                                // value with that number, so "2" becomes (OperationType)2. Values
                                // in the same condition that do not parse are left as they are.
                                for (int i = 0; i < cond.Values.Count; i++)
                                {
                                    if (int.TryParse(cond.Values[i].ToString(), out intValue))
                                    {
                                        try
                                        {
                                            cond.Values[i] = (OperationType)intValue;
                                        }
                                        catch (Exception e)
                                        {
                                            Logger.Exception(e);
                                        }
                                    }
                                }
                            }
                        }

                        //create new ids for imported alerts and set their servers to new ids
                        alert.AlertId = Guid.NewGuid();
                        // Servers read from the file are dropped, and the switch below decides
                        // which servers the rule gets instead.
                        alert.AlertMonitor.Servers.Clear();
                        //switch case for import alerts risk to add existing central alert or local with fake servers
                        switch (alert.AlertMonitor.AlertType)
                        {
                            // These four types are bound to the central instance found among the
                            // configs and saved at once through AddOrUpdateAlert, which also
                            // refreshes the list. They are not queued, so on their own they do not
                            // raise AlertRulesUpdated.
                            case AlertType.SystemDataTampering:
                            case AlertType.SystemCrdFileSize:
                            case AlertType.SystemCentralDiskSpace:
                            case AlertType.SystemConnectivityCentral:
                                var central = instanceConfigs.FirstOrDefault(p => p.SessionInfo.IsCentral);

                                alert.AlertMonitor.Servers.Add(central.SessionInfo);
                                //before add a new alert check if exits on DB and updates it
                                AddOrUpdateAlert(alert);
                                break;
                            // SQL connectivity rules start with the central instance but are also
                            // queued, so they can also receive any servers the handler returns.
                            case AlertType.SystemConnectivitySql:

                                var configCentral = instanceConfigs.FirstOrDefault(p => p.SessionInfo.IsCentral);
                                alert.AlertMonitor.Servers.Add(configCentral.SessionInfo);
                                imports.Add(alert);
                                break;
                            // Every other type is queued with no server yet.
                            default:
                                imports.Add(alert);
                                break;
                        }

                    }

                    //Reload all instances
                    List<string> addedNewServers = null;

                    // The handler runs only when something was queued. With no subscriber the
                    // null-conditional call leaves addedNewServers null.
                    if (imports.Count > 0)
                        addedNewServers = AlertRulesUpdated?.Invoke();

                    // Queued rules are saved with the newly added servers, if any. A rule left with
                    // no server, when no handler is attached or it reports no new servers, has
                    // nowhere to be saved, and the import then reports failure.
                    foreach (var importedAlert in imports)
                    {
                        // Each returned name becomes an InstanceId, and every queued rule gets all
                        // of the returned servers.
                        foreach (var server in addedNewServers ?? new List<string>())
                            importedAlert.AlertMonitor.Servers.Add(
                                new InstanceId(new InstanceName(server, null), false));

                        //before add a new alert check if exits in DB and updates it
                        AddOrUpdateAlert(importedAlert);
                    }

                    // One queued rule left without servers makes the whole import report failure,
                    // even though rules saved earlier in this call, central ones included, stay
                    // saved.
                    if (imports.Any(p => p.AlertMonitor.Servers.Count == 0))
                        return string.Format(GuiStrings.AlertReportsImportFailed,
                            Environment.NewLine, fileNameToImport);

                    return string.Empty;
                }
                catch (Exception e)
                {
                    Logger.Info("An error occurred while importing alerts");
                    Logger.Exception(e);

                    // An exception ends the import at that rule. Rules already saved stay saved,
                    // and the rest of the file is not processed.
                    var unableToImportAlertRulesFrom = string.Format(GuiStrings.AlertReportsImportFailed,
                        Environment.NewLine, fileNameToImport);

                    return unableToImportAlertRulesFrom;
                }
                finally
                {
                    // The finally block runs on success, on the failure return and after an
                    // exception, so the list matches what was saved whichever way the method ends.
                    RefreshAlerts();
                }
            }
        }

        /// <summary>
        /// Load alerts from tables
        /// </summary>
        public void LoadAlertsFromConfigs()
        {
            // Loading is the same rebuild that follows every edit; there is no separate load path.
            RefreshAlerts();
        }

        /// <summary>
        /// Remove alert from the table
        /// </summary>
        /// <param name="alertToRemove">Alert that needs to be removed</param>
        public void RemoveAlertFromConfig(AlertsManagementWrapper alertToRemove)
        {
            // Delegates to the list version, so one removal takes a single fetch and refresh.
            RemoveAlertsFromConfigs(new List<AlertsManagementWrapper>() { alertToRemove });
        }

        /// <summary>
        /// Remove alerts from the table
        /// </summary>
        /// <param name="alertsToRemove">Alerts that needs to be removed</param>
        public void RemoveAlertsFromConfigs(List<AlertsManagementWrapper> alertsToRemove)
        {
            List<ConfigurationInfo> instanceConfigs =
                GetInstanceConfigs();

            if (instanceConfigs == null) return;

            // Removal goes by the wrapper's AlertId on every server the wrapper lists. Servers
            // with no fetched config are skipped.
            foreach (var alert in alertsToRemove)
            {
                //remove alert from DB, servers
                foreach (var server in alert.Servers)
                {
                    var config = instanceConfigs.FirstOrDefault(p =>
                        p.SessionInfo == server);
                    if (config != null)
                    {
                        ((ConfigurationBase)config.Config).AlertingConfiguration.Alerts.RemoveAll(p =>
                            p.Id == alert.AlertId);

                        // A config is pushed once for each alert removed from it.
                        Communication.Instance.UpdateConfiguration(config);
                    }
                }
            }
            RefreshAlerts();
        }

        /// <summary>
        /// Reset system alerts
        /// </summary>
        public void ResetSystemAlerts()
        {
            List<ConfigurationInfo> instanceConfigs =
                GetInstanceConfigs();

            if (instanceConfigs == null) return;

            // In each config every alert whose type appears among the default alert types is
            // removed, whatever its Id. Then the defaults for that instance's session are added,
            // so those types come only from the defaults afterwards.
            foreach (var config in instanceConfigs)
            {
                //remove all distinct alert types to support old DBs and add new
                ((ConfigurationBase)config.Config).AlertingConfiguration.
                    Alerts.RemoveAll(p => AlertsHelper.GetAllDefaultAlerts().
                    Select(g => g.AlertType).Contains(p.AlertType));

                ((ConfigurationBase)config.Config).AlertingConfiguration.Alerts.AddRange(
                    AlertsHelper.GetDefaultAlertsFor(config.SessionInfo));

                // Every fetched config is pushed back, including ones where nothing was removed.
                Communication.Instance.UpdateConfiguration(config);
            }
            RefreshAlerts();
        }

        /// <summary>
        /// Validate if the alert condition is satisfied, if SQL Servers are configured to be audited.
        /// </summary>
        /// <param name="alertMonitor ">Specific alert monitor that should be validated</param>
        /// <returns>Failed message</returns>
        public string SQLServersBeingAuditedValidation(AlertsMonitor alertMonitor)
        {
            List<ConfigurationInfo> instanceConfigs
              = GetInstanceConfigs();
            
            // A null or empty configuration list means auditing has not started, and this is
            // checked before the alert type is looked at.
            if (instanceConfigs == null || !instanceConfigs.Any())
            {
                return string.Format(
                    GuiStrings.AuditingNotStarted, Environment.NewLine);
            }

            // Every type except BeforeAfterData takes the default branch; the two connectivity
            // labels lead to the same check.
            switch (alertMonitor.AlertType)
            {
                case AlertType.SystemConnectivityCentral:
                case AlertType.SystemConnectivitySql:
                default:
                {
                    // Passes when at least one instance has at least one auditing filter
                    // condition.
                    if (!instanceConfigs.Any(p => p.Config.AuditingConfiguration.FilterConditions.Any()))
                    {
                        return string.Format(
                        GuiStrings.SQLServersNotBeingAudited, Environment.NewLine);
                    }
                    return string.Empty;
                }
                case AlertType.BeforeAfterData:
                {
                    // Passes when at least one instance has a before-after configuration that
                    // lists at least one database. A null configuration counts as none.
                    if (!instanceConfigs.Any(p => ((ConfigurationBase)p.Config).BeforeAfterConfiguration != null && ((ConfigurationBase)p.Config).BeforeAfterConfiguration.BeforeAfterDatabases.Any()))
                    {
                        return string.Format(
                            GuiStrings.SQLServersNotBeingBeforeAfterAudited, Environment.NewLine);
                    }
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Validate alerts through configurations
        /// </summary>
        /// <returns>Failed message</returns>
        public string ValidateAlerts()
        {
            // Checks only that configurations can be fetched; the alert rules themselves are not
            // inspected.
            if (Communication.Instance.GetConfigurations() == null)
                return GuiStrings.LoadingConfigurationError;

            return string.Empty;
        }

        #region Private Methods

        /// <summary>
        /// Add or update alert from config
        /// </summary>
        /// <param name="configInfo">Configuration info</param>
        /// <param name="alertMonitor">Alert monitor</param>
        private void AddOrUpdateAlertFromConfig(ConfigurationInfo configInfo,
            AlertsMonitor alertMonitor)
        {
            ((ConfigurationBase)configInfo.Config).AlertingConfiguration.Alerts.RemoveAll(
                p => p.Id == alertMonitor.Id);

            ((ConfigurationBase)configInfo.Config).AlertingConfiguration.Alerts.Add(alertMonitor);

            // After the remove and add, the config holds exactly one entry with this Id, and it is
            // pushed at once.
            Communication.Instance.UpdateConfiguration(configInfo);
        }

       /// <summary>
       /// Gets configurations for all instances that execute Audit Agent service
       /// </summary>
       /// <returns>Configurations</returns>
        private List<ConfigurationInfo> GetInstanceConfigs()
        {
            // Each call asks Communication.Instance again, so each public method works on the list
            // it fetched itself. Callers other than ImportAlerts check the result for null.
            return Communication.Instance.GetConfigurations();
        }

        /// <summary>
        /// Reload all alerts
        /// </summary>
        private void RefreshAlerts()
        {
            //re-load all alerts
            AlertsManagementList.Clear();

            // The list is cleared before the fetch, so a failed fetch leaves it empty rather than
            // stale.
            var instanceConfigs = this.GetInstanceConfigs();

            if (instanceConfigs == null) return;

            foreach (var config in instanceConfigs)
            {
                foreach (var alert in ((ConfigurationBase)config.Config).AlertingConfiguration.Alerts)
                {
                    //add or update alert to central, local
                    if (!AlertsManagementList.Any(p => p.AlertId == alert.Id))
                    {

                        // The first config holding an Id creates the wrapper, so the wrapped
                        // monitor is the one from the earliest config in fetch order.
                        AlertsManagementList.Add(new AlertsManagementWrapper(alert));
                    }
                    else
                    {
                        // Later configs holding the same Id only add their servers. For example,
                        // rule X saved on a central instance and on instance L yields one wrapper
                        // listing servers from both entries.
                        AlertsManagementList.Find(p => p.AlertId == alert.Id)
                            .AddServers(alert.Servers);
                    }
                }
            }
        }

        /// <summary>
        /// Remove specific alert from a specific instance
        /// </summary>
        /// <param name="alert">Alert wrapper</param>
        /// <param name="instanceConfigs">Instance config info</param>
        /// <param name="serversToRemove">Server info</param>
        private void RemoveServersFromAlert(AlertsManagementWrapper alert
            , List<ConfigurationInfo>instanceConfigs, IEnumerable<InstanceId> serversToRemove)
        {
            //remove alert from DB instances which are not selected
            foreach (var server in serversToRemove)
            {
                // Configs are matched by SessionInfo equality, and servers without a config are
                // skipped.
                var config = instanceConfigs.
                    FirstOrDefault(p => p.SessionInfo == server);

                if (config != null)
                {
                    ((ConfigurationBase)config.Config).AlertingConfiguration.Alerts.RemoveAll(p =>
                        p.Id == alert.AlertMonitor.Id);

                    // Entries are removed by the monitor's Id, and each affected config is pushed
                    // at once.
                    Communication.Instance.UpdateConfiguration(config);
                }
            }
        }

        /// <summary>
        /// Set advanced filter conditions summary
        /// </summary>
        /// <param name="AlertConditions">Advanced filter conditions</param>
        /// <returns></returns>
        private string SetAdvancedFilterConditionsSummary(
            IEnumerable<Condition> AlertConditions)
        {
            var summaryOfConditions = new StringBuilder();

            // The conditions text comes from BuildConditionsDescription with the arguments shown
            // and is later split into lines by SetAlertConditionsSummary.
            summaryOfConditions.Append(AlertingExtensions.
                BuildConditionsDescription(AlertConditions, 0, 2));

            //Use case sensitive comparison for all conditions
            if (AlertConditions.Any(c => c.IsCaseSensitive))
            {
                // A blank line and the case-sensitivity note are added once, however many
                // conditions are case sensitive.
                summaryOfConditions.AppendLine();
                summaryOfConditions.AppendLine(
                    GuiStrings.UseCaseSensitiveComparison);
            }
            return summaryOfConditions.ToString();
        }

        /// <summary>
        /// Set summary for alert conditions
        /// </summary>
        /// <param name="alertMonitor">Alert monitor</param>
        /// <param name="summary">Specific summay settings</param>
        /// <param name="summaryOfConditions">Summary of condition text</param>
        /// <returns></returns>
        private SummaryModel SetAlertConditionsSummary(AlertsMonitor alertMonitor, SummaryModel summary, string
            summaryOfConditions)
        {
            // The text is split on Environment.NewLine with empty entries dropped. An empty text
            // yields only the header line and reaches the final return.
            var splitSummaryOfConditions = summaryOfConditions.Split(
                new[] { Environment.NewLine },
                    StringSplitOptions.RemoveEmptyEntries);

            var summaryOfCondition = GuiStrings.SummaryOfCondition;

            // The header goes at level 1 with the short pad, and condition lines go at level 3
            // with the long pad.
            summary.Add(SummaryItem(summaryOfCondition, 1, false));

            foreach (var summaryOfCond in splitSummaryOfConditions)
            {
                switch (alertMonitor.AlertType)
                {
                    // For size alerts the action header and severity line come before the last
                    // condition.
                    case AlertType.SystemCrdFileSize:
                    case AlertType.SystemCentralDiskSpace:
                        //this is the last condition
                        if (splitSummaryOfConditions.Length == 1)
                        {
                            // A single line gives: the condition, a blank line, the action header,
                            // then the severity.
                            summary.Add(SummaryItem(summaryOfCond, 3, true));
                            summary.Add(SummaryItem(string.Empty, 0, false));
                            summary.Add(SummaryItem(string.Format(GuiStrings.SummaryOfAlerAction), 1, false));
                            summary.Add(SummaryItem(string.Format(GuiStrings.SummaryOfSeverityLevel,
                                alertMonitor.ReportOptions.Severity), 3, true));

                            return summary;
                        }

                        // The last line is found by text equality, so an earlier line with the
                        // same text as the last also ends the summary there. Lines "A" and "B"
                        // give: A, blank, action header, severity, B.
                        if (splitSummaryOfConditions.LastOrDefault().Equals(summaryOfCond))
                        {
                            summary.Add(SummaryItem(string.Format(GuiStrings.SummaryOfAlerAction), 1, false));
                            summary.Add(SummaryItem(string.Format(GuiStrings.SummaryOfSeverityLevel,
                                alertMonitor.ReportOptions.Severity), 3, true));
                            summary.Add(SummaryItem(summaryOfCond, 3, true));

                            return summary;
                        }

                        // Lines before the last are each followed by a blank line.
                        summary.Add(SummaryItem(summaryOfCond, 3, true));
                        summary.Add(SummaryItem(string.Empty, 0, false));

                        break;
                    case AlertType.SystemDataTampering:
                    case AlertType.BeforeAfterData:
                    case AlertType.SystemConnectivitySql:
                    default:

                        // For other types, lines "A" and "B" give: A, B, blank, action header,
                        // severity. Earlier lines get no blank after them.
                        if (splitSummaryOfConditions.LastOrDefault().Equals(summaryOfCond))
                        {
                            summary.Add(SummaryItem(summaryOfCond, 3, true));
                            summary.Add(SummaryItem(string.Empty, 0, false));

                            summary.Add(SummaryItem(string.Format(GuiStrings.SummaryOfAlerAction), 1, false));
                            summary.Add(SummaryItem(string.Format(GuiStrings.SummaryOfSeverityLevel,
                                alertMonitor.ReportOptions.Severity), 3, true));

                            return summary;
                        }
                        else
                        {
                            summary.Add(SummaryItem(summaryOfCond, 3, true));
                        }
                        break;
                }
            }
            // Reached only when there were no lines, because the last line always matches itself
            // and returns earlier.
            return summary;
        }

        /// <summary>
        /// Set summary for alert created and modified date
        /// </summary>
        /// <param name="alertMonitor">Alert monitor</param>
        /// <param name="summary">Specific summary settings</param>
        /// <returns></returns>
        private SummaryModel SetAlertCreatedAndModifiedDate(AlertsMonitor alertMonitor,
            SummaryModel summary)
        {
            // Adds a date header, the creation and modification lines at level 3, and a closing
            // blank line.
            summary.Add(SummaryItem(GuiStrings.DateCaption, 1, false));
            summary.Add(SummaryItem(string.Format("{0}: {1}", GuiStrings.CreatedCaption,
                alertMonitor.CreationDate.ToString()), 3, true));
            summary.Add(SummaryItem(string.Format("{0}: {1}", GuiStrings.ModifiedCaption,
                alertMonitor.DateModified.ToString()), 3, true));
            summary.Add(SummaryItem(string.Empty, 0, false));

            return summary;
        }

        /// <summary>
        /// Set summary for alert name and type
        /// </summary>
        /// <param name="alert">Alert</param>
        /// <param name="summary">Specific summarry settings</param>
        /// <returns></returns>
        private SummaryModel SetAlertNameAndType(AlertsManagementWrapper alert,
            SummaryModel summary)
        {
            // The name and blank lines use SummaryItem's defaults: level 0 and, for non-empty
            // text, the two-space pad.
            summary.Add(SummaryItem(alert.AlertName));
            summary.Add(SummaryItem(string.Empty));
            summary.Add(SummaryItem(GuiStrings.SummaryOfAlertCategory, 1, false ));
            summary.Add(SummaryItem(alert.AlertCategory, 3, true));
            summary.Add(SummaryItem(string.Empty));

            return summary;
        }

        /// <summary>
        /// Set alert send email recipint list summary
        /// </summary>
        /// <param name="alertMonitor">Alert monitor whit email settings</param>
        /// <param name="summary">Specific summary settings</param>
        /// <returns></returns>
        private SummaryModel SetAlertSendEmailRecipientListSummary(AlertsMonitor alertMonitor,
            SummaryModel summary)
        {
            var summaryOfRecipientList = string.Empty;

            // Format with no arguments returns the resource text as the header.
            summaryOfRecipientList = string.Format(
                GuiStrings.SummaryOfEmailRecipientList);

            summary.Add(SummaryItem(string.Empty, 0, false));
            summary.Add(SummaryItem(summaryOfRecipientList, 1, false));

            // Each recipient line is added only when that field is non-empty, so with all three
            // empty only the blank line and the header remain.
            if (!string.IsNullOrEmpty(alertMonitor.ReportOptions.EmailTo))
            {
                summary.Add(SummaryItem(string.Format("{0} {1}", GuiStrings.SendTo,
                alertMonitor.ReportOptions.EmailTo), 3, true));
            }

            if (!string.IsNullOrEmpty(alertMonitor.ReportOptions.EmailCc))
            {
                summary.Add(SummaryItem(string.Format("{0} {1}", GuiStrings.SendCc,
                alertMonitor.ReportOptions.EmailCc), 3, true));
            }

            if (!string.IsNullOrEmpty(alertMonitor.ReportOptions.EmailBcc))
            {
                summary.Add(SummaryItem(string.Format("{0} {1}", GuiStrings.SendBcc,
                alertMonitor.ReportOptions.EmailBcc), 3, true));
            }

            return summary;
        }

        /// <summary>
        /// Set alert servers summary
        /// </summary>
        /// <param name="alert">Alert</param>
        /// <param name="summary">Specific summary settings</param>
        /// <returns></returns>
        private SummaryModel SetAlertServerSummary(AlertsManagementWrapper alert, SummaryModel summary)
        {
            var summaryOfServers = string.Empty;

            // The plural suffix follows the count of alert.Servers, while the listed lines come
            // from FormattedAffectedServers.
            summaryOfServers = string.Format(
                GuiStrings.SummaryOfAlertAffectedSQLServers, (alert.Servers.Count > 1) ? "s" : string.Empty);

            summary.Add(SummaryItem(summaryOfServers, 1, false));

            foreach (var server in alert.FormattedAffectedServers())
            {
                summary.Add(SummaryItem(server, 3, true));
            }

            summary.Add(SummaryItem(string.Empty, 0, false));

            return summary;
        }

        /// <summary>
        /// Set write to Windows event log summary
        /// </summary>
        /// <param name="summary">Specific summary settings</param>
        /// <returns></returns>
        private SummaryModel SetWriteToWindowsEventLogSummary(SummaryModel summary)
        {
            var summaryOfWriteToWindowsEventLog = string.Empty;

            // The section is a blank line followed by the event-log header at level 1.
            summaryOfWriteToWindowsEventLog = string.Format(
                GuiStrings.SummaryOfWriteToEventLog);

            summary.Add(SummaryItem(string.Empty, 0, false));
            summary.Add(SummaryItem(summaryOfWriteToWindowsEventLog, 1, false));

            return summary;
        }

        /// <summary>
        /// Summary item
        /// </summary>
        /// <param name="summaryText">The summary text</param>
        /// <param name="level">The summary item level/indent</param>
        /// <param name="padLeft">Whether to padt text left</param>
        /// <param name="imageIndex">Imagelist image index</param>
        /// <returns></returns>
        private SummaryItemWrapper SummaryItem(string summaryText, int level = 0,
            bool padLeft = false, int imageIndex = -1)
        {
            if (!string.IsNullOrEmpty(summaryText))
            {
                // Non-empty text gets 7 leading spaces when padLeft is true and 2 otherwise;
                // "Name" with padLeft becomes an 11-character string. Null or empty text is passed
                // through unchanged.
                summaryText = (padLeft) ?
                    summaryText.PadLeft(summaryText.Length + 7) : summaryText.PadLeft(summaryText.Length + 2);
            }

            // Level and ImageIndex are set after construction, and the default image index of -1
            // is passed through as is.
            var summary = new SummaryItemWrapper(summaryText, -1, null)
            {
                Level = level,
                ImageIndex = imageIndex
            };

            return summary;
        }

        /// <summary>
        /// Summary size unit
        /// </summary>
        /// <param name="alertMonitor">Alert monitor</param>
        /// <returns></returns>
        private string SummarySizeUnit(AlertsMonitor alertMonitor)
        {
            var summary = string.Empty;

            // Only disk-space and CRD-size alerts give text; the casts rely on the monitor's class
            // matching its AlertType. A value of 10 with a unit printing as "GB" gives "10 gb",
            // and every other type gives an empty string.
            switch (alertMonitor.AlertType)
            {
                case AlertType.SystemCentralDiskSpace:
                    summary = string.Format("{0} {1}",
                        ((DiskSpaceMonitor)alertMonitor).MinimumSpace.ToString(),
                        ((DiskSpaceMonitor)alertMonitor).Unit.ToString().ToLower());
                    break;
                case AlertType.SystemCrdFileSize:
                    summary = string.Format("{0} {1}",
                        ((CrdSizeMonitor)alertMonitor).MaximumCrdSize.ToString(),
                        ((CrdSizeMonitor)alertMonitor).Unit.ToString().ToLower());
                    break;
                default:
                    break;
            }
            return summary;
        }

        /// <summary>
        /// Summary time unit
        /// </summary>
        /// <param name="alertMonitor">Alert monitor</param>
        /// <returns></returns>
        private string SummaryTimeUnit(AlertsMonitor alertMonitor)
        {
            var summary = string.Empty;

            switch (alertMonitor.AlertType)
            {
                case AlertType.SystemConnectivityCentral:
                    var alertMonitorCentral = (ConnectivityMonitorCentral)alertMonitor;

                    // The unit name is lower-cased and gets an "s" only when the period is above
                    // 1, so a unit printing as "Minute" gives "1 minute", "5 minutes" and "0
                    // minute".
                    var toleranceUnitCentral = alertMonitorCentral.TolerancePeriod > 1 ?
                        string.Format("{0}s", alertMonitorCentral.ToleranceUnit.ToString().ToLower()) :
                        alertMonitorCentral.ToleranceUnit.ToString().ToLower();

                    summary = string.Format("{0} {1}",
                        alertMonitorCentral.TolerancePeriod.ToString(),
                        toleranceUnitCentral);
                    break;
                case AlertType.SystemConnectivitySql:
                    var alertMonitorSql = (SqlConnectivityMonitor)alertMonitor;

                    // Same plural rule for SQL connectivity monitors; any other type gives an
                    // empty string.
                    var toleranceUnit = alertMonitorSql.TolerancePeriod > 1 ?
                        string.Format("{0}s", alertMonitorSql.ToleranceUnit.ToString().ToLower()) :
                        alertMonitorSql.ToleranceUnit.ToString().ToLower();

                    summary = string.Format("{0} {1}",
                        alertMonitorSql.TolerancePeriod.ToString(),
                        toleranceUnit);
                    break;
                default:
                    break;
            }
            return summary;
        }
        #endregion
    }
}
