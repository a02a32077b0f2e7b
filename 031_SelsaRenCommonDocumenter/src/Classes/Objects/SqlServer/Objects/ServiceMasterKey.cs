/*
 * Builds the help page for one service master key of a SQL Server instance from the loader key
 * passed to the constructor. A collection calls Document, which fills the service master key
 * template with image folders, the name header and a property table. It also adds a table of
 * contents node and an index entry, then writes the page. GetRefer builds both the link and the
 * file path from the same segments, so they point at the same page.
 */
using System;
using SelsaRen.Common.Documenter.Controls.Classes;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using Command = SelsaRen.Common.MsSQL.Db.MsSQLConnection;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Logging;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class ServiceMasterKey : SqlServerObject<SqlServerInstance>
    {
        #region Private Fields

        /// <summary>
        /// Set once in the constructor; its Name, State and Urn become the page's property rows.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.ServiceMasterKey m_serviceMasterKey;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// The key's Name is read for the base constructor, so a null key throws before the field
        /// is set.
        /// </summary>
        public ServiceMasterKey(SqlServerInstance server, SelsaRen.Common.ServerLoader.ServiceMasterKey serviceMasterKey)
            : base(server, serviceMasterKey.Name, ObjectType.ServiceMasterKey)
        {
            m_serviceMasterKey = serviceMasterKey;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Fixed at 3 for every instance, so PageName is "3" for each service master key object.
        /// </summary>
        public int Id
        {
            get
            {
                return 3;
            }
        }

        public override string PageName
        {
            get
            {
                return Id.ToString(CultureInfo.CurrentCulture);
            }
        }

        #endregion

        #region Public Methods
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index,
            Glossary glossary) { }

        /// <summary>
        ///  Get SQlObject key
        /// </summary>
        /// <param name="isUrl">Is URL</param>
        /// <param name="suffix">String suffix</param>
        /// <returns>SQlObject key</returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // isUrl picks the delimiter, so the same segments give a URL for the table of contents
            // and index, and a file path for WriteResultFile. A segment whose encoding is empty is
            // skipped along with its delimiter.
            char delimiter = GetDelimiter(isUrl);

            StringBuilder sb = new StringBuilder(string.Empty);
            string serverObjects = "SQLServer";

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(serverObjects)))
            {
                sb.Append(DocFiles.EncodeFileName(serverObjects));
                sb.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(delimiter);
            }

            sb.Append(suffix);

            return sb.ToString();
        }

        internal void Document(
           DocFiles files,
           DocOptions docOptions,
           ChmTocNode dsNode,
           ChmIndex index,
           StringBuilder content,
           TopBottomContent tbc)
        {
            // Starts a fresh page from the template; each later Replace fills a placeholder in it.
            content = new StringBuilder(Templates.Instance["server_service_master_key.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode infoNode =
                new ChmTocNode(Name, string.Empty)
                {
                    File = GetRefer(true, Name + ".htm")
                };

            index.AddElement(Name, infoNode.File);

            dsNode.AddChildNode(infoNode);

            // Must run after the template is loaded, since it replaces PROPERTY_LIST in content.
            DumpProperties(content);

            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            // Uses the same Name + ".htm" suffix as the table of contents node, so the written
            // file is the page that node and the collection's list row link to.
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        #endregion

        #region Private Methods

        private void DumpProperties(StringBuilder content)
        {
            StringBuilder attributes = new StringBuilder();

            attributes.Append(HtmlHelper.MakeRow("Name", m_serviceMasterKey.Name, true));
            attributes.Append(HtmlHelper.MakeRow("State", m_serviceMasterKey.State.ToString(), true));
            // A null Urn reaches MakeRow as null instead of throwing.
            attributes.Append(HtmlHelper.MakeRow("Urn", m_serviceMasterKey.Urn?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", attributes.ToString());
        }

        #endregion
    }
}
