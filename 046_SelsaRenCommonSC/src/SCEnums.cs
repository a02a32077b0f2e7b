namespace SelsaRen.Common.SC
{
    /// <summary>
    /// The numeric values may be stored as XML attributes, so keep them stable.
    /// </summary>
    public enum DatabaseModel
    {
        SharedDatabaseModel = 0,
        DedicatedDatabaseModel = 1,
        None = 2,
        // names of another version that gen A's login controls compare with; no connection carries them
        Basic = 3,
        Scripter = 4,
        ModelFirst = 5
    }
    public enum RepositoryType
    {
        Web = 0,
        Ssh = 1,
        File = 2,
        // the repository types gen A's Perforce, TFS and working-folder login controls give
        Perforce = 3,
        TFS2010 = 4,
        WorkingFolder = 5,
    }
    public enum FileNameEncodingStyle
    {
        Default,
        Tfs
    }
}
