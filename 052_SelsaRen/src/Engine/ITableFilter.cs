namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents a table filter.
    /// </summary>
    public interface ITableFilter
    {
        /// <summary>
        /// Checks if the specified table passes the filter
        /// </summary>
        bool Passes(ITable table);
    }
}
