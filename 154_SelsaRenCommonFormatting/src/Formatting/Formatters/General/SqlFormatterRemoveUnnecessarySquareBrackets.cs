/*
 * Removes square brackets from identifiers whose inner text passes a sequence of checks. Format
 * processes the terminal itself or every 829 descendant. RemoveBracketsForTerminal returns at the
 * first failed check and otherwise rewrites the token text in place.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	internal class SqlFormatterRemoveUnnecessarySquareBrackets : Formatter
	{
		public SqlFormatterRemoveUnnecessarySquareBrackets(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			IEnumerable<Token> bracketsNodes;
			if (token.IsTerminal)
			{
				bracketsNodes = new List<Token> { token };
			}
			else
			{
				bracketsNodes = token.AsNonterminal.FindTokens(new int[]
					{829});
			}

			foreach (Token squareBracketNode in bracketsNodes)
			{
				RemoveBracketsForTerminal(squareBracketNode.AsTerminal);
			}
		}

		private static void RemoveBracketsForTerminal(TerminalToken token)
		{
			// symbols:
			// 829 - Id - bracketed

			string terminalText = token.Text;

			if (terminalText.StartsWith("[", System.StringComparison.OrdinalIgnoreCase) == false ||
				terminalText.EndsWith("]", System.StringComparison.OrdinalIgnoreCase) == false)
				return;
			// remove brackets
			terminalText = terminalText.Substring(1, terminalText.Length - 2);

			// Names that StringHelper says still need quoting keep their brackets.
			if (StringHelper.NeedQuoteSqlName(terminalText))
				return;
			// A keyword keeps its brackets whether or not its parent is a 2616 node.
			if (RefactorHelper.IsKeyword(terminalText) && token.Parent != null)
			{
				if (token.Parent.AsNonterminal.Symbol.Index == 2616)
					return;
			}
			if (RefactorHelper.IsKeyword(terminalText))
				return;

			// The first character must be a letter, '_' or '#', and each following character a
			// letter, digit, '_', '#', '@' or '$'. With the earlier checks passed, [my_col1]
			// becomes my_col1, while [1col] and [a-b] keep their brackets.
			char symbol = terminalText[0];
			if (!char.IsLetter(symbol) && symbol != '_' && symbol != '#')
				return;
			for (int idx = 1; idx < terminalText.Length; idx++)
			{
				if (!char.IsLetterOrDigit(terminalText[idx]) && terminalText[idx] != '_' && terminalText[idx] != '#' && terminalText[idx] != '@' && terminalText[idx] != '$')
					return;
			}

			ParsedTreeHelper.ModifyTerminalText(token, terminalText);
		}
	}
}
