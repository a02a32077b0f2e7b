/*
 * Documents one server audit specification loaded by ServerLoader as its own HTML help page. A
 * caller invokes Document with a parent TOC node and the shared index. Document fills
 * server_audits_specification.htm, adds the page's TOC node and index entry, and fills properties
 * and script through DumpProperties. It then writes the file at the file form of GetRefer's
 * reference, whose URL form went into the TOC and index. Unlike the other server objects, the page
 * name comes from the numeric ID, while the TOC title, index entry and file name still use the
 * name.
 */
using System;
using System.Text;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Class that holds the metadata for server audit specification
    /// </summary>
    public class ServerAuditSpecification : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Holds every value shown on the page; set once by the constructor and read by Id and
        /// DumpProperties.
        /// </summary>
        private readonly ServerLoader.ServerAuditSpecification m_serverAuditSpecification;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="server">Server the object is a part of</param>
        /// <param name="serverAuditSpecification">Server audit specification that will be documented</param>
        public ServerAuditSpecification(SqlServerInstance server, ServerLoader.ServerAuditSpecification serverAuditSpecification) : base(server, serverAuditSpecification.Name, ObjectType.ServerAuditSpecification)
        {
			m_serverAuditSpecification = serverAuditSpecification;
        }

        /// <summary>
        /// ID
        /// </summary>
        public int Id => m_serverAuditSpecification.ID;

        /// <summary>
        /// The page name is the ID as text (an ID of 5 gives 5), unlike the name-based file that
        /// Document writes.
        /// </summary>
        public override string PageName => Id.ToString(CultureInfo.CurrentCulture);

		/// <summary>
		/// Extra documenting steps
		/// </summary>
		/// <param name="options">Documenting options</param>
		/// <param name="files">Documenting files</param>
		/// <param name="index">Index for html help</param>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Builds SQLServer, delimiter, encoded server, delimiter, then the suffix. Any part whose
        /// encoding is null or empty is dropped together with its delimiter.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // The URL and file forms differ only in this delimiter, so Document's two calls point
            // at the same page.
            char delimiter = GetDelimiter(isUrl);
            StringBuilder result = new StringBuilder(string.Empty);

            //folder
            string sTemp = "SQLServer";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(sTemp)))
            {
                result.Append(DocFiles.EncodeFileName(sTemp));
                result.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                result.Append(DocFiles.EncodeFileName(Server));
                result.Append(delimiter);
            }

            result.Append(suffix);

            return result.ToString();
        }

        /// <summary>
        /// content and tbc are overwritten before use, so the values passed in are ignored and the
        /// caller's objects stay unchanged.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_audits_specification.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The node is attached before the file is written; its File is the URL form of the
            // page path.
            ChmTocNode tocNode = new ChmTocNode(Name, string.Empty);
            tocNode.File = GetRefer(true, Name + ".htm");

            index.AddElement(Name, tocNode.File);

            dsNode.AddChildNode(tocNode);

            //Properties
            DumpProperties(content);

            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        private void DumpProperties(StringBuilder content)
        {

            // Rows are appended in a fixed order and inserted with one Replace of PROPERTY_LIST.
            StringBuilder block1 = new StringBuilder();

            block1.Append(HtmlHelper.MakeRow("Audit name", m_serverAuditSpecification.AuditName, true));
            // ToLongDateString drops the time of day and follows the current culture's long date
            // pattern.
            block1.Append(HtmlHelper.MakeRow("Create date", m_serverAuditSpecification.CreateDate.ToLongDateString(), true));
            block1.Append(HtmlHelper.MakeRow("Date last modified", m_serverAuditSpecification.DateLastModified.ToLongDateString(), true));
            block1.Append(HtmlHelper.MakeRow("Enabled", m_serverAuditSpecification.Enabled.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Guid", m_serverAuditSpecification.Guid.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("ID", m_serverAuditSpecification.ID.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Name", m_serverAuditSpecification.Name, true));
            block1.Append(HtmlHelper.MakeRow("State", m_serverAuditSpecification.State.ToString(), true));
            // Urn and UserData may be null; the null-conditional hands null to MakeRow instead of
            // throwing.
            block1.Append(HtmlHelper.MakeRow("Urn", m_serverAuditSpecification.Urn?.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("User data", m_serverAuditSpecification.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", block1.ToString());

            //Script
            StringBuilder block2 = new StringBuilder();
            // Each script entry must be a string, or Cast throws InvalidCastException. Entries are
            // joined with the platform newline, colour-coded as T-SQL and wrapped in a DDL block.
            block2.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_serverAuditSpecification.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", block2.ToString());
        }
    }
}
