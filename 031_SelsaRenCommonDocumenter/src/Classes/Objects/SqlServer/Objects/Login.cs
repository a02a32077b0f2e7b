/*
 * Wraps one login from the server loader and writes its documentation page. Document builds the
 * page from the "server_login.htm" template and fills its property table and T-SQL script through
 * DumpProperties. It also registers the login in the table of contents under the node it is given
 * and in the index, then writes the file. GetRefer builds the page location under a "SQLServer"
 * folder and the encoded server name, and the same stripped file name is used for both the TOC
 * link and the written file.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents instance of Smo.Login object
    /// </summary>
    public class Login : SqlServerObject<SqlServerInstance>
    {
        // instance of Smo.Login object
        private readonly SelsaRen.Common.ServerLoader.Login m_login;

        #region Class constructors

        /// <summary>
        /// Name and object type are passed to the base from the loader object, so login must not be
        /// null because its Name is read here.
        /// </summary>
        public Login(SqlServerInstance server, SelsaRen.Common.ServerLoader.Login login) :
            base(server, login.Name, ObjectType.SqlServerEngineLogin) 
        {
            m_login = login;
        }

        #endregion

        #region Public properties

        public int Id
        {
            get { return m_login.ID; }
        }

        /// <summary>
        /// The page name is the login's numeric ID, e.g. 259 gives "259", while the file that
        /// Document writes is named after the login itself.
        /// </summary>
        public override string PageName
        {
            get { return Id.ToString(CultureInfo.CurrentCulture); }
        }

        #endregion

        #region Public methods

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        public override string GetRefer(bool isUrl, string suffix)
        {
            // GetDelimiter picks the separator from isUrl, so the same method yields both the link
            // form and the file-path form.
            char symbol = GetDelimiter(isUrl);
            StringBuilder sb = new StringBuilder(string.Empty);
            string folderServer = "SQLServer";

            // Each part is added, with a trailing separator, only if it encodes to a non-empty
            // string. For example, with a server that encodes to "SRV1", suffix "sa.htm" and
            // separator '/', the result is "SQLServer/SRV1/sa.htm".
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

            // The suffix is appended as given, without encoding.
            sb.Append(suffix);
            return sb.ToString();
        }


        #endregion

        #region Internal methods

        /// <summary>
        /// Writes this login's page. LoginCollection.Document calls it for each analyzable login
        /// and passes the Logins node as dsNode.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index,
        StringBuilder content, TopBottomContent tbc)
        {
            // make main file
            content = new StringBuilder(Templates.Instance["server_login.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            // NAMEHEADER receives the login name unchanged; only the file name is stripped of
            // characters.
            content.Replace("<!--NAMEHEADER-->", Name);

            // toc and index updated
            ChmTocNode myNode = new ChmTocNode(Name, string.Empty)
            {
                File = GetRefer(true, Name.Replace(@"\", "").Replace("#", "") + ".htm")
            };
            // Backslashes and '#' are removed from the file name, so "DOMAIN\app#1" becomes
            // "DOMAINapp1.htm". The index entry and TOC node use the URL form of the path, and the
            // file below is written to the non-URL form of the same name.
            index.AddElement(Name, myNode.File);
            dsNode.AddChildNode(myNode);

            // Must run before WriteResultFile so that PROPERTY_LIST and SCRIPT are already filled
            // in the text that gets written.
            DumpProperties(content);

            // make bottom links
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            // write result file to disk
            files.WriteResultFile(GetRefer(false, Name.Replace(@"\", "").Replace("#", "") + ".htm"), content.ToString(), tbc);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Completes property list in document
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            // One row per loader property, in fixed order, with values turned into text by
            // ToString. The ?. forms yield null instead of throwing when Credentials, Roles, Urn
            // or UserData is null.
            StringBuilder list = new StringBuilder();
            list.Append(HtmlHelper.MakeRow("Asymmetric key", m_login.AsymmetricKey, true));
            list.Append(HtmlHelper.MakeRow("Certificate", m_login.Certificate, true));
            list.Append(HtmlHelper.MakeRow("Create date", m_login.CreateDate.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Credential", m_login.Credential, true));
            // Credentials and Roles show only their counts, not their members.
            list.Append(HtmlHelper.MakeRow("Credentials", m_login.Credentials?.Count.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Date last modified", m_login.DateLastModified.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Default database", m_login.DefaultDatabase, true));
            list.Append(HtmlHelper.MakeRow("Deny windows login", m_login.DenyWindowsLogin.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Has access", m_login.HasAccess.ToString(), true));
            list.Append(HtmlHelper.MakeRow("ID", m_login.ID.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Is disabled", m_login.IsDisabled.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Is locked", m_login.IsLocked.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Is password expired", m_login.IsPasswordExpired.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Is system object", m_login.IsSystemObject.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Language", m_login.Language, true));
            list.Append(HtmlHelper.MakeRow("Language alias", m_login.LanguageAlias, true));
            list.Append(HtmlHelper.MakeRow("Login type", m_login.LoginType.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Must change password", m_login.MustChangePassword.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Name", m_login.Name, true));
            list.Append(HtmlHelper.MakeRow("Password expiration enabled", m_login.PasswordExpirationEnabled.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Password hash algorithm", m_login.PasswordHashAlgorithm.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Password policy enforced", m_login.PasswordPolicyEnforced.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Roles", m_login.Roles?.Count().ToString(), true));
            list.Append(HtmlHelper.MakeRow("Sid", m_login.Sid.ToString(), true));
            list.Append(HtmlHelper.MakeRow("State", m_login.State.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Urn", m_login.Urn?.ToString(), true));
            list.Append(HtmlHelper.MakeRow("User data", m_login.UserData?.ToString(), true));
            list.Append(HtmlHelper.MakeRow("Windows login access type", m_login.WindowsLoginAccessType.ToString(), true));
            content.Replace("<!--PROPERTY_LIST-->", list.ToString());

            StringBuilder scriptList = new StringBuilder();
            // The Script() lines are cast to strings, joined with line breaks, colour-coded as
            // T-SQL by ColorSql, wrapped as a DDL block and placed at the SCRIPT placeholder.
            scriptList.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join( Environment.NewLine, m_login.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", scriptList.ToString());
        }

        #endregion
    }
}
