/*
 * When table-list formatting is on, finds the FROM keyword under the given clause token and treats
 * the token right after it as the table list. If that token is a nonterminal, first-item placement
 * and then subsequent-item placement run on it, each only when its own Tables option is set. Each
 * helper gets a fresh FormattingContext(false), not the caller's context.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// FROM - LIST PLACEMENT
    /// </summary>
    internal class SqlFormatterFROMListPlacement : Formatter
    {
        public SqlFormatterFROMListPlacement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {

        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // With table-list formatting switched off, the clause is left exactly as written.
            if (!this.options.ListOptions[ListType.Tables].FormatList)
            {
                return;
            }

            //0. Get 'FROM' token from the parent from clause
            var t = token.AsNonterminal.FindToken(SelsaRenToken.FROM) as TerminalToken;
            // The as-cast yields null both when FROM is not found and when the found token is not
            // a terminal; either way nothing is formatted.
            if (t == null)
            {
                return;
            }

            //1. Check for from list
            if (t.Next != null)
            {
                // If the token after FROM is a terminal, the cast gives null and no list placement
                // runs.
                var n = t.Next as NonterminalToken;
                if (n != null)
                {
                    //i.e. FROM my.test as a join test as b on a.id = b.id... ==========================================================
                    //2. Format list
                    if (this.options.ListOptions[ListType.Tables].PlaceListOnNewLine)
                    {
                        new SqlFormatterFirstColumnPlacement(this.options, this.logger, ListType.Tables).Format(n, new FormattingContext(false));
                    }
                    // Independent of the check above, so each-item-on-its-own-line can run without
                    // moving the first item.
                    if (this.options.ListOptions[ListType.Tables].PlaceEachItemOnSeparateLine)
                    {
                        new SqlFormatterSubsequentColumnsPlacement(this.options, this.logger, ListType.Tables).Format(n, new FormattingContext(false));
                    }
                }
            }
        }
    }
}
