using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Collection of availability group listener IP addresses that writes one list page and then
    /// one detail page per address.
    /// </summary>
    internal class ListenerIPAdressCollection : SqlServerLevelBaseCollection<ListenerIpAdress>
    {
        #region Constants
        public const string CollectionName = "Availability group listener IP adresses";
        public const string NodeName = "Availability group listener IP adresses";
        #endregion
        #region Fields
        private string m_pageName;
        #endregion

        public ListenerIPAdressCollection(SqlServerInstance server)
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
                // Server name plus node name keeps the key unique for each server instance.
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
                // The page name is cached after the first non-empty lookup; empty results are
                // looked up again each time.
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
                return ObjectType.ListenerIpAdress;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Check if there is a same named object in the list.
        /// </summary>
        /// <param name="sr">The source name</param>
        /// <returns>True if the collection contains the same named object</returns>
        public bool Contains(ListenerIpAdress sr)
        {
            for (int j = 0; j < Count; j++)
            {
                // Duplicates are found by Key equality, not by object identity.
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

            // The incoming content and tbc arguments are overwritten, so the caller's objects are
            // neither read nor filled.
            content = new StringBuilder(Templates.Instance["server_availability_listener_adresses.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The list node is created and attached first so each address's Document call can add
            // its child node under it.
            ChmTocNode node = new ChmTocNode(NodeName, string.Empty);
            node.File = Url;
            index.AddElement(NodeName, node.File);
            serverObjectsNode.AddChildNode(node);

            StringBuilder pagesList = new StringBuilder();
            int totalRows = 0;

            foreach (ListenerIpAdress lia in this)
            {
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                // Links use the plain name plus ".htm", while detail pages are written under the
                // GetRefer path, so both naming schemes must produce matching targets.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(lia.Name + ".htm", lia.Name)));
                row.Append("</TR>\n");

                pagesList.Append(row);

                // The address writes its own page and replaces the builder it is handed, so the
                // list page content is not altered by this call.
                lia.Document(files, docOptions, node, index, content, tbc);

                totalRows++;
            }

            // The block is selected by row count; an empty collection still writes a list page
            // with zero rows.
            HtmlHelper.SelectBlock(content, "AVAILABILITY_LISTENER_ADRESSES", totalRows == 0);

            content.Replace("<!--AVAILABILITY_LISTENER_ADRESSES_LIST-->", pagesList.ToString());
            // TOTAL_ROWS is filled after the loop so that it reflects every address that was
            // written.
            content.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        #endregion
    }
}
