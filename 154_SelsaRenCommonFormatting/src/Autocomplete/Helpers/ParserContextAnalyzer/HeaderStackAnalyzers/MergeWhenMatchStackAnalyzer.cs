/*
 * Builds a MergeWhenMatchContextDefinition when the stack equals or starts with the head, checking
 * the exact case first, then fills its TableNames from stack tokens with symbol index 2371 or
 * 2674. For each such token the name comes from its innermost chain of nested 2398 tokens, or from
 * the whole token's text when there is none. Whether the token contains a 2641 token is stored in
 * TableWithAlias and passed along with the name.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class MergeWhenMatchStackAnalyzer : SimpleStackAnalyzer
	{
		public MergeWhenMatchStackAnalyzer(ParserContext context) : base(context)
		{
		}


		public override DataType ObjectType { get { return DataType.MergeWhenMatchStackAnalyzer; } }
		public bool TableWithAlias { get; private set; }


		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				MergeWhenMatchContextDefinition result = new MergeWhenMatchContextDefinition(Context, exactContext: true);
				return GetTableName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				MergeWhenMatchContextDefinition result = new MergeWhenMatchContextDefinition(Context, exactContext: false);
				return GetTableName(stack, head, result);
			}

			return null;
		}

		private void AddTableName(MergeWhenMatchContextDefinition result, List<Token> tokens, int i)
		{
			Token token = tokens[i];
			string text = GrammarParserHelper.GetText(token);

			// TableWithAlias is instance state overwritten by every call, so after GetTableName it
			// holds the flag of the last table processed.
			this.TableWithAlias = token.AsNonterminal.FindToken(new int[] { 2641 }) != null;

			// Descends through nested 2398 tokens: if a 2398 token holds another that holds none,
			// the inner one is kept; if the first search finds nothing, table stays null.
			Token tableName = token.AsNonterminal.FindToken(new int[] { 2398 });
			Token table = null;
			while (tableName != null)
			{
				table = tableName;
				tableName = tableName.AsNonterminal.FindToken(new int[] { 2398 });
			}

			// When TableNames is null the null-conditional skips the Add and no name is recorded.
			result.TableNames?.Add(table != null ? new ObjectName(table.Text) : new ObjectName(text), this.TableWithAlias);
		}

		private ContextDefinition GetTableName(ParserStack stack, int[] head, MergeWhenMatchContextDefinition result)
		{
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
			// Both symbol cases run the same AddTableName, so tokens of either kind are added in
			// stack-token order.
			for (int i = 0; i < tokens.Count; i++)
			{
				switch (tokens[i].Symbol.Index)
				{
					case 2371:
						AddTableName(result, tokens, i);
						break;

					case 2674:
						AddTableName(result, tokens, i);
						break;
				}
			}

			return result;
		}
	}
}
