using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// A server login as the documenter lists and documents it (on the pattern of
    /// ServerRole): the scripting login read from the server, with its certificate and enabled state filled in
    /// when the server is read.
    /// </summary>
    public class Login : SqlServerObject<Instance>
    {
        private readonly ServerScripting.Login m_login;

        public Login(Instance server, ServerScripting.Login login)
            : base(server, login.Name, ObjectType.Login)
        {
            m_login = login;
            CertificateName = login.CertificateName;
        }

        public string CertificateName { get; set; }

        public string DefaultDatabase => m_login.DefaultDatabase;

        public bool Enabled { get; set; }

        public bool IsNtGroup => m_login.IsNtGroup;

        public bool IsNtUser => m_login.IsNtUser;

        public override string PageName => Name;

        /// <summary>
        /// Writes the login's page: its type, default database, language and whether it is enabled.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder htmLogin = new StringBuilder(Templates.Instance["Login.htm"]);

            index.AddElement(Name + " login", Url);
            index.AddStartChild();
            index.AddLastChild();

            htmLogin.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            htmLogin.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            htmLogin.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, true));
            htmLogin.Replace("<!--TYPE-->", SqlObjectUtil.LoginTypeString(Name, IsNtGroup, IsNtUser, CertificateName));
            htmLogin.Replace("<!--DEFAULT_DATABASE-->", HtmlHelper.MakeObjectHrefDatabase(DefaultDatabase, m_server, files));
            htmLogin.Replace("<!--LANGUAGE-->", m_login.Language);
            htmLogin.Replace("<!--ENABLED-->", HtmlHelper.MakeBoolImageString(Enabled));

            files.WriteResultFile(Path, htmLogin.ToString(), new TopBottomContent(m_server.ServerInfo.ServerName, string.Empty, "Login", string.Empty, Name));
        }
    }
}
