/*
 * Context definition for enabling a constraint through ALTER TABLE; it differs from
 * AlterTableContextDefinition only by type, inheriting its TableName, and exactContext, when
 * given, sets ExactMatch.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class AlterTableEnableConstraintContextDefinition : AlterTableContextDefinition
    {
        internal AlterTableEnableConstraintContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }  
        internal AlterTableEnableConstraintContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }
    }
}
