/*
 * Validates the columns and data sources of a parsed SELECT statement against database metadata
 * and adds syntax errors for what it finds. Check binds the metadata helper to every data source
 * and builds a SyntaxColumnParser wired with callbacks, then lets the parser walk the token tree.
 * The callbacks examine ORDER BY, GROUP BY, JOIN ON, WHERE, UNION and data-source lists as the
 * parser reaches them, and the Start/Finish callbacks set flags and level lists that tell the
 * aggregate checks which clause is current. Column tokens without a resolved table are only queued
 * during the walk, and they become errors afterwards unless another error already excluded them.
 * Database names that metadata could not resolve are collected, and any such name makes the result
 * a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SqlTypes.Rules;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Class with base methods for all checks with parse datasources and columns
    /// </summary>
    internal class SelectColumnCheck : TokenCheck
    {
        #region Class UnionItem

        /// <summary>
        /// Gathers, for one UNION statement, the select list of each branch and the ORDER BY
        /// expressions, so the ORDER BY can be checked against every branch when the parser calls
        /// CheckOrderUnionColumns.
        /// </summary>
        private class UnionItem
        {
            /// <summary>
            /// Select level at which the union was first found; AddOrderColumns compares each ORDER
            /// BY column's SelectLevel against it.
            /// </summary>
            private readonly long m_level;
            private readonly List<OrderExpressionItem> m_orderColumns = new List<OrderExpressionItem>();
            /// <summary>
            /// One inner list per union branch, in the order the branches were reported, each
            /// holding only that branch's source columns.
            /// </summary>
            private readonly List<List<ParsedColumn>> m_selectColumns = new List<List<ParsedColumn>>();

            public UnionItem(long level)
            {
                m_level = level;
            }

            public bool IsProcessed { get; set; }

            internal void AddOrderColumns(IEnumerable<KeyValuePair<Token, List<ParsedColumn>>> columns)
            {
                // Stops the whole call at the first ORDER BY expression that has a column from a
                // shallower select level. That expression and every later one in this call are not
                // recorded, while earlier ones stay in the list.
                foreach (var orderColumnPair in columns)
                {
                    foreach (var parsedColumn in orderColumnPair.Value)
                    {
                        if (parsedColumn.SelectLevel < m_level)
                        {
                            return;
                        }
                    }
                    m_orderColumns.Add(new OrderExpressionItem(orderColumnPair.Key as NonterminalToken, orderColumnPair.Value));
                }
            }

            internal void AddSelectColumns(IEnumerable<ParsedColumn> columns)
            {
                // Only source columns are kept. A branch whose columns are all filtered out still
                // adds an empty list, so the number of lists matches the number of calls.
                var newColumns = new List<ParsedColumn>();
                foreach (var column in columns)
                {
                    if (column.IsSourceColumn)
                    {
                        newColumns.Add(column);
                    }
                }
                m_selectColumns.Add(newColumns);
            }

            /// <summary>
            /// Returns the token of the first ORDER BY column that does not fit some branch, or
            /// null when all fit. In each branch an expression passes at once if its text equals a
            /// select column's text. Otherwise each of its columns must be a position from 1 to the
            /// branch's star-expanded count, or must match by name. Example: for a branch SELECT a,
            /// b the count is 2, so ORDER BY 3 returns the token of 3.
            /// </summary>
            internal Token FindErrorColumn()
            {
                var firstSelect = true;
                foreach (var selectColumnList in m_selectColumns)
                {
                    // Star columns count as every column of their table, so positions can go past
                    // the visible select items.
                    var selectCount = GetCountColumnsWithStar(selectColumnList);
                    foreach (var orderItem in m_orderColumns)
                    {
                        var found = false;
                        foreach (var selectColumn in selectColumnList)
                        {
                            if (selectColumn.ColumnToken != null && selectColumn.Source != null && selectColumn.Source
                                    .EqualsString(selectColumn.ColumnToken.Text, orderItem.ExpressionToken.Text))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            continue;
                        }
                        foreach (var orderColumn in orderItem.Columns)
                        {
                            if (orderColumn is ValueColumn valueColumn) 
                            {
                                // Positions are 1-based, so 0 and negative values are rejected
                                // just like values above the count.
                                if (valueColumn.Value < 1 || valueColumn.Value > selectCount)
                                {
                                    return orderColumn.ColumnToken;
                                }
                                continue;
                            }
                            if (!CheckOrderByColumnByName(selectColumnList, orderColumn, firstSelect))
                            {
                                return orderColumn.ColumnToken;
                            }
                        }
                    }
                    // Only the first branch requires a real name match; later branches use the
                    // looser rule in CheckOrderByColumnByName.
                    firstSelect = false;
                }
                return null;
            }

            /// <summary>
            /// In the first branch an ORDER BY column passes when it matches a select column by
            /// name, or when a star's table has a column of that name. In later branches any
            /// non-star select column sets found at once. A star column replaces found with its own
            /// name test, and the loop then goes on, so a later branch fails only if its list is
            /// empty or every column is a star without the name.
            /// </summary>
            private static bool CheckOrderByColumnByName(IEnumerable<ParsedColumn> selectColumnList, ParsedColumn orderColumn, bool firstSelect)
            {
                var found = false;
                foreach (var selectColumn in selectColumnList)
                {
                    if (firstSelect)
                    {
                        if (orderColumn.EqualsByName(selectColumn))
                        {
                            found = true;
                            break;
                        }
                    }
                    else
                    {
                        found = true;
                    }
                    if (selectColumn.IsStar)
                    {
                        found = selectColumn.Parent.Columns.Data.Any(orderColumn.EqualsByName);
                    }
                    if (found)
                    {
                        break;
                    }
                }
                return found;
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Names compared case-insensitively by IsSystemFunction; NotArrangeColumn never queues a
        /// multipart error for a column with one of these names.
        /// </summary>
        private static readonly List<string> s_systemFunctions = new List<string> { "SYSTEM_USER" };

        #endregion

        #region Class OrderExpressionItem

        /// <summary>
        /// An ORDER BY expression and the columns parsed from it. Its text without comments is
        /// computed once and reused for duplicate detection.
        /// </summary>
        private class OrderExpressionItem
        {
            internal OrderExpressionItem(NonterminalToken expressionToken, List<ParsedColumn> columns)
            {
                ExpressionToken = expressionToken;
                ExpressionText = ParsedTreeHelper.GetTextWithoutComment(expressionToken, queryFormat: 0);
                Columns = columns;
            }

            internal List<ParsedColumn> Columns { get; }

            private string ExpressionText { get; }

            internal NonterminalToken ExpressionToken { get; }

            /// <summary>
            /// The comparison is done by the metadata helper's string rules, and a null expression
            /// never matches.
            /// </summary>
            internal bool EqualsByText(OrderExpressionItem expression, MetadataHelper metadataHelper)
            {
                return expression != null && metadataHelper.EqualsString(expression.ExpressionText, ExpressionText);
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Private copy of the constructor's data sources; every Check gives each of them the
        /// current metadata helper as its Source.
        /// </summary>
        private readonly List<DataSource> m_dataSources;
        /// <summary>
        /// Column tokens queued for the "column can not be arranged" error. Adders check for
        /// duplicates first, and GenerateMultipartErrors turns them into errors after the walk.
        /// </summary>
        private readonly List<Token> m_multipartErrorColumnTokens = new List<Token>();
        // list of tokens which are excluded from "Column ... can not be arranged" error
        protected readonly List<Token> m_multiPartErrorNotColumnTokens = new List<Token>();
        /// <summary>
        /// ORDER BY expressions of the current statement in parse order. AddOrderByExpression
        /// numbers them from 1 in its error message, and CheckOrderByUniqueColumns clears the list.
        /// </summary>
        private readonly List<OrderExpressionItem> m_orderByExpressions = new List<OrderExpressionItem>();
        /// <summary>
        /// Select levels whose WHERE clause is being parsed. Several nested levels can be open at
        /// once, so membership, not a single flag, is tested.
        /// </summary>
        private readonly List<long> m_whereParseLevels = new List<long>();
        // used only in case when GROUP BY clause is on
        private bool m_isGroupByParse;
        /// <summary>
        /// True between StartJoinOnParsing and FinishJoinOnParsing; CheckAggregateOrSubquery reads
        /// it to spot aggregates in JOIN ON conditions.
        /// </summary>
        private bool m_isJoinOnParse;
        /// <summary>
        /// First union found during the current Check, or null if none. Check resets it after the
        /// walk, so unions never carry over between checks.
        /// </summary>
        private UnionItem m_unionItem;
        // used for saving databases which are not loaded
        private List<string> m_notLoadedDatabases = new List<string>();

        #endregion

        #region Constructors

        /// <summary>
        /// Create an instance of column checker class
        /// </summary>
        /// <param name="token">parsed token containing select check</param>
        /// <param name="baseLocation">Location of token in text</param>
        /// <param name="dataSources">List of datasources in text</param>
        internal SelectColumnCheck(Token token, Location baseLocation, IEnumerable<DataSource> dataSources)
            : base(token, baseLocation)
        {
            // The sequence is copied once, so every Check call works on the same data sources.
            m_dataSources = new List<DataSource>(dataSources);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set at the start of each Check. The callbacks use it for metadata lookups and string
        /// comparison, so it holds nothing until Check has run.
        /// </summary>
        internal MetadataHelper MetadataHelper { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Add database to list
        /// </summary>
        /// <param name="database">Database for adding to list</param>
        protected void AddNotLoadedDatabase(string database)
        {
            // Keeps the list sorted and free of case-insensitive duplicates. A negative result is
            // the complement of the insertion point. Example: for ["A", "C"] and "b", BinarySearch
            // returns -2, and ~(-2) = 1 puts "b" between them.
            var index = m_notLoadedDatabases.BinarySearch(database, StringComparer.OrdinalIgnoreCase);
            if (index < 0)
            {
                m_notLoadedDatabases.Insert(~index, database);
            }
        }

        /// <summary>
        /// Excludes column token from multipart errors
        /// </summary>
        /// <param name="columnToken">column token</param>
        protected void AfterAddColumnError(Token columnToken)
        {
            // Tokens in this list are skipped by GenerateMultipartErrors, wherever in the walk
            // they were added, because that method runs only after the whole walk is done.
            m_multiPartErrorNotColumnTokens.Add(columnToken);
        }

        /// <summary>
        /// Check if table name is empty
        /// </summary>
        /// <param name="column">column which contains table</param>
        /// <returns>True if name is empty; false - if not</returns>
        protected bool CheckIfParentNameIsEmpty(ParsedColumn column)
        {
            // True only when a parent name object exists, its Name is empty and Typed is above
            // zero; a missing parent name gives false.
            var isParentNameEmpty = 
                    column.ParentName != null &&
                    string.IsNullOrEmpty(column.ParentName.Name) && 
                    (column.ParentName.Typed > 0);

            if (isParentNameEmpty)
            {
                // Star and ROWGUIDCOL columns get an immediate "no table name" error, and their
                // token is excluded from the multipart error so it is not reported twice.
                if (column.IsStar || column.IsRowGuidCol)
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORNOTABLENAMESPECIFIED, ParsedTreeHelper.GetTextWithoutComment(column.ColumnToken), column.ColumnToken));
                    AfterAddColumnError(column.ColumnToken);
                    return isParentNameEmpty;
                }

                // Other columns are only queued, once per token; the multipart error for them is
                // raised at the end of Check.
                if (!m_multipartErrorColumnTokens.Contains(column.ColumnToken))
                {
                    m_multipartErrorColumnTokens.Add(column.ColumnToken);
                }
            }

            return isParentNameEmpty;
        }

        /// <summary>
        /// Specific performs for initializing syntax column parser
        /// </summary>
        /// <param name="syntaxColumnParser">Syntax column parser class</param>
        protected virtual void InitialSpecificChecks(SyntaxColumnParser syntaxColumnParser) { }

        /// <summary>
        /// Check errors in parse tree
        /// </summary>
        /// <param name="metadataHelper">MetadataHelper instance</param>
        /// <returns>Result of check</returns>
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            MetadataHelper = metadataHelper;
            // Both lists are per check. Clearing them keeps tokens from an earlier Check from
            // producing or blocking errors now.
            m_multipartErrorColumnTokens.Clear();
            m_multiPartErrorNotColumnTokens.Clear();
            // Data sources answer name comparisons and lookups through their Source, so it must be
            // set before the parser uses them.
            foreach (var dataSource in m_dataSources)
            {
                dataSource.Source = metadataHelper;
            }

            // Each callback is tied to a clause or event the parser meets while walking. The
            // handlers add errors or update the clause state that the aggregate and union checks
            // read.
            var syntaxColumnParser = new SyntaxColumnParser(metadataHelper, m_dataSources, SelectColumnChecker.FindDefaultSchema(Token))
            {
                FoundUnionStatementEvent = FoundUnionStatement,
                ProcessOrderByColumnsInUnionEvent = ProcessOrderByColumnsInUnion,
                CheckOrderUnionColumnsEvent = CheckOrderUnionColumns,
                CheckOrderByColumnsForSelectDistinctEvent = CheckOrderByColumnsForSelectDistinct,
                CheckOrderByNumberColumnsEvent = CheckOrderByNumberColumns,
                AddOrderByExpressionEvent = AddOrderByExpression,
                CheckOrderByUniqueColumnsEvent = CheckOrderByUniqueColumns,
                CheckComputedColumnsEvent = CheckComputedColumns,
                CheckGroupByListLinksEvent = CheckGroupByListLinks,
                CheckAggregateOrSubqueryInGroupByEvent = CheckAggregateOrSubquery,
                NotArrangeStarColumnEvent = NotArrangeStarColumn,
                NotArrangeColumnEvent = NotArrangeColumn,
                CheckDataSourcesEvent = CheckDataSources
            };

            syntaxColumnParser.SetStartGroupByParsingEvent(StartGroupByParsing);
            syntaxColumnParser.SetFinishGroupByParsingEvent(FinishGroupByParsing);
            syntaxColumnParser.SetStartWhereParsingEvent(StartWhereParsing);
            syntaxColumnParser.SetFinishWhereParsingEvent(FinishWhereParsing);
            syntaxColumnParser.SetCheckOldJoinEvent(CheckOldJoin);
            syntaxColumnParser.SetStartJoinOnParsingEvent(StartJoinOnParsing);
            syntaxColumnParser.SetFinishJoinOnParsingEvent(FinishJoinOnParsing);
            // Using += keeps CheckDataSources as the first handler. Duplicate-alias checks
            // therefore run before the invalid-object check for each data-source list.
            syntaxColumnParser.CheckDataSourcesEvent += CheckInvalidDataSources;

            // Subclasses add their own hooks here. ProcessColumnEvent is assigned after this call,
            // so any value a subclass gives it is replaced.
            InitialSpecificChecks(syntaxColumnParser);
            syntaxColumnParser.ProcessColumnEvent = ProcessAddedColumns;

            // Every error except the multipart ones comes from the callbacks invoked during this
            // walk.
            syntaxColumnParser.ProcessColumns(Token.AsNonterminal);

            m_unionItem = null;

            // Runs after the walk, so exclusions added at any point during parsing take effect.
            GenerateMultipartErrors();

            CheckResult result;
            // Any database that could not be resolved makes the result a failure listing those
            // names; otherwise the result succeeds.
            if (m_notLoadedDatabases.Count > 0)
            {
                result = CheckResult.CreateFailedResult(m_notLoadedDatabases);
            }
            else
            {
                result = CheckResult.CreateSucceededResult();
            }
            // A new list replaces the one handed to the result, so this instance's next Check
            // starts empty and no longer adds names to the returned list.
            m_notLoadedDatabases = new List<string>();
            return result;
        }

        /// <summary>
        /// Records each ORDER BY expression, including non-null ones with no columns, for the
        /// uniqueness check. It also flags expressions built only from variables.
        /// </summary>
        private void AddOrderByExpression(NonterminalToken expression, List<ParsedColumn> expressionColumns)
        {
            if (expression != null)
            {
                m_orderByExpressions.Add(new OrderExpressionItem(expression, expressionColumns));
                if (IsOnlyVariables(expressionColumns))
                {
                    // Count after the add is the 1-based position of this expression, so a third
                    // ORDER BY item such as @x is reported as item 3.
                    AddError(new SyntaxError(Properties.Resource.ERRORVARIABLEINORDERBY, m_orderByExpressions.Count, expression));
                }
            }
        }

        /// <summary>
        /// Checks one function call or subquery token for aggregate misuse in the current clause.
        /// Tokens that are null or outside a query specification are ignored. A null ds is handled
        /// in the GROUP BY branch only, where the error is placed on the token's FROM keyword.
        /// </summary>
        private void CheckAggregateOrSubquery(DataSource ds, Token token)
        {
            if (token == null)
            {
                return;
            }

            if (!InSelectStatement(token))
            {
                return;
            }
                
            if (ds != null)
            {
                // An aggregate is reported when the WHERE clause of its data source's level is
                // being parsed.
                if (IsWhereParse(ds.Level) && IsAggregate(ds))
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORAGGREGATEINHAVING, token));
                }

                if (m_isJoinOnParse && IsAggregate(ds))
                {
                    var isInAggregate = false;
                    // An aggregate in JOIN ON is accepted only when its query specification
                    // follows an opening parenthesis and the enclosing join clause contains OUTER;
                    // in every other case it is reported.
                    var preToken = token.FindParent(SqlRules.query_specification).Previous;
                    if (preToken != null && preToken.Symbol.Index == SqlTokens.LEFT_PARENTHESIS)
                    {
                        if (token.FindParent(SqlRules.join_clause)?.AsNonterminal.FindToken(SqlTokens.OUTER) != null)
                        {
                            isInAggregate = true;
                        }
                    }
                    if (!isInAggregate)
                    {
                        AddError(new SyntaxError(Properties.Resource.ERRORAGGREGATEINJOINON, token));
                    }
                }
            }

            // add to group by parsing
            if (m_isGroupByParse)
            {
                // With no data source, the token is reported in GROUP BY at its FROM keyword, or
                // at its first non-comment terminal when it has no FROM.
                if (ds == null)
                {
                    var exToken = token.AsNonterminal.FindToken(SqlTokens.FROM) ?? token.AsNonterminal.LeftmostTerminalNonComment;
                    AddError(new SyntaxError(Properties.Resource.ERRORAGGREGATEINGROUPBY, exToken));
                    return;
                }

                if (IsAggregate(ds))
                {
                    // Aggregates inside a group_by_item node are left alone here; only those
                    // outside one are reported.
                    if (token.FindParent(SqlRules.group_by_item) != null)
                    {
                        return;
                    }
                    AddError(new SyntaxError(Properties.Resource.ERRORAGGREGATEINGROUPBY, token));
                }
            }
        }

        /// <summary>
        /// Each computed column inside a query specification must match some ORDER BY column by
        /// name. The first one that does not produces an error, and the method returns at once, so
        /// at most one error is raised per call.
        /// </summary>
        private void CheckComputedColumns(List<ParsedColumn> orderColumns, List<ParsedColumn> computedColumns)
        {
            foreach (var column in computedColumns)
            {
                if (!InSelectStatement(column.ColumnToken))
                {
                    continue;
                }

                var isFound = false;
                foreach (var orderColumn in orderColumns)
                {
                    if (column.EqualsByName(orderColumn))
                    {
                        isFound = true;
                        break;
                    }
                }
                if (!isFound)
                {
                    // The message depends only on how many computed columns there are, not on
                    // which one failed.
                    if (computedColumns.Count == 1)
                    {
                        AddError(new SyntaxError(Properties.Resource.ERRORCOMPUTEDBYSINGLECOLUMN, column.ColumnToken));
                        AfterAddColumnError(column.ColumnToken);
                        return;
                    }
                    AddError(new SyntaxError(Properties.Resource.ERRORCOMPUTEDBYCOLUMNS, column.ColumnToken));
                    AfterAddColumnError(column.ColumnToken);
                    return;
                }
            }
        }

        /// <summary>
        /// Looks for name and alias clashes among the data sources of one query specification, and
        /// underlines FROM or, if that is missing, the first terminal. Each pair is compared once,
        /// with j below i, and the first clash ends the method, so at most one such error is raised
        /// per call.
        /// </summary>
        private void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            if (dataSources.Count > 1)
            {
                var underlineToken = querySpecification.AsNonterminal.FindTokenNonRecursive(SqlTokens.FROM) ??
                                     querySpecification.AsNonterminal.LeftmostTerminalNonComment;
                for (var i = 0; i < dataSources.Count; i++)
                {
                    var ds = dataSources[i];
                    for (var j = 0; j < i; j++)
                    {
                        // Only sources at the same select level are compared, so a nested select
                        // may reuse an outer name or alias.
                        if (ds.Level == dataSources[j].Level)
                        {
                            string name;
                            ObjectName alias;
                            // Checks run in priority order: same name and same alias first, then a
                            // shared alias when the earlier source has fewer than two aliases,
                            // then identical sources where neither has an alias.
                            if (ds.EqualByNameAndAlias(dataSources[j], out name, out alias))
                            {
                                AddError(new SyntaxError(Properties.Resource.ERRORDSNAMEDUPLICATEALIAS, name, alias, underlineToken));
                                return;
                            }
                            if (ds.EqualByAlias(dataSources[j], out name) && dataSources[j].Aliases.Count < 2)
                            {
                                AddError(new SyntaxError(Properties.Resource.ERRORDOUBLEALIAS, name, underlineToken));
                                return;
                            }
                            if (ds.Equals(dataSources[j]) && ds.Aliases.Count == 0 &&
                                dataSources[j].Aliases.Count == 0)
                            {
                                AddError(new SyntaxError(Properties.Resource.ERRORDOUBLEDS, ds, dataSources[j], underlineToken));
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void CheckGroupByListLinks(List<ParsedColumn> groupByColumns, Token groupToken)
        {
            // Reports GROUP BY lists made only of value items, e.g. GROUP BY 1, 2; a single
            // non-value item, as in GROUP BY 1, col, returns at once without an error.
            if (groupByColumns.Count > 0 && groupToken is NonterminalToken)
            {
                var containValue = false;
                foreach (var groupByColumn in groupByColumns)
                {
                    if (groupByColumn is ValueColumn)
                    {
                        containValue = true;
                    }
                    else
                    {
                        return;
                    }
                }
                if (containValue)
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORGROUPBYLINKS, groupToken.AsNonterminal.LeftmostTerminalNonComment));
                }
            }
        }

        /// <summary>
        /// Reports data sources that metadata could not resolve and records their databases. It
        /// does nothing while MetadataHelper is null.
        /// </summary>
        private void CheckInvalidDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            if (MetadataHelper != null)
            {
                foreach (var dataSource in dataSources)
                {
                    // The last identifier in the name is compared case-insensitively with the
                    // method names that MetadataHelper lists for the xml type; a match skips this
                    // source.
                    var methodName = dataSource.NameToken?.AsNonterminal.FindTokens(SqlTokens.IDENTIFIER);
                    if(methodName?.Count > 0)
                    {
                        var method = methodName.Last();
                        if (DataTypesObjectMethodsHelper.GetMethodsByType("xml", MetadataHelper.Description).Any(method1 => method1.ToLower() == method.Text.ToLower()))
                        {
                            continue;
                        }
                    }

                    // Names starting with "##" are skipped before any resolution test.
                    if(dataSource.NameToken != null && dataSource.NameToken.Text.StartsWith("##"))
                    {
                        continue;
                    }

                    // A source is reported only if it has no object reference, is not an alias
                    // source and has a name token. Its database, when one is given, is recorded so
                    // that Check fails.
                    if (dataSource.ObjRef == null && !dataSource.IsAliasSource && dataSource.NameToken != null)
                    {
                        if (!string.IsNullOrEmpty(dataSource.DatabaseName))
                        {
                            AddNotLoadedDatabase(dataSource.DatabaseName);
                        }

                        AddError(new SyntaxError(Properties.Resource.ERRORINVALIDOBJECTNAME, dataSource.GetText(), dataSource.NameToken));
                    }
                }
            }
        }

        /// <summary>
        /// Flags an old-style join expression when every column in it is a value, and also when the
        /// list is empty, because isValue starts true.
        /// </summary>
        private void CheckOldJoin(List<ParsedColumn> joinExpressionColumns, Token expressionToken)
        {
            var isValue = true;
            if (joinExpressionColumns.Count > 0)
            {
                foreach (var column in joinExpressionColumns)
                {
                    if (!(column is ValueColumn))
                    {
                        isValue = false;
                    }
                }
            }
            if (isValue)
            {
                AddError(new SyntaxError(Properties.Resource.ERROROLDJOINEXPRESSION, expressionToken));
            }
        }

        /// <summary>
        /// Used by the DISTINCT check: an ORDER BY column passes on a full-name match, or when a
        /// star's table holds a column with that name.
        /// </summary>
        private static bool CheckOrderByColumnByName(IEnumerable<ParsedColumn> selectColumns, ParsedColumn orderColumn)
        {
            foreach (var selectColumn in selectColumns)
            {
                if (orderColumn.EqualsByFullName(selectColumn))
                {
                    return true;
                }
                if (selectColumn.IsStar && selectColumn.Parent.Columns.Data.Any(orderColumn.EqualsByName))
                {
                    return true;
                }
            }
            return false;
        }

        private void CheckOrderByColumnsForSelectDistinct(List<ParsedColumn> selectColumns,
            List<ParsedColumn> orderColumns)
        {
            // Example: SELECT DISTINCT a, b ... ORDER BY 3 gives a count of 2, so 3 is reported.
            // ORDER BY c is reported when no select column or star table matches it.
            var selectCount = GetCountColumnsWithStar(selectColumns);
            foreach (var column in orderColumns)
            {
                if ((column is ValueColumn valueColumn && (valueColumn.Value < 1 || valueColumn.Value > selectCount)) ||
                    column is ValueColumn == false && !CheckOrderByColumnByName(selectColumns, column))
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORDISTINCTORDERBY, column.ColumnToken));
                }
            }
        }

        private void CheckOrderByNumberColumns(List<ParsedColumn> selectColumns, List<ParsedColumn> orderByColumns)
        {
            // The count stays null when a star's table is unknown or has no columns, since the
            // real number of select columns is then unknown.
            int? columnsCount = null;
            if (!HasUnknownColumnsNumber(selectColumns))
            {
                columnsCount = GetCountColumnsWithStar(selectColumns);
            }

            // Applies only when ORDER BY has exactly one item and it is a number. Zero or a
            // negative number is always reported, while a number above the count is reported only
            // when the count is known. Example: ORDER BY 5 after SELECT * from an unresolved table
            // is not reported.
            if (orderByColumns.Count == 1 && orderByColumns[0] is ValueColumn valueColumn)
            {
                var value = valueColumn.Value;
                if (value <= 0 || columnsCount.HasValue && value > columnsCount.Value)
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORORDERCOLUMNNUMBER, valueColumn.Value, valueColumn.ColumnToken));
                }
            }
        }

        /// <summary>
        /// Reports ORDER BY expressions that repeat an earlier one, either by identical text or by
        /// naming the same 1-based select position. Example: SELECT a, b ... ORDER BY b, 2 maps b
        /// to position 2 and records it, so 2 is then reported as a duplicate.
        /// </summary>
        private void CheckOrderByUniqueColumns(List<ParsedColumn> selectColumns)
        {
            var assignedColumns = new List<int>();
            for (var i = 0; i < m_orderByExpressions.Count; i++)
            {
                var errorFound = false;
                var orderExpression = m_orderByExpressions[i];
                // Text comparison runs against every earlier expression; position tracking applies
                // only to expressions with a single column.
                for (var j = 0; j < i; j++)
                {
                    if (orderExpression.EqualsByText(m_orderByExpressions[j], MetadataHelper))
                    {
                        errorFound = true;
                        break;
                    }
                }
                if (!errorFound)
                {
                    var orderColumns = orderExpression.Columns;
                    if (orderColumns.Count == 1)
                    {
                        var orderColumn = orderColumns[0];
                        if (orderColumn is ValueColumn intColumn)
                        {
                            errorFound = assignedColumns.Contains(intColumn.Value);
                            if (!errorFound)
                            {
                                assignedColumns.Add(intColumn.Value);
                            }
                        }
                        else
                        {
                            // Non-numeric columns are turned into their position in the
                            // star-expanded select list. A -1 result (not found) is never
                            // recorded, so it cannot cause a duplicate error.
                            var n = GetNumberColumnInList(selectColumns, orderColumn);
                            errorFound = assignedColumns.Contains(n);
                            if (!errorFound && n > 0)
                            {
                                assignedColumns.Add(n);
                            }
                        }
                    }
                }
                if (errorFound)
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORUNIQUEORDERCOLUMN, orderExpression.ExpressionToken));
                }
            }
            // Clearing here ends the expression list for this statement, so the next statement's
            // ORDER BY starts fresh.
            m_orderByExpressions.Clear();
        }

        private void CheckOrderUnionColumns()
        {
            // IsProcessed keeps a union from being evaluated again until
            // ProcessOrderByColumnsInUnion adds more columns. At most one union ORDER BY error is
            // raised per evaluation.
            if (m_unionItem != null && !m_unionItem.IsProcessed)
            {
                var errorColumn = m_unionItem.FindErrorColumn();
                m_unionItem.IsProcessed = true;
                if (errorColumn != null)
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORORDERBYUNIONCOLUMN, errorColumn));
                }
            }
        }

        private void FinishGroupByParsing()
        {
            m_isGroupByParse = false;
        }
        private void FinishJoinOnParsing()
        {
            m_isJoinOnParse = false;
        }

        private void FinishWhereParsing(long level)
        {
            // Remove takes out only one occurrence, so a level entered twice stays open until it
            // has been finished twice.
            if (m_whereParseLevels.Contains(level))
            {
                m_whereParseLevels.Remove(level);
            }
        }

        /// <summary>
        /// Check union statement, which is need for checking "ORDER BY" columns
        /// </summary>
        /// <param name="level">Current level</param>
        private void FoundUnionStatement(long level)
        {
            // Only the first union seen in a Check creates the item, and its level is used for all
            // later additions.
            if (m_unionItem == null)
            {
                m_unionItem = new UnionItem(level);
            }
        }

        /// <summary>
        /// Generates multipart error
        /// </summary>
        private void GenerateMultipartErrors()
        {
            // Each queued token yields one error unless another error excluded it during the walk.
            foreach (var column in m_multipartErrorColumnTokens)
            {
                if (!m_multiPartErrorNotColumnTokens.Contains(column))
                {
                    AddError(new SyntaxError(Properties.Resource.ERRORCOLUMNNOTARRANGE, ParsedTreeHelper.GetTextWithoutComment(column), column));
                }
            }
        }

        /// <summary>
        /// Counts select items with each star expanded to its table's column count; a star with no
        /// table adds nothing. Example: t.*, x with t having 3 columns gives 4.
        /// </summary>
        private static int GetCountColumnsWithStar(IEnumerable<ParsedColumn> columns)
        {
            var selectCount = 0;
            foreach (var column in columns)
            {
                if (column.IsStar)
                {
                    if (column.Parent != null)
                    {
                        selectCount += column.Parent.Columns.Count;
                    }
                }
                else
                {
                    selectCount++;
                }
            }
            return selectCount;
        }

        /// <summary>
        /// Returns the 1-based position of a column in the star-expanded list, or -1. A star
        /// without a table takes one position. Example: [a, t.* (c1, c2), b] gives a=1, c1=2, c2=3,
        /// b=4.
        /// </summary>
        private static int GetNumberColumnInList(IList<ParsedColumn> columns, ParsedColumn currentColumn)
        {
            var i = 1;
            for (var index = 0; index < columns.Count; index++)
            {
                var column = columns[index];
                if (column.IsStar)
                {
                    if (column.Parent != null)
                    {
                        foreach (var field in column.Parent.Columns.Data)
                        {
                            if (currentColumn.EqualsByFullName(field, column.Parent))
                            {
                                return i;
                            }
                            i++;
                        }
                    }
                    else
                    {
                        i++;
                    }
                    continue;
                }
                if (currentColumn.EqualsByFullName(column))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        private static bool HasUnknownColumnsNumber(IEnumerable<ParsedColumn> selectColumn)
        {
            foreach (var column in selectColumn)
            {
                // The number is unknown if a "*" column has no table or its table lists no
                // columns.
                if (column.ColumnName == "*" && 
                    (column.Parent == null || column.Parent.Columns.Count == 0))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool InSelectStatement(Token token)
        {
            return token?.FindParent(SqlRules.query_specification) != null;
        }

        /// <summary>
        /// Tells whether a call target is an aggregate. An unqualified name is first checked
        /// against the system aggregates, then the metadata is searched for an aggregate object.
        /// </summary>
        private bool IsAggregate(ObjectName datasource)
        {
            if (datasource == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(datasource.ServerName) && 
                string.IsNullOrEmpty(datasource.DatabaseName) && 
                string.IsNullOrEmpty(datasource.SchemaName) && 
                RefactorHelper.IsSystemAggregate(datasource.Name))
            {
                return true;
            }
            if (MetadataHelper.FindObject(datasource, SelsaRen.Common.Refactoring.Enums.SqlTypes.Aggregate) != null)
            {
                return true;
            }
            // If the lookup fails for a name with a database, that database is recorded as not
            // loaded, so the check can fail as a side effect.
            if (!string.IsNullOrEmpty(datasource.DatabaseName))
            {
                AddNotLoadedDatabase(datasource.DatabaseName);
            }
            return false;
        }

        private static bool IsOnlyVariables(IEnumerable<ParsedColumn> expressionColumns)
        {
            var hasVariables = false;
            var hasColumnsOrValues = false;
            foreach (var column in expressionColumns)
            {
                if (column is VariableColumn)
                {
                    hasVariables = true;
                }
                else if (!(column is ValueColumn))
                {
                    hasColumnsOrValues = true;
                }
            }
            if (hasVariables && !hasColumnsOrValues)
            {
                return true;
            }
            return false;
        }

        private static bool IsSystemFunction(string columnName)
        {
            return s_systemFunctions.Any(systemFunction => string.Equals(columnName, systemFunction, StringComparison.OrdinalIgnoreCase));
        }

        private bool IsWhereParse(long level)
        {
            return m_whereParseLevels.Contains(level);
        }

        /// <summary>
        /// Deals with a column whose table could not be resolved. It checks geography/geometry
        /// static method calls and otherwise queues the token for the multipart error. Tokens
        /// outside a select, NOT tokens and search-condition tokens are ignored.
        /// </summary>
        private void NotArrangeColumn(ParsedColumn column)
        {
            var columnToken = column.ColumnToken;
            if (columnToken == null || column.ParentName == null)
            {
                return;
            }

            if (!InSelectStatement(columnToken))
            {
                return;
            }
            if (column.ColumnToken.Symbol.Index == SqlTokens.NOT)
            {
                return;
            }
            if(columnToken.Symbol.Index == SqlTokens.SEARCH_condition)
            {
                return;
            }

            // A type::method call is recognised by a double-colon token together with an
            // identifier inside the column token.
            var schemaToken = columnToken.AsNonterminal.FindToken(SqlTokens.DOUBLE_COLON);
            var methodNameToken = columnToken.AsNonterminal.FindToken(SqlTokens.IDENTIFIER);

            if (schemaToken != null && methodNameToken != null)
            {
                if(schemaToken.Text == "geography::" || schemaToken.Text == "geometry::")
                {
                    var methodName = StringHelper.UnquoteObjectName(methodNameToken.Text);
                    var methodFound = false;

                    // The method is searched in every data type's per-version lists. Finding it in
                    // a version the server supports ends the method.
                    foreach (var dataTypeKey in DataTypesMethods.Methods.Values)
                    {
                        foreach (var version in dataTypeKey)
                        {
                            // The binary search uses MetadataHelper as its comparer, so the match
                            // follows the metadata's string comparison.
                            if (version.Value.BinarySearch(methodName, MetadataHelper) >= 0)
                            {
                                methodFound = true;
                                if (MetadataHelper.ServerVersion >= version.Key)
                                {
                                    // A supported method passed to CONCAT is reported as an
                                    // implicit conversion to varchar, naming the type without its
                                    // "::".
                                    var concatToken = ((Token) columnToken.AsNonterminal).FindParent(SqlRules.scalar_function_name_sp)?.AsNonterminal.FindToken(SqlTokens.non_reserved_keyword);
                                    if(concatToken != null && concatToken.Text.ToLower() == "concat")
                                    {
                                        AddError(new SyntaxError(Properties.Resource.ERROR_IMPLICIT_CONVERSION_TO_VARCHAR,
                                                StringHelper.UnquoteObjectName(schemaToken.Text).Replace("::", string.Empty),
                                                columnToken));
                                    }
                                    return;
                                }
                            }
                        }
                    }

                    // The method is "not supported" if it exists only for newer server versions,
                    // and "not recognized" if it exists nowhere. Either way the method goes on to
                    // the multipart queue below.
                    if (methodFound)
                    {
                        AddError(new SyntaxError(Properties.Resource.ERROR_METHOD_NOT_SUPPORTED,
                                ParsedTreeHelper.GetTextWithoutComment(columnToken),
                                columnToken));
                    }
                    else
                    {
                        AddError(new SyntaxError(Properties.Resource.ERROR_METHOD_NOT_RECOGNIZED,
                                ParsedTreeHelper.GetTextWithoutComment(columnToken),
                                columnToken));
                    }
                }
            }

            if (IsSystemFunction(column.ColumnName))
            {
                return;
            }

            // Queued only when no table was resolved, the token is not already queued and the
            // column name is not the literal "expression".
            if (column.Parent == null && !m_multipartErrorColumnTokens.Contains(columnToken) && !string.Equals(column.ColumnName, "expression", StringComparison.Ordinal))
            {
                m_multipartErrorColumnTokens.Add(columnToken);
            }
        }

        /// <summary>
        /// Reports a star column whose table prefix fails to resolve, naming the prefix, and
        /// excludes the token from the later multipart error.
        /// </summary>
        private void NotArrangeStarColumn(ParsedColumn column)
        {
            if (!InSelectStatement(column.ColumnToken))
            {
                return;
            }

            AddError(new SyntaxError(Properties.Resource.ERRORCOLUMNPREFIX, column.ParentName.Name, column.ColumnToken));
            AfterAddColumnError(column.ColumnToken);
        }

        /// <summary>
        /// Called after adding column
        /// </summary>
        /// <param name="statementToken">parent statement token</param>
        /// <param name="column">added column</param>
        /// <param name="ds">datasource which corresponds to added column</param>
        private void ProcessAddedColumns(NonterminalToken statementToken, ParsedColumn column, DataSource ds)
        {
            // Columns outside a select are ignored.
            if (!InSelectStatement(column.ColumnToken))
            {
                return;
            }

            // Columns whose parent name is not empty are excluded from the multipart error,
            // whatever NotArrangeColumn queued for them.
            if (!CheckIfParentNameIsEmpty(column))
            {
                AfterAddColumnError(column.ColumnToken);
            }
        }

        /// <summary>
        /// Processes "Order by" list in union statement
        /// </summary>
        /// <param name="level">Current level</param>
        /// <param name="selectColumns">List of select columns</param>
        /// <param name="orderByColumns">List of top level order by columns</param>
        private void ProcessOrderByColumnsInUnion(long level, List<ParsedColumn> selectColumns, List<KeyValuePair<Token, List<ParsedColumn>>> orderByColumns)
        {
            // New branch data makes the union unprocessed again, so the next
            // CheckOrderUnionColumns call evaluates it once more.
            if (m_unionItem != null)
            {
                m_unionItem.AddSelectColumns(selectColumns);
                m_unionItem.AddOrderColumns(orderByColumns);
                m_unionItem.IsProcessed = false;
            }

            // Also reports ORDER BY expressions over geometry or geography columns, whose types
            // are read from the resolved table's metadata.
            foreach (var pair in orderByColumns)
            {
                foreach (var column in pair.Value)
                {
                    if (column.Parent != null)
                    {
                        var columnItem = column.Parent.ObjRef?.Columns.Find(item => column.Source.EqualsString(item.Name, column.ColumnName));

                        if (columnItem != null)
                        {
                            var columnType = StringHelper.UnquoteObjectName(columnItem.ColumnType);
                            if (string.Equals(columnType, "geometry") || string.Equals(columnType, "geography"))
                            {
                                AddError(new SyntaxError(Properties.Resource.ERROR_NOT_COMPARABLE_TYPE,
                                    columnType,
                                    pair.Key));
                                // The break leaves only the current expression's column loop, so
                                // each expression is reported at most once and later expressions
                                // are still checked.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flag, which parsing is in group by statement
        /// </summary>
        private void StartGroupByParsing()
        {
            m_isGroupByParse = true;
        }

        private void StartJoinOnParsing()
        {
            m_isJoinOnParse = true;
        }

        private void StartWhereParsing(long level)
        {
            // Opened levels stay listed until FinishWhereParsing removes them, which lets
            // IsWhereParse recognise aggregates in WHERE at that level.
            m_whereParseLevels.Add(level);
        }

        #endregion
    }
}
