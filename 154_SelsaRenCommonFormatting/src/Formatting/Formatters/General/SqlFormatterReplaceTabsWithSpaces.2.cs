/*
 * Replaces tab characters in whitespace with spaces, up to the next tab stop. Starting at the
 * given token's leftmost terminal, it follows NextTerminal to the end of the chain. A running
 * column is carried across each terminal's preceding whitespace and its text. Tabs inside token
 * text are only measured, never replaced. The final terminal's trailing whitespace is processed
 * too.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;
using System;
using System.Text;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	#region Class SqlFormatterReplaceTabsWithSpaces

	internal class SqlFormatterReplaceTabsWithSpaces : Formatter
	{
		public SqlFormatterReplaceTabsWithSpaces(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}
	
		public override void Format(Token token, FormattingContext formattingContext)
		{
			if (token != null)
			{
				FormatToken(token, options.GeneralSpaceCountInTab);
			}
		}

		#region Private static methods

		private static void FormatToken(Token token, int tabSize)
		{
			int currentLinePosition = 0;

			TerminalToken firstNonCommentTerminal = token.IsTerminal ? token.AsTerminal : token.AsNonterminal.LeftmostTerminal;
			TerminalToken currentTerminal = firstNonCommentTerminal;

			while (currentTerminal != null)
			{
				currentLinePosition = ReplaceTabsInGarbage(currentTerminal.PrecedingGarbage, currentLinePosition, tabSize);

				currentLinePosition = CountTabsInTokenText(currentTerminal, currentLinePosition, tabSize);

				var nextTerminalToken = currentTerminal.NextTerminal;
				// Trailing whitespace is handled only for the terminal that ends the chain and is
				// flagged IsLastToken.
				if (nextTerminalToken == null && currentTerminal.IsLastToken)
				{
					ReplaceTabsInGarbage(currentTerminal.FollowingGarbage, currentLinePosition, tabSize);
				}

				currentTerminal = nextTerminalToken;
			}
		}

		/// <summary>
		/// Holds the rewritten text, or null, together with the column reached after the scan.
		/// </summary>
		private struct ReplaceResult
		{
			private readonly string m_changedText;
			private readonly int m_position;

			public ReplaceResult(string changedText, int position)
			{
				m_changedText = changedText;
				m_position = position;
			}

			public string ChangedText { get { return m_changedText; } }
			
			public int Position { get { return m_position; } }
		}

		/// <summary>
		/// Walks the text once. A tab advances to the next multiple of tabSize, so tabSize must be
		/// positive. For example, with tabSize 4 at column 5, it emits 4 - 5 % 4 = 3 spaces and
		/// moves to column 8. "\r" or "\n" resets the column to 0. Any other character advances the
		/// column by one.
		/// </summary>
		private static ReplaceResult ReplaceTabsInText(string text, int position, int tabSize, bool changeText)
		{
			bool builderDirty = false;

			StringBuilder stringBuilder = changeText ? new StringBuilder(text.Length) : null;
			// When changeText is false, characters are discarded and only the column is tracked.
			Action<char> appendChar = stringBuilder == null ? (Action<char>)(c =>{}) : (Action<char>)(c => stringBuilder.Append(c));

			foreach (char ch in text)
			{
				switch (ch)
				{
					case '\t':
						{
							int spaceCount = tabSize - position % tabSize;
							if (stringBuilder != null)
							{
								stringBuilder.Append(' ', spaceCount);
							}
							position += spaceCount;
							builderDirty = true;
							continue;
						}
					case '\r':
					case '\n':
						appendChar(ch);
						position = 0;
						continue;
				}

				appendChar(ch);
				++position;
			}

			// Null is returned whenever no tab was seen or changeText is false. This lets callers
			// skip rewriting whitespace that did not change.
			return new ReplaceResult(stringBuilder != null && builderDirty ? stringBuilder.ToString() : null, position);
		}

		private static int CountTabsInTokenText(Token token, int position, int tabSize)
		{
			return ReplaceTabsInText(token.Text, position, tabSize, false).Position;
		}

		/// <summary>
		/// Whitespace is reinitialized only when it actually contained a tab. The returned column
		/// feeds the next step of the walk.
		/// </summary>
		private static int ReplaceTabsInGarbage(GarbageContainer garbage, int position, int tabSize)
		{
			ReplaceResult replaceResult = ReplaceTabsInText(garbage.Text, position, tabSize, true);

			if (replaceResult.ChangedText != null)
			{
				garbage.Initialize(replaceResult.ChangedText);
			}

			return replaceResult.Position;
		}
		
		#endregion
	}

	#endregion
}
