using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Utility;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// It presents a common class for migration script.
    /// Since the script could be executed in different stages (saved as a file-based or as an image)
    /// this allows a common way of loading the content and extracting the list of migration scripts from
    /// designated location.
    /// </summary>
    class MigrationScriptsCommon : IMigrationScriptsCommon
    {
        private readonly IFileSystem m_fileSystem;

        /// <summary>
        /// This constructor leaves the file system null, so LoadMigrationScriptContents would throw
        /// when used after it.
        /// </summary>
        public MigrationScriptsCommon()
        { }
        public MigrationScriptsCommon(IFileSystem fileSystem)
        {
            m_fileSystem = fileSystem;
        }

        /// <summary>
        /// Loads file contents for migration scripts
        /// </summary>
        /// <param name="migScriptsToBeExecuted">List of migration scripts that should be executed</param>
        /// <returns>List of migration scripts and their content in specific format</returns>
        public List<MigrationScriptContent> LoadMigrationScriptContents(IEnumerable<string> migScriptsToBeExecuted)
        {
            List<MigrationScriptContent> migrationScriptContents = new List<MigrationScriptContent>();
            foreach (string migScriptPath in migScriptsToBeExecuted)
            {
                //load all migration script contents
                MigrationScriptContent migrationScriptContent = m_fileSystem.GetMigrationScriptContent(migScriptPath);
                migrationScriptContents.Add(migrationScriptContent);
            }

            return migrationScriptContents;
        }

        /// <summary>
        /// Gets migration scripts inside given folder path
        /// </summary>
        /// <param name="path">Migration scrits folder path</param>
        /// <returns>List of full paths of migration scripts</returns>
        public List<string> GetMigScriptFiles(string path)
        {
            // Returns null rather than an empty list for an empty path or a missing folder.
            List<string> scriptFileNames = null;

            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                // Every file in all subfolders is returned, whatever its extension.
                scriptFileNames = FastDirectoryEnumerator.EnumerateFiles(path, "*", SearchOption.AllDirectories)
                    .Select(f => f.Path).ToList();
            }
            return scriptFileNames;
        }
    }
}
