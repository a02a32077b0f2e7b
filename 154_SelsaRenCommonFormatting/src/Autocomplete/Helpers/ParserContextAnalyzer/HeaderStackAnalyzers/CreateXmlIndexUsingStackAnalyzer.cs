/*
 * Recognizes a parser stack that fits this analyzer's head and pulls a table name and a column
 * name out of its tokens. GetMatchedContext tries the exact check before the looser one and
 * records which one matched in the new definition. Both paths then pass that definition to
 * GetTableNameAndColumnName, which fills it in. A stack that passes neither check yields null.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class CreateXmlIndexUsingStackAnalyzer : SimpleStackAnalyzer
	{
		internal CreateXmlIndexUsingStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return Serialization.DataType.CreateXmlIndexUsingStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				CreateXmlIndexUsingContextDefinition result = new CreateXmlIndexUsingContextDefinition(Context, true);
				return GetTableNameAndColumnName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				CreateXmlIndexUsingContextDefinition result = new CreateXmlIndexUsingContextDefinition(Context, false);
				return GetTableNameAndColumnName(stack, head, result);
			}

			return null;
		}

		/// <summary>
		/// Scans the tokens GrammarParserHelper takes from the stack for the head's length, oldest
		/// first, and sets fields on the definition it was given; it returns that same object.
		/// </summary>
		private ContextDefinition GetTableNameAndColumnName(ParserStack stack, int[] head, CreateXmlIndexUsingContextDefinition result)
		{
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);

			// index is a small state: 0 before any ON, 1 after an ON, and -1 once the table name
			// is taken. Example: ON, simple_id t, c_id x, then another simple_id y gives table t
			// and column x; y is ignored because index is already -1.
			int index = 0;
			for (int i = 0; i < tokens.Count; i++)
			{
				switch (tokens[i].Symbol.Index)
				{
					case 1090:      // n_id - ON
						// Only the first ON moves the state; an ON seen after the table name keeps
						// -1, so the name cannot be replaced.
						index = index == 0 ? 1 : index;
						break;
					case 2398:      // simple_id - table_name
						if (index == 1)
						{
							result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
							index = -1;
						}
						break;
					// Unlike the table name, ColumnName is overwritten by every c_id, so the last
					// one on the stack wins, whether it comes before or after ON.
					case 2402:      // c_id - column_name:
						result.ColumnName = GrammarParserHelper.GetText(tokens[i]);
						break;
				}
			}

			return result;
		}
	}
}
