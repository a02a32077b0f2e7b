/*
 * Groups eight independent public boolean flags; each starts false and callers read or set it
 * directly.
 */
namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Trigger process state
    /// </summary>
    public class TriggerProcessState
    {
        public bool Aggregate;
        public bool Analyze;
        public bool DDL;
        public bool DdlReport;
        public bool Delete;
        public bool Purge;
        public bool Standard;
        public bool View;
    }
}
