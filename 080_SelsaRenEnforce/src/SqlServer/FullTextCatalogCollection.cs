using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Full text catalog collection
    /// </summary>
    public sealed class FullTextCatalogCollection : SqlObjectsBase<FullTextCatalog>
    {
        /// <summary>
        /// Creates a new instance of the FulltextCatalogCollection
        /// </summary>
        /// <param name="aDatabase">Parent database</param>
        internal FullTextCatalogCollection(Database aDatabase)
        {
            Parent = aDatabase;

            // Every catalog from the scripter becomes one wrapper, with no filtering.
            foreach (Sql2005FulltextCatalog catalog in aDatabase.Scripter.FulltextCatalogs)
            {
                Add(new FullTextCatalog(catalog, aDatabase));
            }
        }

        /// <summary>
        /// Select to get an active full text catalog
        /// </summary>
        /// <value></value>
        public FullTextCatalog ActiveFullTextCatalog { get; set; }
        /// <summary>
        /// Parent database
        /// </summary>
        public Database Parent { get; }
    }
}
