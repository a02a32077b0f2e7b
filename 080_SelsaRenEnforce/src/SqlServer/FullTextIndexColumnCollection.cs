using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Full text index column collection
    /// </summary>
    public sealed class FullTextIndexColumnCollection : SqlObjectsBase<FullTextIndexColumn>
    {
        /// <summary>
        /// Creates a new instance of the FulltextIndexColumnCollection
        /// </summary>
        /// <param name="index">Parent</param>
        internal FullTextIndexColumnCollection(FullTextIndex index)
        {
            Parent = index;
            // Columns come from the scripter index and are wrapped in its order.
            foreach (Sql2005FulltextIndexColumn column in index.ScripterIndex.Columns)
            {
                Add(new FullTextIndexColumn(column, index));
            }
        }

        /// <summary>
        /// Parent full text index
        /// </summary>
        public FullTextIndex Parent { get; }
    }
}
