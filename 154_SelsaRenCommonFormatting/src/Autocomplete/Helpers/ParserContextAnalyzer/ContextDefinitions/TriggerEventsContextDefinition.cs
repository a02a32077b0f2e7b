/*
 * Context definition for trigger events with no data beyond ContextType and ExactMatch; it is told
 * apart only by type, and ExactMatch defaults to false.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class TriggerEventsContextDefinition : ContextDefinition
    {
        internal TriggerEventsContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }

        internal TriggerEventsContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

    }
}
