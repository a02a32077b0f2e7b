/*
 * Builds a CreateIndexContextDefinition, not a statistics-specific type, when the stack matches
 * the head, and sets its TableName from the top stack tokens. The first token with symbol index
 * 2398 supplies the name directly; otherwise the name is the concatenation of every 2399, 21 and
 * 829 token in order, which is empty if there are none.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class UpdateStatisticStackAnalyzer : SimpleStackAnalyzer
	{
		internal UpdateStatisticStackAnalyzer(ParserContext context) : base(context)
		{
		}

		public override DataType ObjectType { get { return DataType.UpdateStatisticStackAnalyzer; } }

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				// The same definition type is used for both the exact and the prefix match; only
				// the exactContext flag differs.
				CreateIndexContextDefinition result = new CreateIndexContextDefinition(Context, exactContext: true);
				return GetTableName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				CreateIndexContextDefinition result = new CreateIndexContextDefinition(Context, exactContext: false);
				return GetTableName(stack, head, result);
			}

			return null;
		}

		private ContextDefinition GetTableName(ParserStack stack, int[] head, CreateIndexContextDefinition result)
		{
			// Null entries are counted but not kept, and up to head.Length + 1 entries are read
			// before the break.
			List<Token> tokens = new List<Token>();
			int i = 0;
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

			tokens.Reverse();

			i = 0;
			var tableName = string.Empty;

			while (i < tokens.Count)
            {
				if (tokens[i].Symbol.Index == 2399 ||
					tokens[i].Symbol.Index == 21 ||
					tokens[i].Symbol.Index == 829)
				{
					// Appends the token's string form, not GetText; tokens 2399, 21, 2399 in a row
					// give all three joined in that order.
					tableName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", tableName, tokens[i]);
				}

				if (tokens[i].Symbol.Index == 2398)
				{
					// The first 2398 token wins and returns at once, discarding any parts
					// concatenated before it.
					result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
					return result;
				}

				++i;
			}

			// Reached only when no 2398 token was found.
			result.TableName = new ObjectName(tableName);

			return result;
		}
	}
}
