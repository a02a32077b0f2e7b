/*
 * Moves the AS keyword of an alias onto a new line and indents it, either aligned with the keyword
 * or at a fixed offset from the enclosing statement. AS is looked for only among the token's
 * direct children, and only when the token lies under a select statement, FROM clause or symbol
 * 2709 parent. The indent tag goes on AS and a decrement after the token's last non-comment
 * terminal, so the indent spans from AS through the alias identifier.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    internal class SqlFormatterAsIndent : Formatter
    {
        public SqlFormatterAsIndent(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var tokenAs = token.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.AS);

            if (tokenAs == null)
            {
                return;
            }

            if (!NeedFormatAlias(token))
            {
                return;
            }

            // The shift happens before the option is read, so with any other option value AS still
            // moves to a new line, just without an indent.
            SqlFormatterHelper.ShiftTokenOnNewLine(tokenAs);

            IndentTagBase indentTag = null;

            switch (m_options.QueriesAliasesPlaceAsIndentType)
            {
                case Enums.AsIndentType.AlignWithKeyword:
                    indentTag = new KeywordIndentTag(1, IndentApplyType.Before);
                    break;
                case Enums.AsIndentType.Fixed:
                    // Fixed offsets by QueriesAliasesPlaceAsFixedIndentSize from the statement
                    // that GetParentStatement returns; if none is found no indent is set.
                    var tokenSelectRelative = SqlFormatterHelper.GetParentStatement(token);
                    if (tokenSelectRelative != null)
                    {
                        indentTag = new RelativeIndentTag(tokenSelectRelative, m_options.QueriesAliasesPlaceAsFixedIndentSize,
                                                  m_options, IndentApplyType.Before);
                    }
                    break;
            }

            var tokenIdentifier = token.AsNonterminal.RightmostTerminalNonComment;

            if (indentTag != null && tokenIdentifier != null)
            {
                SqlFormatterHelper.SetIndentTag(tokenAs, indentTag);
                SqlFormatterHelper.SetIndentTag(tokenIdentifier, new DecrementIndentTag(IndentApplyType.After));
            }
        }

        /// <summary>
        /// Returns true when FindParent finds an ancestor with any of the three listed symbol
        /// indexes.
        /// </summary>
        private static bool NeedFormatAlias(Token token)
        {
            int[] parentArray = {
                                     SqlGrammarConstants.StSelectStatement,
                                     SqlGrammarConstants.FromSearchClause,
                                     2709
                                 };
            
            var commonToken = SqlFormatterHelper.FindParent(token, parentArray);

            //check validity of token "AS" to be formatted
            return commonToken != null;
        }
    }
}
