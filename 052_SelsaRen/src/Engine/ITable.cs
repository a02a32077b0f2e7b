using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents database table
    /// </summary>
    public interface ITable
    {
        /// <summary>
        /// Column ids of the columns in the table
        /// </summary>
        Dictionary<int, IColumn>.KeyCollection ColumnIds { get; }

        /// <summary>
        /// Collection of table columns
        /// </summary>
        Dictionary<int, IColumn>.ValueCollection Columns { get; }

        /// <summary>
        /// Database, Schema and Table names concatenated 
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Indicates whether table has a clustered index
        /// </summary>
        bool HasClusteredIndex { get; }

        /// <summary>
        /// Indicates whether table has an identity column
        /// </summary>
        bool HasIdentityColumn { get; }

        /// <summary>
        /// Indicates whether table has a primary key
        /// </summary>
        bool HasPrimaryKey { get; }

        /// <summary>
        /// Table id
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Indicates whether the table is known
        /// </summary>
        bool IsKnown { get; }

        /// <summary>
        /// Indicates whether the table is a system table
        /// </summary>
        bool IsSystemTable { get; }

        /// <summary>
        /// Indexer by column id
        /// </summary>
        /// <param name="columnId">Column id</param>
        /// <returns>Column that matches column id given</returns>
        IColumn this[int columnId] { get; }

        /// <summary>
        /// Unqualified name of the table
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Schema to which the table belongs
        /// </summary>
        string SchemaName { get; }
    }
}
