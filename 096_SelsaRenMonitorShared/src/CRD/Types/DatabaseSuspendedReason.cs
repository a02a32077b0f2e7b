/*
 * Reasons a database is suspended, numbered explicitly 0 to 8, so each name keeps its number even
 * if members are reordered.
 */
namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum DatabaseSuspendedReason
    {
        SUSPEND_FROM_USER = 0,
        SUSPEND_FROM_PARTNER = 1,
        SUSPEND_FROM_REDO = 2,
        SUSPEND_FROM_CAPTURE = 3,
        SUSPEND_FROM_APPLY = 4,
        SUSPEND_FROM_RESTART = 5,
        SUSPEND_FROM_UNDO = 6,
        SUSPEND_FROM_REVALIDATION = 7,
        SUSPEND_FROM_XRF_UPDATE = 8
    }
}
