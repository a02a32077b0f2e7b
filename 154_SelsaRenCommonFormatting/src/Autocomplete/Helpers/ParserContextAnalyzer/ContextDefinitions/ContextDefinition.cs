/*
 * Base for parser context definitions: it records which ParserContext a definition stands for and
 * whether it must match exactly, and prints as that context's name. The one-argument constructor
 * leaves ExactMatch false.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    public class ContextDefinition
    {
        internal ContextDefinition(ParserContext contextType)
        {
            this.ContextType = contextType;
        }
        internal ContextDefinition(ParserContext contextType, bool exactContext)
        {
            this.ContextType = contextType;
            this.ExactMatch = exactContext;
        }

        public ParserContext ContextType { get; }
        public bool ExactMatch { get; }

        public override string ToString()
        {
            return this.ContextType.ToString();
        }
    }
}
