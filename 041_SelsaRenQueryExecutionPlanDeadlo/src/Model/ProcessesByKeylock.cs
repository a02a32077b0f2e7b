using SelsaRen.QueryExecutionPlan.Deadlocks.Properties;
using System.ComponentModel.DataAnnotations;

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Model
{
    /// <summary>
    /// One row of the deadlock grid: a process that owns or waits on a lock of the victim's deadlock.
    /// </summary>
    public class ProcessesByKeylock
    {
        deadlocklistDeadlockProcess _dto;

        public ProcessesByKeylock(deadlocklistDeadlockProcess dto, int victimSpid, string keylock, string listType, string mode)
        {
            _dto = dto;
            VictimSpid = victimSpid;
            Keylock = keylock;
            ListType = listType;
            Mode = mode;
        }

        [Display(AutoGenerateField = false)]
        public int VictimSpid { get; }

        [Display(Name = "Lock")]
        public string Keylock { get; }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Type")]
        public string ListType { get; }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Mode")]
        public string Mode { get; }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Spid")]
        public int Spid => _dto.spid;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Application")]
        public string ClientApp => _dto.clientapp;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Host")]
        public string HostName => _dto.hostname;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Login")]
        public string LoginName => _dto.loginname;
    }
}
