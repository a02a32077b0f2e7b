/*
 * Forces first-column placement for a column list that directly follows DISTINCT. A new
 * FormattingOptions is filled from the current options, and its Columns list options are
 * overridden to format the list, start it on a new line and align the first item with the keyword.
 * The shared first-column placement formatter then runs with those options and the caller's
 * context.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    internal class SqlFormatterFirstColumnPlacementSelectDistinct : Formatter
    {
        public SqlFormatterFirstColumnPlacementSelectDistinct(FormattingOptions options, FormattingLogger logger, ListType listType)
            : base(options, logger)
        {

        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Only nonterminal tokens are handled here; a null token is ignored.
            if (token != null && token.IsNonterminal)
            {
                // Comments are skipped both in finding the list's first terminal and in stepping
                // back from it, so a comment between DISTINCT and the first column does not block
                // the match.
                var prev = token.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment;
                if (prev != null && prev.Symbol.Index == SelsaRenToken.DISTINCT)
                {
                    // The overrides go on this separate options object, not on this.options, and
                    // it is passed only to the formatter below.
                    FormattingOptions formattingOptions = new FormattingOptions();
                    formattingOptions.CopySettings(this.options);
                    formattingOptions.ListOptions[ListType.Columns].FormatList = true;
                    formattingOptions.ListOptions[ListType.Columns].PlaceListOnNewLine = true;
                    formattingOptions.ListOptions[ListType.Columns].FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                    new SqlFormatterFirstColumnPlacement(formattingOptions, this.logger, ListType.Columns).Format(token, formattingContext);
                }
            }
        }
    }
}
