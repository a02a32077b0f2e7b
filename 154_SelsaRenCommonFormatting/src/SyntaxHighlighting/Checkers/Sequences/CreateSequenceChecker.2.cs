/*
 * Validates the option list of a sequence definition. Each 2578/2580 option is reduced to its
 * leading keyword from tokensForBeginSearch. A BitSet indexed by symbol records which keywords
 * have been seen. A repeated keyword gets the "more than once" error and is not checked further.
 * On its first occurrence, an INCREMENT BY, MAXVALUE or MINVALUE option containing symbol 1069 is
 * reported as a syntax error at the keyword.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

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

			List<Token> sequenceOptions = token.AsNonterminal.FindTokens(new[] { 2578, 2580 }, new[] { 2579, 2581 }, new int[0]);
			int[] tokensForBeginSearch = { 156, (int) SqlGrammar.Terminal.STARTWITH, (int) SqlGrammar.Terminal.INCREMENTBY, (int) SqlGrammar.Terminal.MINVALUE, (int) SqlGrammar.Terminal.MAXVALUE, 424, 260, 1272 };
			// Keyed by symbol index, so each keyword may appear once whatever its value. With two
			// START WITH options, the first sets the bit and the second is reported.
			var errorTokens = new BitSet();

			foreach (Token option in sequenceOptions)
			{
				Token currentToken = option.AsNonterminal.FindTokenNonRecursive(tokensForBeginSearch);
				// Options without a leading keyword from the list are ignored.
				if (currentToken == null)
				{
					continue;
				}

				string argumentName;

				if (errorTokens.GetBit(currentToken.Symbol.Index))
				{
					switch (currentToken.Symbol.Index)
					{
						case (int) SqlGrammar.Terminal.INCREMENTBY:
						// Multi-word keywords get readable names. Every other keyword uses its
						// grammar symbol name.
						argumentName = "INCREMENT BY";
						break;
						case (int) SqlGrammar.Terminal.STARTWITH:
						argumentName = "START WITH";
						break;
						default:
						argumentName = currentToken.Symbol.Name;
						break;
					}

					context.Highlighter.AddError(new SyntaxError(
						Resource.ERROR_ARGUMENT_CAN_NOT_BE_SPECIFIED_MORE_THAN_ONCE,
						argumentName,
						currentToken));

					continue;
				}

				// The bit is set before the value test, so even a rejected first occurrence makes
				// a later repeat count as a duplicate.
				errorTokens.SetBit(currentToken.Symbol.Index);

				string tokenName;
				// The 1069 search is recursive over the whole option.
				Token optionToken = option.AsNonterminal.FindToken(1069);
				switch (currentToken.Symbol.Index)
				{
					case (int)SqlGrammar.Terminal.INCREMENTBY:
					if (optionToken == null)
					{
						// Inside the switch, continue moves straight to the next option.
						continue;
					}

					tokenName = "INCREMENT BY";
					context.Highlighter.AddError(new SyntaxError(
						Resource.ERRORSYNTAXKEYWORD,
						tokenName,
						currentToken));
					break;
					case (int)SqlGrammar.Terminal.MAXVALUE:
					if (optionToken == null)
					{
						continue;
					}

					tokenName = "MAXVALUE";
					context.Highlighter.AddError(new SyntaxError(
						Resource.ERRORSYNTAXKEYWORD,
						tokenName,
						currentToken));
					break;
					case (int)SqlGrammar.Terminal.MINVALUE:
					// Same outcome as the two cases above, written with the test inverted.
					if (optionToken != null)
					{
						tokenName = "MINVALUE";
						context.Highlighter.AddError(new SyntaxError(
							Resource.ERRORSYNTAXKEYWORD,
							tokenName,
							currentToken));
					}
					break;
				}
			}
		}
	}
}
