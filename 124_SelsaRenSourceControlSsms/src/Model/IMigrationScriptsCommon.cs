using SelsaRen.SourceControlUI;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Loads migration script files and their contents.
    /// </summary>
    internal interface IMigrationScriptsCommon
    {
        /// <summary>
        /// Returns list of migration scripts given as their list of their original locations.
        /// </summary>
        /// <param name="migScriptsToBeExecuted">List of migration script file locations.</param>
        /// <returns>List of migration scripts.</returns>
        List<MigrationScriptContent> LoadMigrationScriptContents(
            IEnumerable<string> migScriptsToBeExecuted);

        /// <summary>
        /// Lists migration script files found under the given path.
        /// </summary>
        List<string> GetMigScriptFiles(string path);
    }
}
