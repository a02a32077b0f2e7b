/*
 * Table hint keywords, each with an explicit value; the values run 0 to 24 with no gaps, in name
 * order.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum HintKind
    {
        /// <summary>
        /// FORCESCAN is zero, so an unset HintKind field reads as FORCESCAN rather than as no hint.
        /// </summary>
        FORCESCAN        = 0,
        FORCESEEK        = 1,
        HOLDLOCK         = 2,
        IGNORE_CONSTRAINTS = 3,
        IGNORE_TRIGGERS  = 4,
        INDEX            = 5,
        KEEPDEFAULTS     = 6,
        KEEPIDENTITY     = 7,
        NOEXPAND         = 8,
        NOLOCK           = 9,
        NOWAIT           = 10,
        PAGLOCK          = 11,
        READCOMMITTED    = 12,
        READCOMMITTEDLOCK = 13,
        READPAST         = 14,
        READUNCOMMITTED  = 15,
        REPEATABLEREAD   = 16,
        ROWLOCK          = 17,
        SERIALIZABLE     = 18,
        SNAPSHOT         = 19,
        SPATIAL_WINDOW_MAX_CELLS = 20,
        TABLOCK          = 21,
        TABLOCKX         = 22,
        UPDLOCK          = 23,
        XLOCK            = 24
    }
}
