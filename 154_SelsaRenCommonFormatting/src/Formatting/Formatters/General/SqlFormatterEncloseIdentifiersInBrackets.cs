/*
 * Wraps general identifiers in square brackets. The input is either a single terminal token or
 * every Identifier terminal under a nonterminal. Identifiers that the helpers mark as collation,
 * NOLOCK, NOEXPAND or XLOCK are skipped. For the rest, the square-bracket text from ObjectName is
 * written back if AddBracketsForIdentifier's checks allow it. This variant has no list-type
 * exclusions and no constraint-name checks.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
    /// <summary>
    /// SqlFormatter add brackets for identifiers
    /// </summary>
	internal class SqlFormatterEncloseIdentifiersInBrackets : Formatter
	{
		public SqlFormatterEncloseIdentifiersInBrackets(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			List<Token> identifiers;

			// A terminal token is handled on its own, without searching for identifiers below it.
			if (token.IsTerminal)
			{
				identifiers = new List<Token>();
				identifiers.Add(token);
			}
			else
			{
				identifiers = token.AsNonterminal.FindTokens((int) Terminal.Identifier);
			}

			foreach (Token identifier in identifiers)
			{
				if (SqlFormatterHelper.IsCollationIdentifier(identifier))
					continue;
				if (SqlFormatterHelper.IsNoLockIdentifier(identifier))
					continue;
				if (SqlFormatterHelper.IsNoexpandIdentifier(identifier))
					continue;
				if (SqlFormatterHelper.IsXLockIdentifier(identifier))
					continue;

				var objectName = ObjectName.GetObjectName(identifier);
				if (objectName != null)
				{
					objectName.QuoteName = StringHelper.QuoteType.SquareBracket;
					AddBracketsForIdentifier(identifier.AsTerminal, objectName.GetText());
				}
			}
		}

		private static void AddBracketsForIdentifier(TerminalToken token, string newText)
		{
			// Unlike the column formatter, the checks here see ExtractQuoteString's result instead
			// of the raw token text.
			var identifierText = StringHelper.ExtractQuoteString(token.Text);

			if (StringHelper.NeedQuoteSqlName(identifierText) || RefactorHelper.IsKeyword(identifierText) || SysObjectNamesHelper.IsFunctionName(token) || TypesValidationHelper.IsTypeName(token))
			{
				return;
			}

			// Text that starts with a letter, '_' or '#' goes on to the rewrite, so _id and #t
			// qualify while 9x does not.
			if (!char.IsLetter(identifierText[0]) && identifierText[0] != '_' && identifierText[0] != '#')
			{
				return;
			}
			for (int i = 1; i < identifierText.Length; i++)
			{
				if (!char.IsLetterOrDigit(identifierText[0]) && identifierText[0] != '_' && identifierText[0] != '#' &&
					identifierText[0] != '@' && identifierText[0] != '$')
				{
					return;
				}
			}

			ParsedTreeHelper.ModifyTerminalText(token, newText);
		}
	}
}
