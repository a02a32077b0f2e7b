namespace SelsaRen.SourceControl.Git.Utils
{
    internal static class Constants
    {
        /// <summary>
        /// Prefix of the remote-tracking branches of the one remote the driver works with.
        /// </summary>
        internal static readonly string ORIGIN = "origin/";

        /// <summary>
        /// Branch that keeps the state before a check-in, so that a failed push can be rolled back.
        /// </summary>
        internal static readonly string ROLL_BACK_BRANCH_NAME = "rollback";

        /// <summary>
        /// Branches that keep untracked work; the number is the seconds since 1970 (see Unstash).
        /// </summary>
        internal static readonly string STASH_BRANCH_NAME_TEMPLATE = "stash-{0}";

        internal static readonly string CONFIG_REMOTE_PARAM_NAME = "remote";
        internal static readonly string CONFIG_REMOTE_PARAM_DEFAULT_VALUE = "origin";
        internal static readonly string CONFIG_URL_PARAM_NAME = "url";
    }
}
