/*
 * Recognizes a parser stack that fits this analyzer's head and gathers the tables visible to a
 * join condition. The scan reuses DataSourcesStackAnalyzer.GetTableReferences on each table token.
 * The JoinContextDefinition is created with false as its second argument on both paths. Only the
 * third argument differs, recording whether the exact check matched. No match yields null.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class JoinConditionStackAnalyzer : SimpleStackAnalyzer
	{
		internal JoinConditionStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return DataType.JoinConditionStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			JoinContextDefinition result = null;

			if (CheckExactContext(stack, head))
			{
				result = new JoinContextDefinition(Context, false, true);
				return GetTableNameReference(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				result = new JoinContextDefinition(Context, false, false);
				return GetTableNameReference(stack, head, result);
			}

			return null;
		}

		private ContextDefinition GetTableNameReference(ParserStack stack, int[] head, JoinContextDefinition result)
		{
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);

			for (int i = 0; i < tokens.Count; i++)
			{
				switch (tokens[i].Symbol.Index)
				{
					// A table_name_with_hint token is bound and then walked twice. Its tables go
					// into both TableReferences and JoinedTables.
					case 2674:      // table_name_with_hint
						TokenHelper.Bind(tokens[i].AsNonterminal, null, null);
						DataSourcesStackAnalyzer.GetTableReferences(tokens[i], result.TableReferences);
						DataSourcesStackAnalyzer.GetTableReferences(tokens[i], result.JoinedTables);
						break;

					// A table_source_list token is bound and walked once, so its tables go into
					// TableReferences only, not JoinedTables.
					case 2675:      // table_source_list
					{
						TokenHelper.Bind(tokens[i].AsNonterminal, null, null);

						DataSourcesStackAnalyzer.GetTableReferences(tokens[i], result.TableReferences);
					}
					break;
				}
			}

			return result;
		}
	}
}
