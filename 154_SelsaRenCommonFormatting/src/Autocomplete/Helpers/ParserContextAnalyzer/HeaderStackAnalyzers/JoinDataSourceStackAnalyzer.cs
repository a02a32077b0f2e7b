/*
 * Matches the parser stack against a head of state ids and, on a match, builds a join context
 * definition that carries the cross-join flag and the table references found among the stack's
 * tokens. The exact check runs before the prefix check, so a stack equal to the head is reported
 * with exactContext true even though it would also pass the prefix test. The flag is persisted
 * after the base data and read back in the same order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class JoinDataSourceStackAnalyzer : SimpleStackAnalyzer
	{
		/// <summary>
		/// Copied into every JoinContextDefinition this analyzer creates; not readonly because
		/// LoadData replaces it.
		/// </summary>
		private bool crossJoin;

		internal JoinDataSourceStackAnalyzer(ParserContext context, bool crossJoin) : base(context)
		{
			this.crossJoin = crossJoin;
		}


		public override DataType ObjectType { get { return DataType.JoinDataSourceStackAnalyzer; } }


		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				JoinContextDefinition result = new JoinContextDefinition(Context, crossJoin, exactContext: true);
				return GetTableNameReference(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				JoinContextDefinition result = new JoinContextDefinition(Context, crossJoin, exactContext: false);
				return GetTableNameReference(stack, head, result);
			}

			return null;
		}

		public override void LoadData(SerializationReader reader)
		{
			base.LoadData(reader);

			// Must mirror SaveData: base state first, then this flag, or the stream is read out of
			// step.
			crossJoin = reader.ReadBoolean();
		}

		public override void SaveData(SerializationWriter writer)
		{
			base.SaveData(writer);

			writer.Write(crossJoin);
		}

		private ContextDefinition GetTableNameReference(ParserStack stack, int[] head, JoinContextDefinition result)
		{
			// Only tokens within head.Length of the stack are scanned; symbol 2674 feeds both
			// TableReferences and JoinedTables, symbol 2675 feeds TableReferences only, and every
			// other symbol is ignored.
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
			foreach (var token in tokens)
			{
				switch (token.Symbol.Index)
				{
					case 2674:
						TokenHelper.Bind(token.AsNonterminal, null, null);
						DataSourcesStackAnalyzer.GetTableReferences(token, result.TableReferences);
						DataSourcesStackAnalyzer.GetTableReferences(token, result.JoinedTables);
						break;

					case 2675:
						TokenHelper.Bind(token.AsNonterminal, null, null);
						DataSourcesStackAnalyzer.GetTableReferences(token, result.TableReferences);
						break;
				}
			}

			return result;
		}
	}
}
