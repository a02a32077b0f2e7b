using System.Data.Common;
using System.Data.SqlTypes;

namespace SelsaRen.DataDiff.Engine.Backup
{
    /// <summary>
    /// Reader of a table's rows out of a backup. The reader that fills it (BackupSource, over
    /// OfflineDatabase) rests on the native engine and is not built; ColumnDataReader tells a
    /// backup reader apart by this type.
    /// </summary>
    internal abstract class BackupReader : DbDataReader
    {
        public abstract SqlString GetSqlString(int i);
    }
}
