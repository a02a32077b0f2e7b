/*
 * Context definition for INSERT that holds the target table name, null until assigned after
 * construction; ExactMatch is false unless the exactContext constructor is used.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class InsertTableContextDefinition : ContextDefinition
    {
        internal InsertTableContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }
        internal InsertTableContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public ObjectName TableName { get; set; }
    }
}
