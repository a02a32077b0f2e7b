using System;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Kind of source a session reads from; flags, so a connect screen can offer several at once.
    /// </summary>
    [Flags]
    public enum DataSourceType
    {
        None = 0,
        Database = 1,
        Snapshot = 2,
        Backup = 4,
        SourceControl = 8
    }
}
