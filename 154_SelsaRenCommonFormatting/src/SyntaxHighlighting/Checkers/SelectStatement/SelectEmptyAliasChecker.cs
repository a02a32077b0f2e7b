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
			List<Token> list = new List<Token>();
			switch (token.Symbol.Index)
			{
			case 1739:
			case 2002:
			{
				Token token3 = token.AsNonterminal.FindTokenNonRecursive(2398);
				if (token3 != null)
				{
					list.Add(token3);
				}
				break;
			}
			case 2568:
			{
				List<Token> tokenList = token.AsNonterminal.FindTokens(new int[1] { 2486 });
				foreach (Token item in tokenList)
				{
					Token token5 = item.AsNonterminal.FindTokenNonRecursive(2566);
					if (token5 != null)
					{
						foreach (Token item3 in token5.AsNonterminal.FindTokens(new int[1] { 2565 }))
						{
							Token token4 = item3.AsNonterminal.FindTokenNonRecursive(1855)?.AsNonterminal.FindTokenNonRecursive(new int[2] { 2398, 40 });
							if (token4 != null)
							{
								list.Add(token4);
							}
						}
					}
				}
				break;
			}
			}
			foreach (Token item2 in list)
			{
				string text = item2.Text;
				if (text.Equals("[]") || text.Equals("\"\"") || text.Equals("''"))
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTCOLUMNNAMEEMPTY, item2));
				}
			}
		}
	}
}
