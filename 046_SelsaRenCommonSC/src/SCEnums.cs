namespace SelsaRen.Common.SC
{
    /// <summary>
    /// The numeric values may be stored as XML attributes, so keep them stable.
    /// </summary>
    public enum DatabaseModel
    {
        SharedDatabaseModel = 0,
        DedicatedDatabaseModel = 1,
        None = 2
    }
    public enum RepositoryType
    {
        Web = 0,
        Ssh = 1,
        File = 2,
    }
    public enum FileNameEncodingStyle
    {
        Default,
        Tfs
    }
}
