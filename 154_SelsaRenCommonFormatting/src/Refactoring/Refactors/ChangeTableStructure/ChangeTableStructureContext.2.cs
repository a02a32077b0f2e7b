/*
 * Holds the shared state for one table-structure change: the base global refactor context, an
 * UpdateDataScriptStorage fixed at construction, and a replaceable list of key column names that
 * starts empty. The tables being worked on are read from that storage rather than kept here.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class ChangeTableStructureContext : RefactorTextObjectGlobalContext
    {
        private readonly UpdateDataScriptStorage scriptStorage;
        private List<string> keyColumns;

        public ChangeTableStructureContext(RefactorTextObjectHelper helper, SqlObject processedObject,
            UpdateDataScriptStorage updateDataScriptStorage)
            : base(helper, processedObject)
        {
            scriptStorage = updateDataScriptStorage;
            keyColumns = new List<string>();
        }

        internal UpdateDataScriptStorage ScriptStorage => scriptStorage;

        internal List<string> KeyColumns
        {
            get => keyColumns;
            set => keyColumns = value;
        }


        /// <summary>
        /// Builds a new list on each call, in the order the storage's entries were created.
        /// </summary>
        internal List<SqlObject> GetTablesObjects()
        {
            return scriptStorage.GetTables();
        }
    }
}
