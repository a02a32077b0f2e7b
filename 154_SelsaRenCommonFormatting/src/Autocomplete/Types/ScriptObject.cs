namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using Helpers;
	using Metadata;
	using Refactoring.Helpers;
	using Refactoring.Types;
	using SelsaRen.Common.Refactoring.Enums;
	using Scripting;
	using Properties;

	/// <summary>
	/// Script object
	/// </summary>
	internal class ScriptObject: BaseScriptObject
	{
		private readonly Autocomplete m_autoComplete;
		private readonly MetadataHelper m_scriptMetadata;
		private bool m_isDefaultDatabase;
		private HintType m_type;
		private string m_script;

		/// <summary>
		/// Initialize instance of <see cref="ScriptObject"/>
		/// </summary>
		public ScriptObject()
		{}
		
		/// <summary>
		/// Initialize instance of <see cref="ScriptObject"/>
		/// </summary>
		/// <param name="autoComplete">The autocomplete instance</param>
		/// <param name="scriptMetadata">The script metadata helper</param>
		public ScriptObject(Autocomplete autoComplete, MetadataHelper scriptMetadata)
		{
			// The parameterless constructor leaves both fields null; LoadColumns uses
			// m_autoComplete whenever a reload runs.
			m_autoComplete = autoComplete;
			m_scriptMetadata = scriptMetadata;
		}
        
		/// <summary>
		/// Gets or sets the script object type
		/// </summary>
		public HintType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}
        
		/// <summary>
		/// Gets or sets the sript of the object
		/// </summary>
		public string Script
		{
			get { return m_script; }
			set { m_script = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether is default database
		/// </summary>
		public bool IsDefaultDatabase
		{
			get { return m_isDefaultDatabase; }
			set { m_isDefaultDatabase = value; }
		}

		/// <summary>
		/// Gets the MetadataHelper of the script
		/// </summary>
		public MetadataHelper GetScriptMetadataHelper
		{
			get { return m_scriptMetadata; }
		}

		/// <summary>
		/// Gets the sql type in refactoring terms
		/// </summary>
		public override SqlTypes SqlType
		{
			get { return GetSqlType(this); }
		}

		/// <summary>
		/// Adds a column
		/// </summary>
		/// <param name="name">The name of the column</param>
		/// <param name="type">The type of the column</param>
		/// <param name="isIdentity">Indicates whether the column is a identity</param>
		/// <param name="isPrimaryKey">Indicates whether the column is a primary key</param>
		/// <param name="isRowGuidCol">Indicates whether the column is a rowguidcol</param>
		public override void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol)
		{
			BaseColumn column = new BaseColumn();

			column.Name = name;
			column.IsIdentity = isIdentity;
			// A null type is replaced by the unknown-type resource text, so columns added here
			// never have a null ColumnType.
			column.ColumnType = type ?? AutocompleteResource.COLUMN_UNKNOWN_TYPE;

			InternalColumns.Add(column);
		}

		/// <summary>
		/// Adds a parameter
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="type">The type of the parameter</param>
		public override void AddParameter(string name, string type )
		{
			BaseColumn column = new BaseColumn();

			column.Name = name;
			column.ColumnType = type ?? AutocompleteResource.COLUMN_UNKNOWN_TYPE;
            
			InternalParameters.Add(column);
		}

		/// <summary>
		/// Sets the function type
		/// </summary>
		/// <param name="sqlObjClassEx">Class of the script</param>
		public override void SetFunctionType( SqlObjClassEx sqlObjClassEx )
		{
			// Any other class leaves the current type unchanged.
			switch( sqlObjClassEx )
			{
				case SqlObjClassEx.ScalarFunction:
					m_type = HintType.ScalarFunction;
					break;
				case SqlObjClassEx.TableValuedFunction:
					m_type = HintType.TableValuedFunction;
					break;
			}
		}

		/// <summary>
		/// Loads columns for select scrip
		/// </summary>
		internal override void LoadColumns()
		{
			// Reloads only when flagged and both select data and database description are set;
			// otherwise the existing columns are kept.
			if( NeedReloadColumns && InternalSelectStatementData != null && InternalDbDescription != null )
			{
				// Cleared before loading, so an exception further down leaves the column list
				// empty.
				InternalColumns.Clear();

				InternalSelectStatementData.PrepareDataSources(InternalDbDescription);

				var databaseConnectionData = m_autoComplete.DatabaseConnectionManager.
					GetDatabaseConnectionData(m_autoComplete.ConnectionStringManager.GetConnectionString(InternalDbDescription), InternalDbDescription.Name);

				// Blocks until the full metadata load for this database is signalled, because
				// columns are resolved against that metadata. There is no timeout.
				databaseConnectionData.FullLoadWaitEvent.WaitOne();

				InternalSelectStatementData.LoadColumns(m_autoComplete.GetMetadataProvider(), m_scriptMetadata, databaseConnectionData.ScriptingHintDataSource.Metadata, null);

				foreach (ColumnItem var in InternalSelectStatementData.Columns)
				{
					BaseColumn column = new BaseColumn();

					column.Name = var.Name;
					column.ColumnType = var.ColumnType;

					InternalColumns.Add(column);
				}

				// Reset only after a complete reload, so a failure above leaves the flag set and
				// the next call tries again.
				NeedReloadColumns = false;
			}
		}

		/// <summary>
		/// Gets the sql type in refactoring terms
		/// </summary>
		/// <param name="scriptObject">The script object</param>
		private static SqlTypes GetSqlType(ScriptObject scriptObject)
		{
			switch (scriptObject.Type)
			{
				// Both function kinds map to Function; unlisted hint types map to None.
				case HintType.Table:
					return SqlTypes.Table;
				case HintType.View:
					return SqlTypes.View;
				case HintType.Procedure:
					return SqlTypes.Procedure;
				case HintType.ScalarFunction:
				case HintType.TableValuedFunction:
					return SqlTypes.Function;
				case HintType.DataType:
					return SqlTypes.DataType;
				default:
					return SqlTypes.None;
			}
		}
	}
}
