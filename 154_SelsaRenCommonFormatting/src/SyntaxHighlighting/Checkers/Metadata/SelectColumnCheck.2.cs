/*
 * Checks the columns and data sources of a SELECT token against database metadata and records a
 * SyntaxError for each problem it finds. Check builds a SyntaxColumnParser, attaches private
 * callbacks to its events, and runs it over the token, so the callbacks are invoked as the parser
 * reaches union parts, ORDER BY, GROUP BY, WHERE, JOIN ON and data-source lists. The callbacks
 * share instance state that tells them where the parser is: GROUP BY and JOIN ON flags, a list of
 * WHERE levels, the collected ORDER BY expressions and one UnionItem. Column tokens without a
 * resolved table are collected during the parse and reported only after it, except tokens already
 * covered by another error. Databases that are named but could not be found are gathered and
 * returned as a failed CheckResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Each Check call reuses the same instance. Per-parse state is reset either at the start of
    /// Check or when the matching callback finishes, so callbacks may rely only on what the parser
    /// has fed them during the current run.
    /// </summary>
    internal class SelectColumnCheck : TokenCheck
    {
        /// <summary>
        /// Holds the select lists and ORDER BY expressions of one union, so every SELECT in it can
        /// be matched against the shared ORDER BY. It is created by FoundUnionStatement, filled by
        /// ProcessOrderByColumnsInUnion and evaluated by CheckOrderUnionColumns.
        /// </summary>
        private class UnionItem
        {
            /// <summary>
            /// Select level of the union's first statement. ORDER BY expressions that use a column
            /// from a lower level are not collected.
            /// </summary>
            private readonly long m_level;
            /// <summary>
            /// Cleared whenever new columns are added and set once FindErrorColumn has run, so each
            /// batch of columns is evaluated only once.
            /// </summary>
            private bool m_isProcessed;

            /// <summary>
            /// One inner list per SELECT of the union, in the order the parser reported them.
            /// FindErrorColumn treats the first list differently from the rest.
            /// </summary>
            private readonly List<List<ParsedColumn>> m_selectColumns = new List<List<ParsedColumn>>();
            private readonly List<OrderExpressionItem> m_orderColumns = new List<OrderExpressionItem>();

            public UnionItem(long level)
            {
                m_level = level;
            }

            public bool IsProcessed
            {
                get { return m_isProcessed; }
                set { m_isProcessed = value; }
            }

            /// <summary>
            /// Keeps only columns flagged IsSourceColumn, so ordinal limits and name matches later
            /// use only those entries. An input with no such columns still adds an empty list for
            /// that SELECT.
            /// </summary>
            internal void AddSelectColumns(IEnumerable<ParsedColumn> columns)
            {
                var columnList = new List<ParsedColumn>();

                foreach (var selectColumn in columns)
                {
                    if (selectColumn.IsSourceColumn)
                    {
                        columnList.Add(selectColumn);
                    }
                }

                m_selectColumns.Add(columnList);
            }

            /// <summary>
            /// Each pair is an ORDER BY expression token and the columns found inside it. The
            /// expression token is cast with as, so a token that is not a NonterminalToken is
            /// stored as null.
            /// </summary>
            internal void AddOrderColumns(IEnumerable<KeyValuePair<Token, List<ParsedColumn>>> columns)
            {
                foreach (KeyValuePair<Token, List<ParsedColumn>> orderByPair in columns)
                {
                    foreach (ParsedColumn orderColumn in orderByPair.Value)
                    {
                        // The first column below the union's level ends the whole method, not just
                        // this expression, so that expression and all later ones are left out.
                        if (orderColumn.SelectLevel < m_level)
                        {
                            return;
                        }
                    }

                    m_orderColumns.Add(new OrderExpressionItem((orderByPair.Key as NonterminalToken), orderByPair.Value));
                }
            }

            /// <summary>
            /// Returns the first ORDER BY column that cannot be matched in some SELECT of the
            /// union, or null when all can be matched. For each select list, each collected
            /// expression is checked, and only the first failing column is returned.
            /// </summary>
            internal Token FindErrorColumn()
            {
                var firstSelect = true;

                foreach (List<ParsedColumn> selectColumnList in m_selectColumns)
                {
                    // Width of this SELECT with each star expanded to the column count of its
                    // table. It is the upper bound for ordinal ORDER BY items; for example, a, t.*
                    // with t having 3 columns gives 4.
                    int countStar = GetCountColumnsWithStar(selectColumnList);

                    foreach (OrderExpressionItem orderExpressionItem in m_orderColumns)
                    {
                        bool isColumn = false;
                        // if the select use as order column the two statements are equals
                        foreach (ParsedColumn selectColumn in selectColumnList)
                        {
                            if ((selectColumn.ColumnToken != null)
                                && (selectColumn.Source != null)
                                && selectColumn.Source.EqualsString(selectColumn.ColumnToken.Text, orderExpressionItem.ExpressionToken.Text))
                            {
                                isColumn = true;
                                break;
                            }
                        }
                        // The whole expression did not match a select item, so each column inside
                        // it must match on its own.
                        if (!isColumn)
                        {
                            foreach (ParsedColumn orderColumn in orderExpressionItem.Columns)
                            {
                                if (orderColumn is ValueColumn valueOrderColumn)
                                {
                                    // Ordinals are 1-based. With countStar 4, ORDER BY 4 passes
                                    // and ORDER BY 0 or 5 falls through and is returned as the
                                    // error column.
                                    if (valueOrderColumn.Value > 0 && valueOrderColumn.Value <= countStar)
                                    {
                                        continue;
                                    }
                                }
                                else if (CheckOrderByColumnByName(selectColumnList, orderColumn, firstSelect))
                                {
                                    continue;
                                }

                                // the order by column isn't in select
                                return orderColumn.ColumnToken;
                            }
                        }
                    }

                    // Only the first SELECT of the union requires a name match. Later lists are
                    // checked with the looser rule in CheckOrderByColumnByName.
                    firstSelect = false;
                }

                return null;
            }

            /// <summary>
            /// For the first SELECT, the order column must match a select column by name, or a
            /// column of a star's table. For later SELECTs, any non-star column sets isFound, so
            /// the result is false only when the list is empty or contains only stars whose tables
            /// lack the name.
            /// </summary>
            private static bool CheckOrderByColumnByName(IEnumerable<ParsedColumn> selectColumnList, ParsedColumn orderColumn, bool firstSelect)
            {
                bool isFound = false;
                foreach (ParsedColumn selectColumn in selectColumnList)
                {
                    if (firstSelect)
                    {
                        if (orderColumn.EqualsByName(selectColumn))
                        {
                            isFound = true;
                            break;
                        }
                    }
                    else
                    {
                        isFound = true;
                    }

                    // A star decides the result from its table's full column list and replaces the
                    // outcome of the name test above for this entry.
                    if (selectColumn.IsStar)
                    {
                        isFound = selectColumn.Parent.Columns.Data.Any(orderColumn.EqualsByName);
                    }

                    if (isFound)
                    {
                        break;
                    }
                }

                return isFound;
            }
        }

        /// <summary>
        /// Stores one ORDER BY expression with its comment-free text. The text lets duplicate
        /// expressions be detected even when their comments or token objects differ.
        /// </summary>
        private class OrderExpressionItem
        {
            private readonly string m_expressionText;
            private readonly NonterminalToken m_expressionToken;
            private readonly List<ParsedColumn> m_columns;

            internal OrderExpressionItem(NonterminalToken expressionToken, List<ParsedColumn> columns)
            {
                m_expressionToken = expressionToken;
                // The text is computed once here, so later comparisons in EqualsByText do not walk
                // the token tree again.
                m_expressionText = ParsedTreeHelper.GetTextWithoutComment(expressionToken, 0);
                m_columns = columns;
            }

            internal NonterminalToken ExpressionToken
            {
                get{ return m_expressionToken; }
            }

            internal List<ParsedColumn> Columns
            {
                get { return m_columns; }
            }

            private string ExpressionText
            {
                get { return m_expressionText; }
            }

            /// <summary>
            /// Compares comment-free texts with the metadata helper's string comparison. A null
            /// argument gives false rather than an exception.
            /// </summary>
            internal bool EqualsByText(OrderExpressionItem expression, MetadataHelper metadataHelper)
            {
                return expression != null && 
                    metadataHelper.EqualsString(expression.ExpressionText, ExpressionText);
            }
        }

        private readonly List<DataSource> m_dataSources;
        /// <summary>
        /// Tokens that already have their own error. GenerateMultipartErrors skips them so a column
        /// is not reported twice. It is protected so subclasses can add to it through
        /// AfterAddColumnError.
        /// </summary>
        protected readonly List<Token> m_multiPartErrorNotColumnTokens = new List<Token>();

        /// <summary>
        /// Column tokens without a resolved table, collected while parsing and reported only after
        /// the parse finishes. Entries are kept unique with Contains checks before each Add.
        /// </summary>
        private readonly List<Token> m_multipartErrorColumnTokens = new List<Token>();
        /// <summary>
        /// Levels whose WHERE clause is currently being parsed. An aggregate is treated as being in
        /// WHERE only when its data source's level is in this list.
        /// </summary>
        private readonly List<long> m_whereParseLevels = new List<long>();

        /// <summary>
        /// Names that NotArrangeColumn accepts without a resolved table, matched
        /// case-insensitively.
        /// </summary>
        private static readonly List<string> s_systemFunctions = new List<string>
        {
            "SYSTEM_USER",
        };

        /// <summary>
        /// Null until the parser reports a union. Only the first union found in a Check call
        /// creates it, and Check resets it after the parse.
        /// </summary>
        private SelectColumnCheck.UnionItem m_unionItem;
        /// <summary>
        /// ORDER BY expressions collected by AddOrderByExpression. CheckOrderByUniqueColumns
        /// consumes and clears them, so each ORDER BY is checked separately.
        /// </summary>
        private readonly List<OrderExpressionItem> m_orderByExpressions = new List<OrderExpressionItem>();
        /// <summary>
        /// A plain flag rather than a level list, so a nested start/finish pair ends the flag for
        /// the outer clause as well.
        /// </summary>
        private bool m_isGroupByParse;
        private bool m_isJoinOnParse;
        private MetadataHelper m_metadataHelper;

        /// <summary>
        /// Kept sorted and free of case-insensitive duplicates by AddNotLoadedDatabase. It is
        /// filled by both the data-source checks and IsAggregate.
        /// </summary>
        private List<string> m_notLoadedDatabases = new List<string>();

        internal SelectColumnCheck(Token token, Location baseLocation, IEnumerable<DataSource> dataSources)
            : base(token, baseLocation)
        {
            // The sources are copied into a new list, so later changes to the caller's sequence do
            // not affect this check.
            m_dataSources = new List<DataSource>(dataSources);
        }

        internal MetadataHelper MetadataHelper
        {
            get { return m_metadataHelper; }
        }

        /// <summary>
        /// Runs a full parse and returns a failed result that lists databases not found, or a
        /// succeeded result when there are none. Syntax errors are recorded through AddError and do
        /// not change the result.
        /// </summary>
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            m_metadataHelper = metadataHelper;
            m_multipartErrorColumnTokens.Clear();
            m_multiPartErrorNotColumnTokens.Clear();

            foreach (DataSource ds in m_dataSources)
            {
                // Every data source gets the current metadata helper before parsing, so name
                // comparisons and lookups during the parse use this call's metadata.
                ds.Source = metadataHelper;
            }

            // The default schema found for the statement token is passed in, so the parser can
            // resolve names that have no schema.
            var syntaxColumnParser = new SyntaxColumnParser(metadataHelper, m_dataSources, SelectColumnChecker.FindDefaultSchema(Token));

            syntaxColumnParser.FoundUnionStatementEvent = FoundUnionStatement;
            syntaxColumnParser.ProcessOrderByColumnsInUnionEvent = ProcessOrderByColumnsInUnion;
            syntaxColumnParser.CheckOrderUnionColumnsEvent = CheckOrderUnionColumns;
            syntaxColumnParser.CheckOrderByColumnsForSelectDistinctEvent = CheckOrderByColumnsForSelectDistinct;
            syntaxColumnParser.CheckOrderByNumberColumnsEvent = CheckOrderByNumberColumns;
            syntaxColumnParser.AddOrderByExpressionEvent = AddOrderByExpression;
            syntaxColumnParser.CheckOrderByUniqueColumnsEvent = CheckOrderByUniqueColumns;
            syntaxColumnParser.CheckComputedColumnsEvent = CheckComputedColumns;
            syntaxColumnParser.CheckGroupByListLinksEvent = CheckGroupByListLinks;
            syntaxColumnParser.SetStartGroupByParsingEvent(StartGroupByParsing);
            syntaxColumnParser.SetFinishGroupByParsingEvent(FinishGroupByParsing);
            syntaxColumnParser.CheckAggregateOrSubqueryInGroupByEvent = CheckAggregateOrSubquery;
            syntaxColumnParser.SetStartWhereParsingEvent(StartWhereParsing);
            syntaxColumnParser.SetFinishWhereParsingEvent(FinishWhereParsing);
            syntaxColumnParser.NotArrangeStarColumnEvent = NotArrangeStarColumn;
            syntaxColumnParser.NotArrangeColumnEvent = NotArrangeColumn;
            syntaxColumnParser.SetCheckOldJoinEvent(CheckOldJoin);
            syntaxColumnParser.SetStartJoinOnParsingEvent(StartJoinOnParsing);
            syntaxColumnParser.SetFinishJoinOnParsingEvent(FinishJoinOnParsing);
            syntaxColumnParser.CheckDataSourcesEvent = CheckDataSources;
            // += keeps CheckDataSources attached, so for each data-source list the duplicate
            // checks run first and then the invalid-object checks.
            syntaxColumnParser.CheckDataSourcesEvent += CheckInvalidDataSources;

            // Subclass hook for attaching extra callbacks. It runs after the standard events are
            // set but before the parse starts.
            InitialSpecificChecks(syntaxColumnParser);
            // ProcessColumnEvent is assigned after the hook, so this handler replaces any handler
            // the hook assigned to that event.
            syntaxColumnParser.ProcessColumnEvent = ProcessAddedColumns;
            syntaxColumnParser.ProcessColumns(Token.AsNonterminal);

            // Clears the union state so the next Check call starts without columns left over from
            // this parse.
            m_unionItem = null;

            // Must run after ProcessColumns. Tokens marked by AfterAddColumnError at any point
            // during the parse are then already known and can be skipped.
            GenerateMultipartErrors();

            CheckResult result;
            if (m_notLoadedDatabases.Count > 0)
            {
                result = CheckResult.CreateFailedResult(m_notLoadedDatabases);
            }
            else
            {
                result = CheckResult.CreateSucceededResult();
            }
            // A new list is created after the result is built, so this instance never changes the
            // list passed to the result, and the next call starts empty.
            m_notLoadedDatabases = new List<string>();
            return result;
        }

        /// <summary>
        /// The order column matches if its full name equals a select column, or if a star's table
        /// has a column with the same name. This is stricter than UnionItem's check because full
        /// names are compared.
        /// </summary>
        private static bool CheckOrderByColumnByName(IEnumerable<ParsedColumn> selectColumns, ParsedColumn orderColumn)
        {
            foreach (ParsedColumn selectColumn in selectColumns)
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

        /// <summary>
        /// Only the outermost union level is kept. A union found later in the same parse does not
        /// replace it.
        /// </summary>
        private void FoundUnionStatement(long level)
        {
            if (m_unionItem == null)
            {
                m_unionItem = new UnionItem(level);
            }
        }

        /// <summary>
        /// Adds the SELECT's columns to the union state when a union exists. Independently of that,
        /// it reports ORDER BY expressions that use a geometry or geography column.
        /// </summary>
        private void ProcessOrderByColumnsInUnion(long level, List<ParsedColumn> selectColumns, List<KeyValuePair<Token, List<ParsedColumn>>> orderByColumns)
        {
            if (m_unionItem != null)
            {
                m_unionItem.AddSelectColumns(selectColumns);
                m_unionItem.AddOrderColumns(orderByColumns);
                // New columns need a fresh evaluation, so the processed mark is cleared for
                // CheckOrderUnionColumns.
                m_unionItem.IsProcessed = false;
            }

            // for columns in order by for nvarchar check is is comparable
            foreach (KeyValuePair<Token, List<ParsedColumn>> orderByPair in orderByColumns)
            {
                foreach (ParsedColumn column in orderByPair.Value)
                {
                    // Only columns whose table has loaded metadata can be checked. The column's
                    // type is looked up by name with the data source's string comparison.
                    if (column.Parent != null && column.Parent.ObjRef != null)
                    {
                        ColumnItem columnMeta = column.Parent.ObjRef.Columns.Find(
                            (columnItem) => (column.Source.EqualsString(columnItem.Name, column.ColumnName)));
                        if (columnMeta != null)
                        {
                            string type = StringHelper.UnquoteObjectName(columnMeta.ColumnType);
                            // The type is unquoted first, so a quoted type name is compared by its
                            // bare text.
                            if ((type?.Equals("geometry") == true) || (type?.Equals("geography") == true))
                            {
                                AddError(new SyntaxError(Resource.ERROR_NOT_COMPARABLE_TYPE, type, orderByPair.Key));
                                // One error per ORDER BY expression is enough, so the remaining
                                // columns of that expression are skipped.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the union once per batch of added columns and reports only the first unmatched
        /// ORDER BY column.
        /// </summary>
        private void CheckOrderUnionColumns()
        {
            // if some column in order by clause isn't in select list
            if (m_unionItem != null && !m_unionItem.IsProcessed)
            {
                Token errorColumn = m_unionItem.FindErrorColumn();
                // The mark is set even when no error is found, so repeated calls for the same data
                // do not add the error again.
                m_unionItem.IsProcessed = true;

                if (errorColumn != null)
                {
                    AddError(new SyntaxError(Resource.ERRORORDERBYUNIONCOLUMN, errorColumn));
                }
            }
        }

        /// <summary>
        /// Checks that a single-ordinal ORDER BY item points at an existing select column. The
        /// upper bound applies only when the width of the select list is known.
        /// </summary>
        private void CheckOrderByNumberColumns(List<ParsedColumn> selectColumns, List<ParsedColumn> orderByColumns)
        {
            int? count = null;
            // A star over an unknown table, or over a table with no known columns, makes the width
            // unknown. In that case only non-positive ordinals are rejected.
            if (!HasUnknownColumnsNumber(selectColumns))
            {
                count = GetCountColumnsWithStar(selectColumns);
            }

            // Only an expression that consists of exactly one constant is treated as an ordinal.
            // For example, ORDER BY 2 + 1 is not checked here.
            if (orderByColumns.Count == 1 && (orderByColumns[0] is ValueColumn orderColumn))
            {
                int value = orderColumn.Value;
                // For example, with SELECT a, t.* and t having 3 columns, the count is 4, so ORDER
                // BY 5 or ORDER BY 0 is reported and ORDER BY 4 is accepted.
                if (value <= 0 || (count.HasValue && value > count))
                {
                    AddError(new SyntaxError(Resource.ERRORORDERCOLUMNNUMBER,
                        orderColumn.Value,
                        orderColumn.ColumnToken));
                }
            }
        }

        /// <summary>
        /// With DISTINCT, every ORDER BY column must be in the select list, either as an ordinal in
        /// range or by full name. Each failing column gets its own error.
        /// </summary>
        private void CheckOrderByColumnsForSelectDistinct(List<ParsedColumn> selectColumns, List<ParsedColumn> orderColumns)
        {
            int count = GetCountColumnsWithStar(selectColumns);

            foreach (ParsedColumn orderColumn in orderColumns)
            {
                bool isError = false;

                if (orderColumn is ValueColumn column)
                {
                    // Unlike CheckOrderByNumberColumns, the count here is used even when a star's
                    // table is unknown. Such a star adds 0 columns to the width.
                    if (!(column.Value > 0 && column.Value <= count))
                    {
                        isError = true;
                    }
                }
                else if (!CheckOrderByColumnByName(selectColumns, orderColumn))
                {
                    isError = true;
                }

                if (isError)
                {
                    AddError(new SyntaxError(Resource.ERRORDISTINCTORDERBY, orderColumn.ColumnToken));
                }
            }
        }

        /// <summary>
        /// A null expression is ignored entirely. Otherwise the expression is kept for the
        /// uniqueness check, and the error message uses its 1-based position among the collected
        /// expressions.
        /// </summary>
        private void AddOrderByExpression(NonterminalToken expression, List<ParsedColumn> expressionColumns)
        {
            if (expression != null)
            {
                m_orderByExpressions.Add(new OrderExpressionItem(expression, expressionColumns));
                // For example, ORDER BY @x or @x + 1 is reported, while @x + col or a plain
                // constant is not.
                if (IsOnlyVariables(expressionColumns))
                {
                    AddError(new SyntaxError(Resource.ERRORVARIABLEINORDERBY, m_orderByExpressions.Count, expression));
                }
            }
        }

        /// <summary>
        /// Reports each ORDER BY expression that repeats an earlier one, either by identical text
        /// or by pointing at the same select position. The collected list is cleared when the check
        /// ends.
        /// </summary>
        private void CheckOrderByUniqueColumns(List<ParsedColumn> selectColumns)
        {
            List<int> orderColumns = new List<int>();
            for (int i = 0; i < m_orderByExpressions.Count; i++)
            {
                OrderExpressionItem columnToCheck = m_orderByExpressions[i];

                bool isFound = false;
                for (int columnPos = 0; columnPos < i; columnPos++)
                {
                    // A textual match with any earlier expression is enough, and it skips the
                    // position comparison below.
                    if (columnToCheck.EqualsByText(m_orderByExpressions[columnPos], MetadataHelper))
                    {
                        isFound = true;
                        break;
                    }
                }
                if (!isFound)
                {
                    var orderByColumns = columnToCheck.Columns;
                    // Position comparison is done only for single-column expressions. Compound
                    // expressions can be duplicates only by text.
                    if (orderByColumns.Count == 1)
                    {
                        ParsedColumn orderCol = orderByColumns[0];
                        if (orderCol is ValueColumn valueColumn)
                        {
                            isFound = orderColumns.Contains(valueColumn.Value);
                            if (!isFound)
                            {
                                orderColumns.Add(valueColumn.Value);
                            }
                        }
                        else
                        {
                            // A named column is converted to its 1-based select position. For
                            // example, SELECT a, b ORDER BY b, 2 records 2 for b, and then the
                            // ordinal 2 is found and reported.
                            int number = GetNumberColumnInList(selectColumns, orderCol);
                            isFound = orderColumns.Contains(number);
                            // A name that is not in the select list yields -1. It is never
                            // recorded, so unmatched names never collide with each other.
                            if (!isFound && (number > 0))
                            {
                                orderColumns.Add(number);
                            }
                        }
                    }
                }

                if (isFound)
                {
                    AddError(new SyntaxError(Resource.ERRORUNIQUEORDERCOLUMN, columnToCheck.ExpressionToken));
                }
            }

            // Clearing here is what separates one ORDER BY from the next within the same parse.
            m_orderByExpressions.Clear();
        }

        /// <summary>
        /// Each computed column inside a query specification must match some ORDER BY column by
        /// name. Only the first missing one is reported, and the message depends on whether there
        /// is one computed column or several.
        /// </summary>
        private void CheckComputedColumns(List<ParsedColumn> orderColumns, List<ParsedColumn> computedColumns)
        {
            foreach (ParsedColumn computedColumn in computedColumns)
            {
                if (InSelectStatement(computedColumn.ColumnToken))
                {
                    bool isFound = false;

                    foreach (ParsedColumn orderColumn in orderColumns)
                    {
                        if (computedColumn.EqualsByName(orderColumn))
                        {
                            isFound = true;
                            break;
                        }
                    }

                    if (!isFound)
                    {
                        // The error wording depends on how many computed columns were given, not
                        // on how many are missing.
                        if (computedColumns.Count == 1)
                        {
                            AddError(new SyntaxError(Resource.ERRORCOMPUTEDBYSINGLECOLUMN, computedColumn.ColumnToken));
                        }
                        else
                        {
                            AddError(new SyntaxError(Resource.ERRORCOMPUTEDBYCOLUMNS, computedColumn.ColumnToken));
                        }

                        // The token is marked so that no unresolved-column error is added for it
                        // after the parse.
                        AfterAddColumnError(computedColumn.ColumnToken);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reports a GROUP BY list made only of constants. The error is placed on the clause's
        /// first non-comment terminal.
        /// </summary>
        private void CheckGroupByListLinks(List<ParsedColumn> groupByColumns, Token groupToken)
        {
            if (groupByColumns.Count > 0 && (groupToken is NonterminalToken))
            {
                bool hasValue = false;
                foreach (ParsedColumn groupColumn in groupByColumns)
                {
                    if (groupColumn is ValueColumn)
                    {
                        hasValue = true;
                    }
                    else
                    {
                        // Any non-constant item makes the list acceptable, so checking stops
                        // there.
                        return;
                    }
                }

                if (hasValue)
                {
                    // hasValue is true here whenever the list is non-empty, because the loop
                    // returns on the first non-constant item.
                    AddError(new SyntaxError(Resource.ERRORGROUPBYLINKS, groupToken.AsNonterminal.LeftmostTerminalNonComment));
                }
            }
        }

        private void StartGroupByParsing()
        {
            m_isGroupByParse = true;
        }

        private void FinishGroupByParsing()
        {
            m_isGroupByParse = false;
        }

        /// <summary>
        /// Reports aggregates used in WHERE, JOIN ON or GROUP BY, and a subquery in GROUP BY
        /// (reported with a null data source). Tokens outside a query specification are ignored.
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
                // The aggregate's data source must be at the level of a WHERE currently being
                // parsed. An aggregate from an outer query referenced inside a nested WHERE at
                // another level is not reported.
                if (IsWhereParse(ds.Level) && IsAggregate(ds))
                {
                    //aggregate in where
                    AddError(new SyntaxError(Resource.ERRORAGGREGATEINHAVING, token));
                }

                if (m_isJoinOnParse && IsAggregate(ds))
                {
                    bool isAllowed = false;

                    // The only accepted aggregate in a JOIN ON is one whose query specification
                    // directly follows a slash terminal and whose enclosing Factor has an Args
                    // child. Any other aggregate in JOIN ON is reported.
                    Token prevToken = token.FindParent(TokenIndex.Query_specification)?.Previous;
                    if (prevToken?.Symbol.Index == (int)TerminalIndex.TAG_SLASH)
                    {
                        Token grandParentToken = token.FindParent(TokenIndex.Factor);
                        if (grandParentToken?.AsNonterminal.FindToken((int)TokenIndex.Args) != null)
                        {
                            isAllowed = true;
                        }
                    }

                    if (!isAllowed)
                    {
                        AddError(new SyntaxError(Resource.ERRORAGGREGATEINJOINON, token));
                    }
                }
            }

            // A null data source during GROUP BY stands for a subquery. Its error is placed on the
            // SELECT keyword, or on the first non-comment terminal when there is none.
            if (m_isGroupByParse)
            {
                if (ds == null)
                {
                    // FindToken searches descendants of the token itself, so the SELECT keyword
                    // used is the subquery's own.
                    var grandparentToken = token.AsNonterminal.FindToken((int)TokenIndex.Select_keyword) ?? token.AsNonterminal.LeftmostTerminalNonComment;
                    AddError(new SyntaxError(Resource.ERRORAGGREGATEINGROUPBY,
                        grandparentToken));
                }
                else if (IsAggregate(ds))
                {
                    // An aggregate that has a Group_by_item ancestor is left alone. Only
                    // aggregates without one are reported.
                    if (token.FindParent(TokenIndex.Group_by_item) != null)
                    {
                        // aggregate in groupby of subquery
                        return;
                    }

                    AddError(new SyntaxError(Resource.ERRORAGGREGATEINGROUPBY, token));
                }
            }
        }

        /// <summary>
        /// The level is added on every start, so the same level may appear more than once in the
        /// list.
        /// </summary>
        private void StartWhereParsing(long level)
        {
            m_whereParseLevels.Add(level);
        }

        /// <summary>
        /// Remove deletes only one occurrence, which matches a single StartWhereParsing for that
        /// level.
        /// </summary>
        private void FinishWhereParsing(long level)
        {
            if (m_whereParseLevels.Contains(level))
            {
                m_whereParseLevels.Remove(level);
            }
        }

        /// <summary>
        /// A star whose qualifier names no known source gets its own error with that qualifier
        /// name. The token is then marked so it is not reported again as an unresolved column.
        /// </summary>
        private void NotArrangeStarColumn(ParsedColumn column)
        {
            if (!InSelectStatement(column.ColumnToken))
            {
                return;
            }

            AddError(new SyntaxError(Resource.ERRORCOLUMNPREFIX, column.ParentName.Name, column.ColumnToken));
            AfterAddColumnError(column.ColumnToken);
        }

        /// <summary>
        /// Handles a column the parser could not match to a source. It either skips the column,
        /// reports a geometry or geography method problem, or defers an unresolved-column error to
        /// GenerateMultipartErrors.
        /// </summary>
        private void NotArrangeColumn(ParsedColumn column)
        {
            Token columnToken = column.ColumnToken;
            if ((columnToken == null) || (column.ParentName == null))
            {
                return;
            }

            if (!InSelectStatement(columnToken))
            {
                return;
            }

            // Tokens of this symbol and data-type method tokens are never reported as unresolved
            // columns.
            if (column.ColumnToken.Symbol.Index == (int)DataTypesMutable.FULL_ID)
            {
                // parameters default column
                return;
            }

            if (columnToken.Symbol.Index == (int)TokenIndex.Data_type_method)
            {
                return;
            }

            // A double-colon token together with a method name token marks a static type method
            // call such as geography::Name.
            Token typeToken = columnToken.AsNonterminal.FindToken((int)TerminalIndex.TAG_DOUBLE_COLON);
            Token methodToken = columnToken.AsNonterminal.FindToken((int)DataTypesMutable.F_ID);
            if (typeToken != null && methodToken != null)
            {
                if (typeToken.Text == @"geography::" || typeToken.Text == @"geometry::")
                {
                    string type = StringHelper.UnquoteObjectName(methodToken.Text);
                    bool existsInList = false;
                    // Each dictionary maps a server version to the method names available from
                    // that version. The names are found with BinarySearch using MetadataHelper as
                    // the comparer, so each list must be sorted under that comparer.
                    foreach (Dictionary<ServerVersion, List<string>> item in DataTypesMethods.Methods.Values)
                    {
                        foreach (KeyValuePair<ServerVersion, List<string>> sqlEnginePair in item)
                        {
                            if (sqlEnginePair.Value.BinarySearch(type, MetadataHelper) >= 0)
                            {
                                existsInList = true;
                                // The method is accepted when the server version, compared as an
                                // integer, is at least the listed version. A match under a higher
                                // version only sets existsInList and the search goes on.
                                if ((int)MetadataHelper.ServerVersion >= (int)sqlEnginePair.Key)
                                {
                                    Token functionToken = columnToken.AsNonterminal.FindParent(TokenIndex.Function_call);
                                    if (functionToken != null)
                                    {
                                        Token functionNameToken = functionToken.AsNonterminal.FindToken((int)DataTypesMutable.FUNCTION_ID);
                                        // A supported method used directly as an argument of
                                        // concat gets an implicit-conversion error named after the
                                        // type without its double colon. Either way the method is
                                        // then accepted and the method returns.
                                        if (functionNameToken != null && functionNameToken.Text.ToLower() == "concat")
                                        {
                                            AddError(new SyntaxError(Resource.ERROR_IMPLICIT_CONVERSION_TO_VARCHAR,
                                                StringHelper.UnquoteObjectName(typeToken.Text).Replace("::", string.Empty), columnToken));
                                        }
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    // Known only for newer servers gives "not supported"; absent from every list
                    // gives "not recognized". In both cases the column then continues to the
                    // checks below.
                    if (existsInList)
                    {
                        AddError(new SyntaxError(Resource.ERROR_METHOD_NOT_SUPPORTED, ParsedTreeHelper.GetTextWithoutComment(columnToken), columnToken));
                    }
                    else
                    {
                        AddError(new SyntaxError(Resource.ERROR_METHOD_NOT_RECOGNIZED, ParsedTreeHelper.GetTextWithoutComment(columnToken), columnToken));
                    }
                }
            }

            // Names in s_systemFunctions, such as SYSTEM_USER, need no table, so they never reach
            // the unresolved-column list.
            if (IsSystemFunction(column.ColumnName))
            {
                return;
            }

            // The column name "expression" is compared ordinally and is never deferred. Other
            // tokens without a parent are added once and reported after the parse, unless another
            // error marks them first.
            if (column.Parent == null)
            {
                if (!m_multipartErrorColumnTokens.Contains(columnToken) &&
                    !string.Equals(column.ColumnName, "expression", StringComparison.Ordinal))
                {
                    m_multipartErrorColumnTokens.Add(columnToken);
                }
            }
        }

        /// <summary>
        /// Case-insensitive lookup against s_systemFunctions. A null name matches nothing.
        /// </summary>
        private static bool IsSystemFunction(string columnName)
        {
            return s_systemFunctions.Any(systemFunction => string.Equals(columnName, systemFunction, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Columns outside a query specification are ignored. A column without an empty typed
        /// prefix is marked as already handled, which keeps GenerateMultipartErrors from reporting
        /// it.
        /// </summary>
        private void ProcessAddedColumns(NonterminalToken statementToken, ParsedColumn column, DataSource ds)
        {
            if (!InSelectStatement(column.ColumnToken))
            {
                return;
            }

            if (!CheckIfParentNameIsEmpty(column))
            {
                AfterAddColumnError(column.ColumnToken);
            }
        }

        /// <summary>
        /// A column counts as multipart when its prefix was typed but has an empty name. Returns
        /// that flag, reporting stars and row-guid columns at once and deferring the rest to the
        /// unresolved-column list.
        /// </summary>
        protected bool CheckIfParentNameIsEmpty(ParsedColumn column)
        {
            bool isMultipartColumn = column.ParentName != null && string.IsNullOrEmpty(column.ParentName.Name) &&
                                     column.ParentName.Typed > 0;
            if (isMultipartColumn)
            {
                // Stars and row-guid columns get the missing-table error now and are marked, so
                // they are not reported again at the end.
                if (column.IsStar || column.IsRowGuidCol)
                {
                    AddError(new SyntaxError(Resource.ERRORNOTABLENAMESPECIFIED, ParsedTreeHelper.GetTextWithoutComment(column.ColumnToken),
                        column.ColumnToken));
                    AfterAddColumnError(column.ColumnToken);

                    return isMultipartColumn;
                }

                // Other multipart columns are deferred, without duplicates, and become
                // ERRORCOLUMNNOTARRANGE errors unless marked later in the parse.
                if (!m_multipartErrorColumnTokens.Contains(column.ColumnToken))
                {
                    m_multipartErrorColumnTokens.Add(column.ColumnToken);
                }
            }

            return isMultipartColumn;
        }

        /// <summary>
        /// Emits one error per deferred token, in the order they were collected. Tokens marked by
        /// AfterAddColumnError anywhere in the parse are skipped.
        /// </summary>
        private void GenerateMultipartErrors()
        {
            foreach (Token multipartErrorColumnToken in m_multipartErrorColumnTokens)
            {
                if (m_multiPartErrorNotColumnTokens.Contains(multipartErrorColumnToken))
                {
                    continue;
                }

                AddError(new SyntaxError(Resource.ERRORCOLUMNNOTARRANGE, ParsedTreeHelper.GetTextWithoutComment(multipartErrorColumnToken),
                    multipartErrorColumnToken));
            }
        }

        /// <summary>
        /// Reports a join expression that has no columns at all or only constants, for example 1 =
        /// 1. A single non-constant column is enough to accept it.
        /// </summary>
        private void CheckOldJoin(List<ParsedColumn> joinExpressionColumns, Token expressionToken)
        {
            bool isError = true;
            if (joinExpressionColumns.Count > 0)
            {
                foreach (ParsedColumn joinColumn in joinExpressionColumns)
                {
                    if (!(joinColumn is ValueColumn))
                    {
                        isError = false;
                    }
                }
            }

            if (isError)
            {
                AddError(new SyntaxError(Resource.ERROROLDJOINEXPRESSION, expressionToken));
            }
        }

        private void StartJoinOnParsing()
        {
            m_isJoinOnParse = true;
        }

        private void FinishJoinOnParsing()
        {
            m_isJoinOnParse = false;
        }

        /// <summary>
        /// Compares each pair of data sources at the same level and reports at most one problem per
        /// list. The checks run in order: same name with same alias, then a repeated alias when the
        /// earlier source has fewer than two aliases, then identical sources with no aliases.
        /// </summary>
        private void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            if (dataSources.Count > 1)
            {
                // Errors are placed on the query's own SELECT keyword, found without descending
                // into subqueries, or on its first non-comment terminal when there is none.
                Token queryToken = querySpecification.AsNonterminal.FindTokenNonRecursive((int)TokenIndex.Select_keyword) ?? querySpecification.AsNonterminal.LeftmostTerminalNonComment;

                for (int i = 0; i < dataSources.Count; i++)
                {
                    DataSource firstDs = dataSources[i];
                    // Only earlier entries are compared, so each pair is examined once. Sources at
                    // different levels, such as a subquery's tables, never conflict.
                    for (int position = 0; position < i; position++)
                    {
                        if (firstDs.Level == dataSources[position].Level)
                        {
                            string alias;
                            ObjectName objName;
                            if (firstDs.EqualByNameAndAlias(dataSources[position], out alias, out objName))
                            {
                                AddError(new SyntaxError(Resource.ERRORDSNAMEDUPLICATEALIAS, alias, objName, queryToken));
                                return;
                            }

                            if (firstDs.EqualByAlias(dataSources[position], out alias) && dataSources[position].Aliases.Count < 2)
                            {
                                AddError(new SyntaxError(Resource.ERRORDOUBLEALIAS, alias, queryToken));
                                return;
                            }

                            if (firstDs.Equals(dataSources[position]) &&
                                firstDs.Aliases.Count == 0 && dataSources[position].Aliases.Count == 0)
                            {
                                AddError(new SyntaxError(Resource.ERRORDOUBLEDS, firstDs, dataSources[position],
                                    queryToken));
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports data sources that have a name but no resolved object and are not aliases. The
        /// database of such a source is recorded as not loaded. Nothing is checked when no metadata
        /// helper has been set.
        /// </summary>
        private void CheckInvalidDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            if (MetadataHelper != null)
            {
                foreach (DataSource dataSource in dataSources)
                {
                    if ((dataSource.NameToken != null))
                    {
                        // When the last F_ID of the name matches an xml method name, ignoring
                        // case, the source is treated as a method call. The whole method then
                        // returns, so later sources in the list are not checked either.
                        var dataTypeToken = dataSource.NameToken.AsNonterminal.FindTokens((int)DataTypesMutable.F_ID);
                        if ((dataTypeToken.Count > 0))
                        {
                            Token name = dataTypeToken.Last();
                            if (DataTypesObjectMethodsHelper.GetMethodsByType(@"xml", MetadataHelper.Description)
                                .Any(method => method.ToLower() == name.Text.ToLower()))
                            {
                                return;
                            }
                        }
                    }

                    // A name starting with ## also ends the check for the whole list, not just for
                    // this source.
                    if (dataSource.NameToken != null && dataSource.NameToken.Text.StartsWith("##"))
                    {
                        // ##var
                        return;
                    }

                    // An unresolved name with a database part adds that database to the not-loaded
                    // list, which turns Check's result into a failure. The invalid-name error is
                    // reported in either case.
                    if (dataSource.ObjRef == null && !dataSource.IsAliasSource && dataSource.NameToken != null)
                    {
                        if (!string.IsNullOrEmpty(dataSource.DatabaseName))
                        {
                            AddNotLoadedDatabase(dataSource.DatabaseName);
                        }

                        AddError(new SyntaxError(Resource.ERRORINVALIDOBJECTNAME, dataSource.GetText(),
                            dataSource.NameToken));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps m_notLoadedDatabases sorted and unique, ignoring case. For example, with [A, C],
        /// adding "b" gives ~1 from BinarySearch and is inserted to give [A, b, C], while adding
        /// "a" finds index 0 and is skipped.
        /// </summary>
        protected void AddNotLoadedDatabase(string database)
        {
            int pos = m_notLoadedDatabases.BinarySearch(
                database, 
                StringComparer.OrdinalIgnoreCase);
            if (pos < 0)
            {
                m_notLoadedDatabases.Insert(~pos, database);
            }
        }

        /// <summary>
        /// True when a star has no table, or a table with no known columns, so the width of the
        /// select list cannot be computed.
        /// </summary>
        private static bool HasUnknownColumnsNumber(IEnumerable<ParsedColumn> selectColumn)
        {
            foreach (ParsedColumn column in selectColumn)
            {
                if (column.ColumnName == "*")
                {
                    if (column.Parent == null || column.Parent.Columns.Count == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Counts select columns with each star expanded to its table's column count. A star
        /// without a table adds 0; for example, a, t.*, b with t having 2 columns gives 4.
        /// </summary>
        private static int GetCountColumnsWithStar(IEnumerable<ParsedColumn> columns)
        {
            int count = 0;
            foreach (ParsedColumn column in columns)
            {
                if (column.IsStar)
                {
                    if (column.Parent != null)
                    {
                        count += column.Parent.Columns.Count;
                    }
                }
                else
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Returns the 1-based position of currentColumn in the select list with stars expanded, or
        /// -1 when it is not there. For example, a, t.*, b with t(x, y) gives a=1, x=2, y=3, b=4.
        /// </summary>
        private static int GetNumberColumnInList(IList<ParsedColumn> columns, ParsedColumn currentColumn)
        {
            int number = 1;
            for (int i = 0; i < columns.Count; i++)
            {
                ParsedColumn column = columns[i];
                if (!column.IsStar)
                {
                    if (currentColumn.EqualsByFullName(column))
                    {
                        return number;
                    }

                    number++;
                }
                else
                {
                    if (column.Parent != null)
                    {
                        foreach (SourceColumn c in column.Parent.Columns.Data)
                        {
                            if (currentColumn.EqualsByFullName(c, column.Parent))
                            {
                                return number;
                            }

                            number++;
                        }
                    }
                    else
                    {
                        // A star without a table still takes one position, so the columns after it
                        // keep distinct numbers.
                        number++;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// True only when there is at least one variable and every other column is a constant. An
        /// empty list returns false.
        /// </summary>
        private static bool IsOnlyVariables(IEnumerable<ParsedColumn> expressionColumns)
        {
            bool hasVariable = false;
            bool hasOtherColumn = false;
            foreach (ParsedColumn column in expressionColumns)
            {
                if (column is VariableColumn)
                {
                    hasVariable = true;
                }
                else if (!(column is ValueColumn))
                {
                    hasOtherColumn = true;
                }
            }

            if (hasVariable && !hasOtherColumn)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes an ObjectName, and DataSource values are passed to it directly. Returns whether
        /// the name is a built-in or catalogued aggregate. A failed lookup with a database part
        /// also records that database as not loaded.
        /// </summary>
        private bool IsAggregate(ObjectName datasource)
        {
            if (datasource == null)
            {
                return false;
            }

            // Only names with no server, database or schema part can be built-in aggregates.
            if (string.IsNullOrEmpty(datasource.ServerName) &&
                string.IsNullOrEmpty(datasource.DatabaseName) &&
                string.IsNullOrEmpty(datasource.SchemaName) &&
                RefactorHelper.IsSystemAggregate(datasource.Name))
            {
                return true;
            }

            if (MetadataHelper.FindObject(datasource, SqlTypes.Aggregate) != null)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(datasource.DatabaseName))
            {
                // here we suppose that the datasource is an aggregate, and the database is not present
                AddNotLoadedDatabase(datasource.DatabaseName); 
            }
            return false;
        }

        /// <summary>
        /// Empty by default. Subclasses override it to attach parser events before ProcessColumns
        /// runs.
        /// </summary>
        protected virtual void InitialSpecificChecks(SyntaxColumnParser syntaxColumnParser)
        {}

        /// <summary>
        /// Only tokens with a Query_specification ancestor take part in the column checks. A null
        /// token counts as outside.
        /// </summary>
        private static bool InSelectStatement(Token token)
        {
            if (token == null)
            {
                return false;
            }

            var selectToken = token.FindParent(TokenIndex.Query_specification);

            return (selectToken != null);
        }

        /// <summary>
        /// Marks a token as already reported, so GenerateMultipartErrors skips it even if it was
        /// deferred earlier in the parse.
        /// </summary>
        protected void AfterAddColumnError(Token columnToken)
        {
            m_multiPartErrorNotColumnTokens.Add(columnToken);
        }

        /// <summary>
        /// A level stays in the list from StartWhereParsing until the matching FinishWhereParsing.
        /// </summary>
        private bool IsWhereParse(long level)
        {
            return m_whereParseLevels.Contains(level);
        }
    }
}
