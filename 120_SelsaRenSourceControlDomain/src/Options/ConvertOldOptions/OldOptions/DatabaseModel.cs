namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// Model how to deal with repository and local database
    /// </summary>
    public enum DatabaseModel
    {
        /// <summary>
        /// Use database that is on same SQL Server instance as repository database
        /// </summary>
        SharedDatabaseModel = 0,
        /// <summary>
        /// Use database that is on standalone SQL Server instance
        /// </summary>
        DedicatedDatabaseModel = 1
    }
}
