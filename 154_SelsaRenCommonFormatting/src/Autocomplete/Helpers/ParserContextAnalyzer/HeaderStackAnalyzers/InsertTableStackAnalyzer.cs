/*
 * Recognizes a parser stack that fits this analyzer's head and records the target table of an
 * insert from its tokens. The InsertTableContextDefinition is marked exact or loose by whichever
 * check passed. GetTableName scans the tokens GrammarParserHelper takes from the stack for the
 * head's length. No match yields null.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class InsertTableStackAnalyzer : SimpleStackAnalyzer
	{
		internal InsertTableStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return Serialization.DataType.InsertTableStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				InsertTableContextDefinition result = new InsertTableContextDefinition(Context, true);
				return GetTableName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				InsertTableContextDefinition result = new InsertTableContextDefinition(Context, false);
				return GetTableName(stack, head, result);
			}

			return null;
		}

		private ContextDefinition GetTableName(ParserStack stack, int[] head, InsertTableContextDefinition result)
		{
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);

			for (int i = 0; i < tokens.Count; i++)
			{
				// Every insert_table_name token overwrites TableName, so the last one in the
				// scanned list wins.
				if (tokens[i].Symbol.Index == 2328)     // insert_table_name
				{
					result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
				}
			}

			return result;
		}
	}
}
