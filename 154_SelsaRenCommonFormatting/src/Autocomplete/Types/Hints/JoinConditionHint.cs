/*
 * Offers a join condition between two tables as an autocomplete entry. It keeps two parallel
 * column lists, the two tables and their optional aliases. GetSqlText pairs the lists by position
 * into "a = b" terms joined by AND, and both the display name and GetSqlScript come from it. Typed
 * text matches if it fits any column name or the second table's name, and such matches raise the
 * sort priority. GetSqlText can swap the stored column lists, and that swap persists between
 * calls.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	internal class JoinConditionHint : BaseHint, ISpecialTypeDescription
    {
        private readonly string m_alias1;

        private readonly string m_alias2;
		private readonly Autocomplete m_autoComplete;
		private readonly HintCollection m_hintCollection;
		/// <summary>
		/// First table; only its name, owner and object name are read. Table2 is also used for the
		/// description and for matching.
		/// </summary>
		private readonly ITabledObject m_table1;
		/// <summary>
		/// Not readonly because GetSqlText swaps the two lists when it reverses the aliases; the
		/// lists are paired item by item by position.
		/// </summary>
		private IEnumerable m_columns1;
        private IEnumerable m_columns2;

        public JoinConditionHint(DbDescription dbDescription,
            IEnumerable columns1, IEnumerable columns2, ITabledObject table1, ITabledObject table2,
			string alias1, string alias2, HintDataSource dataSource, IHint parent, Autocomplete autoComplete, HintCollection hintCollection)
            : base(HintType.JoinCondition, dataSource, parent)
        {
            DbDescription = dbDescription;

            m_columns1 = columns1;
            m_columns2 = columns2;

            m_table1 = table1;
            Table2 = table2;
			m_alias1 = alias1;
			m_alias2 = alias2;
			m_autoComplete = autoComplete;
			m_hintCollection = hintCollection;
        }

        /// <summary>
        /// Single-column form: wraps each column in a one-element array, so the condition yields
        /// one "x = y" term.
        /// </summary>
        public JoinConditionHint(DbDescription dbDescription, IColumn column1, IColumn column2,
            ITabledObject table1, ITabledObject table2, string alias1, string alias2,
			HintDataSource dataSource, IHint parent, Autocomplete autoComplete, HintCollection hintCollection)
            : this(dbDescription, new[] { column1 }, new[] { column2 },
            table1, table2, alias1, alias2, dataSource, parent, autoComplete, hintCollection)
        {
        }
		internal DbDescription DbDescription { get; }
		public override string Description
        {
            get { return GetDescription(Table2 as SqlObject); }
        }

        public override string DisplayName
        {
	        // Built without a forced second alias, without quoting or owner prefixes but with
	        // column owners, using the collection's current object name when there is one.
	        get { return GetSqlText(false, null, m_hintCollection?.CurrentObjectName, false, false, true); }
        }

        public override bool HasChilds
        {
            get { return false; }
        }
		private bool InsertSquareBracketsForIdentifiers => m_autoComplete.Options.InsertSquareBracketsForIdentifiers;

		internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }

        internal ITabledObject Table2 { get; }

        public string TypeDescription
        {
            // Falls back to the first table's object name text when it has no alias; e.g. with no
            // alias and table Orders, the resource format receives "Orders".
            get { return string.Format(CultureInfo.InvariantCulture, AutocompleteResource.JOIN_DESCRIPTION, m_alias1 ?? GetDisplayName(m_table1 as SqlObject)); }
        }

        public override int GetSortPriority(HintCollection hintCollection)
        {
			if (hintCollection == null)
				throw new ArgumentNullException("hintCollection");

			// Starts at 200 and adds 20 when a column name equals the typed text or the second
			// table's name starts with it, else 10 for a prefix match, then adds the base
			// priority; e.g. a prefix-only match gives 210 plus the base value.
			int result = 200;

            if (EqualPartialName(hintCollection.PartialName, hintCollection.UnquotedPartialName))
                result += 20;
            else if (StartWithPartialName(hintCollection.PartialName, hintCollection.UnquotedPartialName))
                result += 10;

            return result + base.GetSortPriority(hintCollection);
        }
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            // Accepts only a one-part name that is empty or equals either alias; case is folded
            // only for case-insensitive databases, so "O" matches alias "o" only there.
            var comparer = CommonHelper.IsCaseInsensitiveDb(DbDescription) ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            return inName.HasOnlyName && (string.IsNullOrEmpty(inName.Name) || comparer.Compare(inName.Name, m_alias1) == 0 || comparer.Compare(inName.Name, m_alias2) == 0);
        }
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
            // A column on either side or the second table's name may match; the first table's name
            // is never checked.
            foreach (IColumn column in m_columns1)
			{
				if (CheckOnPartialName(column.Name, partialName, true, isQuotedName))
                    return true;
			}
            foreach (IColumn column in m_columns2)
			{
				if (CheckOnPartialName(column.Name, partialName, true, isQuotedName))
                    return true;
			}

            return CheckOnPartialName(Table2.Name, partialName, true, isQuotedName);
		}
		internal string GetSqlScript(string secondAlias, ObjectName currObjectName, 
			bool requiredQuoting, bool useParents, bool useColumnOwner)
		{
			return GetSqlText(false, secondAlias, currObjectName, requiredQuoting, useParents, useColumnOwner);
		}

		internal override void LoadSubItems()
        {
            //Does nothing
        }
        private bool EqualPartialName(string partialName, string unquotedName)
		{
			// Tries the unquoted typed text first and then the raw text, since IsAllowedQuoteName
			// is true in this class.
			if (IsAllowedQuoteName)
				return EqualPartialName(unquotedName) || EqualPartialName(partialName);
			return EqualPartialName(unquotedName);
		}
        private bool EqualPartialName(string partialName)
		{
            foreach (IColumn column in m_columns1)
			{
				if (EqualPartialName(column.Name, partialName, true))
                    return true;
			}
			foreach (IColumn column in m_columns2)
			{
				if (EqualPartialName(column.Name, partialName, true))
                    return true;
			}

            // Columns need an exact match, but the second table's name only needs to start with
            // the typed text.
            return StartWithPartialName(Table2.Name, partialName, true);
		}
        private string GetDescription(SqlObject @object)
        {
            var name = SqlObjectHelper.GetObjectName(@object);
            // Second table's name text, followed by a space and its alias when one exists, e.g.
            // "Orders o".
            return string.IsNullOrEmpty(m_alias2) ? name.GetText() : $"{name.GetText()} {m_alias2}";
        }
        
        private static string GetDisplayName(SqlObject @object)
        {
            if (@object == null)
				return string.Empty;
            var name = SqlObjectHelper.GetObjectName(@object);
			return name.GetText();
        }
        private string GetSqlText(bool displayOnly, string secondAlias, ObjectName currrentObjectName, 
			bool requiredQuoting = false, bool useParents = false, bool useColumnOwner = false)
		{
			// With useParents each table is written as owner.name; otherwise it is just the name.
			// Each part is quoted as requiredQuoting asks.
			string firstTable = useParents ? $"{BaseHintProcessor.GetQuoteIdentifierName(m_table1.Owner, requiredQuoting)}.{BaseHintProcessor.GetQuoteIdentifierName(m_table1.Name, requiredQuoting)}" : BaseHintProcessor.GetQuoteIdentifierName(m_table1.Name, requiredQuoting);
			string secondTable = useParents ? $"{BaseHintProcessor.GetQuoteIdentifierName(Table2.Owner, requiredQuoting)}.{BaseHintProcessor.GetQuoteIdentifierName(Table2.Name, requiredQuoting)}" : BaseHintProcessor.GetQuoteIdentifierName(Table2.Name, requiredQuoting);

			// Each side uses its alias when set, else the table text. The second side does the
			// same only when the caller passed no secondAlias.
			string firstAlias = string.IsNullOrEmpty(m_alias1) ? firstTable : BaseHintProcessor.GetQuoteIdentifierName(m_alias1, requiredQuoting);

			if (secondAlias == null)
				secondAlias = string.IsNullOrEmpty(m_alias2) ? secondTable : BaseHintProcessor.GetQuoteIdentifierName(m_alias2, requiredQuoting);
			
			// MoveRight is applied to a clone, and the resulting name is compared with the first
			// alias, ignoring case. If they differ, the aliases swap, and the column-list fields
			// swap too, so this reversal is kept for later calls.
			if (currrentObjectName != null)
			{
				var nextObjectName = currrentObjectName.Clone();
				nextObjectName.MoveRight();
				if (!string.Equals(nextObjectName.Name, firstAlias, StringComparison.CurrentCultureIgnoreCase))
				{
					//reverse aliases
					var tempAlias = firstAlias;
					var tempTable = m_columns1;
					firstAlias = secondAlias;
					secondAlias = tempAlias;
					m_columns1 = m_columns2;
					m_columns2 = tempTable;
				}
			}


			StringBuilder result = new StringBuilder();
			var manager1 = m_columns1.GetEnumerator();
			var manager2 = m_columns2.GetEnumerator();
			// Pairs columns by position and stops at the end of the shorter list. A pair where
			// either item is not an IColumn is skipped but still uses up both items.
			while (manager1.MoveNext() && manager2.MoveNext())
			{
                if (!(manager1.Current is IColumn column1) || !(manager2.Current is IColumn column2))
					continue;

				if (result.Length > 0)
					result.Append(" AND ");

				// When displaying, or when there is a current name, the first column stays bare.
				// With useColumnOwner the second gets the second alias, e.g. "Id = o.Id";
				// otherwise the result is e.g. "Id = OrderId".
				if (displayOnly || currrentObjectName != null)
				{
					if (useColumnOwner)
					{
						result.AppendFormat(CultureInfo.InvariantCulture, "{0} = {1}.{2}",
							BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
							secondAlias,
							BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
					}
					else
					{
						result.AppendFormat(CultureInfo.InvariantCulture, "{0} = {1}",
							BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
							BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
					}
				}

				else if (useColumnOwner || column1.Name == column2.Name)
				{
					// Without a current name, both sides are qualified when useColumnOwner is set
					// or the names are equal by case-sensitive comparison, e.g. "a.Id = b.Id".
					// Names that differ with no owner flag stay bare.
					result.AppendFormat(CultureInfo.InvariantCulture, "{0}.{1} = {2}.{3}",
						firstAlias,
						BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
						secondAlias,
						BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
				}
				else
				{
					result.AppendFormat(CultureInfo.InvariantCulture, "{0} = {1}",
						BaseHintProcessor.GetQuoteIdentifierName(column1.Name, requiredQuoting),
						BaseHintProcessor.GetQuoteIdentifierName(column2.Name, requiredQuoting));
				}
			}
			return result.ToString();
		}
		/// <summary>
		/// Uses the same quoted/unquoted fallback as EqualPartialName, but every candidate only
		/// needs to start with the typed text.
		/// </summary>
		private bool StartWithPartialName(string partialName, string unquotedName)
		{
			if (IsAllowedQuoteName)
				return StartWithPartialName(unquotedName) || StartWithPartialName(partialName);
			return StartWithPartialName(unquotedName);
		}
        private bool StartWithPartialName(string partialName)
		{
            foreach (IColumn column in m_columns1)
			{
				if (StartWithPartialName(column.Name, partialName, true))
                    return true;
			}
            foreach (IColumn column in m_columns2)
			{
				if (StartWithPartialName(column.Name, partialName, true))
                    return true;
			}

            return StartWithPartialName(Table2.Name, partialName, true);
		}
    }
}
