/*
 * Context definition for the USING clause of CREATE XML INDEX, holding both the table name and a
 * column name; neither constructor sets them, so both stay null until assigned.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class CreateXmlIndexUsingContextDefinition : ContextDefinition
    {
        internal CreateXmlIndexUsingContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }
        internal CreateXmlIndexUsingContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public string ColumnName { get; set; }
        public ObjectName TableName { get; set; }
    }
}
