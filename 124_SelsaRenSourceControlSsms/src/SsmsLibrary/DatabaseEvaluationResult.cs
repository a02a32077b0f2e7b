// The database policy values SsmsHelper.DatabasePolicy holds (0 none, 1 check out before edit, 2 lock before edit).
namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal static class DatabaseEvaluationResult
    {
        /// <summary>
        /// Lock before edit: objects are changed only under a lock.
        /// </summary>
        public const int ModifyLocked = 2;
    }
}
