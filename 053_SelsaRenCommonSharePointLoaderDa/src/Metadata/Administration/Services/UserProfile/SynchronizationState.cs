/*
 * Sync states: Idle is 0 and the default, Running is 1, Error is 2 and Canceled is 3.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum SynchronizationState
    {
        Idle = 0,
        Running = 1,
        Error = 2,
        Canceled = 3
    }
}
