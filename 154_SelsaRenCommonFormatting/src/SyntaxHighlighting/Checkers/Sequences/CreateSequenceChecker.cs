using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Sequences
{
	/// <summary>
	/// Reports sequence options given more than once, and INCREMENT BY, MAXVALUE or MINVALUE
	/// options that also contain 1069.
	/// </summary>
	internal class CreateSequenceChecker : Checker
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
			List<Token> list = token.AsNonterminal.FindTokens(new int[2] { 2578, 2580 }, new int[2] { 2579, 2581 }, new int[0]);
			int[] array = new int[8] { 156, 1429, 848, 1000, 973, 424, 260, 1272 };
			// Bits are keyed by symbol index. The first occurrence of each option passes and every
			// later one is flagged, so three START WITH options give two errors.
			BitSet bitSet = new BitSet();
			foreach (Token item in list)
			{
				Token token2 = item.AsNonterminal.FindTokenNonRecursive(array);
				if (token2 != null)
				{
					string text;
					if (bitSet.GetBit(token2.Symbol.Index))
					{
						switch (token2.Symbol.Index)
						{
						case 848:
							text = "INCREMENT BY";
							break;
						case 1429:
							text = "START WITH";
							break;
						// Options without a fixed phrase use the grammar symbol name in the
						// message.
						default:
							text = token2.Symbol.Name;
							break;
						}
						context.Highlighter.AddError(new SyntaxError(Resource.ERROR_ARGUMENT_CAN_NOT_BE_SPECIFIED_MORE_THAN_ONCE, text, token2));
					}
					else
					{
						bitSet.SetBit(token2.Symbol.Index);
						// 1069 is searched recursively, so it counts anywhere inside the option,
						// not only as a direct child.
						Token token3 = item.AsNonterminal.FindToken(1069);
						switch (token2.Symbol.Index)
						{
						case 848:
							if (token3 != null)
							{
								text = "INCREMENT BY";
								context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, text, token2));
							}
							break;
						case 973:
							if (token3 != null)
							{
								text = "MAXVALUE";
								context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, text, token2));
							}
							break;
						case 1000:
							if (token3 != null)
							{
								text = "MINVALUE";
								context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, text, token2));
							}
							break;
						}
					}
				}
			}
		}
	}
}
