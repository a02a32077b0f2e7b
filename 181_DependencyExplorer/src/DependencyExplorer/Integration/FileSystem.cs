/*
 * Works out and caches the file-system locations the explorer uses: the folder of the executing
 * assembly, the local application data folder, a working folder under it, the path of the console
 * executable and the XML exchange files in the working folder. Folder and executable paths are
 * held in static fields, so every caller in the process shares them. Each is computed on its first
 * read, and the working folder is also created then. The file-path properties are rebuilt from
 * DependencyExplorerTempFolder on every read, so assigning that property sends them all to the new
 * folder.
 */
using System;
using System.IO;
using System.Reflection;

namespace DependencyExplorer.Integration
{
    public class FileSystem
    {
        private const string DEPENDENCYEXPLORERTEMP = "DependencyExplorerTemp";
        private const string DEPENDENCYEXPLORERCONSOLE = "SelsaRen.Common.DependencyExplorerConsole.exe";
        private const string FINISHED_XXX = "Finished.xxx";
        private const string DATABASE_XML = "Database.xml";
        private const string CREATE_IMAGE_XML = "CreateImage.xml";
        private const string DISPLAYINFO_XML = "DisplayInfo.xml";
        /// <summary>
        /// Null means the value has not been resolved yet, so the next getter call computes it and
        /// caches it.
        /// </summary>
        private static string m_dependencyExplorerTempFolder = null;
        private static string m_dependencyExplorerConsoleFileName = null;
        private static string m_executingFolder = null;
        private static string m_appData = null;

        public static string ExecutingFolder
        {
            get
            {
                if (m_executingFolder == null)
                {
                    // Worked out once and never reset, so DependencyExplorerConsoleFileName is
                    // fixed for the life of the process as well.
                    m_executingFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }

                return m_executingFolder;
            }
        }

        public static string AppData
        {
            get
            {
                if (m_appData == null)
                {
                    m_appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }

                return m_appData;
            }
        }

        /// <summary>
        /// The setter stores the value as given and creates no directory; a non-null value assigned
        /// before the first read skips both the default path and the creation, while assigning null
        /// makes the next read rebuild the default and create it.
        /// </summary>
        public static string DependencyExplorerTempFolder
        {
            get
            {
                if (m_dependencyExplorerTempFolder == null)
                {
                    m_dependencyExplorerTempFolder = Path.Combine(AppData,
                        DEPENDENCYEXPLORERTEMP);
                    if (!Directory.Exists(m_dependencyExplorerTempFolder))
                    {
                        Directory.CreateDirectory(m_dependencyExplorerTempFolder);
                    }
                }

                return m_dependencyExplorerTempFolder;
            }
            set
            {
                m_dependencyExplorerTempFolder = value;
            }
        }

        public static string DependencyExplorerConsoleFileName
        {
            get
            {
                if (m_dependencyExplorerConsoleFileName == null)
                {
                    // The console executable is expected beside the running assembly, not in the
                    // working folder.
                    m_dependencyExplorerConsoleFileName = Path.Combine(ExecutingFolder,
                        DEPENDENCYEXPLORERCONSOLE);
                }

                return m_dependencyExplorerConsoleFileName;
            }
        }

        /// <summary>
        /// Reading this (or the two properties below) can create the default working folder as a
        /// side effect, because it goes through the DependencyExplorerTempFolder getter.
        /// </summary>
        public static string FinishFile
        {
            get
            {
                return Path.Combine(DependencyExplorerTempFolder, FINISHED_XXX);
            }
        }

        public static string DatabaseFile
        {
            get
            {
                return Path.Combine(DependencyExplorerTempFolder, DATABASE_XML);
            }
        }

        public static string CreateImageFile
        {
            get
            {
                return Path.Combine(DependencyExplorerTempFolder, CREATE_IMAGE_XML);
            }
        }
    }
}
