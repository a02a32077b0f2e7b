namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Source of the deadlock events a deadlock measurement reads.
    /// </summary>
    [System.Serializable]
    public enum DeadlockMeasurementEvent
    {
        SystemHealth = 0,
        CustomEvent = 1
    }
}
