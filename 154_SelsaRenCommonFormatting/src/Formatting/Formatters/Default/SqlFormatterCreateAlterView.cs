/*
 * Lays out a CREATE or ALTER VIEW node. AS is moved to its own line, and a WITH directly under the
 * node is shifted and indented against the node's leftmost non-comment terminal. A
 * VIEW_ATTRIBUTE_LIST is shifted, and its own WITH and bracketed attributes are handled in
 * ProcessAttributeListToken. IndentWithToken serves both WITH cases and adds no tags when the
 * anchor terminal is missing.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL.Shared.Symbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    class SqlFormatterCreateAlterView : Formatter
    {
        public SqlFormatterCreateAlterView(FormattingOptions options, FormattingLogger logger) : base(options, logger) { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var asToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.AS);
            if (asToken != null)
                SqlFormatterHelper.ShiftTokenOnNewLine(asToken);

            var withToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.WITH);
            if (withToken != null)
            {
                IndentWithToken(withToken, token.AsNonterminal.LeftmostTerminalNonComment);
                SqlFormatterHelper.ShiftTokenOnNewLine(withToken);
            }

            var attributeListToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.VIEW_ATTRIBUTE_LIST);
            if (attributeListToken != null)
                ProcessAttributeListToken(attributeListToken, token);
        }

        private void IndentWithToken(Token withToken, Token commonToken)
        {
            // Without an anchor terminal there is nothing for the relative indent to follow, so
            // neither it nor the decrement that would undo it is set.
            if (commonToken != null)
            {
                SqlFormatterHelper.SetIndentTag(withToken, new RelativeIndentTag(commonToken,
                    m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));

                SqlFormatterHelper.SetIndentTag(withToken,
                    new DecrementIndentTag(IndentApplyType.After));
            }
        }

        private void ProcessAttributeListToken(Token token, Token parent)
        {
            // The whole attribute list goes on a new line, while the WITH inside it only gets
            // indent tags, measured against the parent view node's leftmost non-comment terminal.
            SqlFormatterHelper.ShiftTokenOnNewLine(token);

            var withToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.WITH);
            if (withToken != null)
                IndentWithToken(withToken, parent.AsNonterminal.LeftmostTerminalNonComment);

            var viewAttributeBracket = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.VIEW_ATTRIBUTE_BRACKET);
            if (viewAttributeBracket != null)
            {
                // Attributes inside the bracket get a one-step keyword indent that ends after the
                // bracket, and are then split at each comma.
                SqlFormatterHelper.SetIndentTag(viewAttributeBracket, new KeywordIndentTag(
                    1, IndentApplyType.Before));

                SqlFormatterHelper.SetIndentTag(viewAttributeBracket,
                    new DecrementIndentTag(IndentApplyType.After));

                SqlFormatterHelper.ShiftListElementByComma(viewAttributeBracket.AsNonterminal);
            }
        }
    }
}
