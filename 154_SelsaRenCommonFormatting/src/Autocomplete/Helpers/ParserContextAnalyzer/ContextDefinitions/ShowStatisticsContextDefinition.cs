/*
 * Context definition for showing statistics that exposes its table name through
 * ITableNameContextDefinition; TableName is null until assigned, and ExactMatch is false unless
 * exactContext is passed.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class ShowStatisticsContextDefinition : ContextDefinition, ITableNameContextDefinition
    {
        internal ShowStatisticsContextDefinition(ParserContext contextType)
           : base(contextType)
        {
        }
        internal ShowStatisticsContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public ObjectName TableName { get; set; }
    }
}
