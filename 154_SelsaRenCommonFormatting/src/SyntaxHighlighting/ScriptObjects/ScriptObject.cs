/*
 * Models a database object as it evolves through a script, with a version history keyed by the
 * actions applied to it. ExecuteAction runs an action once and snapshots the result, or restores
 * the stored snapshot when the same action is executed again. RevertHistoryTo and
 * GetObjectLatestVersion pick the snapshot of the last action at or before a position, and
 * ResetHistory discards snapshots from a position onward. Columns may also come from select
 * statement data through LoadColumns, which rebuilds them lazily from metadata while
 * NeedReloadColumns is set.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class ScriptObject : BaseScriptObject
    {
        private readonly IMetadataProvider m_metadataProvider;
        private readonly MetadataHelper m_scriptMetadata;
        private Location m_currentLocation;
        /// <summary>
        /// -1 means not set, in which case ParametersCount reports the base class value.
        /// </summary>
        private int m_parameterCount = -1;

        private readonly History<Version> m_history = new History<Version>();
        /// <summary>
        /// Starts true, so a new object counts as dropped until an action such as
        /// CreateObjectAction brings it to life. CreateObjectAction only acts on dropped objects,
        /// and Clear sets this flag back to true.
        /// </summary>
        private bool m_isDeleted = true;

        public ScriptObject()
        {
        }

        /// <summary>
        /// LoadColumns needs the provider and the helper. The parameterless constructor leaves both
        /// null, and LoadColumns then does nothing.
        /// </summary>
        public ScriptObject(IMetadataProvider metadataProvider, MetadataHelper scriptMetadata)
        {
            m_metadataProvider = metadataProvider;
            m_scriptMetadata = scriptMetadata;
        }

        public override bool IsDropped
        {
            get { return m_isDeleted; }
            internal set { m_isDeleted = value; }
        }

        public SqlTypes ObjectType { get; set; }

        public override int ParametersCount
        {
            get
            {
                if (m_parameterCount < 0)
                {
                    return base.ParametersCount;
                }
                return m_parameterCount;
            }
        }

        public override SqlTypes SqlType => ObjectType;

        /// <summary>
        /// A null type is stored as the resource's unknown-type text, so a missing type shows as
        /// that text.
        /// </summary>
        public override void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol)
        {
            var baseColumn = new BaseScriptObject.BaseColumn
            {
                Name = name,
                ColumnType = type ?? Properties.AutocompleteResource.COLUMN_UNKNOWN_TYPE,
                IsIdentity = isIdentity,
                IsPrimaryKeyColumn = isPrimaryKey,
                IsRowGuidCol = isRowGuidCol
            };
            InternalColumns.Add(baseColumn);
        }

        public override void AddParameter(string name, string type)
        {
            var parameter = new BaseScriptObject.BaseColumn();
            parameter.Name = name;
            parameter.ColumnType = type ?? Properties.AutocompleteResource.COLUMN_UNKNOWN_TYPE;
            InternalParameters.Add(parameter);
        }

        public override void SetFunctionType(SqlObjClassEx sqlObjClassEx)
        {
        }

        /// <summary>
        /// Columns are loaded first so a pending select-based list is built before the new column
        /// is appended. Otherwise a later reload would clear the list and lose the append.
        /// </summary>
        internal void AlterAddColumn(string name, string type)
        {
            LoadColumns();
            AddColumn(name, type, false, false, false);
        }

        /// <summary>
        /// Removes only the first column whose name matches under the script metadata's string
        /// comparison. A name that is not found leaves the list unchanged.
        /// </summary>
        internal void AlterDropColumn(string name)
        {
            LoadColumns();
            for (int i = 0; i < InternalColumns.Count; ++i)
            {
                if (m_scriptMetadata.EqualsString(name, InternalColumns[i].Name))
                {
                    InternalColumns.RemoveAt(i);
                    break;
                }
            }
        }

        internal override void Clear()
        {
            m_isDeleted = true;
            ObjectType = SqlTypes.None;
            base.Clear();
        }

        /// <summary>
        /// Re-executing an action that already has a version restores that state instead of running
        /// the action again. This makes replaying the same actions after a revert reproduce the
        /// same state.
        /// </summary>
        internal void ExecuteAction(ScriptAction action)
        {
            Version version = m_history.GetVersion(action);

            if (version != null)
            {
                version.Restore(this);
                m_currentLocation = action.Location;
            }
            else
            {
                action.ExecuteAction(this);
                m_currentLocation = action.Location;
                // Columns are loaded before the snapshot so the version captures the resolved
                // column list and the cleared NeedReloadColumns flag whenever the reload could
                // run.
                LoadColumns();
                version = new Version(this);
                m_history.AddVersion(action, version);
            }
        }

        /// <summary>
        /// Builds a detached copy of the object as of location. Returns null when location is null
        /// or no action lies at or before it. Otherwise the snapshot is restored into a new object
        /// wired to the given provider and helper. Name, database, schema and type are copied
        /// separately because Version does not hold them.
        /// </summary>
        internal ScriptObject GetObjectLatestVersion(Location location, IMetadataProvider metadataProvider,
            MetadataHelper scriptMetadata)
        {
            if (location == null)
            {
                return null;
            }
            var result = new ScriptObject(metadataProvider, scriptMetadata);
            var version = m_history.RevertHistory(location);
            if (version == null)
            {
                return null;
            }
            version.Restore(result);

            result.m_name = m_name;
            result.DatabaseName = DatabaseName;
            result.SchemaName = SchemaName;
            result.ObjectType = ObjectType;
            result.m_currentLocation = location.Clone();

            return result;
        }

        /// <summary>
        /// Rebuilds the columns from the select statement only when a reload is pending and select
        /// data, a database description and a provider are all present; otherwise the current list
        /// stays. Variables at the current location are passed when one is known. Clearing
        /// NeedReloadColumns turns later calls into no-ops until the flag is set again.
        /// </summary>
        internal override void LoadColumns()
        {
            if (NeedReloadColumns && InternalSelectStatementData != null && InternalDbDescription != null &&
                m_metadataProvider != null)
            {
                InternalColumns.Clear();
                InternalSelectStatementData.PrepareDataSources(InternalDbDescription);
                Scripting.Scripting dbSourceScripting = m_metadataProvider.GetScripting(InternalDbDescription,
                    InternalDbDescription.Name);
                InternalSelectStatementData.LoadColumns(m_metadataProvider, m_scriptMetadata,
                    new MetadataHelper(dbSourceScripting),
                    m_currentLocation != null ? m_metadataProvider.GetVariables(m_currentLocation) : null);

                foreach (var columnItem in InternalSelectStatementData.Columns)
                {
                    var baseColumn = new BaseScriptObject.BaseColumn();
                    baseColumn.Name = columnItem.Name;
                    baseColumn.ColumnType = columnItem.ColumnType;
                    baseColumn.IsIdentity = columnItem.IsIdentity;
                    baseColumn.IsPrimaryKeyColumn = columnItem.IsPrimaryKeyColumn;
                    baseColumn.IsRowGuidCol = columnItem.IsRowGuidCol;

                    InternalColumns.Add(baseColumn);
                }

                NeedReloadColumns = false;
            }
        }

        /// <summary>
        /// Drops the snapshots at or after location and moves the current location there. The
        /// object's live state is not changed.
        /// </summary>
        internal void ResetHistory(Location location)
        {
            m_history.ResetHistory(location);
            m_currentLocation = new Location(location);
        }

        /// <summary>
        /// Restores the last snapshot at or before location. When there is none, or location is
        /// null, Clear returns the object to its dropped, untyped state. A null location also
        /// leaves the current location as it was.
        /// </summary>
        internal void RevertHistoryTo(Location location)
        {
            if (location != null)
            {
                m_currentLocation = new Location(location);
            }
            Version version = location != null ? m_history.RevertHistory(location) : null;

            if (version != null)
            {
                version.Restore(this);
            }
            else
            {
                Clear();
            }
        }

        internal void SetParametersCount(int parametersCount)
        {
            m_parameterCount = parametersCount;
        }

        internal void SetSqlType(SqlTypes sqlTypes)
        {
            ObjectType = sqlTypes;
        }

        /// <summary>
        /// Snapshot of the state an action can change. ObjectType, name, database and schema are
        /// not part of it.
        /// </summary>
        private class Version
        {
            private readonly string m_baseObjectName;
            private readonly List<BaseScriptObject.BaseColumn> m_columns;

            private readonly bool m_isCaseInsensitive;
            private readonly bool m_isDeleted;
            private readonly bool m_needReloadColumns;
            private readonly int m_parameterCount;
            private readonly List<BaseScriptObject.BaseColumn> m_parameters;
            private readonly Autocomplete.Helpers.Columns.SelectStatementData m_selectStatementData;

            internal Version(ScriptObject scriptObject)
            {
                // Copying into new lists keeps the snapshot's membership fixed when the object's
                // lists are later cleared or edited.
                m_columns = new List<BaseScriptObject.BaseColumn>(scriptObject.InternalColumns);
                m_parameters = new List<BaseScriptObject.BaseColumn>(scriptObject.InternalParameters);
                m_selectStatementData = scriptObject.SelectStatementData;
                m_isDeleted = scriptObject.m_isDeleted;
                m_needReloadColumns = scriptObject.NeedReloadColumns;
                m_parameterCount = scriptObject.m_parameterCount;
                m_isCaseInsensitive = scriptObject.IsCaseInsensitive;
                m_baseObjectName = scriptObject.BaseObjectName;
            }

            /// <summary>
            /// Replaces the object's lists rather than merging into them, so a restore fully undoes
            /// columns added or dropped after the snapshot.
            /// </summary>
            internal void Restore(ScriptObject scriptObject)
            {
                scriptObject.InternalColumns.Clear();
                scriptObject.InternalColumns.AddRange(m_columns);
                scriptObject.InternalParameters.Clear();
                scriptObject.InternalParameters.AddRange(m_parameters);
                scriptObject.InternalSelectStatementData = m_selectStatementData;
                scriptObject.m_isDeleted = m_isDeleted;
                scriptObject.NeedReloadColumns = m_needReloadColumns;
                scriptObject.m_parameterCount = m_parameterCount;
                scriptObject.IsCaseInsensitive = m_isCaseInsensitive;
                scriptObject.BaseObjectName = m_baseObjectName;
            }
        }
    }
}
