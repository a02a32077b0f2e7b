using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.DataDiff.Engine.Db;
using SelsaRen.DataDiff.Engine.Metadata;
using Microsoft.Win32;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    /// <summary>
    /// This class controls static data export.
    /// </summary>
    public class StaticDataHelper
    {
        /// <summary>
        /// Shared by all callers; each GetStaticDataDirectory call overwrites it, and it stays null
        /// until the first call.
        /// </summary>
        private static string s_scStaticDataDirectory = null;

        /// <summary>
        /// Silent export validation method.
        /// </summary>
        public static bool StaticDataExists
        {
            get
            {
                // Directory.Exists returns false for null, so this is false before
                // GetStaticDataDirectory has been called.
                return Directory.Exists(s_scStaticDataDirectory);
            }
        }

        /// <summary>
        /// Returns source control project path without any unwanted characters.
        /// </summary>
        public static string GetSourceControlProjectPathPart(string projectPath)
        {
            // Example: " $/Proj/Db/ " becomes "Proj\Db": slashes turned into backslashes, then
            // trailing backslashes, leading "$" and leading backslashes removed.
            string scProjectPath = projectPath.Trim();
            scProjectPath = scProjectPath.Replace("/", "\\");
            scProjectPath = scProjectPath.TrimEnd('\\');
            // "$" is trimmed before the backslash, so "\$Proj" keeps its "$".
            scProjectPath = scProjectPath.TrimStart('$');
            scProjectPath = scProjectPath.TrimStart('\\');
            if (string.IsNullOrEmpty(scProjectPath))
            {
                return string.Empty;
            }

            return scProjectPath;
        }

        /// <summary>
        /// Returns static data directory for given source control folder and project.
        /// </summary>
        public static string GetStaticDataDirectory(string scFolder, string scProjectPath)
        {
            string projectPath = GetSourceControlProjectPathPart(scProjectPath);
            // Example: folder "C:\Work" and project "$/Proj" give
            // "C:\Work\Proj\Tables\StaticData".
            s_scStaticDataDirectory = Path.Combine(scFolder, projectPath, @"Tables\StaticData");
            return s_scStaticDataDirectory;
        }

        /// <summary>
        /// Transforms static data file name into table name.
        /// </summary>
        public static string GetTableNameFromStaticDataFileName(string fileName)
        {
            string filename = Path.GetFileNameWithoutExtension(fileName);
            // Example: "dbo.Orders [Data].sql" gives "dbo.Orders".
            fileName = filename.Replace(" [Data]", string.Empty);
            return fileName;
        }

        /// <summary>
        /// Get file name for given static data from disk.
        /// </summary>
        internal static string GetStaticDataFile(string directory, string owner, string name)
        {
            if (Directory.Exists(directory))
            {
                string[] staticDataFiles = Directory.GetFiles(directory);
                List<string> staticDataFilesList = staticDataFiles.ToList();
                // Match is an exact, case-sensitive string compare against
                // "<directory>\<owner>.<name> [Data].sql", so directory must be written the same
                // way GetFiles returns it.
                string staticDataFile = staticDataFilesList.FirstOrDefault(f => f == string.Format(@"{0}\{1}.{2} [Data].sql", directory, owner, name));
                if (File.Exists(staticDataFile))
                {
                    return staticDataFile;
                }
            }

            // Returns an empty string, not null, when the folder or file is missing.
            return string.Empty;
        }
    }
}
