/*
 * Stack analyzer whose loose match is replaced by a whole-stack comparison. It matches only when
 * all of the stack's state ids equal head, as judged by IntArrayHelper.Equals.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class ExactStackAnalyzer : SimpleStackAnalyzer
	{
		internal ExactStackAnalyzer(ParserContext context) : base(context)
		{
		}

		internal override bool CheckContext(ParserStack stack, int[] head)
		{
			return IntArrayHelper.Equals(stack.GetStateIds(), head);
		}
	}
}
