/*
 * Context definition for CREATE INDEX that exposes the target table through
 * ITableNameContextDefinition; TableName is null until assigned after construction, and ExactMatch
 * is false unless exactContext is passed.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class CreateIndexContextDefinition : ContextDefinition, ITableNameContextDefinition
    {
        internal CreateIndexContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }
        internal CreateIndexContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public ObjectName TableName { get; set; }
    }
}
