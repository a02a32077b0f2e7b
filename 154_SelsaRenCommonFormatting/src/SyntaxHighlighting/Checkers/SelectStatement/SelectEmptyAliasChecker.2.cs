/*
 * Reports aliases written as empty delimited identifiers. Which tokens count as aliases depends on
 * the node's symbol. For 1739 and 2002 it is the node's direct ObjectName child. For 2568 it is
 * the alias of every 2565 derived column in the 2566 select list of each 2486 beneath it. Every
 * gathered token whose text is exactly [], "" or '' gets an error.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Checks if an alias in a select list or an object alias is empty<para></para>
	/// Example (<c>PC</c> has empty alias): <code>SELECT [Product]+[Category] AS PC,""</code>
	/// </summary>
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

			var aliases = new List<Token>();

			int index = token.Symbol.Index;
			// Any other symbol leaves the list empty, so nothing is reported.
			switch (index)
			{
				case 1739:
				case 2002:
					Token alias = token.AsNonterminal.FindTokenNonRecursive((int)SqlGrammar.Nonterminal.ObjectName);
					if (alias != null)
					{
						aliases.Add(alias);
					}
					break;
				case 2568:
				{
					foreach (Token selectStatement in token.AsNonterminal.FindTokens(2486))
					{
						Token selectList = selectStatement.AsNonterminal.FindTokenNonRecursive(2566);
						if (selectList != null)
						{
							foreach (Token derivedColumn in selectList.AsNonterminal.FindTokens(2565))
							{
								Token aliasClause = derivedColumn.AsNonterminal.FindTokenNonRecursive(1855);
								if (aliasClause != null)
								{
									// Either an ObjectName or a symbol-40 token inside the alias
									// clause is taken as the alias.
									Token foundAlias = aliasClause.AsNonterminal.FindTokenNonRecursive((int)SqlGrammar.Nonterminal.ObjectName, 40);
									if (foundAlias != null)
									{
										aliases.Add(foundAlias);
									}
								}
							}
						}
					}
				}
					break;
			}

			foreach (Token tokenentity in aliases)
			{
				string text = tokenentity.Text;
				// The test is an exact text match. A bracket pair holding a space is not flagged.
				if (text.Equals("[]") || text.Equals("\"\"") || text.Equals("''"))
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTCOLUMNNAMEEMPTY, tokenentity));
				}
			}
		}
	}
}
