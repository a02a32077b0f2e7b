/*
 * Builds the HTML help page for one server audit and links it into the CHM table of contents and
 * index. Document loads the server_audit.htm template and adds a TOC node and an index entry. It
 * then lets DumpProperties fill the property rows and the T-SQL script from the wrapped loader
 * audit, and writes the page. GetRefer supplies both the link and the output path, which differ
 * only in delimiter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    #region Doc_CLASS_Audit
    /// <summary>
    /// Implementation of CHM audit object class
    /// </summary>
    public class Audit : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader audit that every row and the script are read from; it is set once in the
        /// constructor.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.Audit m_audit = null;
        #region Constructors
        /// <summary>
        /// The base call reads audit.Name before the field is assigned, so a null audit throws at
        /// construction.
        /// </summary>
        public Audit(SqlServerInstance server, SelsaRen.Common.ServerLoader.Audit audit)
          : base(server, audit.Name, ObjectType.Audit)
        {
            m_audit = audit;
        }
        #endregion

        #region Properties
        public int Id
        {
            get
            {
                return m_audit.ID;
            }
        }

        /// <summary>
        /// Page name
        /// </summary>
        public override string PageName
        {
            get
            {
                // The integer ID is formatted with the current culture, so ID 7 gives "7"; the
                // page files themselves are named from Name.
                return Id.ToString(System.Globalization.CultureInfo.CurrentCulture);
                          
            }
        }

        public string TypeString
        {
            get
            {
                return m_audit.DestinationType.ToString(); 
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The content and tbc arguments are not read; both are reassigned to new objects, so the
        /// caller's builder is left unchanged.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_audit.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, String.Empty);
            // The TOC link uses the URL form of the reference and the written file uses the
            // non-URL form, both with suffix Name + ".htm", so they point to the same page.
            node.File = GetRefer(true, Name + ".htm");
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // Must come after the template load and before the write, since it fills the
            // PROPERTY_LIST and SCRIPT placeholders.
            DumpProperties(content);

            tbc = new TopBottomContent(Name, String.Empty, String.Empty, String.Empty, String.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }
        #endregion

        #region Virtuals
        /// <summary>
        /// Documents the object
        /// </summary>
        /// <param name="options">The documenting options</param>
        /// <param name="files">The temporary files object</param>
        /// <param name="index">The CHM index object</param>
        /// <param name="glossary">The glossary object</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }


        /// <summary>
        /// Get a reference to an object
        /// </summary>
        /// <param name="isUrl">True if URL</param>
        /// <param name="suffix">The suffix</param>
        /// <returns>The reference to object string</returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // The result is encoded "SQLServer", delimiter, encoded server, delimiter, suffix; a
            // segment that encodes to null or empty is dropped along with its delimiter.
            char delimiter = GetDelimiter(isUrl);
            StringBuilder refName = new StringBuilder(String.Empty);

            string encServer = DocFiles.EncodeFileName("SQLServer");
            if (!String.IsNullOrEmpty(encServer))
            {
                refName.Append(encServer);
                refName.Append(delimiter);
            }

            string encServer2 = DocFiles.EncodeFileName(Server);
            if (!String.IsNullOrEmpty(encServer2))
            {
                refName.Append(encServer2);
                refName.Append(delimiter);
            }

            refName.Append(suffix);

            return refName.ToString();
        }

        /// <summary>
        /// Dump the object properties
        /// </summary>
        /// <param name="content">The content</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder props = new StringBuilder();
            // ToLongDateString uses the current culture's long date pattern and drops the time of
            // day.
            props.Append(HtmlHelper.MakeRow("Create date", m_audit.CreateDate.ToLongDateString(), true));
            props.Append(HtmlHelper.MakeRow("Date last modified", m_audit.DateLastModified.ToLongDateString(), true));
            props.Append(HtmlHelper.MakeRow("Destination type", m_audit.DestinationType.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Enabled", m_audit.Enabled.ToString(), true));
            props.Append(HtmlHelper.MakeRow("File name", m_audit.FileName, true));
            props.Append(HtmlHelper.MakeRow("File path", m_audit.FilePath, true));
            props.Append(HtmlHelper.MakeRow("Filter", m_audit.Filter, true));
            props.Append(HtmlHelper.MakeRow("Guid", m_audit.Guid.ToString(), true));
            props.Append(HtmlHelper.MakeRow("ID", m_audit.ID.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Maximum files", m_audit.MaximumFiles.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Maximum file size", m_audit.MaximumFileSize.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Maximum file size unit", m_audit.MaximumFileSizeUnit.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Maximum rolover files", m_audit.MaximumRolloverFiles.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Name", m_audit.Name, true));
            props.Append(HtmlHelper.MakeRow("On failure", m_audit.OnFailure.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Queue delay", m_audit.QueueDelay.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Reserve disk space", m_audit.ReserveDiskSpace.ToString(), true));
            // The null-conditional passes null instead of throwing when there is no specification.
            props.Append(HtmlHelper.MakeRow("Server audit specification", m_audit.ServerAuditSpecification?.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Server audit specification name", m_audit.ServerAuditSpecificationName, true));
            props.Append(HtmlHelper.MakeRow("State", m_audit.State.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Urn", m_audit.Urn?.ToString(), true));

            // Replace substitutes every occurrence of the placeholder; a template without it is
            // left unchanged.
            content.Replace("<!--PROPERTY_LIST-->", props.ToString());

            StringBuilder script = new StringBuilder();
            
            // Cast<string> requires every script item to be a string. The lines are joined with
            // Environment.NewLine, so "A" and "B" become one two-line text, which is then colored
            // as T-SQL and wrapped in a DDL block.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(
                string.Join(Environment.NewLine, m_audit.Script().Cast<string>().ToList()))));

            content.Replace("<!--SCRIPT-->", script.ToString());
        }
        #endregion
    }
    #endregion
}
