/*
 * Caps the line breaks before a terminal token, and only acts when its preceding whitespace
 * contains a line break. Non-line-break whitespace is dropped. If the previous terminal is a block
 * comment that starts on its own line, all preceding whitespace is dropped.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	internal class SqlFormatterChangeSeveralEmptyLineToOne : Formatter
	{
		public SqlFormatterChangeSeveralEmptyLineToOne(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}
	
		public override void Format(Token token, FormattingContext formattingContext)
		{
			var terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				// This count is taken before the clearing below, so it reflects the original
				// whitespace.
				int precedingGarbageLineBreakCount = terminalToken.PrecedingGarbage.GetLineBreakCount();
				bool isFirstTerminal = terminalToken.PreviousTerminal == null && formattingContext.IsFirstStatementLocal;
				
				if (terminalToken.PrecedingGarbage.IsContainLineBreak())
				{
					if (terminalToken.PreviousTerminal != null && terminalToken.PreviousTerminal.Symbol.Index == SqlSymbolIndex.BLOCK_COMMENT && terminalToken.PreviousTerminal.PrecedingGarbage.IsContainLineBreak())
					{
						terminalToken.PrecedingGarbage.Clear();
					}
					else
					{
						terminalToken.PrecedingGarbage.ClearExceptLineBreak();
					}

					var commentToken = terminalToken.PreviousTerminal as CommentToken;
					bool isPreviousTokenComment = commentToken != null && commentToken.IsSingleline;
					
					// A single-line comment before the token counts as one extra line break. For
					// example, 2 breaks after such a comment become 3, which triggers the cap.
					if (isPreviousTokenComment)
					{
						precedingGarbageLineBreakCount++;
					}
					
					// Three or more breaks collapse. After a single-line comment, or on the very
					// first terminal, they become GetNewLine(). Otherwise they become
					// GetNewLine2(). A count of 2 or less keeps only the line breaks left by the
					// clearing above.
					if (precedingGarbageLineBreakCount > 2)
					{
						if (isPreviousTokenComment || isFirstTerminal)
						{
							terminalToken.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine());
						}
						else
						{
							terminalToken.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine2());
						}
					}
				}
			}
		}
	}
}
