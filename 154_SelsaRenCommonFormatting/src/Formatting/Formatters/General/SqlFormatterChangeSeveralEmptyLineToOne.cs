/*
 * Limits blank lines in the garbage before each terminal token. Garbage that contains a line break
 * is first stripped of everything except its line breaks. It is then reset to one or two newlines
 * when the line break count is over two. A preceding single-line comment counts as one extra
 * break. After such a comment, or at the first statement, the garbage gets GetNewLine() rather
 * than GetNewLine2().
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	/// <summary>
	/// Change several empty lines to one.
	/// </summary>
	internal class SqlFormatterChangeSeveralEmptyLineToOne : Formatter
	{
		public SqlFormatterChangeSeveralEmptyLineToOne(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			var terminalToken = token as TerminalToken;
            if (terminalToken != null)
            {
                int emptyLineCount = SqlFormatterHelper.GetLineBreakCount(terminalToken.PrecedingGarbage);
                bool firstStatement = terminalToken.PreviousTerminal == null && formattingContext.IsFirstStatementLocal;
                if (terminalToken.PrecedingGarbage.IsContainLineBreak())
                {
                    // After a multi-line garbage comment that already starts on its own line, the
                    // garbage is cleared completely, line breaks included.
                    if (terminalToken.PreviousTerminal != null && terminalToken.PreviousTerminal.Symbol.Index == (int)Terminal.GarbageMultiLineComment
                        && terminalToken.PreviousTerminal.PrecedingGarbage.IsContainLineBreak())
                        terminalToken.PrecedingGarbage.Clear();
                    else terminalToken.PrecedingGarbage.ClearExceptLineBreak();
                    var singleLineComment = terminalToken.PreviousTerminal as CommentToken;
                    bool breakAfterPrevSingleLineComment = singleLineComment != null && singleLineComment.IsSingleline;
                    if (breakAfterPrevSingleLineComment)
                        emptyLineCount++;
                    // Example: four breaks give GetNewLine2(), and two breaks stay as two. Two
                    // breaks after a single-line comment count as three, so they give
                    // GetNewLine().
                    if (emptyLineCount > 2)
                    {
                        // Single line comments can block new lines so empty line may not be effective -
                        // to make sure new empty line is inserted post-comment new lines is inited.
                        if (breakAfterPrevSingleLineComment || firstStatement)
                            terminalToken.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine());
                        else terminalToken.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine2());
                    }
                }
            }
		}
	}
}
