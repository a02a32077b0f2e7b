/*
 * Indents the first terminal of a join statement relative to a WHERE or OUTER keyword found under
 * the nearest opt_from_clause or join_type ancestor. Format skips tokens whose grandparent is
 * join_on and returns when either the first terminal or the keyword is missing. It then builds a
 * NewLineRelativeIndentTag whose offset either clears the keyword text or uses a fixed size. A
 * DecrementIndentTag applied after the token closes the indent.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Joins
{
    internal class SqlFormatterJoinStatementPlacement : Formatter
    {
        public SqlFormatterJoinStatementPlacement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, m_options)) 
            {
                return; 
            }

            Token firstTerminalToken = null; 
            // Joins that sit directly inside a join_on grandparent keep firstTerminalToken null,
            // so the check below returns without changes.
            if (!(token.Parent.Parent.Symbol.Index == (int)Enums.NonTerminalId.join_on)) 
            { 
                firstTerminalToken = SqlFormatterHelper.GetFirstTerminal(token, false); 
            } 
            
            if (firstTerminalToken is null) 
            { 
                return; 
            }

            Token whereKeywordToken = GetKeywordToken(token);
            if (whereKeywordToken is null)
            {
                return;
            }

            IndentTagBase indentTag;
            switch (m_options.JoinsJoinStatementsIndentType)
            {
                case JoinStatementsIndentType.AlignWithPreviousKeyword:
                {
                    // The offset is the keyword length plus one, so for WHERE (5 characters) the
                    // indent is 6 and the text starts just past "WHERE ".
                    indentTag = new NewLineRelativeIndentTag(firstTerminalToken, whereKeywordToken, whereKeywordToken.Text.Length + 1, m_options, IndentApplyType.Before, false);
                }
                break;

                case JoinStatementsIndentType.Fixed:
                {
                    indentTag = new NewLineRelativeIndentTag(firstTerminalToken, whereKeywordToken, m_options.JoinsJoinStatementsFixedIndentSize, m_options, IndentApplyType.Before, false);
                }
                break;

                // Any other indent type leaves the token untagged.
                default:
                    return;
            }

            SqlFormatterHelper.SetIndentTag(firstTerminalToken, indentTag);
            SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
        }

        /// <summary>
        /// Finds the nearest ancestor that is either opt_from_clause or join_type, then returns its
        /// direct WHERE or OUTER child. It returns null when there is no such ancestor or when the
        /// ancestor has neither keyword as a direct child.
        /// </summary>
        private static Token GetKeywordToken(Token token)
        {
            var tokenIds = new[] 
            {
                (int)Enums.NonTerminalId.opt_from_clause,
                (int)Enums.NonTerminalId.join_type,
            };
            var parentToken = ParsedTreeHelper.FindParent(token, tokenIds);
            if (parentToken is null)
            {
                return null;
            }

            var keywordIds = new[]
            {
                (int)Enums.TerminalId.T_WHERE_KEYWORD,
                (int)Enums.TerminalId.T_OUTER_KEYWORD
            };
            return parentToken.AsNonterminal.FindTokenNonRecursive(keywordIds);
        }
    }
}
