/*
 * Replaces tab characters with spaces in the garbage around terminals, expanding each tab to the
 * next tab stop. FormatToken starts at the given terminal or the leftmost terminal of the given
 * node and follows NextTerminal while it is not null. It carries a column position through each
 * terminal's preceding garbage and its text, so tab stops in garbage account for earlier text on
 * the same line. Token text is only measured and never rewritten.
 */
using System.Text;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	internal class SqlFormatterReplaceTabsWithSpaces : Formatter
	{
		public SqlFormatterReplaceTabsWithSpaces(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			string oldText = string.Empty;

			// The text is captured only when logging is on, so that before and after can be
			// logged.
			if (m_logger.IsEnabled)
				oldText = token.TextWithGarbage;

			if (token != null)
				FormatToken(token, m_options.GeneralSpaceCountInTab);

			if (m_logger.IsEnabled)
				m_logger.LogTokenIndentMessage(oldText, token.TextWithGarbage);
		}

		private static int CountTabsInTokenText(Token token, int position, int tabSize)
		{
			return ReplaceTabsInText(token.Text, position, tabSize, false).Position;
		}

		private static void FormatToken(Token token, int tabSize)
		{
			int position = 0;
			TerminalToken currentTerminal = token.IsTerminal ? token.AsTerminal : token.AsNonterminal.LeftmostTerminal;
			while (currentTerminal != null)
			{
				position = ReplaceTabsInGarbage(currentTerminal.PrecedingGarbage, position, tabSize);
				position = CountTabsInTokenText(currentTerminal, position, tabSize);

				var nextTerminal = currentTerminal.NextTerminal;
				// Following garbage is converted only when the chain ends at a token flagged
				// IsLastToken.
				if (nextTerminal == null && currentTerminal.IsLastToken)
				{
					ReplaceTabsInGarbage(currentTerminal.FollowingGarbage, position, tabSize);
					break;
				}
				currentTerminal = nextTerminal;
			}
		}

		private static int ReplaceTabsInGarbage(GarbageContainer garbage, int position, int tabSize)
		{
			ReplaceResult result = ReplaceTabsInText(garbage.Text, position, tabSize, true);
			if (result.ChangedText != null)
				garbage.Initialize(result.ChangedText);

			return result.Position;
		}

		private static ReplaceResult ReplaceTabsInText(string text, int position, int tabSize, bool changeText)
		{
			bool tabsOccurred = false;
			StringBuilder resultText = changeText ? new StringBuilder(text.Length) : null;
			foreach (char c in text)
			{
				switch (c)
				{
					case '\t':
						// Advances to the next multiple of tabSize: at column 5 with tabSize 4, 4
						// - 5 % 4 gives 3 spaces and reaches column 8, while at column 8 a full 4
						// spaces are added.
						int spaceCount = tabSize - position % tabSize;
						resultText?.Append(' ', spaceCount);
						position += spaceCount;
						tabsOccurred = true;
						break;
					// A line break resets the column, so the next tab is measured from the start
					// of the new line.
					case '\n':
					case '\r':
						resultText?.Append(c);
						position = 0;
						break;
					default:
						resultText?.Append(c);
						++position;
						break;
				}
			}
			// ChangedText stays null when no tab occurred or the text was only measured, so
			// ReplaceTabsInGarbage leaves that garbage untouched.
			return new ReplaceResult(resultText == null || !tabsOccurred ? null : resultText.ToString(), position);
		}

		/// <summary>
		/// Pairs the rewritten text, or null, with the column reached after the text.
		/// </summary>
		private struct ReplaceResult
		{
			public ReplaceResult(string changedText, int position)
			{
				ChangedText = changedText;
				Position = position;
			}

			public string ChangedText { get; }
			public int Position { get; }
		}
	}
}
