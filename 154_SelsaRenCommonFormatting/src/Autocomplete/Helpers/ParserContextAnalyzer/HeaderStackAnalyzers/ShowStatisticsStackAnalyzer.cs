/*
 * Builds a ShowStatisticsContextDefinition on an exact or prefix match, then looks among the top
 * stack tokens for a quoted literal with symbol index 2104 and uses its unquoted text as the table
 * name. Tokens are gathered by hand rather than through the shared stack helper.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class ShowStatisticsStackAnalyzer : SimpleStackAnalyzer
	{
		internal ShowStatisticsStackAnalyzer(ParserContext context) : base(context)
		{
		}

		public override DataType ObjectType { get { return DataType.ShowStatisticsStackAnalyzer; } }

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				ShowStatisticsContextDefinition result = new ShowStatisticsContextDefinition(Context, exactContext: true);
				return GetTableName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				ShowStatisticsContextDefinition result = new ShowStatisticsContextDefinition(Context, exactContext: false);
				return GetTableName(stack, head, result);
			}

			return null;
		}

		private ContextDefinition GetTableName(ParserStack stack, int[] head, ShowStatisticsContextDefinition result)
		{
			List<Token> tokens = new List<Token>();
			int i = 0;
			// Null entries are skipped but still counted, and the break comes only once the
			// counter exceeds head.Length, so up to head.Length + 1 entries are visited; with a
			// head of length 2, three entries are read.
			foreach (Token token in stack.Tokens)
			{
				if (token != null)
				{
					tokens.Add(token);
				}

				i++;
				if (i > head.Length)
				{
					break;
				}
			}

			// Reverses the collected list, so the entry enumerated first is examined last.
			tokens.Reverse();

			for (i = 0; i < tokens.Count; i++)
			{
				// Every 2104 token is checked, so a later quoted one overwrites an earlier
				// TableName.
				if (tokens[i].Symbol.Index == 2104)
				{
					string tableName = GrammarParserHelper.GetText(tokens[i]);
					// Only text starting with a quote is used: 'O''Brien' loses its outer quotes,
					// giving O''Brien, then doubled quotes collapse to O'Brien; an unterminated
					// 'abc drops just the leading quote.
					if (tableName[0] == '\'')
					{
						tableName = tableName.Length > 1 && tableName[tableName.Length - 1] == '\'' ? tableName.Substring(1, tableName.Length - 2) : tableName.Substring(1);
						tableName = tableName.Replace("''", "'");
						result.TableName = new ObjectName(tableName);
					}
				}
			}

			return result;
		}
	}
}
