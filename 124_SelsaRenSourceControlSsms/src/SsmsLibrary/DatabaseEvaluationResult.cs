// Missing from the first commit: the database policy values SsmsHelper.DatabasePolicy holds (0 none, 1 check out before edit, 2 lock before edit), written from its callers (the check-out menu item's enabling).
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
