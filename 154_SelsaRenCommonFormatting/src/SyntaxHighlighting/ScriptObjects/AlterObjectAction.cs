/*
 * Records an ALTER on a script object and replays it onto a ScriptObject when ExecuteAction runs.
 * The recorded parts are columns to add, columns to drop, a replacement parameter list and new
 * select-statement data. They are applied in a fixed order: adds, then drops, then a full
 * parameter reset, then the select data. An object already marked as dropped is left untouched.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class AlterObjectAction : ScriptAction, IScriptObject
    {
        /// <summary>
        /// Unlike the column lists, these parameters replace the object's whole parameter list
        /// rather than being merged into it.
        /// </summary>
        private readonly List<ScriptColumn> m_newParameters = new List<ScriptColumn>();

        public List<ScriptColumn> AddedColumns { get; } = new List<ScriptColumn>();

        /// <summary>
        /// Nothing in this class adds to this list, so callers fill it directly through the public
        /// getter.
        /// </summary>
        public List<ScriptColumn> DeletedColumns { get; } = new List<ScriptColumn>();

        private SelectStatementData m_newSelectStatementData;

        public void AddColumn(string name, string type)
        {
            AddColumn(name, type, false, false, false);
        }

        /// <summary>
        /// Each call appends a new entry even if the name is already present, so repeated names are
        /// all replayed as separate adds.
        /// </summary>
        public void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol)
        {
            AddedColumns.Add(new ScriptColumn
            {
                Name = name,
                ColumnType = type,
                IsIdentity = isIdentity,
                IsPrimaryKey = isPrimaryKey,
                IsRowGuidCol = isRowGuidCol
            });
        }

        public void AddParameter(string name, string type)
        {
            m_newParameters.Add(new ScriptColumn
            {
                Name = name,
                ColumnType = type
            });
        }

        public void SetFunctionType(SqlObjClassEx sqlObjClassEx)
        {
        }

        public void SetSelectStatementData(SelectStatementData selectStatementData)
        {
            // Whatever is stored here, including null, is passed on unchanged in ExecuteAction,
            // replacing the object's existing data.
            m_newSelectStatementData = selectStatementData;
        }

        internal override void ExecuteAction(ScriptObject scriptObject)
        {
            if (scriptObject.IsDropped)
                return;

            foreach (ScriptColumn column in AddedColumns)
            {
                scriptObject.AlterAddColumn(column.Name, column.ColumnType);
            }

            // Drops run after adds, so a column named in both lists is added and then dropped.
            foreach (ScriptColumn column in DeletedColumns)
            {
                scriptObject.AlterDropColumn(column.Name);
            }

            // Clearing first makes the result exactly m_newParameters, and an empty list leaves
            // the object with no parameters at all.
            scriptObject.InternalParameters.Clear();
            foreach (ScriptColumn newParam in m_newParameters)
            {
                scriptObject.AddParameter(newParam.Name, newParam.ColumnType);
            }

            // Passes null if SetSelectStatementData was never called.
            scriptObject.SetSelectStatementData(m_newSelectStatementData);
        }
    }
}
