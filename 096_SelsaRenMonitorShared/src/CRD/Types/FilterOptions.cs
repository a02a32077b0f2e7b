namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// What a report is filtered on.
    /// </summary>
    [System.Serializable]
    public enum FilterOptions
    {
        Servers = 0,
        Server = Servers,
        Groups = 1,
        Databases = 2,
        Database = Databases,
        Machine = 3,
        System = 4,
        UserDefinedInstance = 5,
        UserDefinedDatabase = 6,
        PersistentCpuMemory = 7,
        PersistentDiskNetwork = 8,
        PersistentIO = 9
    }
}
