/*
 * Holds the target servers of one SQL Server instance and writes the list page that links to each
 * of them. Document fills the server_target_servers.htm template and hangs a TOC node under the
 * server's objects node. For each item it appends a table row and calls the item's own Document
 * with that node as parent, so item pages sit beneath the list in the table of contents. The page
 * shows a row count and selects the SERVERS block according to whether the list is empty.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SelsaRen.Common.Documenter.Controls.Classes;
    using SelsaRen.Common.Documenter.Properties;
    using SelsaRen.Common.MsSQL.Db;
    using SelsaRen.Common.ServerLoader;
    using Microsoft.SqlServer.Management.Smo.Agent;

    /// <summary>
    /// Represents Target Servers Collection object (for server)
    /// </summary>
    internal class TargetServerCollection : SqlServerLevelBaseCollection<TargetServer>
    {
        /// <summary>
        /// Target servers collection name
        /// </summary>
        public const string CollectionName = "Target servers";

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "Target servers";

        /// <summary>
        /// Cached page name, filled on the first read of PageName.
        /// </summary>
        private string m_pageName;

        public TargetServerCollection(SqlServerInstance server)
            : base(server)
        {
        }

        public override string DictKey
        {
            get
            {
                // The key is the server name, a dot, then the collection name, for example
                // "SRV01.Target servers". PageName passes it to the server to look up the page
                // name.
                return string.Format("{0}.{1}", Server.ServerInfo.ServerName,
                                     CollectionName);
            }
        }

        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.DocumentingAvailabilityGroups);
            }
        }

        public override string PageName
        {
            get
            {
                // An empty cached value counts as not yet computed, so GetObjectPageName is called
                // again if it returned an empty string.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.ReloadingAvailabilityGroups);
            }
        }

        public override SqlVersion StartCompatibility
        {
            get
            {
                return SqlVersion.SqlAzureV12;
            }
        }

        public override ObjectType Type
        {
            get
            {
                return ObjectType.TargetServer;
            }
        }

        /// <summary>
        /// Linear scan comparing Key, so the cost grows with Count. Items are matched by key, not
        /// by reference.
        /// </summary>
        public bool Contains(TargetServer sr)
        {
            for (var i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Documenting a collection of Target Servers
        /// </summary>
        /// <param name="options">Options</param>
        /// <param name="files">DocFiles</param>
        public override void Documenting(DocOptions options,
                                         DocFiles files, StatusReporting status,
                                         ChmToc toc, ChmIndex index,
                                         Glossary glossary)
        {
        }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
        }

        public override void ReloadMetadata(MsSQLConnection db,
                                            ObjectSelection objects,
                                            StatusReporting status)
        {
        }

        /// <summary>
        /// The content and tbc arguments are rebuilt inside the method. Callers get the results
        /// only through the written files, the TOC node and the index.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions
                             , ChmTocNode serverObjectsNode, ChmIndex index
                             , StringBuilder content, TopBottomContent tbc)
        {
            // template
            content = new StringBuilder(Templates.Instance["server_target_servers.htm"]);

            // imagedir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // chm
            var chmNode = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            index.AddElement(CollectionName, chmNode.File);
            serverObjectsNode.AddChildNode(chmNode);

            // list
            var s = new StringBuilder();

            // Counts the rows written. It sets TOTAL_ROWS and decides whether the empty-list block
            // is chosen.
            var index1 = 0;
            foreach (var avgr in this)
            {
                var row = new StringBuilder();
                row.Append("<TR>\n");
                // The link target swaps backslashes for dashes exactly as TargetServer.Document
                // does when naming its file, so HOST\INST links to HOST-INST.htm.
                row.Append(
                    HtmlHelper.TableCell(HtmlHelper.MakeHref((avgr.Name.Contains("\\")
                        ? avgr.Name.Replace("\\", "-") : avgr.Name) + ".htm", avgr.Name)));
                row.Append("</TR>\n");
                s.Append(row);

                // Each item page is written during this loop, before the list page itself.
                avgr.Document(files, docOptions, chmNode, index, content, tbc);
                index1++;
            }

            // SelectBlock gets true when no row was produced, as with an empty collection.
            HtmlHelper.SelectBlock(content, "SERVERS", index1 == 0);
            content.Replace("<!--SERVERS_LIST-->", s.ToString());
            content.Replace("<!--TOTAL_ROWS-->", index1.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
                                       Server.ServerInfo.ServerName,
                                       Server.GetObjectTypeString(Type));

            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}
