namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Kind of a monitored object; the numbers follow MeasurementType.
    /// </summary>
    [System.Serializable]
    public enum MonitoredObjectType
    {
        NotSet = 0,
        Machine = 1,
        Server = 2,
        Database = 3,
        Device = 4,
        Index = 9,
        AvailabilityReplica = 10,
        AvailabilityDatabase = 11,
        ScheduledJobs = 17
    }
}
