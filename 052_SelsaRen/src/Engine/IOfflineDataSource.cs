namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents a log file that can be used without opening it.
    /// </summary>
    public interface IOfflineDataSource : IDataSource
    {
        /// <summary>
        /// Gets reader for the specified table
        /// </summary>
        /// <param name="table">Table</param>
        /// <returns>Table data reader</returns>
        ITableDataReader GetTableReader(ITable table);
        
        /// <summary>
        /// Gets number of rows in the specified table
        /// </summary>
        /// <param name="table">Table</param>
        /// <returns>Number of rows</returns>
        ulong GetTableRowCount(ITable table);
    }
}
