using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Foreign key collection
    /// </summary>
    public sealed class ForeignKeyCollection : SqlObjectsBase<ForeignKey>
    {
        /// <summary>
        /// Creates a new instance of the ForeignKeyCollection
        /// </summary>
        /// <param name="aTable">Parent table</param>
        internal ForeignKeyCollection(Table aTable)
        {
            Parent = aTable;

            // One wrapper is added per scripter foreign key, in scripter order.
            foreach (SqlForeignKey fk in aTable.ScripterTable.ForeignKeys)
            {
                Add(new ForeignKey(fk, aTable));
            }
        }

        /// <summary>
        /// Select to get an active foreign key
        /// </summary>
        /// <value></value>
        public ForeignKey ActiveForeignKey { get; set; }

        /// <summary>
        /// The table or view this collection resides in
        /// </summary>
        /// <value></value>
        public Table Parent { get; }
    }
}
