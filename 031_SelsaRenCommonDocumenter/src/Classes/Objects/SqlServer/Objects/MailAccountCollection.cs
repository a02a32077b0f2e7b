using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Collection of mail accounts that writes one list page and a detail page for each account.
    /// </summary>
    internal class MailAccountCollection : SqlServerLevelBaseCollection<MailAccount>
    {
        #region Constants
        public const string CollectionName = "Mail accounts";
        public const string NodeName = "Mail accounts";
        #endregion
        #region Fields
        private string m_pageName;
        #endregion

        public MailAccountCollection(SqlServerInstance server)
            : base(server)
        {
        }

        #region Properties
        /// <summary>
        /// Gets the key
        /// </summary>
        public override string DictKey
        {
            get
            {
                // Prefixing the server name keeps this key separate from the same node on other
                // server instances.
                return Server.ServerInfo.ServerName + "." + NodeName;
            }
        }

        /// <summary>
        /// Gets the documenting string
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.DocumentingAvailabilityGroups);
            }
        }

        /// <summary>
        /// Gets the object page name
        /// </summary>
        public override string PageName
        {
            get
            {
                // The lookup result is cached only when it is not empty.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, NodeName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Gets the reloading string
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.ReloadingAvailabilityGroups);
            }
        }

        /// <summary>
        /// Gets the start compatibility
        /// </summary>
        public override Controls.Classes.SqlVersion StartCompatibility
        {
            get
            {
                return Controls.Classes.SqlVersion.SqlAzureV12;
            }
        }

        /// <summary>
        /// Gets the object type
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Account;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Check if there is a same named object in the list.
        /// </summary>
        /// <param name="sr">The source name</param>
        /// <returns>True if the collection contains the same named object</returns>
        public bool Contains(MailAccount sr)
        {
            for (int j = 0; j < Count; j++)
            {
                // Matching is by Key, so two instances with the same key count as the same
                // account.
                if (this[j].Key == sr.Key) return true;
            }
            return false;
        }

        /// <summary>
        /// Documenting procedure
        /// </summary>
        /// <param name="options">The documenting options</param>
        /// <param name="files">The temporary files object</param>
        /// <param name="status">The status object</param>
        /// <param name="toc">The CHM Toc object</param>
        /// <param name="index">The CHM Index object</param>
        /// <param name="glossary">The glossary object</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
            ChmIndex index, Glossary glossary)
        {

        }

        /// <summary>
        /// Reloads a SQL object list
        /// </summary>
        /// <param name="db">The database object</param>
        /// <param name="objects">The objects</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
        }

        /// <summary>
        /// Reloads a SQL object metadata
        /// </summary>
        /// <param name="db">The database object</param>
        /// <param name="objects">The objects</param>
        /// <param name="status">The status object</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
        }

        /// <summary>
        /// Document the objects
        /// </summary>
        /// <param name="files">The temporary files object</param>
        /// <param name="docOptions">The documenting options</param>
        /// <param name="serverObjectsNode">The server objects node</param>
        /// <param name="index">The CHM Index object</param>
        /// <param name="content">The content</param>
        /// <param name="tbc">The objects TBC</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode,
            ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {

            // Replacing the content and tbc parameters leaves the caller's builder and header
            // object untouched.
            content = new StringBuilder(Templates.Instance["server_accounts.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The node must exist before the loop because each account attaches its page node
            // under it.
            ChmTocNode node = new ChmTocNode(NodeName, string.Empty);
            node.File = Url;
            index.AddElement(NodeName, node.File);
            serverObjectsNode.AddChildNode(node);

            StringBuilder pagesList = new StringBuilder();
            int totalRows = 0;

            foreach (MailAccount serverRole in this)
            {
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                // The href is the bare name plus ".htm"; the account's own file path comes from
                // GetRefer, so the two must agree.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(serverRole.Name + ".htm", serverRole.Name)));
                row.Append("</TR>\n");

                pagesList.Append(row);

                // Each account writes its own file and does not modify this page's builder.
                serverRole.Document(files, docOptions, node, index, content, tbc);

                totalRows++;
            }

            // An empty collection selects the empty variant of the ACCOUNTS block and shows zero
            // rows.
            HtmlHelper.SelectBlock(content, "ACCOUNTS", totalRows == 0);

            content.Replace("<!--ACCOUNTS_LIST-->", pagesList.ToString());
            content.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        #endregion
    }
}
