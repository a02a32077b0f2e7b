/*
 * When WHERE IN value-list formatting is on, finds the IN keyword under the given token. It checks
 * that IN is followed by an opening parenthesis and then another token, and takes that token as
 * the value list. Lists whose rule has at most one symbol are left as written. Otherwise
 * first-item and subsequent-item placement run as the WhereInValues options select, each with a
 * fresh FormattingContext(false).
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// WHERE IN Values - LIST PLACEMENT
    /// </summary>
    internal class SqlFormatterWhereInValuesListPlacement : Formatter
    {
        public SqlFormatterWhereInValuesListPlacement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {

        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // With value-list formatting off, the IN list keeps its layout.
            if (!options.ListOptions[ListType.WhereInValues].FormatList)
            {
                return;
            }

            //0. Get 'IN' token from the parent
            var t = token.AsNonterminal.FindToken(SelsaRenToken.IN) as TerminalToken;
            // A missing IN, or a non-terminal match, leaves the token untouched.
            if (t == null)
            {
                return;
            }

            //1. Check expression
            if (t.Next != null && t.Next.Symbol.Index == SelsaRenToken.Parenthesis_Open && t.Next.Next != null)
            {
                // Skips the opening parenthesis, so n is the content between the parentheses.
                var n = t.Next.Next.AsNonterminal;

                if (n != null)
                {
                    // With no rule attached, the single-value check is skipped and the list is
                    // formatted.
                    if (n.Rule != null)
                    {
                        // Example: in col IN (5) the list rule holds one symbol, so there is
                        // nothing to split and the method returns; in col IN (1, 2) the count is
                        // above 1 and placement runs.
                        if (n.Rule.SymbolCount <= 1)
                        {
                            //Since LEFT/RIGHT PARENTH is excluded in the rule list, if the symbol count value is 1, we know
                            //that the table value constructor has one value
                            return;
                        }
                    }

                    //2. Format list
                    if (options.ListOptions[ListType.WhereInValues].PlaceListOnNewLine)
                    {
                        new SqlFormatterFirstColumnPlacement(options, logger, ListType.WhereInValues).Format(n, new FormattingContext(false));
                    }
                    // Checked independently, so items can be split onto separate lines without
                    // moving the first item.
                    if (options.ListOptions[ListType.WhereInValues].PlaceEachItemOnSeparateLine)
                    {
                        new SqlFormatterSubsequentColumnsPlacement(options, logger, ListType.WhereInValues).Format(n, new FormattingContext(false));
                    }
                }
            }
        }
    }
}
