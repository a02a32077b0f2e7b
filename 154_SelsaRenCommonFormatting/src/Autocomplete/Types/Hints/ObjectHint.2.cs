using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Completion entry for a database object. Columns, parameters, scripts and descriptions are
	/// loaded lazily.
	/// </summary>
	internal class ObjectHint : BaseHint
	{
		private readonly SqlObject m_object;
		private readonly ColumnHintsFilter m_columnHintsFilter;
		private DbDescription m_dbDescription;
		private string m_extendedPropertyDescription;

		public ObjectHint(SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent = null) :
			this(SqlObjectHelper.GetHintType(sqlObject), sqlObject, dbDescription, hintDataSource, parent)
		{
		}

		public ObjectHint(SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent, bool isManuallyAdded) :
			this(SqlObjectHelper.GetHintType(sqlObject), sqlObject, dbDescription, hintDataSource, parent, isManuallyAdded)
		{
		}

		protected ObjectHint(HintType hintType, SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent)
			: base(hintType, hintDataSource, parent)
		{
			m_object = sqlObject;
			m_dbDescription = dbDescription;
			m_columnHintsFilter = new ColumnHintsFilter(this);
		}

		protected ObjectHint(HintType hintType, SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent, bool isManuallyAdded)
			: base(hintType, hintDataSource, parent, isManuallyAdded)
		{
			m_object = sqlObject;
			m_dbDescription = dbDescription;
			m_columnHintsFilter = new ColumnHintsFilter(this);
		}

		public override string DisplayName
		{
			get
			{
				return m_object.Name;
			}
		}

		public override string Description
		{
			get
			{
				// Schema-scoped objects show their schema. Older owner-based object kinds show
				// their owner, and the rest show nothing.
				if (m_object is ISql2005SchemaScopedObject)
				{
					return ((ISql2005SchemaScopedObject)m_object).SchemaName;
				}
				else
				{
					switch (HintType)
					{
						case HintType.Table:
						case HintType.View:
						case HintType.TableValuedFunction:
						case HintType.Synonym:
						case HintType.DataType:
							return m_object.Owner;
						default:
							return string.Empty;
					}
				}
			}
		}

		public override string FullDescription
		{
			get
			{
				// Null means not yet fetched. A missing description falls back to the base text
				// and is looked up again next time.
				if (m_extendedPropertyDescription == null)
				{
					var scriptingDataSource = DataSource as ScriptingHintDataSource;
					if (scriptingDataSource != null)
						ReloadOnDemandHelper.LoadDescriptions(scriptingDataSource.Scripting as Scripting.Scripting);

					if ((m_extendedPropertyDescription = SqlObjectHelper.GetDescription(m_object)) == null)
						return base.FullDescription;
				}

				return m_extendedPropertyDescription;
			}
		}

		public override bool ShowScript
		{
			get
			{
				if (!base.ShowScript)
					return false;

				var encryptedObj = m_object as SqlCommentedObject;

				// Encrypted objects show a script only when decryption is enabled for this
				// scripting.
				if (encryptedObj == null || (!encryptedObj.IsEncripted || (encryptedObj.IsEncripted && DecryptEncryptedObjects)))
				{
					return true;
				}

				return false;
			}
		}

		public override string ObjectScript
		{
			get
			{
				if (m_object == null)
					return null;

				// An encrypted body that is a single comment line has no real text to show.
				if (IsEncryptedObject())
					return null;

				var scriptingHintDataSource = DataSource as ScriptingHintDataSource;
				if (scriptingHintDataSource != null
					&& !ReloadOnDemandHelper.LoadObjectScript(m_object, scriptingHintDataSource.Scripting as Scripting.Scripting))
					return string.Empty;

				string script;
				if (!m_object.ScriptCreate(out script))
					return null;

				return script;
			}
		}

		public override bool ObjectScriptIsLoaded
		{
			get
			{
				if (m_object == null)
					return true;

				var scriptingHintDataSource = DataSource as ScriptingHintDataSource;
				return scriptingHintDataSource == null ||
					   !ReloadOnDemandHelper.NeedLoadObjectScript(m_object, scriptingHintDataSource.Scripting as Scripting.Scripting);
			}
		}

		public override bool HasChilds
		{
			get
			{
				// Before children are loaded, tabled objects and procedures are assumed to have
				// children. Afterwards the actual count decides.
				if (Childs == null)
					return m_object is ITabledObject || m_object is SqlProcedure;
				return Childs.Count > 0;
			}
		}

		public SqlObject Object
		{
			get
			{
				return m_object;
			}
		}

		public virtual DbDescription DbDescription
		{
			get
			{
				return m_dbDescription;
			}
			internal set
			{
				m_dbDescription = value;
			}
		}

		public override bool HasChildsFiltered
		{
			get
			{
				return m_columnHintsFilter.IsFiltered;
			}
		}

		internal override bool IsAllowedQuoteName
		{
			get
			{
				return true;
			}
		}

		internal bool HasParameters
		{
			get
			{
				if (m_object != null)
				{
					if (m_object is SqlCommentedObject)
					{
						var obj = (SqlCommentedObject)m_object;

						// The return parameter is ignored. A routine with only a return value
						// counts as having no parameters.
						foreach (SqlParameter param in obj.Parameters)
							if (!param.IsReturnParameter) return true;

						return false;
					}
				}

				// Objects that are not routines report true.
				return true;
			}
		}

		private bool DecryptEncryptedObjects
		{
			get
			{
				var scriptingHintDataSource = DataSource as ScriptingHintDataSource;

				return scriptingHintDataSource != null
					&& scriptingHintDataSource.Scripting != null
					&& scriptingHintDataSource.Scripting.UseDecry;
			}
		}

		internal static bool IsColumnedHint(HintType hintType)
		{
			return hintType == HintType.Table
				   || hintType == HintType.View
				   || hintType == HintType.TableValuedFunction
				   || hintType == HintType.Synonym;
		}

		internal static IComparer<IHint> GetObjectComparerForChild(HintCollection hintCollection)
		{
			if (hintCollection != null && hintCollection.Autocomplete != null)
			{
				// Returning null leaves the children unsorted when column lists or sorted columns
				// are switched off.
				if (!hintCollection.Autocomplete.Options.ShowColumnMemberLists || !hintCollection.Autocomplete.Options.ShowSortedColumnList)
				{
					return null;
				}
			}

			return new HintComparer(true);
		}

		internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
		{
			return GetObjectComparerForChild(hintCollection);
		}

		internal override void LoadSubItems()
		{
			var dataSource = DataSource as ScriptingHintDataSource;
			// Blocks until the full metadata load has finished, which may stall the caller.
			if (dataSource != null && dataSource.ScriptingManagerItem != null)
				dataSource.ScriptingManagerItem.FullLoadWaitEvent.WaitOne();

			if (m_object is ITabledObject)
			{
				Scripting.Scripting scripting = null;
				if (dataSource != null)
				{
					scripting = dataSource.Scripting as Scripting.Scripting;
					ReloadOnDemandHelper.LoadColumns(scripting);
				}

				var objChilds = ((ITabledObject)m_object).Columns;
				foreach (var child in objChilds)
				{
					var column = child as SqlColumn;
					if (column != null)
						Childs.Add(new ColumnHint(column, scripting, DbDescription, DataSource, this, false));
				}

				// The wildcard entry goes first, only when columns exist, and is qualified by
				// owner, as in "dbo.Orders" giving "dbo.Orders.*".
				if (objChilds.Count > 0)
				{
					string objectName = ((ISqlObject)m_object).Owner + "." + ((ISqlObject)m_object).Name;
					Childs.Insert(0, new ColumnWildcardHint(DataSource, this, new ObjectName(objectName), DbDescription, Childs));
				}
			}

			if (m_object is ISqlCommentedObject)
			{
				// Only procedures and functions list parameters, although other commented objects
				// may also carry them.
				if (m_object is SqlProcedure || m_object is SqlFunction)
				{
					Scripting.Scripting scripting = null;
					if (dataSource != null)
					{
						scripting = dataSource.Scripting as Scripting.Scripting;
						ReloadOnDemandHelper.LoadParameters(scripting);
					}

					var procedure = (ISqlCommentedObject)m_object;
					var parameters = procedure.Parameters;

					foreach (var parameter in parameters)
					{
						var sqlParameter = parameter as SqlParameter;
						if (sqlParameter != null)
							Childs.Add(new ParameterHint(sqlParameter, scripting, DbDescription, DataSource, this));
					}
				}
			}
		}

		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// Case sensitivity follows the database collation.
			return CheckOnPartialName(m_object.Name, partialName, CommonHelper.IsCaseInsensitiveDb(DbDescription), isQuotedName);
		}

		internal override bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
		{
			// Objects without columns keep their parent's result instead of being filtered by
			// column.
			if (!IsColumnedHint(HintType))
				return isParentChecked;

			return m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName);
		}

		internal override bool CheckOnObjectName(ObjectName name)
		{
			bool serverNameOk = CheckServerName(m_dbDescription, name);
			bool dbNameOk = CheckDatabaseName(m_dbDescription, name);
			bool schemaOk = CheckSchemaName(m_dbDescription, m_object, name);

			// The object matches only when the typed name has an empty object part, so the
			// qualifier must end at its schema. An example is "db.dbo." followed by a column.
			return string.IsNullOrEmpty(name.Name) && serverNameOk && dbNameOk && schemaOk;
		}

		internal override ObjectName GetFullName(out ObjectNamePart[] parts)
		{
			return SqlObjectHelper.GetFullObjectName(m_object, m_dbDescription, out parts);
		}

		private bool IsEncryptedObject()
		{
			var obj = m_object as SqlCommentedObject;
			if (obj != null && obj.Body != null && obj.Body.IsEncrypted
				&& obj.Body.Body.StartsWith("--", StringComparison.Ordinal)
				&& !obj.Body.Body.Contains("\n"))
			{
				return true;
			}
			return false;
		}
	}
}
