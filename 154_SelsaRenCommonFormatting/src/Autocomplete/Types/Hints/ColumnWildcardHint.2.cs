namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Text;

	using Scripting;
	using Types.DataSources;
	using Types.HintProcessor;

    /// <summary>
	/// Wildcard hint
	/// </summary>
	internal class ColumnWildcardHint : BaseHint, IColumnAliasHint
    {
		/// <summary>
		/// Name (*)
		/// </summary>
		private const string NAME = "*";

		/// <summary>
		/// Parent name
		/// </summary>
		private readonly ObjectName parentName;

		/// <summary>
		/// Database description
		/// </summary>
		private readonly DbDescription dbDescription;

		/// <summary>
		/// Columns names
		/// </summary>
		private IEnumerable<ObjectName> columnsNames;

		/// <summary>
		/// True if wildcard in script
		/// </summary>
		private readonly bool fromScript;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnWildcardHint"/> class
		/// </summary>
		/// <param name="dataSource">Data source</param>
		/// <param name="parent">Parent</param>
		/// <param name="parentName">Parent name</param>
		/// <param name="dbDescription">Database description</param>
		internal ColumnWildcardHint(
			HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription)
			: base(HintType.Column, dataSource, parent)
		{
			this.parentName = parentName;
			this.dbDescription = dbDescription;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnWildcardHint"/> class
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <param name="parent">Parent</param>
        /// <param name="parentName">Parent name</param>
        /// <param name="dbDescription">Database description</param>
        /// <param name="columnsNames">Columns names</param>
        internal ColumnWildcardHint(HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription, IEnumerable<ObjectName> columnsNames)
			: this(dataSource, parent, parentName, dbDescription)
		{
			this.columnsNames = columnsNames;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnWildcardHint"/> class
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <param name="parent">Parent</param>
        /// <param name="parentName">Parent name</param>
        /// <param name="dbDescription">Database description</param>
        /// <param name="columnsHints">Columns hints</param>
        internal ColumnWildcardHint(HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription, IEnumerable<IHint> columnsHints)
			: this(dataSource, parent, parentName, dbDescription, ColumnsHintsToNames(columnsHints, parentName == null))
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnWildcardHint"/> class
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <param name="parent">Parent</param>
        /// <param name="parentName">Parent name</param>
        /// <param name="dbDescription">Database description</param>
        /// <param name="columnsHints">Columns hints</param>
        /// <param name="fromScript">True if wildcard in script</param>
        internal ColumnWildcardHint(HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription, IEnumerable<IHint> columnsHints, bool fromScript)
			: this(dataSource, parent, parentName, dbDescription, columnsHints)
		{
			this.fromScript = fromScript;
		}

        /// <summary>
        /// Gets display name
        /// </summary>
        public override string DisplayName => NAME;

		/// <summary>
		/// Gets hint description
		/// </summary>
		public override string Description => Properties.AutocompleteResource.WILDCARD_DESCRIPTION;

        /// <summary>
		/// Gets a bool value indicated a present of child
		/// </summary>
		public override bool HasChilds => false;

		/// <summary>
		/// Gets a value indicating whether quoted name allowed
		/// </summary>
		internal override bool IsAllowedQuoteName => false;

        /// <summary>
        /// Gets parent name
        /// </summary>
        public ObjectName ParentName => parentName;

        /// <summary>
        /// Gets database description
        /// </summary>
        internal DbDescription DbDescription => dbDescription;

        /// <summary>
        /// Gets columns names
        /// </summary>
        internal IEnumerable<ObjectName> ColumnsNames => columnsNames;

        /// <summary>
        /// Gets if wildcard is from script
        /// </summary>
        internal bool FromScript => fromScript;

        /// <summary>
        /// Sets columns hints
        /// </summary>
        internal IEnumerable<IHint> ColumnsHints
		{
			set
			{
				if (value != null)
				{
					// A null value is ignored, so the names already held are kept;
					// SetColumnsNames, by contrast, always replaces them.
					columnsNames = ColumnsHintsToNames(value, parentName == null);
				}
			}
		}
		
		/// <summary>
		/// Gets a wildcard code string
		/// </summary>
		/// <param name="includeFirstParent">Whether include first parent</param>
		/// <param name="requiredQuoting">Whether required quoting</param>
		/// <param name="listOfAliases">List of aliases</param>
		/// <param name="parentNameText">Parent name text</param>
		/// <param name="includeParentInColumnNames">Whether include parents names in column names</param>
		/// <returns>Code string</returns>
		internal string GetCodeString(bool includeFirstParent, bool requiredQuoting, Dictionary<string, string> listOfAliases, string parentNameText, bool includeParentInColumnNames = false)
		{
			// With no column list there is nothing to expand, so the caller gets an empty string
			// rather than "*".
			if (columnsNames == null)
			{
				return string.Empty;
			}

			// An alias registered for the parent replaces the parent text, so columns are
			// qualified the way the query names the table.
			if (listOfAliases != null)
			{
				// TryGetValue throws on a null key, so parentNameText must not be null when a list
				// of aliases is passed.
				listOfAliases.TryGetValue(parentNameText, out string value);
				if (value != null)
				{
					parentNameText = value;
				}
			}
			
			// The qualifier is added only when asked for and when there is a parent text; for
			// example parent "t" gives "t." and each column becomes "t.Id".
			string requiredNameText = includeParentInColumnNames && !string.IsNullOrEmpty(parentNameText) ? parentNameText + "." : string.Empty;
			string text = string.Empty;

			foreach (string name in GetColumnNames(requiredQuoting))
			{
				// Every column after the first is qualified; the first is qualified only when
				// includeFirstParent is set, which lets a caller that has already typed the
				// qualifier skip it.
				if (!string.IsNullOrEmpty(text))
				{
					text = text + ", " + requiredNameText;
				}
				else
				{
					if (includeFirstParent)
					{
						text += requiredNameText;
					}
				}

				text += name;
			}

			return text;
		}

		/// <summary>
		/// Gets code string with pass alias
		/// </summary>
		/// <param name="alias">Alias</param>
		/// <param name="requiredQuoting">Whether required quoting</param>
		/// <param name="parentNameText">Parent name text</param>
		/// <param name="includeParentInColumnNames">Whether include parents names in column names</param>
		/// <returns>Code string</returns>
		internal string GetCodeStringWithAlias(string alias, bool requiredQuoting, string parentNameText, bool includeParentInColumnNames = false)
		{
			// Without resolved columns the wildcard itself is produced, for example alias "a"
			// gives "a.*".
			if (columnsNames == null)
			{
				if (string.IsNullOrEmpty(alias))
				{
					return NAME;
				}
				
				return alias + "." + NAME;
			}
			
			if (string.IsNullOrEmpty(alias))
			{
				// With no alias this falls back to the parent text, and the first column is always
				// qualified.
				return GetCodeString(true, requiredQuoting, null, parentNameText, includeParentInColumnNames);
			}
			
			StringBuilder sqlText = new StringBuilder();
			
			foreach (string name in GetColumnNames(requiredQuoting))
			{
				if (sqlText.Length != 0)
				{
					sqlText.Append(", ");
				}
				
				// Unlike GetCodeString, the alias is used as the qualifier for every column,
				// including the first.
				if (includeParentInColumnNames)
				{
					sqlText.AppendFormat(CultureInfo.InvariantCulture, "{0}.{1}", alias, name);
				}
				else
				{
					sqlText.Append(name);
				}
			}
			
			return sqlText.ToString();
		}

		/// <summary>
		/// Gets a bool value indicated a present a check-box
		/// </summary>
		/// <param name="hintCollection">Hint collection</param>
		/// <returns>true - if a check-box most be present</returns>
		public override bool GetHasCheckBox(HintCollection hintCollection)
		{
			if (hintCollection == null)
			{
				throw new System.ArgumentNullException(nameof(hintCollection));
			}
			
			if (hintCollection.AliasHints == null)
			{
				return false;
			}

			// A check-box is offered only in a select list or an update target, where several
			// columns can be picked at once.
			switch (hintCollection.AliasHints.ContextType)
			{
				case Helpers.ParserContextAnalyzer.ParserContext.SelectList:
				case Helpers.ParserContextAnalyzer.ParserContext.UpdateDestination:
					return true;
			}
			
			return false;
		}

		/// <summary>
		/// Gets column names
		/// </summary>
		/// <param name="requiredSquareQuoting">Whether required quoting</param>
		/// <returns>Column names collection</returns>
		internal IEnumerable<string> GetColumnNames(bool requiredSquareQuoting)
		{
			List<string> names = new List<string>();
			// Each name is quoted in place, so the stored ObjectName instances are changed by this
			// call; columnsNames must not be null here.
			foreach (ObjectName name in columnsNames)
			{
				BaseHintProcessor.QuoteObjectName(name,  true, requiredSquareQuoting);
				names.Add(name.GetText());
			}
			
			return names;
		}

		/// <summary>
		/// Load sub items
		/// </summary>
		internal override void LoadSubItems()
		{
		}

		/// <summary>
		/// Checks on partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <param name="isQuotedName">True if name is quoted</param>
		/// <returns>true - if this with pass partial name</returns>
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			return CheckOnPartialName(NAME, partialName, true, isQuotedName);
		}
		
		/// <summary>
		/// Checks on pass name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>true - if check ok</returns>
		internal override bool CheckOnObjectName(ObjectName name)
		{
			// A wildcard with no parent, or with no database description, never matches a
			// qualified name.
			if (parentName == null)
			{
				return false;
			}
			
			if (dbDescription == null)
			{
				return false;
			}
			
			return CheckServerName(dbDescription, name) &&
			CheckDatabaseName(dbDescription, name) &&
			CheckSchemaName(dbDescription, parentName, name) &&
			CheckName(dbDescription, parentName, name);
		}

		/// <summary>
		/// Sets columns names
		/// </summary>
		/// <param name="columnsHints">Columns hints</param>
		internal void SetColumnsNames(IEnumerable<IHint> columnsHints)
		{
			// A null argument yields an empty list, so the wildcard then expands to nothing.
			columnsNames = ColumnsHintsToNames(columnsHints, parentName == null);
		}

		/// <summary>
		/// Converts columns hints to columns names
		/// </summary>
		/// <param name="columnsHints">Columns hints</param>
		/// <param name="fullNames">Whether full names are kept</param>
		/// <returns>Columns names</returns>
		private static IEnumerable<ObjectName> ColumnsHintsToNames(IEnumerable<IHint> columnsHints, bool fullNames)
		{
			// The result is never null: null input or hints that are not columns give an empty
			// list.
			List<ObjectName> names = new List<ObjectName>();
			if (columnsHints == null)
			{
				return names;
			}

			foreach (IHint hint in columnsHints)
			{
				IColumnHint columnHint = hint as IColumnHint;
				if (columnHint == null)
				{
					continue;
				}

				// The database is passed only when the column's table names one, so the full name
				// carries the database only then.
				ObjectName fullColumnName = columnHint.TableName == null || string.IsNullOrEmpty(columnHint.TableName.DatabaseName)
					? columnHint.GetFullColumnName(null, false)
					: columnHint.GetFullColumnName(new ObjectName(columnHint.TableName.DatabaseName), false);

				ObjectName name;
				// A wildcard without a parent keeps full names, since the columns can come from
				// several tables; with a parent only the bare column name is kept.
				if (fullNames)
				{
					name = fullColumnName;
				}
				else if (!string.IsNullOrEmpty(fullColumnName.ColumnName))
				{
					name = new ObjectName { ColumnName = fullColumnName.ColumnName };
				}
				else if (!string.IsNullOrEmpty(fullColumnName.Name))
				{
					// When the full name has no column part, its Name part is used as the column
					// name.
					name = new ObjectName { ColumnName = fullColumnName.Name };
				}
				else
				{
					name = null;
				}

				// Entries with no column name are dropped, so every stored name has a ColumnName.
				if (name != null && !string.IsNullOrEmpty(name.ColumnName))
				{
					names.Add(name);
				}
			}

			return names;
		}
    }
}
