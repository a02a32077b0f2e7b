/*
 * Holds the target server groups of one SQL Server instance and writes a list page linking to each
 * group. Document fills server_target_groups.htm and adds a TOC node under the server's objects
 * node. For each group it appends a row and calls the group's Document with that node as parent,
 * so group pages nest under the list. The GROUPS block is selected by whether any row was written,
 * and TOTAL_ROWS shows the count.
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
    /// Represents Target Server Groups Collection object (for server)
    /// </summary>
    internal class TargetServerGroupCollection : SqlServerLevelBaseCollection<TargetServerGroup>
    {
        /// <summary>
        /// Target server groups collection name
        /// </summary>
        public const string CollectionName = "Target server groups";
        
        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "Target server groups";
        
        /// <summary>
        /// Cached page name, filled on the first read of PageName.
        /// </summary>
        private string m_pageName;

        public TargetServerGroupCollection(SqlServerInstance server)
            : base(server)
        {
        }

        public override string DictKey
        {
            get
            {
                // The key is the server name, a dot, then the collection name, for example
                // "SRV01.Target server groups". PageName uses it for the page-name lookup.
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
                // An empty cached value is treated as not computed, so the lookup repeats if it
                // yielded an empty string.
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
                return ObjectType.TargetServerGroup;
            }
        }

        /// <summary>
        /// Linear scan matching on Key rather than on reference, so the cost grows with Count.
        /// </summary>
        public bool Contains(TargetServerGroup sr)
        {
            for (var i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Documenting a collection of Target Server Groups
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
        /// The content and tbc arguments are rebuilt inside the method. Callers see the results
        /// only through the files, the TOC node and the index.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions
                             , ChmTocNode serverObjectsNode, ChmIndex index
                             , StringBuilder content, TopBottomContent tbc)
        {
            // template
            content = new StringBuilder(Templates.Instance["server_target_groups.htm"]);

            // imagedir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // chm
            var chmNode = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            index.AddElement(CollectionName, chmNode.File);
            serverObjectsNode.AddChildNode(chmNode);

            // list
            var s = new StringBuilder();

            // Counts the rows written. It feeds TOTAL_ROWS and the empty-list check.
            var index1 = 0;
            foreach (var avgr in this)
            {
                var row = new StringBuilder();
                row.Append("<TR>\n");
                // The link is the raw name plus ".htm", the same file name
                // TargetServerGroup.Document writes.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(avgr.Name + ".htm", avgr.Name)));
                row.Append("</TR>\n");
                s.Append(row);

                // Each group page is written inside the loop, before this list page.
                avgr.Document(files, docOptions, chmNode, index, content, tbc);
                index1++;
            }

            // true selects the empty-list block when no group was listed.
            HtmlHelper.SelectBlock(content, "GROUPS", index1 == 0);
            content.Replace("<!--GROUPS_LIST-->", s.ToString());
            content.Replace("<!--TOTAL_ROWS-->", index1.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
                                       Server.ServerInfo.ServerName,
                                       Server.GetObjectTypeString(Type));

            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}
