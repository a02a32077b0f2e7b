namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Text;

	using Helpers;
	using HintProcessor;
	using Scripting;
	using Types.DataSources;

	/// <summary>
	/// Hint for join conditions
	/// </summary>
	internal class JoinConditionHint : BaseHint, ISpecialTypeDescription
    {
		#region Fields

		/// <summary>
		/// First alias in join condition
		/// </summary>
		private readonly string m_alias1 = null;
		
		/// <summary>
		/// Second alias in join condition
		/// </summary>
		private readonly string m_alias2 = null;
		
		/// <summary>
		/// Columns list of first alias
		/// </summary>
		private IEnumerable m_columns1 = null;
		
		/// <summary>
		/// Columns list of second alias
		/// </summary>
		private IEnumerable m_columns2 = null;
		
		/// <summary>
		/// Database description
		/// </summary>
		private readonly DbDescription m_dbDescription = null;
		
		/// <summary>
		/// Table or view of first alias
		/// </summary>
		private readonly ITabledObject m_table1 = null;
		
		/// <summary>
		/// Table or view of second alias
		/// </summary>
		private readonly ITabledObject m_table2 = null;
		
		/// <summary>
		/// Hint collection
		/// </summary>
		private readonly HintCollection m_hintCollection = null;
		
		/// <summary>
		/// Link to Autocomplete
		/// </summary>
		private readonly Autocomplete m_autoComplete = null;
		#endregion Fields

		/// <summary>
		/// Initializes a new instance of the <see cref="JoinConditionHint"/> class
		/// </summary>
		/// <param name="dbDescription">Database description</param>
		/// <param name="columns1">Columns list of first alias</param>
		/// <param name="columns2">Columns list of second alias</param>
		/// <param name="table1">Table or view of first alias</param>
		/// <param name="table2">Table or view of second alias</param>
		/// <param name="alias1">First alias</param>
		/// <param name="alias2">Second alias</param>
		/// <param name="dataSource">Data source</param>
		/// <param name="parent">Parent</param>
		/// <param name="autoComplete">Autocomplete instance</param>
		/// <param name="hintCollection">Hint collection</param>
		public JoinConditionHint(
			DbDescription dbDescription, IEnumerable columns1, IEnumerable columns2, ITabledObject table1, ITabledObject table2, 
			string alias1, string alias2, HintDataSource dataSource, IHint parent, Autocomplete autoComplete, HintCollection hintCollection)
			: base(HintType.JoinCondition, dataSource, parent)
		{
			m_dbDescription = dbDescription;
			m_columns1 = columns1;
			m_columns2 = columns2;
			m_table1 = table1;
			m_table2 = table2;
			m_alias1 = alias1;
			m_alias2 = alias2;
			m_autoComplete = autoComplete;
			m_hintCollection = hintCollection;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JoinConditionHint"/> class
		/// </summary>
		/// <param name="dbDescription">Database description</param>
		/// <param name="column1">Column of first alias</param>
		/// <param name="column2">Column of second alias</param>
		/// <param name="table1">Table or view of first alias</param>
		/// <param name="table2">Table or view of second alias</param>
		/// <param name="alias1">First alias</param>
		/// <param name="alias2">Second alias</param>
		/// <param name="dataSource">Data source</param>
		/// <param name="parent">Parent</param>
		/// <param name="autoComplete">Autocomplete instance</param>
		/// <param name="hintCollection">Hint collection</param>
		public JoinConditionHint(
			DbDescription dbDescription, IColumn column1, IColumn column2, ITabledObject table1, ITabledObject table2, 
			string alias1, string alias2, HintDataSource dataSource, IHint parent, Autocomplete autoComplete, HintCollection hintCollection)
			: this(dbDescription, new[] {column1}, new[] {column2}, table1, table2, alias1, alias2, dataSource, parent, autoComplete, hintCollection)
		{
		}

        /// <summary>
        /// Gets display name
        /// </summary>
        public override string DisplayName => GetSqlText(false, null,
			m_hintCollection != null && m_hintCollection.CurrentObjectName != null ? m_hintCollection.CurrentObjectName : null, false, false, true);

		/// <summary>
		/// Gets hint description
		/// </summary>
		public override string Description => GetDescription(m_table2 as SqlObject);

		/// <summary>
		/// Gets a bool value indicated a present of child
		/// </summary>
		public override bool HasChilds => false;

		/// <summary>
		/// Gets name in type's column
		/// </summary>
		public string TypeDescription
		{
			get
			{
				return string.Format(CultureInfo.InvariantCulture, Properties.AutocompleteResource.JOIN_DESCRIPTION,
					m_alias1 ?? GetDisplayName(m_table1 as SqlObject));
			}
		}

		/// <summary>
		/// Gets a value indicating whether quoted name allowed
		/// </summary>
		internal override bool IsAllowedQuoteName => true;

        /// <summary>
		/// Gets database description
		/// </summary>
		internal DbDescription DbDescription => m_dbDescription;

        /// <summary>
        /// Table or view of second alias
        /// </summary>
        internal ITabledObject Table2 => m_table2;

        /// <summary>
		/// Gets whether need to insert square bracket for SQL text
		/// </summary>
		private bool InsertSquareBracketsForIdentifiers => m_autoComplete.Options.InsertSquareBracketsForIdentifiers;

		/// <summary>
		/// Gets sort priority
		/// </summary>
		/// <param name="hintCollection">Hint collection</param>
		/// <returns>Hint sort priority</returns>
		public override int GetSortPriority(HintCollection hintCollection)
		{
			if (hintCollection == null)
			{
				throw new ArgumentNullException(nameof(hintCollection));
			}

			// Join conditions start from 200, so they rank above items with a lower base; an exact
			// match adds 20 and a prefix match adds 10, for example 220 plus the base priority.
			int sortPriority = 200;
			
			if (EqualPartialName(hintCollection.PartialName, hintCollection.UnquotedPartialName))
			{	
				sortPriority = sortPriority + 20;
			}
			else
			{
				if (StartWithPartialName(hintCollection.PartialName, hintCollection.UnquotedPartialName))
				{	
					sortPriority = sortPriority + 10;
				}
			}
			
			return sortPriority + base.GetSortPriority(hintCollection);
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
			// The hint matches typed text that fits any column on either side or the second
			// table's name; both column lists must not be null.
			foreach (IColumn column in m_columns1)
			{
				if (CheckOnPartialName(column.Name, partialName, true, isQuotedName))
				{
					return true;
				}
			}

			foreach (IColumn column in m_columns2)
			{
				if (CheckOnPartialName(column.Name, partialName, true, isQuotedName))
				{
					return true;
				}
			}

			return CheckOnPartialName(m_table2.Name, partialName, true, isQuotedName);
		}
		
		/// <summary>
		/// Checks on pass name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>true - if check ok</returns>
		internal override bool CheckOnObjectName(ObjectName name)
		{
			// Aliases compare ignoring case only when the database is case-insensitive.
			StringComparer stringComparer = CommonHelper.IsCaseInsensitiveDb(m_dbDescription)
				? StringComparer.OrdinalIgnoreCase
				: StringComparer.Ordinal;

			// Only a single-part name matches: empty, or equal to one of the two aliases.
			return name.HasOnlyName && (string.IsNullOrEmpty(name.Name) ||
			                            stringComparer.Compare(name.Name, m_alias1) == 0 ||
			                            stringComparer.Compare(name.Name, m_alias2) == 0);
		}

		/// <summary>
		/// Gets SQL script
		/// </summary>
		/// <param name="secondAlias">Second alias</param>
		/// <param name="currObjectName">Current object name</param>
		/// <param name="requiredQuoting">Whether required quoting</param>
		/// <param name="useParents">Whether use parent</param>
		/// <param name="useColumnOwner">Whether use column owner</param>
		/// <returns>SQL script</returns>
		internal string GetSqlScript(string secondAlias, ObjectName currObjectName, bool requiredQuoting, bool useParents, bool useColumnOwner)
		{
			return GetSqlText(false, secondAlias, currObjectName, requiredQuoting, useParents, useColumnOwner);
		}

		/// <summary>
		/// Gets display name
		/// </summary>
		/// <param name="object">Object</param>
		/// <returns>Display name</returns>
		private static string GetDisplayName(SqlObject @object)
		{
			if (@object == null)
			{
				return string.Empty;
			}
			
			return SqlObjectHelper.GetObjectName(@object).GetText();
		}

		/// <summary>
		/// Gets SQL text
		/// </summary>
		/// <param name="displayOnly">Whether is display only</param>
		/// <param name="secondAlias">Second alias</param>
		/// <param name="currentObjectName">Current object name</param>
		/// <param name="requiredQuoting">Whether columns requires quoting</param>
		/// <param name="useParents">Whether use parents</param>
		/// <param name="useColumnOwner">Whether use column owner</param>
		/// <returns>SQL text</returns>
		private string GetSqlText(bool displayOnly, string secondAlias, ObjectName currentObjectName, bool requiredQuoting = false, bool useParents = false, bool useColumnOwner = false)
		{
			string objectName1 = useParents
				? BaseHintProcessor.GetQuoteIdentifierName(m_table1.Owner, requiredQuoting) + "." + BaseHintProcessor.GetQuoteIdentifierName(m_table1.Name, requiredQuoting)
				: BaseHintProcessor.GetQuoteIdentifierName(m_table1.Name, requiredQuoting);

			string objectName2 = useParents 
				?BaseHintProcessor.GetQuoteIdentifierName(m_table2.Owner, requiredQuoting) + "." + BaseHintProcessor.GetQuoteIdentifierName(m_table2.Name, requiredQuoting)
				:BaseHintProcessor.GetQuoteIdentifierName(m_table2.Name, requiredQuoting);

			// A side with no alias is qualified by its object name, for example "dbo.Orders" when
			// parents are used.
			string alias1 = string.IsNullOrEmpty(m_alias1) ? objectName1 : BaseHintProcessor.GetQuoteIdentifierName(m_alias1, requiredQuoting);
			
			// A second alias given by the caller replaces both the stored alias and the object
			// name of the second side.
			if (secondAlias == null)
			{
				secondAlias = string.IsNullOrEmpty(m_alias2) ? objectName2 : BaseHintProcessor.GetQuoteIdentifierName(m_alias2, requiredQuoting);
			}

			IEnumerable columns1 = m_columns1;
			IEnumerable columns2 = m_columns2;

			if (currentObjectName != null)
			{
				ObjectName tempCurrentObjectName = currentObjectName.Clone();

				// When the qualifier typed before the cursor is not the first alias, the sides are
				// swapped so that the typed side comes first.
				tempCurrentObjectName.MoveRight();
				if (!string.Equals(tempCurrentObjectName.Name, alias1, StringComparison.CurrentCultureIgnoreCase))
				{
					string tempString = alias1;

					alias1 = secondAlias;
					secondAlias = tempString;
					columns1 = m_columns2;
					columns2 = m_columns1;
				}
			}
			
			StringBuilder sqlText = new StringBuilder();
			IEnumerator enumerator1 = columns1.GetEnumerator();
			IEnumerator enumerator2 = columns2.GetEnumerator();
			
			// Columns are paired by position and pairing stops at the shorter list; a pair where
			// either item is not an IColumn is skipped.
			while (enumerator1.MoveNext() && enumerator2.MoveNext())
			{
				IColumn column1 = enumerator1.Current as IColumn;
				IColumn column2 = enumerator2.Current as IColumn;
				
				if (column1 != null && column2 != null)
				{
					if (sqlText.Length > 0)
					{
						sqlText.Append(" AND ");
					}

					// When a current object is typed, the qualifier is already there, so the first
					// column is written bare.
					if (displayOnly || currentObjectName != null)
					{
						if (useColumnOwner)
						{
							sqlText.AppendFormat(
								CultureInfo.InvariantCulture,
								"{0} = {1}.{2}",
								BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
								secondAlias,
								BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
						}
						else
						{
							sqlText.AppendFormat(
								CultureInfo.InvariantCulture,
								"{0} = {1}",
								BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
								BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
						}
					}
					else 
					{
						// Equal column names are always qualified on both sides; otherwise "a = b"
						// would be ambiguous or meaningless.
						if (useColumnOwner || column1.Name == column2.Name )
						{
							sqlText.AppendFormat(
							                     CultureInfo.InvariantCulture,
							                     "{0}.{1} = {2}.{3}",
							                     alias1,
							                     BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
							                     secondAlias,
							                     BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
						}
						else
						{
							sqlText.AppendFormat(
								CultureInfo.InvariantCulture,
								"{0} = {1}",
								BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
								BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
						}
					}
				}
			}
			
			return sqlText.ToString();
		}

		/// <summary>
		/// Gets description
		/// </summary>
		/// <param name="object">Object</param>
		/// <returns>Description</returns>
		private string GetDescription(SqlObject @object)
		{
			// The description is the second table's name followed by its alias, for example
			// "dbo.Orders o".
			ObjectName name = SqlObjectHelper.GetObjectName(@object);
			if (string.IsNullOrEmpty(m_alias2))
			{
				return name.GetText();
			}
			
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}",
				name.GetText(), m_alias2);
		}

		/// <summary>
		/// Begin with partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <param name="unquotedName">Name unquoted</param>
		/// <returns>Result of check</returns>
		private bool StartWithPartialName(string partialName, string unquotedName)
		{
			// Quoted text is also tried when quoting is allowed, so "[Na" and "Na" both match.
			if (IsAllowedQuoteName)
			{
				return StartWithPartialName(unquotedName) || StartWithPartialName(partialName);
			}
			
			return StartWithPartialName(unquotedName);
		}
		
		/// <summary>
		/// Begin with partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <returns>Result of check</returns>
		private bool StartWithPartialName(string partialName)
		{
			foreach (IColumn column in m_columns1)
			{
				if (StartWithPartialName(column.Name, partialName, true))
				{
					return true;
				}
			}

			foreach (IColumn column in m_columns2)
			{
				if (StartWithPartialName(column.Name, partialName, true))
				{
					return true;
				}
			}

			return StartWithPartialName(m_table2.Name, partialName, true);
		}

		/// <summary>
		/// Equal with partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <param name="unquotedName">Name unquoted</param>
		/// <returns>Result of check</returns>
		private bool EqualPartialName(string partialName, string unquotedName)
		{
			if (IsAllowedQuoteName)
			{
				return EqualPartialName(unquotedName) || EqualPartialName(partialName);
			}

			return EqualPartialName(unquotedName);
		}

		/// <summary>
		/// Equal with partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <returns>Result of check</returns>
		private bool EqualPartialName(string partialName)
		{
			foreach (IColumn column in m_columns1)
			{
				if (EqualPartialName(column.Name, partialName, true))
				{
					return true;
				}
			}

			foreach (IColumn column in m_columns2)
			{
				if (EqualPartialName(column.Name, partialName, true))
				{
					return true;
				}
			}

			return EqualPartialName(m_table2.Name, partialName, true);
		}
	}
}
