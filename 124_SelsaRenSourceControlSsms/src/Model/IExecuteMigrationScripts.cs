using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.DatabaseUpdater;
using SelsaRen.SourceControlTool.ObjectModels;
using System.ComponentModel;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Supplies the migration script SQL to include in a database update.
    /// </summary>
    internal interface IExecuteMigrationScripts
    {
        /// <summary>
        /// Returns the value whether to execute migration scripts on database.
        /// </summary>
        bool ExecuteMigrationScripts { get; }
        /// <summary>
        /// Executes required migration scripts and returns generated SQL in form of IDiffOperations.
        /// </summary>
        /// <param name="dmi">Current database mapping info.</param>
        /// <param name="scripterRemote">Scripter object used for creating scripts of the objects in the 
        /// versioned folder.</param>
        /// <param name="dbProgressChangedAction">Database progress changed action.</param>
        /// <returns>IDiffOperations that contain generated SQL for migration scripts execution.</returns>
        IDiffOperations GetMigrationScriptsToExecute(IDatabaseMappingInfo dmi, IScripting scripterRemote
            , ProgressChangedEventHandler dbProgressChangedAction);
    }
}
