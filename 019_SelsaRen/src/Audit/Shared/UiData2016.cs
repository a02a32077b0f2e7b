/*
 * Serializable UI state: three separate auditing configurations, each starting with an empty
 * filter list, plus CurrentAuditType, which is left at its enum default.
 */
using System;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    public class UiData2016
    {
        public UiData2016()
        {
            SimpleAuditingConfiguration = new AuditingConfiguration();
            AdvancedAuditingConfiguration = new AuditingConfiguration();
            RootAuditingConfiguration = new AuditingConfiguration();
        }

        public AuditingConfiguration AdvancedAuditingConfiguration { get; set; }
        public AuditType2016 CurrentAuditType { get; set; }
        public AuditingConfiguration RootAuditingConfiguration { get; set; }
        public AuditingConfiguration SimpleAuditingConfiguration { get; set; }
    }
}
