/*
 * Describes a table's metadata: its id, schema and name, key and index flags, and its columns
 * keyed by column id.
 */
using System.Collections.Generic;

namespace SelsaRen.Engine
{
    public interface ITable
    {
        /// <summary>
        /// These collections come from an unsorted Dictionary, so unlike a row's fields, their
        /// enumeration order is not guaranteed.
        /// </summary>
        Dictionary<int, IColumn>.ValueCollection Columns { get; }
        Dictionary<int, IColumn>.KeyCollection ColumnIds { get; }
        string FullName { get; }
        bool HasClusteredIndex { get; }
        bool HasIdentityColumn { get; }
        bool HasPrimaryKey { get; }

        
        int Id { get; }

        bool IsKnown { get; }
        bool IsSystemTable { get; }
        string Name { get; }

        string SchemaName { get; }

        IColumn this[int columnId] { get; }
    }
}
