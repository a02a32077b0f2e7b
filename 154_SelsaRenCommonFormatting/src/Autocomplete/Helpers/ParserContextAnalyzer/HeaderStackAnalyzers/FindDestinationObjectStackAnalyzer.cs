/*
 * Recognizes a parser stack that fits this analyzer's head and returns a
 * FindDestinationObjectContextDefinition. The definition is marked exact or not, depending on
 * which check passed. GetTableName gathers the top stack tokens into a list before returning that
 * definition. It returns null when neither check matches.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class FindDestinationObjectStackAnalyzer : SimpleStackAnalyzer
	{
		internal FindDestinationObjectStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return Serialization.DataType.FindDestinationObjectStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			FindDestinationObjectContextDefinition result = null;

			if (CheckExactContext(stack, head))
			{
				result = new FindDestinationObjectContextDefinition(Context, true);
				return GetTableName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				result = new FindDestinationObjectContextDefinition(Context, false);
				return GetTableName(stack, head, result);
			}

			return null;
		}

		private ContextDefinition GetTableName(ParserStack stack, int[] head, FindDestinationObjectContextDefinition result)
		{
			List<Token> tokens = new List<Token>();

			// Reads head.Length + 1 stack entries. Null entries are counted but not kept. The kept
			// tokens are reversed before scanning.
			int count = 0;
			foreach (Token token in stack.Tokens)
			{
				if (token != null)
				{
					tokens.Add(token);
				}

				count++;
				if (count > head.Length)
				{
					break;
				}
			}

			tokens.Reverse();

			for (int i = 0; i < tokens.Count; i++)
			{
				switch (tokens[i].Symbol.Index)
				{
					case 2343:      // derived_table
						break;
				}
			}

			// Returns the definition object that GetMatchedContext created.
			return result;
		}
	}
}
