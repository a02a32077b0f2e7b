/*
 * Ensures a line break precedes each statement's first non-comment terminal, skipping past a
 * leading semicolon. GO is left alone. If the whitespace before that terminal already contains
 * "\r\n\r\n" it is kept as is.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	internal class AddEmptyLineBeforeEachStatement: Formatter
	{
		public AddEmptyLineBeforeEachStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}
		
		public override void Format(Token token, FormattingContext formattingContext)
		{
			var terminal = token.AsNonterminal.LeftmostTerminalNonComment;

			if (terminal.Symbol.Index == SqlSymbolIndex.SEMICOLON)
			{
				//get the first terminal in statement
				terminal = terminal.NextTerminalNonComment;

				if (terminal == null)
				{
					return;
				}
			}

			// The text is trimmed and compared case-insensitively, so " Go" also counts as GO. If
			// the existing whitespace has one "\r\n", it becomes GetNewLine2(). If it has none, it
			// becomes GetNewLine().
			if (SelsaRen.Common.Formatting.Helpers.StringUtility.Compare(terminal.TextWithGarbageNonComment.Trim(),"go", true) != 0)
			{
				if(!terminal.PrecedingGarbage.Text.Contains("\r\n\r\n"))
				{
					if (terminal.PrecedingGarbage.Text.Contains("\r\n"))
					{
						terminal.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine2());
					}
					else
					{
						terminal.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine());
					}
				}
			}
		}
	}
}
