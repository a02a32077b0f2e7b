/*
 * Renders one mail account as an HTML help page. MailAccountCollection.Document adds a list row
 * linking Name + ".htm" and calls Document with its own TOC node. Document fills the
 * server_account.htm template and registers the page in the TOC and index. It then has
 * DumpProperties insert the property rows and the T-SQL script, and writes the result to the
 * GetRefer path.
 */
using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class MailAccount : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader account that supplies every value shown; it is set once in the constructor.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.MailAccount m_account = null;

        /// <summary>
        /// account.Name is read in the base call, so a null account throws before the field is set.
        /// </summary>
        public MailAccount(SqlServerInstance server, SelsaRen.Common.ServerLoader.MailAccount account)
          : base(server, account.Name, ObjectType.Account)
        {
            m_account = account;
        }

        /// <summary>
        /// Page name
        /// </summary>
        public override string PageName
        {
            get
            {
                // String.ToString with a format provider returns the same string, so the page name
                // equals the account name.
                return m_account.Name.ToString(
                    System.Globalization.CultureInfo.CurrentCulture);
            }
        }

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
            char delimiter = GetDelimiter(isUrl);
            StringBuilder refName = new StringBuilder(String.Empty);

            // A segment whose encoding is null or empty is skipped along with its delimiter, so
            // the result never starts with a stray delimiter.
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

            // For example, with both segments non-empty and suffix "acct.htm", the result is
            // encoded SQLServer, delimiter, encoded server, delimiter, acct.htm.
            refName.Append(suffix);

            return refName.ToString();
        }

        /// <summary>
        /// Document the objects
        /// </summary>
        /// <param name="files">The temporary files object</param>
        /// <param name="docOptions">The documenting options</param>
        /// <param name="dsNode">The data source node</param>
        /// <param name="index">The CHM Index object</param>
        /// <param name="content">The content</param>
        /// <param name="tbc">The objects TBC</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // Assigns a new builder to content, and below a new tbc, so the arguments the caller
            // supplies are not used.
            content = new StringBuilder(Templates.Instance["server_account.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, String.Empty);
            // GetRefer(true, ...) gives the link stored in the TOC and index; GetRefer(false, ...)
            // below gives the output path for the same suffix.
            node.File = GetRefer(true, Name + ".htm");
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);

            // Needs the loaded template, since it fills the PROPERTY_LIST and SCRIPT placeholders
            // before the page is written.
            DumpProperties(content);

            tbc = new TopBottomContent(Name, String.Empty, String.Empty, String.Empty, String.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Dump the object properties
        /// </summary>
        /// <param name="content">The content</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder props = new StringBuilder();
            props.Append(HtmlHelper.MakeRow("Description",  m_account.Description, true));
            props.Append(HtmlHelper.MakeRow("Display name", m_account.DisplayName, true));
            props.Append(HtmlHelper.MakeRow("Email adress", m_account.EmailAddress, true));
            props.Append(HtmlHelper.MakeRow("Id", m_account.ID.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Is busy account", m_account.IsBusyAccount.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Name", m_account.Name, true));
            props.Append(HtmlHelper.MakeRow("Reply to adress", m_account.ReplyToAddress, true));
            props.Append(HtmlHelper.MakeRow("State", m_account.State.ToString(), true));
            // The null-conditional calls hand null to MakeRow when Urn or UserData is absent.
            props.Append(HtmlHelper.MakeRow("Urn", m_account.Urn?.ToString(), true));
            props.Append(HtmlHelper.MakeRow("User data", m_account.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", props.ToString());

            StringBuilder script = new StringBuilder();

            // All script items must be strings for Cast<string>; they are joined with
            // Environment.NewLine, colored as T-SQL and wrapped in a DDL block.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(
                string.Join(Environment.NewLine, m_account.Script().Cast<string>().ToList()))));

            content.Replace("<!--SCRIPT-->", script.ToString());
        }
    }
}
