/*
 * Removes square brackets from identifiers whose inner text RefactorHelper reports as an internal
 * function name. Format processes the token itself when it is a terminal, otherwise every
 * descendant with symbol 829. Each one is rewritten in place through
 * ParsedTreeHelper.ModifyTerminalText.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	internal class SqlFormatterRemoveSquareBracketsSystemName : Formatter
	{
		public SqlFormatterRemoveSquareBracketsSystemName(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			IEnumerable<Token> bracketsNodes;
			if (token.IsTerminal)
			{
				// A terminal is processed even if its symbol is not 829; the bracket check below
				// filters out text without brackets.
				bracketsNodes = new List<Token> { token };
			}
			else
			{
				bracketsNodes = token.AsNonterminal.FindTokens(new int[]
					{829});
			}

			foreach (Token squareBracketNode in bracketsNodes)
			{
				RemoveBracketsForTerminalSystemName(squareBracketNode.AsTerminal);
			}
		}

		private static void RemoveBracketsForTerminalSystemName(TerminalToken token)
		{
			// symbols:
			// 829 - Id - bracketed

			string terminalText = token.Text;

			// Text missing either the opening or the closing bracket is left unchanged.
			if (terminalText.StartsWith("[", System.StringComparison.OrdinalIgnoreCase) == false || 
				terminalText.EndsWith("]", System.StringComparison.OrdinalIgnoreCase) == false)
				return;
			// remove brackets
			terminalText = terminalText.Substring(1, terminalText.Length - 2);

			// For example, [GETDATE] becomes GETDATE only if IsInternalFunction accepts GETDATE;
			// any other name keeps its brackets.
			if (!RefactorHelper.IsInternalFunction(terminalText))
				return;

			ParsedTreeHelper.ModifyTerminalText(token, terminalText);
		}
	}
}
