/*
 * Serializable message about a database upgrade, with a database name, two delete flags and an
 * upgrade status. One constructor sets only the two flags and another only the status. Each leaves
 * the remaining members at their defaults, and DatabaseName is left for the setter.
 */
using SelsaRen.Comply.Shared.BeforeAfter;

namespace SelsaRen.Comply.Shared.Messages
{
    [System.Serializable]
    public class CommBeforeAfterUpgradeDb : CommMessageBase
    {
        public string DatabaseName { get; set; }

        public bool DeleteTriggerDb { get; set; }

        public bool DeleteTriggerArch { get; set; }

        public BeforeAfterUpgradeStatus Status { get; set; }

        public CommBeforeAfterUpgradeDb()
        {
        }

        public CommBeforeAfterUpgradeDb(bool deleteTriggerDb, bool deleteTriggerArch)
            : this()
        {
            DeleteTriggerDb = deleteTriggerDb;
            DeleteTriggerArch = deleteTriggerArch;
        }

        public CommBeforeAfterUpgradeDb(BeforeAfterUpgradeStatus status)
            : this()
        {
            Status = status;
        }
    }
}
