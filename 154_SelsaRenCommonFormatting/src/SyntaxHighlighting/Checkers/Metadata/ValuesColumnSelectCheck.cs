using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Check item for metadata for VALUES clause of INSERT statement
	/// </summary>
	internal class ValuesColumnSelectCheck : TokenCheck
	{
		private readonly int m_columnCounts;
		private readonly Token m_selectStatement;
		private Token m_rootToken;

		public ValuesColumnSelectCheck(Token token, Location baseLocation, Token selectStatement, int columnCounts)
			: base(token, baseLocation)
		{
			m_selectStatement = selectStatement;
			m_columnCounts = columnCounts;
		}

		/// <summary>
		/// Checks of the token
		/// </summary>
		/// <param name="metadataHelper">The metadata helper</param>
		internal override CheckResult Check(MetadataHelper metadataHelper)
		{
			// The parser starts with an empty data source list and resolves sources itself,
			// reporting back through the two events wired below.
			var processor = new SyntaxColumnParser(metadataHelper, new List<DataSource>(), SelectColumnChecker.FindDefaultSchema(Token));
			// The root is set before processing because GetSelectColumnsCount ignores column lists
			// raised for nested selects.
			m_rootToken = m_selectStatement;
			processor.GetSelectColumns += GetSelectColumnsCount;
			processor.CheckDataSourcesEvent += CheckInvalidDataSources;
			processor.ProcessColumns(m_selectStatement.AsNonterminal);
			// m_selectColumnsCount starts at int.MaxValue. If the root select's columns were never
			// counted, the "more columns" error fires, not the "fewer" one.
			if (m_selectColumnsCount < m_columnCounts)
				AddError(new SyntaxError(Resource.ERRORSELECTININSERTFEWERCOLUMNSCOUNT, Token.AsNonterminal.LeftmostTerminalNonComment));
			if (m_selectColumnsCount > m_columnCounts)
				AddError(new SyntaxError(Resource.ERRORSELECTININSERTMORECOLUMNCOUNT, Token.AsNonterminal.LeftmostTerminalNonComment));
			// Names of unresolved databases are returned as a failed result, so the caller can
			// retry once those databases are loaded.
			var result = m_notLoadedDatabases.Count > 0
				? CheckResult.CreateFailedResult(m_notLoadedDatabases)
				: CheckResult.CreateSucceededResult();
			// The list is replaced rather than cleared, so the list handed to the result is not
			// emptied afterwards.
			m_notLoadedDatabases = new List<string>();
			return result;
		}

		/// <summary>
		/// List of databases that are not loaded
		/// </summary>
		private List<string> m_notLoadedDatabases = new List<string>();

		/// <summary>
		/// Add database name that is not in the list
		/// </summary>
		/// <param name="database"></param>
		private void AddNotLoadedDatabase(string database)
		{
			// A case-insensitive binary search keeps the list sorted and free of duplicates. A
			// negative result is the bitwise complement of the insertion index.
			var index = m_notLoadedDatabases.BinarySearch(database, StringComparer.OrdinalIgnoreCase);
			if (index < 0)
				m_notLoadedDatabases.Insert(~index, database);
		}

		/// <summary>
		/// Check for invalid data sources
		/// </summary>
		/// <param name="dataSources">The date sources</param>
		/// <param name="querySpecification">The query specification</param>
		private void CheckInvalidDataSources(DataSourceArray dataSources, Token querySpecification)
		{
			foreach (var dataSource in dataSources)
			{
				// This applies to a source with no resolved object that is not an alias and names
				// a database. It is treated as belonging to a database whose metadata is not
				// loaded yet.
				if (dataSource.ObjRef == null && !dataSource.IsAliasSource && !string.IsNullOrEmpty(dataSource.DatabaseName))
					AddNotLoadedDatabase(dataSource.DatabaseName);
			}
		}

		/// <summary>
		/// The Select Columns Count
		/// </summary>
		private int m_selectColumnsCount = int.MaxValue;

		/// <summary>
		/// Gets the select columns count
		/// </summary>
		/// <param name="selectToken">The select token</param>
		/// <param name="columns">The columns</param>
		private void GetSelectColumnsCount(Token selectToken, List<ParsedColumn> columns)
		{
			// Column lists from subqueries are also raised through this event; only the outermost
			// select is counted.
			if (selectToken == m_rootToken)
			{
				var columnsCount = 0;
				foreach (var column in columns)
				{
					if (column.IsStar)
					{
						// When a star has no parent source, its width is unknown and counting
						// stops. The previous count, initially int.MaxValue, is left in place.
						if (column.Parent == null)
							return;

						// A star's parent columns are added only when the star is outside a
						// SelectWithOptions ancestor.
						if ((column.ColumnToken.FindParent(SymbolType.SelectWithOptions) == null))
							columnsCount += column.Parent.Columns.Count;
						// When the parent's column list contains a "*" entry, one is subtracted so
						// that entry is not counted as a real column.
						if (column.Parent.Columns.Find("*") != null)
							columnsCount--;
						continue;
					}
					if (column.IsSourceColumn)
						columnsCount++;
				}
				m_selectColumnsCount = columnsCount;
			}
		}
	}
}
