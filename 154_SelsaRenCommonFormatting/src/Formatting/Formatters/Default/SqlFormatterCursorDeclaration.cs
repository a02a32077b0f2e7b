/*
 * Lays out a cursor declaration whose FOR is followed by a SELECT or WITH ... SELECT body. Format
 * stops unless both the FOR token and the body are found directly under the node. FormatCursorBody
 * then moves FOR to a new line and nests the body under it. FormatCursorSettings follows the
 * select's UNION chain to its last SELECT_STATEMENT and places a FOR clause holding read-only or
 * update-of-columns options on its own line, at offset 0 from FOR.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL.Shared.Symbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    class SqlFormatterCursorDeclaration : Formatter
    {
        /// <summary>
        /// Symbol sets are held in static arrays, so every search reuses them instead of allocating
        /// per call.
        /// </summary>
        private static readonly int[] cursorBodyArray = new int[] { SqlSymbol.SELECT_STATEMENT, SqlSymbol.WITH_SELECT_STATEMENT };
        private static readonly int[] forArray = new int[] { SqlSymbol.FOR };
        private static readonly int[] forClauseOptArray = new int[] { SqlSymbol.FOR_CLAUSE_OPT };
        private static readonly int[] readUpdateArray = new int[] { SqlSymbol.KEY_READ_ONLY, SqlSymbol.UPDATE_OF_COLUMNS };
        private static readonly int[] selectStatementArray = new int[] { SqlSymbol.SELECT_STATEMENT };
        private static readonly int[] selectStatementUnionArray = new int[] { SqlSymbol.SELECT_STATEMENT_UNION };
        private static readonly int[] withOperatorArray = new int[] { 2740 };

        public SqlFormatterCursorDeclaration(FormattingOptions options, FormattingLogger logger) : base(options, logger) { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var forToken = token.AsNonterminal.FindTokenNonRecursive(forArray);
            if (forToken == null) return;

            var bodyToken = token.AsNonterminal.FindTokenNonRecursive(cursorBodyArray);
            if (bodyToken == null) return;

            FormatCursorBody(token, forToken, bodyToken);
            FormatCursorSettings(forToken, bodyToken);
        }

        private static Token FindLatestSelectStatement(Token selectStatement)
        {
            // Walks down the union chain: each SELECT_STATEMENT containing a
            // SELECT_STATEMENT_UNION is replaced by that union's last non-comment token. For a
            // chain A, then B, then C, C is returned. Null comes back if the start is null or the
            // walk lands on a token that is not a SELECT_STATEMENT.
            while (selectStatement != null && selectStatement.Symbol.Index == SqlSymbol.SELECT_STATEMENT)
            {
                var selectStatementUnion = selectStatement.AsNonterminal.FindTokenNonRecursive(selectStatementUnionArray);
                if (selectStatementUnion == null)
                {
                    return selectStatement;
                }

                selectStatement = selectStatementUnion.AsNonterminal.LastTokenNonComment;
            }

            return null;
        }

        private static Token FindNearestSelectStatement(Token bodyToken)
        {
            switch (bodyToken.Symbol.Index)
            {
                case SqlSymbol.SELECT_STATEMENT:
                    return bodyToken;
                case SqlSymbol.WITH_SELECT_STATEMENT:
                    // The WITH form is searched for its SELECT_STATEMENT with withOperatorArray as
                    // the second symbol set; any other body symbol yields null.
                    return bodyToken.AsNonterminal.FindToken(selectStatementArray, withOperatorArray, null);
                default:
                    return null;
            }
        }

        private void FormatCursorBody(Token declarationToken, Token forToken, Token bodyToken)
        {
            SqlFormatterHelper.ShiftTokenOnNewLine(forToken);
            // FOR's indent is anchored on the declaration's parent, not on the declaration itself.
            // Its matching decrement is set on the declaration token, so the indent lasts until
            // the whole declaration ends.
            SqlFormatterHelper.SetIndentTag(forToken, new RelativeIndentTag(declarationToken.Parent,
                    m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));

            // The body is indented a fixed 4 from FOR, independent of the configured indent size,
            // and the decrement after the body closes just that step.
            SqlFormatterHelper.SetIndentTag(bodyToken, new RelativeIndentTag(forToken,
                4, m_options, IndentApplyType.Before));
            SqlFormatterHelper.SetIndentTag(bodyToken, new DecrementIndentTag(IndentApplyType.After));

            SqlFormatterHelper.SetIndentTag(declarationToken, new DecrementIndentTag(IndentApplyType.After));
        }

        private void FormatCursorSettings(Token forToken, Token bodyToken)
        {
            var selectStatement = FindNearestSelectStatement(bodyToken);
            var latestSelectStatement = FindLatestSelectStatement(selectStatement);
            var forClauseOpt = latestSelectStatement?.AsNonterminal.FindTokenNonRecursive(forClauseOptArray);
            if (forClauseOpt == null)
            {
                return;
            }

            var readUpdate = forClauseOpt.AsNonterminal.FindTokenNonRecursive(readUpdateArray);
            if (readUpdate == null)
            {
                return;
            }

            SqlFormatterHelper.ShiftTokenOnNewLine(forClauseOpt);
            SqlFormatterHelper.SetIndentTag(forClauseOpt, new RelativeIndentTag(forToken,
                0, m_options, IndentApplyType.Before));
            SqlFormatterHelper.SetIndentTag(forClauseOpt, new DecrementIndentTag(IndentApplyType.After));
        }
    }
}
