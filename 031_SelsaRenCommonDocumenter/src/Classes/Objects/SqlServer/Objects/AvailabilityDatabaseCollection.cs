using System;
using System.Text;

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Controls;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents a collection of availability databases
    /// </summary>
    internal class AvailabilityDatabaseCollection : SqlServerLevelBaseCollection<AvailabilityDatabase>
    {
        /// <summary>
        /// Collection name
        /// </summary>
        public const string CollectionName = "Availability databases";

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "Availability databases";

        /// <summary>
        /// Cache for the property PageName
        /// </summary>
        private string m_pageName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="server"></param>
        public AvailabilityDatabaseCollection(SqlServerInstance server)
            : base(server)
        { }

        /// <summary>
        /// Checks if the collection contains entity
        /// </summary>
        /// <param name="sr">Represents a given availability database to be checked</param>
        /// <returns>True if the collection contains entity, false otherwise</returns>
        public bool Contains(AvailabilityDatabase sr)
        {
            // This is a linear search by Key, so building the collection is O(n²) in the number of
            // databases.
            for (int i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                    return true;

            return false;
        }

        /// <summary>
        /// Returns a key to the object in the hash
        /// </summary>
        public override string DictKey
        {
            get
            {
                // The key uses NodeName, which here has the same text as CollectionName.
                return Server.ServerInfo.ServerName + "." + AvailabilityDatabaseCollection.NodeName;
            }
        }

        /// <summary>
        /// Returns a string to report on documentation progress
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                // The progress strings reuse the availability group texts, not texts for
                // databases.
                return DocCommon.UpdateStrings(Properties.strings.DocumentingAvailabilityGroups);
            }
        }

        /// <summary>
        /// Gets a page name of the object
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(this.DictKey, CollectionName);

                return m_pageName;
            }
        }

        /// <summary>
        /// Returns a string to report on objects reloading progress
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.ReloadingAvailabilityGroups);
            }
        }

        /// <summary>
        /// Gets the earliest SQL Server version that supports objects of this collection
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        /// Returns a type of the collection
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.AvailabilityDatabase;
            }
        }

        /// <summary>
        /// Creates the documentation content for the collection
        /// </summary>
        /// <param name="options">With options for documentation</param>
        /// <param name="files">Represents handling of files</param>
        /// <param name="status">Represents a progress reporting</param>
        /// <param name="toc">Represents a TOC (table of contents)</param>
        /// <param name="index">Index for chm documentation</param>
        /// <param name="glossary">Represents a glossary used in documentation</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, 
            ChmIndex index, Glossary glossary)
        { }

        /// <summary>
        /// Reloads the list of objects in the collection
        /// </summary>
        /// <param name="db">Represents a SQL Server database entity</param>
        /// <param name="objects">Represents a collection of selected objects</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        { }

        /// <summary>
        /// Reloads the list of the objects and the objects in the collection
        /// </summary>
        /// <param name="db">Represents a SQL Server database entity</param>
        /// <param name="objects">Represents a collection of selected objects</param>
        /// <param name="status">Represents a progress reporting</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        { }

        /// <summary>
        /// Creates documentation file for the object
        /// </summary>
        /// <param name="files">Represents handling of files</param>
        /// <param name="docOptions">With options for documentation</param>
        /// <param name="serverObjectsNode">Represents the top (root) tree node</param>
        /// <param name="index">Index for chm documentation</param>
        /// <param name="content">Represents documentation content</param>
        /// <param name="tbc">With additional options for documentation</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode,
            ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The content argument is overwritten with this collection's own page template.
            content = new StringBuilder(Templates.Instance["server_availability_databases.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // add objects to chm TOC
            var availabilityDatabasesNode = new ChmTocNode(AvailabilityDatabaseCollection.NodeName, string.Empty) { File = this.Url };
            index.AddElement(AvailabilityDatabaseCollection.NodeName, availabilityDatabasesNode.File);
            serverObjectsNode.AddChildNode(availabilityDatabasesNode);

            StringBuilder dumpContent = new StringBuilder();
            int result = 0;

            // Unlike audits, no Analyzable filter is applied here: every member database gets a
            // row and a page.
            foreach (AvailabilityDatabase group in this)
            {
                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(group.Name + ".htm", group.Name)));
                row.Append("</TR>\n");

                dumpContent.Append(row);

                // Each database writes its own page and hangs its TOC node under
                // availabilityDatabasesNode.
                group.Document(
                    files,
                    docOptions,
                    availabilityDatabasesNode, index, content, tbc);

                result++;
            }

            // With no databases, SelectBlock picks the empty variant of the AVAILABILITY_DATABASES
            // block.
            HtmlHelper.SelectBlock(content, "AVAILABILITY_DATABASES", result == 0);
            content.Replace("<!--AVAILABILITY_DATABASES_LIST-->", dumpContent.ToString());
            content.Replace("<!--TOTAL_ROWS-->", result.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
              Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(this.Path, content.ToString(), tbc);
        }
    }
}
