using System;
using System.Globalization;
using System.IO;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Class that contain all about file system resources.
    /// </summary>
    public class FileSystem
    {
        #region Folder names

        /// <summary>
        /// Log folder name.
        /// </summary>
        private const string LogFolder = "Log";

        /// <summary>
        /// Trace logs folder name.
        /// </summary>
        private const string TraceLogsFolder = "Trace logs";

        #endregion Folder names

        #region Instance

        /// <summary>
        /// Static instance of FileSystem class.
        /// </summary>
        private static FileSystem s_instance;

        /// <summary>
        /// Static readonly object for thread-safe work.
        /// </summary>
        private static readonly object s_padlock = new object();

        #endregion Instance

        #region Full name variables

        private readonly string m_localAppDataFolderPath = string.Empty;
        private readonly string m_logFolderPath = string.Empty;
        private readonly string m_traceLogsFolderPath = string.Empty;
        private string m_myDocumentsFolderPath = string.Empty;

        /// <summary>
        /// Product local app data folder name.
        /// </summary>
        private string LocalAppDataFolderName { get; } = string.Empty;

        /// <summary>
        /// Product my documents folder name.
        /// </summary>
        private string MyDocumentsFolderName { get; } = string.Empty;

        #endregion Full name variables

        #region Constructors

        private FileSystem()
        {
            // The local app data folder uses the name without spaces and My Documents uses the
            // name with a space, giving "SelsaRen\SelsaRenEnforce" and "SelsaRen\SelsaRen Enforce"
            // respectively.
            LocalAppDataFolderName = ProductFolderName;
            MyDocumentsFolderName = ProductFolderNameSpace;
        }

        /// <summary>
        /// This overload stores explicit paths in the m_ fields. The public path properties use
        /// those fields in place of the default folder names.
        /// </summary>
        private FileSystem(string appData, string myDocs, string log)
        {
            m_localAppDataFolderPath = appData;
            m_myDocumentsFolderPath = myDocs;
            m_logFolderPath = log;
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Gets full file name in product app data folder.
        /// </summary>
        public string AppLocalAppData
        {
            get
            {
                // The path is recomputed on every call from the current user's
                // LocalApplicationData folder.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    string.IsNullOrEmpty(m_localAppDataFolderPath) ? LocalAppDataFolderName : m_localAppDataFolderPath);
            }
        }

        /// <summary>
        /// Gets full file name in product my documents folder.
        /// </summary>
        public string AppMyDocuments
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    string.IsNullOrEmpty(m_myDocumentsFolderPath) ? MyDocumentsFolderName : m_myDocumentsFolderPath);
            }

            // The setter stores into m_myDocumentsFolderPath, which the getter uses when set.
            set
            {
                m_myDocumentsFolderPath = value;
            }
        }

        /// <summary>
        /// Singleton instance of the file system.
        /// </summary>
        public static FileSystem Instance
        {
            get
            {
                // Creation happens under the lock, so concurrent first callers get a single
                // instance.
                lock (s_padlock)
                {
                    if (s_instance == null)
                    {
                        Initialize();
                    }

                    return s_instance;
                }
            }
        }

        /// <summary>
        /// Gets name of the current log file.
        /// </summary>
        public string LogFileName
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}{1}", ProductNameWithoutSpaces, ".log");
            }
        }

        /// <summary>
        /// Gets name of the folder for log files.
        /// </summary>
        public string LogFolderName
        {
            get
            {
                return Path.Combine(AppLocalAppData, string.IsNullOrEmpty(m_logFolderPath) ? FileSystem.LogFolder : m_logFolderPath);
            }
        }

        /// <summary>
        /// Gets name of the current log file.
        /// </summary>
        public string LogFullFileName
        {
            get
            {
                return Path.Combine(LogFolderName, LogFileName);
            }
        }

        #endregion Public properties

        #region Folders paths

        /// <summary>
        /// Product folder name.
        /// </summary>
        private String ProductFolderName
        {
            get
            {
                return String.Format(@"SelsaRen\{0}", this.ProductNameWithoutSpaces);
            }
        }

        /// <summary>
        /// Product folder name with space.
        /// </summary>
        private String ProductFolderNameSpace
        {
            get
            {
                return String.Format(@"SelsaRen\{0}", this.ProductNameWithSpace);
            }
        }

        /// <summary>
        /// Product name without spaces.
        /// </summary>
        private string ProductNameWithoutSpaces
        {
            get
            {
                return "SelsaRenEnforce";
            }
        }

        /// <summary>
        /// Product name with space.
        /// </summary>
        private string ProductNameWithSpace
        {
            get
            {
                return "SelsaRen Enforce";
            }
        }

        /// <summary>
        /// Name of the trace logs folder.
        /// </summary>
        public string TraceLogsFolderName
        {
            get
            {
                return Path.Combine(AppMyDocuments, FileSystem.TraceLogsFolder);
            }
        }

        #endregion Folders paths

        /// <summary>
        /// Custom paths are used only when all three arguments are non-null; otherwise the default
        /// layout is built. Calling this again replaces the singleton, and this method itself takes
        /// no lock.
        /// </summary>
        public static void Initialize(string localAppDataFolderName = null,
            string myDocumentsFolderName = null,
            string logFolderName = null)
        {
            if (localAppDataFolderName != null && myDocumentsFolderName != null && logFolderName != null)
            {
                s_instance = new FileSystem(localAppDataFolderName, myDocumentsFolderName, logFolderName);
            }
            else
            {
                s_instance = new FileSystem();
            }

            s_instance.CreateDefaultDir();
        }

        #region Class implementation

        /// <summary>
        /// Directory creation failures are swallowed, so startup continues even when the folders
        /// cannot be created.
        /// </summary>
        private void CreateDefaultDir()
        {
            try
            {
                Directory.CreateDirectory(AppMyDocuments);
                Directory.CreateDirectory(AppLocalAppData);
            }
            catch
            {
            }
        }

        #endregion Class implementation
    }
}
