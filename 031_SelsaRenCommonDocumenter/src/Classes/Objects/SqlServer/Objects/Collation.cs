using System.Globalization;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Definitions;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Collation class
    /// </summary>
    public class Collation : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader object for the collation. Id and PageName are read from it.
        /// </summary>
        private readonly ServerLoader.Collation m_collation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="server">ServerEngine object</param>
        /// <param name="collation">Collation class</param>
        public Collation(SqlServerInstance server, ServerLoader.Collation collation):base(server, collation.Name, ObjectType.Collation)
        {
            m_collation = collation;
        }

        /// <summary>
        /// ID of the collation
        /// </summary>
        public int Id
        {
            // Id is the collation's LocaleID.
            get { return m_collation.LocaleID; }
        }

        /// <summary>
        /// PageName of the object for using in link in pages
        /// </summary>
        public override string PageName
        {
            // The page name is the collation name, which is unique on the server.
            // Collations that share a locale ID therefore still get distinct page names.
            get { return m_collation.Name; }
        }

        /// <summary>
        /// Documents a Collation object members
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }
    }


}
