/*
 * Rebuilds one database object's state (columns, parameters, select data, dropped flag) as script
 * actions are applied to it in location order. After each action it stores a snapshot keyed by
 * that action, so running the same action again restores the snapshot instead of redoing the work.
 * ResetHistory drops snapshots at or after a location, and RevertHistoryTo restores the newest
 * snapshot at or before one. Columns of objects defined by a select statement are loaded lazily
 * through the metadata provider, and the alter methods load them first. GetObjectLatestVersion
 * builds a separate object from a snapshot and leaves this one unchanged.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using System;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
	/// <summary>
	/// Script presentation of database object
	/// </summary>
	internal class ScriptObject : BaseScriptObject
	{
		#region Internal Version class
		/// <summary>
		/// Snapshot of every field that actions change. Name, database, schema, object type and
		/// current location are not stored, so GetObjectLatestVersion copies them separately.
		/// </summary>
		private class Version
		{
			private readonly List<BaseColumn> m_columns;
			private readonly List<BaseColumn> m_parameters;
			private readonly SelectStatementData m_selectStatementData;
			private readonly bool m_isDeleted;
			private readonly bool m_needReloadColumns;
			private readonly int m_parameterCount;
			private readonly bool m_isCaseInsensitive;
			private readonly string m_baseObjectName;

			internal Version(ScriptObject scriptObject)
			{
				// New lists are built here, so later Clear or Add calls on the object's lists do
				// not change the snapshot's lists.
				m_columns = new List<BaseColumn>(scriptObject.InternalColumns);
				m_parameters = new List<BaseColumn>(scriptObject.InternalParameters);
				m_selectStatementData = scriptObject.SelectStatementData;
				m_isDeleted = scriptObject.m_isDeleted;
				m_needReloadColumns = scriptObject.NeedReloadColumns;
				m_parameterCount = scriptObject.m_parameterCount;
				m_isCaseInsensitive = scriptObject.IsCaseInsensitive;
				m_baseObjectName = scriptObject.BaseObjectName;
			}

			/// <summary>
			/// Refills the object's existing column and parameter lists in place rather than
			/// assigning new lists.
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
		#endregion

		#region Member variables
		private readonly IMetadataProvider m_metadataProvider;
		private readonly MetadataHelper m_scriptMetadata;
		private readonly History<Version> m_history = new History<Version>();
		/// <summary>
		/// New objects start as dropped. CreateObjectAction only applies to a dropped object and
		/// AlterObjectAction skips one, so an object must be created before any alter takes effect.
		/// Clear sets this back to true.
		/// </summary>
		private bool m_isDeleted = true;
		/// <summary>
		/// Location of the last applied action or reset point. LoadColumns uses it to fetch
		/// variables, and passes null when it is unset.
		/// </summary>
		private Location m_currentLocation;
		private SqlTypes m_objectType;
		/// <summary>
		/// A negative value means the count was never set. CreateObjectAction only passes counts of
		/// zero or more.
		/// </summary>
		private int m_parameterCount = -1;
		#endregion

		#region Construction

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <remarks>
		/// Must be used only for internal test. Intellisense can not work without <see cref="IMetadataProvider"/>.
		/// </remarks>
		public ScriptObject()
		{
		}

		public ScriptObject(IMetadataProvider metadataProvider, MetadataHelper scriptMetadata)
		{
			m_metadataProvider = metadataProvider;
			m_scriptMetadata = scriptMetadata;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a flag indicating whether object is dropped. Dropped object have no metadata.
		/// </summary>
		public override bool IsDropped
		{
			get { return m_isDeleted; }
			internal set { m_isDeleted = value; }
		}

		/// <summary>
		/// Gets the object SQL object type
		/// </summary>
		public SqlTypes ObjectType
		{
			get { return m_objectType; }
			set { m_objectType = value; }
		}

		/// <summary>
		/// SQL object type
		/// </summary>
		public override SqlTypes SqlType
		{
			get { return m_objectType; }
		}

		/// <summary>
		/// Count of object parameters. <seealso cref="SetParametersCount"/>.
		/// </summary>
		public override int ParametersCount
		{
			get
			{
				// For example, -1 falls back to the base count, while 0 reports no parameters.
				if (m_parameterCount < 0)
					return base.ParametersCount;
				return m_parameterCount;
			}
		}
		#endregion

		public override void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol)
		{
			BaseColumn column = new BaseColumn();
			column.Name = name;
			// A null type is stored as the resource's unknown-type text, so every column ends up
			// with a type string.
			column.ColumnType = type == null ? AutocompleteResource.COLUMN_UNKNOWN_TYPE : type;
			column.IsIdentity = isIdentity;
			column.IsPrimaryKeyColumn = isPrimaryKey;
			column.IsRowGuidCol = isRowGuidCol;
			InternalColumns.Add(column);
		}

		public override void AddParameter(string name, string type)
		{
			BaseColumn column = new BaseColumn();
			column.Name = name;
			column.ColumnType = type == null ? AutocompleteResource.COLUMN_UNKNOWN_TYPE : type;
			InternalParameters.Add(column);
		}

		/// <summary>
		/// Set function type to ScriptObject.
		/// </summary>
		/// <remarks>This method doesn't do anything, because function type is not used.</remarks>
		public override void SetFunctionType(SqlObjClassEx sqlObjClassEx)
		{
			
		}

		#region Methods

		/// <summary>
		/// Set count of parameters of script object.
		/// </summary>
		internal void SetParametersCount(int parametersCount)
		{
			m_parameterCount = parametersCount;
		}

		/// <summary>
		/// Sets SQL object type of current script object.
		/// </summary>
		/// <param name="sqlTypes">A SQL object type</param>
		internal void SetSqlType(SqlTypes sqlTypes)
		{
			m_objectType = sqlTypes;
		}

		/// <summary>
		/// RevertHistoryTo calls this when no snapshot exists, which returns the object to its
		/// not-yet-created state.
		/// </summary>
		internal override void Clear()
		{
			m_isDeleted = true;
			m_objectType = SqlTypes.None;
			base.Clear();
		}

		internal void AlterAddColumn(string name, string type)
		{
			// Loading first matters because LoadColumns clears the list when a reload is pending.
			// Adding before the load would lose the new column.
			LoadColumns();
			AddColumn(name, type, false, false, false);
		}

		internal void AlterDropColumn(string name)
		{
			LoadColumns();
			// Only the first name match is removed, using the metadata helper's string comparison.
			// A name that is not found leaves the list unchanged.
			for (int index = 0; index < InternalColumns.Count; index++)
				if (m_scriptMetadata.EqualsString(name, InternalColumns[index].Name))
				{
					InternalColumns.RemoveAt(index);
					break;
				}
		}

		internal override void LoadColumns()
		{
			// All four must be present. Otherwise nothing happens and NeedReloadColumns keeps its
			// value, so a later call can still load.
			if (NeedReloadColumns
				&& InternalSelectStatementData != null
				&& InternalDbDescription != null
				&& m_metadataProvider != null)
			{
				InternalColumns.Clear();

                InternalSelectStatementData.PrepareDataSources(InternalDbDescription);

                // Gets scripting for the description's own database and wraps it in a second
                // MetadataHelper. Variables come from the current location, so they match the
                // point in the script where the action sits.
                SelsaRen.Common.Scripting.Scripting scripting = m_metadataProvider.GetScripting(InternalDbDescription, InternalDbDescription.Name);

                InternalSelectStatementData.LoadColumns(
                    m_metadataProvider,
                    m_scriptMetadata,
                    new MetadataHelper(scripting),
                    m_currentLocation != null ?
                        m_metadataProvider.GetVariables(m_currentLocation) :
                        null);

				foreach (ColumnItem columnItem in InternalSelectStatementData.Columns)
				{
					BaseColumn column = new BaseColumn();
					column.Name = columnItem.Name;
					column.ColumnType = columnItem.ColumnType;
					column.IsIdentity = columnItem.IsIdentity;
					column.IsPrimaryKeyColumn = columnItem.IsPrimaryKeyColumn;
					column.IsRowGuidCol = columnItem.IsRowGuidCol;

					InternalColumns.Add(column);
				}
				// Cleared only after a successful load, so later calls do nothing until the flag
				// is set again.
				NeedReloadColumns = false;
			}
		}

		internal void ExecuteAction(ScriptAction action)
		{
			// Snapshots are keyed by action instance. ScriptAction does not override Equals, so
			// only the same object hits.
			Version version = m_history.GetVersion(action);
			if (version != null)
			{
				version.Restore(this);
				m_currentLocation = action.Location;
				return; //performance impovement
			}
			action.ExecuteAction(this);
			// The location is set before LoadColumns so the load sees the variables at this
			// action. Loading happens before the snapshot so the snapshot holds the loaded
			// columns.
			m_currentLocation = action.Location;
			LoadColumns();
			version = new Version(this);
			m_history.AddVersion(action, version);
		}

		internal void ResetHistory(Location location)
		{
			// Drops snapshots whose action location is at or after the given one, but does not
			// change the object's current columns or flags.
			m_history.ResetHistory(location);
			m_currentLocation = new Location(location);
		}

		internal void RevertHistoryTo(Location location)
		{
			if (location != null)
				m_currentLocation = new Location(location);
			Version version = location != null ? m_history.RevertHistory(location) : null;
			if (version != null)
				version.Restore(this);
			else
				Clear();
		}
		#endregion

		/// <summary>
		/// Gets <see cref="ScriptObject"/> for <see cref="Location"/>.
		/// </summary>
		/// <remarks>
		/// Gets <see cref="ScriptObject"/> for <see cref="Location"/> from history. New object is created from the version at location.
		/// Old object is not changed.
		/// </remarks>
		/// <param name="location">A <see cref="Location"/>.</param>
		/// <param name="metadataProvider">A <see cref="IMetadataProvider"/>.</param>
		/// <param name="scriptMetadata">A <see cref="MetadataHelper"/>.</param>
		/// <returns>Created <see cref="ScriptObject"/>.</returns>
		internal ScriptObject GetObjectLatestVersion(Location location, IMetadataProvider metadataProvider, MetadataHelper scriptMetadata)
		{
			// Returns null when the location is null or no snapshot lies at or before it.
			if (location == null)
				return null;
			ScriptObject result = new ScriptObject(metadataProvider, scriptMetadata);
			Version version = m_history.RevertHistory(location);
			if (version == null)
				return null;
			version.Restore(result);
			result.m_name = m_name;
			result.DatabaseName = DatabaseName;
			result.SchemaName = SchemaName;
			result.m_objectType = m_objectType;
			// The location is cloned, so later changes to the caller's Location do not move the
			// new object.
			result.m_currentLocation = location.Clone();
			return result;

		}
	}
}
