/*
 * Base context definition for ALTER TABLE statements: it adds a settable TableName, null until
 * assigned, to the context and exact-match data; the constraint and foreign-key definitions derive
 * from it.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class AlterTableContextDefinition : ContextDefinition
    {
        internal AlterTableContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }
        internal AlterTableContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public ObjectName TableName { get; set; }
    }
}
