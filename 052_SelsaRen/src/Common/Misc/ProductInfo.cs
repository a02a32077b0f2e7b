/*
 * Holds process-wide product settings in one lazily built instance, which Initialize must fill
 * before most members are useful. Initialize stores the product id and derives the name through
 * the id's ProductName extension. It then picks telemetry ids and the free and edition flags in
 * InitFromProductId, takes the version from the caller or the entry assembly, and finally probes
 * for a development marker file. Before that call ProductName and Version are null, so
 * FormatVersion throws and the folder properties fall back as their summaries describe. The folder
 * properties rebuild their paths and may create directories on every read.
 */
using System;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Misc
{
    public class ProductInfo
    {
        /// <summary>
        /// The private constructor leaves Instance as the only way to get an object, so every
        /// caller shares the same fields.
        /// </summary>
        private ProductInfo()
        {
        }

        /// <summary>
        /// Lazy&lt;T&gt; built from a factory alone uses its thread-safe default mode, so
        /// concurrent first reads of Instance still run the constructor once.
        /// </summary>
        private static readonly Lazy<ProductInfo> s_instance = new Lazy<ProductInfo>(() => new ProductInfo());

        /// <summary>
        /// Development and release telemetry sub ids, both written by InitFromProductId;
        /// TelemetrySubId returns one of them depending on m_isDevelopmentMachine.
        /// </summary>
        private Guid m_telemetrySubIdDevelopment;
        private Guid m_telemetrySubIdRelease;
        /// <summary>
        /// False until CheckDevelopmentMachine runs at the end of Initialize, so TelemetrySubId
        /// read earlier gives the release id.
        /// </summary>
        private bool m_isDevelopmentMachine;

        public string AdditionalInformation { get; set; }

        #region Directories

        /// <summary>
        /// Built on each read from LocalApplicationData, the SelsaRen folder and ProductName; if
        /// ProductName is still null the path ends at the SelsaRen folder.
        /// </summary>
        public string ApplicationAppDataFolder
        {
            get
            {
                var appDataFolder =
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\SelsaRen\" +
                    ProductName;
                // Any failure to create the folder is swallowed and the path is returned anyway,
                // so callers must not assume it exists.
                try
                {
                    if (!Directory.Exists(appDataFolder))
                        Directory.CreateDirectory(appDataFolder);
                }
                catch
                { }
                return appDataFolder;
            }
        }

        #endregion

        /// <summary>
        /// Fixed text set by Initialize; null before it.
        /// </summary>
        public string CopyrightInfo { get; private set; }

        /// <summary>
        /// Documents folder plus SelsaRen plus ProductName, created on demand; any failure,
        /// including a null ProductName reaching Path.Combine, falls back to the process working
        /// directory.
        /// </summary>
        public string DefaultDirectory
        {
            get
            {
                try
                {
                    // Path.Combine supplies the separators here, unlike the string concatenation
                    // in ApplicationAppDataFolder.
                    var defaultFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SelsaRen");
                    // This is the step that throws ArgumentNullException when ProductName is still
                    // null, which sends control to the catch below.
                    defaultFolder = Path.Combine(defaultFolder, ProductName);
                    // When the folder exists nothing is created; otherwise CreateDirectory also
                    // creates a missing SelsaRen parent in the same call.
                    if (!Directory.Exists(defaultFolder))
                        Directory.CreateDirectory(defaultFolder);
                    return defaultFolder;
                }
                catch
                {
                    // Nothing is created or logged on this path; the caller gets the working
                    // directory as it is at that moment, and it can differ between reads.
                    return Environment.CurrentDirectory;
                }
            }
        }

        public string FormatVersion
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                sb.Append(Version.Major);
                sb.Append(".");
                sb.Append(Version.Minor.ToString("00"));
                sb.Append(".");
                sb.Append(Version.Build.ToString("0000"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// Reading this creates the single instance on first use but does not call Initialize;
        /// callers must do that once themselves.
        /// </summary>
        public static ProductInfo Instance
        {
            get
            {
                return s_instance.Value;
            }
        }

        /// <summary>
        /// This and the other private setters below are written only by Initialize and
        /// InitFromProductId.
        /// </summary>
        public SelsaRenProductId ProductId { get; private set; }

        public string ProductName { get; private set; }

        /// <summary>
        /// Set by InitFromProductId; no case sets both this and HasEdition, and both are cleared
        /// before each lookup.
        /// </summary>
        public bool IsFreeProduct { get; private set; }

        public bool HasEdition { get; private set; }

        /// <summary>
        /// Reflects the marker-file check made during the last Initialize; false before it.
        /// </summary>
        public bool IsDevelopmentMachine => m_isDevelopmentMachine;

        /// <summary>
        /// Product-level telemetry id, set in every case of InitFromProductId together with the two
        /// sub ids.
        /// </summary>
        public Guid TelemetryId { get; private set; }

        /// <summary>
        /// Evaluated on each read, so the choice follows m_isDevelopmentMachine as of the last
        /// Initialize.
        /// </summary>
        public Guid TelemetrySubId => m_isDevelopmentMachine ? m_telemetrySubIdDevelopment : m_telemetrySubIdRelease;

        /// <summary>
        /// Null before Initialize, and can stay null after it when no version is passed and the
        /// entry assembly is unavailable.
        /// </summary>
        public Version Version { get; private set; }

        public string UpdateManifestLocation
        {
            // Read from the appSettings section of the application configuration on every access;
            // ConfigurationManager returns null when the HttpManifestLocation key is absent.
            get { return System.Configuration.ConfigurationManager.AppSettings["HttpManifestLocation"]; }
        }

        /// <summary>
        /// Path of the local help file; null when the product has none, and online help is shown.
        /// </summary>
        public static string HelpFile { get; set; }

        public void Initialize(SelsaRenProductId productId, Version version = null)
        {
            ProductId = productId;
            // ProductName() is an extension on SelsaRenProductId; its result feeds both folder
            // properties and may be null, which they handle differently.
            ProductName = ProductId.ProductName();
            InitFromProductId();
            CopyrightInfo = "© 2020 Example Corp. ALL RIGHTS RESERVED.";

            // An explicit version wins; otherwise the entry assembly's version is used, and the
            // null-conditional leaves Version null when GetEntryAssembly returns null, as it does
            // when the process was not started from a managed executable.
            Version = version ?? Assembly.GetEntryAssembly()?.GetName().Version;

            CheckDevelopmentMachine();
        }

        private void CheckDevelopmentMachine()
        {
            // Only the existence of the marker at this fixed path matters and its contents are
            // never read; it is probed once per Initialize, so creating or deleting it later has
            // no effect until Initialize runs again.
            m_isDevelopmentMachine = File.Exists(@"C:\SelsaRen\SelsaRen.Telemetry.dev");
        }

        /// <summary>
        /// Both flags are cleared first so that a repeated Initialize cannot keep a flag from the
        /// previous product; each case then writes all three telemetry ids and sets at most one
        /// flag.
        /// </summary>
        private void InitFromProductId()
        {
            IsFreeProduct = false;
            HasEdition = false;
            switch (ProductId)
            {
                // Test and HostService are marked free, so IsFreeProduct becomes true and
                // HasEdition stays false from the reset.
                case SelsaRenProductId.Test:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                case SelsaRenProductId.HostService:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                // Analyze sets HasEdition, and IsFreeProduct stays false from the reset.
                case SelsaRenProductId.Analyze:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                // This case, like Audit, CICD and most others, writes only the three ids and
                // leaves both flags false.
                case SelsaRenProductId.Analyze_Plugin:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Audit:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                // Build also sets HasEdition, so code reading that flag cannot tell it apart from
                // Analyze or the other edition products.
                case SelsaRenProductId.Build:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.CICD:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Compare:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Complete:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                // Besides Test and HostService, the ids marked free are
                // DatabasePowerToolsForVsCode, the three Installer ids, SearchForMySQL and
                // Updater.
                case SelsaRenProductId.DatabasePowerToolsForVsCode:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                // Besides Analyze and Build, the ids that set HasEdition are DataDiff, Diff, Doc,
                // Enforce, Generate, Mask, Pump and Script.
                case SelsaRenProductId.DataDiff:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                // The ForMySQL variants of DataDiff, Diff and Doc set no flag, so they do not
                // inherit HasEdition from those products.
                case SelsaRenProductId.DataDiffForMySQL:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Decrypt:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Defrag:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Diff:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.DiffForMySQL:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Discover:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Doc:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.DocForMySQL:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Enforce:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.Generate:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.Installer:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                case SelsaRenProductId.InstallerDBA:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                case SelsaRenProductId.InstallerDeveloper:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                case SelsaRenProductId.Job:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Log:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Manage:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Mask:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.Model:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Propagate:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Pump:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.Refactor:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Script:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    HasEdition = true;
                    break;
                case SelsaRenProductId.Search:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                // SearchForMySQL is marked free while Search is not, so the two ids differ in
                // IsFreeProduct.
                case SelsaRenProductId.SearchForMySQL:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                // Mask_Plugin sets no flag even though Mask sets HasEdition.
                case SelsaRenProductId.Mask_Plugin:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.SourceControl:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Trigger:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.Backup:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.UnitTest:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                case SelsaRenProductId.QuestIDInnoSetup:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                // Updater is marked free, like the installer ids.
                case SelsaRenProductId.Updater:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    IsFreeProduct = true;
                    break;
                case SelsaRenProductId.Monitor:
                    TelemetryId = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdRelease = new Guid("00000000-0000-0000-0000-000000000000");
                    m_telemetrySubIdDevelopment = new Guid("00000000-0000-0000-0000-000000000000");
                    break;
                // Any id without a case ends here, including an integer cast to SelsaRenProductId
                // outside its members or a member that has no case yet; the exception carries no
                // parameter name or message.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
