namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Index kind, as sys.indexes.type gives it.
    /// </summary>
    [System.Serializable]
    public enum MonitorIndexType
    {
        HeapIndex = 0,
        ClusteredIndex = 1,
        NonclusteredIndex = 2
    }
}
