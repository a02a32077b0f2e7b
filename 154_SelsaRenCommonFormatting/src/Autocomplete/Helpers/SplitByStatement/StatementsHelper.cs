/*
 * Splits a leading TOP clause off a statement's token list and finds that clause again in a built
 * select tree. InitializeTopClause scans forward from a TOP token to find where the clause's
 * expression ends: a closing parenthesis at depth zero, PERCENT, WITH TIES or an integer constant.
 * It lets TerminalsHelper.ProcessAllowedTokens adjust that end, then moves the tokens from the
 * front of the caller's list into a new TopClause, so the list passed in shrinks.
 * GetLastTerminalOfTop walks a SelectStatement's children to the TopClause and returns that
 * clause's last token.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal static class StatementsHelper
    {
        /// <summary>
        /// The bound check index + 2 &lt; Count keeps both look-ahead reads in range. For example,
        /// with 5 tokens, index 2 reads tokens 3 and 4, while index 3 returns false at once.
        /// </summary>
        public static bool HasNextTiesToken(List<TerminalToken> tokens, int index)
        {
            return index + 2 < tokens.Count &&
                   tokens[index + 1].Symbol.Index == SymbolType.WITH.GetHashCode() &&
                   tokens[index + 2].Symbol.Index == SymbolType.TIES.GetHashCode();
        }

        /// <summary>
        /// Null-safe overload that forwards the statement's SplitByGoResult and its own Terminals
        /// list, so tokens are removed from that statement.
        /// </summary>
        public static Statement InitializeTopClause(Statement statement, string sqlTemplate)
        {
            if (statement == null)
            {
                return null;
            }

            return InitializeTopClause(statement.SplitByGoResult, statement.Terminals, sqlTemplate);
        }
        
        /// <summary>
        /// Returns null when the list is null or empty, when the first token is not TOP, or when
        /// the scan finds no end. In each of these cases the list is left unchanged.
        /// </summary>
        public static Statement InitializeTopClause(SplitByGoResult splitByGoResult, List<TerminalToken> terminalTokens, string sqlTemplate)
        {
            if (terminalTokens == null)
            {
                return null;
            }

            var tokens = terminalTokens;
            var index = 0;
            if (tokens.Count > 0 && tokens[index].Symbol.Index == SymbolType.TOP.GetHashCode())
            {
                // level is the parenthesis depth after TOP, and isPassed marks the token at which
                // the clause expression is judged complete, which stops the loop.
                var level = 0;
                var isPassed = false;
                index = 1;

                for (; index < tokens.Count; index++)
                {
                    switch (tokens[index].Symbol.Index)
                    {
                        case ((int)SymbolType.OC_PAREN):
                            level++;
                            break;
                        case ((int)SymbolType.CC_PAREN):
                            level--;

                            // A closing parenthesis ends the clause only when
                            // IsLastCloseBracketToken accepts it; otherwise the scan continues to
                            // a following PERCENT or TIES.
                            if (IsLastCloseBracketToken(level, tokens, index))
                                isPassed = true;
                            break;
                        // PERCENT ends the clause unless WITH TIES follows, in which case the scan
                        // goes on until the TIES case stops it.
                        case ((int)SymbolType.PERCENT):
                            if (!HasNextTiesToken(tokens, index))
                                isPassed = true;
                            break;
                        case ((int)SymbolType.TIES):
                        {
                            isPassed = true;
                            break;
                        }
                        // Steps back one so index points at the token before the constant. For TOP
                        // 10, index goes from 1 back to 0. Because of the break that follows, the
                        // loop increment never undoes this.
                        case ((int)SymbolType.INTEGER_CONSTANT):
                            isPassed = true;
                            index--;
                            break;
                    }

                    if (isPassed)
                        break;
                }

                // The loop ran off the end without isPassed. This includes a lone TOP, where index
                // starts at 1 and Count is 1.
                if (index == tokens.Count)
                {
                    return null;
                }

                // Each row is a symbol sequence given to ProcessAllowedTokens. Its result is used
                // below as the inclusive index of the clause's last token.
                int[][] allowedNextTokens =
                {
                    new []{(int)SymbolType.INTEGER},
                    new []{(int)SymbolType.INTEGER, (int)SymbolType.PERCENT },
                    new []{(int)SymbolType.PERCENT}
                };

                index = TerminalsHelper.ProcessAllowedTokens(tokens, index, allowedNextTokens);

                Statement topClause = null;
                // The loop runs index + 1 times, each time moving tokens[0] into the clause. For
                // index 2, the tokens TOP, x and y move in order. The clause's location is taken
                // from the TOP token.
                for(; index >= 0; index--)
                {
                    if (topClause == null)
                    {
                        topClause = new TopClause(splitByGoResult, tokens[0].Location, sqlTemplate);
                    }

                    topClause.Terminals.Add(tokens[0]);
                    tokens.RemoveAt(0);                        
                }

                if (topClause != null && topClause.Terminals.Count == 0)
                {
                    topClause = null;
                }

                return topClause;
            }

            return null;
        }

        /// <summary>
        /// A closing parenthesis ends TOP only at depth zero or below and when no PERCENT or WITH
        /// TIES follows. In TOP (5) PERCENT this returns false at ')', so the PERCENT case decides
        /// the end.
        /// </summary>
        public static bool IsLastCloseBracketToken(int level, List<TerminalToken> tokens, int index)
        {
            if (level > 0)
                return false;

            if (index + 1 < tokens.Count && tokens[index + 1].Symbol.Index == SymbolType.PERCENT.GetHashCode())
                return false;

            if (HasNextTiesToken(tokens, index))
                return false;

            return true;
        }

        /// <summary>
        /// Takes the first child whose exact type is SelectListClause, then that clause's first
        /// exact TopClause child. Returns null if either is missing or the TopClause has no tokens.
        /// </summary>
        internal static TerminalToken GetLastTerminalOfTop(SelectStatement selectStatement)
        {
            if (selectStatement == null)
            {
                return null;
            }
            var selectListClause = FindStatement(selectStatement.GetChilds(), typeof (SelectListClause));
            if (selectListClause == null)
            {
                return null;
            }
            var topClause = FindStatement(selectListClause.GetChilds(), typeof (TopClause)) as TopClause;
            if (topClause == null || topClause.Terminals.Count == 0)
            {
                return null;
            }

            return topClause.Terminals[topClause.Terminals.Count - 1];
        }

        /// <summary>
        /// Matches by exact runtime type, so subclasses do not match, and null entries are skipped.
        /// The first match wins.
        /// </summary>
        private static Statement FindStatement(IEnumerable<Statement> statements, System.Type type)
        {
            foreach (var statement in statements)
            {
                if (statement != null && statement.GetType().Equals(type))
                {
                    return statement;
                }                
            }
            return null;
        }
    }
}
