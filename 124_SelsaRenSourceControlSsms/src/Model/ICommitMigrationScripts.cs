using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Commits migration scripts and can roll their committed state back.
    /// </summary>
    internal interface ICommitMigrationScripts
    {
        /// <summary>
        /// Reverts all committed migration scripts as not committed changes.
        /// </summary>
        void RevertMigScriptsAsNotCommitted();
        /// <summary>
        /// Commits the scripts from the list.
        /// </summary>
        /// <param name="migrationScriptsNames">Scripts with labels for commit.</param>
        void CommitScripts(IList<string> migrationScriptsNames);
    }
}
