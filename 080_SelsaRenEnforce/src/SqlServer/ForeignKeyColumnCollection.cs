using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Foreign key column collection
    /// </summary>
    public sealed class ForeignKeyColumnCollection : SqlObjectsBase<ForeignKeyColumn>
    {
        /// <summary>
        /// Parent foreign key object
        /// </summary>
        public ForeignKey Parent { get;  }
        /// <summary>
        /// Creates a new instance of the ForeignKeyColumnCollection
        /// </summary>
        /// <param name="fk">Parent foreign key</param>
        internal ForeignKeyColumnCollection(ForeignKey fk)
        {
            Parent = fk;

            // Columns are wrapped in the order the scripter foreign key lists them.
            foreach (SqlReferenceColumn column in fk.ScripterForeignKey.FKColumns)
            {
                Add(new ForeignKeyColumn(column, fk));
            }
        }

    }
}
