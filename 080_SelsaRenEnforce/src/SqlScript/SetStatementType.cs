/*
 * Names the option set by a T-SQL SET statement, with explicit values 0 through 30 and no gaps.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum SetStatementType
    {
                        /// <summary>
                        /// Other is zero, which is also the value of an unset field, so an unset
                        /// field and an unlisted option look the same.
                        /// </summary>
                        Other               = 0,
                        ARITHABORT          = 1,
                        ARITHIGNORE         = 2,
                        FMTONLY             = 3,
                        NOCOUNT             = 4,
                        NOEXEC              = 5,
                        NUMERIC_ROUNDABORT  = 6,
                        PARSEONLY           = 7,
                        CONCAT_NULL_YIELDS_NULL = 8,
                        CURSOR_CLOSE_ON_COMMIT = 9,
                        QUOTED_IDENTIFIER   = 10,
                        ANSI_DEFAULTS       = 11,
                        ANSI_NULL_DFLT_OFF  = 12,
                        ANSI_NULL_DFLT_ON   = 13,
                        ANSI_NULLS          = 14,
                        ANSI_PADDING        = 15,
                        ANSI_WARNINGS       = 16,
                        XACT_ABORT          = 17,
                        IMPLICIT_TRANSACTIONS = 18,
                        REMOTE_PROC_TRANSACTIONS = 19,
                        FORCEPLAN           = 20,
                        SHOWPLAN_ALL        = 21,
                        SHOWPLAN_TEXT       = 22,
                        SHOWPLAN_XML        = 23,
                        STATISTICS_IO       = 24,
                        STATISTICS_XML      = 25,
                        STATISTICS_PROFILE  = 26,
                        STATISTICS_TIME     = 27,
                        /// <summary>
                        /// In T-SQL this option names a table as well as ON or OFF.
                        /// </summary>
                        IDENTITY_INSERT     = 28,
                        /// <summary>
                        /// Takes an isolation level name rather than ON or OFF.
                        /// </summary>
                        TRANSACTION_ISOLATION_LEVEL = 29,
                        /// <summary>
                        /// Takes a date part order such as mdy or dmy.
                        /// </summary>
                        DATEFORMAT = 30
    }
}
