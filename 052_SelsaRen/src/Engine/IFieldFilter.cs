namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents a field filter.
    /// </summary>
    public interface IFieldFilter
    {
        /// <summary>
        /// Checks if the specified field passes the filter
        /// </summary>
        bool Passes(IField table);
    }
}
