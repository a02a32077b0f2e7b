/*
 * Holds shared string values: fragments of Mercurial output text, most of them beginning with
 * "abort:", an operation name, and two tag names.
 */
namespace SelsaRen.SourceControl.Mercurial.Utils
{
    internal static class Constants
    {
        internal static readonly string REVERTED_FILE_HAS_NO_CHANGES_EXMESSAGE = "no changes needed";
        internal static readonly string REPOSITORY_NOT_FOUND_EXMESSAGE = ".hg not found";
        internal static readonly string AUTHORIZATION_FAILED_EXMESSAGE = "abort: authorization failed";
        internal static readonly string STASH_NOT_FOUND_EXMESSAGE = "abort: no shelved changes to apply";
        internal static readonly string UNSTASH_CONTINUE_NOT_UNDERWAY_EXMESSAGE = "abort: no unshelve operation underway";
        internal static readonly string UNSTASH_CONTINUE_NOT_INPROGRESS_EXMESSAGE = "abort: no unshelve in progress";
        internal static readonly string WRONG_URL = "abort: HTTP Error 404: Not Found";

        internal static readonly string MERGE_OPERATION = "Merge";

        internal static readonly string SOFT_RESET_TAG = "rollback_soft";
        internal static readonly string HARD_RESET_TAG = "rollback_hard";
        internal static readonly string REPOSITORY_NOT_EMTPY_EXMESSAGE = "abort: destination '.' is not empty";
    }
}
