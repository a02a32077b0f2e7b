using System;
using System.Text;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Collection of server jobs documented as one list page under the server objects node, with
    /// one detail page per job written from the loop in Document.
    /// </summary>
    internal class JobCollection : SqlServerLevelBaseCollection<Job>
    {
        #region Constants
        public const string CollectionName = "Jobs";
        public const string NodeName = "Jobs";
        #endregion
        #region Fields
        private string m_pageName;
        #endregion

        public JobCollection(SqlServerInstance server)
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
                // The key combines the server name with the node name, so each server instance
                // gets its own entry even though the node name is the same for all servers.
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
                // The page name is looked up once and cached; an empty result is not cached, so
                // the lookup runs again on the next read.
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
                return ObjectType.ServerJob;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Check if there is a same named object in the list.
        /// </summary>
        /// <param name="sr">The source name</param>
        /// <returns>True if the collection contains the same named object</returns>
        public bool Contains(Job sr)
        {
            for (int j = 0; j < Count; j++)
            {
                // Items are matched by Key rather than by reference, so a different instance with
                // the same key counts as already present.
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

            // The content and tbc parameters are replaced with new objects here, so whatever the
            // caller passed in is never read and the caller never sees the page built here.
            content = new StringBuilder(Templates.Instance["server_jobs.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The list node has to be added before the loop, because each job's Document call
            // attaches its own node as a child of this one.
            ChmTocNode node = new ChmTocNode(NodeName, string.Empty);
            node.File = Url;
            index.AddElement(NodeName, node.File);
            serverObjectsNode.AddChildNode(node);

            StringBuilder pagesList = new StringBuilder();
            int totalRows = 0;

            if (Count > 0)
            {
                // This placeholder text is removed only when at least one job exists; with an
                // empty collection it stays on the page.
                content.Replace("No Shared schedules exist", string.Empty);
            }

            foreach (Job serverRole in this)
            {
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                // The link target is the bare name plus ".htm", while the detail page itself is
                // written under the prefixed path from GetRefer, so the two must stay consistent
                // for the link to resolve.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(serverRole.Name + ".htm", serverRole.Name)));
                row.Append("</TR>\n");

                pagesList.Append(row);

                // The item receives this page's builder but replaces it with its own template, so
                // nothing it does changes the list page being built here.
                serverRole.Document(files, docOptions, node, index, content, tbc);

                totalRows++;
            }

            // The JOBS block is chosen by whether any rows were written, so the empty-state and
            // list variants of the template are told apart here.
            HtmlHelper.SelectBlock(content, "JOBS", totalRows == 0);

            content.Replace("<!--JOBS_LIST-->", pagesList.ToString());
            content.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            // The page is written only after every placeholder has been replaced, so any
            // placeholder left in the template appears as it is in the output file.
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        #endregion
    }
}
