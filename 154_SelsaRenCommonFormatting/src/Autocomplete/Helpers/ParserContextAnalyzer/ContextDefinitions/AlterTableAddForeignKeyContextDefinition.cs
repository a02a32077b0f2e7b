/*
 * Context definition for adding a foreign key through ALTER TABLE; it differs from
 * AlterTableContextDefinition only by type, inheriting its TableName, and exactContext, when
 * given, sets ExactMatch.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class AlterTableAddForeignKeyContextDefinition : AlterTableContextDefinition
    {
        internal AlterTableAddForeignKeyContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }
        internal AlterTableAddForeignKeyContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }
    }
}
