/*
 * Eight job statuses with implicit values 0 to 7, Scheduled first and the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public enum RunningJobStatus
    {
        Scheduled,
        Initialized,
        Succeeded,
        Failed,
        Retry,
        Aborted,
        Pausing,
        Paused
    }
}
