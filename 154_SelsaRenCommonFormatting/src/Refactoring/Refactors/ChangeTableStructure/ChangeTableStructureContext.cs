using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    /// <summary>
    /// Context for one processed object during a table-structure change; it carries the shared
    /// data-update script storage and collects the column names that expressions use.
    /// </summary>
    internal class ChangeTableStructureContext : RefactorTextObjectGlobalContext
    {
        public ChangeTableStructureContext(RefactorTextObjectHelper helper, SqlObject processedObject,
            UpdateDataScriptStorage updateDataScriptStorage)
            : base(helper, processedObject)
        {
            ScriptStorage = updateDataScriptStorage;
            // Starts empty so callers can read it even when no refactor matched.
            KeyColumns = new List<string>();
        }

        /// <summary>
        ///  Columns which have expression in make table objects
        /// </summary>
        internal List<string> KeyColumns { get; set; }

        /// <summary>
        /// Scripts for objects with expression
        /// </summary>
        internal UpdateDataScriptStorage ScriptStorage { get; }

        /// <summary>
        /// Get objects of type table only
        /// </summary>
        /// <returns>List that contain only tables</returns>
        internal List<SqlObject> GetTablesObjects()
        {
            // Both the storage and the result list come from the constructor argument; when it is
            // null this call throws.
            return ScriptStorage.GetTables();
        }
    }
}
