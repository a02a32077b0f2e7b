/*
 * Moves the SET keyword of an UPDATE statement onto its own line and indents it relative to the
 * statement's leftmost non-comment terminal, which is treated as the UPDATE keyword. The indent
 * size comes from QueriesPlaceSetIndentType, and a DecrementIndentTag after SET closes it again.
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
    /// Determines how and when columns list in SET clause from UPDATE should be indented
    /// <remarks>Actual only for Data statements i.e when formatting IBuffer</remarks>
    /// </summary>
    internal class SqlFormatterSetIndent : Formatter
    {
        public SqlFormatterSetIndent(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }
        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (false == SqlFormatterHelper.IsAllowFormatDataStatement(token, options))
                return;

            // Only UpdateStm tokens are handled; every other symbol that passes the check is
            // ignored.
            if ((int)SymbolType.UpdateStm == token.Symbol.Index)
            {
                Token update = token.AsNonterminal.LeftmostTerminalNonComment;
                PerformIndentForSetClauseInUpdate(token, update);
            }
        }

        private void PerformIndentForSetClauseInUpdate(Token token, Token updateToken)
        {
            Token termSet = token.AsNonterminal.FindTokenNonRecursive((int)SymbolType.TERM_SET);
            if (null == termSet)
                return;

            SqlFormatterHelper.ShiftTokenOnNewLine(termSet);

            // A null tag means the option asks for no indent, so SET keeps its new line but gets
            // no tags.
            IndentTagBase indent = CreateBeforeIndentTag(updateToken);
            if (null == indent)
                return;

            SqlFormatterHelper.SetIndentTag(termSet, indent);
            // The decrement is added only after the opening indent has been set, which keeps the
            // pair balanced.
            SqlFormatterHelper.SetIndentTag(termSet, new DecrementIndentTag(IndentApplyType.After));
        }

        private IndentTagBase CreateBeforeIndentTag(Token updateToken)
        {
            Token token;
            int indent;
            switch (options.QueriesPlaceSetIndentType)
            {
                // AlignWithKeyword offsets by the keyword length plus one, so "UPDATE" gives 6 + 1
                // = 7 columns; Fixed uses QueriesPlaceSetFixedIndentSize, and any other value
                // returns null.
                case SetIndentType.AlignWithKeyword: token = updateToken; indent = updateToken.Text.Length + 1; break;
                case SetIndentType.Fixed: token = updateToken; indent = options.QueriesPlaceSetFixedIndentSize; break;
                default: return null;
            }
            if (null == token)
                return null;
            return new RelativeIndentTag(token, indent, options, IndentApplyType.Before);
        }
    }
}
