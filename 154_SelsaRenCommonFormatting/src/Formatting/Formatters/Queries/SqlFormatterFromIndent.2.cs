/*
 * Puts the FROM keyword of a SELECT or UPDATE on its own line and indents it by
 * QueriesPlaceFromIndentType, relative to the SELECT or UPDATE keyword found among the parent's
 * children. Format sends SELECT_STMT tokens to the select path and every other token to the update
 * path. Both paths share SetBeforeIndent, which adds the opening indent and reports whether it
 * did. A DecrementIndentTag is added only when that report is true: in a SELECT it goes right
 * after FROM, and in an UPDATE it goes before WHERE or, when there is no WHERE, after the clause's
 * last terminal.
 */
using System;
using System.Linq;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Enums;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    /// <summary>
    /// Determines how and when the FROM from clause should be indented
    /// </summary>
    internal class SqlFormatterFromIndent : Formatter
    {
        public SqlFormatterFromIndent(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        { 
        }


        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Tokens rejected by IsAllowFormatDataStatement get neither the shift nor any indent.
            if (false == SqlFormatterHelper.IsAllowFormatDataStatement(token, options))
                return;

            if((int)SymbolType.SELECT_STMT == token.Symbol.Index)
                PerformIndentForFromClauseInSelect(token);
            else
                PerformIndentForFromClauseInUpdate(token);
        }

        private void PerformIndentForFromClauseInSelect(Token token)
        {
            Token termFrom = token.AsNonterminal.FindTokenNonRecursive((int)SymbolType.TERM_FROM);
            if (null != termFrom)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(termFrom);

                // SELECT is looked up as a direct child of the parent; without it, FROM stays
                // shifted but gets no indent.
                Token selectToken = token.Parent.FindTokenNonRecursive((int)SymbolType.TERM_SELECT);
                if (null == selectToken)
                    return;

                if (SetBeforeIndent(termFrom, selectToken))
                    SqlFormatterHelper.SetIndentTag(termFrom, new DecrementIndentTag(IndentApplyType.After));
            }
        }

        /// <summary>
        /// Sets a indent tag on common token for specific token
        /// </summary>
        /// <param name="token">source token</param>
        /// <param name="commonToken">common token</param>
        /// <returns>true if indent apply, otherwise false</returns>
        private bool SetBeforeIndent(Token token, Token commonToken)
        {
            // AlignWithKeyword ignores commonToken and uses a KeywordIndentTag, while Fixed
            // indents by QueriesPlaceFromFixedIndentSize relative to commonToken. Any other value
            // sets nothing and returns false.
            switch (options.QueriesPlaceFromIndentType)
            {
                case FromIndentType.AlignWithKeyword:
                    SqlFormatterHelper.SetIndentTag(token, new KeywordIndentTag(1, IndentApplyType.Before));
                    return true;
                case FromIndentType.Fixed:
                    SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(commonToken, options.QueriesPlaceFromFixedIndentSize, options, IndentApplyType.Before));
                    return true;
            }
            return false;
        }

        private void PerformIndentForFromClauseInUpdate(Token token)
        {
            Token termFrom = token.AsNonterminal.FindTokenNonRecursive((int)SymbolType.TERM_FROM);
            Token termWhere = token.AsNonterminal.FindTokenNonRecursive((int)SymbolType.TERM_WHERE);
            if (null == termFrom)
                return;

            SqlFormatterHelper.ShiftTokenOnNewLine(termFrom);

            Token updateToken = token.Parent.FindTokenNonRecursive((int)SymbolType.TERM_UPDATE, (int)SymbolType.TERM_UPDATE_RESERVED);
            if (null == updateToken)
                return;

            // When no opening indent was set, no decrement is added either, which keeps the two
            // balanced.
            if (false == SetBeforeIndent(termFrom, updateToken))
                return;

            //if where isn't specified, set indent for rightmost terminal
            if (null != termWhere)
                SqlFormatterHelper.SetIndentTag(termWhere, new DecrementIndentTag(IndentApplyType.Before));
            else
            {
                // Without WHERE, the indent closes after the clause's rightmost terminal instead.
                Token terminal = token.AsNonterminal.RightmostTerminal;
                if (null != terminal)
                    SqlFormatterHelper.SetIndentTag(terminal, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
