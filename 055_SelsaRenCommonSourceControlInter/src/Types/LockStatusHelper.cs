/*
 * Static tests over SourceControlLockStatus flags.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.Types
{
    public class LockStatusHelper
    {
        public static bool IsLocked(SourceControlLockStatus status)
        {
            // This is a bit test: NotFree is 3, and 3 & 1 = 1 > 0, so it counts as locked.
            return (SourceControlLockStatus.Locked & status) > 0;
        }   

        public static bool IsBusy(SourceControlLockStatus status)
        {
            return (SourceControlLockStatus.Busy & status) > 0;
        }

        public static bool IsFree(SourceControlLockStatus status)
        {
            return status == SourceControlLockStatus.Free;
        }

        public static bool IsNotFree(SourceControlLockStatus status)
        {
            // This is an exact match: Locked alone is 1, not 3, so it returns false.
            return status == SourceControlLockStatus.NotFree;
        }

    }
}
