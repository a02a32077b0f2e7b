/*
 * Puts an empty line before and after each block comment, with each side controlled by its own
 * option, by editing the whitespace garbage around it. Before the comment, its preceding garbage
 * is padded until it holds two line breaks, or one at the start of a script or after a single-line
 * comment. After the comment, the following whitespace is padded at its front to two breaks.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
	/// <summary>
	/// SqlFormatterInsertEmptyLineBlockComments implementation
	/// </summary>
	internal class SqlFormatterInsertEmptyLineBlockComments : Formatter
	{
		/// <summary>
		/// Initializes an instance of the SqlFormatterInsertEmptyLineBlockComments class
		/// </summary>
		/// <param name="options">Instance of the FormattingOptions</param>
		/// <param name="logger">Instance of the FormattingLogger</param>
		public SqlFormatterInsertEmptyLineBlockComments(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{ }

		/// <summary>
		/// Formats the token using the formatter
		/// </summary>
		/// <param name="token">Token to format</param>
		/// <param name="formattingContext">Contextual information for the formatting</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			CommentToken commentToken = token as CommentToken;
			if (commentToken == null || !commentToken.IsBlock)
			{
				return;
			}

			Token previousToken = commentToken.PreviousTerminal;
			CommentToken prevCommentToken = previousToken as CommentToken;
			// Position of the first break; -1 means the comment shares a line with what precedes
			// it.
			int newLineFirstPos = commentToken.PrecedingGarbage.Text.IndexOf(Environment.NewLine, StringComparison.Ordinal);

			// Inserting line breaks before comment
			if(options.CommentsInsertLineBeforeBlockCommentEx)
			{
				// In these cases only one break is wanted, so no blank line is inserted above.
				bool isBeginningOfAScript = (formattingContext.IsFirstStatementLocal && previousToken == null)
				                            || (prevCommentToken != null && prevCommentToken.IsSingleline);

				if (newLineFirstPos == -1)
				{
					if (isBeginningOfAScript)
					{
						commentToken.PrecedingGarbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}", commentToken.PrecedingGarbage.Text, Environment.NewLine));
					}
					else
					{
						// Two breaks: one ends the previous line, one leaves it empty.
						commentToken.PrecedingGarbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", commentToken.PrecedingGarbage.Text, Environment.NewLine, Environment.NewLine));
					}
				}
				else if (!isBeginningOfAScript 
					&& commentToken.PrecedingGarbage.Text.IndexOf(Environment.NewLine, newLineFirstPos + Environment.NewLine.Length, StringComparison.Ordinal) == -1)
				{
					commentToken.PrecedingGarbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}", commentToken.PrecedingGarbage.Text, Environment.NewLine));
				}
			}

			// Inserting line breaks after comment
			GarbageContainer followingGarbageHolder = null;
			TerminalToken nextToken = commentToken.NextTerminal;
			// When the comment closes its parent, its following garbage is not used; the
			// whitespace before the next terminal is padded instead, and with no next terminal
			// nothing is done.
			if (!commentToken.IsLastToken)
			{
				followingGarbageHolder = commentToken.FollowingGarbage;
			}
			else
			{
				if (nextToken != null)
				{
					followingGarbageHolder = nextToken.PrecedingGarbage; // After comment
				}
			}

			if (followingGarbageHolder == null)
			{
				return;
			}

			int newLineIndex = followingGarbageHolder.Text.IndexOf(Environment.NewLine, StringComparison.OrdinalIgnoreCase);
			if (options.CommentsInsertLineAfterBlockCommentEx)
			{
				if (newLineIndex == -1)
				{
					// Breaks go in front so the comment's own line ends first and an empty line
					// follows.
					followingGarbageHolder.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", Environment.NewLine, Environment.NewLine, followingGarbageHolder.Text));
				}
				else if (followingGarbageHolder.Text.IndexOf(Environment.NewLine, newLineIndex + Environment.NewLine.Length, StringComparison.OrdinalIgnoreCase) == -1)
				{
					// Only one break so far; one more makes the blank line.
					followingGarbageHolder.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}", Environment.NewLine, followingGarbageHolder.Text));
				}
			}
		}
	}
}
