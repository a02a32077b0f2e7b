using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    /// <summary>
    /// Implementation of the case formatting by the system function.
    /// </summary>
    internal class SqlFormatterCaseSystemFunction : SqlFormatterCase
    {
        /// <summary>
        /// Constructing the object.
        /// </summary>
        /// <param name="caseAction">Specify the type of case need to apply.</param>
        /// <param name="properCaseOffset">Proper case offset.</param>
        /// <param name="tokenType">Token type.</param>
        /// <param name="options">Instance of the sql formatter.</param>
        /// <param name="logger">Instance of the formatting logger</param>
        public SqlFormatterCaseSystemFunction(
            CaseType caseAction, int properCaseOffset, TerminalToken.Type tokenType, FormattingOptions options,
            FormattingLogger logger)
            : base(caseAction, properCaseOffset, tokenType, options, logger)
        {
        }

        /// <summary>
        /// Prepare case tokens, if current token is system function or global variable.
        /// </summary>
        /// <param name="token">System function or global variable token.</param>
        /// <param name="caseTokens">[out] collection of the tokens to be case changed.</param>
        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            // Both function-call shapes can also parse a table hint list written after a table
            // name, so those are weeded out before looking for a name.
            if (token.Symbol.Index == (int)Symbols.QualifiedFunction ||
                token.Symbol.Index == (int)Symbols.FunctionCall)
            {
                if (!IsFunction(token.AsNonterminal))
                {
                    return;
                }
            }
            Token terminalToken;
            // Each shape keeps its name in a different child: a function call body under
            // FunctionName, a qualified function under ObjectIdentifier, anything else at its
            // leftmost non-comment terminal.
            switch (token.Symbol.Index)
            {
                case (int)Symbols.FunctionCallBody:
                    terminalToken = token.AsNonterminal.FindTokenNonRecursive((int) Symbols.FunctionName);
                    break;
                case (int)Symbols.QualifiedFunction:
                    terminalToken = token.AsNonterminal.FindTokenNonRecursive((int)Symbols.ObjectIdentifier);
                    break;
                default:
                    terminalToken = token.AsNonterminal.LeftmostTerminalNonComment;
                    break;
            }
            // Only names known as system functions or global variables get this case; user
            // functions are left to the identifier formatter.
            if (!SysObjectNamesHelper.IsFunctionName(terminalToken))
            {
                return;
            }
            // The name found may still be a nonterminal such as an object identifier, so its first
            // real terminal is the one to change.
            if (terminalToken.IsTerminal)
            {
                caseTokens.Add(terminalToken);
            }
            else
            {
                caseTokens.Add(terminalToken.AsNonterminal.LeftmostTerminalNonComment);
            }
        }

        #region Public methods.

        /// <summary>
        /// Returns true if the parse tree token is function or false if it is table hint list.
        /// </summary>
        /// <param name="qualifiedFunction">Root token to check.</param>
        /// <returns>True is parse tree is function.</returns>
        public static bool IsFunction(NonterminalToken qualifiedFunction)
        {
            // Outside a qualified table source the parenthesised form cannot be a table hint list,
            // so it is always a function there.
            if (!IsInTableSource(qualifiedFunction))
            {
                return true;
            }
            // A call without an argument list cannot hold hints, so it counts as a function.
            Token callArgumentList = ParsedTreeHelper.FindToken(
                qualifiedFunction, (int) Symbols.CallArgumentList);
            return callArgumentList == null || !IsTableHintList(callArgumentList);
        }

        #endregion Public methods.

        #region Private methods.

        /// <summary>
        /// Check if token is in tableSource.
        /// </summary>
        /// <param name="token">Token that need to be checked.</param>
        /// <returns>True if token is in table source.</returns>
        private static bool IsInTableSource(Token token)
        {
            // The upward search stops at either of these symbols; only stopping at a plain
            // qualified table source places the token inside a table source.
            int[] ignoreParents = new int[] {
                (int)Symbols.QualifiedTableSource,
                (int)Symbols.QualifiedTableSourceOrSubExpression
            };
            Token qualifiedTableSource = ParsedTreeHelper.FindParent(token, ignoreParents);

            return qualifiedTableSource != null &&
                qualifiedTableSource.Symbol.Index == (int)Symbols.QualifiedTableSource;
        }

        /// <summary>
        /// Returns true if there is at least one table hint in the call input arguments list.
        /// </summary>
        /// <param name="root">Call argument list token.</param>
        /// <returns>True if the list contains a table hint.</returns>
        private static bool IsTableHintList(Token root)
        {
            // The search does not go below a nested table hint list, so only hints at this level
            // are checked.
            List<int> terminalExpressions = new List<int>();
            terminalExpressions.Add((int) Symbols.TableHintList);
            List<Token> tableHintIdentifier = ParsedTreeHelper.FindTokens(
                root.AsNonterminal, (int) Symbols.TableHintApex, terminalExpressions);
            if (tableHintIdentifier.Count > 0)
            {
                foreach (NonterminalToken token in tableHintIdentifier)
                {
                    // A hint whose first child is a syntax error also counts as a hint, so a
                    // half-typed hint list is not taken as a function call.
                    if (token.Tokens[0].Symbol.Index == (int) Symbols.SyntaxError ||
                        SysObjectNamesHelper.IsTableHint(token.Text))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion Private methods.
    }
}
