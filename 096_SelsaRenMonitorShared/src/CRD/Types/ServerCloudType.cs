namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Where a monitored server runs.
    /// </summary>
    [System.Serializable]
    public enum ServerCloudType
    {
        None = 0,
        NO_CLOUD = None,
        AzureSqlDatabase = 1,
        AzureSql = AzureSqlDatabase,
        Azure_SQL_Server = AzureSqlDatabase,
        NativeSqlAzure = AzureSqlDatabase,
        AzureDatabaseServer = AzureSqlDatabase,
        AzureSqlDataWarehouse = 2,
        AzureManagedInstance = 3,
        AzureSqlManagedInstance = AzureManagedInstance,
        AmazonRds = 4,
        AWS = AmazonRds,
        Unknown = 5
    }
}
