/*
 * Adds a blank line before a statement. It takes the statement's leftmost non-comment terminal, or
 * the terminal after it when that one is a semicolon. That token's preceding garbage is then
 * rewritten, unless the token's trimmed text is "go" in any case or the garbage already contains
 * "\r\n\r\n".
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	/// <summary>
	/// Add empty line before each statement
	/// </summary>
	internal class AddEmptyLineBeforeEachStatement : Formatter
    {
        public AddEmptyLineBeforeEachStatement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
			TerminalToken tokenToFormat = token.AsNonterminal.LeftmostTerminalNonComment;
			// A statement that begins with a semicolon gets the spacing on the next token instead.
			// If no token follows, nothing changes.
			if (tokenToFormat.Symbol.Index == (int)Terminal.Semicolon)
			{
				tokenToFormat = tokenToFormat.NextTerminalNonComment;
				if (tokenToFormat == null)
				{
					return;
				}
			}
			if (StringUtility.Compare(tokenToFormat.TextWithGarbageNonComment.Trim(), "go", true) != 0 && !tokenToFormat.PrecedingGarbage.Text.Contains("\r\n\r\n"))
            {
				// Garbage that already has one line break gets GetNewLine2(). Garbage with no
				// break, such as a single space, gets GetNewLine().
				if (tokenToFormat.PrecedingGarbage.Text.Contains("\r\n"))
				{
					tokenToFormat.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine2());
				}
				else
				{
					tokenToFormat.PrecedingGarbage.Initialize(GarbageConstants.GetNewLine());
				}
            }
        }
    }
}
