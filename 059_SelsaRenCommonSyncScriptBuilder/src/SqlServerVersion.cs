namespace SelsaRen.Common.SyncScriptBuilder
{
    /// <summary>
    /// Contains names for currently supported server versions
    /// </summary>
    public enum SqlServerVersion
    {
        /// <summary>
        /// Names follow release order; no explicit values are given, so reordering changes the
        /// stored numbers.
        /// </summary>
        Sql2008,

        Sql2008R2,

        Sql2012,

        Sql2014
    }
}
