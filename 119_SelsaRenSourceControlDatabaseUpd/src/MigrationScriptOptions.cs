/*
 * Holds the immutable settings for one migration run: whether users and logins are ignored, and
 * optional script text to put before and after the generated sync script.
 */
namespace SelsaRen.SourceControl.DatabaseUpdater
{
    public class MigrationScriptOptions
    {
        public bool IgnoreUsers { get; }
        public bool IgnoreLogins { get; }
        /// <summary>
        /// Null or empty means no script is added at that end.
        /// </summary>
        public string MigScriptToBeExecutedLast { get; }
        public string MigScriptToBeExecutedFirst { get; }
        public MigrationScriptOptions(bool ignoreUsers, bool ignoreLogins, string migScriptToBeExecutedFirst,
                                      string migScriptToBeExecutedLast)
        {
            IgnoreUsers = ignoreUsers;
            IgnoreLogins = ignoreLogins;
            MigScriptToBeExecutedFirst = migScriptToBeExecutedFirst;
            MigScriptToBeExecutedLast = migScriptToBeExecutedLast;
        }
    }
}
