using System.Data;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.StaticData
{
    public interface IDataTableSqlAdapter : System.IDisposable
    {
        /// <summary>
        /// Original data table
        /// </summary>
        DataTable OriginalTable { get; }

        /// <summary>
        /// Schema of current table
        /// </summary>
        string SchemaName { get; }
        /// <summary>
        /// Opens connection and gets the original data table
        /// </summary>
        void LoadOriginalDataTable();

        /// <summary>
        /// Executes an update command on the original table
        /// </summary>
        void Update();

        /// <summary>
        /// Commits transaction
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// Rollbacks transaction
        /// </summary>
        void RollbackTransaction();

        /// <summary>
        /// Copying data on the destination database
        /// </summary>
        /// <param name="computedColumnsList">Computed column list</param>
        void BulkCopy(IEnumerable<string> computedColumnsList);

        /// <summary>
        /// Executes non querying commands
        /// </summary>
        /// <param name="cmdText">Command text</param>
        void ExecuteNonQuery(string cmdText);

        /// <summary>
        /// Gets list of computed columns for work table
        /// </summary>
        /// <param name="commandText">Sql command</param>
        /// <returns>DataTable</returns>
        DataTable GetTable(string commandText);
    }
}
