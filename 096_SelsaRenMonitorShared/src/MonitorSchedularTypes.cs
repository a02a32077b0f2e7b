/*
 * Scheduler job kinds; only Reports = 1 exists, so the default 0 has no name.
 */
namespace SelsaRen.Monitor.Shared
{
    [System.Serializable]
    public enum MonitorSchedularTypes
    {
        Reports = 1
    }
}
