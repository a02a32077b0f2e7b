using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    /// <summary>
    /// Base class of actions which can change <see cref="ScriptObject" /> object
    /// </summary>
    /// <remarks>
    /// Class implements IComparable&lt;ScriptAction&gt; to sort this objects by <see cref="Location" />
    /// </remarks>
    internal abstract class ScriptAction : IComparable<ScriptAction>
    {

        private string m_database;
        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        private string m_schema;
        public string Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }

        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private SqlTypes m_objectType;
        public SqlTypes ObjectType
        {
            get { return m_objectType; }
            set { m_objectType = value; }
        }

        private Location m_location;
        /// <summary>
        /// The location of object action
        /// </summary>
        public Location Location
        {
            get { return m_location; }
            set { m_location = value; }
        }

        private readonly UniqueId m_uniqueId = new UniqueId();
        internal UniqueId UniqueId { get { return m_uniqueId; } }

        /// <summary>
        /// Compares <see cref="Location" /> of ScriptActions
        /// </summary>
        public int CompareTo(ScriptAction other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            // Ties on location fall back to UniqueId so two actions at the same place still order
            // consistently and never compare as equal, which keeps BinarySearch inserts and
            // sorting stable.
            int result = m_location.CompareTo(other.Location);
            //UniqueId used to ensure that sort changes locations don't change
            if (result == 0)
                result = m_uniqueId.CompareTo(other.UniqueId);
            return result;
        }

        /// <summary>
        /// Applies this action's delta to the object; callers replay actions in location order, so
        /// each implementation sees the state left by the earlier ones.
        /// </summary>
        internal abstract void ExecuteAction(ScriptObject scriptObject);

        internal virtual void UpdateLocation(TextRange range)
        {
            // Shifts this action's location in place to follow an edit of the script text.
            m_location.Change(range);
        }

        internal virtual void AddBaseLocation(Location baseLocation)
        {
            // Rebases the location onto an outer block's start, replacing the stored Location
            // instance.
            m_location = GoBlockChangesTracker.AddBaseLocation(m_location, baseLocation);
        }
    }

    /// <summary>
    /// Actions which indicates delta aplied to create <see cref="ScriptObject" />
    /// </summary>
    internal class CreateObjectAction : ScriptAction, IScriptObject
    {

        private readonly List<ScriptColumn> m_columns = new List<ScriptColumn>();
        private readonly List<ScriptColumn> m_parameters = new List<ScriptColumn>();
        /// <summary>
        /// -1 means no count was set, so ExecuteAction leaves the object's parameter count
        /// untouched.
        /// </summary>
        private int m_parameterCount = -1;

        SelectStatementData m_selectStatementData;
        bool m_isCaseInsensitiveObject;
        string m_baseObjectName;
        public string BaseObjectName
        {
            get { return m_baseObjectName; }
            set { m_baseObjectName = value; }
        }

        /// <summary>
        /// Set flag on script object.
        /// <remarks>Affects applying names</remarks>
        /// </summary>
        public void SetIsCaseInsensitiveObject(bool value)
        {
            m_isCaseInsensitiveObject = value;
        }


        /// <summary>
        /// Add column to <see cref="ScriptObject" />
        /// </summary>
        /// <param name="name">Name of the column to add</param>
        /// <param name="type">Type of the column to add</param>
        public void AddColumn(string name, string type)
        {
            AddColumn(name, type, false, false, false);
        }

        /// <summary>
        /// Add column to <see cref="ScriptObject" />
        /// </summary>
        /// <param name="name">Name of the column to add</param>
        /// <param name="type">Type of the column to add</param>
        /// <param name="isIdentity">Flag which indicates whether column is identity or notT</param>
        /// <param name="isPrimaryKey">Flag which indicates whether column is primary key or not</param>
        /// <param name="isRowGuidCol">Flag which indicates whether column is rowguidcol or not</param>
        public void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol)
        {
            ScriptColumn column = new ScriptColumn();
            column.Name = name;
            column.ColumnType = type;
            column.IsIdentity = isIdentity;
            column.IsPrimaryKey = isPrimaryKey;
            column.IsRowGuidCol = isRowGuidCol;
            m_columns.Add(column);
        }

        /// <summary>
        /// Add parameter to <see cref="ScriptObject" />
        /// </summary>
        /// <param name="name">Name of the parameter to add</param>
        /// <param name="type">Type of the parameter to add</param>
        public void AddParameter(string name, string type)
        {
            ScriptColumn column = new ScriptColumn();
            column.Name = name;
            column.ColumnType = type;
            m_parameters.Add(column);
        }

        /// <summary>
        /// Specifies data source for <see cref="ScriptObject" />
        /// </summary>
        public void SetSelectStatementData(SelectStatementData selectStatementData)
        {
            m_selectStatementData = selectStatementData;
        }

        /// <summary>
        /// Set function type to ScriptObject
        /// </summary>
        /// <remarks>This method doesn't do anything, because function type is not used.</remarks>
        public void SetFunctionType(SqlObjClassEx sqlObjClassEx)
        {

        }

        internal void SetParameterCount(int value)
        {
            m_parameterCount = value;
        }

        /// <summary>
        /// A create only takes effect on a dropped object; creating an object that already exists
        /// is ignored, so the first create after a drop wins.
        /// </summary>
        internal override void ExecuteAction(ScriptObject scriptObject)
        {
            // Skipping here also keeps the existing columns from being cleared and rebuilt.
            if (!scriptObject.IsDropped)
                return;
            scriptObject.IsDropped = false;
            scriptObject.IsCaseInsensitive = m_isCaseInsensitiveObject;
            // Columns and parameters are rebuilt from this action alone, so nothing from an
            // earlier incarnation of the object survives a drop and re-create.
            scriptObject.InternalColumns.Clear();
            scriptObject.InternalParameters.Clear();

            foreach (ScriptColumn column in m_columns)
                scriptObject.AddColumn(column.Name, column.ColumnType, column.IsIdentity, column.IsPrimaryKey, column.IsRowGuidCol);
            foreach (ScriptColumn parameter in m_parameters)
                scriptObject.AddParameter(parameter.Name, parameter.ColumnType);
            // Only a count set through SetParameterCount is copied; otherwise the object's
            // previous count stays.
            if (m_parameterCount >= 0)
                scriptObject.SetParametersCount(m_parameterCount);

            scriptObject.SetSelectStatementData(m_selectStatementData);
            scriptObject.BaseObjectName = m_baseObjectName;
        }
    }

    /// <summary>
    /// Actions which indicates delta aplied to alter <see cref="ScriptObject" />
    /// </summary>
    internal class AlterObjectAction : ScriptAction, IScriptObject
    {
        private readonly List<ScriptColumn> m_addedColumns = new List<ScriptColumn>();
        public List<ScriptColumn> AddedColumns { get { return m_addedColumns; } }
        private readonly List<ScriptColumn> m_deletedColumns = new List<ScriptColumn>();
        public List<ScriptColumn> DeletedColumns { get { return m_deletedColumns; } }
        private readonly List<ScriptColumn> m_newParameters = new List<ScriptColumn>();

        SelectStatementData m_newSelectStatementData;

        /// <summary>
        /// Add column to <see cref="ScriptObject" />
        /// </summary>
        /// <param name="name">Name of the column to add</param>
        /// <param name="type">Type of the column to add</param>
        public void AddColumn(string name, string type)
        {
            AddColumn(name, type, false, false, false);
        }

        /// <summary>
        /// Add column to <see cref="ScriptObject" />
        /// </summary>
        /// <param name="name">Name of the column to add</param>
        /// <param name="type">Type of the column to add</param>
        /// <param name="isIdentity">Flag which indicates whether column is identity or notT</param>
        /// <param name="isPrimaryKey">Flag which indicates whether column is primary key or not</param>
        /// <param name="isRowGuidCol">Flag which indicates whether column is rowguidcol or not</param>
        public void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol)
        {
            ScriptColumn scriptColumn = new ScriptColumn();
            scriptColumn.Name = name;
            scriptColumn.ColumnType = type;
            scriptColumn.IsIdentity = isIdentity;
            scriptColumn.IsPrimaryKey = isPrimaryKey;
            scriptColumn.IsRowGuidCol = isRowGuidCol;
            m_addedColumns.Add(scriptColumn);
        }

        /// <summary>
        /// Add parameter to <see cref="ScriptObject" />
        /// </summary>
        /// <param name="name">Name of the parameter to add</param>
        /// <param name="type">Type of the parameter to add</param>
        public void AddParameter(string name, string type)
        {
            ScriptColumn scriptColumn = new ScriptColumn();
            scriptColumn.Name = name;
            scriptColumn.ColumnType = type;
            m_newParameters.Add(scriptColumn);
        }

        /// <summary>
        /// Specifies data source for <see cref="ScriptObject" />
        /// </summary>
        public void SetSelectStatementData(SelectStatementData selectStatementData)
        {
            m_newSelectStatementData = selectStatementData;
        }

        /// <summary>
        /// Set function type to ScriptObject
        /// </summary>
        /// <remarks>This method doesn't do anything, because function type is not used.</remarks>
        public void SetFunctionType(SqlObjClassEx sqlObjClassEx)
        {

        }

        /// <summary>
        /// An alter on a dropped object does nothing; otherwise columns are changed incrementally
        /// while parameters and select data are replaced outright.
        /// </summary>
        internal override void ExecuteAction(ScriptObject scriptObject)
        {
            if (scriptObject.IsDropped)
                return;
            // Additions run before deletions, so a column both added and dropped by one action
            // ends up removed.
            foreach (ScriptColumn column in AddedColumns)
                scriptObject.AlterAddColumn(column.Name, column.ColumnType);
            foreach (ScriptColumn column in DeletedColumns)
                scriptObject.AlterDropColumn(column.Name);
            // Parameters are not merged: an alter restates the full list, so an empty list leaves
            // the object with none.
            scriptObject.InternalParameters.Clear();
            foreach (ScriptColumn parameter in m_newParameters)
                scriptObject.AddParameter(parameter.Name, parameter.ColumnType);
            scriptObject.SetSelectStatementData(m_newSelectStatementData);
        }
    }

    /// <summary>
    /// Actions which indicates removing <see cref="ScriptObject" />
    /// </summary>
    internal class DropObjectAction : ScriptAction
    {
        /// <summary>
        /// Only marks the object dropped; its columns stay until a later create clears them.
        /// </summary>
        internal override void ExecuteAction(ScriptObject scriptObject)
        {
            scriptObject.IsDropped = true;
        }
    }

    /// <summary>
    /// Stores action history
    /// </summary>
    /// <typeparam name="T">Type of version</typeparam>
    internal class History<T> where T : class
    {
        private readonly Dictionary<ScriptAction, T> m_data = new Dictionary<ScriptAction, T>();

        internal T GetVersion(ScriptAction action)
        {
            T result;
            return m_data.TryGetValue(action, out result) ? result : null;
        }

        internal void AddVersion(ScriptAction action, T version)
        {
            m_data[action] = version;
        }

        /// <summary>
        /// Forgets every snapshot at or after the location, because edits there make those states
        /// stale.
        /// </summary>
        internal void ResetHistory(Location location)
        {
            List<ScriptAction> removedActions = new List<ScriptAction>();
            foreach (KeyValuePair<ScriptAction, T> pair in m_data)
                if (pair.Key.Location.CompareTo(location) >= 0)
                    removedActions.Add(pair.Key);
            foreach (ScriptAction act in removedActions)
                m_data.Remove(act);
        }

        /// <summary>
        /// Returns the snapshot of the latest action at or before the location, or null when none
        /// precedes it.
        /// </summary>
        internal T RevertHistory(Location location)
        {
            T result = null;
            // Starting at the lowest possible location lets the first qualifying action always be
            // taken.
            Location validLocation = new Location(int.MinValue, int.MinValue, int.MinValue);
            foreach(KeyValuePair<ScriptAction,T> pair in m_data)
            {
                // The <= on validLocation means a later entry with the same location replaces an
                // earlier one, so among equal locations the one met last in dictionary order wins.
                if (pair.Key.Location.CompareTo(location) <= 0 &&
                    validLocation.CompareTo(pair.Key.Location) <= 0)
                {
                    result = pair.Value;
                    validLocation = pair.Key.Location;
                }
            }
            return result;
        }
    }
}
