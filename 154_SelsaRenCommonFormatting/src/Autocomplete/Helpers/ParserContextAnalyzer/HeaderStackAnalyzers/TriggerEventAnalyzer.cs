/*
 * Builds a TriggerEventsContextDefinition when the stack equals or starts with the head, testing
 * the exact case first, and hands it to GetEvents. GetEvents reads the tokens within head.Length
 * of the stack and scans them until the first token with symbol index 2700 or 2123, then returns
 * the same definition object it was given.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class TriggerEventAnalyzer : SimpleStackAnalyzer
	{
		internal TriggerEventAnalyzer(ParserContext context) : base(context)
		{
		}

		public override DataType ObjectType { get { return DataType.TriggerEventAnalyzer; } }

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				TriggerEventsContextDefinition result = new TriggerEventsContextDefinition(Context, exactContext: true);
				return GetEvents(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				TriggerEventsContextDefinition result = new TriggerEventsContextDefinition(Context, exactContext: false);
				return GetEvents(stack, head, result);
			}

			return null;
		}

		private ContextDefinition GetEvents(ParserStack stack, int[] head, TriggerEventsContextDefinition result)
		{
			// Uses the shared helper, so only head.Length tokens from the stack are considered.
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
			for (int i = 0; i < tokens.Count; i++)
			{
				if (tokens[i].Symbol.Index == 2700 || tokens[i].Symbol.Index == 2123)
				{
					break;
				}
			}

			return result;
		}
	}
}
