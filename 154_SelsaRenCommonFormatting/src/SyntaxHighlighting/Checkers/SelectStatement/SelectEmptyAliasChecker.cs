/*
 * Collects name tokens from the checked token and reports an error for each whose text is exactly
 * [], "" or ''. For symbol 1739 or 2002, the 2398 child is collected. For symbol 2568, every 2486
 * query is scanned: the 2565 columns of its 2566 list contribute their 1855 alias, either the 2398
 * or the 40 child. Any other symbol collects nothing, so no error is reported.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class SelectEmptyAliasChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			List<Token> names = new List<Token>();
			switch (token.Symbol.Index)
			{
			case 1739:
			case 2002:
			{
				Token nameToken = token.AsNonterminal.FindTokenNonRecursive(2398);
				if (nameToken != null)
				{
					names.Add(nameToken);
				}
				break;
			}
			case 2568:
			{
				List<Token> tokenList = token.AsNonterminal.FindTokens(new int[1] { 2486 });
				foreach (Token query in tokenList)
				{
					Token selectList = query.AsNonterminal.FindTokenNonRecursive(2566);
					if (selectList != null)
					{
						foreach (Token column in selectList.AsNonterminal.FindTokens(new int[1] { 2565 }))
						{
							// Columns without a 1855 child, or with an alias lacking both symbols,
							// are skipped.
							Token aliasName = column.AsNonterminal.FindTokenNonRecursive(1855)?.AsNonterminal.FindTokenNonRecursive(new int[2] { 2398, 40 });
							if (aliasName != null)
							{
								names.Add(aliasName);
							}
						}
					}
				}
				break;
			}
			}
			foreach (Token name in names)
			{
				string text = name.Text;
				// The comparison is on the exact text, so "[ ]" with a space or any longer name is
				// not reported.
				if (text.Equals("[]") || text.Equals("\"\"") || text.Equals("''"))
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTCOLUMNNAMEEMPTY, name));
				}
			}
		}
	}
}
