/*
 * Formats a CREATE TABLE node only when it has an EXTERNAL_FORMAT_OPT child: the first non-comment
 * token of that clause is moved to a new line, and the rest of the table definition is left
 * unchanged by this formatter.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL.Shared.Symbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    class SqlFormatterCreateTable : Formatter 
    {
        public SqlFormatterCreateTable(FormattingOptions options, FormattingLogger logger) : base(options, logger) { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            //Find the external table definition and format it.
            var externalFormatToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.EXTERNAL_FORMAT_OPT);
            if (externalFormatToken != null)
                SqlFormatterHelper.ShiftFirstNonCommentTokenOnNewLine(externalFormatToken);
        }
    }
}
