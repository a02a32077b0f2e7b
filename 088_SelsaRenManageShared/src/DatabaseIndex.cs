namespace SelsaRen.Manage.Shared
{
    /// <summary>
    /// Represent database index
    /// </summary>
    public enum DatabaseIndex
    {
        Master,
        Model,
        Msdb,
        Tempdb
    }
}
