namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Kind of a monitored object; the numbers follow MeasurementType.
    /// </summary>
    [System.Serializable]
    public enum MonitoredObjectType
    {
        NotSet = 0,
        None = NotSet,
        Machine = 1,
        Server = 2,
        SqlServer = Server,
        Database = 3,
        Device = 4,
        WmiSource = Device,
        NetworkInterface = Device,
        Index = 9,
        AvailabilityReplica = 10,
        AvailabilityDatabase = 11,
        ScheduledJobs = 17
    }
}
