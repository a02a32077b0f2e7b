using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Credential
    /// </summary>
    public class Credential : SqlServerObject<SqlServerInstance>
    {
        #region Fields
        /// <summary>
        /// Credential object from loadered
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.Credential m_credential;

        #endregion

        #region Properties
        /// <summary>
        /// Id property
        /// </summary>
        public int Id
        {
            get
            {
                // Forwarded from the loader object. The identity is fixed at construction.
                return m_credential.ID;
            }
        }

        /// <summary>
        /// Gets the name of the page.
        /// </summary>
        /// <value>The name of the page.</value>
        public override string PageName
        {
            get
            {
                // The numeric ID, not the name, is the page name, so renaming a credential does
                // not change it.
                return Id.ToString(CultureInfo.CurrentCulture);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates <see cref="Credential"/> object
        /// </summary>
        /// <param name="server">Related server</param>
        /// <param name="credential">SelsaRen.Common.ServerLoader.Credential object</param>
        public Credential(SqlServerInstance server, SelsaRen.Common.ServerLoader.Credential credential)
            : base(server, credential.Name, ObjectType.SqlServerEngineCredential)
        {
            // All property values shown on the page are read from this loader object when the page
            // is written.
            m_credential = credential;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Main documenting process
        /// </summary>
        /// <param name="options">DocOptions object from current project</param>
        /// <param name="files">File operations connector</param>
        /// <param name="index">Index object for project</param>
        /// <param name="glossary">Glossary object for project</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Get refer to Credencial
        /// </summary>
        /// <param name="isUrl">Is URL or Path</param>
        /// <param name="suffix">Documentation Type.htm</param>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // The delimiter differs between URL form (links in TOC and index) and file-path form
            // (writing the file).
            char schm = GetDelimiter(isUrl);
            StringBuilder result = new StringBuilder(string.Empty);

            string staticMapNameSQLServerForDisplay = "SQLServer";

            // Each segment is appended only when its encoded form is non-empty, so no empty
            // segment or doubled delimiter appears. Result: "SQLServer", delimiter, encoded
            // server, delimiter, suffix.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(staticMapNameSQLServerForDisplay)))
            {
                result.Append(DocFiles.EncodeFileName(staticMapNameSQLServerForDisplay));
                result.Append(schm);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                result.Append(DocFiles.EncodeFileName(Server));
                result.Append(schm);
            }

            // The suffix is appended last with no trailing delimiter, e.g. "<server path>" +
            // "Cred1.htm".
            result.Append(suffix);

            return result.ToString();
        }
        /// <summary>
        /// Credential dumping
        /// </summary>
        /// <param name="files">Documentation file handler</param>
        /// <param name="docOptions">Documentation options</param>
        /// <param name="dsNode">Server Node</param>
        /// <param name="index">Index</param>
        /// <param name="content">HTML content</param>
        /// <param name="tbc">Text before and after documenting file</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The passed-in builder is replaced. Each credential gets its own page built from the
            // single-credential template.
            content = new StringBuilder(Templates.Instance["server_credential.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(this.Name, string.Empty);
            // The TOC node and index entry use the URL form of the refer. The file itself is
            // written with the path form below, so both must come from the same GetRefer call
            // pattern.
            node.File = GetRefer(true, DocFiles.EncodeFileName(this.Name) + ".htm"); ;
            // Index entries use the credential name as the keyword, so credentials sharing a name
            // would produce duplicate keywords.
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);

            // Properties must be filled in before the content is written, or the placeholder stays
            // in the output.
            this.DumpProperties(content);
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, DocFiles.EncodeFileName(this.Name) + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Dump credential properties
        /// </summary>
        /// <param name="content">String builder for properties</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder columnContent = new StringBuilder();

            // Dates are shown with ToLongDateString, which uses the current culture and drops the
            // time part.
            columnContent.Append(HtmlHelper.MakeRow("Create date", m_credential.CreateDate.ToLongDateString(), true));
            columnContent.Append(HtmlHelper.MakeRow("Date last modified", m_credential.DateLastModified.ToLongDateString(), true));
            columnContent.Append(HtmlHelper.MakeRow("ID", m_credential.ID.ToString(), true));
            columnContent.Append(HtmlHelper.MakeRow("Identity", m_credential.Identity, true));
            columnContent.Append(HtmlHelper.MakeRow("Mapped class type", m_credential.MappedClassType.ToString(), true));
            columnContent.Append(HtmlHelper.MakeRow("Name", m_credential.Name, true));
            columnContent.Append(HtmlHelper.MakeRow("Provider name", m_credential.ProviderName, true));
            columnContent.Append(HtmlHelper.MakeRow("State", m_credential.State.ToString(), true));
            // Urn and UserData may be null. The null-conditionals pass null to MakeRow instead of
            // throwing.
            columnContent.Append(HtmlHelper.MakeRow("Urn", m_credential?.Urn?.ToString(), true));
            columnContent.Append(HtmlHelper.MakeRow("User data", m_credential?.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", columnContent.ToString());
        }

        #endregion
    }
}
