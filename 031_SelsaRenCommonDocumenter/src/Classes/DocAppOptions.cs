using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.Common.Documenter.Classes
{
    #region Class DocAppOptions

    [Serializable]
    [XmlRoot("SelsaRenDocOptions")]
    public class DocAppOptions : IThemeOptions, IEditorOptions, IUpdaterOptions, ITelemetryOptions
    {
        /// <summary>
        /// The chained parameterless constructor runs SetDefaults first, so members CopyTo does not
        /// copy keep their default values rather than being left unset.
        /// </summary>
        public DocAppOptions(DocAppOptions original) : this()
        {
            original.CopyTo(this);
        }

        public DocAppOptions()
        {
            // Defaults are applied in the constructor so a new instance, and one built by the XML
            // serializer before it reads the file, starts fully populated.
            SetDefaults();
        }

        #region TAGS

        /// <summary>
        /// The database tag (<c>%database%</c>).
        /// </summary>
        public const string tag_database = "%database%";
        /// <summary>
        /// The date tag (<c>%date%</c>).
        /// </summary>
        public const string tag_date = "%date%";
        /// <summary>
        /// The server tag (<c>%server%</c>).
        /// </summary>
        public const string tag_server = "%server%";
        /// <summary>
        /// The SQL Server tag (<c>%sqlserver%</c>).
        /// </summary>
        public const string tag_sqlserver = "%sqlserver%";
        /// <summary>
        /// The SSAS Model tag (<c>%ssasmodel%</c>).
        /// </summary>
        public const string tag_ssasModel = "%ssasmodel%";
        /// <summary>
        /// The SSIS Package tag (<c>%ssispackage%</c>).
        /// </summary>
        public const string tag_ssisPackage = "%ssispackage%";
        /// <summary>
        /// The SSRS item tag (<c>%ssrsitem%</c>).
        /// </summary>
        public const string tag_ssrsItem = "%ssrsitem%";
        /// <summary>
        /// The Tableau Site tag (<c>%tableausite%</c>).
        /// </summary>
        public const string tag_tableauSite = "%tableausite%";
        /// <summary>
        /// The time tag (<c>%time%</c>).
        /// </summary>
        public const string tag_time = "%time%";

        #endregion TAGS

        /// <summary>
        /// The filepath tag (<c>{filepath}</c>) used in command line arguments templates.
        /// </summary>
        private const string TAG_FILE_PATH = "{filepath}";
        /// <summary>
        /// The namespace tag (<c>{namespace}</c>) used in command line arguments templates.
        /// </summary>
        private const string TAG_NAMESPACE = "{namespace}";
        /// <summary>
        /// The titleid tag (<c>{titleid}</c>) used in command line arguments templates.
        /// </summary>
        private const string TAG_TITLE_ID = "{titleid}";


        #region DEFAULT VALUES

        /// <summary>
        /// Determines whether the cache is active by default.
        /// <seealso cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.CacheActive"/>
        /// </summary>
        private const bool DEFAULT_CACHE_ACTIVE = true;
        /// <summary>
        /// The default cache expire time.
        /// <seealso cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.CacheExpireTime"/>
        /// </summary>
        private const int DEFAULT_CACHE_EXPIRE_TIME = 600000;
        /// <summary>
        /// The default cache size.
        /// <seealso cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.CacheSize"/>
        /// </summary>
        private const int DEFAULT_CACHE_SIZE = 100;
        /// <summary>
        /// The default compile timeout.
        /// </summary>
        private const int DEFAULT_COMPILE_TIMEOUT = 10;
        /// <summary>
        /// The default connection timeout.
        /// </summary>
        private const uint DEFAULT_CONNECTION_TIMEOUT = 90;
        /// <summary>
        /// The default count recent items.
        /// </summary>
        private const int DEFAULT_COUNT_RECENT_ITEMS = 7;
        /// <summary>
        /// The default date format.
        /// </summary>
        private const string DEFAULT_DATE_FORMAT = "MM/dd/yyyy";
        /// <summary>
        /// Determines whether the intermediary files will be deleted by default.
        /// <seealso cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.DeleteIntermediaryFiles"/>
        /// </summary>
        private const bool DEFAULT_DELETE_INTERMEDIARY_FILES = true;
        /// <summary>
        /// The default help comp argument.
        /// </summary>
        private const string DEFAULT_HELP_COMP_ARG = "-p \"{filepath}\"";
        /// <summary>
        /// The default help explore argument.
        /// </summary>
        private const string DEFAULT_HELP_EXPLORE_ARG = "/helpcol ms-help://{namespace}/{titleid}";
        /// <summary>
        /// The default help reg namespace argument.
        /// </summary>
        private const string DEFAULT_HELP_REG_NAMESPACE_ARG = "-n \"{namespace}\" -c \"{filepath}\"";
        /// <summary>
        /// The default help reg title id argument.
        /// </summary>
        private const string DEFAULT_HELP_REG_TITLE_ID_ARG = "-n \"{namespace}\" -i \"{titleid}\" -s \"{filepath}\"";
        /// <summary>
        /// The default hot key add database.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_DATABASE = "Ctrl+Shift+Alt+D";
        /// <summary>
        /// The default hot key add database snapshot.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_DATABASE_SNAPSHOT = "Ctrl+Shift+Alt+H";
        /// <summary>
        /// The default hot key add server engine.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_SERVER_ENGINE = "Ctrl+Shift+Alt+L";
        /// <summary>
        /// The default hot key add SharePoint Farm.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_SHAREPOINT_FARM = "Ctrl+Shift+Alt+F";
        /// <summary>
        /// The default hot key add SSAS.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_SSAS = "Ctrl+Shift+Alt+M";
        /// <summary>
        /// The default hot key add SSIS.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_SSIS = "Ctrl+Shift+Alt+P";
        /// <summary>
        /// The default hot key add SSRS.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_SSRS = "Ctrl+Shift+Alt+R";
        /// <summary>
        /// The default hot key add Tableau.
        /// </summary>
        private const string DEFAULT_HOTKEY_ADD_TABLEAU = "Ctrl+Shift+Alt+T";
        /// <summary>
        /// The default hot key create database snapshot.
        /// </summary>
        private const string DEFAULT_HOTKEY_CREATE_DATABASE_SNAPSHOT = "Ctrl+Shift+Alt+C";
        /// <summary>
        /// The default hot key extended property editor.
        /// </summary>
        private const string DEFAULT_HOTKEY_EXTENDED_PROPERTY_EDITOR = "Ctrl+Shift+Alt+E";
        /// <summary>
        /// The default hot key generate.
        /// </summary>
        private const string DEFAULT_HOTKEY_GENERATE = "Ctrl+Shift+Alt+G";
        /// <summary>
        /// The default hot key new project.
        /// </summary>
        private const string DEFAULT_HOTKEY_NEW_PROJECT = "Ctrl+Shift+Alt+N";
        /// <summary>
        /// The default hot key open project.
        /// </summary>
        private const string DEFAULT_HOTKEY_OPEN_PROJECT = "Ctrl+Shift+Alt+O";
        /// <summary>
        /// The default hot key save project.
        /// </summary>
        private const string DEFAULT_HOTKEY_SAVE_PROJECT = "Ctrl+Shift+Alt+S";
        /// <summary>
        /// The default hot key save project as.
        /// </summary>
        private const string DEFAULT_HOTKEY_SAVE_PROJECT_AS = "Ctrl+Shift+Alt+A";
        /// <summary>
        /// The default time format.
        /// </summary>
        private const string DEFAULT_TIME_FORMAT = "HH:mm:ss";

        #endregion DEFAULT VALUES

        #region PRIVATE VARIABLES

        /// <summary>
        /// Path of folder from which the application has been launched.
        /// </summary>
        private static string s_applicationPath;
        /// <summary>
        /// The singleton instance of this class <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.Instance"/>
        /// </summary>
        private static DocAppOptions s_instance;
        /// <summary>
        /// Filename of the XML file with the options.
        /// </summary>
        private static string s_optionsFileName;
        /// <summary>
        /// Content of the author <see cref="System.Windows.Forms.CheckState"/>.
        /// </summary>
        private CheckState m_authorChecked;
        /// <summary>
        /// The unit for cache expire time.
        /// </summary>
        private long m_cacheExpireTime;
        /// <summary>
        /// The path to cached files from SSIS (not the most optimal way to manage the cache)
        /// </summary>
        private string m_cachePath;
        /// <summary>
        /// The cache maximum size.
        /// </summary>
        private int m_cacheSize;

        /// <summary>
        /// The date format
        /// </summary>
        private string m_dateFormat;

        /// <summary>
        /// The path to the Microsoft Help Compiler
        /// </summary>
        private string m_help2CompilerPath;
        /// <summary>
        /// The path to the Microsoft Help Explorer
        /// </summary>
        private string m_help2ExplorerPath;
        /// <summary>
        /// The path to the Microsoft Help Registration Tool
        /// </summary>
        private string m_help2RegistrationPath;
        /// <summary>
        /// The hot key add database.
        /// </summary>
        private string m_hotKeyAddDatabase;
        /// <summary>
        /// The hot key add database snapshot.
        /// </summary>
        private string m_hotKeyAddDatabaseSnapshot;
        /// <summary>
        /// The hot key add server engine.
        /// </summary>
        private string m_hotKeyAddServerEngine;
        /// <summary>
        /// The hot key add shares point.
        /// </summary>
        private string m_hotKeyAddSharePoint;
        /// <summary>
        /// The hot key add SharePoint farm.
        /// </summary>
        private string m_hotKeyAddSharePointFarm;
        /// <summary>
        /// The hot key add SSAS.
        /// </summary>
        private string m_hotKeyAddSSAS;
        /// <summary>
        /// The hot key add SSIS.
        /// </summary>
        private string m_hotKeyAddSSIS;
        /// <summary>
        /// The hot key add SSRS.
        /// </summary>
        private string m_hotKeyAddSSRS;
        /// <summary>
        /// The hot key add Tableau.
        /// </summary>
        private string m_hotKeyAddTableau;
        /// <summary>
        /// Whether the hot key for add database is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddDatabase;
        /// <summary>
        /// Whether the hot key add database snapshot is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddDatabaseSnapshot;
        /// <summary>
        /// Whether the hot key add server engine is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddServerEngine;
        /// <summary>
        /// Whether the hot key add sharepoint is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddSharePoint;
        /// <summary>
        /// Whether the hot key add sharepoint farm is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddSharePointFarm;
        /// <summary>
        /// Whether the hot key for add SSAS is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddSSAS;
        /// <summary>
        /// Whether the hot key for add SSIS is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddSSIS;
        /// <summary>
        /// Whether the hot key for add SSRS is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddSSRS;
        /// <summary>
        /// Whether the hot key for add Tableau is checked.
        /// </summary>
        private bool m_hotKeyCheckedAddTableau;
        /// <summary>
        /// Whether the hot key for create database snapshot is checked.
        /// </summary>
        private bool m_hotKeyCheckedCreateDatabaseSnapshot;
        /// <summary>
        /// Whether the hot key for extended property editor is checked.
        /// </summary>
        private bool m_hotKeyCheckedExtendedPropertyEditor;
        /// <summary>
        /// Whether the hot key for generate is checked.
        /// </summary>
        private bool m_hotKeyCheckedGenerate;
        /// <summary>
        /// Whether the hot key for new project is checked.
        /// </summary>
        private bool m_hotKeyCheckedNewProject;
        /// <summary>
        /// Whether the hot key for open project is checked.
        /// </summary>
        private bool m_hotKeyCheckedOpenProject;
        /// <summary>
        /// Whether the hot key for save project is checked.
        /// </summary>
        private bool m_hotKeyCheckedSaveProject;
        /// <summary>
        /// Whether the hot key for save project as is checked.
        /// </summary>
        private bool m_hotKeyCheckedSaveProjectAs;
        /// <summary>
        /// The hot key create database snapshot.
        /// </summary>
        private string m_hotKeyCreateDatabaseSnapshot;
        /// <summary>
        /// The hotkey extended property editor.
        /// </summary>
        private string m_hotkeyExtendedPropertyEditor;
        /// <summary>
        /// The hot key generate.
        /// </summary>
        private string m_hotKeyGenerate;
        /// <summary>
        /// The hot key new project.
        /// </summary>
        private string m_hotKeyNewProject;
        /// <summary>
        /// The hot key open project.
        /// </summary>
        private string m_hotKeyOpenProject;
        /// <summary>
        /// The hot key save project.
        /// </summary>
        private string m_hotKeySaveProject;
        /// <summary>
        /// The hot key save project as.
        /// </summary>
        private string m_hotKeySaveProjectAs;

        /// <summary>
        /// <Document Type="App Option">Specifies the AzureInteractiveClientId. It is used as API token for interacting with Azure Services</Document>
        /// </summary>
        private string m_AzureInteractiveClientId = string.Empty;

        /// <summary>
        /// <Document Type="App Option">Specifies the AzureInteractiveRedirectUrl. It is used as API token for interacting with Azure Services</Document>
        /// </summary>
        private string m_AzureInteractiveRedirectUrl = string.Empty;

        /// <summary>
        /// <Document Type="App Option">Whether the cache is active by default.<see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.CacheActive"/></Document>
        /// </summary>
        private bool m_cacheActive = true;

        /// <summary>
        /// <Document Type="App Option">The whole color schema is based on the selected main color - its alpha part.</Document>
        /// </summary>
        private byte m_colorSchemaAlpha = Color.SkyBlue.A;

        /// <summary>
        /// <Document Type="App Option">The whole color schema is based on the selected main color -- its blue part.</Document>
        /// </summary>
        private byte m_colorSchemaBlue = Color.SkyBlue.B;

        /// <summary>
        /// <Document Type="App Option">The whole color schema is based on the selected main color -- its green part.</Document>
        /// </summary>
        private byte m_colorSchemaGreen = Color.SkyBlue.G;

        /// <summary>
        /// <Document Type="App Option">The whole color schema is based on the selected main color -- its red part.</Document>
        /// </summary>
        private byte m_colorSchemaRed = Color.SkyBlue.R;

        /// <summary>
        /// <Document Type="App Option">Timeout setting for compiling NotePages</Document>
        /// </summary>
        private uint m_compileTimeout = DEFAULT_COMPILE_TIMEOUT;
        /// <summary>
        /// <Document Type="App Option">Connection timeout setting for all SelsaRen Documenter database connections</Document>
        /// </summary>
        private uint m_connectionTimeout = 30;

        /// <summary>
        /// <Document Type="App Option">On intermediate files deletion. <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.DeleteIntermediaryFiles"/></Document>
        /// </summary>
        private bool m_deleteIntermediaryFiles = DEFAULT_DELETE_INTERMEDIARY_FILES;

        /// <summary>
        /// <Document Type="App Option">The dimensions of the graphical dependencies image</Document>
        /// </summary>
        private Size m_graphicalDepImageSize = new Size(10000, 10000);

        /// <summary>
        /// <Document Type="App Option">File location for storing intermediate files</Document>
        /// </summary>
        private string m_intermediaryFilesLocation = string.Empty;

        /// <summary>
        /// <Document Type="App Option">
        /// Keep last selected profile path used for selection of databases
        /// </Document>
        /// </summary>
        private string m_lastDatabaseSelectionProfilePath = string.Empty;

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected database name. DbEngine dependency
        /// </Document>
        /// </summary>
        private DocConnectionInfo m_lastDbEngineConnection = new DocConnectionInfo();

        /// <summary>
        /// <Document Type="App Option">Last user selected folder when opening the project</Document>
        /// </summary>
        private string m_lastOpenedProjectFolder = string.Empty;
        /// <summary>
        /// <Document Type="App Option">
        /// Last selected server name. DbEngine and SqlEngine dependency
        /// </Document>
        /// </summary>
        private DocConnectionInfo m_lastServerEngineConnection = new DocConnectionInfo();

        /// <summary>
        /// <Document Type="App Option">
        /// Keep last selected profile path used for selection of servers
        /// </Document>
        /// </summary>
        private string m_lastServerSelectionProfilePath = string.Empty;

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SharePoint server. SharePointEngine dependency
        /// </Document>
        /// </summary>
        private DocConnectionInfo m_lastSharePointConnection;

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SSAS server. SsasEngine dependency
        /// </Document>
        /// </summary>
        private DocConnectionInfo m_lastSsasConnection;

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SSIS connection. Ssis dependency
        /// </Document>
        /// </summary>
        private DocConnectionInfo m_lastSsisConnection = new DocConnectionInfo();

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SSRS server. SsrsReporting dependency
        /// </Document>
        /// </summary>
        private DocConnectionInfo m_lastSsrsConnection = new DocConnectionInfo();

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected Tableau site and user details. TableauSiteEngine dependency
        /// </Document>
        /// </summary>
        private DocConnectionInfo m_lastTableauConnection;

        /// <summary>
        /// <Document Type="App Option">Last manually opened .osadoc project</Document>
        /// </summary>
        private string m_lastProject;

        /// <summary>
        /// <Document Type="App Option">Last database used for Extended property editor saved in .adocoptions</Document>
        /// </summary>
        private DocConnectionInfo m_lastUsedExtPropDbEngine = new DocConnectionInfo();

        /// <summary>
        /// <Document Type="App Option">Last database used for Custom tags saved in .adocoptions</Document>
        /// </summary>
        private DocConnectionInfo m_lastUsedCustomTagsDbEngine = new DocConnectionInfo();

        /// <summary>
        /// <Document Type="App Option">Content of the legal <see cref="System.Windows.Forms.CheckState"/>.</Document>
        /// </summary>
        private CheckState m_legalChecked;
        /// <summary>
        /// <Document Type="App Option">Content of the link <see cref="System.Windows.Forms.CheckState"/>.</Document>
        /// </summary>
        private CheckState m_linkChecked;
        /// <summary>
        /// <Document Type="App Option">
        /// The maximum number of recent programs
        /// </Document>
        /// </summary>
        private int m_maximumRecentFiles = 5;
        /// <summary>
        /// <Document Type="App Option">
        /// Default output directory
        /// </Document>
        /// </summary>
        private string m_outputDir;
        /// <summary>
        /// <Document Type="App Option">What will be next actions that application will do at startup</Document>
        /// </summary>
        private StartupActionType m_startupAction = StartupActionType.ShowLastOpened;
        /// <summary>
        /// <Document Type="App Option">Content of the text <see cref="System.Windows.Forms.CheckState"/>.</Document>
        /// </summary>
        private CheckState m_textChecked;
        /// <summary>
        /// The time format
        /// </summary>
        private string m_timeFormat;

        /// <summary>
        /// Stores values of the formats of the date.
        /// </summary>
        public string[] AvailableFormats { get; } = {
                                                        "MM/dd/yyyy",
                                                        "MM/dd/yyyy hh:mm:ss",
                                                        "MM/dd/yyyy hh:mm:ss tt",
                                                        "M/d/yyyy hh:mm:ss",
                                                        "M/d/yyyy hh:mm:ss tt",
                                                        "dd/MM/yyyy hh:mm:ss tt",
                                                        "M/d/yyyy hh:mm:ss",
                                                        "dd/MM/yyyy hh:mm:ss",
                                                        "d/M/yyyy hh:mm:ss tt",
                                                        "yyyy-MM-dd hh:mm:ss tt",
                                                        "yyyy-M-d hh:mm:ss tt",
                                                        "d/M/yyyy hh:mm:ss",
                                                        "yyyy-MM-dd hh:mm:ss",
                                                        "yyyy-M-d hh:mm:ss",
                                                        "MMMM-dd-yy hh:mm:ss tt",
                                                        "MMMM d, yyyy hh:mm:ss tt",
                                                        "MMMM dd, yyyy hh:mm:ss tt",
                                                        "yyyy.MM.dd hh:mm:ss tt",
                                                        "yyyy.M.d hh:mm:ss tt",

                                                        "dd/MM/yyyy HH:mm:ss",
                                                        "d/M/yyyy HH:mm:ss",
                                                        "yyyy-MM-dd HH:mm:ss",
                                                        "dd.MM.yyyy HH:mm:ss",
                                                        "d.M.yyyy HH:mm:ss",
                                                        "yyyy-M-d HH:mm:ss",
                                                        "MMMM-dd-yy HH:mm:ss",
                                                        "MMMM d, yyyy HH:mm:ss",
                                                        "MMMM dd, yyyy HH:mm:ss",
                                                        "yyyy.MM.dd HH:mm:ss",
                                                        "yyyy.M.d HH:mm:ss",
                                                        "M/d/yyyy hh:mm:ss",

                                                        "dd/MM/yyyy",
                                                        "MM/dd/yyyy",
                                                        "d/M/yyyy",
                                                        "M/d/yyyy",
                                                        "yyyy-MM-dd",
                                                        "dd.MM.yyyy",
                                                        "d.M.yyyy",
                                                        "yyyy-M-d",
                                                        "MMMM-dd-yy",
                                                        "MMMM d, yyyy",
                                                        "MMMM dd, yyyy",
                                                        "yyyy.MM.dd",
                                                        "yyyy.M.d",

                                                        "MM/dd/yyyy HH:mm:ss"
                                                    };

        /// <summary>
        /// Keeps last opened files (limited by <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.MaximumRecentFiles"/>)
        /// </summary>
        public List<RecentFileDoc> RecentFiles { get; } = new List<RecentFileDoc>();

        /// <summary>
        /// Keeps last opened folders (limited by <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.MaximumRecentFiles"/>)
        /// </summary>
        public ArrayList RecentFolders { get; } = new ArrayList();

        #endregion PRIVATE VARIABLES

        #region PROPERTIES

        /// <summary>
        /// Gets the application path.
        /// </summary>
        public static string ApplicationPath
        {
            // Cached after the first call, so later changes to the assembly location are not seen.
            get
            {
                if (s_applicationPath != null)
                {
                    return s_applicationPath;
                }

                s_applicationPath = typeof(DocAppOptions).Assembly.Location;
                // Cuts at the last backslash, e.g. "C:\Tools\App\Doc.dll" gives "C:\Tools\App". A
                // location with no backslash gives -1 and Substring throws.
                int index = s_applicationPath.LastIndexOf('\\');
                s_applicationPath = s_applicationPath.Substring(0, index);

                return s_applicationPath;
            }
        }

        /// <summary>
        /// Gets or sets content of the author <see cref="System.Windows.Forms.CheckState"/>.
        /// </summary>
        public CheckState AuthorChecked
        {
            get => m_authorChecked;
            set => m_authorChecked = value;
        }

        /// <summary>
        /// <Document Type="App Option">Specifies the AzureInteractiveClientId used for interacting with Azure Services</Document>
        /// </summary>
        public string AzureInteractiveClientId
        {
            get => m_AzureInteractiveClientId;
            set => m_AzureInteractiveClientId = value;
        }

        /// <summary>
        /// <Document Type="App Option">Specifies the AzureInteractiveRedirectUrl used for interacting with Azure Services</Document>
        /// </summary>
        public string AzureInteractiveRedirectUrl
        {
            get => m_AzureInteractiveRedirectUrl;
            set => m_AzureInteractiveRedirectUrl = value;
        }

        /// <summary>
        /// <Document Type="App Option">Whether the cache is active by default.<see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.CacheActive"/>
        /// </Document>
        /// </summary>
        public bool CacheActive
        {
            get => m_cacheActive;
            set => m_cacheActive = value;
        }

        /// <summary>
        /// Gets or sets the unit for cache expire time.
        /// </summary>
        public long CacheExpireTime
        {
            get => m_cacheExpireTime;
            set => m_cacheExpireTime = value;
        }

        /// <summary>
        /// The path to cached files from SSIS (not the most optimal way to manage the cache)
        /// </summary>
        public string CachePath
        {
            get => m_cachePath;
            set => m_cachePath = value;
        }

        public string CachePath2005
        {
            get
            {
                // Each versioned cache getter creates its folder on first read, so reading the
                // property has a file-system side effect and can throw if CachePath is null or not
                // writable.
                var path = System.IO.Path.Combine(CachePath, "SSIS2005");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public string CachePath2008
        {
            get
            {
                var path = System.IO.Path.Combine(CachePath, "SSIS2008");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public string CachePath2012
        {
            get
            {
                var path = System.IO.Path.Combine(CachePath, "SSIS2012");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public string CachePath2014
        {
            get
            {
                var path = System.IO.Path.Combine(CachePath, "SSIS2014");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        /// <summary>
        /// Gets or sets the cache maximum size.
        /// </summary>
        public int CacheSize
        {
            get => m_cacheSize;
            set => m_cacheSize = value;
        }

        /// <summary>
        /// <Document Type="App Option">Whether to check for updates at startup</Document>
        /// </summary>
        public bool CheckForUpdatesAtStartup { get; set; }

        /// <summary>
        /// Gets or sets the whole color schema is based on the selected main color - its alpha part.
        /// </summary>
        public byte ColorSchemaA
        {
            get => m_colorSchemaAlpha;
            set => m_colorSchemaAlpha = value;
        }

        /// <summary>
        /// Gets or sets the whole color schema is based on the selected main color - its blue part.
        /// </summary>
        public byte ColorSchemaB
        {
            get => m_colorSchemaBlue;
            set => m_colorSchemaBlue = value;
        }

        /// <summary>
        /// Gets or sets the whole color schema is based on the selected main color - its green part.
        /// </summary>
        public byte ColorSchemaG
        {
            get => m_colorSchemaGreen;
            set => m_colorSchemaGreen = value;
        }

        /// <summary>
        /// Gets or sets the whole color schema is based on the selected main color - its red part.
        /// </summary>
        public byte ColorSchemaR
        {
            get => m_colorSchemaRed;
            set => m_colorSchemaRed = value;
        }

        /// <summary>
        /// The whole color schema is based on the selected main color.
        /// </summary>
        [XmlIgnore]
        public Color ColorScheme
        {
            // Color.FromArgb takes alpha first, then red, green, blue; the four byte members are
            // what gets serialized since this property is ignored by XmlSerializer.
            get => Color.FromArgb(m_colorSchemaAlpha, m_colorSchemaRed, m_colorSchemaGreen, m_colorSchemaBlue);
            set
            {
                m_colorSchemaRed = value.R;
                m_colorSchemaGreen = value.G;
                m_colorSchemaBlue = value.B;
                m_colorSchemaAlpha = value.A;
            }
        }

        public AppColorTheme ColorTheme
        {
            get
            {
                // Theme names are matched case-insensitively; any name other than these two,
                // including null, maps to Colorful.
                if (string.Equals(Theme, "Office 2013", StringComparison.InvariantCultureIgnoreCase))
                {
                    return AppColorTheme.White;
                }

                if (string.Equals(Theme, "Visual Studio 2013 Dark", StringComparison.InvariantCultureIgnoreCase))
                {
                    return AppColorTheme.Dark;
                }

                return AppColorTheme.Colorful;
            }
        }


        /// <summary>
        /// <Document Type="App Option">Timeout setting for compiling NotePages</Document>
        /// </summary>
        public uint CompileTimeout
        {
            get => m_compileTimeout;
            set => m_compileTimeout = value;
        }

        /// <summary>
        /// <Document Type="App Option">Connection timeout setting for all SelsaRen Documenter database connections</Document>
        /// </summary>
        public uint ConnectionTimeout
        {
            get => m_connectionTimeout;
            set => m_connectionTimeout = value;
        }

        /// <summary>
        /// Gets or sets content of the author.
        /// </summary>
        public string CopyrightAuthor { get; set; }
        /// <summary>
        /// Gets or sets content of the comments.
        /// </summary>
        public string CopyrightComments { get; set; }

        /// <summary>
        /// Gets or sets content of the link.
        /// </summary>
        public string CopyrightLink { get; set; }

        /// <summary>
        /// Gets or sets content of the text.
        /// </summary>
        public string CopyrightText { get; set; }

        /// <summary>
        /// CurrentFormat and DateFormat share m_dateFormat, so setting either changes both and both
        /// are written to the XML.
        /// </summary>
        public string CurrentFormat
        {
            get => m_dateFormat;
            set => m_dateFormat = value;
        }

        public string DateFormat
        {
            get => m_dateFormat;
            set => m_dateFormat = value;
        }


        private static string DefaultCachePath
        {
            get
            {
                // Creates the SSISCache folder whenever SetDefaults runs, which includes every
                // construction and every deserialization.
                string defaultCachePath = System.IO.Path.Combine(DocFileSystem.DocAppDataFolder,"SSISCache");
                if (!Directory.Exists(defaultCachePath))
                {
                    Directory.CreateDirectory(defaultCachePath);
                }
                return defaultCachePath;
            }
        }

        /// <summary>
        /// <Document Type="App Option">On intermediate files deletion. <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.DeleteIntermediaryFiles"/>
        /// </Document>
        /// </summary>
        public bool DeleteIntermediaryFiles
        {
            get => m_deleteIntermediaryFiles;
            set => m_deleteIntermediaryFiles = value;
        }

        /// <summary>
        /// The dimensions of the graphical dependencies image
        /// </summary>
        public Size GraphicalDepImageSize
        {
            get => m_graphicalDepImageSize;
            set => m_graphicalDepImageSize = value;
        }

        public string Help2CompArgumentsTemplate { get; set; }

        /// <summary>
        /// The path to the Microsoft Help Compiler
        /// </summary>
        public string Help2CompilerPath
        {
            get => m_help2CompilerPath;
            set => m_help2CompilerPath = value;
        }

        public string Help2ExploreArgumentsTemplate { get; set; }

        /// <summary>
        /// The path to the Microsoft Help Explorer
        /// </summary>
        public string Help2ExplorePath
        {
            get => m_help2ExplorerPath;
            set => m_help2ExplorerPath = value;
        }

        /// <summary>
        /// The path to the Microsoft Help Registration Tool
        /// </summary>
        public string Help2RegistrationPath
        {
            get => m_help2RegistrationPath;
            set => m_help2RegistrationPath = value;
        }

        public string Help2RegNamespaceArgumentsTemplate { get; set; }

        public string Help2RegTitleIdArgumentsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the hot key add database.
        /// </summary>
        public string HotKeyAddDatabase
        {
            get => m_hotKeyAddDatabase;
            set => m_hotKeyAddDatabase = value;
        }

        /// <summary>
        /// Gets or sets the hot key add database snapshot.
        /// </summary>
        public string HotKeyAddDatabaseSnapshot
        {
            get => m_hotKeyAddDatabaseSnapshot;
            set => m_hotKeyAddDatabaseSnapshot = value;
        }

        /// <summary>
        /// Gets or sets the hot key add server engine.
        /// </summary>
        public string HotKeyAddServerEngine
        {
            get => m_hotKeyAddServerEngine;
            set => m_hotKeyAddServerEngine = value;
        }

        /// <summary>
        /// Gets or sets the hot key add SharePoint.
        /// </summary>
        public string HotKeyAddSharePoint
        {
            get => m_hotKeyAddSharePoint;
            set => m_hotKeyAddSharePoint = value;
        }

        /// <summary>
        /// Gets or sets the hot key add SharePoint Farm.
        /// </summary>
        public string HotKeyAddSharePointFarm
        {
            get => m_hotKeyAddSharePointFarm;
            set => m_hotKeyAddSharePointFarm = value;
        }

        /// <summary>
        /// Gets or sets the hot key add SSAS.
        /// </summary>
        public string HotKeyAddSSAS
        {
            get => m_hotKeyAddSSAS;
            set => m_hotKeyAddSSAS = value;
        }

        /// <summary>
        /// Gets or sets the hot key add SSIS.
        /// </summary>
        public string HotKeyAddSSIS
        {
            get => m_hotKeyAddSSIS;
            set => m_hotKeyAddSSIS = value;
        }

        /// <summary>
        /// Gets or sets the hot key add SSRS.
        /// </summary>
        public string HotKeyAddSSRS
        {
            get => m_hotKeyAddSSRS;
            set => m_hotKeyAddSSRS = value;
        }

        /// <summary>
        /// Gets or sets the hot key add Tableau.
        /// </summary>
        public string HotKeyAddTableau
        {
            get => m_hotKeyAddTableau;
            set => m_hotKeyAddTableau = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add database is checked.
        /// </summary>
        public bool HotKeyCheckedAddDatabase
        {
            get => m_hotKeyCheckedAddDatabase;
            set => m_hotKeyCheckedAddDatabase = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add database snapshot is checked.
        /// </summary>
        public bool HotKeyCheckedAddDatabaseSnapshot
        {
            get => m_hotKeyCheckedAddDatabaseSnapshot;
            set => m_hotKeyCheckedAddDatabaseSnapshot = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add server engine is checked.
        /// </summary>
        public bool HotKeyCheckedAddServerEngine
        {
            get => m_hotKeyCheckedAddServerEngine;
            set => m_hotKeyCheckedAddServerEngine = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add SharePoint is checked.
        /// </summary>
        public bool HotKeyCheckedAddSharePoint
        {
            get => m_hotKeyCheckedAddSharePoint;
            set => m_hotKeyCheckedAddSharePoint = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add SharePoint Farm is checked.
        /// </summary>
        public bool HotKeyCheckedAddSharePointFarm
        {
            get => m_hotKeyCheckedAddSharePointFarm;
            set => m_hotKeyCheckedAddSharePointFarm = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add SSAS is checked.
        /// </summary>
        public bool HotKeyCheckedAddSSAS
        {
            get => m_hotKeyCheckedAddSSAS;
            set => m_hotKeyCheckedAddSSAS = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add SSIS is checked.
        /// </summary>
        public bool HotKeyCheckedAddSSIS
        {
            get => m_hotKeyCheckedAddSSIS;
            set => m_hotKeyCheckedAddSSIS = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add SSRS is checked.
        /// </summary>
        public bool HotKeyCheckedAddSSRS
        {
            get => m_hotKeyCheckedAddSSRS;
            set => m_hotKeyCheckedAddSSRS = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for add Tableau is checked.
        /// </summary>
        public bool HotKeyCheckedAddTableau
        {
            get => m_hotKeyCheckedAddTableau;
            set => m_hotKeyCheckedAddTableau = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for create database snapshot is checked.
        /// </summary>
        public bool HotKeyCheckedCreateDatabaseSnapshot
        {
            get => m_hotKeyCheckedCreateDatabaseSnapshot;
            set => m_hotKeyCheckedCreateDatabaseSnapshot = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for extended property editor is checked.
        /// </summary>
        public bool HotKeyCheckedExtendedPropertyEditor
        {
            get => m_hotKeyCheckedExtendedPropertyEditor;
            set => m_hotKeyCheckedExtendedPropertyEditor = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for generate is checked.
        /// </summary>
        public bool HotKeyCheckedGenerate
        {
            get => m_hotKeyCheckedGenerate;
            set => m_hotKeyCheckedGenerate = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for new project is checked.
        /// </summary>
        public bool HotKeyCheckedNewProject
        {
            get => m_hotKeyCheckedNewProject;
            set => m_hotKeyCheckedNewProject = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for open project is checked.
        /// </summary>
        public bool HotKeyCheckedOpenProject
        {
            get => m_hotKeyCheckedOpenProject;
            set => m_hotKeyCheckedOpenProject = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for save project is checked.
        /// </summary>
        public bool HotKeyCheckedSaveProject
        {
            get => m_hotKeyCheckedSaveProject;
            set => m_hotKeyCheckedSaveProject = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hot key for save project as is checked.
        /// </summary>
        public bool HotKeyCheckedSaveProjectAs
        {
            get => m_hotKeyCheckedSaveProjectAs;
            set => m_hotKeyCheckedSaveProjectAs = value;
        }

        /// <summary>
        /// Gets or sets the hot key create database snapshot.
        /// </summary>
        public string HotKeyCreateDatabaseSnapshot
        {
            get => m_hotKeyCreateDatabaseSnapshot;
            set => m_hotKeyCreateDatabaseSnapshot = value;
        }

        /// <summary>
        /// Gets or sets the hot key extended property editor.
        /// </summary>
        public string HotKeyExtendedPropertyEditor
        {
            get => m_hotkeyExtendedPropertyEditor;
            set => m_hotkeyExtendedPropertyEditor = value;
        }

        /// <summary>
        /// Gets or sets the hot key generate.
        /// </summary>
        public string HotKeyGenerate
        {
            get => m_hotKeyGenerate;
            set => m_hotKeyGenerate = value;
        }

        /// <summary>
        /// Gets or sets the hot key new project.
        /// </summary>
        public string HotKeyNewProject
        {
            get => m_hotKeyNewProject;
            set => m_hotKeyNewProject = value;
        }

        /// <summary>
        /// Gets or sets the hot key open project.
        /// </summary>
        public string HotKeyOpenProject
        {
            get => m_hotKeyOpenProject;
            set => m_hotKeyOpenProject = value;
        }

        /// <summary>
        /// Gets or sets the hot key save project.
        /// </summary>
        public string HotKeySaveProject
        {
            get => m_hotKeySaveProject;
            set => m_hotKeySaveProject = value;
        }

        /// <summary>
        /// Gets or sets the hot key save project as.
        /// </summary>
        public string HotKeySaveProjectAs
        {
            get => m_hotKeySaveProjectAs;
            set => m_hotKeySaveProjectAs = value;
        }

        /// <summary>
        /// Gets a singleton instance of this class <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions"/>
        /// </summary>
        public static DocAppOptions Instance => s_instance ?? (s_instance = new DocAppOptions());

        /// <summary>
        /// <Document Type="App Option">File location for storing intermediate files</Document>
        /// </summary>
        public string IntermediaryFilesLocation
        {
            get => m_intermediaryFilesLocation;
            set => m_intermediaryFilesLocation = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Keep last selected profile path used for selection of databases
        /// </Document>
        /// </summary>
        public string LastDatabaseSelectionProfilePath
        {
            get => m_lastDatabaseSelectionProfilePath;
            set => m_lastDatabaseSelectionProfilePath = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected database name. DbEngine dependency
        /// </Document>
        /// </summary>
        public DocConnectionInfo LastDbEngineConnection
        {
            get => m_lastDbEngineConnection;
            set => m_lastDbEngineConnection = value;
        }

        /// <summary>
        /// <Document Type="App Option">Last user selected folder when opening the project</Document>
        /// </summary>
        public string LastOpenedProjectFolder
        {
            get => m_lastOpenedProjectFolder;
            set => m_lastOpenedProjectFolder = value;
        }

        /// <summary>
        /// <Document Type="App Option">Last manually opened .osadoc project</Document>
        /// </summary>
        public string LastProject
        {
            get => m_lastProject;
            set => m_lastProject = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected server name. DbEngine and SqlEngine dependency
        /// </Document>
        /// </summary>
        public DocConnectionInfo LastServerEngineConnection
        {
            get => m_lastServerEngineConnection;
            set => m_lastServerEngineConnection = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Keep last selected profile path used for selection of servers
        /// </Document>
        /// </summary>
        public string LastServerSelectionProfilePath
        {
            get => m_lastServerSelectionProfilePath;
            set => m_lastServerSelectionProfilePath = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SharePoint server. SharePointEngine dependency
        /// </Document>
        /// </summary>
        public DocConnectionInfo LastSharePointConnection
        {
            get => m_lastSharePointConnection;
            set => m_lastSharePointConnection = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SSAS server. SsasEngine dependency
        /// </Document>
        /// </summary>
        public DocConnectionInfo LastSsasConnection
        {
            get => m_lastSsasConnection;
            set => m_lastSsasConnection = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SSIS connection. Ssis dependency
        /// </Document>
        /// </summary>
        public DocConnectionInfo LastSsisConnection
        {
            get => m_lastSsisConnection;
            set => m_lastSsisConnection = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected SSRS server. SsrsReporting dependency
        /// </Document>
        /// </summary>
        public DocConnectionInfo LastSsrsConnection
        {
            get => m_lastSsrsConnection;
            set => m_lastSsrsConnection = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Last selected Tableau site and user details. TableauSiteEngine dependency
        /// </Document>
        /// </summary>
        public DocConnectionInfo LastTableauConnection
        {
            get => m_lastTableauConnection;
            set => m_lastTableauConnection = value;
        }

        /// <summary>
        /// <Document Type="App Option">Last database used for Custom tags saved in .adocoptions</Document>
        /// </summary>
        public DocConnectionInfo LastUsedCustomTagsDbEngine
        {
            get => m_lastUsedCustomTagsDbEngine;
            set => m_lastUsedCustomTagsDbEngine = value;
        }

        /// <summary>
        /// <Document Type="App Option">Last database used for Extended property editor saved in .adocoptions</Document>
        /// </summary>
        public DocConnectionInfo LastUsedExtPropDbEngine
        {
            get => m_lastUsedExtPropDbEngine;
            set => m_lastUsedExtPropDbEngine = value;
        }

        /// <summary>
        /// Gets or sets content of the legal <see cref="System.Windows.Forms.CheckState"/>.
        /// </summary>
        public CheckState LegalChecked
        {
            get => m_legalChecked;
            set => m_legalChecked = value;
        }

        /// <summary>
        /// Gets or sets content of the link <see cref="System.Windows.Forms.CheckState"/>.
        /// </summary>
        public CheckState LinkChecked
        {
            get => m_linkChecked;
            set => m_linkChecked = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// The maximum number of recent programs
        /// </Document>
        /// </summary>
        public int MaximumRecentFiles
        {
            get => m_maximumRecentFiles;
            set => m_maximumRecentFiles = value;
        }

        /// <summary>
        /// <Document Type="App Option">
        /// Full path to XML file which stores various options related to SelsaRen Documenter. Read-only property.
        /// </Document>
        /// </summary>
        private static string OptionsFile => s_optionsFileName ?? (s_optionsFileName = DocFileSystem.DocAppDataFolder + "\\Options.xml");

        /// <summary>
        /// <Document Type="App Option">
        /// Default output directory
        /// </Document>
        /// </summary>
        public string OutputDir
        {
            get => m_outputDir;
            set => m_outputDir = value;
        }

        /// <summary>
        /// <Document Type="App Option"> Whether to regularly check for releases or just important fixes</Document>
        /// </summary>
        public bool ShowPatches { get; set; }

        /// <summary>
        /// <Document Type="App Option">What will be next actions that application will do at startup</Document>
        /// </summary>
        public StartupActionType StartupAction
        {
            get => m_startupAction;
            set => m_startupAction = value;
        }

        /// <summary>
        /// Gets or sets content of the text <see cref="System.Windows.Forms.CheckState"/>.
        /// </summary>
        public CheckState TextChecked
        {
            get => m_textChecked;
            set => m_textChecked = value;
        }

        public string TimeFormat
        {
            get => m_timeFormat;
            set => m_timeFormat = value;
        }

        /// <summary>
        /// XML that contains the elements.
        /// </summary>
        public static string Xml => string.Empty;

        /// <summary>
        /// <Document Type="App Option">
        /// The current selected default editor
        /// </Document>
        /// </summary>
        public EditorType CurrentEditorType { get; set; }

        /// <summary>
        /// <Document Type="App Option">
        /// Other editor arguments
        /// </Document>
        /// </summary>
        public string OtherEditorArguments { get; set; }

        /// <summary>
        /// <Document Type="App Option">
        /// Other editor string. This value could be used in any custom way by other coder-user
        /// has option to implement custom editor in Documenter. (No support)
        /// </Document>
        /// </summary>
        public string OtherEditorString { get; set; }
        /// <summary>
        /// <Document Type="App Option">Last color theme selected</Document>
        /// </summary>
        public string Theme { get; set; }

        /// <summary>
        /// <Document Type="App Option">If true telemetry wont\'t show renewal info.</Document>
        /// </summary>
        public bool DontShowRenewal { get; set; }

        /// <summary>
        /// <Document Type="App Option">Whether the application usage statistics will be sent</Document>
        /// </summary>
        public bool TelemetryOn { get; set; }

        /// <summary>
        /// Raised only through OnTelemetryOptionsChanged; changing TelemetryOn or DontShowRenewal
        /// does not raise it by itself.
        /// </summary>
        public event Action TelemetryOptionsChanged;

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// Saves the updater options.
        /// </summary>
        public void SaveUpdaterOptions()
        {
            Save();
        }

        /// <summary>
        /// Adds file to <seealso cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.RecentFiles"/>
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool AddRecentFiles(string fileName)
        {
            // Duplicates are detected by ordinal case-insensitive path comparison, so
            // "C:\A.osadoc" and "c:\a.osadoc" count as the same file and the list order is left
            // unchanged.
            if (RecentFiles.Any(file => string.Compare(file.FileName, fileName, StringComparison.OrdinalIgnoreCase) == 0))
            {
                return false;
            }

            // New entries go to the front; this method does not trim the list to
            // MaximumRecentFiles.
            RecentFiles.Insert(0, new RecentFileDoc(fileName));
            return true;
        }

        /// <summary>
        /// Builds the string value for the compiler arguments.
        /// </summary>
        /// <param name="filePath">The filepath.</param>
        /// <returns></returns>
        public string BuildCompilerString(string filePath)
        {
            // Only the file path tag is replaced in the compiler template; a namespace or title id
            // tag in a user template stays as literal text.
            StringBuilder builder = new StringBuilder(Help2CompArgumentsTemplate);
            builder.Replace(TAG_FILE_PATH, filePath);
            // The log path is the full path of filePath with "\help2.log" appended, e.g.
            // "C:\out\p.hwproj" gives "C:\out\p.hwproj\help2.log". The template value itself is
            // the unchanged filePath, not the full path.
            builder.Append(" -l \"" + System.IO.Path.GetFullPath(filePath) + "\\help2.log\" -q");

            return builder.ToString();
        }

        /// <summary>
        /// Builds the string value for the explore arguments.
        /// </summary>
        /// <param name="tagNamespace">The tag namespace.</param>
        /// <param name="titleId">The title id.</param>
        /// <returns></returns>
        public string BuildExploreArguments(string tagNamespace, string titleId)
        {
            // A null template yields an empty StringBuilder, so the result is an empty string
            // rather than an exception.
            StringBuilder builder = new StringBuilder(Help2ExploreArgumentsTemplate);
            builder.Replace(TAG_NAMESPACE, tagNamespace);
            builder.Replace(TAG_TITLE_ID, titleId);
            return builder.ToString();
        }

        /// <summary>
        /// Builds the registration string value.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="tagNamespace">The tag namespace.</param>
        /// <param name="titleId">The title id.</param>
        /// <param name="filePath">The filepath.</param>
        /// <returns></returns>
        public static string BuildRegisterString(string template, string tagNamespace, string titleId, string filePath)
        {
            // Tags are replaced in order namespace, title id, file path; a replacement value that
            // itself contains a later tag would be replaced again.
            StringBuilder builder = new StringBuilder(template);
            builder.Replace(TAG_NAMESPACE, tagNamespace);
            builder.Replace(TAG_TITLE_ID, titleId);
            builder.Replace(TAG_FILE_PATH, filePath);
            return builder.ToString();
        }

        /// <summary>
        /// Copies the content of current instance to the specified object instance.
        /// </summary>
        /// <param name="options">The object.</param>
        public void CopyTo(DocAppOptions options)
        {
            // The copy is by member, not by reference; connection infos are cloned so edits to the
            // copy do not reach the original's connection objects.
            options.Theme = Theme;
            options.TelemetryOn = TelemetryOn;
            options.CompileTimeout = CompileTimeout;
            options.ConnectionTimeout = ConnectionTimeout;
            options.DateFormat = DateFormat;
            options.TimeFormat = TimeFormat;
            options.DeleteIntermediaryFiles = DeleteIntermediaryFiles;
            options.GraphicalDepImageSize = GraphicalDepImageSize;
            options.Help2CompilerPath = Help2CompilerPath;
            options.Help2ExplorePath = Help2ExplorePath;
            options.Help2RegistrationPath = Help2RegistrationPath;
            options.IntermediaryFilesLocation = IntermediaryFilesLocation;
            options.LastDatabaseSelectionProfilePath = LastDatabaseSelectionProfilePath;
            options.LastServerSelectionProfilePath = LastServerSelectionProfilePath;
            // The SSAS, SSRS, custom-tag and extended-property connections, the Azure values, the
            // SharePoint hot key pair, the CheckState-free editor settings and the help argument
            // templates are not copied here, so the target keeps its own values for them.
            options.LastDbEngineConnection = new DocConnectionInfo(LastDbEngineConnection);
            options.LastSsisConnection = new DocConnectionInfo(LastSsisConnection);
            options.LastTableauConnection = new DocConnectionInfo(LastTableauConnection);
            options.LastSharePointConnection = new DocConnectionInfo(LastSharePointConnection);
            options.MaximumRecentFiles = MaximumRecentFiles;
            options.OutputDir = OutputDir;
            options.StartupAction = StartupAction;
            options.ColorScheme = ColorScheme;
            options.LastOpenedProjectFolder = LastOpenedProjectFolder;
            options.CacheActive = CacheActive;
            options.CacheExpireTime = CacheExpireTime;
            options.CacheSize = CacheSize;
            options.CachePath = CachePath;
            options.CopyrightAuthor = CopyrightAuthor;
            options.CopyrightComments = CopyrightComments;
            options.CopyrightLink = CopyrightLink;
            options.CopyrightText = CopyrightText;
            options.AuthorChecked = AuthorChecked;
            options.LegalChecked = LegalChecked;
            options.LinkChecked = LinkChecked;
            options.TextChecked = TextChecked;
            options.HotKeyAddDatabase = HotKeyAddDatabase;
            options.HotKeyAddSSIS = HotKeyAddSSIS;
            options.HotKeyAddSSAS = HotKeyAddSSAS;
            options.HotKeyAddSSRS = HotKeyAddSSRS;
            options.HotKeyAddTableau = HotKeyAddTableau;
            options.HotKeyAddDatabaseSnapshot = HotKeyAddDatabaseSnapshot;
            options.HotKeyCreateDatabaseSnapshot = HotKeyCreateDatabaseSnapshot;
            options.HotKeyNewProject = HotKeyNewProject;
            options.HotKeyOpenProject = HotKeyOpenProject;
            options.HotKeyGenerate = HotKeyGenerate;
            options.HotKeySaveProject = HotKeySaveProject;
            options.HotKeySaveProjectAs = HotKeySaveProjectAs;
            options.HotKeyExtendedPropertyEditor = HotKeyExtendedPropertyEditor;
            options.HotKeyAddServerEngine = HotKeyAddServerEngine;
            options.HotKeyAddSharePointFarm = HotKeyAddSharePointFarm;
            options.HotKeyCheckedAddDatabase = HotKeyCheckedAddDatabase;
            options.HotKeyCheckedAddSSIS = HotKeyCheckedAddSSIS;
            options.HotKeyCheckedAddSSAS = HotKeyCheckedAddSSAS;
            options.HotKeyCheckedAddSSRS = HotKeyCheckedAddSSRS;
            options.HotKeyCheckedAddTableau = HotKeyCheckedAddTableau;
            options.HotKeyCheckedAddDatabaseSnapshot = HotKeyCheckedAddDatabaseSnapshot;
            options.HotKeyCheckedCreateDatabaseSnapshot = HotKeyCheckedCreateDatabaseSnapshot;
            options.HotKeyCheckedNewProject = HotKeyCheckedNewProject;
            options.HotKeyCheckedOpenProject = HotKeyCheckedOpenProject;
            options.HotKeyCheckedGenerate = HotKeyCheckedGenerate;
            options.HotKeyCheckedSaveProject = HotKeyCheckedSaveProject;
            options.HotKeyCheckedSaveProjectAs = HotKeyCheckedSaveProjectAs;
            options.HotKeyCheckedExtendedPropertyEditor = HotKeyCheckedExtendedPropertyEditor;
            options.HotKeyCheckedAddServerEngine = HotKeyCheckedAddServerEngine;
            options.HotKeyCheckedAddSharePointFarm = HotKeyCheckedAddSharePointFarm;
            options.CheckForUpdatesAtStartup = CheckForUpdatesAtStartup;
            options.ShowPatches = ShowPatches;

            // Recent files are cloned item by item; RecentFolders is not copied and keeps the
            // target's own list.
            options.RecentFiles.Clear();
            foreach (RecentFileDoc item in RecentFiles)
            {
                options.RecentFiles.Add(item.Clone());
            }
        }

        public void OnTelemetryOptionsChanged()
        {
            // Copying to a local through the null-conditional call avoids a race where the last
            // handler unsubscribes between the check and the invoke.
            TelemetryOptionsChanged?.Invoke();
        }

        public static string CorrectDateFormat(string text)
        {
            var correctFormat = new StringBuilder();
            // Keeps only the date letters d, m and y in either case plus the separators . / \
            // space : and -; everything else is dropped, e.g. "MM/dd/yyyy hh:mm tt" becomes
            // "MM/dd/yyyy ::".
            var availableChar = text.Where(c => char.ToLowerInvariant(c) == 'd' || char.ToLowerInvariant(c) == 'm' || char.ToLowerInvariant(c) == 'y'
                                       || c == '.' || c == '/' || c == '\\' || c == ' ' || c == ':' || c == '-');
            foreach (var ch in availableChar)
            {
                correctFormat.Append(ch);
            }

            return correctFormat.ToString();
        }

        public string FormatDate(string date)
        {
            try
            {
                // First tries an exact parse with the configured format in invariant culture; if
                // that fails, TryParse falls back to the current culture's rules.
                if (!DateTime.TryParseExact(date, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value))
                {
                    // If both parses fail, value is DateTime.MinValue and that date is formatted
                    // rather than reporting an error.
                    DateTime.TryParse(date, out value);
                }
                DateTime dateValue = value;
                return FormatDate(dateValue);
            }
            catch (FormatException)
            {
                // A FormatException here returns the format string itself, which callers see in
                // place of a date.
                return DateFormat;
            }
        }

        public string FormatDate(DateTime date)
        {
            try
            {
                // The separator family of DateFormat picks the output separator: "/" wins over
                // ".", and formats with neither end up using "-".
                if (DateFormat.Contains("/"))
                {
                    // These checks for "." and "-" test the current culture's date separator, not
                    // the configured format.
                    if (CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.Contains("."))
                    {
                        // date.ToString(DateFormat) uses the current culture, whose "/" date
                        // separator may render as "." or "-"; the Replace maps that back to the
                        // separator family of DateFormat.
                        return date.ToString(DateFormat).Replace(".", "/");
                    }

                    if (CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.Contains("-"))
                    {
                        return date.ToString(DateFormat).Replace("-", "/");
                    }

                    return date.ToString(DateFormat).Replace("/", "/");
                }
                if (DateFormat.Contains("."))
                {
                    if (CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.Contains("."))
                    {
                        return date.ToString(DateFormat).Replace(".", ".");
                    }

                    if (CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.Contains("-"))
                    {
                        return date.ToString(DateFormat).Replace("-", ".");
                    }

                    return date.ToString(DateFormat).Replace("/", ".");
                }
                if (CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.Contains("."))
                {
                    return date.ToString(DateFormat).Replace(".", "-");
                }

                if (CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.Contains("-"))
                {
                    return date.ToString(DateFormat).Replace("-", "-");
                }

                return date.ToString(DateFormat).Replace("/", "-");
            }
            catch (FormatException)
            {
                return DateFormat;
            }
        }
        public string FormatTime(DateTime time)
        {
            // Always uses the default HH:mm:ss format; the TimeFormat setting is not consulted
            // here.
            string format = DEFAULT_TIME_FORMAT;
            try
            {
                return time.ToString(format);
            }
            catch (FormatException)
            {
                return format;
            }
        }

        /// <summary>
        /// Loads the options from the file.
        /// </summary>
        public static void Load()
        {
            // With no options file the current instance, or the lazily built default one, stays in
            // place unchanged.
            if (!File.Exists(OptionsFile))
            {
                return;
            }

            // XmlSerializer calls the parameterless constructor first, so SetDefaults fills every
            // member and the file only overwrites the members it contains.
            XmlSerializer serializer = new XmlSerializer(typeof(DocAppOptions));
            XmlReader reader = null;
            try
            {
                reader = XmlReader.Create(OptionsFile);
                // The "as" cast leaves s_instance null if the root element maps to another type;
                // the finally block then skips decryption and the next Instance call builds a
                // fresh default object.
                s_instance = serializer.Deserialize(reader) as DocAppOptions;
            }
            catch (Exception ex)
            {
                // Any read or parse failure falls back to defaults instead of keeping the previous
                // instance, so a broken file silently resets every setting for the session.
                s_instance = new DocAppOptions();
                Logger.Exception(ex);
            }
            finally
            {
                // Passwords are decrypted only when a reader was created, so when OptionsFile
                // opened and then failed, the fresh fallback instance also goes through
                // DecryptPassword on its empty connections.
                if (reader != null)
                {
                    if (s_instance != null)
                    {
                        s_instance.LastDbEngineConnection.DecryptPassword();
                        s_instance.LastSsisConnection.DecryptPassword();
                        s_instance.LastUsedCustomTagsDbEngine.DecryptPassword();
                        s_instance.LastUsedExtPropDbEngine.DecryptPassword();
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Folders to a new list.
        /// </summary>
        /// <returns></returns>
        public ICollection<string> RecentFoldersAsList()
        {
            return RecentFolders.Cast<string>().ToList();
        }

        /// <summary>
        /// Removes file from <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.RecentFiles"/>.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void RemoveRecentFile(string fileName)
        {
            // Removes only the first entry that matches, compared ordinal case-insensitively.
            RecentFileDoc file = RecentFiles.FirstOrDefault(data => string.Compare(data.FileName, fileName, StringComparison.OrdinalIgnoreCase) == 0);

            if (file != null)
            {
                RecentFiles.Remove(file);
            }
        }

        /// <summary>
        /// Saves the current instance to the file.
        /// </summary>
        public static void Save()
        {
            // Save always writes the singleton, never the instance it is called on, so an edited
            // copy made with the copy constructor must be copied back before saving.
            DocAppOptions options = Instance;

            // Only these four connections are encrypted before writing; the SSAS, SSRS, Tableau,
            // SharePoint and server connections go to the XML in whatever state they hold.
            options.LastDbEngineConnection.CryptPassword();
            options.LastSsisConnection.CryptPassword();
            options.LastUsedCustomTagsDbEngine.CryptPassword();
            options.LastUsedExtPropDbEngine.CryptPassword();

            // The serializer is built from the runtime type of Instance, so a derived instance
            // would be written with its own root and members.
            XmlSerializer serializer = new XmlSerializer(Instance.GetType());
            XmlWriter writer = null;
            try
            {
                // XmlWriter.Create overwrites Options.xml; a failure partway through can leave a
                // truncated file, which Load then treats as unreadable and replaces with defaults.
                writer = XmlWriter.Create(OptionsFile);
                serializer.Serialize(writer, Instance);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            finally
            {
                // Decryption runs in finally so the in-memory instance returns to plain passwords
                // even when serialization throws; without it later connections would use the
                // encrypted text.
                options.LastDbEngineConnection.DecryptPassword();
                options.LastSsisConnection.DecryptPassword();
                options.LastUsedCustomTagsDbEngine.DecryptPassword();
                options.LastUsedExtPropDbEngine.DecryptPassword();
                if (writer != null)
                {
                    // Flush happens after the passwords are decrypted again, but the serializer
                    // has already emitted the encrypted values into the writer's buffer, so the
                    // file holds the encrypted form.
                    writer.Flush();
                    writer.Close();
                }
            }
        }


        /// <summary>
        /// Sets default values for the specified element.
        /// </summary>
        /// <param name="option">The option.</param>
        public void SetEditProjectDefaults(SelectedOption option)
        {
            if (option == SelectedOption.Copyright)
            {
                SetCopyrightDefaults();
                return;
            }
            if (option == SelectedOption.Output)
            {
                SetOutputDefaults();
            }
        }

        /// <summary>
        /// Sets default values for the specified element.
        /// </summary>
        /// <param name="option">The option.</param>
        public void SetOptionsDefaults(SelectedOption option)
        {
            if (option == SelectedOption.Copyright)
            {
                SetCopyrightDefaults();
                SetThemeDefaults();
                SetUsageStatistics();
                return;
            }
            if (option == SelectedOption.Output)
            {
                SetIntermediaryOutputDefaults();
                SetOutputDefaults();
                return;
            }
            SetShortcutsDefaults();
        }

        /// <summary>
        /// Sets <see cref="SelsaRen.Common.Documenter.Classes.DocAppOptions.RecentFolders"/>
        /// </summary>
        /// <param name="folderList">The folder list.</param>
        public void SetRecentFolders(IEnumerable<string> folderList)
        {
            // Replaces the whole folder list; passing null throws in the foreach after the list is
            // already cleared.
            RecentFolders.Clear();
            foreach (string item in folderList)
            {
                RecentFolders.Add(item);
            }
        }

        public void SynchronizeRecentList(RecentFileList recentList)
        {
            // Every stored entry starts as stale; entries whose path appears in the UI list are
            // marked present and get the list's pinned state.
            Dictionary<string, bool> fileStillExists = new Dictionary<string, bool>();
            Dictionary<string, RecentFileDoc> lookup = new Dictionary<string, RecentFileDoc>();
            foreach (RecentFileDoc recentFile in RecentFiles)
            {
                // Entries with an empty or null file name are not tracked, so they are never
                // removed by this synchronization.
                if (!string.IsNullOrEmpty(recentFile.FileName))
                {
                    fileStillExists[recentFile.FileName] = false;
                    lookup[recentFile.FileName] = recentFile;
                }
            }

            foreach (RecentFile recentFile in recentList)
            {
                // Paths are dictionary keys compared case-sensitively, so a path differing only in
                // case from a stored one does not mark it present and the stored entry is removed.
                fileStillExists[recentFile.FilePath] = true;
                if (lookup.ContainsKey(recentFile.FilePath))
                {
                    lookup[recentFile.FilePath].Pinned = recentFile.Pinned;
                }
            }

            // Removal runs over a filtered view of fileStillExists while RecentFiles changes,
            // which is allowed because the dictionary itself is not modified.
            foreach (var filePair in fileStillExists.Where(pair => !pair.Value))
            {
                RemoveRecentFile(filePair.Key);
            }
        }
        #endregion METHODS

        #region SETDEFAULT METHODS

        /// <summary>
        /// Sets defaults the copyrightDefaults.
        /// </summary>
        private void SetCopyrightDefaults()
        {
            m_authorChecked = CheckState.Unchecked;
            m_legalChecked = CheckState.Unchecked;
            m_linkChecked = CheckState.Unchecked;
            m_textChecked = CheckState.Unchecked;

            CopyrightAuthor = "";
            CopyrightText = "";
            CopyrightLink = "";
            CopyrightComments = "";
        }

        /// <summary>
        /// Sets the default values.
        /// </summary>
        private void SetDefaults()
        {
            // Telemetry defaults to on, and setting it here does not raise
            // TelemetryOptionsChanged.
            TelemetryOn = true;
            Help2ExploreArgumentsTemplate = DEFAULT_HELP_EXPLORE_ARG;
            Help2CompArgumentsTemplate = DEFAULT_HELP_COMP_ARG;
            Help2RegNamespaceArgumentsTemplate = DEFAULT_HELP_REG_NAMESPACE_ARG;
            Help2RegTitleIdArgumentsTemplate = DEFAULT_HELP_REG_TITLE_ID_ARG;
            m_lastDatabaseSelectionProfilePath = DocFileSystem.DefaultProfileSelectionFolder;
            m_lastServerSelectionProfilePath = DocFileSystem.DefaultProfileSelectionFolder;
            m_help2ExplorerPath = DocFileSystem.DefaultHelp2ExplorePath;
            m_help2CompilerPath = DocFileSystem.DefaultHelp2CompilerPath;
            m_help2RegistrationPath = DocFileSystem.DefaultHelp2RegPath;
            m_colorSchemaAlpha = Color.SkyBlue.A;
            m_colorSchemaRed = Color.SkyBlue.R;
            m_colorSchemaGreen = Color.SkyBlue.G;
            m_colorSchemaBlue = Color.SkyBlue.B;
            StartupAction = StartupActionType.ShowLastOpened;
            m_lastDbEngineConnection = new DocConnectionInfo();
            m_lastSsisConnection = new DocConnectionInfo();
            m_lastSsasConnection = new DocConnectionInfo();
            m_lastTableauConnection = new DocConnectionInfo();
            m_lastSharePointConnection = new DocConnectionInfo();
            m_cacheActive = DEFAULT_CACHE_ACTIVE;
            // The default expire value is 600000 in whatever unit consumers use, e.g. 600000
            // milliseconds is 10 minutes.
            m_cacheExpireTime = DEFAULT_CACHE_EXPIRE_TIME;
            m_cacheSize = DEFAULT_CACHE_SIZE;
            m_cachePath = DefaultCachePath;
            // Overrides the field initializer of 30, so a constructed instance starts with a 90
            // second connection timeout.
            ConnectionTimeout = DEFAULT_CONNECTION_TIMEOUT;
            // Overrides the field initializer of 5, so a constructed instance keeps up to 7 recent
            // items.
            m_maximumRecentFiles = DEFAULT_COUNT_RECENT_ITEMS;
            GraphicalDepImageSize = new Size(10000, 10000);
            CheckForUpdatesAtStartup = true;
            ShowPatches = false;
            // The section setters run last so they can be reused alone by SetOptionsDefaults and
            // SetEditProjectDefaults with the same values.
            SetCopyrightDefaults();
            SetThemeDefaults();
            SetIntermediaryOutputDefaults();
            SetOutputDefaults();
            SetShortcutsDefaults();
        }

        /// <summary>
        /// Sets default values for the intermediary output
        /// </summary>
        private void SetIntermediaryOutputDefaults()
        {
            m_deleteIntermediaryFiles = DEFAULT_DELETE_INTERMEDIARY_FILES;
            m_intermediaryFilesLocation = DocFileSystem.DefaultIntermediaryFolder;
        }

        /// <summary>
        /// Sets default values for the output
        /// </summary>
        private void SetOutputDefaults()
        {
            // OutputDir, compile timeout and the date and time formats are reset together, so
            // resetting output also resets date formatting.
            OutputDir = DocFileSystem.DefaultOutput;

            m_compileTimeout = DEFAULT_COMPILE_TIMEOUT;
            DateFormat = DEFAULT_DATE_FORMAT;
            TimeFormat = DEFAULT_TIME_FORMAT;
        }

        /// <summary>
        /// Sets defaults shortcuts values.
        /// </summary>
        private void SetShortcutsDefaults()
        {
            // The SharePoint hot key and its checked flag are not reset here, so they keep their
            // field defaults of null and false.
            HotKeyCheckedAddDatabase = true;
            HotKeyCheckedAddSSIS = true;
            HotKeyCheckedAddSSAS = true;
            HotKeyCheckedAddSSRS = true;
            HotKeyCheckedAddTableau = true;
            HotKeyCheckedAddDatabaseSnapshot = true;
            HotKeyCheckedCreateDatabaseSnapshot = true;
            HotKeyCheckedNewProject = true;
            HotKeyCheckedOpenProject = true;
            HotKeyCheckedGenerate = true;
            HotKeyCheckedSaveProject = true;
            HotKeyCheckedSaveProjectAs = true;
            HotKeyCheckedExtendedPropertyEditor = true;
            HotKeyCheckedAddServerEngine = true;
            HotKeyCheckedAddSharePointFarm = true;
            HotKeyAddDatabase = DEFAULT_HOTKEY_ADD_DATABASE;
            HotKeyAddSSIS = DEFAULT_HOTKEY_ADD_SSIS;
            HotKeyAddSSAS = DEFAULT_HOTKEY_ADD_SSAS;
            HotKeyAddSSRS = DEFAULT_HOTKEY_ADD_SSRS;
            HotKeyAddTableau = DEFAULT_HOTKEY_ADD_TABLEAU;
            HotKeyAddDatabaseSnapshot = DEFAULT_HOTKEY_ADD_DATABASE_SNAPSHOT;
            HotKeyCreateDatabaseSnapshot = DEFAULT_HOTKEY_CREATE_DATABASE_SNAPSHOT;
            HotKeyNewProject = DEFAULT_HOTKEY_NEW_PROJECT;
            HotKeyOpenProject = DEFAULT_HOTKEY_OPEN_PROJECT;
            HotKeyGenerate = DEFAULT_HOTKEY_GENERATE;
            HotKeySaveProject = DEFAULT_HOTKEY_SAVE_PROJECT;
            HotKeySaveProjectAs = DEFAULT_HOTKEY_SAVE_PROJECT_AS;
            HotKeyExtendedPropertyEditor = DEFAULT_HOTKEY_EXTENDED_PROPERTY_EDITOR;
            HotKeyAddServerEngine = DEFAULT_HOTKEY_ADD_SERVER_ENGINE;
            HotKeyAddSharePointFarm = DEFAULT_HOTKEY_ADD_SHAREPOINT_FARM;
        }

        /// <summary>
        /// Sets default theme
        /// </summary>
        private void SetThemeDefaults()
        {
            // The default theme name comes from Theming; ColorTheme maps it to a color theme by
            // name.
            Theme = Theming.GetDefaultTheme();
        }

        private void SetUsageStatistics()
        {
            TelemetryOn = true;
        }

        #endregion SETDEFAULT METHODS
    }

    #endregion Class DocAppOptions
}
