/*
 * Holds the application's saved settings and round-trips them as XML in ManageOptions.xml under
 * the product's app-data folder. Load deserializes a temporary instance with XmlSerializer and
 * copies its properties onto the current one through CopyTo. If the file is missing or cannot be
 * read, Load falls back to SetDefaults instead. Save writes the whole object back and then raises
 * TelemetryOptionsChanged. SetDefaults sets the scalar flags first, then fills the nested view
 * models through the Set* helpers and replaces the quick-action presets with objects from the
 * *Default factory methods. The helpers write into nested objects created by the constructor, so
 * those objects must exist before SetDefaults runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.UI;
using SelsaRen.Enforce.ScriptingHost;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using Resources = SelsaRen.Manage.Shared.Properties.Resources;

namespace SelsaRen.Manage.Shared
{
    using System;
    /// <summary>
    /// XmlSerializer writes each public read-write property, so a new property is saved
    /// automatically. Load restores it only if CopyTo also copies it, because Load reads into a
    /// temporary object and then copies.
    /// </summary>
    public class ManageOptions : IThemeOptions, IUpdaterOptions, Common.ReactiveTelemetry.ITelemetryOptions
    {
        /// <summary>
        /// Cache for the options path. It is filled on the first read of OptionsFileName and reused
        /// afterwards, so the app-data folder is looked up only once.
        /// </summary>
        private static string s_optionsFileName;
        /// <summary>
        /// Raised by Save after a successful serialization, not when individual properties change,
        /// so subscribers only hear of telemetry changes once they are written to disk.
        /// </summary>
        public event Action TelemetryOptionsChanged;
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the shared instance once, on the first read of
        /// Instance, even if several threads read it at the same time. That instance holds
        /// constructor values only, since nothing here calls Load.
        /// </summary>
        private static readonly Lazy<ManageOptions> s_instance =
            new Lazy<ManageOptions>(() => new ManageOptions());

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, and it runs again for the
        /// temporary object Load deserializes. It creates the nested view models that the Set*
        /// helpers write into. Folders, MyGeneralSettings, MyDefaultHealthCheck and
        /// QuickHealthCheckOptionsTemp stay null here; among these, SetDefaults fills only Folders.
        /// </summary>
        public ManageOptions()
        {
            MyDefaultDocumentationOutput = new DocumentationOutputViewModel();
            DocumentationOutput = new DocumentationOutputViewModel();
            MyDefaultDocumentationOutput = new DocumentationOutputViewModel();
            GeneralSettings = new GeneralSettingsViewModel();
            MyDefaultComparison = new ComparisonSettingsViewModel();
            MyDefaultSnapshot = new SnapshotSettingsViewModel();
            QuickComparisonOptions = new QuickComparisonViewModel();
            QuickDocumentationOptions = new QuickDocumentationViewModel();
            QuickHealthCheckOptions = new List<HealthCheckMyDefaultViewModel>();
            QuickSnapshotOptions = new QuickSnapshotViewModel();
            QuickScanOptions = new QuickScanViewModel();
            HealthSettingsViewModel = new HealthSettingsViewModel();
            MyHealthSettingViewModel = new HealthSettingsViewModel();
            DomainCredentials = new List<CredentialsViewModel>();
            // Same default theme that SetDefaults applies, so Theme is set even if defaults are
            // never applied.
            Theme = Theming.GetDefaultTheme();
        }

        /// <summary>
        /// A separate settable slot with no link to Instance; nothing in this class assigns it.
        /// </summary>
        public static ManageOptions Default { get; set; }

        public static ManageOptions Instance
        {
            get { return s_instance.Value; }
        }

        /// <summary>
        /// Both Load and Save use this path. Only Save makes sure the folder exists.
        /// </summary>
        private static string OptionsFileName
        {
            get
            {
                return s_optionsFileName ??
                       (s_optionsFileName = Path.Combine(Common.Misc.ProductInfo.Instance.ApplicationAppDataFolder,
                           "ManageOptions.xml"));
            }
        }

        public string ActivitiesSavePath { get; set; }
        public bool CheckAtStartupSQLVersionList { get; set; }
        public bool CheckForUpdatesAtStartup { get; set; }
        public bool chHeader { get; set; }
        public DocumentationOutputViewModel DocumentationOutput { get; set; }
        public List<CredentialsViewModel> DomainCredentials { get; set; }
        public bool DontShowRenewal { get; set; }
        public string EmailAddress { get; set; }
        public string EmailPassword { get; set; }
        public bool EnableSsl { get; set; }
        public int FilterDays { get; set; }
        public bool FolderNameAscending { get; set; }
        /// <summary>
        /// Null after construction. SetDefaults replaces it with a new list of three names, and
        /// Load replaces it with whatever the file held, which is null if the element is absent.
        /// </summary>
        public List<string> Folders { get; set; }
        public GeneralSettingsViewModel GeneralSettings { get; set; }
        public HealthSettingsViewModel HealthSettingsViewModel { get; set; }
        /// <summary>
        /// Location, Size and State are saved and copied like everything else, but SetDefaults does
        /// not touch them. After construction they hold their type defaults: an empty point, an
        /// empty size and FormWindowState.Normal.
        /// </summary>
        public Point Location { get; set; }
        public bool MyCheckAtStartupSQLVersionList { get; set; }
        public ComparisonSettingsViewModel MyDefaultComparison { get; set; }
        public DocumentationOutputViewModel MyDefaultDocumentationOutput { get; set; }
        public List<HealthCheckMyDefaultViewModel> MyDefaultHealthCheck { get; set; }
        public SnapshotSettingsViewModel MyDefaultSnapshot { get; set; }
        public GeneralSettingsViewModel MyGeneralSettings { get; set; }
        public HealthSettingsViewModel MyHealthSettingViewModel { get; set; }
        public int? Port { get; set; }
        public QuickComparisonViewModel QuickComparisonOptions { get; set; }
        public QuickDocumentationViewModel QuickDocumentationOptions { get; set; }
        public List<HealthCheckMyDefaultViewModel> QuickHealthCheckOptions { get; set; }
        public List<HealthCheckMyDefaultViewModel> QuickHealthCheckOptionsTemp { get; set; }
        public QuickScanViewModel QuickScanOptions { get; set; }
        public QuickSnapshotViewModel QuickSnapshotOptions { get; set; }
        public bool ShowPatches { get; set; }
        public Size Size { get; set; }
        public Theme Skin { get; set; }
        public string SmtpServer { get; set; }
        public FormWindowState State { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// False after plain construction, like every other bool here. SetDefaults switches
        /// TelemetryOn and CheckForUpdatesAtStartup on, so Instance reports them off until defaults
        /// are applied or a file is loaded.
        /// </summary>
        public bool TelemetryOn { get; set; }
        public string Theme { get; set; }

        /// <summary>
        /// Assigns property by property onto the target. List properties are assigned by reference,
        /// so afterwards both objects share the same list instances. QuickHealthCheckOptionsTemp is
        /// not copied, and each object keeps its own event subscribers.
        /// </summary>
        public void CopyTo(ManageOptions options)
        {
            options.ActivitiesSavePath = this.ActivitiesSavePath;
            options.chHeader = this.chHeader;
            options.CheckForUpdatesAtStartup = this.CheckForUpdatesAtStartup;
            options.CheckAtStartupSQLVersionList = this.CheckAtStartupSQLVersionList;
            options.DomainCredentials = this.DomainCredentials;
            options.DocumentationOutput = this.DocumentationOutput;
            options.DontShowRenewal = this.DontShowRenewal;
            options.EmailAddress = this.EmailAddress;
            options.EmailPassword = this.EmailPassword;
            options.EnableSsl = this.EnableSsl;
            options.FilterDays = this.FilterDays;
            options.FolderNameAscending = this.FolderNameAscending;
            options.Folders = this.Folders;
            options.GeneralSettings = this.GeneralSettings;
            options.HealthSettingsViewModel = this.HealthSettingsViewModel;
            options.Location = this.Location;
            options.MyCheckAtStartupSQLVersionList = this.MyCheckAtStartupSQLVersionList;
            options.MyDefaultComparison = this.MyDefaultComparison;
            options.MyDefaultDocumentationOutput = this.MyDefaultDocumentationOutput;
            options.MyDefaultHealthCheck = this.MyDefaultHealthCheck;
            options.MyDefaultSnapshot = this.MyDefaultSnapshot;
            options.MyGeneralSettings = this.MyGeneralSettings;
            options.MyHealthSettingViewModel = this.MyHealthSettingViewModel;
            options.Port = this.Port;
            options.QuickComparisonOptions = this.QuickComparisonOptions;
            options.QuickDocumentationOptions = this.QuickDocumentationOptions;
            options.QuickHealthCheckOptions = this.QuickHealthCheckOptions;
            options.QuickScanOptions = this.QuickScanOptions;
            options.QuickSnapshotOptions = this.QuickSnapshotOptions;
            options.ShowPatches = this.ShowPatches;
            options.Size = this.Size;
            options.Skin = this.Skin;
            options.SmtpServer = this.SmtpServer;
            options.State = this.State;
            options.Subject = this.Subject;
            options.TelemetryOn = this.TelemetryOn;
            options.Theme = this.Theme;
        }

        public void Load()
        {
            // On first run there is no file, so defaults are applied and written right away. The
            // next start then finds a file and takes the deserialize path.
            if (!File.Exists(OptionsFileName))
            {
                SetDefaults();
                // This Save also raises TelemetryOptionsChanged, during Load itself.
                Save();
                return;
            }

            // The reader is opened outside the try, so a file that exists but cannot be opened
            // throws out of Load instead of falling back to defaults.
            using (var reader = new StreamReader(OptionsFileName))
            {
                try
                {
                    // Deserializing into a separate object and copying from it keeps this
                    // instance, and the subscribers attached to it, in place.
                    var serializer = new XmlSerializer(typeof(ManageOptions));
                    var options = (ManageOptions)serializer.Deserialize(reader);
                    // Every copied property is assigned, including those absent from the XML. An
                    // absent property takes whatever the temporary object's constructor gave it,
                    // or null.
                    options.CopyTo(this);
                }
                catch (Exception ex)
                {
                    // Any exception from deserializing or casting is logged, and defaults replace
                    // the in-memory settings. The unreadable file is not rewritten here; it stays
                    // until the next Save.
                    Common.Logging.Logger.Exception(ex);
                    SetDefaults();
                }
            }
        }

        public void Save()
        {
            // Save can run before anything else has created the app-data folder, for example on
            // first run from Load.
            var fileDirectory = Common.Misc.ProductInfo.Instance.ApplicationAppDataFolder;

            if (!Directory.Exists(fileDirectory))
            {
                Directory.CreateDirectory(fileDirectory);
            }

            // The StreamWriter is opened outside the try, so I/O errors while opening reach the
            // caller. Only serialization errors are logged and swallowed.
            using (var writer = new StreamWriter(OptionsFileName))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(ManageOptions));
                    serializer.Serialize(writer, this);
                    // Reached only when Serialize returned without throwing, so a failed write
                    // logs the error and skips the event.
                    TelemetryOptionsChanged?.Invoke();
                }
                catch (Exception ex)
                {
                    Common.Logging.Logger.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Entry point for IUpdaterOptions. It writes the whole options object, not just the
        /// updater fields, and so also raises TelemetryOptionsChanged.
        /// </summary>
        public void SaveUpdaterOptions()
        {
            Save();
        }

        /// <summary>
        /// Applies defaults in memory only. Callers must call Save to keep them; Load does so on
        /// first run but not after a failed read.
        /// </summary>
        public void SetDefaults()
        {
            // The flags and Theme are assigned before SetGeneralOptions because that method copies
            // CheckForUpdatesAtStartup, ShowPatches, DontShowRenewal, Theme and TelemetryOn into
            // GeneralSettings. Calling it earlier would copy the previous values.
            Folders = new List<string>();
            Theme = Theming.GetDefaultTheme();
            ShowPatches = false;
            CheckForUpdatesAtStartup = true;
            DontShowRenewal = false;
            TelemetryOn = true;
            FolderNameAscending = true;

            // Folders ends up holding exactly General, Test and Production, in that order.
            Folders.AddRange(new List<string>() {"General", "Test", "Production"});
            // These helpers write into the existing GeneralSettings, DocumentationOutput and
            // HealthSettingsViewModel objects rather than replacing them, so those properties must
            // be non-null. The constructor creates them, but if a Load had copied null into one of
            // them, these calls would throw.
            SetGeneralOptions();
            SetInventoryDefaults();
            SetDocumentationOptions();
            SetHealthDefaults();

            // Unlike the helpers above, the quick-action presets are built as new objects by the
            // factory methods and replace the current ones outright.
            QuickScanOptions = QuickScanOptionsDefault();
            QuickHealthCheckOptions = QuickHealthCheckOptionsDefault();
            QuickSnapshotOptions = QuickSnapshotViewModelDefault();
            QuickComparisonOptions = QuickComparisonViewModelDefault();
            QuickDocumentationOptions = QuickDocumenterViewModelDefault();
        }

        /// <summary>
        /// Each call builds a new preset in which only the SQL Server scan is on. The domain, IP
        /// range, port range, WMI, SCM and SSRP options are off, with empty strings and zero ports.
        /// </summary>
        public QuickScanViewModel QuickScanOptionsDefault()
        {
            var scanViewModel = new QuickScanViewModel();
            scanViewModel.IncludeSQLServer = true;
            scanViewModel.IncludeSSAS = false;
            scanViewModel.IncludeSSIS = false;
            scanViewModel.IncludeSSRS = false;
            scanViewModel.IsDomainChecked = false;
            scanViewModel.IsDomainChecked = false;
            scanViewModel.DNS = "";
            scanViewModel.User = "";
            scanViewModel.Password = "";
            scanViewModel.IPChecked = false;
            scanViewModel.FromIP = "";
            scanViewModel.ToIP = "";
            scanViewModel.Port = false;
            scanViewModel.PortFrom = 0;
            scanViewModel.PortTo = 0;
            scanViewModel.WMI = false;
            scanViewModel.SCM = false;
            scanViewModel.SSRP = false;

            return scanViewModel;
        }

        /// <summary>
        /// Every pair below becomes its own HealthCheckMyDefaultViewModel, so the result has 47
        /// entries in exactly the listed order.
        /// </summary>
        public List<HealthCheckMyDefaultViewModel> QuickHealthCheckOptionsDefault()
        {
            var quickHealthCheckList = new List<HealthCheckMyDefaultViewModel>();
            var activeRowsList = new List<Tuple<string, bool>>();

            activeRowsList.Add(new Tuple<string, bool>("1", true));
            activeRowsList.Add(new Tuple<string, bool>("2", false));
            activeRowsList.Add(new Tuple<string, bool>("3", false));
            activeRowsList.Add(new Tuple<string, bool>("4", false));
            activeRowsList.Add(new Tuple<string, bool>("5", false));
            activeRowsList.Add(new Tuple<string, bool>("6", false));
            activeRowsList.Add(new Tuple<string, bool>("7", false));
            activeRowsList.Add(new Tuple<string, bool>("8", false));
            activeRowsList.Add(new Tuple<string, bool>("9", false));
            activeRowsList.Add(new Tuple<string, bool>("2", true));
            activeRowsList.Add(new Tuple<string, bool>("1", false));
            activeRowsList.Add(new Tuple<string, bool>("21", false));
            activeRowsList.Add(new Tuple<string, bool>("22", false));
            activeRowsList.Add(new Tuple<string, bool>("23", false));
            activeRowsList.Add(new Tuple<string, bool>("24", false));
            activeRowsList.Add(new Tuple<string, bool>("25", false));
            activeRowsList.Add(new Tuple<string, bool>("26", false));
            activeRowsList.Add(new Tuple<string, bool>("27", false));
            activeRowsList.Add(new Tuple<string, bool>("28", false));
            activeRowsList.Add(new Tuple<string, bool>("29", false));
            activeRowsList.Add(new Tuple<string, bool>("3", true));
            activeRowsList.Add(new Tuple<string, bool>("10", false));
            activeRowsList.Add(new Tuple<string, bool>("11", false));
            activeRowsList.Add(new Tuple<string, bool>("4", true));
            activeRowsList.Add(new Tuple<string, bool>("12", false));
            activeRowsList.Add(new Tuple<string, bool>("13", false));
            activeRowsList.Add(new Tuple<string, bool>("5", true));
            activeRowsList.Add(new Tuple<string, bool>("30", false));
            activeRowsList.Add(new Tuple<string, bool>("31", false));
            activeRowsList.Add(new Tuple<string, bool>("32", false));
            activeRowsList.Add(new Tuple<string, bool>("6", true));
            activeRowsList.Add(new Tuple<string, bool>("14", false));
            activeRowsList.Add(new Tuple<string, bool>("15", false));
            activeRowsList.Add(new Tuple<string, bool>("16", false));
            activeRowsList.Add(new Tuple<string, bool>("17", false));
            activeRowsList.Add(new Tuple<string, bool>("18", false));
            activeRowsList.Add(new Tuple<string, bool>("20", false));
            activeRowsList.Add(new Tuple<string, bool>("7", false));
            activeRowsList.Add(new Tuple<string, bool>("19", false));
            activeRowsList.Add(new Tuple<string, bool>("8", true));
            activeRowsList.Add(new Tuple<string, bool>("33", false));
            activeRowsList.Add(new Tuple<string, bool>("34", false));
            activeRowsList.Add(new Tuple<string, bool>("35", false));
            activeRowsList.Add(new Tuple<string, bool>("36", false));
            activeRowsList.Add(new Tuple<string, bool>("37", false));
            activeRowsList.Add(new Tuple<string, bool>("38", false));
            activeRowsList.Add(new Tuple<string, bool>("39", false));

            // Item1 becomes RuleId and Item2 becomes HasChildren; no other property is set on the
            // entries.
            foreach (var row in activeRowsList)
            {
                var temp = new HealthCheckMyDefaultViewModel();
                temp.RuleId = row.Item1;
                temp.HasChildren = row.Item2;
                quickHealthCheckList.Add(temp);
            }

            return quickHealthCheckList;
        }

        /// <summary>
        /// The snapshot, comparison and documentation presets use the same five filter node names.
        /// Each factory builds its own list, so editing one preset's list leaves the others
        /// unchanged.
        /// </summary>
        public QuickSnapshotViewModel QuickSnapshotViewModelDefault()
        {
            var snapshotViewModel = new QuickSnapshotViewModel();
            var listNodes = new List<string>();
            listNodes.Add("Server");
            listNodes.Add("Information");
            listNodes.Add("Settings");
            listNodes.Add("Configuration");
            listNodes.Add("User options");
            snapshotViewModel.QuickActionFilterNodes = listNodes;
            // Stored as literal text containing the %Server% and %Date% tokens; nothing here
            // substitutes them.
            snapshotViewModel.NameTemplate = "_%Server%_%Date%";
            return snapshotViewModel;
        }

        /// <summary>
        /// Uses the same filter nodes as the snapshot preset, but sets no NameTemplate, so it keeps
        /// whatever QuickComparisonViewModel starts with.
        /// </summary>
        public QuickComparisonViewModel QuickComparisonViewModelDefault()
        {
            var comparisonViewModel = new QuickComparisonViewModel();
            var listNodes = new List<string>();
            listNodes.Add("Server");
            listNodes.Add("Information");
            listNodes.Add("Settings");
            listNodes.Add("Configuration");
            listNodes.Add("User options");
            comparisonViewModel.QuickActionFilterNodes = listNodes;

            return comparisonViewModel;
        }

        /// <summary>
        /// Also sets a target folder under the user's Personal (Documents) folder. The backslash
        /// inside the second argument yields Documents\SelsaRen\SelsaRen Manage, the same path
        /// SetDocumentationOptions builds from separate segments.
        /// </summary>
        public QuickDocumentationViewModel QuickDocumenterViewModelDefault()
        {
            var documentationViewModel = new QuickDocumentationViewModel();
            var listNodes = new List<string>();
            listNodes.Add("Server");
            listNodes.Add("Information");
            listNodes.Add("Settings");
            listNodes.Add("Configuration");
            listNodes.Add("User options");
            documentationViewModel.QuickActionFilterNodes = listNodes;
            documentationViewModel.NameTemplate = "_%Server%_%Date%";
            documentationViewModel.FolderName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen\\SelsaRen Manage");
            documentationViewModel.SelectedItem = 4;
            return documentationViewModel;
        }

        /// <summary>
        /// Overwrites settings in place on the existing DocumentationOutput object;
        /// MyDefaultDocumentationOutput is not touched.
        /// </summary>
        public void SetDocumentationOptions()
        {

            // The filename template keeps its tokens as literal text. The remaining defaults
            // select DOCX, A4 portrait, Times New Roman and the classic style.
            DocumentationOutput.axVariablesFilename = "%Server%_%Date%_%Time24%_%Time12%";
            DocumentationOutput.cmbCustomText = CustomTextPosition.Header;
            DocumentationOutput.PageOrientation = PageOrientation.Portrait;
            DocumentationOutput.PageSize = PageSize.A4;
            DocumentationOutput.cmbFileFormat = OutputFormatEnum.Docx;
            // The three-segment Path.Combine gives Documents\SelsaRen\SelsaRen Manage, matching
            // the folder of the quick documentation preset.
            DocumentationOutput.btnEditFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen", "SelsaRen Manage");
            DocumentationOutput.txtTextFooter = "Sample footer text";
            DocumentationOutput.txtTextHeader = "Sample header text";
            DocumentationOutput.txtFooterFontIndex = 4;
            DocumentationOutput.txtHeaderFontIndex = 4;
            DocumentationOutput.cmbFont = CustomTextFont.TimesNewRoman;
            DocumentationOutput.StyleType = StyleOptionType.Classic;

        }

        /// <summary>
        /// Resets GeneralSettings in place. Archiving, the quick snapshot, server folders and the
        /// quick health run are turned off, and the four text fields take resource defaults with
        /// their checkboxes off.
        /// </summary>
        public void SetGeneralOptions()
        {
            GeneralSettings.isArchiveCRD = false;
            GeneralSettings.isArchiveOlder = false;
            GeneralSettings.createQuickSnapshot = false;
            GeneralSettings.addSQLServerFolders = false;
            GeneralSettings.serverFolder = null;
            GeneralSettings.runQuickHealth = false;
            GeneralSettings.txtAuthor = Resources.AuthorDefault;
            GeneralSettings.txtLegal = Resources.CompanyDefault;
            GeneralSettings.txtLink = Resources.LinkDefault;
            GeneralSettings.txtText = Resources.TextDefault;
            GeneralSettings.chAuthor = false;
            GeneralSettings.chLegal = false;
            GeneralSettings.chLink = false;
            GeneralSettings.chText = false;
            // These five values copy the top-level properties as they are at call time, which is
            // why SetDefaults sets those properties first.
            GeneralSettings.CheckForUpdatesAtStartup = CheckForUpdatesAtStartup;
            GeneralSettings.ShowPatches = ShowPatches;
            GeneralSettings.DontShowRenewal = DontShowRenewal;
            GeneralSettings.Theme = Theme;
            GeneralSettings.TelemetryOn = TelemetryOn;
        }

        /// <summary>
        /// Resets the existing HealthSettingsViewModel in place. The severity levels are numbered
        /// 1, 2 and 3 from low to high, every result kind is shown, and Transact-SQL is the script
        /// language.
        /// </summary>
        public void SetHealthDefaults()
        {
            HealthSettingsViewModel.ScriptLanguage = ScriptLanguage.TransactSQL;
            HealthSettingsViewModel.LowSeverity = 1;
            HealthSettingsViewModel.MediumSeverity = 2;
            HealthSettingsViewModel.HighSeverity = 3;
            HealthSettingsViewModel.ShowError = true;
            HealthSettingsViewModel.ShowFail = true;
            HealthSettingsViewModel.ShowIgnore = true;
            HealthSettingsViewModel.ShowPass = true;
            HealthSettingsViewModel.ShowSummaryReport = true;
            HealthSettingsViewModel.ImpactScore = 3;
            HealthSettingsViewModel.IsImpactScoreMore = false;
            HealthSettingsViewModel.IncludeTransactionCode = false;
            HealthSettingsViewModel.PromptForReason = false;
            HealthSettingsViewModel.ShowSummaryReport = false;
            HealthSettingsViewModel.IsImpactScore = false;
            HealthSettingsViewModel.ShowResults = true;
        }
        /// <summary>
        /// The inventory defaults are a single flag, which turns on the SQL version list check at
        /// startup.
        /// </summary>
        public void SetInventoryDefaults()
        {
            CheckAtStartupSQLVersionList = true;
        }
    }
}
