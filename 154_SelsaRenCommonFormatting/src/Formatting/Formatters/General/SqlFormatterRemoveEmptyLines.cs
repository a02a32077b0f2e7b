/*
 * Removes empty lines from the garbage before each terminal token. The garbage is split into
 * lines, each run of blank lines becomes one "\n", and whitespace-only lines disappear. The
 * rebuilt text is kept only when there were enough blank segments. Options can then restore one
 * empty line before a statement or around comments, and the last terminal's trailing garbage is
 * cleared.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using System.Text;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	/// <summary>
	/// Remove empty lines.
	/// </summary>
	class SqlFormatterRemoveEmptyLines : Formatter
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
				var singlelineComment = terminalToken.PreviousTerminal as CommentToken;
				bool breakAfterPrevSinglelineComment = singlelineComment != null && singlelineComment.IsSingleline;
				bool firstStatement = terminalToken.PreviousTerminal == null && formattingContext.IsFirstStatementLocal;
				bool lastStatement = terminalToken.NextTerminal == null;

				// Normalising "\r\n" and "\r" to "\n" makes each line break produce one split
				// segment.
				string[] garbageLines = terminalToken.PrecedingGarbageText.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n');
				var builder = new StringBuilder();
				// Both counters start at -1. For "\n\n" (three empty segments),
				// tempGarbageEmptyLineCount ends at 2, garbageEmptyLineCount ends at 1, and
				// builder holds "\n".
				int garbageEmptyLineCount = -1;
				int tempGarbageEmptyLineCount = -1;
				bool emptyLineFound = false;

				foreach (string line in garbageLines)
				{
					if (string.IsNullOrEmpty(line.Trim()))
					{
						tempGarbageEmptyLineCount++;
						if (emptyLineFound == true)
						{
							garbageEmptyLineCount++;
						}
						else
						{
							// At the first statement, the run of blank lines adds no newline at
							// all.
							if (!firstStatement)
								builder.Append("\n");
							emptyLineFound = true;
						}
					}
					else
					{
						emptyLineFound = false;
						builder.Append(line);
					}
				}

				// A single break, "\n", gives a count of 1 and keeps its garbage. Garbage "\n\n"
				// is rewritten to "\n" unless an option puts the empty line back.
				if (tempGarbageEmptyLineCount > 1)
				{
					if (m_options.GeneralKeepEmptyLineBeforeStatement && !terminalToken.IsComment)
					{
						if (SqlFormatterHelper.IsFirstTerminalInStatement(terminalToken)
						&& !SqlFormatterHelper.IsInSubQuery(terminalToken)
						&& garbageEmptyLineCount > 0)
						{
							builder.Insert(0, "\n");
						}
					}

					CommentToken currentSingleLineComment = terminalToken as CommentToken;

					if (m_options.GeneralKeepEmptyLineAroundComments)
					{
						// Because && binds tighter than ||, this is true when the current token is
						// a comment, or when the previous one is a comment and
						// KeepEmptyLineBeforeStatement is off.
						if (currentSingleLineComment != null || singlelineComment != null &&
							!m_options.GeneralKeepEmptyLineBeforeStatement)
						{
							if (garbageEmptyLineCount > 0)
							{
								// The empty line is restored unless both the current and previous
								// tokens are comments of the same single-line or multi-line kind.
								if (currentSingleLineComment == null || singlelineComment == null
									|| (currentSingleLineComment != null && singlelineComment != null
									&& currentSingleLineComment.IsSingleline != singlelineComment.IsSingleline))
								{
									builder.Insert(0, "\n");
								}
							}
						}
					}

					string garbageText = builder.ToString();
					// The newline is converted back to the platform form only after building,
					// since the counting above relies on "\n".
					if (GarbageConstants.GetNewLine() != "\n")
					{
						garbageText = garbageText.Replace("\n", GarbageConstants.GetNewLine());
					}

					terminalToken.PrecedingGarbage.Initialize(garbageText);
				}
				// The last terminal has no following token, so its trailing garbage is cleared.
				if (lastStatement)
				{
					terminalToken.FollowingGarbage?.Clear();
				}
			}
		}
	}
}
