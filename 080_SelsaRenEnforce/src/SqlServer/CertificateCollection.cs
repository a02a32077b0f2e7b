using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents a collection of certificates present on a SQL server.
    /// </summary>
    public sealed class CertificateCollection : SqlObjectsBase<Certificate>
    {
        internal CertificateCollection(Database db)
        {
            this.Parent = db;
            // Every scripter certificate is wrapped when the collection is built; there is no
            // filtering.
            foreach (Sql2005Certificate c in db.Scripter.Certificates)
                this.Add(new Certificate(c, db));
        }

        /// <summary>
        /// Gets parent database
        /// </summary>
        public Database Parent { get; }
    }
}
