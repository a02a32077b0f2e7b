using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Scripting;
using ParserContextAnalyzer = SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Completion entry for "*" that can expand into an explicit column list; with no column names
	/// it stays a bare wildcard.
	/// </summary>
	internal class ColumnWildcardHint : BaseHint, IColumnAliasHint
	{
		private const string NAME = "*";
		/// <summary>
		/// Creates a new hint for column wildcard.
		/// </summary>
		/// <param name="dataSource">The hint data source.</param>
		/// <param name="parent">The parent hint.</param>
		/// <param name="parentName">The parent's name.</param>
		/// <param name="dbDescription">The hint database description.</param>
		internal ColumnWildcardHint(HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription)
			: base(HintType.Column, dataSource, parent)
		{
			ParentName = parentName;
			DbDescription = dbDescription;
		}
		/// <summary>
		/// Creates a new hint for column wildcard.
		/// </summary>
		/// <param name="dataSource">The hint data source.</param>
		/// <param name="parent">The parent hint.</param>
		/// <param name="parentName">The parent's name.</param>
		/// <param name="dbDescription">The hint database description.</param>
		/// <param name="columnsNames">The column list.</param>		
		internal ColumnWildcardHint(HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription, IEnumerable<ObjectName> columnsNames)
			: this(dataSource, parent, parentName, dbDescription)
		{						
			ColumnsNames = columnsNames;
		}
		/// <summary>
		/// Creates a new hint for column wildcard.
		/// </summary>
		/// <param name="dataSource">The hint data source.</param>
		/// <param name="parent">The parent hint.</param>
		/// <param name="parentName">The parent's name.</param>
		/// <param name="dbDescription">The hint database description.</param>
		/// <param name="columnsHints">The column hint list.</param>
		internal ColumnWildcardHint(HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription, IEnumerable<IHint> columnsHints)
			: this(dataSource, parent, parentName, dbDescription, ColumnsHintsToNames(columnsHints, parentName == null))
		{						
		}
		/// <summary>
		/// Creates a new hint for column wildcard.
		/// </summary>
		/// <param name="dataSource">The hint data source.</param>
		/// <param name="parent">The parent hint.</param>
		/// <param name="parentName">The parent's name.</param>
		/// <param name="dbDescription">The hint database description.</param>
		/// <param name="columnsHints">The column hint list.</param>
		/// <param name="fromScript">True if the hint was generated from script.</param>
		internal ColumnWildcardHint(HintDataSource dataSource, IHint parent, ObjectName parentName, DbDescription dbDescription, IEnumerable<IHint> columnsHints, bool fromScript)
			: this(dataSource, parent, parentName, dbDescription, columnsHints)
		{
			FromScript = fromScript;
		}

		/// <summary>
		/// Sets the column hints.
		/// </summary>
		internal IEnumerable<IHint> ColumnsHints
		{
			set
			{
				if (value != null)
					ColumnsNames = ColumnsHintsToNames(value, ParentName == null);
			}
		}
		/// <summary>
		/// Null until columns are supplied; the code-string methods treat null as "nothing to
		/// expand" rather than as an empty list.
		/// </summary>
		internal IEnumerable<ObjectName> ColumnsNames { get; private set; }
		internal DbDescription DbDescription { get; }
        public override string Description
		{
			get { return Properties.AutocompleteResource.WILDCARD_DESCRIPTION; }
		}
		public override string DisplayName
		{
			get { return NAME; }
		}
		/// <summary>
		/// True if the wildcard was generated from script.
		/// </summary>
		internal bool FromScript { get; }
		public override bool HasChilds
		{
			get { return false; }
		}
		internal override bool IsAllowedQuoteName
		{
			get { return false; }
		}
		public ObjectName ParentName { get; }
		/// <summary>
		/// Indicates whether the hint has a check box.
		/// </summary>
		/// <param name="hintCollection">The hint's collection.</param>
		/// <returns>True if the hint has a check box.</returns>
		public override bool GetHasCheckBox(HintCollection hintCollection)
		{
			if (hintCollection == null)
				throw new ArgumentNullException("hintCollection");

			if (hintCollection.AliasHints == null)
				return false;

			switch (hintCollection.AliasHints.ContextType)
			{
				case ParserContextAnalyzer.ParserContext.SelectList:
				case ParserContextAnalyzer.ParserContext.UpdateDestination:
					return true;
				default:
					return false;
			}
		}
		internal override bool CheckOnObjectName(ObjectName inName)
		{
			// Matches only a qualified wildcard whose server, database, schema and name all agree
			// with the parent; an unqualified wildcard never matches here.
			return ParentName != null && DbDescription != null && CheckServerName(DbDescription, inName) && CheckDatabaseName(DbDescription, inName) && CheckSchemaName(DbDescription, ParentName, inName) && CheckName(DbDescription, ParentName, inName);
		}
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			return CheckOnPartialName(NAME, partialName, true, isQuotedName);
		}
		/// <summary>
		/// The alias, when listOfAliases has one for parentNameText, replaces the table text as the
		/// prefix; includeFirstParent decides whether the first column gets it too.
		/// </summary>
		internal string GetCodeString(bool includeFirstParent, bool requiredQuoting, Dictionary<string, string> listOfAliases, string parentNameText,
			bool includeParentInColumnNames = false)
		{
			// Returns empty, not "*", when no column list is known; GetCodeStringWithAlias falls
			// back to the wildcard instead.
			if (ColumnsNames == null)
				return string.Empty;

			if (listOfAliases != null)
			{
				// TryGetValue throws if parentNameText is null while a dictionary is passed.
				listOfAliases.TryGetValue(parentNameText, out string alias);
				if (alias != null)
					parentNameText = alias;
			}
			string parentText = includeParentInColumnNames && !string.IsNullOrEmpty(parentNameText) ? parentNameText + '.' : string.Empty;

			string result = string.Empty;
			foreach (string columnName in GetColumnNames(requiredQuoting))
			{
				// Separators and prefixes go before every column after the first, so the prefix is
				// joined in front of each later column, e.g. "t.a, t.b".
				if (!string.IsNullOrEmpty(result))
					result = result + ", " + parentText;
				else if (includeFirstParent)
					result += parentText;

				result += columnName;
			}
			return result;
		}
		internal string GetCodeStringWithAlias(string alias, bool requiredQuoting, string parentNameText, bool includeParentInColumnNames = false)
		{
			// Without a column list the literal wildcard is kept, e.g. "*" or "t.*".
			if (ColumnsNames == null)
			{
				if (string.IsNullOrEmpty(alias))
					return NAME;
				return alias + ".*";
			}
			// With no alias, the table text is used as the prefix through GetCodeString, and the
			// first column gets it as well.
			if (string.IsNullOrEmpty(alias))
				return GetCodeString(true, requiredQuoting, null, parentNameText, includeParentInColumnNames);

			StringBuilder result = new StringBuilder();
			foreach (string columnName in GetColumnNames(requiredQuoting))
			{
				if (result.Length != 0)
					result.Append(", ");
				if (includeParentInColumnNames)
					result.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", alias, columnName);
				else
					result.Append(columnName);
			}
			return result.ToString();
		}
		internal IEnumerable<string> GetColumnNames(bool requiredSquareQuoting)
		{
			List<string> result = new List<string>();

			// Throws if ColumnsNames is null; callers check for null first.
			foreach (ObjectName columnsName in ColumnsNames)
			{
				// Quotes the stored ObjectName itself, so every later call sees the quoted form.
				BaseHintProcessor.QuoteObjectName(columnsName, true, requiredSquareQuoting);
				result.Add(columnsName.GetText());
			}
			return result;
		}

		internal override void LoadSubItems()
		{
			
		}
		internal void SetColumnsNames(IEnumerable<IHint> columnsHints)
		{
			ColumnsNames = ColumnsHintsToNames(columnsHints, ParentName == null);
		}

		/// <summary>
		/// With fullNames, a hint's full column name is kept; otherwise only the bare column name,
		/// taken from ColumnName or else from Name.
		/// </summary>
		private static IEnumerable<ObjectName> ColumnsHintsToNames(IEnumerable<IHint> columnsHints, bool fullNames)
		{
			List<ObjectName> result = new List<ObjectName>();
			if (columnsHints == null)
				return result;

			foreach (IHint hint in columnsHints)
			{
				// Hints that are not column hints are skipped, and so are columns whose resulting
				// name is empty, so the list may be shorter than the input.
				if (!(hint is IColumnHint col))
					continue;

				ObjectName columnName;
				// Passes the table's own database only when one is set, so names from the current
				// database stay unqualified.
				if (col.TableName == null || string.IsNullOrEmpty(col.TableName.DatabaseName))
					columnName = col.GetFullColumnName(null, false);
				else
					columnName = col.GetFullColumnName(new ObjectName(col.TableName.DatabaseName), false);

				ObjectName objectName = null;
				if (fullNames)
					objectName = columnName;
				else if (!string.IsNullOrEmpty(columnName.ColumnName))
				{
					objectName = new ObjectName();
					objectName.ColumnName = columnName.ColumnName;
				}
				else if (!string.IsNullOrEmpty(columnName.Name))
				{
					objectName = new ObjectName();
					objectName.ColumnName = columnName.Name;
				}
				if (objectName != null && !string.IsNullOrEmpty(objectName.ColumnName))
					result.Add(objectName);
			}
			return result;
		}
	}
}
