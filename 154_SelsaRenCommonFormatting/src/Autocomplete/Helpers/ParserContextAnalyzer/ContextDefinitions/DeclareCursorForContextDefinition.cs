/*
 * Context definition for DECLARE CURSOR ... FOR that holds a table name, null until assigned after
 * construction; ExactMatch is false unless the exactContext constructor is used.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class DeclareCursorForContextDefinition : ContextDefinition
    {
        internal DeclareCursorForContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }

        internal DeclareCursorForContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public ObjectName TableName { get; set; }
    }
}
