/*
 * Check holding a ready-made syntax error, which is reported only when the trigger's schema name
 * differs from its parent object's schema name under the metadata helper's string comparison.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using Refactoring.Helpers;
    using Refactoring.Types;

    class DmlTriggerCheck : SyntaxErrorCheck
    {
        private readonly ObjectName m_parentName;
        private readonly ObjectName m_triggerName;

        public DmlTriggerCheck(SyntaxError error, Location baseLocation, ObjectName triggerName, ObjectName parentName) : base(
            error, baseLocation)
        {
            m_triggerName = triggerName;
            m_parentName = parentName;
        }

        internal override bool NeedAddErrors(MetadataHelper metadataHelper)
        {
            return !metadataHelper.EqualsString(m_triggerName.SchemaName, m_parentName.SchemaName);
        }
    }
}
