using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents a collection of asymmetric keys present on a SQL server.
    /// </summary>
    public sealed class AsymmetricKeyCollection : SqlObjectsBase<AsymmetricKey>
    {
        internal AsymmetricKeyCollection(Database db)
        {
            this.Parent = db;

            // Every scripter asymmetric key is wrapped once when the collection is built.
            foreach (Sql2005AsymmetricKey k in db.Scripter.AsymmetricKeys)
                this.Add(new AsymmetricKey(k, db));
        }

        /// <summary>
        /// Gets or sets server's active asymmetric key
        /// </summary>
        public AsymmetricKey ActiveKey { get; set; }

        /// <summary>
        /// Gets parent database
        /// </summary>
        public Database Parent { get; }
    }
}
