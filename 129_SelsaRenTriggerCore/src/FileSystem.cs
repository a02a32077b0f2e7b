namespace SelsaRen.Trigger.Core
{
    #region Usings

    using SelsaRen.Common.Logging;
    using SelsaRen.Common.Misc;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;

    #endregion

    /// <summary>
    /// A class that gets the paths used by the application
    /// </summary>
    public class FileSystem
    {
        #region private constants

        /// <summary>
        /// Holds information about the architecture name
        /// </summary>
        private const string ARCH_SHORT_FILE_NAME = "SelsaRen Trigger architecture.audx";

        /// <summary>
        /// Short name of layouts file
        /// </summary>
        private const string LayoutsShortFileName = "Layouts.xml";

        /// <summary>
        /// Name of log folder
        /// </summary>
        private const string LogFolder = "Log";

        /// <summary>
        /// Short options file name that contains default options.
        /// </summary>
        private const string OptionsMyDefaultsFileName = "MyDefaults.xml";

        /// <summary>
        /// Short options file name
        /// </summary>
        private const string OptionsShortFileName = "Options.xml";

        #endregion private constants

        #region private fields

        /// <summary>
        /// Holds the folder name
        /// </summary>
        private readonly string m_localAppDataFolderName = string.Empty;

        /// <summary>
        /// Holds the folder path
        /// </summary>
        private readonly string m_localAppDataFolderPath = string.Empty;

        /// <summary>
        /// Holds the log folder name
        /// </summary>
        private readonly string m_logFolderPath = string.Empty;

        /// <summary>
        /// Holds the my documents folder name
        /// </summary>
        private readonly string m_myDocumentsFolderName = string.Empty;

        /// <summary>
        /// Holds the folder path
        /// </summary>
        private string m_myDocumentsFolderPath = string.Empty;

        #endregion private fields

        #region ctor

        /// <summary>
        /// Resets the entire file and directory structure
        /// </summary>
        private FileSystem()
        {
            // The default instance fills only the folder names; the path fields stay empty and the
            // properties fall back to the standard special folders.
            this.m_localAppDataFolderName = ProductFolderName;
            this.m_myDocumentsFolderName = ProductFolderNameSpace;
        }

        /// <summary>
        /// Resets the entire file directory structure
        /// </summary>
        /// <param name="myAppData">Provide own folder name in local app data</param>
        /// <param name="myDocsData">Provide own folder name in my documents</param>
        /// <param name="logFodlder">Folder to log file</param>
        private FileSystem(string myAppData, string myDocsData, string logFodlder)
        {
            // This constructor sets only the paths; the name fields stay empty, so the standalone
            // path properties would combine with an empty folder name.
            this.m_localAppDataFolderPath = myAppData;
            this.m_myDocumentsFolderPath = myDocsData;
            this.m_logFolderPath = logFodlder;
        }

        #endregion

        #region private static fields

        private static readonly object s_padlock = new object();
        private static FileSystem s_instance = null;

        #endregion

        #region properties

        /// <summary>
        /// Gets an instance of this singleton class
        /// </summary>
        public static FileSystem Instance
        {
            get
            {
                // Creation happens under the lock so concurrent callers share one instance.
                lock (s_padlock)
                {
                    if (s_instance == null)
                    {
                        // Initialize stores the instance and then reads Instance again; this works
                        // only because the lock is re-entrant on the same thread and s_instance is
                        // already set by then.
                        FileSystem.Initialize();
                    }

                    return s_instance;
                }
                    
            }
        }
        /// <summary>
        /// An App Data folder description
        /// </summary>
        public string AppLocalAppData
        {
            get
            {
                // Standalone builds use LocalApplicationData plus the company and product folder,
                // for example "...\AppData\Local\SelsaRen\ValreVio"; other builds use the
                // path given to Initialize.
                return VersionHelper.Standalone == true ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), this.LocalAppDataFolderName) : this.m_localAppDataFolderPath;
            }
        }

        /// <summary>
        /// A My Documents folder description
        /// </summary>
        public string AppMyDocuments
        {
            get
            {
                // A stored path is used only when it is set and differs from the default location;
                // otherwise the default under the Personal folder is returned.
                if (this.m_myDocumentsFolderPath != Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), this.MyDocumentsFolderName) && this.m_myDocumentsFolderPath != string.Empty)
                {
                    return this.m_myDocumentsFolderPath;
                }

                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), this.MyDocumentsFolderName);
            }

            set
            {
                this.m_myDocumentsFolderPath = value;
            }
        }

        /// <summary>
        /// Short file name of architecture
        /// </summary>
        public string DefaultArhitectureFileName
        {
            get
            {
                return ARCH_SHORT_FILE_NAME;
            }
        }

        /// <summary>
        /// Full file name of architecture
        /// </summary>
        public string DefaultArhitectureFullPath
        {
            get
            {
                return Path.Combine(this.AppLocalAppData, ARCH_SHORT_FILE_NAME);
            }
        }

        /// <summary>
        /// Layouts file name
        /// </summary>
        public string LayoutsFileName
        {
            get
            {
                return Path.Combine(this.AppLocalAppData, LayoutsShortFileName);
            }
        }

        /// <summary>
        /// Log file name
        /// </summary>
        public string LogFileName
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}.log", this.ProductNameWithoutSpaces);
            }
        }

        /// <summary>
        /// Folder in logs are created
        /// </summary>
        public string LogFolderName
        {
            get
            {
                // Standalone builds keep logs in a Log subfolder of the app data folder; other
                // builds use the log folder given to Initialize.
                return VersionHelper.Standalone == true ? Path.Combine(this.AppLocalAppData, LogFolder) : this.m_logFolderPath;
            }
        }

        /// <summary>
        /// Log full file name
        /// </summary>
        public string LogFullFileName
        {
            get
            {
                return Path.Combine(this.LogFolderName, this.LogFileName);
            }
        }

        /// <summary>
        /// Options file name
        /// </summary>
        public string OptionsFileName
        {
            get
            {
                return Path.Combine(this.AppLocalAppData, OptionsShortFileName);
            }
        }

        /// <summary>
        /// Options file name that contain default options
        /// </summary>
        public string OptionsMyDefaults
        {
            get
            {
                return Path.Combine(this.AppLocalAppData, OptionsMyDefaultsFileName);
            }
        }

        /// <summary>
        /// The path to the product's startup folder
        /// </summary>
        public string StartupFolder
        {
            get
            {
                // Depends on an entry assembly; when there is none, as in some hosted or test
                // processes, this throws.
                return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }

        /// <summary>
        /// A local user data name folder description
        /// </summary>
        private string LocalAppDataFolderName
        {
            get
            {
                return this.m_localAppDataFolderName;
            }
        }

        /// <summary>
        /// A my documents folder name description
        /// </summary>
        private string MyDocumentsFolderName
        {
            get
            {
                return this.m_myDocumentsFolderName;
            }
        }

        /// <summary>
        /// The product folder name
        /// </summary>
        private string ProductFolderName
        {
            get
            {
                // For example "SelsaRen\ValreVio"; the backslash makes this a nested path
                // under the base folder.
                return string.Format(@"{0}\{1}", "SelsaRen", this.ProductNameWithoutSpaces);
            }
        }

        /// <summary>
        /// The product folder name space
        /// </summary>
        private string ProductFolderNameSpace
        {
            get
            {
                return string.Format(@"{0}\{1}", "SelsaRen", this.ProductNameWithSpace);
            }
        }

        /// <summary>
        /// The product name without white spaces
        /// </summary>
        private string ProductNameWithoutSpaces
        {
            get
            {
                // All whitespace is removed, so "SelsaRen Trigger" becomes "ValreVio",
                // which also names the log file.
                return VersionHelper.Standalone == true ? Regex.Replace(ProductInfo.Instance.ProductName, @"\s+", string.Empty) : "ValreVio";
            }
        }

        /// <summary>
        /// The product name with white spaces
        /// </summary>
        private string ProductNameWithSpace
        {
            get
            {
                return VersionHelper.Standalone == true ? ProductInfo.Instance.ProductName : "SelsaRen Trigger";
            }
        }

        #endregion

        #region static methods

        /// <summary>
        /// Resets the entire file directory structure
        /// </summary>
        /// <param name="localAppDataFolderName">Name of local app data folder</param>
        /// <param name="myDocumentsFolderName">Name of my document folder</param>
        /// <param name="logFolderName">Name of log folder</param>
        public static void Initialize(string localAppDataFolderName = null, string myDocumentsFolderName = null, string logFolderName = null)
        {
            // Custom paths are used only when all three are given; any null falls back to the
            // default folder names.
            if (localAppDataFolderName != null && myDocumentsFolderName != null && logFolderName != null)
            {
                // Calling this again replaces the shared instance, so earlier references keep
                // their old paths.
                s_instance = new FileSystem(localAppDataFolderName, myDocumentsFolderName, logFolderName);
            }
            else
            {
                s_instance = new FileSystem();
            }

            FileSystem.Instance.CreateDefaultDir();
        }
        #endregion

        #region methods

        /// <summary>
        /// Creates the default directory structure used by the application
        /// </summary>
        private void CreateDefaultDir()
        {
            // Failures to create the folders are ignored; later file access in these folders may
            // still fail.
            try
            {
                Directory.CreateDirectory(this.AppMyDocuments);
                Directory.CreateDirectory(this.AppLocalAppData);
            }
            catch
            {
            }
        }

        #endregion
    }
}
