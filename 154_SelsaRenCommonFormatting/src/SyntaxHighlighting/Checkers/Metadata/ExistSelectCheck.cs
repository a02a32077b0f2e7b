/*
 * Reports an error on the select under this token when it yields more than one column, or when,
 * under a qualifying ancestor, it has one of four child tokens and more than one token of id 2565.
 * A SyntaxColumnParser walks the token and raises GetSelectColumns for each select it processes.
 * The handler keeps the select with the lowest SelectLevel and its column count. Check then
 * inspects that select's ancestors and descendants by grammar ids and adds at most one error. The
 * three tracking fields are reset at the start of every Check, so no run sees an earlier run's
 * results.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using System.Collections.Generic;
    using Checkers.SelectStatement;
    using Common.Formatting.Properties;
    using GrammarParser.Tokens;
    using Refactoring.Helpers;

    class ExistSelectCheck : TokenCheck
    {
        private readonly string m_defaultSchemaName;
        private Token m_rootToken;
        /// <summary>
        /// Starting at int.MaxValue means the first select with columns is always recorded.
        /// </summary>
        private long m_minLevel = int.MaxValue;
        /// <summary>
        /// -1 marks that no select has been recorded yet. Because it is not above 1, the column
        /// count alone raises no error in that case.
        /// </summary>
        private int m_selectColumnsCount = -1;

        public ExistSelectCheck(Token token, Location baseLocation, string defaultSchemaName) : base(token, baseLocation)
        {
            m_defaultSchemaName = defaultSchemaName;
        }

        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            // Clears state left by a previous run before the parser invokes the handler again.
            Clear();

            var parser = new SyntaxColumnParser(metadataHelper, new List<DataSource>(), m_defaultSchemaName);
            // The handler must be attached before ProcessColumns, since it is what sets
            // m_rootToken, which is tested right after.
            parser.GetSelectColumns += GetSelectColumnsCount;

            parser.ProcessColumns((Token as NonterminalToken));

            if (m_rootToken != null)
            {
                // The ancestor ids are tried in order. The second pair is used only when neither
                // id in the first pair is found as a parent.
                Token parentToken = m_rootToken.AsNonterminal.FindParent(2730) ??
                    m_rootToken.AsNonterminal.FindParent(2304);

                if (parentToken == null)
                {
                    parentToken = m_rootToken.AsNonterminal.FindParent(1829) ??
                        m_rootToken.AsNonterminal.FindParent(2310);
                }

                var subSelect = false;

                if (parentToken != null)
                {
                    var topTokenNames = new[] { 1889, 236, 844, 1589 };

                    var topToken = m_rootToken.AsNonterminal.FindTokensNonRecursive(topTokenNames);

                    // subSelect needs a token with one of the four ids, found without recursion,
                    // plus more than one token with id 2565 anywhere beneath the root.
                    if (topToken != null &&
                        m_rootToken.AsNonterminal.FindTokens(new[] { 2565 }).Count > 1)
                    {
                        subSelect = true;
                    }
                }

                // Both operands are already-computed bools, so | gives the same result as ||.
                if (m_selectColumnsCount > 1 | subSelect)
                {
                    // The error goes on the token that FindToken returns for these ids. When that
                    // finds nothing, it goes on the leftmost non-comment terminal.
                    Token errorToken = m_rootToken.AsNonterminal.FindToken(new[] { 1341 }, new[] { 2486, 2568 }, new int[0]) ??
                                       m_rootToken.AsNonterminal.LeftmostTerminalNonComment;

                    AddError(new SyntaxError(Resource.ERRORSELECTINEXISTS, errorToken));
                }
            }

            return CheckResult.CreateSucceededResult();
        }

        private void Clear()
        {
            m_selectColumnsCount = -1;
            m_minLevel = int.MaxValue;
            m_rootToken = null;
        }

        /// <summary>
        /// Called once for each select. It keeps only the select with the lowest SelectLevel, read
        /// from its first column, and ignores an empty column list.
        /// </summary>
        private void GetSelectColumnsCount(Token selectToken, List<ParsedColumn> columns)
        {
            if (columns.Count == 0)
            {
                return;
            }

            long columnSelectLevel = columns[0].SelectLevel;

            // The comparison is strictly lower, so among selects at the same level the first one
            // reported wins.
            if (columnSelectLevel < m_minLevel)
            {
                var columnsCount = 0;

                foreach (var column in columns)
                {
                    if (column.IsStar)
                    {
                        // A star with no parent source returns without recording anything, so this
                        // select is not considered at all.
                        if (column.Parent == null)
                        {
                            return;
                        }

                        Token funParam = column.ColumnToken?.AsNonterminal.FindParent(2476);
                        Token funcName = funParam?.AsNonterminal.FindToken(new[] { 2398 });

                        // A star whose lookup by ids 2476 and 2398 finds a token with text exactly
                        // COUNT adds nothing; the comparison is case-sensitive. Any other star
                        // adds its parent's full column count. For example, t.* over a
                        // three-column table counts 3, which alone triggers the error.
                        if (funcName == null || funcName.Text != "COUNT")
                        {
                            columnsCount += column.Parent.Columns.Count;
                        }
                    }
                    else if (column.IsSourceColumn)
                    {
                        // A column that is not a star counts only when it is marked as a source
                        // column.
                        columnsCount++;
                    }
                }

                m_selectColumnsCount = columnsCount;
                m_minLevel = columnSelectLevel;
                m_rootToken = selectToken;
            }
        }
    }
}
