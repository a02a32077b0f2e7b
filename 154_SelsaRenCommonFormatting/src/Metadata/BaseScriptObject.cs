namespace SelsaRen.Common.Formatting.Metadata
{
	using System;
	using System.Collections.Generic;
	using SelsaRen.Common.Refactoring.Enums;
	using SelsaRen.Common.Scripting;
	using SelsaRen.Common.Formatting.Helpers;
	using SelsaRen.Common.Formatting.Refactoring.Enums;
	using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
	using SelsaRen.Common.Formatting.Autocomplete.Types;
	using SelsaRen.Common.Formatting.Refactoring.Helpers;

	/// <summary>
	/// Base class for loaded objects
	/// </summary>
	/// <seealso cref="SelsaRen.Common.Formatting.Autocomplete.Types.Declaration" />
	internal abstract class BaseScriptObject : Declaration, IScriptObject
	{
		/// <summary>
		/// Defines the type of object from OBJECT_AUTOCOMPLETE group
		/// </summary>
		public abstract SqlTypes SqlType { get; }

		/// <summary>
		/// Gets the list of columns
		/// </summary>
		public List<BaseColumn> Columns
		{
			// Columns are loaded lazily: any change that sets NeedReloadColumns makes the next
			// read rebuild the list through LoadColumns before returning it.
			get
			{
				if (NeedReloadColumns)
				{
					LoadColumns();
				}

				return InternalColumns;
			}
		}

		/// <summary>
		/// Gets database description used for case-sensitive check
		/// </summary>
		public DbDescription DbDescription
		{
			get
			{
				return InternalDbDescription;
			}
			set
			{
				// Column resolution depends on the database description for case sensitivity, so
				// replacing it forces a reload on the next read of Columns.
				InternalDbDescription = value;
				NeedReloadColumns = true;
			}
		}

		/// <summary>
		/// Gets the name of the database
		/// </summary>
		public string DatabaseName { get; set; }

		/// <summary>
		/// New data structure for select * statement.
		/// If StatementData is set original columns will not be loaded.
		/// SetStatementData method should be used to set this field.
		/// </summary>
		public SelectStatementData SelectStatementData => InternalSelectStatementData;

		/// <summary>
		/// Get all the parameters of the store procedure or function
		/// </summary>
		public List<BaseColumn> Parameters => InternalParameters;

		/// <summary>
		/// Gets a value indicating whether metadata is case insensitive
		/// </summary>
		public bool IsCaseInsensitive { get; set; }

		/// <summary>
		/// Gets a value indicating whether object is dropped
		/// </summary>
		public virtual bool IsDropped
		{
			// The base object never reports itself as dropped, and the setter discards its value;
			// only an override can make this true.
			get
			{
				return false;
			}

			internal set
			{
			}
		}

		/// <summary>
		/// Gets unique id.
		/// </summary>
		public UniqueId UniqueId { get; } = new UniqueId();

		/// <summary>
		/// Name of the object
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}

			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// Number of defined parameters
		/// </summary>
		public virtual int ParametersCount
		{
			get
			{
				return InternalParameters.Count;
			}
		}

		/// <summary>
		/// Gets the name of the schema
		/// </summary>
		public string SchemaName { get; set; }

		/// <summary>
		/// Predefined database name which is used as base name for all other in metadata tree
		/// </summary>
		internal string BaseObjectName { get; set; }

		/// <summary>
		/// List of all object columns
		/// </summary>
		protected internal List<BaseColumn> InternalColumns { get; } = new List<BaseColumn>();

		/// <summary>
		/// Database description used for case-sensitive check
		/// </summary>
		protected internal DbDescription InternalDbDescription { get; set; }

		/// <summary>
		/// New data structure for select * statement.
		/// If StatementData is set original columns will not be loaded.
		/// SetStatementData method should be used to set this field.
		/// </summary>
		protected internal SelectStatementData InternalSelectStatementData { get; set; }

		/// <summary>
		/// Gets a value indicating whether columns need to load again
		/// </summary>
		protected internal bool NeedReloadColumns { get; set; }

		/// <summary>
		/// Object's parameters 
		/// </summary>
		protected internal List<BaseColumn> InternalParameters { get; } = new List<BaseColumn>();

		/// <summary>
		/// Add a column to the list of values
		/// </summary>
		/// <param name="name">Column name </param>
		/// <param name="type">Column type </param>
		public void AddColumn(string name, string type)
		{
			// This overload always adds a plain column, with identity, primary key and row guid
			// flags all false.
			AddColumn(name, type, false, false, false);
		}

		/// <summary>
		/// Add a column to the list of values
		/// </summary>
		/// <param name="name">Column name </param>
		/// <param name="type">Column type </param>
		/// <param name="isIdentity">Column is identity</param>
		/// <param name="isPrimaryKey">Column primary key</param>
		/// <param name="isRowGuidCol">Column is row guid column</param>
		public abstract void AddColumn(
			string name,
			string type,
			bool isIdentity,
			bool isPrimaryKey,
			bool isRowGuidCol);

		/// <summary>
		/// Add a parameter to the subroutine
		/// </summary>
		/// <param name="name">Column name </param>
		/// <param name="type">Column type </param>
		public abstract void AddParameter(string name, string type);

		/// <summary>
		/// Sets a function type
		/// </summary>
		/// <param name="sqlObjClassEx">SQL object extended class</param>
		public abstract void SetFunctionType(SqlObjClassEx sqlObjClassEx);

		/// <summary>
		/// Save the select * statement data
		/// </summary>
		/// <param name="selectStatementData">Select statement data</param>
		public void SetSelectStatementData(SelectStatementData selectStatementData)
		{
			// Setting select statement data invalidates the loaded columns so that the next read
			// of Columns rebuilds them from this data.
			InternalSelectStatementData = selectStatementData;
			NeedReloadColumns = true;
		}

		internal virtual void Clear()
		{
			// Columns, parameters and select data are all reset, and the reload flag is raised so
			// that a later read repopulates the columns.
			InternalColumns.Clear();
			InternalParameters.Clear();
			InternalSelectStatementData = null;
			NeedReloadColumns = true;
		}

		/// <summary>
		/// Gets the name of the object
		/// </summary>
		/// <returns>Object's name object</returns>
		internal ObjectName GetObjectName()
		{
			// A new ObjectName is built on each call, so changing the returned instance does not
			// rename this object.
			return new ObjectName() { Name = m_name, SchemaName = SchemaName, DatabaseName = DatabaseName};
		}

		/// <summary>
		/// Load columns from definition
		/// </summary>
		internal abstract void LoadColumns();

		/// <summary>
		/// Plain holder shared by columns and parameters; for parameters only Name and ColumnType
		/// are set by AddParameter callers.
		/// </summary>
		internal class BaseColumn
		{
			public string ColumnType { get; set; }
			public bool IsIdentity { get; set; }
			public bool IsPrimaryKeyColumn { get; set; }
			public bool IsRowGuidCol { get; set; }
			public string Name { get; set; }
		}
	}
}
