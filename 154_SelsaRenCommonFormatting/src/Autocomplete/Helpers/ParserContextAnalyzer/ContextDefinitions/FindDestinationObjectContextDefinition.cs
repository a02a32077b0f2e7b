/*
 * Context definition carrying nothing beyond ContextType and ExactMatch, so only its type sets it
 * apart; the one-argument constructor leaves ExactMatch false.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class FindDestinationObjectContextDefinition : ContextDefinition
    {
        internal FindDestinationObjectContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }

        internal FindDestinationObjectContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }
    }
}
