namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// What a report is filtered on.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum FilterOptions
    {
        Servers = 1,
        Groups = 2,
        Databases = 4,
        Machine = 8,
        System = 16,
        UserDefinedInstance = 32,
        UserDefinedDatabase = 64,
        PersistentCpuMemory = 128,
        PersistentDiskNetwork = 256,
        PersistentIO = 512
    }
}
