/*
 * Check holding a ready-made syntax error, which is reported unless the column name equals
 * "timestamp" under the metadata helper's string comparison.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using Refactoring.Helpers;
    using Refactoring.Types;

    class ColumnDefinitionCheck : SyntaxErrorCheck
    {
        private readonly ObjectName m_columnName;

        public ColumnDefinitionCheck(SyntaxError error, Location baseLocation, ObjectName columnName) : base(error, baseLocation)
        {
            m_columnName = columnName;
        }

        internal override bool NeedAddErrors(MetadataHelper metadataHelper)
        {
            return !metadataHelper.EqualsString(m_columnName.Name, "timestamp");
        }
    }
}
