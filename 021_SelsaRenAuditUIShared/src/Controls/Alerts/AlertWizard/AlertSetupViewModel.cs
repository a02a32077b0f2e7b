/*
 * Backs a multi-page alert setup wizard by wrapping one AlertsMonitor, exposing its settings as
 * bindable properties, deciding which wizard pages apply to the alert's type, validating page
 * input and building summary text. The alert is supplied or created by a constructor, and most
 * members read or write through it, casting it to the concrete monitor type (system, disk space,
 * CRD size, connectivity, custom SQL) when they need type-specific settings, so those members only
 * work for matching alert types. Server lists and name checks call
 * Communication.Instance.GetConfigurations() on every use, filter the result by alert type and
 * report compatible servers through the CompatibleServersLoaded event. The summary helpers append
 * SummaryItemWrapper rows to a SummaryModel and rely on state set earlier, such as the severity
 * level, the affected servers and the rebuilt e-mail recipient list. Saving only raises AlertSaved
 * with the edited alert, so the subscriber decides what happens to it.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.UI.Shared.Classes;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.Summary;
using SelsaRen.Audit.UI.Shared.Properties;
using System;
using System.Drawing;
using System.Globalization;
using  System.Threading;
using SelsaRen.Common.UI.Controls;
using Variable = SelsaRen.Common.UI.Controls.Variable;
using System.Text;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Email;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    public partial class AlertSetupViewModel
    {
        /// <summary>
        /// Raised by SaveAlert with the alert being edited, including every change written through
        /// this view-model's setters.
        /// </summary>
        public event Action<AlertsMonitor> AlertSaved;

        public event Action LoadCurrentAlertSettings;

        /// <summary>
        /// Raised at the end of CreateCompatibleServerList with compatible servers mapped to their
        /// display descriptions; it is not raised when no configurations can be read.
        /// </summary>
        public event Action<Dictionary<InstanceId, string>> CompatibleServersLoaded;

        /// <summary>
        /// Holds the advanced filter state; the condition validators read its FilterConditions
        /// through GetAuditingConfiguration().
        /// </summary>
        public AdvancedFilterModelView AdvancedFilterModelView { get; private set; } = new AdvancedFilterModelView();

        /// <summary>
        /// Filled by LoadAffectedServers and, as a fallback, by SetAlertServerSummary; being a
        /// HashSet, the same server added twice appears once, and nothing here clears it.
        /// </summary>
        public HashSet<InstanceId> AffectedServers { get; private set; } = new HashSet<InstanceId>();

        /// <summary>
        /// E-mail profiles that should be used to send email Alert
        /// </summary>
        public List<EmailRecipient> EmailRecipientListForSending { get; set; } = new List<EmailRecipient>();

        /// <summary>
        /// The alert the wizard edits. It is null after the parameterless constructor, and any
        /// member that dereferences it then throws a NullReferenceException.
        /// </summary>
        private AlertsMonitor m_alert;

        /// <summary>
        /// Rebuilt from scratch on each CreateCompatibleServerList call: cleared first, then filled
        /// with id and description pairs.
        /// </summary>
        private Dictionary<InstanceId, string> m_compatibleServers = new Dictionary<InstanceId, string>();

        private List<EmailRecipient> m_emailRecipients = new List<EmailRecipient>();

        /// <summary>
        /// Keeps updated (rebuilt) list of e-mail recipients
        /// </summary>
        private EmailRecipient m_rebuildedEmailRecipientList = new EmailRecipient();

        /// <summary>
        /// Scratch flag for ValidateAllHaveValues: set to true before the walk, and
        /// ValidateConditionHasValues turns it false on the first condition that has no values.
        /// </summary>
        private bool m_conditionHasValues = false;

        /// <summary>
        /// Keeps severity level of currently selected alert
        /// </summary>
        private Severity m_severityLevel;

        /// <summary>
        /// Leaves m_alert null, so only members that do not touch the alert can be used with this
        /// instance.
        /// </summary>
        public AlertSetupViewModel()
        {
        }

        /// <summary>
        /// Asks the alert type to create the alert instance that the wizard will edit.
        /// </summary>
        public AlertSetupViewModel(AlertType alertType)
        {
            m_alert = alertType.CreateAlert();
        }

        /// <summary>
        /// Edits an existing alert in place; the setters change this very object, which is what
        /// AlertSaved later hands on.
        /// </summary>
        public AlertSetupViewModel(AlertsMonitor alert)
        {
            m_alert = alert;
        }

        public AlertType AdvancedFilterAlertType
        {
            get
            {
                // The advanced filter always receives a data-alert type: data alerts keep their
                // own type, and every other type is replaced by AlertType.Data.
                return !m_alert.AlertType.IsDataAlert() ? AlertType.Data : m_alert.AlertType;
            }
        }

        public string AlertBasicDescription
        {
            get
            {
                return this.m_alert.ReportOptions.UserSummary;
            }
        }

        public string AlertBasicTitle
        {
            get
            {
                return this.m_alert.ReportOptions.UserTitle;
            }
        }

        public IEnumerable<Variable> AlertingVariables
        {
            get
            {
                // Builds a new list on every read, so bind it once rather than reading it
                // repeatedly.
                return CreateAlertingVariables();
            }
        }

        public string AlertName
        {
            get { return m_alert.Name; }
        }

        public int AlertSeverityLevel
        {
            get
            {
                // Maps the alert's stored severity to a 0-based index (Low 0, Medium 1, High 2);
                // any other value falls back to 1, the Medium position.
                switch (m_alert.ReportOptions.Severity)
                {

                    case Severity.Low:
                        return 0;

                    case Severity.Medium:
                        return 1;

                    case Severity.High:
                        return 2;

                    default:
                        return 1;
                }
            }
        }

        public string AuditingStoppedCaption
        {
            get;
            private set;
        }

        public string ConditionsCaption
        {
            get;
            private set;
        }

        public string ConditionsDescription
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled from the custom SQL monitor by CreateCustomSQLScriptConditions; writing it here
        /// does not change the alert.
        /// </summary>
        public string CustomSQLScript { get; set; }

        public long CustomSQLTriggerLimit { get; set; }

        public List<DiskSpaceUnit> DiskSpaceUnitSource
        {
            get
            {
                // Lists every declared DiskSpaceUnit value in declaration order, building a new
                // list on each read.
                return ((IEnumerable<DiskSpaceUnit>)Enum.GetValues(typeof(DiskSpaceUnit))).Cast<DiskSpaceUnit>().ToList();
            }
        }

        /// <summary>
        /// E-mail profiles that already exists in Alerts
        /// </summary>
        public List<EmailRecipient> EmailRecipientList
        {
            get
            {
                // Returns the alert's own list rather than a copy, so changes to it change the
                // alert's report options.
                return m_alert.ReportOptions.EmailRecipientList;
            }
        }

        public bool IsAlertTypeConnectivity
        {
            // True only for the two connectivity types, central and SQL.
            get { return m_alert.AlertType == AlertType.SystemConnectivityCentral || m_alert.AlertType == AlertType.SystemConnectivitySql; }
        }

        public bool IsAlertTypeDataOrCustom
        {
            // Includes every type for which IsDataAlert() is true, plus CustomSql.
            get { return m_alert.AlertType.IsDataAlert() || (m_alert.AlertType == AlertType.CustomSql); }
        }

        public bool IsAlertTypeSystemDataTampering
        {
            get { return m_alert.AlertType == (AlertType.SystemDataTampering); }
        }

        public bool IsAuditingStarted
        {
            get
            {
                // Fetches configurations on every read; a null result or an empty collection both
                // mean auditing has not started.
                var configurations = Communication.Instance.GetConfigurations();
                return (configurations != null && configurations.Any());
            }
        }

        public bool IsBeingAudited
        {
            get
            {
                // True when at least one configuration has any auditing filter condition; a null
                // configuration result gives false.
                var configurations = Communication.Instance.GetConfigurations();

                if (configurations != null)
                {
                    return configurations.Any(
                        p => p.Config.AuditingConfiguration.FilterConditions.Any());
                }

                return false;
            }
        }

        public bool IsBeingBeforeAfterAudited
        {
            get
            {
                var configurations = Communication.Instance.GetConfigurations();

                if (configurations != null)
                {
                    // True when any configuration has before-after settings listing at least one
                    // database; configurations without before-after settings are skipped by the
                    // null check.
                    return configurations.Any(p => p.Config.BeforeAfterConfiguration != null
                                                   &&
                                                   p.Config.BeforeAfterConfiguration.BeforeAfterDatabases.Any());
                }

                return false;
            }
        }

        public bool IsConditionsPageVisible
        {
            get
            {
                // Because && binds tighter than ||, this reads as (system alert other than data
                // tampering) or custom SQL or data alert.
                return m_alert.AlertType.IsSystemAlert() && m_alert.AlertType != AlertType.SystemDataTampering
                       || m_alert.AlertType == AlertType.CustomSql
                       || m_alert.AlertType.IsDataAlert();
            }
        }

        public int RepeatIntervalLength
        {
            get
            {
                // Casts with 'as', so for an alert that is not a SystemMonitor the cast gives null
                // and reading Timer throws.
                return (m_alert as SystemMonitor).Timer.RepeatIntervalLength;
            }
            set
            {
                (m_alert as SystemMonitor).Timer.RepeatIntervalLength = value;
            }
        }

        public TimeUnit RepeatIntervalUnit
        {
            get
            {
                // Same SystemMonitor precondition as RepeatIntervalLength.
                return (m_alert as SystemMonitor).Timer.RepeatIntervalUnit;
            }
            set
            {
                (m_alert as SystemMonitor).Timer.RepeatIntervalUnit = value;
            }
        }

        /// <summary>
        /// Unlike AlertSeverityLevel, this works on m_severityLevel, which the summary text uses;
        /// it is never copied to or from the alert in this class.
        /// </summary>
        public int SeverityLevel
        {
            get
            {
                // Same index mapping as AlertSeverityLevel: Low 0, Medium 1, High 2, anything else
                // 1.
                switch (m_severityLevel)
                {
                    case Severity.Low:
                        return 0;

                    case Severity.Medium:
                        return 1;

                    case Severity.High:
                        return 2;

                    default:
                        return 1;
                }
            }
            set
            {
                // The setter casts the integer straight to Severity, without the switch the getter
                // uses.
                m_severityLevel = (Severity)value;
            }
        }

        /// <summary>
        /// Filled by CreateSimpleConditions from the disk space minimum or the CRD maximum size,
        /// and shown through SummarySizeUnit.
        /// </summary>
        public long Size { get; set; }

        public DateTime StartDate
        {
            get
            {
                // Timer.TargetTime is a DateTimeOffset; LocalDateTime converts it into the
                // machine's local time for display.
                return (m_alert as SystemMonitor).Timer.TargetTime.LocalDateTime;
            }

            set
            {
                // Keeps the same ticks but marks them Local, so the conversion to the
                // DateTimeOffset TargetTime applies the machine's local offset. This replaces the
                // whole target time, including its time of day, so set the date before StartTime
                // or the chosen time is overwritten.
                var utc = new DateTime(value.Ticks, DateTimeKind.Local);
                (m_alert as SystemMonitor).Timer.TargetTime = utc;
            }
        }

        public DateTimeOffset StartTime
        {
            get
            {
                // Only the time of day is kept, moved onto the minimal date that StartTimeSource
                // entries also use, so the value can line up with one of the list's items.
                var startTime = DateTimeOffset.MinValue + (m_alert as SystemMonitor).Timer.TargetTime.TimeOfDay;
                // Reading this property can change the alert, because SyncOldAlert may give it a
                // default repeat interval.
                return SyncOldAlert(startTime);
            }

            set
            {
                (m_alert as SystemMonitor).Timer.TargetTime = StartDate.Date + value.TimeOfDay;
            }
        }

        public List<DateTimeOffset> StartTimeSource
        {
            get
            {
                List<DateTimeOffset> times = new List<DateTimeOffset>();
                // The list starts from DateTimeOffset.MinValue rounded down to a 30-minute
                // boundary by the RoundDown extension.
                DateTimeOffset minTime = DateTimeOffset.MinValue.RoundDown(TimeSpan.FromMinutes(30.0));
                // Steps 15 minutes across one day: 24 hours times 4 steps gives 96 entries, from
                // the start time up to 23:45 after it.
                for (DateTimeOffset time = minTime; time < minTime.AddDays(1.0); time = time.AddMinutes(15.0))
                {
                    times.Add(time);
                }

                return times;
            }
        }

        public bool StopAuditing { get; set; }

        /// <summary>
        /// Size and it's unit
        /// </summary>
        public string SummarySizeUnit
        {
            get
            {
                // Joins Size and the lower-cased enum name of Unit with one space.
                return Size.ToString() + " " + Unit.ToString().ToLower();
            }
        }

        /// <summary>
        /// Tolerance period and it's unit
        /// </summary>
        public string SummaryTimeUnit
        {
            get
            {
                // Adds a plural "s" only when the period is greater than 1: a period of 2 with
                // TimeUnit.Hour gives "2 hours", a period of 1 gives "1 hour", and 0 stays
                // singular.
                var unit = TolerancePeriod > 1 ? ToleranceUnit.ToString().ToLower() + "s" : ToleranceUnit.ToString().ToLower();
                return TolerancePeriod.ToString() + " " + unit;
            }
        }

        public bool ThrottleReports
        {
            get
            {
                return m_alert.ReportOptions.ThrottleReports;
            }
        }

        public string TimeLocalFormat
        {
            get
            {
                // Clears the culture's cached data so the pattern reflects the current regional
                // settings rather than values captured earlier.
                Thread.CurrentThread.CurrentCulture.ClearCachedData();
                // Falls back to "t", the standard short time format specifier, when no current
                // format info is available.
                return DateTimeFormatInfo.CurrentInfo != null ? DateTimeFormatInfo.CurrentInfo.ShortTimePattern : "t";
            }
        }

        public List<TimeUnit> TimeUnitSource
        {
            get
            {
                // Lists every declared TimeUnit value, including None, building a new list on each
                // read.
                return ((IEnumerable<TimeUnit>)Enum.GetValues(typeof(TimeUnit))).Cast<TimeUnit>().ToList();
            }
        }

        /// <summary>
        /// Filled by CreateSimpleConditions from a connectivity monitor and shown through
        /// SummaryTimeUnit.
        /// </summary>
        public long TolerancePeriod { get; set; }

        public SelsaRen.Audit.Shared.Alerts.TimeUnit ToleranceUnit { get; set; }

        public DiskSpaceUnit Unit { get; set; }

        public bool UseEmailSending
        {
            get
            {
                // E-mail notification is one flag inside NotificationOptions; other flags such as
                // the event log one are independent of it.
                return m_alert.ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail);
            }
            set
            {
                // Clears or sets only the ByEmail flag. For example, options holding ByEmail and
                // ThroughEventLog become just ThroughEventLog when set to false, and setting true
                // on options without ByEmail adds it while keeping the rest.
                m_alert.ReportOptions.NotificationOptions = !value ? m_alert.ReportOptions.NotificationOptions &= ~InformMe.ByEmail : m_alert.ReportOptions.NotificationOptions |= InformMe.ByEmail;
            }
        }

        public bool WriteReportToEventLog
        {
            get
            {
                return m_alert.ReportOptions.NotificationOptions.HasFlag(InformMe.ThroughEventLog);
            }
            set
            {
                // Same pattern as UseEmailSending, for the ThroughEventLog flag.
                m_alert.ReportOptions.NotificationOptions = !value ? m_alert.ReportOptions.NotificationOptions &= ~InformMe.ThroughEventLog : m_alert.ReportOptions.NotificationOptions |= InformMe.ThroughEventLog;
            }
        }

        public Dictionary<Variable, string> GetEmailRecipientsProfilesVariables(List<EmailRecipient> emailRecipientProfiles)
        {
            // Returns one entry per given profile, keyed by the variable built for it, with the
            // profile name as the value.
            return CreateEmailRecipienstProfilesVariables(emailRecipientProfiles);
        }

        private void SetAdvancedFilterConditionsCaseSensitivity(IEnumerable<Condition> conditions, bool value)
        {
            // Walks the condition tree depth first, setting the flag on each condition and then on
            // all its NextConditions, so nested conditions match the top level.
            foreach (var c in conditions)
            {
                c.IsCaseSensitive = value;
                this.SetAdvancedFilterConditionsCaseSensitivity(c.NextConditions, value);
            }
        }

        private DateTimeOffset SyncOldAlert(DateTimeOffset startTime)
        {
            // Snaps the time to a 15-minute step so it matches an entry of StartTimeSource; for
            // example 09:37 becomes 09:30.
            startTime = startTime.RoundDown(TimeSpan.FromMinutes(15.0));

            // An alert whose timer has length 0 and unit None has no repeat interval, so it gets
            // one hour as a default; this writes through the setters into the alert itself.
            if ((m_alert as SystemMonitor).Timer.RepeatIntervalLength == 0 && (m_alert as SystemMonitor).Timer.RepeatIntervalUnit == TimeUnit.None)
            {
                RepeatIntervalLength = 1;
                RepeatIntervalUnit = TimeUnit.Hour;
            }
            return startTime;
        }

        public void CreateCustomSQLScriptConditions()
        {
            // Only valid for CustomSqlMonitor alerts: the 'as' cast gives null for other types and
            // reading from it throws.
            CustomSQLScript = (m_alert as CustomSqlAlertMonitor).CustomSql;
            CustomSQLTriggerLimit = (m_alert as CustomSqlAlertMonitor).TriggerLimit;
        }

        /// <summary>
        /// Fill local variable with rebuilded e-mail recipients profiles list
        /// </summary>
        /// <param name="emailRecipientsList">Rebuilded e-mail recipients profile list</param>
        public void CreateSendEmailRecipientList(EmailRecipient emailRecipientsList)
        {
            // Stores the reference for SetAlertSendEmailRecipientListSummary; the summary shows no
            // recipients until this has been called with a profile that has a name.
            m_rebuildedEmailRecipientList = emailRecipientsList;
        }

        /// <summary>
        /// Copies the type-specific monitor settings into the view-model's simple condition
        /// properties and picks captions for them. It returns true for disk space, CRD size and
        /// connectivity alerts and false for any other type, leaving the properties untouched.
        /// </summary>
        public bool CreateSimpleConditions()
        {
            switch (m_alert.AlertType)
            {
                case AlertType.SystemAuditingDiskSpace:
                case AlertType.SystemCentralDiskSpace:
                    // Both disk space types share one caption and differ only in description and
                    // stopped caption.
                    ConditionsCaption = GuiStrings.SystemCentralOrAuditingDiskSpaceConditionsCaption;
                    ConditionsDescription = m_alert.AlertType == AlertType.SystemAuditingDiskSpace ? GuiStrings.SystemAuditingDiskSpaceConditionsDescription : GuiStrings.SystemCentralDiskSpaceConditionsDescription;
                    AuditingStoppedCaption = m_alert.AlertType == AlertType.SystemAuditingDiskSpace ? GuiStrings.SystemAuditingDiskSpaceAuditingStoppedCaption : GuiStrings.SystemCentralDiskSpaceStoppedCaption;

                    // The cast matches both disk space types, whose alerts are DiskSpaceMonitor
                    // instances.
                    Size = (m_alert as DiskSpaceMonitor).MinimumSpace;
                    Unit = (m_alert as DiskSpaceMonitor).Unit;
                    StopAuditing = (m_alert as DiskSpaceMonitor).ShouldStopAuditingOnLowSpace;
                    return true;

                case AlertType.SystemCrdFileSize:
                    ConditionsCaption = GuiStrings.SystemCrdFileSizeConditionsCaption;
                    ConditionsDescription = GuiStrings.SystemCrdFileSizeConditionsDescription;
                    AuditingStoppedCaption = GuiStrings.SystemCrdFileSizeAuditingStoppedCaption;

                    // For CRD alerts Size holds a maximum, while for disk space alerts it holds a
                    // minimum.
                    Size = (m_alert as CrdSizeMonitor).MaximumCrdSize;
                    Unit = (m_alert as CrdSizeMonitor).Unit;
                    StopAuditing = (m_alert as CrdSizeMonitor).StopPackageLoadingOnTrigger;
                    return true;

                case AlertType.SystemConnectivityCentral:
                    // Connectivity types set only the caption and tolerance; ConditionsDescription
                    // and AuditingStoppedCaption keep whatever value they had before.
                    ConditionsCaption = GuiStrings.SystemCentralConnectivityConditionsCaption;
                    TolerancePeriod = (m_alert as ConnectivityMonitorCentral).TolerancePeriod;
                    ToleranceUnit = (m_alert as ConnectivityMonitorCentral).ToleranceUnit;
                    return true;

                case AlertType.SystemConnectivitySql:
                    ConditionsCaption = GuiStrings.SystemConnectivitySQLConditionsCaption;
                    TolerancePeriod = (m_alert as SqlConnectivityMonitor).TolerancePeriod;
                    ToleranceUnit = (m_alert as SqlConnectivityMonitor).ToleranceUnit;
                    return true;
                default:
                    return false;
            }
        }

        public void LoadAffectedServers()
        {
            // A null result means no configurations are available, so the affected set is left as
            // it is.
            var configurations = Communication.Instance.GetConfigurations();
            if (configurations == null)
            {
                return;
            }
            foreach (var config in configurations)
            {
                foreach (var alert in config.Config.AlertingConfiguration.Alerts)
                {
                    // Matches by Id, so the same alert found in several configurations adds the
                    // servers of each copy.
                    if (m_alert.Id == alert.Id)
                    {
                        this.AddServers(alert.Servers);
                    }
                } 
            }
        }

        public void LoadCompatibleServer()
        {
            // Reloads affected servers, rebuilds the compatible list and raises
            // CompatibleServersLoaded when configurations exist.
            CreateCompatibleServerList();
        }

        public string RebuildSendEmailRecipientList(string emailAddresses)
        {
            var emailAddressesList = emailAddresses.Replace(" ", string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList().FindAll(p => !p.Contains(" ") && p.Contains("@"));

            return String.Join(", ", emailAddressesList);
        }

        public void SaveAlert()
        {
            // Only notifies subscribers; with none attached, the call does nothing.
            AlertSaved?.Invoke(m_alert);
        }

        public string SetAdvancedFilterConditionsSummary(IEnumerable<Condition> AlertConditions)
        {
            var conditionsDescription = new StringBuilder();

            // The condition text comes from the BuildConditionsDescription extension, called with
            // 0 and 2 as its arguments.
            conditionsDescription.Append(AlertConditions.BuildConditionsDescription(0, 2));

            // Checks only the top-level conditions, so a case-sensitive condition that exists only
            // among NextConditions does not add the note.
            if (AlertConditions.Any(c => c.IsCaseSensitive == true))
            {
                conditionsDescription.AppendLine();
                conditionsDescription.AppendLine(GuiStrings.UseCaseSensitiveComparison);
            }
            return conditionsDescription.ToString();
        }

        public bool ShowWizardPage(SetupWizardPage setupWizardPage)
        {
            // Basic settings, actions and summary pages always show; the others depend on the
            // alert type, and an unknown page value hides the page.
            switch (setupWizardPage)
            {
                case SetupWizardPage.BasicSettingsPage:
                    return true;

                case SetupWizardPage.ServerSelectionPage:
                    // Server selection applies to data and custom SQL alerts and, of the system
                    // alerts, only to auditing disk space and SQL connectivity.
                    return m_alert.AlertType.IsDataAlert()
                           || m_alert.AlertType == AlertType.CustomSql
                           || m_alert.AlertType == AlertType.SystemAuditingDiskSpace
                           || m_alert.AlertType == AlertType.SystemConnectivitySql;

                case SetupWizardPage.SimpleConditionsPage:
                    // Same rule as IsConditionsPageVisible for its system-alert part.
                    return m_alert.AlertType.IsSystemAlert()
                           && m_alert.AlertType != AlertType.SystemDataTampering;

                case SetupWizardPage.CustomSQLScriptConditionsPage:
                    return m_alert.AlertType == AlertType.CustomSql;

                case SetupWizardPage.AdvancedConditionsPage:
                    return m_alert.AlertType.IsDataAlert();

                case SetupWizardPage.CheckIntervalPage:
                    // Every system alert, including data tampering, gets a check interval, as does
                    // custom SQL; data alerts do not.
                    return m_alert.AlertType.IsSystemAlert()
                           || m_alert.AlertType == AlertType.CustomSql;

                case SetupWizardPage.ActionsPage:
                    return true;

                case SetupWizardPage.SummaryPage:
                    return true;

                default:
                    return false;
            }
        }

        public string ValidateAlertName(string alertName)
        {
            // An empty string means valid, the convention shared by all Validate methods here;
            // null, empty and whitespace-only names are rejected first.
            if (string.IsNullOrWhiteSpace(alertName))
            {
                return GuiStrings.ValidateAlertName;
            }

            // Formats the duplicate message with the rejected name.
            return ValidateAlertNameExists(alertName)
                ? string.Format(GuiStrings.ValidateAlertNameExists, alertName)
                : string.Empty;
        }

        public string ValidateAllHaveValues()
        {
            // Must be reset before each walk, because ValidateConditionHasValues only ever sets it
            // to false.
            m_conditionHasValues = true;
            var conditions = AdvancedFilterModelView.GetAuditingConfiguration().FilterConditions;
            ValidateConditionHasValues(conditions);

            return !m_conditionHasValues ? GuiStrings.AlertValidateAllHaveValues : String.Empty;
        }

        public string ValidateAtLeastOneConditionSet()
        {
            // Looks at the top level only: any top-level condition, even one without values,
            // passes this check.
            return !AdvancedFilterModelView.GetAuditingConfiguration().FilterConditions.Any() ? GuiStrings.AlertValidateAtLeastOneConditionSet : String.Empty;
        }

        public string ValidateServerSelection(int selectedServersCount)
        {
            // Zero or a negative count returns the error text.
            return selectedServersCount <= 0 ? GuiStrings.ServerSelectionError : String.Empty;
        }

        public string ValidateTime(int repeatIntervalLength, SelsaRen.Audit.Shared.Alerts.TimeUnit repeatIntervalUnit)
        {
            try
            {
                // The conversion is done by TimeHelper; anything it throws is caught below.
                var timeSpan = TimeHelper.TimeSpanFromTimeUnits(repeatIntervalLength, repeatIntervalUnit);
                // Only data tampering alerts have a minimum: a span under 15 minutes returns the
                // message, while 15 minutes or more, or any other alert type, returns an empty
                // string.
                return (m_alert.AlertType == AlertType.SystemDataTampering) ? ((timeSpan < TimeSpan.FromMinutes(15.0)) ? GuiStrings.CheckIntervalValidateTimeSpan : String.Empty) : String.Empty;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Unlike the other messages this text is a fixed English literal rather than a
                // GuiStrings resource.
                return "Please enter a valid repeat interval.";
            }
        }

        private void AddServers(HashSet<InstanceId> serverIds)
        {
            // UnionWith adds only servers not already in the set.
            this.AffectedServers.UnionWith(serverIds);
        }

        private Variable CreateAlertingVariableBasedOnType(AlertingVariableType type, string placeholder)
        {
            // A type that no case matches leaves empty text and tooltip and a null image, and
            // still yields a Variable.
            string text = string.Empty;
            string tooltip = string.Empty;
            string variablePlaceholder = placeholder;
            Image image = null;
            switch (type)
            {
                case AlertingVariableType.AlertName:
                    text = GuiStrings.AlertNameVariable;
                    tooltip = GuiStrings.AlertNameVariableToolTip;
                    image = Resources.AlertName_16;
                    break;
                case AlertingVariableType.AlertSeverity:
                    text = GuiStrings.AlertSeverityVariable;
                    tooltip = GuiStrings.AlertSeverityVariableToolTip;
                    image = Resources.Triangle_Medium_Disable_16;
                    break;
                case AlertingVariableType.AlertCondition:
                    text = GuiStrings.AlertConditionVariable;
                    tooltip = GuiStrings.AlertConditionVariableToolTip;
                    image = Resources.AlertCondition_16;
                    break;
                case AlertingVariableType.AlertType:
                    text = GuiStrings.AlertTypeVariable;
                    tooltip = GuiStrings.AlertTypeVariableToolTip;
                    image = Resources.AlertType_16;
                    break;
                case AlertingVariableType.AlertCreationDate:
                    text = GuiStrings.AlertCreationDateVariable;
                    tooltip = GuiStrings.AlertCreationDateVariableToolTip;
                    image = Resources.AlertCreationDate_16;
                    break;
                case AlertingVariableType.AlertModifiedDate:
                    text = GuiStrings.AlertModifiedDateVariable;
                    tooltip = GuiStrings.AlertModifiedDateVariableToolTip;
                    image = Resources.AlertCreationDate_16;
                    break;
                case AlertingVariableType.FriendlyServerName:
                    text = GuiStrings.FriendlyServerNameVariable;
                    tooltip = GuiStrings.FriendlyServerNameVariableToolTip;
                    image = Resources.FriendlyServerName_16;
                    break;
                case AlertingVariableType.AuditEventError:
                    text = GuiStrings.AuditEventErrorVariable;
                    tooltip = GuiStrings.AuditEventErrorVariableToolTip;
                    image = Resources.AuditEventError_16;
                    break;
                case AlertingVariableType.AuditEventOperationType:
                    text = GuiStrings.AuditEventOperationTypeVariable;
                    tooltip = GuiStrings.AuditEventOperationTypeVariableToolTip;
                    image = Resources.AuditEventOperationType_16;
                    break;
                case AlertingVariableType.AuditEventId:
                    text = GuiStrings.AuditEventIdVariable;
                    tooltip = GuiStrings.AuditEventIdVariableToolTip;
                    image = Resources.AuditEventId_16;
                    break;
                case AlertingVariableType.AuditEventStartTime:
                    text = GuiStrings.AuditEventStartTimeVariable;
                    tooltip = GuiStrings.AuditEventStartTimeVariableToolTip;
                    image = Resources.AuditEventStartTime_16;
                    break;
                case AlertingVariableType.AuditEventApplicationName:
                    text = GuiStrings.AuditEventApplicationNameVariable;
                    tooltip = GuiStrings.AuditEventApplicationNameVariableToolTip;
                    image = Resources.AuditEventApplicationName_16;
                    break;
                case AlertingVariableType.AuditEventClientHostName:
                    text = GuiStrings.AuditEventClientHostNameVariable;
                    tooltip = GuiStrings.AuditEventClientHostNameVariableToolTip;
                    image = Resources.AuditEventClientHostName_16;
                    break;
                case AlertingVariableType.AuditEventLoginName:
                    text = GuiStrings.AuditEventLoginNameVariable;
                    tooltip = GuiStrings.AuditEventLoginNameVariableToolTip;
                    image = Resources.AuditEventLoginName_16;
                    break;
                case AlertingVariableType.AuditEventDatabaseName:
                    text = GuiStrings.AuditEventDatabaseNameVariable;
                    tooltip = GuiStrings.AuditEventDatabaseNameVariableToolTip;
                    image = Resources.AuditEventDatabaseName_16;
                    break;
                case AlertingVariableType.AuditEventSchemaName:
                    text = GuiStrings.AuditEventSchemaNameVariable;
                    tooltip = GuiStrings.AuditEventSchemaNameVariableToolTip;
                    image = Resources.AuditEventSchemaName_16;
                    break;
                case AlertingVariableType.AuditEventObjectName:
                    text = GuiStrings.AuditEventObjectNameVariable;
                    tooltip = GuiStrings.AuditEventObjectNameVariableToolTip;
                    image = Resources.AuditEventObjectName_16;
                    break;
                case AlertingVariableType.AuditEventTransactionId:
                    text = GuiStrings.AuditEventTransactionIdVariable;
                    tooltip = GuiStrings.AuditEventTransactionIdVariableToolTip;
                    image = Resources.AuditEventTransactionId_16;
                    break;
                case AlertingVariableType.AuditEventTextData:
                    text = GuiStrings.AuditEventTextDataVariable;
                    tooltip = GuiStrings.AuditEventTextDataVariableToolTip;
                    image = Resources.AuditEventTextData_16;
                    break;
                case AlertingVariableType.AuditEventSuccess:
                    text = GuiStrings.AuditEventSuccessVariable;
                    tooltip = GuiStrings.AuditEventSuccessVariableToolTip;
                    image = Resources.AuditEventSuccess_16;
                    break;
                case AlertingVariableType.SqlConnectivityMonitorTolerancePeriod:
                    text = GuiStrings.SqlConnectivityMonitorTolerancePeriodVariable;
                    tooltip = GuiStrings.SqlConnectivityMonitorTolerancePeriodVariableToolTip;
                    image = Resources.ConnectivityMonitorTolerancePeriod_16;
                    break;
                case AlertingVariableType.CustomSqlMonitorQuery:
                    text = GuiStrings.CustomSQLMonitorQueryVariableToolTip;
                    tooltip = GuiStrings.CustomSQLMonitorQueryVariableToolTip;
                    image = Resources.CustomSqlMonitorQuery_16;
                    break;
                case AlertingVariableType.CustomSqlMonitorScriptResult:
                    text = GuiStrings.CustomSQLMonitorScriptResultVariable;
                    tooltip = GuiStrings.CustomSQLMonitorScriptResultVariableToolTip;
                    image = Resources.CustomSqlMonitorScriptResult_16;
                    break;
                case AlertingVariableType.CustomSqlMonitorTriggerLimit:
                    text = GuiStrings.CustomSQLMonitorTriggerLimitVariable;
                    tooltip = GuiStrings.CustomSQLMonitorTriggerLimitVariableToolTip;
                    image = Resources.CustomSqlMonitorTriggerLimit_16;
                    break;
                case AlertingVariableType.CustomSqlMonitorScriptResultMessage:
                    text = GuiStrings.CustomSQLMonitorScriptResultMessageVariable;
                    tooltip = GuiStrings.CustomSQLMonitorScriptResultMessageVariableToolTip;
                    image = Resources.CustomSqlMonitorScriptResultMessage_16;
                    break;
                case AlertingVariableType.ConnectivityMonitorLostConnectionInstances:
                    text = GuiStrings.ConnectivityMonitorLostConnectionInstancesVariable;
                    tooltip = GuiStrings.ConnectivityMonitorLostConnectionInstancesVariableToolTip;
                    image = Resources.ConnectivityMonitorLostConnectionInstances_16;
                    break;
                case AlertingVariableType.ConnectivityMonitorReconnectedInstances:
                    text = GuiStrings.ConnectivityMonitorReconnectedInstancesVariable;
                    tooltip = GuiStrings.ConnectivityMonitorReconnectedInstancesVariableToolTip;
                    image = Resources.ConnectivityMonitorReconnectedInstances_16;
                    break;
                case AlertingVariableType.ConnectivityMonitorTolerancePeriod:
                    text = GuiStrings.ConnectivityMonitorTolerancePeriodVariable;
                    tooltip = GuiStrings.ConnectivityMonitorTolerancePeriodVariableToolTip;
                    image = Resources.ConnectivityMonitorTolerancePeriod_16;
                    break;
                case AlertingVariableType.CrdSizeMonitorMaximumCrdSize:
                    text = GuiStrings.CrdSizeMonitorMaximumCrdSizeVariable;
                    tooltip = GuiStrings.CrdSizeMonitorMaximumCrdSizeVariableToolTip;
                    image = Resources.CrdSizeMonitorMaximumCrdSize_16;
                    break;
                case AlertingVariableType.CrdSizeMonitorCrdSize:
                    text = GuiStrings.CrdSizeMonitorCrdSizeVariable;
                    tooltip = GuiStrings.CrdSizeMonitorCrdSizeVariableToolTip;
                    image = Resources.CrdSizeMonitorCrdSize_16;
                    break;
                case AlertingVariableType.CrdSizeMonitorCrdSizeUnit:
                    text = GuiStrings.CrdSizeMonitorCrdSizeUnitVariable;
                    tooltip = GuiStrings.CrdSizeMonitorCrdSizeUnitVariableToolTip;
                    image = Resources.CrdSizeMonitorCrdSizeUnit_16;
                    break;
                case AlertingVariableType.DiskSpaceMonitorDiskMinimumSpace:
                    text = GuiStrings.DiskSpaceMonitorDiskMinimumSpaceVariable;
                    tooltip = GuiStrings.DiskSpaceMonitorDiskMinimumSpaceVariableToolTip;
                    image = Resources.DiskSpaceMonitorDiskMinimumSpace_16;
                    break;
                case AlertingVariableType.DiskSpaceMonitorDiskAvailableSpace:
                    text = GuiStrings.DiskSpaceMonitorDiskAvailableSpaceVariable;
                    tooltip = GuiStrings.DiskSpaceMonitorDiskAvailableSpaceVariableToolTip;
                    image = Resources.DiskSpaceMonitorDiskAvailableSpace_16;
                    break;
                case AlertingVariableType.DiskSpaceMonitorDiskSpaceUnit:
                    text = GuiStrings.DiskSpaceMonitorDiskSpaceUnitVariable;
                    tooltip = GuiStrings.DiskSpaceMonitorDiskSpaceUnitVariableToolTip;
                    image = Resources.CrdSizeMonitorCrdSizeUnit_16;
                    break;
                case AlertingVariableType.DiskSpaceMonitorDriveLetter:
                    text = GuiStrings.DiskSpaceMonitorDriveLetterVariable;
                    tooltip = GuiStrings.DiskSpaceMonitorDriveLetterVariableToolTip;
                    image = Resources.DiskSpaceMonitorDriveLetter_16;
                    break;
                case AlertingVariableType.BaAuditEventTableName:
                    text = GuiStrings.BaAuditEventTableNameVariable;
                    tooltip = GuiStrings.BaAuditEventTableNameVariableToolTip;
                    image = Resources.AuditEventObjectName_16;
                    break;

                case AlertingVariableType.BaAuditEventChangedRows:
                    text = GuiStrings.BaAuditEventChangedRowsVariable;
                    tooltip = GuiStrings.BaAuditEventChangedRowsVariableToolTip;
                    image = Resources.BaAuditEventChangedRows_16;
                    break;
            }
            // The placeholder is passed through unchanged; only text, tooltip and image depend on
            // the type.
            return new Variable(text, tooltip, variablePlaceholder, image);
        }

        private IEnumerable<Variable> CreateAlertingVariables()
        {
            var ret = new List<Variable>();
            // Produces one Variable per placeholder, so a variable type listing two placeholders
            // appears twice with the same text and image.
            foreach (AlertingVariable alertingVariable in this.m_alert.Variables)
            {
                foreach (string placeholder in alertingVariable.Placeholders)
                {
                    ret.Add(CreateAlertingVariableBasedOnType(alertingVariable.Type, placeholder));
                }
            }

            return ret;
        }

        private string ServerDescription(InstanceId server)
        {
            // Central comes first, so a central instance never gets the cluster or access-name
            // description.
            if (server.IsCentral)
            {
                return GuiStrings.ServerDescriptionForInstanceHostingCentralRepositoryDatabase;
            }

            if (server.Name.IsCluster)
            {
                // Cluster instances get a formatted description; other instances show their access
                // name.
                return string.Format(GuiStrings.ServerDescriptionForClusterInstance, server.Name);
            }

            return server.Name.AccessName;
        }

        private void CreateCompatibleServerList()
        {
            // Refreshes AffectedServers as a side effect before the compatible list is rebuilt.
            LoadAffectedServers();
            var ids = new List<InstanceId>();
            // Cleared before the null check, so with no configurations the dictionary stays empty
            // and no event is raised.
            m_compatibleServers.Clear();
            var configurations = Communication.Instance.GetConfigurations();
            if (configurations == null)
            {
                return; // no configurations for now
            }

            var result = new List<ConfigurationInfo>();
            switch (m_alert.AlertType)
            {
                case AlertType.SystemConnectivitySql:
                    // SQL connectivity alerts accept servers with auditing conditions plus the
                    // central instance even when it has none.
                    result =
                        configurations.FindAll(
                            p => p.Config.AuditingConfiguration.FilterConditions.Any() || p.SessionInfo.IsCentral);
                    break;
                case AlertType.Data:
                    // Data alerts accept only servers with before-after settings listing at least
                    // one database.
                    result =
                        configurations.FindAll(
                            p => p.Config.BeforeAfterConfiguration != null && p.Config.BeforeAfterConfiguration.BeforeAfterDatabases.Any());
                    break;
                default:
                    result =
                        configurations.FindAll(
                            p => p.Config.AuditingConfiguration.FilterConditions.Any());
                    break;
            }
            foreach (ConfigurationInfo info in result)
            {
                ids.Add(info.SessionInfo);
            }

            // The alert type narrows the candidates further through FilterCompatibleServers;
            // Dictionary.Add throws if the same InstanceId comes back twice.
            foreach (var id in m_alert.AlertType.FilterCompatibleServers(ids).ToList())
            {
                m_compatibleServers.Add(id, ServerDescription(id));
            }

            // Sorts descriptions in descending text order; when some description equals "central"
            // exactly, a secondary descending key on whether the text contains "central" is added.
            var orderedServers = !m_compatibleServers.ContainsValue("central") ?
                                    m_compatibleServers.OrderByDescending(p => p.Value)
                                    : m_compatibleServers.OrderByDescending(p => p.Value).ThenByDescending(p => p.Value.Contains("central"));

            CompatibleServersLoaded?.Invoke(orderedServers.ToDictionary(p => p.Key, p => p.Value));
        }

        /// <summary>
        /// Create string that contains e-mail variable and it's attributes (title for variable, tooltip informations, ...)
        /// </summary>
        /// <param name="emailRecipientProfiles">E-mail profile that are used for making variable</param>
        /// <returns>Dictionary that contains variable as a key and a profiles as a value</returns>
        private Dictionary<Variable, string> CreateEmailRecipienstProfilesVariables(List<EmailRecipient> emailRecipientProfiles)
        {
            // A fresh dictionary per call; an empty profile list gives an empty dictionary.
            var variableProfiles = new Dictionary<Variable, string>();

            foreach (var emailProfile in emailRecipientProfiles)
            {
                // Each profile becomes one variable keyed entry whose value is the profile name.
                variableProfiles.Add(CreateEmailRecipientProfileVariable(emailProfile), emailProfile.Name);
            }

            return variableProfiles;
        }

        /// <summary>
        /// Make e-mail recipients variable and details about them so they could be shown initialized on Alert settings (title 'E-mail Recipients List')
        /// </summary>
        /// <param name="profile">Profile that should be converted to variable</param>
        private Variable CreateEmailRecipientProfileVariable(EmailRecipient profile)
        {
            string variableProfileDetails = string.Empty;
            // The profile Id as text serves as the placeholder that identifies the chosen profile.
            string placeholder = profile.Id.ToString();
            string text = profile.Name;

            // Tooltip lines come in To, Cc, Bcc order and missing parts are skipped. For example
            // To "a@x" and Bcc "b@y" give "To: a@x " plus a newline, then "Bcc: b@y" with no
            // trailing newline.
            if (!string.IsNullOrEmpty(profile.SendTo))
            {
                variableProfileDetails = CreateVariableToolTip(string.Format("To: {0}", profile.SendTo));
            }

            if (!string.IsNullOrEmpty(profile.SendCc))
            {
                variableProfileDetails += CreateVariableToolTip(string.Format("Cc: {0}", profile.SendCc));
            }

            if (!string.IsNullOrEmpty(profile.SendBcc))
            {
                // Bcc is always the last possible line, so it is built without a newline.
                variableProfileDetails += CreateVariableToolTip(string.Format("Bcc: {0}", profile.SendBcc), false);
            }

            var image = Shared.Properties.Resources.Profile_16;

            return new Variable(text, variableProfileDetails, placeholder, image);
        }

        /// <summary>
        /// Make string from e-mail recipients profile with new line if it is needed
        /// </summary>
        /// <param name="toolTip">E-mail profile details</param>
        /// <param name="insertNewLine">Should add new line character [Default value is true]</param>
        /// <returns>String that contains new line character or not</returns>
        private string CreateVariableToolTip(string toolTip, bool insertNewLine = true)
        {
            // With a newline the text gets a space and then Environment.NewLine, as in "To: a@x "
            // followed by the line break.
            return !insertNewLine ? string.Format("{0}", toolTip) : string.Format("{0} {1}", toolTip, Environment.NewLine);
        }

        private SummaryModel SetAlertConditionsSummary(SummaryModel summary, string summaryOfConditions)
        {
            // Each condition line becomes its own summary row; empty lines are dropped. An empty
            // text gives no lines, so only the header is added and the action and severity rows
            // are left out.
            var conditionsArray = summaryOfConditions.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            var summaryHeader = Shared.Properties.GuiStrings.SummaryOfCondition;
            // Adds the conditions header at level 1 before any condition lines.
            summary.Add(SummaryItem(summaryHeader, 1));

            foreach (var line in conditionsArray)
            {
                switch (m_alert.AlertType)
                {
                    case (AlertType.SystemAuditingDiskSpace):
                    case (AlertType.SystemCentralDiskSpace):
                    case (AlertType.SystemCrdFileSize):

                        // A single condition is followed by a blank row, then the action header
                        // and the severity row, and the method returns.
                        if (conditionsArray.Length == 1)
                        {
                            summary.Add(SummaryItem(line, 3, true));
                            summary.Add(SummaryItem(string.Empty));
                            summary.Add(SummaryItem(string.Format(Shared.Properties.GuiStrings.SummaryOfAlerAction), 1));
                            summary.Add(SummaryItem(string.Format(Shared.Properties.GuiStrings.SummaryOfSeverityLevel, m_severityLevel), 3, true));
                            return summary;
                        }
                        else if (conditionsArray.LastOrDefault().Equals(line))
                        {
                            summary.Add(SummaryItem(string.Format(Shared.Properties.GuiStrings.SummaryOfAlerAction), 1));
                            summary.Add(SummaryItem(string.Format(Shared.Properties.GuiStrings.SummaryOfSeverityLevel, m_severityLevel), 3, true));
                            summary.Add(SummaryItem(line, 3, true));

                            return summary;
                        }

                        // Lines before the last one are each followed by a blank row.
                        summary.Add(SummaryItem(line, 3, true));
                        summary.Add(SummaryItem(string.Empty));
                        break;

                    default:
                        // Lines are added without blank rows; the last line is followed by one
                        // blank row, the action header and the severity row.
                        if (conditionsArray.LastOrDefault().Equals(line))
                        {
                            summary.Add(SummaryItem(line, 3, true));
                            summary.Add(SummaryItem(string.Empty));

                            // Put alert action and severity level after last condition
                            summary.Add(SummaryItem(string.Format(Shared.Properties.GuiStrings.SummaryOfAlerAction), 1));
                            summary.Add(SummaryItem(string.Format(Shared.Properties.GuiStrings.SummaryOfSeverityLevel, m_severityLevel), 3, true));
                            return summary;
                        }

                        summary.Add(SummaryItem(line, 3, true));
                        break;
                }
            }

            return summary;
        }

        private SummaryModel SetAlertSendEmailRecipientListSummary(SummaryModel summary)
        {
            // No recipient section is added until CreateSendEmailRecipientList has stored a
            // profile with a non-empty name.
            if (String.IsNullOrEmpty(m_rebuildedEmailRecipientList.Name))
            {
                return summary;
            }

            var summaryOfEmailRecipientList = string.Empty; 
            summaryOfEmailRecipientList = string.Format(Shared.Properties.GuiStrings.SummaryOfEmailRecipientList);

            summary.Add(SummaryItem(string.Empty));
            summary.Add(SummaryItem(summaryOfEmailRecipientList, 1));

            // Each of To, Cc and Bcc gets an indented row only when it has text.
            if (!string.IsNullOrEmpty(m_rebuildedEmailRecipientList.SendTo))
            {
                summary.Add(SummaryItem(string.Format("{0} {1}", GuiStrings.SendTo, m_rebuildedEmailRecipientList.SendTo), 3, true));
            }

            if (!string.IsNullOrEmpty(m_rebuildedEmailRecipientList.SendCc))
            {
                summary.Add(SummaryItem(string.Format("{0} {1}", GuiStrings.SendCc, m_rebuildedEmailRecipientList.SendCc), 3, true));
            }

            if (!string.IsNullOrEmpty(m_rebuildedEmailRecipientList.SendBcc))
            {
                summary.Add(SummaryItem(string.Format("{0} {1}", GuiStrings.SendBcc, m_rebuildedEmailRecipientList.SendBcc), 3, true));
            }

            return summary;
        }

        private SummaryModel SetAlertServerSummary(SummaryModel summary)
        {
            var summaryOfServers = string.Empty;
            // When alert is made on central then there are several affected servers (condition is not configured)
            summaryOfServers = string.Format(Shared.Properties.GuiStrings.SummaryOfServers, m_severityLevel.ToString(), m_alert.Servers.Count > 1 ? "s" : string.Empty);

            summary.Add(SummaryItem(summaryOfServers, 1));

            // When nothing was loaded into AffectedServers, the alert's own servers are used and
            // stay in the set afterwards.
            if (AffectedServers.Count == 0)
            {
                AddServers(m_alert.Servers);
            }
            foreach (var server in AffectedServers)
            {
                // Each server is listed as an indented row using the same description as the
                // compatible-server list.
                summary.Add(SummaryItem(ServerDescription(server), 3, true));
            }
            // A trailing blank row separates this section from the next.
            summary.Add(SummaryItem(string.Empty));

            return summary;
        }

        private SummaryModel SetWriteToWindowsEventLogSummary(SummaryModel summary)
        {
            var summaryWriteToWindowsEventLog = string.Format(Shared.Properties.GuiStrings.SummaryOfWriteToEventLog);
            // A blank row precedes the event log header.
            summary.Add(SummaryItem(string.Empty));
            summary.Add(SummaryItem(summaryWriteToWindowsEventLog, 1));

            return summary;
        }

        private SummaryItemWrapper SummaryItem(string summaryText, int level = 0, bool indentRight = false, int imageIndex = -1)
        {
            // Indented rows get five leading spaces, so "abc" becomes "     abc"; level and image
            // index are kept as separate properties.
            summaryText = indentRight ? summaryText.PadLeft(summaryText.Length + 5) : summaryText;

            // The -1 and null passed here are the same for every row; only text, level and image
            // index vary.
            return new SummaryItemWrapper(summaryText, -1, null)
            {
                Level = level,
                ImageIndex = imageIndex
            };
        }

        private bool ValidateAlertNameExists(string alertName)
        {
            var configurations = Communication.Instance.GetConfigurations();
            if (configurations == null)
            {
                // With no configurations to search the name is treated as already taken, so
                // ValidateAlertName returns the duplicate message.
                return true;
            }

            // The alert's own Id is excluded, so an edited alert keeps its name without clashing
            // with itself; names are compared with ==, which is case sensitive.
            return configurations.Any(
                p => p.Config.AlertingConfiguration.Alerts.Exists(
                    a => this.m_alert.Id != a.Id && a.Name == alertName));
        }

        private void ValidateConditionHasValues(IEnumerable<Condition> conditions)
        {
            foreach (var c in conditions)
            {
                // The first condition with no values sets the flag and stops this level; outer
                // levels keep looping, but the flag can only stay false, so the result is already
                // settled.
                if (c.Values.Count <= 0)
                {
                    m_conditionHasValues = false;
                    return;
                }
                // Recurses into NextConditions so nested conditions must have values too.
                this.ValidateConditionHasValues(c.NextConditions);
            }
        }
    }
}
