/*
 * Wraps one user-defined error message from the server loader and writes its HTML page, which
 * includes a colored T-SQL script of the message. UserDefinedMessageCollection.Document calls
 * Document only for analyzable items. Document fills server_user_defined_message.htm and registers
 * a TOC node and an index entry. DumpProperties then fills both the property table and the script
 * block. The page file is named after Name, while PageName is the numeric ID.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SelsaRen.Common.ServerLoader;
    using Microsoft.SqlServer.Management.Smo;

    /// <summary>
    /// Represents _UserDefinedMessage_ object
    /// </summary>
    public class UserDefinedMessage : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader message that supplies the ID, every property row and the script.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.UserDefinedMessage m_userDefinedMessage;

        public UserDefinedMessage(SqlServerInstance server, SelsaRen.Common.ServerLoader.UserDefinedMessage userDefinedMessage)
            : base(server, userDefinedMessage.Name, ObjectType.UserDefinedMessage)
        {
            m_userDefinedMessage = userDefinedMessage;
        }

        public int Id
        {
            get
            {
                // Read directly from the loader object; PageName is built from it.
                return m_userDefinedMessage.ID;
            }
        }

        public override string PageName
        {
            get
            {
                // Formats the message number with the current culture, so ID 50001 gives "50001"
                // and no name text. The page file written by Document uses Name instead.
                return Id.ToString(CultureInfo.CurrentCulture);
            }
        }

        public override void Documenting(DocOptions options,
                                         DocFiles files, ChmIndex index,
                                         Glossary glossary)
        {
        }

        /// <summary>
        /// Builds SQLServer, then the encoded server, each followed by the delimiter for isUrl,
        /// then the suffix. A part that encodes to an empty string is skipped together with its
        /// delimiter.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            var delimiter = GetDelimiter(isUrl);
            var sb = new StringBuilder(string.Empty);

            const string hostName = "SQLServer";

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(hostName)))
            {
                sb.Append(DocFiles.EncodeFileName(hostName));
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

        /// <summary>
        /// The content and tbc arguments are replaced, so the caller's builder is not used. The
        /// file is Name plus ".htm", the same target the collection page links to.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions,
                               ChmTocNode dsNode,
                               ChmIndex index, StringBuilder content,
                               TopBottomContent tbc)
        {
            // template
            content = new StringBuilder(Templates.Instance["server_user_defined_message.htm"]);

            // imagedir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // name, title, description
            content.Replace("<!--NAMEHEADER-->", Name);

            // chm
            var toc = new ChmTocNode(Name, string.Empty)
                      {
                          File = GetRefer(true, Name + ".htm")
                      };
            index.AddElement(Name, toc.File);
            dsNode.AddChildNode(toc);

            // properties
            DumpProperties(content);

            tbc = new TopBottomContent(Name);

            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(),
                                  tbc);
        }

        /// <summary>
        /// Fills two placeholders in order: PROPERTY_LIST with one row per property, then SCRIPT.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var p = new StringBuilder();
            p.Append(HtmlHelper.MakeRow("ID", m_userDefinedMessage.ID.ToString()));
            p.Append(HtmlHelper.MakeRow("Is logged", m_userDefinedMessage.IsLogged.ToString()));
            p.Append(HtmlHelper.MakeRow("Language", m_userDefinedMessage.Language));
            p.Append(HtmlHelper.MakeRow("Language ID", m_userDefinedMessage.LanguageID.ToString()));
            p.Append(HtmlHelper.MakeRow("Name", m_userDefinedMessage.Name));
            p.Append(HtmlHelper.MakeRow("Severity", m_userDefinedMessage.Severity.ToString()));
            p.Append(HtmlHelper.MakeRow("State", m_userDefinedMessage.State.ToString()));
            p.Append(HtmlHelper.MakeRow("Text", m_userDefinedMessage.Text));
            p.Append(HtmlHelper.MakeRow("Urn", m_userDefinedMessage.Urn?.ToString()));
            p.Append(HtmlHelper.MakeRow("User data", m_userDefinedMessage.UserData?.ToString()));

            content.Replace("<!--PROPERTY_LIST-->", p.ToString());

            // The lines from Script() are cast to string, joined with Environment.NewLine, colored
            // as T-SQL and wrapped in a DDL block before they replace the SCRIPT placeholder.
            var scriptText = new StringBuilder();
            scriptText.Append(
                HtmlHelper.MakeDdlBlock(
                    ColorSql.Instance.ColorCodeTsql(
                        string.Join(Environment.NewLine,
                                    m_userDefinedMessage.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", scriptText.ToString());
        }
    }
}
