/*
 * Moves a CREATE TABLE storage clause to a new line, starting the break at the clause's first
 * non-comment token; a statement without a storage clause is left unchanged.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.SqlGrammar;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateTable : Formatter
    {
        public SqlFormatterCreateTable(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var storageClause = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalTableStorageClause);
            if (storageClause != null)
            {
                storageClause.ShiftFirstNonCommentTokenOnNewLine();
            }
        }
    }
}
