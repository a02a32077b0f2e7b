/*
 * Context definition for a constraint inside CREATE TABLE that holds the table name, null until
 * assigned; unlike the index and statistics definitions it does not implement
 * ITableNameContextDefinition.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class CreateTableAddConstraintContextDefinition : ContextDefinition
    {
        internal CreateTableAddConstraintContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }
        internal CreateTableAddConstraintContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public ObjectName TableName { get; set; }
    }
}
