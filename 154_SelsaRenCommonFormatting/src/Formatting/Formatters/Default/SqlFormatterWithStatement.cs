/*
 * Lays out a WITH statement with common table expressions. The first expression found becomes the
 * anchor, and each later one starts a new line at offset zero from it. In every expression the
 * opening parenthesis moves to a new line, indented by the general indent from the anchor and
 * released after that expression. A direct ComDDCTE child, when present, is also moved to a new
 * line relative to the anchor.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Productions;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterWithStatement : Formatter
    {
        public SqlFormatterWithStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            token.AsNonterminal.FindTokenNonRecursive((int) ComDataDictionaryTokens.EWith);
            NonterminalToken firstCTE = null;
            var comDDCTE = token.AsNonterminal.FindTokenNonRecursive((int)ComDataDictionaryTokens.EComDDCTE);
            int index = 0;
            // When no expression is found the loop body never runs, so the ComDDCTE child is left
            // unformatted too.
            foreach (NonterminalToken nt in token.AsNonterminal.FindTokens(new[] { (int) ExpressionsAndFunctionsTokens.ECommonTableExpression }, new[] { (int)ExpressionsAndFunctionsTokens.ECommonTableExpression2 }, null))
            {
                // firstCTE is set on the first pass before any use below, so it is never null
                // where it serves as an anchor.
                if (index == 0)
                    firstCTE = nt;
                else
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(nt);
                    SqlFormatterHelper.SetIndentTag(nt, new RelativeIndentTag(firstCTE, 0, m_options, IndentApplyType.Before));
                }
                // The opening parenthesis of each expression goes on its own line, one general
                // indent past the anchor.
                var asToken = nt.FindTokenNonRecursive((int)OpenParenthesisConstants.EToken.EOpenParenthesis);
                if (asToken != null)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(asToken);
                    SqlFormatterHelper.SetIndentTag(asToken, new RelativeIndentTag(firstCTE, m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(nt, new DecrementIndentTag(IndentApplyType.After));
                }   
                // Runs inside the loop for each expression, always with the same child and anchor.
                if (comDDCTE != null)
                {
                    SqlFormatterHelper.ShiftFirstNonCommentTokenOnNewLine(comDDCTE);
                    SqlFormatterHelper.SetIndentTag(comDDCTE, new RelativeIndentTag(firstCTE, 0, m_options, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(comDDCTE, new DecrementIndentTag(IndentApplyType.After));
                }
                index++;
            }
        }
    }
}
