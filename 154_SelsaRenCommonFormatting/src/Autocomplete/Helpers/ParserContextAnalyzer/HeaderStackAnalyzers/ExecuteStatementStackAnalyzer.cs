/*
 * Recognizes a parser stack that fits this analyzer's head and pulls out the name of the procedure
 * being executed. GetProcedureName fetches the stack tokens and calls GetProcedureNameIndex. That
 * method first rewrites the token list in place with CompressObjectName, folding dotted name parts
 * into single object_name tokens. It then matches the start of the list against a few fixed symbol
 * patterns. The text of the token at the end of the first pattern that matches becomes
 * ProcedureName, and when no pattern matches the definition comes back without one.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class ExecuteStatementStackAnalyzer : SimpleStackAnalyzer
	{
		internal ExecuteStatementStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return Serialization.DataType.ExecuteStatementStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				ExecuteStatementContextDefinition result = new ExecuteStatementContextDefinition(Context, true);
				return GetProcedureName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				ExecuteStatementContextDefinition result = new ExecuteStatementContextDefinition(Context, false);
				return GetProcedureName(stack, head, result);
			}

			return null;
		}

		/// <summary>
		/// Acts only when the last token is execute_name (829). That token is wrapped as a new
		/// object_name token with symbol 2398, and then the loop walks backwards expecting the
		/// symbols 2398, 21 and 2399 in that order.
		/// </summary>
		private static void CompressObjectName(IList<Token> tokens)
		{
			int index = tokens.Count - 1;
			if (index < 0 || tokens[index].Symbol.Index != 829)       // execute_name
				return;

			tokens[index] = CreateObjectNameToken(new[] { tokens[index] });

			List<Token> execNameTokens = new List<Token>();

			int[] execNameIds = new[] { 2399, 21, 2398 };
			int execNameIdsIndex = execNameIds.Length - 1;

			while (index >= 0)
			{
				Token token = tokens[index];

				if (token.Symbol.Index != execNameIds[execNameIdsIndex])
					break;

				execNameTokens.Add(token);

				// After a full 2398, 21, 2399 run, the three tokens are removed and one combined
				// token is appended. Because the run sat at the end of the list, the combined
				// token lands at the same index, so the walk restarts there. Example: 2399, 21,
				// 2399, 21, 2398 folds into a single token in two rounds.
				if (execNameIdsIndex == 0)
				{
					foreach (Token execNameToken in execNameTokens)
					{
						tokens.Remove(execNameToken);
					}

					execNameTokens.Reverse();

					tokens.Add(CreateObjectNameToken(execNameTokens.ToArray()));

					execNameTokens.Clear();
					execNameIdsIndex = execNameIds.Length - 1;
				}
				else
				{
					execNameIdsIndex--;
					index--;
				}
			}
		}

		/// <summary>
		/// Builds a nonterminal token with symbol 2398 whose children are the given tokens, in the
		/// order given.
		/// </summary>
		private static NonterminalToken CreateObjectNameToken(Token[] tokens)
		{
			SimpleArray<Token> tokensArray = new SimpleArray<Token>(tokens.Length);
			tokensArray.Add(tokens);

			return new NonterminalToken(new Symbol(2398, "object_name", SymbolType.Nonterminal), tokensArray, false);
		}

		private ContextDefinition GetProcedureName(ParserStack stack, int[] head, ExecuteStatementContextDefinition result)
		{
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);

			int index = GetProcedureNameIndex(tokens);

			if (index >= 0)
			{
				result.ProcedureName = new ObjectName(GrammarParserHelper.GetText(tokens[index]));
			}

			return result;
		}

		/// <summary>
		/// The candidates are matched position by position from the start of the list, and any
		/// candidate that disagrees is dropped. Example: tokens 2206, 2398 drop the one-item and
		/// bracket patterns at i = 0, then complete the 2206, 2398 pattern at i = 1, returning 1.
		/// It returns -1 when every candidate is dropped.
		/// </summary>
		private static int GetProcedureNameIndex(IList<Token> tokens)
		{
			CompressObjectName(tokens);

			List<int[]> candidates = new List<int[]>();
			candidates.Add(new[] { 2398 });           // simple_id
			candidates.Add(new[] { 2206, 2398 });     // QUOTED_ID simple_id
			candidates.Add(new[] { 1570, 36, 2398 }); // [ id ]
			candidates.Add(new[] { 2206, 1570, 36, 2398 });   // [ id ]

			for (int i = 0; i < tokens.Count; i++)
			{
				for (int j = 0; j < candidates.Count; )
				{
					if (candidates[j][i] != tokens[i].Symbol.Index)
					{
						candidates.RemoveAt(j);
						continue;
					}

					if (candidates[j].Length - 1 == i)
					{
						return i;
					}

					j++;
				}

				if (candidates.Count == 0)
					break;
			}

			return -1;
		}
	}
}
