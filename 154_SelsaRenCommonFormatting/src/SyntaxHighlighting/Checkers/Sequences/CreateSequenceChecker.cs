/*
 * Validates sequence options collected from the 2578 and 2580 nodes under the token. The keyword
 * of each option, one of eight symbols, is recorded in a BitSet keyed by symbol index. A second or
 * later occurrence of a keyword is reported as repeated, with a readable name. The first
 * occurrence of 848, 973 or 1000 is reported as a syntax error when the option contains a 1069
 * token.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Sequences
{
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
			List<Token> options = token.AsNonterminal.FindTokens(new int[2] { 2578, 2580 }, new int[2] { 2579, 2581 }, new int[0]);
			int[] optionKeywords = new int[8] { 156, 1429, 848, 1000, 973, 424, 260, 1272 };
			// The BitSet is created per call, so repeats are detected only among the options of
			// this one token.
			BitSet bitSet = new BitSet();
			foreach (Token option in options)
			{
				Token keyword = option.AsNonterminal.FindTokenNonRecursive(optionKeywords);
				// Options without any of the eight keywords are skipped and are not recorded.
				if (keyword != null)
				{
					string keywordText;
					// Every later occurrence is reported, so three 848 options give two errors.
					// Repeats skip the 1069 test below.
					if (bitSet.GetBit(keyword.Symbol.Index))
					{
						// 848 and 1429 get two-word display text; every other keyword shows its
						// symbol name.
						switch (keyword.Symbol.Index)
						{
						case 848:
							keywordText = "INCREMENT BY";
							break;
						case 1429:
							keywordText = "START WITH";
							break;
						default:
							keywordText = keyword.Symbol.Name;
							break;
						}
						context.Highlighter.AddError(new SyntaxError(Resource.ERROR_ARGUMENT_CAN_NOT_BE_SPECIFIED_MORE_THAN_ONCE, keywordText, keyword));
					}
					else
					{
						bitSet.SetBit(keyword.Symbol.Index);
						// The search covers the whole option subtree, not just its direct
						// children.
						Token token3 = option.AsNonterminal.FindToken(1069);
						// Only these three keywords are tested; the other five are only recorded
						// for repeat detection.
						switch (keyword.Symbol.Index)
						{
						case 848:
							if (token3 != null)
							{
								keywordText = "INCREMENT BY";
								context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, keywordText, keyword));
							}
							break;
						case 973:
							if (token3 != null)
							{
								keywordText = "MAXVALUE";
								context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, keywordText, keyword));
							}
							break;
						case 1000:
							if (token3 != null)
							{
								keywordText = "MINVALUE";
								context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, keywordText, keyword));
							}
							break;
						}
					}
				}
			}
		}
	}
}
