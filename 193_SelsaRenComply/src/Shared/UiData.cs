using System;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// The filters the console edits: one auditing configuration per audit type, and the type in use.
    /// </summary>
    [Serializable]
    public class UiData
    {
        public UiData()
        {
            SimpleAuditingConfiguration = new AuditingConfiguration();
            AdvancedAuditingConfiguration = new AuditingConfiguration();
            RootAuditingConfiguration = new AuditingConfiguration();
        }

        public AuditingConfiguration AdvancedAuditingConfiguration { get; set; }
        public AuditType CurrentAuditType { get; set; }
        public AuditingConfiguration RootAuditingConfiguration { get; set; }
        public AuditingConfiguration SimpleAuditingConfiguration { get; set; }
    }
}
