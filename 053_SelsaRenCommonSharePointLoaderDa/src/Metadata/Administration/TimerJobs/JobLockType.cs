/*
 * Lock types numbered 0 to 2, with None at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public enum JobLockType
    {
        None = 0,

        ContentDatabase = 1,

        Job = 2
    }
}
