/*
 * Wraps one mail profile from the server loader and writes its documentation page. Document fills
 * the "server_mail_profile.htm" template with the name, a property table and the profile's T-SQL
 * script. It adds a TOC node under the given parent and an index entry, then writes the file at
 * the path that GetRefer builds under the "SQLServer" folder and the encoded server name. The
 * profile name is used unchanged as both the page name and the file name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.Attributes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents instance of Smo.MailProfile object
    /// </summary>
    public class MailProfile : SqlServerObject<SqlServerInstance>
    {
        // instance of Smo.MailProfile object
        private readonly SelsaRen.Common.ServerLoader.MailProfile m_profile;

        #region Class constructors

        /// <summary>
        /// The profile name and ObjectType.MailProfile go to the base, so mailProfile must not be
        /// null because its Name is read before the field is set.
        /// </summary>
        public MailProfile(SqlServerInstance server, SelsaRen.Common.ServerLoader.MailProfile mailProfile) :
            base(server, mailProfile.Name, ObjectType.MailProfile) => m_profile = mailProfile;

        #endregion

        #region Public properties

        public override string PageName
        {
            // ToString on a string returns the same text, so the page name is simply the profile
            // name.
            get { return m_profile.Name.ToString(CultureInfo.CurrentCulture); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Does nothing; Document writes the page instead.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Same layout as Login.GetRefer: "SQLServer", then the encoded server, each followed by
        /// the delimiter only when non-empty, and then the suffix.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            char symbol = GetDelimiter(isUrl);
            StringBuilder sb = new StringBuilder(string.Empty);
            string folderServer = "SQLServer";

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(folderServer)))
            {
                sb.Append(DocFiles.EncodeFileName(folderServer));
                sb.Append(symbol);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(symbol);
            }

            sb.Append(suffix);
            return sb.ToString();
        }


        #endregion

        #region Internal methods

        /// <summary>
        /// MailProfileCollection.Document calls this for every member, passing its own node as
        /// dsNode.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index,
        StringBuilder content, TopBottomContent tbc)
        {
            // make main file
            content = new StringBuilder(Templates.Instance["server_mail_profile.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // toc and index updated
            ChmTocNode myNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            // The file name is the raw name plus ".htm" with no characters removed, which matches
            // the link the collection builds for the same profile.
            index.AddElement(Name, myNode.File);
            dsNode.AddChildNode(myNode);
            
            // Fills PROPERTY_LIST and SCRIPT before the text is written below.
            DumpProperties(content);

            // make bottom links
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            // write result file to disk
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Completes property list in document
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            // Seven property rows; the ?. forms give null instead of throwing when Urn or UserData
            // is null.
            StringBuilder list = new StringBuilder();
            list.Append(HtmlHelper.MakeRow("Description", m_profile.Description, true));
            list.Append(HtmlHelper.MakeRow("Id", m_profile.ID.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Is busy profile", m_profile.IsBusyProfile.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Name", m_profile.Name, true));
            list.Append(HtmlHelper.MakeRow("State", m_profile.State.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Urn", m_profile.Urn?.ToString(), true));
            list.Append(HtmlHelper.MakeRow("User data", m_profile.UserData?.ToString(), true));
            content.Replace("<!--PROPERTY_LIST-->", list.ToString());

            StringBuilder scriptList = new StringBuilder();
            // The script lines are joined with line breaks, colour-coded as T-SQL and wrapped as a
            // DDL block for the SCRIPT placeholder.
            scriptList.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_profile.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", scriptList.ToString());
        }

        #endregion
    }
}
