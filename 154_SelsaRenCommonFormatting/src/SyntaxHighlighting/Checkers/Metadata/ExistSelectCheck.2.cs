using System.Collections.Generic;

using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Check for existing selected columns if there are invalid columns in the select statement
    /// </summary>
    internal class ExistSelectCheck : TokenCheck
    {
        #region Fields
        /// <summary>
        /// Holds the root token of the SELECT statement
        /// </summary>
        private Token m_rootToken;

        /// <summary>
        /// Selected columns count for the most parent SELECT statement
        /// </summary>
        private int m_selectColumnsCount = -1;

        /// <summary>
        /// Holds the level of the most parent SELECT statement
        /// </summary>
        private long m_minLevel = int.MaxValue;

        private readonly string m_defaultSchemaName;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="baseLocation">Base location</param>
        /// <param name="defaultSchemaName">Default schema</param>
        public ExistSelectCheck(Token token, Location baseLocation, string defaultSchemaName) 
            : base(token, baseLocation)
        {
            m_defaultSchemaName = defaultSchemaName;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Performs select check
        /// </summary>
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            //Clear data
            Clear();

            //Get the parser
            SyntaxColumnParser parser = new SyntaxColumnParser(metadataHelper, new List<DataSource>(), m_defaultSchemaName);
            // The handler runs once per SELECT the parser meets, nested ones included, and keeps
            // only the outermost one it has seen.
            parser.GetSelectColumns += GetSelectColumnsCount;

            //Process the SELECT statement
            parser.ProcessColumns(Token as NonterminalToken);

            //If we did not find a valid folder just return
            if (m_rootToken == null)
            {
                // No handler call recorded a SELECT (every list was empty or held an unresolved
                // star), so there is nothing to report.
                return CheckResult.CreateSucceededResult();
            }

            //Check if the SELECT is in the SQLFunction or SQLNPU or in the INSERT INTO SELECT statements
            Token sqlFunction = m_rootToken.AsNonterminal.FindParent((int)Tags.SQLFUNCTION)
                ?? m_rootToken.AsNonterminal.FindParent((int)Tags.SQLFUNCTIONEXTENDED);
            if (sqlFunction == null)
            {
                sqlFunction = m_rootToken.AsNonterminal.FindParent((int)Tags.SQLNPU)
                    ?? m_rootToken.AsNonterminal.FindParent((int)Tags.SQLNPUEXTENDED);
            }

            // Set only when the SELECT sits under a SQLFUNCTION or SQLNPU node (plain or extended)
            // and also holds INSERT/SELECT/VALUES/COMMANDS with more than one TARGETTEXT.
            bool insertIntoMultipleColumns = false;

            //If not we should not inspect this statement;
            if (sqlFunction != null)
            {
                //Get the INSERT INTO SELECT tokens if any
                int[] goTokens = new[] {
                    (int)Tags.INSERT, (int)Tags.SELECT, (int)Tags.VALUES, (int)Tags.COMMANDS};
                //Insert into select statement with multiple targets
                if(m_rootToken.AsNonterminal.FindTokensNonRecursive(goTokens) != null 
                    && m_rootToken.AsNonterminal.FindTokens(new[] { (int)Tags.TARGETTEXT}).Count > 1)
                {
                    insertIntoMultipleColumns = true;
                }
            }

            // Flags a SELECT whose outermost list yields more than one column. An INSERT INTO ...
            // SELECT with several targets inside a function or NPU is flagged as well.
            if (m_selectColumnsCount > 1 || insertIntoMultipleColumns)
            {
                // Highlights the FROM keyword, searching neither FOLDER nor QUERYEXPR subtrees.
                // Without a FROM, it falls back to the first non-comment terminal of the
                // statement.
                Token tokenToHighlight = m_rootToken.AsNonterminal.FindToken(new[] {(int) Tags.FROM},
                    new[] {(int) Tags.FOLDER, (int) Tags.QUERYEXPR});
                if(tokenToHighlight == null)
                {
                    tokenToHighlight = m_rootToken.AsNonterminal.LeftmostTerminalNonComment;
                }
                //Add error
                SyntaxError error = new SyntaxError(Resource.ERRORSELECTINEXISTS, tokenToHighlight);
                AddError(error);
            }

            return CheckResult.CreateSucceededResult();
        }

        /// <summary>
        /// Handler method for getting the select columns count for the best SELECT statement.
        /// </summary>
        /// <param name="selectToken">Root token of the SELECT statement</param>
        /// <param name="columns">Parsed columns</param>
        private void GetSelectColumnsCount(Token selectToken, List<ParsedColumn> columns)
        {
            //If its an empty columns return.
            if (columns.Count == 0)
            {
                return;
            }

            // Every column of one list is taken to share the SelectLevel of the first.
            long selectLevel = columns[0].SelectLevel;

            // A lower level is closer to the outermost SELECT. Deeper or equal levels met later
            // never replace the stored result.
            if (selectLevel < m_minLevel)
            {
                int count = 0;
                foreach (ParsedColumn column in columns)
                {
                    if (column.IsStar)
                    {
                        // A star with no resolved source stops the count, and the stored result
                        // stays as it was for this list.
                        if (column.Parent == null)
                        {
                            return ;
                        }

                        if (column.ColumnToken != null)
                        {
                            Token parber = column.ColumnToken.AsNonterminal.FindParent((int) Tags.COLREFEXTENDED);
                            if (parber != null)
                            {
                                Token funcName = parber.AsNonterminal.FindToken(new[] {(int) Tags.FUNCNAME});
                                //Skipp Count(*)
                                if (funcName != null && string.Equals(funcName.Text, "COUNT", System.StringComparison.OrdinalIgnoreCase))
                                {
                                    // COUNT(*) counts as one value, not as the expansion of the
                                    // star.
                                    continue;
                                }
                            }
                        }

                        // A star adds every column of its source. With a two-column source and one
                        // plain column, "t.*, x" counts 3.
                        count += column.Parent.Columns.Count;
                    }
                    else if (column.IsSourceColumn)
                    {
                        // Expressions that are not source columns add nothing to the count.
                        count++;
                    }
                }

                m_selectColumnsCount = count;
                m_minLevel = selectLevel;
                m_rootToken = selectToken;
            }
        }

        /// <summary>
        /// Clear the data
        /// </summary>
        private void Clear()
        {
            // Resets state so that a repeated Check does not keep the level or root from an
            // earlier run.
            m_selectColumnsCount = -1;
            m_minLevel = int.MaxValue;
            m_rootToken = null;
        }
        #endregion
    }
}
