using System.Data;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Represents a strongly-typed cursor that offers read-only access to tabular data
    /// extracted from database transaction log record data.
    /// </summary>
    /// <seealso cref="System.IDisposable"/>
    /// <seealso cref="System.Data.IDataReader"/>
    /// <seealso cref="System.Data.IDataRecord"/>
    public interface ITableDataReader : IDataReader
    {
        /// <summary>
        /// Gets the current row.
        /// </summary>
        /// <remarks>
        /// Use this method to access existing row with it's fields and values.
        /// </remarks>
        IRow CurrentRow { get; }
    }
}
