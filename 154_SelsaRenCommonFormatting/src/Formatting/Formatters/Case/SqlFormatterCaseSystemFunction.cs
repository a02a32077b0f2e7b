/*
 * Picks the name token of system function calls for the shared case pass and decides when a
 * qualified-function node is really a function. IsFunction is also called by
 * SqlFormatterCaseIdentifier, so both formatters share one rule. Outside a FROM source every
 * qualified function counts. Inside one, a node with table hints in WITH form or with known hint
 * names is treated as a table reference instead.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using static SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    internal class SqlFormatterCaseSystemFunction : SqlFormatterCase
    {
        private const int CallArgumentIndex = 1825;
        private const int FunctionCallIndex = 2130;
        private const int QualifiedFunctionIndex = 2476;
        private const int ObjectNameIndex = 2398;
        private const int NamePartIndex = 2399;
        private const int TableHintIndex = 2212;
        private const int FromSourceIndex = 2674;
        private const int SelectQueryIndex = 2568;
        private const int HintIndex = 2211;
        private const int HintListIndex = 2209;
        private const int WithKeywordIndex = 850;

        public SqlFormatterCaseSystemFunction(
            CaseType caseAction,
            int properCaseOffset,
            Type tokenType,
            FormattingOptions options,
            FormattingLogger logger)
            : base(caseAction, properCaseOffset, tokenType, options, logger)
        {
        }

        /// <summary>
        /// Returns true unless the node lies in a from-source and owns a table-hint node whose hint
        /// list holds a WITH-led or recognised hint; a table source without such hints still counts
        /// as a function.
        /// </summary>
        public static bool IsFunction(NonterminalToken qualifiedFunction)
        {
            if (!IsInTableSource(qualifiedFunction))
            {
                return true;
            }

            var tableHint = ParsedTreeHelper.FindToken(qualifiedFunction, TableHintIndex);

            return tableHint == null || !IsTableHintList(tableHint);
        }

        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            // Only qualified-function and function-call nodes go through the table-source test;
            // call arguments and other nodes skip it.
            if (token.Symbol.Index == QualifiedFunctionIndex ||
                token.Symbol.Index == FunctionCallIndex)
            {
                if (!IsFunction(token.AsNonterminal))
                {
                    return;
                }
            }

            Token functionNameToken;

            // The name token is taken from the name-part child for call arguments and from the
            // object-name child for qualified functions. In all other cases it is the leftmost
            // terminal that is not a comment.
            switch (token.Symbol.Index)
            {
                case CallArgumentIndex:
                {
                    functionNameToken = token.AsNonterminal.FindTokenNonRecursive(NamePartIndex);
                    break;
                }
                case QualifiedFunctionIndex:
                {
                    functionNameToken = token.AsNonterminal.FindTokenNonRecursive(ObjectNameIndex);
                    break;
                }
                default:
                {
                    functionNameToken = token.AsNonterminal.LeftmostTerminalNonComment;
                    break;
                }
            }


            // Names that the helper does not report as function names add nothing to the list.
            if (!SysObjectNamesHelper.IsFunctionName(functionNameToken))
            {
                return;
            }

            // A nonterminal name contributes only its leftmost non-comment terminal.
            if (functionNameToken.IsTerminal)
            {
                caseTokens.Add(functionNameToken);
            }
            else
            {
                caseTokens.Add(functionNameToken.AsNonterminal.LeftmostTerminalNonComment);
            }
        }

        private static bool IsInTableSource(Token token)
        {
            // The check is true only when the ancestor found for these two indexes is the
            // from-source, so finding a select query first yields false.
            int[] parents = { FromSourceIndex, SelectQueryIndex };
            var parent = ParsedTreeHelper.FindParent(token, parents);

            return parent != null && parent.Symbol.Index == FromSourceIndex;
        }

        private static bool IsTableHintList(Token root)
        {
            // Collects hint nodes under the hint list. One hint that begins with the WITH keyword
            // or whose text is a known table hint is enough to return true, and an empty result
            // gives false.
            var tokenIndexes = new List<int> { HintIndex };
            var tableHints = ParsedTreeHelper.FindTokens((NonterminalToken)root, HintListIndex, tokenIndexes, null);

            if (tableHints.Count > 0)
            {
                foreach (NonterminalToken hint in tableHints)
                {
                    if (hint.Tokens[0].Symbol.Index == WithKeywordIndex || SysObjectNamesHelper.IsTableHint(hint.Text))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
