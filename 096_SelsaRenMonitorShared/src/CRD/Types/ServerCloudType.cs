namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Where a monitored server runs.
    /// </summary>
    [System.Serializable]
    public enum ServerCloudType
    {
        None = 0,
        AzureSqlDatabase = 1,
        AzureSqlDataWarehouse = 2,
        AzureManagedInstance = 3,
        AmazonRds = 4,
        Unknown = 5
    }
}
