/*
 * Compares the number of columns the given select statement yields with the expected count passed
 * in, and adds a fewer-columns or more-columns error on the checked token. Check runs
 * SyntaxColumnParser over the select; its GetSelectColumns event sets the count for the root
 * select, and its CheckDataSourcesEvent collects database names of sources that did not resolve.
 * Any such names turn the result into a failure listing them.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using Resources = SelsaRen.Common.Formatting.Properties.Resource;

using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Check token to see if it is a part of values statement. If it is, column count comparison is performed.
    /// </summary>
    internal class ValuesColumnSelectCheck : TokenCheck
    {
        #region Variables
        const int SelectSubQueryTokenType = 2476;

        readonly Token m_selectStatement;
        readonly int m_columnCounts;
        Token m_rootToken;
        /// <summary>
        /// Starts at int.MaxValue and is overwritten only when the parser reports columns for the
        /// root select.
        /// </summary>
        int m_selectColumnsCount = int.MaxValue;
        List<string> m_notLoadedDatabases = new List<string>();
        #endregion

        #region Constructors
        public ValuesColumnSelectCheck(Token token, Location baseLocation, Token selectStatement, int columnCounts)
            : base(token, baseLocation)
        {
            m_selectStatement = selectStatement;
            m_columnCounts = columnCounts;
        }
        #endregion

        #region TokenCheck Members
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            SyntaxColumnParser parser = new SyntaxColumnParser(metadataHelper,
                new List<DataSource>(), SelectColumnChecker.FindDefaultSchema(Token));

            // Set before ProcessColumns so GetSelectColumnsCount ignores reports for any select
            // token other than this one.
            m_rootToken = m_selectStatement;
            parser.GetSelectColumns += new SyntaxColumnParser.GetSelectColumnsHandler(GetSelectColumnsCount);
            parser.CheckDataSourcesEvent += new SyntaxColumnParser.CheckDataSourcesHandler(CheckInvalidDataSources);
            parser.ProcessColumns(m_selectStatement.AsNonterminal);

            // With 3 expected columns, a count of 2 adds the fewer-columns error and 4 adds the
            // more-columns error; equal counts add nothing.
            if (m_selectColumnsCount < m_columnCounts)
            {
                AddError(
                    new SyntaxError(Resources.ERRORSELECTININSERTFEWERCOLUMNSCOUNT,
                    Token.AsNonterminal.LeftmostTerminalNonComment));
            }
            if (m_selectColumnsCount > m_columnCounts)
            {
                AddError(
                    new SyntaxError(Resources.ERRORSELECTININSERTMORECOLUMNCOUNT,
                    Token.AsNonterminal.LeftmostTerminalNonComment));
            }
            CheckResult returnResult;
            if (m_notLoadedDatabases.Count > 0)
            {
                returnResult = CheckResult.CreateFailedResult(m_notLoadedDatabases);
            }
            else
            {
                returnResult = CheckResult.CreateSucceededResult();
            }
            // A new list is assigned instead of clearing the old one, so the list handed to the
            // failed result stays intact and the next Check starts empty.
            m_notLoadedDatabases = new List<string>();
            return returnResult;
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// Find number of selected columns.
        /// </summary>
        /// <param name="selectToken">first occurrence of select token that is parsed</param>
        /// <param name="columns">All the columns that are parsed</param>
        void GetSelectColumnsCount(Token selectToken, List<ParsedColumn> columns)
        {
            if ((selectToken == m_rootToken))
            {
                int selectColumnsCount = 0;
                foreach (ParsedColumn column in columns)
                {
                    // A star adds its parent's column count unless it sits under a token of type
                    // SelectSubQueryTokenType, and one is taken off when the parent's columns
                    // include a "*" entry; a star with no parent ends the count without updating
                    // m_selectColumnsCount.
                    if (column.IsStar)
                    {
                        //Found invalid star
                        if (column.Parent == null) { return; }
                        
                        //Star that returns one column that has value of 1 should not count all the columns.
                        if (column.ColumnToken.FindParent(SelectSubQueryTokenType) == null)
                        {
                            selectColumnsCount += column.Parent.Columns.Count;
                        }
                        bool isOneColumn = column.Parent.Columns.Find("*") != null;//one column

                        if (isOneColumn)
                        {
                            selectColumnsCount--;
                        }
                    }
                    else if (column.IsSourceColumn)
                    {
                        // Other columns count only when IsSourceColumn is set; one such column
                        // plus a star over a parent with three columns gives 4.
                        selectColumnsCount++;
                    }
                }
                m_selectColumnsCount = selectColumnsCount;
            }
        }

        /// <summary>
        /// Check if the selected data source is properly loaded in metadata.
        /// </summary>
        /// <param name="dataSources">DataSources to check</param>
        /// <param name="querySpecification">Query specification token</param>
        void CheckInvalidDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            foreach (DataSource datasource in dataSources)
            {
                // A source counts as not loaded when it has no object reference, is not an alias
                // source and names a database.
                if (datasource.ObjRef == null && !datasource.IsAliasSource && !string.IsNullOrEmpty(datasource.DatabaseName))
                {
                    AddNotLoadedDatabase(datasource.DatabaseName);
                }
            }
        }

        void AddNotLoadedDatabase(string database)
        {
            // Kept sorted case-insensitively, so "Sales" after "SALES" is found and not added
            // again.
            int index = m_notLoadedDatabases.BinarySearch(database, StringComparer.OrdinalIgnoreCase);
            if (index < 0)
            {
                m_notLoadedDatabases.Insert(~index, database);
            }
        }
        #endregion
    }
}
