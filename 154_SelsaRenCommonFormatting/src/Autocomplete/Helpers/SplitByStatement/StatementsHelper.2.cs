using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Statement's helpers.
    /// </summary>
    static class StatementsHelper
    {
        #region symbol indexes
        /// <summary>
        /// Grammar symbol indexes that the token checks below compare against. They must match the
        /// indexes the parser assigns to these symbols.
        /// </summary>
        private const int TopSymbolIndex = 1493;
        private const int OpenParenSymbolIndex = 16;
        private const int CloseParenSymbolIndex = 17;
        private const int WithSymbolIndex = 1143;
        private const int TerminatingKeywordSymbolIndex = 1487;
        private const int NumberSymbolIndex = 868;
        private const int PercentSymbolIndex = 863;
        private const int TiesSymbolIndex = 1594;
        #endregion

        #region public methods
        /// <summary>
        /// Initializes top clause for the statement.
        /// </summary>
        /// <param name="statement">The statement.</param>
        /// <param name="sqlTemplate">The SQL template.</param>
        /// <returns>The top clause, or null if it can't be initialized.</returns>
        public static Statement InitializeTopClause(Statement statement, string sqlTemplate)
        {
            if (statement == null)
            {
                return null;
            }
            return InitializeTopClause(statement.SplitByGoResult, statement.Terminals, sqlTemplate);
        }

        /// <summary>
        /// Initializes top clause for the terminal tokens.
        /// </summary>
        /// <param name="splitByGoResult">The parent SplitByGOResult.</param>
        /// <param name="terminalTokens">The terminal tokens.</param>
        /// <param name="sqlTemplate">The SQL template.</param>
        /// <returns>Null if top clause can't be initialized.</returns>
        public static Statement InitializeTopClause(SplitByGoResult splitByGoResult, List<TerminalToken> terminalTokens, string sqlTemplate)
        {
            if (terminalTokens == null)
            {
                return null;
            }
            // This aliases the caller's list and does not copy it. Tokens moved into the TOP
            // clause are removed from the caller's list as well.
            List<TerminalToken> terminals = terminalTokens;
            int i = 0;
            // Nothing is taken unless the very first token is TOP. An empty list also returns
            // null.
            if (terminals.Count > 0
                && terminals[i].Symbol.Index == TopSymbolIndex)
            {
                // Tracks parenthesis depth, so that a close paren inside a nested expression does
                // not end the clause.
                int level = 0;
                bool found = false;
                i = 1;
                for (; i < terminals.Count; i++)
                {
                    switch (terminals[i].Symbol.Index)
                    {
                        case OpenParenSymbolIndex:
                            level++;
                            break;
                        case CloseParenSymbolIndex:
                            level--;
                            if (StatementsHelper.IsLastCloseBracketToken(level, terminals, i))
                            {
                                found = true;
                            }
                            break;
                        // WITH ends the clause unless TIES and the terminating keyword follow it.
                        // In that case the scan continues so the WITH TIES suffix stays in the
                        // clause.
                        case WithSymbolIndex:
                            if (!StatementsHelper.HasNextTiesToken(terminals, i))
                            {
                                found = true;
                            }
                            break;
                        case TerminatingKeywordSymbolIndex:
                            found = true;
                            break;
                        // A bare number ends the clause on that token. Stepping i back one cancels
                        // the loop increment, so the number is kept as the clause's last token.
                        case NumberSymbolIndex:
                            found = true;
                            i--;
                            break;
                    }
                    if (found)
                    {
                        break;
                    }
                }
                // The scan ran off the end without finding an end token. No clause is built and
                // the list is left untouched.
                if (i == terminals.Count)
                {
                    return null;
                }
                // These are the token sequences that may directly follow the clause end and still
                // belong to it, such as PERCENT, PERCENT WITH, or WITH.
                int[][] allowed = new int[][]
                {
                    new int[]
                    {
                        PercentSymbolIndex
                    },
                    new int[]
                    {
                        PercentSymbolIndex,
                        WithSymbolIndex
                    },
                    new int[]
                    {
                        WithSymbolIndex
                    }
                };
                // i becomes the index of the last token in the TOP clause, so tokens 0 through i
                // are moved.
                i = TerminalsHelper.ProcessAllowedTokens(terminals, i, allowed);
                Statement topClause = null;
                // The loop always takes element 0 because each removal shifts the remaining tokens
                // left. It runs i + 1 times.
                for (; i >= 0; i--)
                {
                    if (topClause == null)
                    {
                        // Create top clause
                        topClause = new TopClause(splitByGoResult, terminals[0].Location, sqlTemplate);
                    }
                    topClause.Terminals.Add(terminals[0]);
                    terminals.RemoveAt(0);
                }
                // This check can only succeed if no tokens were moved, which happens when i is
                // negative after the allowed-token processing.
                if (topClause != null && topClause.Terminals.Count == 0)
                {
                    topClause = null;
                }
                return topClause;
            }
            return null;
        }

        /// <summary>
        /// Determines whether the token is last close bracket which ends the section we are looking for.
        /// </summary>
        /// <param name="level">The bracket level.</param>
        /// <param name="tokens">The tokens.</param>
        /// <param name="index">The index of the terminal token.</param>
        /// <returns>
        ///   <c>true</c> if is last close bracket; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLastCloseBracketToken(int level, List<TerminalToken> tokens, int index)
        {
            // A close paren that is still inside an outer paren level does not end the clause.
            if (level > 0)
            {
                return false;
            }
            // A close paren followed by WITH is not the end, because a WITH or WITH TIES suffix
            // may come next.
            if (index + 1 < tokens.Count
                && tokens[index + 1].Symbol.Index == WithSymbolIndex)
            {
                return false;
            }
            if (StatementsHelper.HasNextTiesToken(tokens, index))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether next tokens are TIES.
        /// </summary>
        /// <param name="tokens">The tokens.</param>
        /// <param name="index">The index of the terminal token.</param>
        /// <returns>
        ///   <c>true</c> if has next ties token; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasNextTiesToken(List<TerminalToken> tokens, int index)
        {
            // This needs two tokens after index: TIES, then the terminating keyword. If the list
            // is too short, the result is false.
            return (index + 2 < tokens.Count
                && tokens[index + 1].Symbol.Index == TiesSymbolIndex
                && tokens[index + 2].Symbol.Index == TerminatingKeywordSymbolIndex);
        }

        /// <summary>
        /// Gets the last terminal of TOP clause.
        /// </summary>
        /// <param name="selectStatement">The select statement with only SELECT, TOP and FROM clauses.</param>
        /// <returns>Last terminal of TOP clase or Null if not found.</returns>
        internal static TerminalToken GetLastTerminalOfTop(SelectStatement selectStatement)
        {
            if (selectStatement == null)
            {
                return null;
            }
            // Only direct children are searched, not descendants. The TOP clause is expected under
            // the select list.
            Statement selectList = FindStatement(selectStatement.GetChilds(), typeof(SelectListClause));
            if (selectList == null)
            {
                return null;
            }
            TopClause top = FindStatement(selectList.GetChilds(), typeof(TopClause)) as TopClause;
            if (top == null || top.Terminals.Count == 0)
            {
                return null;
            }
            return top.Terminals[top.Terminals.Count - 1];
        }

        private static Statement FindStatement(IEnumerable<Statement> statements, Type type)
        {
            foreach (Statement statement in statements)
            {
                // The type must match exactly, so subclasses of the requested type are not
                // matched. Null children are skipped.
                if (statement != null
                    && statement.GetType().Equals(type))
                {
                    return statement;
                }
            }
            return null;
        }
        #endregion
    }
}
