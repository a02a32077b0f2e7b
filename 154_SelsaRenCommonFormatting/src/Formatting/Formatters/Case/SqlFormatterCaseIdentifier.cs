/*
 * Chooses identifier tokens for the shared case pass, leaving out names that fall under other case
 * rules. A token is handed on only when it has no type-name ancestor and is not recognised as a
 * system function name. It must also not be a known table hint inside a qualified function that
 * SqlFormatterCaseSystemFunction.IsFunction rejects.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using static SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;

// ReSharper disable LoopCanBeConvertedToQuery

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    internal class SqlFormatterCaseIdentifier : SqlFormatterCase
    {
        private const int ObjectNameIndex = 2398;
        private const int QualifiedFunctionIndex = 2476;
        private const int TableHintIndex = 2212;
        private const int TypeNameIndex = 2616;

        public SqlFormatterCaseIdentifier(
            CaseType caseAction,
            int properCaseOffset,
            Type tokenType,
            FormattingOptions options,
            FormattingLogger logger)
            : base(caseAction, properCaseOffset, tokenType, options, logger)
        {
        }

        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            if (!IsTypeName(token) && !IsSystemFunctionName(token) && !IsTableHint(token))
            {
                caseTokens.Add(token);
            }
        }

        private static bool IsSystemFunctionName(Token token)
        {
            // The enclosing object name is what the helper checks, since the name may be split
            // into several parts; with no such ancestor the token itself is checked.
            Token qualifiedFunction = token.FindParent(ObjectNameIndex);
            Token parent = qualifiedFunction?.Parent;

            // An object name whose qualified function is a table source carrying table hints is
            // not a function call, so it is kept for the identifier case even if its text matches
            // a function name.
            if (parent?.Symbol.Index == QualifiedFunctionIndex && !SqlFormatterCaseSystemFunction.IsFunction(parent.AsNonterminal))
            {
                return false;
            }

            return SysObjectNamesHelper.IsFunctionName(qualifiedFunction ?? token);
        }

        private static bool IsTableHint(Token token)
        {
            // The object name's text must first be a known table hint before the tree shape is
            // checked.
            var tableHintBase = token.FindParent(ObjectNameIndex);

            if (tableHintBase == null || !SysObjectNamesHelper.IsTableHint(tableHintBase.Text))
                return false;

            var tableHint = tableHintBase.FindParent(TableHintIndex);

            if (tableHint == null || tableHint.Parent == null)
                return false;

            var container = tableHint.Parent;

            if (container.Symbol.Index != QualifiedFunctionIndex)
                return false;

            return !SqlFormatterCaseSystemFunction.IsFunction(container.AsNonterminal);
        }

        /// <summary>
        /// Any ancestor with the type-name index is enough to exclude the token.
        /// </summary>
        private static bool IsTypeName(Token token)
        {
            return token.FindParent(TypeNameIndex) != null;
        }
    }
}
