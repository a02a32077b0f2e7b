/*
 * Records what a CREATE statement declares about an object and replays it onto a ScriptObject.
 * While a statement is parsed, the IScriptObject members fill in columns, parameters, parameter
 * count, select statement data, case sensitivity and base object name. ExecuteAction later copies
 * that state onto the object. It does so only if the object is currently dropped, so a create
 * aimed at an object that already exists leaves that object unchanged.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class CreateObjectAction : ScriptAction,
        Helpers.IScriptObject
    {
        private readonly List<ScriptColumn> m_columns = new List<ScriptColumn>();
        private readonly List<ScriptColumn> m_parameters = new List<ScriptColumn>();
        /// <summary>
        /// -1 means no count was set; in that case ExecuteAction does not call SetParametersCount
        /// on the object.
        /// </summary>
        private int m_parameterCount = -1;
        private bool m_isCaseInsensitiveObject;

        internal override void ExecuteAction(ScriptObject scriptObject)
        {
            if (!scriptObject.IsDropped)
            {
                return;
            }
            // Marking the object live and clearing its columns and parameters first means the
            // replay rebuilds them from this action alone. It never appends to an earlier
            // definition.
            scriptObject.IsDropped = false;
            scriptObject.IsCaseInsensitive = m_isCaseInsensitiveObject;

            scriptObject.InternalColumns.Clear();
            scriptObject.InternalParameters.Clear();

            foreach (var scriptColumn in m_columns)
            {
                scriptObject.AddColumn(scriptColumn.Name, scriptColumn.ColumnType,
                    scriptColumn.IsIdentity, scriptColumn.IsPrimaryKey, scriptColumn.IsRowGuidCol);
            }

            foreach (var scriptColumn in m_parameters)
            {
                scriptObject.AddParameter(scriptColumn.Name, scriptColumn.ColumnType);
            }

            // Only a count set through SetParameterCount (zero or more) is pushed to the object.
            if (m_parameterCount >= 0)
            {
                scriptObject.SetParametersCount(m_parameterCount);
            }

            scriptObject.SetSelectStatementData(m_selectStatementData);
            scriptObject.BaseObjectName = BaseObjectName;
        }

        internal void SetParameterCount(int value)
        {
            m_parameterCount = value;
        }

        public string BaseObjectName { get; set; }

        /// <summary>
        /// Shorthand for a column with the identity, primary key and rowguid flags all false.
        /// </summary>
        public void AddColumn(string name, string type)
        {
            AddColumn(name, type, false, false, false);
        }

        public void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol)
        {
            var scriptColumn = new ScriptColumn
            {
                Name = name,
                ColumnType = type,
                IsIdentity = isIdentity,
                IsPrimaryKey = isPrimaryKey,
                IsRowGuidCol = isRowGuidCol
            };
            m_columns.Add(scriptColumn);
        }

        /// <summary>
        /// A parameter is stored as a ScriptColumn carrying only a name and a type.
        /// </summary>
        public void AddParameter(string name, string type)
        {
            var parameter = new ScriptColumn();
            parameter.Name = name;
            parameter.ColumnType = type;
            m_parameters.Add(parameter);
        }

        public void SetFunctionType(SqlObjClassEx sqlObjClassEx)
        {
        }
        
        private Autocomplete.Helpers.Columns.SelectStatementData m_selectStatementData;

        public void SetSelectStatementData(Autocomplete.Helpers.Columns.SelectStatementData selectStatementData)
        {
            m_selectStatementData = selectStatementData;
        }

        public void SetIsCaseInsensitiveObject(bool value)
        {
            m_isCaseInsensitiveObject = value;
        }
    }
}
