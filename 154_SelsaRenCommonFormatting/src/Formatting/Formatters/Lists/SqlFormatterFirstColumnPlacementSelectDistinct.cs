/*
 * Adds first-column placement to a SELECT list only when DISTINCT comes right before it. It does
 * this by running SqlFormatterFirstColumnPlacement with a copy of the options that forces
 * column-list formatting, placement on a new line and keyword alignment. The constructor's
 * listType is ignored, and the original options object is never modified.
 */
using System;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// SqlFormatterFirstColumnPlacementSelectDistinct
    /// </summary>
    internal class SqlFormatterFirstColumnPlacementSelectDistinct : Formatter
	{
		/// <inheritdoc />
		public SqlFormatterFirstColumnPlacementSelectDistinct(FormattingOptions options, 
            FormattingLogger logger, ListType listType)
			: base(options, logger)
		{ }

		/// <inheritdoc />
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Terminals and null are skipped silently instead of raising the wrong-token exception
			// used by the other formatters.
			if ((token == null) || (!token.IsNonterminal))
			{
				return;
			}

			// The token before the list's first code terminal is the keyword in front of it, such
			// as DISTINCT; comments are skipped on both sides.
			Token prevDistinct = token.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment;
			if ((prevDistinct != null) && (prevDistinct.Symbol.Index == TSqlSymbols.DISTINCT))
			{
				// A fresh copy is used so that forcing these three settings does not change the
				// options shared with other formatters.
				FormattingOptions options = new FormattingOptions();
				options.CopySettings(m_options);

				options.ListOptions[ListType.Columns].FormatList = true;
				options.ListOptions[ListType.Columns].PlaceListOnNewLine = true;
				options.ListOptions[ListType.Columns].FirstItemIndentType = ItemListIndentType.AlignWithKeyword;

				// A new formatter is built on every call because the changed options are fixed at
				// construction.
				new SqlFormatterFirstColumnPlacement(options, m_logger,
					ListType.Columns).Format(token, formattingContext);
			}
		}
	}
}
