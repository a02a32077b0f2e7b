/*
 * Wraps an SMO foreign key collection. The internal constructor binds it to a live SMO collection
 * and parent; the public one passes neither.
 */
namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Collection of Foreign Keys
    /// </summary>
    public class ForeignKeyCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ForeignKeyCollection, Microsoft.SqlServer.Management.Smo.ForeignKey, ForeignKey>
    {
        internal ForeignKeyCollection(Microsoft.SqlServer.Management.Smo.ForeignKeyCollection OriginalCollection, SqlObjectBase Parent)
            :base(OriginalCollection, Parent)
        { }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ForeignKeyCollection()
        { }
    }
}
