/*
 * Declares a serializable analyzer tied to one parser context, which matches a parser stack
 * against a head state array and returns the matched context definition.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
  internal interface IHeaderStackAnalyzer : ICustomSerializable
  {
    ParserContext Context { get; }

    ContextDefinition GetMatchedContext(ParserStack stack, int[] head);
  }
}
