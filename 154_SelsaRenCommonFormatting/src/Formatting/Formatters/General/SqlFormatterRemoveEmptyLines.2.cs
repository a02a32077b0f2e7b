/*
 * Rebuilds the whitespace before a terminal token so that each run of blank lines shrinks to one
 * newline. Non-blank text (anything other than whitespace) is kept. Whitespace is only rewritten
 * when it holds at least two line breaks. An extra newline may then be added before a statement's
 * first terminal or next to comments, depending on the options. The last terminal loses its
 * trailing whitespace.
 */
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	#region Class SqlFormatterRemoveEmptyLines

	internal class SqlFormatterRemoveEmptyLines : Formatter
	{
		public SqlFormatterRemoveEmptyLines(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			var terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				var prevCommentToken = terminalToken.PreviousTerminal as CommentToken;
				bool isPreviousToken1LineComment = prevCommentToken?.IsSingleline ?? false;
				bool isFirstTerminal = terminalToken.PreviousTerminal == null && formattingContext.IsFirstStatementLocal;
				bool isLastTerminal = terminalToken.NextTerminal == null;

				// Line endings are normalized to "\n" first, so the split gives one piece per
				// line. For example, "\n\n  " becomes three blank pieces.
				string[] lines = terminalToken.PrecedingGarbageText.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n');

				StringBuilder sb = new StringBuilder();
				// Both counters start at -1. With three blank pieces, totalEmptyLineCount ends at
				// 2 and emptyLineCount ends at 2. The first blank piece of each run emits one
				// "\n", except on the first terminal; later blanks in the run are only counted.
				int emptyLineCount = -1;
				int totalEmptyLineCount = -1;
				bool isLastLineEmpty = false;

				foreach (string line in lines)
				{
					if (string.IsNullOrEmpty(line.Trim()))
					{
						totalEmptyLineCount++;

						if (isLastLineEmpty)
						{
							emptyLineCount++;
						}
						else
						{
							if (!isFirstTerminal)
							{
								sb.Append("\n");
							}
							isLastLineEmpty = true;
						}
					}
					else
					{
						isLastLineEmpty = false;
						sb.Append(line);
					}
				}

				// A value greater than 1 needs at least three pieces, which means at least two
				// line breaks. Plain "\n" gives only two pieces, so that whitespace is left
				// untouched.
				if (totalEmptyLineCount > 1)
				{
					if (options.GeneralKeepEmptyLineBeforeStatement
						&& !terminalToken.IsComment
						&& terminalToken.IsFirstTerminalInStatement()
						&& !terminalToken.IsInSubQuery()
						&& emptyLineCount > 0)
					{
						sb.Insert(0, "\n");
					}

					var currTokenComment = terminalToken as CommentToken;

					if (options.GeneralKeepEmptyLineAroundComments)
					{
						if (currTokenComment != null || (prevCommentToken != null && !options.GeneralKeepEmptyLineBeforeStatement))
						{
							if (emptyLineCount > 0)
							{
								// No newline is added between two comments of the same kind,
								// meaning both single-line or both not.
								if (currTokenComment == null || prevCommentToken == null
									|| (currTokenComment != null && prevCommentToken != null && currTokenComment.IsSingleline != prevCommentToken.IsSingleline))
								{
									sb.Insert(0, "\n");
								}
							}
						}
					}

					string preceding4Dot3 = sb.ToString();

					// The built text uses "\n" and is converted to the platform newline before it
					// is stored.
					if (GarbageConstants.GetNewLine() != "\n")
					{
						preceding4Dot3 = preceding4Dot3.Replace("\n", GarbageConstants.GetNewLine());
					}

					token.PrecedingGarbage.Initialize(preceding4Dot3);
				}

				//remove last empty lines
				if (isLastTerminal)
				{
					if (token.FollowingGarbage != null)
					{
						token.FollowingGarbage.Clear();
					}
				}
			}
		}
	}

	#endregion
}
