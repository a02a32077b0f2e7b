/*
 * Backup preference, numbered implicitly from PRIMARY = 0 to NONE = 3.
 */
namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum BackupPreference
    {
        PRIMARY,
        SECONDARY_ONLY,
        SECONDARY,
        NONE
    }
}
