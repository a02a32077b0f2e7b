namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    /// <summary>
    /// Represents full database object name.
    /// </summary>
    public interface IDatabaseLevelName : IObjectName
    {
        /// <summary>
        /// The database name.
        /// </summary>
        string Database { get; }
    }
}
