/*
 * Recognizes a parser stack that fits this analyzer's head and collects every table it references,
 * with any alias, into a DataSourcesContextDefinition. GetTableSourceList finds table_source_list
 * tokens on the stack, binds each one, and hands it to GetTableReferences. GetTableReferences
 * recurses through lists, subqueries and derived tables. At each table item it uses
 * GetObjectNameToken to reach the bare name and GetAliasToken to find an alias. The static helpers
 * are internal so other analyzers can reuse the same walk.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class DataSourcesStackAnalyzer : SimpleStackAnalyzer
	{
		internal DataSourcesStackAnalyzer(ParserContext context) : base(context)
		{
		}

		public override DataType ObjectType
		{
			get { return DataType.DataSourcesStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				DataSourcesContextDefinition result = new DataSourcesContextDefinition(Context, true);
				return GetTableSourceList(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				DataSourcesContextDefinition result = new DataSourcesContextDefinition(Context, false);
				return GetTableSourceList(stack, head, result);
			}

			return null;
		}

		/// <summary>
		/// Descends one grammar level per pass: table_name_with_hint, object_name, server_name,
		/// database_name, schema_name, then simple_id, which is returned. A null from any lookup,
		/// or any other symbol along the way, ends the walk with null.
		/// </summary>
		internal static Token GetObjectNameToken(Token token)
		{
			while (true)
			{
				if (token == null)
					return null;

				switch (token.Symbol.Index)
				{
					case 2674:      // table_name_with_hint
						token = GrammarParserHelper.GetFirstToken(token, 1650);      // object_name
						continue;

					case 1650:      // object_name
						token = GrammarParserHelper.GetSingleToken(token, 1636);     // server_name
						continue;

					case 1636:      // server_name
						token = GrammarParserHelper.GetSingleToken(token, 2382);     // database_name
						continue;

					case 2382:      // database_name
						token = GrammarParserHelper.GetSingleToken(token, 2207);     // schema_name
						continue;

					case 2207:      // schema_name
						token = GrammarParserHelper.GetSingleToken(token, 2398);     // simple_id - table_name
						continue;

					case 2398:      // simple_id - table_name
						return token;

					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Appends to tables in the order the tree is walked. Tokens of other symbols, and null,
		/// add nothing.
		/// </summary>
		internal static void GetTableReferences(Token token, IList<DataSourcesContextDefinition.TableReference> tables)
		{
			if (token == null)
				return;

			switch (token.Symbol.Index)
			{
				// A derived table is searched three ways: its first 2674 token, its last subquery
				// and its last 2674 token.
				case 2343:      // derived_table
					GetTableReferences(GrammarParserHelper.GetFirstToken(token, 2674), tables);     // table_source_item
					GetTableReferences(GrammarParserHelper.GetLastToken(token, 2668), tables);      // subquery
					GetTableReferences(GrammarParserHelper.GetLastToken(token, 2674), tables);
					break;

				case 2668:      // subquery
					GetTableReferences(GrammarParserHelper.GetAnyToken(token, 2674), tables);       // table_source_item
					break;

				// A derived table nested in the item takes precedence. Only when there is none is
				// the item read as a named table, and it is added only if a bare name is found.
				// Its alias text is added too, or null when there is no as_table_alias.
				case 2674:      // table_source_item
					Token derivedTable = GrammarParserHelper.GetSingleToken(token, 2343);        // derived_table
					if (derivedTable != null)
					{
						GetTableReferences(derivedTable, tables);
						break;
					}

					Token objectNameToken = GetObjectNameToken(token);
					if (objectNameToken != null)
					{
						Token alias = GrammarParserHelper.GetAnyToken(GetAliasToken(token), 2398);   // simple_id - table_source_item_alias
						tables.Add(new DataSourcesContextDefinition.TableReference(new ObjectName(GrammarParserHelper.GetText(objectNameToken)), alias == null ? null : GrammarParserHelper.GetText(alias)));
					}
					break;

				// Every child of the list is visited; children of other symbols fall through the
				// switch and add nothing.
				case 2675:      // table_source_list
					SimpleArray<Token> tokens = token.AsNonterminal.Tokens;
					for (int i = 0; i < tokens.Length; i++)
					{
						GetTableReferences(tokens[i], tables);
					}
					break;
			}
		}

		/// <summary>
		/// Each table_source_list on the stack adds to the same TableReferences list, so tables
		/// from several lists accumulate in stack order.
		/// </summary>
		internal static ContextDefinition GetTableSourceList(ParserStack stack, int[] head, DataSourcesContextDefinition result)
		{
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
			for (int i = 0; i < tokens.Count; i++)
			{
				if (tokens[i].Symbol.Index == 2675)
				{
					// Binding runs before the walk on each list token, the same order
					// JoinConditionStackAnalyzer uses.
					TokenHelper.Bind(tokens[i].AsNonterminal, null, null);
					GetTableReferences(tokens[i], result.TableReferences);
				}
			}

			return result;
		}

		private static Token GetAliasToken(Token token)
		{
			if (token == null)
				return null;

			return GrammarParserHelper.GetAnyToken(token, 2641);        // as_table_alias
		}
	}
}
