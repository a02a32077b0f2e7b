using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Full text stoplist collection
    /// </summary>
    public sealed class FullTextStoplistCollection : SqlObjectsBase<FullTextStoplist>
    {
        /// <summary>
        /// Creates a new instance of the FullTextStoplistCollection
        /// </summary>
        /// <param name="aDatabase">Parent database</param>
        internal FullTextStoplistCollection(Database aDatabase)
        {
            Parent = aDatabase;

            // Each stoplist from the scripter is wrapped once, in scripter order.
            foreach (Sql2008FullTextStopList fts in aDatabase.Scripter.FulltextStopLists)
            {
                Add(new FullTextStoplist(fts, aDatabase));
            }
        }

        /// <summary>
        /// Select to get an active full text stoplist
        /// </summary>
        /// <value></value>
        public FullTextStoplist ActiveFullTextStoplist { get;set; }

        /// <summary>
        /// The database this collection resides in
        /// </summary>
        /// <value></value>
        public Database Parent { get; }
    }
}
