/*
 * Whether an Always On status change is normal or a failover.
 */
namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum AlwaysOnStatusChange
    {
        Normal, 
        Failover
    }
}
