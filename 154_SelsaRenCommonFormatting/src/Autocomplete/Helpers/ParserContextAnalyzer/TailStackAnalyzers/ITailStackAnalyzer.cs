/*
 * Declares a serializable analyzer for one sub-context, which matches a parser stack against a
 * tail of states and reports the matched state count through the out parameter.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers
{
  internal interface ITailStackAnalyzer : ICustomSerializable
  {
    ParserSubContext SubContext { get; }

    SubContextDefinition AreMatched(ParserStack stack, int[] tail, out int matchedStatesCount);
  }
}
