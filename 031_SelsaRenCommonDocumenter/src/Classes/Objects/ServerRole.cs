/*
 * Wraps one server-level role from the scripting layer and writes its HTML page. The constructor
 * keeps the scripting role and passes its name to the base with the server-role type, and
 * Description and Logins read straight through to that role. Documenting fills the ServerRole.htm
 * template and adds a help-index entry. It then links each login to its login page through the
 * server's login collection and writes the page to the object's Path.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Linq;

using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Proxy class for a server-level role.
    /// </summary>
    public class ServerRole : SqlServerObject<Instance>
    {
        /// <summary>
        /// Scripting-layer role that Description and Logins read from; it is set once in the
        /// constructor.
        /// </summary>
        private readonly ServerScripting.ServerRole m_role;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="server">Base instance object handling the property.</param>
        /// <param name="role">Server-level role</param>
        public ServerRole(Instance server, ServerScripting.ServerRole role)
            : base(server, role.Name, ObjectType.ServerRole)
        {
            m_role = role;
        }
        /// <summary>
        /// Role description.
        /// </summary>
        public string Description
        {
            get { return m_role.Description; }
        }
        /// <summary>
        /// Logins which are assigned to this role.
        /// </summary>
        public System.Collections.Generic.List<string> Logins
        {
            get { return m_role.Logins; }
        }
        /// <summary>
        /// Returns the Name.
        /// </summary>
        public override string PageName
        {
            get { return Name; }
        }
        /// <summary>
        /// Documenting a server role.
        /// </summary>
        /// <param name="options">DocOptions object.</param>
        /// <param name="files">DocFiles object.</param>
        /// <param name="index">ChmIndex object.</param>
        /// <param name="glossary">Glossary object.</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder htmRole = new StringBuilder(Templates.Instance["ServerRole.htm"]);

            // The index entry is opened and closed as a child group, with no entries added between
            // the two calls.
            index.AddElement(Name + " server role", Url);
            index.AddStartChild();
            index.AddLastChild();

            htmRole.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            htmRole.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            htmRole.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, true));
            htmRole.Replace("<!--DESCRIPTION-->", Description);

            StringBuilder rows = new StringBuilder();
            // Each login gets one table row, in the order the scripting role lists them; an empty
            // list leaves LOGINS blank.
            foreach (string login in Logins)
            {
                string loginLink = HtmlHelper.MakeObjectHrefByName(login, ObjectType.Login, m_server.Objects, m_server.ServerObjectCollections[ObjectType.Login], string.Empty);
                rows.Append(HtmlHelper.MakeRow(new string[] { loginLink }));
            }
            htmRole.Replace("<!--LOGINS-->", rows.ToString());

            // With ShowEmptySections off, a role with no logins has its LOGINS block disabled;
            // otherwise the block is selected with a flag telling whether it is empty.
            if (!options.ShowEmptySections && Logins.Count == 0)
            {
                HtmlHelper.DisableBlock(htmRole, "LOGINS", true);
            }
            else
            {
                HtmlHelper.SelectBlock(htmRole, "LOGINS", Logins.Count == 0);
            }
            // The page header and footer carry the server name, the "Server role" type label and
            // the role name.
            files.WriteResultFile(Path, htmRole.ToString(), new TopBottomContent(m_server.ServerInfo.ServerName, string.Empty, "Server role", string.Empty, Name));
        }
    }
}
