/*
 * Puts the FROM keyword on a new line and indents it relative to the statement keyword, for both
 * SELECT and UPDATE-style statements. Format sends a FromSearchClause token to the select path and
 * every other token to the update path. Both paths shift FROM, look for the anchor keyword among
 * the direct children of the clause's parent, and let SetBeforeIndent attach the indent. The
 * select path closes the indent right after FROM. The update path closes it before WHERE or, when
 * there is no WHERE, after the clause's last terminal.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    internal class SqlFormatterFromIndent : Formatter
    {
        public SqlFormatterFromIndent(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Formatting proceeds only when the helper allows data statements under the current
            // options.
            if (!SqlFormatterHelper.IsAllowFormatDataStatement(token, m_options))
            {
                return;
            }

            if (token.Symbol.Index == SqlGrammarConstants.FromSearchClause)
            {
                PerformIndentForFromClauseInSelect(token);
            }
            else
            {
                PerformIndentForFromClauseInUpdate(token);
            }
        }

        private void PerformIndentForFromClauseInSelect(Token token)
        {
            var tokenFrom = token.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.FROM);

            if (tokenFrom != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(tokenFrom);

                //Determine indent size from the "Select" keyword of the parent        
                var tokenSelectRelative = (Token)token.Parent.FindTokenNonRecursive(SqlGrammarConstants.SElect);

                if (tokenSelectRelative == null)
                {
                    return;
                }

                // The decrement is added only when SetBeforeIndent actually set an indent, so
                // increments and decrements stay paired.
                if (SetBeforeIndent(tokenFrom, tokenSelectRelative))
                {
                    SqlFormatterHelper.SetIndentTag(tokenFrom, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }

        private void PerformIndentForFromClauseInUpdate(Token token)
        {
            var tokenFrom = token.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.FROM);
            // WHERE is searched only among the clause's direct children; when found, it is where
            // the indent ends.
            var tokenLastElement = token.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.WHERE);

            if (tokenFrom == null)
            {
                return;
            }

            SqlFormatterHelper.ShiftTokenOnNewLine(tokenFrom);

            //Determine indent size from the "Update" keyword of the parent        
            var tokenUpdateRelative = (Token)token.Parent.FindTokenNonRecursive(SqlGrammarConstants.UPDATE, SqlGrammarConstants.StMergePattern);

            if (tokenUpdateRelative == null)
            {
                return;
            }

            //Decrement indent size on "where" keyword or on the last token
            if (!SetBeforeIndent(tokenFrom, tokenUpdateRelative))
            {
                return;
            }

            // Ending the indent before WHERE keeps WHERE itself at the outer level; without WHERE,
            // the indent ends after the clause's final terminal.
            if (tokenLastElement != null)
            {
                SqlFormatterHelper.SetIndentTag(tokenLastElement, new DecrementIndentTag(IndentApplyType.Before));
            }
            else
            {
                var tokenRightmostTerminal = token.AsNonterminal.RightmostTerminal;
                if(tokenRightmostTerminal != null)
                {
                    SqlFormatterHelper.SetIndentTag(tokenRightmostTerminal, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }

        /// <summary>
        /// Returns whether a tag was set: AlignWithKeyword adds a keyword indent, Fixed adds
        /// QueriesPlaceFromFixedIndentSize relative to commonToken, and any other option value sets
        /// nothing and returns false, so callers skip their decrement.
        /// </summary>
        private bool SetBeforeIndent(Token token, Token commonToken)
        {
            switch (m_options.QueriesPlaceFromIndentType)
            {
                case FromIndentType.AlignWithKeyword:
                    SqlFormatterHelper.SetIndentTag(token, new KeywordIndentTag(1, IndentApplyType.Before));
                    return true;
                case FromIndentType.Fixed:
                    SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(commonToken, m_options.QueriesPlaceFromFixedIndentSize, m_options,IndentApplyType.Before));
                    return true;
                default:
                    return false;
            }
        }
    }
}
