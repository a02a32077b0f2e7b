namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents a row filter.
    /// </summary>
    public interface IRowFilter
    {
        /// <summary>
        /// Checks if the specified row passes the filter
        /// </summary>
        bool Passes(IRow row);
    }
}
