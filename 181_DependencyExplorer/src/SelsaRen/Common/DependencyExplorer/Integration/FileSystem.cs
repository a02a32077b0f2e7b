using System;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.DependencyExplorer.Integration
{
    /// <summary>
    /// This class enable well-managed sharing of files between processes
    /// </summary>
    public class FileSystem
    {
        //private parts are file and folder names
        private const string CREATE_IMAGE_XML = "CreateImage.xml";
        /// <summary>
        /// The console program and this viewer must agree on these file names, since both sides
        /// build paths from the shared temp folder.
        /// </summary>
        private const string DATABASE_XML = "Database.xml";
        private const string DEPENDENCYEXPLORERCONSOLE = "SelsaRen.Common.DependencyExplorerConsole.exe";
        private const string DEPENDENCYEXPLORERTEMP = "DependencyExplorerTemp";
        private const string DISPLAYINFO_XML = "DisplayInfo.xml";
        private const string FINISHED_XXX = "Finished.xxx";

        /// <summary>
        /// The location of the Windos AppData directory for current user
        /// </summary>
        public static string AppData
        {
            get
            {
                // The path is cached on first use, so later changes to the environment are not
                // picked up during the process lifetime.
                if (m_appData == null)
                    m_appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return m_appData;
            }
        }


        /// <summary>
        /// File containing the image creation data
        /// </summary>
        public static string CreateImageFile
        {
            get { return Path.Combine(DependencyExplorerTempFolder, CREATE_IMAGE_XML); }
        }


        /// <summary>
        /// File containing the serialized Database object
        /// </summary>
        public static string DatabaseFile
        {
            get { return Path.Combine(DependencyExplorerTempFolder, DATABASE_XML); }
        }

        /// <summary>
        /// The location of the dependency explorer console executable
        /// </summary>
        public static string DependencyExplorerConsoleFileName
        {
            get
            {
                if (m_dependencyExplorerConsoleFileName == null)
                    m_dependencyExplorerConsoleFileName = Path.Combine(ExecutingFolder, DEPENDENCYEXPLORERCONSOLE);
                return m_dependencyExplorerConsoleFileName;
            }
        }

        /// <summary>
        /// The location of the (traversed for the current user) DependencyExplorer temporary directory
        /// </summary>
        public static string DependencyExplorerTempFolder
        {
            get
            {
                // The folder is created only on the first read; a value assigned through the
                // setter is used as given and is never created here.
                if (m_dependencyExplorerTempFolder == null)
                {
                    m_dependencyExplorerTempFolder = Path.Combine(AppData, DEPENDENCYEXPLORERTEMP);
                    if (!Directory.Exists(m_dependencyExplorerTempFolder)) Directory.CreateDirectory(m_dependencyExplorerTempFolder);
                }
                return m_dependencyExplorerTempFolder;
            }
            // Setting null makes the next read fall back to the default folder under AppData and
            // create it.
            set { m_dependencyExplorerTempFolder = value; }
        }

        /// <summary>
        /// Locaton of exewcuting assembly (should be the same as consoles)
        /// </summary>
        public static string ExecutingFolder
        {
            get
            {
                if (m_executingFolder == null)
                    m_executingFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return m_executingFolder;
        }
    }

        /// <summary>
        /// File signaling console finished procession (optional)
        /// </summary>
        public static string FinishFile
        {
            // The console may write this file when done; callers cannot rely on it existing, so
            // absence does not mean failure.
            get { return Path.Combine(DependencyExplorerTempFolder, FINISHED_XXX); }
        }

        private static string m_appData;
        private static string m_dependencyExplorerConsoleFileName;
        private static string m_dependencyExplorerTempFolder;
        private static string m_executingFolder;
    }
}
