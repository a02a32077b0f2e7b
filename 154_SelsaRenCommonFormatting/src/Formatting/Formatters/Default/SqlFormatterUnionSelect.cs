/*
 * Formats a set operator between queries so that the operator keyword, and the first terminal
 * after it that is not OFFSET, each start a new line. The operator is indented with offset zero
 * relative to the start of the whole token, and that indent is released after the token.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterUnionSelect : Formatter
    {
        public SqlFormatterUnionSelect(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token operatorType = token.AsNonterminal.FindTokenNonRecursive(TokenListHelper.OperatorType);
            if (operatorType != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(operatorType);

                var def = operatorType.AsTerminal.NextTerminalNonComment;
                // OFFSET terminals directly after the operator are passed over, so the break goes
                // before the first following terminal of another kind.
                while (def != null && def.Symbol.Index == (int)OffsetAndConstants.EToken.EOffset)
                    def = def.NextTerminalNonComment;
                if (def != null)
                    SqlFormatterHelper.ShiftTokenOnNewLine(def);

                // Places the operator relative to the leftmost terminal of the whole token with no
                // extra offset.
                SqlFormatterHelper.SetIndentTag(operatorType, new RelativeIndentTag(token.AsNonterminal.LeftmostTerminalNonComment, 0, m_options, IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
