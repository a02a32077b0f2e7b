/*
 * Adds access to the reader's current record as an IRow.
 */
using System.Data;

namespace SelsaRen.Engine
{
    public interface ITableDataReader : IDataReader
    {
        IRow CurrentRow { get; }
    }
}
