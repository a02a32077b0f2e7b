using System.Collections.Generic;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents database row.
    /// </summary>
    public interface IRow : IEnumerable<IField> 
    {
        /// <summary>
        /// Column ids of the fields in the row
        /// </summary>
        SortedDictionary<int, IField>.KeyCollection ColumnIds { get; }

        /// <summary>
        /// Number of fields in the row
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Collection of fields contained in the row
        /// </summary>
        SortedDictionary<int, IField>.ValueCollection Fields { get; }

        /// <summary>
        /// Determines whether all fields in row are valid
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Indexer by column id
        /// </summary>
        /// <param name="columnId">Column id</param>
        /// <returns>Field that matches column id given</returns>
        IField this[int columnId] { get; }

        /// <summary>
        /// Indexer by column name
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <returns>Field that matches column name given</returns>
        IField this[string columnName] { get; }

        /// <summary>
        /// Slot id
        /// </summary>
        ushort SlotId { get; }

        /// <summary>
        /// Table of the row
        /// </summary>
        ITable Table { get; }
    }
}
