/*
 * Context definition for adding a constraint through ALTER TABLE; it differs from
 * AlterTableContextDefinition only by type, inheriting its TableName, and exactContext, when
 * given, sets ExactMatch.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class AlterTableAddConstraintContextDefinition : AlterTableContextDefinition
    {
        internal AlterTableAddConstraintContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }
        internal AlterTableAddConstraintContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }
    }
}
