using SelsaRen.Enforce.ScriptingHost;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Options container.
    /// </summary>
    [Serializable]
    public class Options : OptionsBase
    {
        #region Constants

        /// <summary>
        /// Default author company.
        /// </summary>
        public const string AUTHOR_COMPANY = "[Insert company name]";

        /// <summary>
        /// Default author name.
        /// </summary>
        public const string AUTHOR_NAME = "[Insert author name]";

        /// <summary>
        /// Default value for checking updates on startup.
        /// </summary>
        public const bool CHECKONSTARTUP = true;

        /// <summary>
        /// Default rule prefix.
        /// </summary>
        public const string IDPREFIX = "APX";

        /// <summary>
        /// Default log file extension.
        /// </summary>
        public const string LOG_FILE_EXTENSION = ".log";

        /// <summary>
        /// Log file name template constant.
        /// </summary>
        public const string LOG_FILENAME_TEMPLATE = ".log";

        /// <summary>
        /// Default value for showing patches.
        /// </summary>
        public const bool SHOWPATCHES = true;

        #endregion Constants

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether the installer should check for updates at start up.
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get { return this.CheckAtStartup.ConfigValue; }
            set { this.CheckAtStartup.ConfigValue = value; }
        }

        /// <summary>
        /// Gets or sets value that indicates the last used databases.
        /// </summary>
        /// <value>The last used databases.</value>
        public DatabaseSelection LastUsedDatabases
        {
            get
            {
                return this.lastUsedDatabases;
            }

            set
            {
                this.lastUsedDatabases = value;
            }
        }

        /// <summary>
        /// Project name
        /// </summary>
        public String ProjectName
        {
            get;
            set;
        }

        /// <summary>
        /// List with recent used project files.
        /// </summary>
        public ArrayList RecentProjectList
        {
            get { return this.recentProjectList; }
            set { this.recentProjectList = value; }
        }

        /// <summary>
        /// List with recent used server.
        /// </summary>
        public StringCollection RecentServersList
        {
            get { return this.recentServers; }
            set { this.recentServers = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the installer should show the "Maintenance Release Notes" page.
        /// </summary>
        public bool ShowPatches
        {
            get { return this.CheckForPatches.ConfigValue; }
            set { this.CheckForPatches.ConfigValue = value; }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Check all options with running version.
        /// </summary>
        /// <returns>
        /// True, if all options is set as default,
        /// otherwise returns false
        /// </returns>
        public bool GetIsDefault()
        {
            // The loop stops at the first non-default option; an empty items set counts as
            // default.
            bool result = true;
            foreach (OptionBase item in this.items.Values)
            {
                if (!item.IsDefault)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Check all options with running version.
        /// </summary>
        /// <returns>
        /// True, if any option is changed,
        /// otherwise returns false
        /// </returns>
        public bool GetIsDirty()
        {
            bool result = false;
            foreach (OptionBase item in this.items.Values)
            {
                if (item.IsDirty)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Initialize options with default values.
        /// </summary>
        public override void Initialize()
        {
            // Initialize re-seeds many options with their defaults; the values mirror the field
            // initializers below.
            DocumentFolder.Initialize(DefaultBaseDocumentFolder);
            RulebasesFolder.Initialize(DefaultBaseDocumentFolder);
            IgnoredRulesFolder.Initialize(DefaultBaseDocumentFolder);
            ShowTipsOnStartup.Initialize(true);
            ExportFolder.Initialize(DefaultBaseDocumentFolder);
            ImportFolder.Initialize(DefaultBaseDocumentFolder);
            ScriptLanguage.Initialize(global::SelsaRen.Enforce.ScriptingHost.ScriptLanguage.CSharp);
            // The author name and company come from OptionsBase helpers rather than fixed strings.
            AuthorName.Initialize(OptionsBase.GetFullUserName());
            AuthorCompany.Initialize(OptionsBase.GetCompanyName());
            AuthorLegal.Initialize(AUTHOR_LEGAL);
            // The default trace log folder is "Trace logs" under the product folder in My
            // Documents, through the FileSystem singleton.
            LogFolder.Initialize(FileSystem.Instance.TraceLogsFolderName);
            RulePrefix.Initialize(IDPREFIX);
            LogOperationType.Initialize(LoggerOperationType.Append);
            LogFileExtension.Initialize(LOG_FILE_EXTENSION);
            // The file-name template's built-in value is "%server%.%database%.%rulebase%", which
            // differs from the field initializer "%server%_%database%_%rulebase%".
            LogFilenameTemplate.Initialize(new FileNameTemplate().Value);
            LogDeleteLogsBeforeRun.Initialize(false);
            LogFilterType.Initialize(LoggerFilterType.ErrorsAndTraces);
            // Default impact weights are low 1, medium 3 and high 10.
            RecentProjectCount.Initialize(7);
            LowImpact.Initialize(1);
            MediumImpact.Initialize(3);
            HighImpact.Initialize(10);
            MaximizeMainWindow.Initialize(true);
            RulebaseTabBackColor.Initialize(Color.Empty);
            RulebaseTabTextColor.Initialize(Color.Empty);
            ResultsetTabBackColor.Initialize(Color.Empty);
            ResultsetTabTextColor.Initialize(Color.Empty);
            DisplayResultFailed.Initialize(true);
            ShowResultSummary.Initialize(true);
            DisplayResultPassed.Initialize(true);
            DisplayResultErrors.Initialize(true);
            DisplayResultIgnored.Initialize(true);
            DisplayIgnoreReason.Initialize(true);
            ResultExportSelectedXml.Initialize(false);
            ResultExportSelectedFixSql.Initialize(false);
            ResultExportTransactionFixSql.Initialize(true);
            ShowDefaultQualification.Initialize(false);
            InheritRules.Initialize(false);
        }

        /// <summary>
        /// Reset all options to config values.
        /// </summary>
        public void ResetToConfigValues()
        {
            foreach (OptionBase item in this.items.Values)
            {
                item.ResetToConfigValue();
            }
        }

        /// <summary>
        /// Reset all options to default values.
        /// </summary>
        public void ResetToDefaultValues()
        {
            foreach (OptionBase item in this.items.Values)
            {
                item.ResetToDefaultValue();
            }
        }

        /// <summary>
        /// Save updater options
        /// </summary>
        public void SaveUpdaterOptions()
        {
            // Save is inherited from OptionsBase and persists every option, not just the
            // updater-related ones.
            Save();
        }

        #endregion Public methods

        /// <summary>
        /// Author legal
        /// </summary>
        public static readonly String AUTHOR_LEGAL = "© 2018 [Insert company name]";

        /// <summary>
        /// Author company
        /// </summary>
        [XmlElement]
        public AuthorCompanyOption AuthorCompany = new AuthorCompanyOption(OptionsBase.GetCompanyName());

        /// <summary>
        /// Author legal
        /// </summary>
        [XmlElement]
        public StringOptionBase AuthorLegal = new StringOptionBase(AUTHOR_LEGAL);

        /// <summary>
        /// Author name
        /// </summary>
        [XmlElement]
        public AuthorNameOption AuthorName = new AuthorNameOption(OptionsBase.GetFullUserName());

        /// <summary>
        /// Indicates whether the updates should be checked at startup.
        /// </summary>
        [XmlElement]
        public BoolOptionBase CheckAtStartup = new BoolOptionBase(true);

        /// <summary>
        /// Indicates whether the installer should show patches.
        /// </summary>
        [XmlElement]
        public BoolOptionBase CheckForPatches = new BoolOptionBase(true);

        [XmlElement]
        public BoolOptionBase DisplayIgnoreReason = new BoolOptionBase(true);

        /// <summary>
        /// Gets or sets value that indicate whenever user need see all errors.
        /// </summary>
        [XmlElement]
        public BoolOptionBase DisplayResultErrors = new BoolOptionBase(true);

        /// <summary>
        /// Gets or sets value that indicate whenever user need see all failed results.
        /// </summary>
        [XmlElement]
        public BoolOptionBase DisplayResultFailed = new BoolOptionBase(true);

        /// <summary>
        /// Gets or sets value that indicate whenever user need see all violations incorrectly ignored.
        /// </summary>
        [XmlElement]
        public BoolOptionBase DisplayResultIgnored = new BoolOptionBase(true);

        /// <summary>
        /// Gets or sets value that indicate whenever user need see all passed results.
        /// </summary>
        [XmlElement]
        public BoolOptionBase DisplayResultPassed = new BoolOptionBase(true);

        /// <summary>
        /// Document folder
        /// </summary>
        [XmlElement]
        public StringOptionBase DocumentFolder = new StringOptionBase(DefaultBaseDocumentFolder);

        [XmlElement]
        public IntOptionBase ErrorCount = new IntOptionBase(10);

        /// <summary>
        /// Error counter impact indicators
        /// </summary>
        [XmlElement]
        public BoolOptionBase ErrorCounterIndicators = new BoolOptionBase(false);

        /// <summary>
        /// Export folder
        /// </summary>
        [XmlElement]
        public StringOptionBase ExportFolder = new StringOptionBase(DefaultBaseDocumentFolder);

        [XmlElement]
        public IntOptionBase FailThreshold = new IntOptionBase(10);

        [XmlElement]
        public BoolOptionBase FailureOnMoreThenIndicator = new BoolOptionBase(false);

        [XmlElement]
        public IntOptionBase FailViolation = new IntOptionBase(10);

        [XmlElement]
        public IntOptionBase HighImpact = new IntOptionBase(10);

        [XmlElement]
        public HtmlReportOptions HtmlReport = new HtmlReportOptions();

        /// <summary>
        /// Ignored rules folder
        /// </summary>
        [XmlElement]
        public StringOptionBase IgnoredRulesFolder = new StringOptionBase(DefaultBaseDocumentFolder);

        [XmlElement]
        public IntOptionBase ImpactCount = new IntOptionBase(10);

        /// <summary>
        /// Impact count indicators
        /// </summary>
        [XmlElement]
        public BoolOptionBase ImpactCounterIndicators = new BoolOptionBase(false);

        /// <summary>
        /// Import folder
        /// </summary>
        [XmlElement]
        public StringOptionBase ImportFolder = new StringOptionBase(DefaultBaseDocumentFolder);

        [XmlElement]
        public BoolOptionBase InheritRules = new BoolOptionBase(false);

        /// <summary>
        /// The last used databases have a public property but no XmlElement attribute on this
        /// field.
        /// </summary>
        private DatabaseSelection lastUsedDatabases = new DatabaseSelection();

        /// <summary>
        /// Indicates whether log files are deleted before run.
        /// </summary>
        [XmlElement]
        public BoolOptionBase LogDeleteLogsBeforeRun = new BoolOptionBase(false);

        /// <summary>
        /// Log file extension
        /// </summary>
        [XmlElement]
        public StringOptionBase LogFileExtension = new StringOptionBase(LOG_FILE_EXTENSION);

        /// <summary>
        /// Log file name
        /// </summary>
        [XmlElement]
        public StringOptionBase LogFilenameTemplate = new StringOptionBase("%server%_%database%_%rulebase%");

        /// <summary>
        /// Filters applied to error logging results
        /// </summary>
        [XmlElement]
        public LoggerFilterTypeOption LogFilterType = new LoggerFilterTypeOption(LoggerFilterType.ErrorsAndTraces);

        /// <summary>
        /// Lof file path
        /// </summary>
        [XmlElement]
        public StringOptionBase LogFolder = new StringOptionBase(FileSystem.Instance.TraceLogsFolderName);

        /// <summary>
        /// Log operation mode
        /// </summary>
        [XmlElement]
        public LoggerOperationTypeOption LogOperationType = new LoggerOperationTypeOption(LoggerOperationType.Append);

        [XmlElement]
        public IntOptionBase LowImpact = new IntOptionBase(1);

        /// <summary>
        /// Indicates whether the main window should be maximized.
        /// </summary>
        [XmlElement]
        public BoolOptionBase MaximizeMainWindow = new BoolOptionBase(true);

        [XmlElement]
        public IntOptionBase MediumImpact = new IntOptionBase(3);

        /// <summary>
        /// Recent project count.
        /// </summary>
        [XmlElement]
        public IntOptionBase RecentProjectCount = new IntOptionBase(7);

        /// <summary>
        /// Rule prefix
        /// </summary>
        [XmlElement]
        public StringOptionBase RulePrefix = new StringOptionBase(IDPREFIX);

        [XmlElement]
        public IntOptionBase ViolationCount = new IntOptionBase(10);

        [XmlElement]
        public BoolOptionBase ViolationCounterIndicators = new BoolOptionBase(false);

        #region XmlIgnore

        /// <summary>
        /// Show tips option
        /// </summary>
        [XmlElement]
        private BoolOptionBase ShowTipsOnStartup = new BoolOptionBase(true);

        #endregion XmlIgnore

        /// <summary>
        /// The recent project list is declared as strings for XML serialization, so only string
        /// items are supported.
        /// </summary>
        [XmlElement(Type = typeof(String))]
        private ArrayList recentProjectList = new ArrayList();

        [XmlElement]
        private StringCollection recentServers = new StringCollection();

        [XmlElement]
        public BoolOptionBase ResultExportSelectedFixSql = new BoolOptionBase(false);

        [XmlElement]
        public BoolOptionBase ResultExportSelectedXml = new BoolOptionBase(false);

        [XmlElement]
        public BoolOptionBase ResultExportTransactionFixSql = new BoolOptionBase(true);

        /// <summary>
        /// Gets or sets backcolor of result view tab.
        /// </summary>
        [XmlElement]
        public ColorOptionBase ResultsetTabBackColor = new ColorOptionBase(Color.Empty);

        /// <summary>
        /// Gets or sets forecolor of result view tab.
        /// </summary>
        [XmlElement]
        public ColorOptionBase ResultsetTabTextColor = new ColorOptionBase(Color.Empty);

        /// <summary>
        /// Rulebases folder
        /// </summary>
        [XmlElement]
        public StringOptionBase RulebasesFolder = new StringOptionBase(DefaultBaseDocumentFolder);

        /// <summary>
        /// Gets or sets backcolor of RuleBase tab.
        /// </summary>
        [XmlElement]
        public ColorOptionBase RulebaseTabBackColor = new ColorOptionBase(Color.Empty);

        /// <summary>
        /// Gets or sets forecolor of RuleBase tab.
        /// </summary>
        [XmlElement]
        public ColorOptionBase RulebaseTabTextColor = new ColorOptionBase(Color.Empty);

        /// <summary>
        /// Script language
        /// </summary>
        [XmlElement]
        public ScriptLanguageOption ScriptLanguage = new ScriptLanguageOption(global::SelsaRen.Enforce.ScriptingHost.ScriptLanguage.CSharp);

        [XmlElement]
        public IntOptionBase SeverityIndex = new IntOptionBase(2);

        /// <summary>
        /// Show default qualified names in results
        /// </summary>
        [XmlElement]
        public BoolOptionBase ShowDefaultQualification = new BoolOptionBase(false);

        /// <summary>
        /// Indicates if brief rule summary should be shown.
        /// </summary>
        [XmlElement]
        public BoolOptionBase ShowResultSummary = new BoolOptionBase(true);

        /// <summary>
        /// Show summary result
        /// </summary>
        [XmlElement]
        public BoolOptionBase ShowSummaryResult = new BoolOptionBase(true);

        [XmlElement]
        public IntOptionBase VersionFormat = new IntOptionBase(1);
    }

    public class AuthorCompanyOption : OptionBase
    {
        #region construction

        internal AuthorCompanyOption()
        {
        }

        internal AuthorCompanyOption(string aDefaultValue)
            : base(aDefaultValue)
        {
        }

        #endregion construction

        #region Properties

        [XmlAttribute]
        public string ConfigValue
        {
            // ToString throws when configValue is null.
            get { return this.configValue.ToString(); }
            // Setting the config value also sets the running value, so a loaded setting takes
            // effect immediately.
            set { this.configValue = this.runningValue = value; }
        }

        [XmlIgnore]
        public string DefaultValue
        {
            get { return this.defaultValue.ToString(); }
            set { this.defaultValue = value; }
        }

        [XmlIgnore]
        public string RunningValue
        {
            get { return this.runningValue.ToString(); }
            set { this.runningValue = value; }
        }
        #endregion
    }

    public class AuthorNameOption : OptionBase
    {
        #region construction

        internal AuthorNameOption()
        {
        }

        internal AuthorNameOption(string aDefaultValue)
            : base(aDefaultValue)
        {
        }

        #endregion construction

        #region Properties

        [XmlAttribute]
        public string ConfigValue
        {
            get { return this.configValue.ToString(); }
            set { this.configValue = this.runningValue = value; }
        }

        [XmlIgnore]
        public string DefaultValue
        {
            get { return this.defaultValue.ToString(); }
            set { this.defaultValue = value; }
        }

        [XmlIgnore]
        public string RunningValue
        {
            get { return this.runningValue.ToString(); }
            set { this.runningValue = value; }
        }
        #endregion
    }

    /// <summary> Summary description for BoolOptionBase. </summary>
    public class BoolOptionBase : OptionBase
    {
        #region construction

        internal BoolOptionBase()
        {
        }

        internal BoolOptionBase(bool aDefultValue)
            : base(aDefultValue)
        {
        }

        #endregion construction

        #region Properties

        public bool ConfigValue
        {
            // The unboxing cast throws when the stored object is not a bool, for example after a
            // null was stored.
            get { return (bool)this.configValue; }
            set { this.configValue = this.runningValue = value; }
        }

        [XmlIgnore]
        public bool DefaultValue
        {
            get { return (bool)this.defaultValue; }
            set { this.defaultValue = value; }
        }

        [XmlIgnore]
        public bool RunningValue
        {
            get { return (bool)this.runningValue; }
            set { this.runningValue = value; }
        }

        #endregion Properties
    }

    /// <summary>
    /// Color option
    /// </summary>
    public class ColorOptionBase : OptionBase
    {
        #region construction

        internal ColorOptionBase()
        {
        }

        internal ColorOptionBase(Color aDefaultValue)
            : base(aDefaultValue)
        {
        }

        #endregion construction

        #region Properties

        [XmlIgnore]
        public Color ConfigValue
        {
            get { return (Color)this.configValue; }
            set { this.configValue = this.runningValue = value; }
        }

        [XmlIgnore]
        public Color DefaultValue
        {
            get { return (Color)this.defaultValue; }
            set { this.defaultValue = value; }
        }

        /// <summary>
        /// Colors are serialized as an ARGB integer because Color itself does not serialize as an
        /// attribute.
        /// </summary>
        [XmlAttribute]
        public Int32 RealValue
        {
            get
            {
                return ((Color)this.configValue).ToArgb();
            }
            set
            {
                Color color = Color.FromArgb(value);
                // Any alpha of 0 is read back as Color.Empty, so a stored Color.Empty (ARGB 0)
                // round-trips to Empty instead of transparent black.
                if (color.A == 0)
                {
                    color = Color.Empty;
                }

                this.configValue = this.runningValue = color;
            }
        }

        [XmlIgnore]
        public Color RunningValue
        {
            get { return (Color)this.runningValue; }
            set { this.runningValue = value; }
        }
        #endregion
    }

    public class HtmlReportOptions : OptionBase
    {

        #region construction

        /// <summary>
        /// The default is a fresh HtmlOptions instance, created when the options are constructed.
        /// </summary>
        internal HtmlReportOptions(): base(new HtmlOptions())
        {
        }

       

        #endregion construction

        #region Properties

        public HtmlOptions ConfigValue
        {
            get { return (HtmlOptions)this.configValue; }
            set { this.configValue = this.runningValue = value; }
        }

        [XmlIgnore]
        public HtmlOptions DefaultValue
        {
            get { return (HtmlOptions)this.defaultValue; }
            set { this.defaultValue = value; }
        }

        [XmlIgnore]
        public HtmlOptions RunningValue
        {
            get { return (HtmlOptions)this.runningValue; }
            set { this.runningValue = value; }
        }
        #endregion
    }

    /// <summary> Summary description for BoolOptionBase. </summary>
    public class IntOptionBase : OptionBase
    {
        #region construction

        internal IntOptionBase()
        {
        }

        internal IntOptionBase(int aDefaultValue)
            : base(aDefaultValue)
        {
        }

        #endregion construction

        #region Properties

        public int ConfigValue
        {
            get { return (int)this.configValue; }
            set { this.configValue = this.runningValue = value; }
        }

        [XmlIgnore]
        public int DefaultValue
        {
            get { return (int)this.defaultValue; }
            set { this.defaultValue = value; }
        }

        [XmlIgnore]
        public int RunningValue
        {
            get { return (int)this.runningValue; }
            set { this.runningValue = value; }
        }
        #endregion
    }
}
