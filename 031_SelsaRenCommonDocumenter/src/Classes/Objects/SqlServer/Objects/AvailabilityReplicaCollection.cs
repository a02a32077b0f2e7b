using System;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Collection of items
    /// </summary>
    internal class AvailabilityReplicaCollection : SqlServerLevelBaseCollection<AvailabilityReplica>
    {
        /// <summary>
        /// CollectionName of the Collection
        /// </summary>
        public const string CollectionName = "Availability replicas";

        /// <summary>
        /// Node Name for select tree
        /// </summary>
        public const string NodeName = "Availability replicas";

        /// <summary>
        /// Cached page name. It is filled on the first read of PageName and reused after that.
        /// </summary>
        private string m_pageName;

        /// <summary>
        /// Constructor
        /// </summary>
        ///<param name="server"></param>
        public AvailabilityReplicaCollection(SqlServerInstance server)
            : base(server)
        {
        }

        /// <summary>
        /// Return string that will be used as a key for collection items
        /// </summary>
        public override string DictKey
        {
            // The key is the server name and the node name joined by a dot, for example
            // "SRV1.Availability replicas".
            get { return Server.ServerInfo.ServerName + "." + NodeName; }
        }

        /// <summary>
        /// Returns string that is shown when documenting process is in progress
        /// </summary>
        public override string DocumentingString
        {
            // This uses the same progress strings as the availability group collection.
            get { return DocCommon.UpdateStrings(strings.DocumentingAvailabilityGroups); }
        }

        /// <summary>
        /// Refer to references folder
        /// </summary>
        /// <returns></returns>
        public override string PageName
        {
            get
            {
                // The name is looked up only while the cache is null or empty. An empty result is
                // looked up again on the next read.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(DictKey, NodeName);
                return m_pageName;
            }
        }

        /// <summary>
        /// Returns string that is shown when reloading process is in progress
        /// </summary>
        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingAvailabilityGroups); }
        }

        /// <summary>
        /// Start SQL Server version for object type
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            // Together with the other collections in this namespace, this collection reports the
            // same start version.
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        /// Return the type of collection by testing first element for SQLObject type
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.AvailabilityReplica; }
        }

        /// <summary>
        /// Determine if the collection contains item specified
        /// </summary>
        /// <param name="sr">Item</param>
        /// <returns></returns>
        public bool Contains(AvailabilityReplica sr)
        {
            for (int i = 0; i < Count; i++)
            {
                // Items are matched by Key with ordinal string equality. Each call is a linear
                // scan over the collection.
                if (this[i].Key == sr.Key)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Overrided abstract implementation of Documenting method
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="status"></param>
        /// <param name="toc"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
        }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
        }

        /// <summary>
        /// overrided metadata reload for database
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="objects"></param>
        /// <param name="status"></param>

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
        }

        /// <summary>
        /// Document collection of Availability replicas
        /// </summary>
        /// <param name="files">DocFile reference</param>
        /// <param name="docOptions">Options for Document generation</param>
        /// <param name="serverObjectsNode">Table of content node</param>
        /// <param name="index">Index</param>
        /// <param name="content">Tags in which object informations will be saved for the server</param> 
        /// <param name="tbc">tbc</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The list page starts from its own template. Each replica's Document call loads a
            // separate template for its own page.
            content = new StringBuilder(Templates.Instance["server_availability_replicas.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var tocNode = new ChmTocNode(NodeName) { File = Url };

            index.AddElement(NodeName, tocNode.File);
            serverObjectsNode.AddChildNode(tocNode);

            var sb = new StringBuilder();
            int totalRows = 0;
            // Every item in the collection gets a row and a page here. Analyzable is not checked.
            foreach (AvailabilityReplica item in this)
            {
                var sb1 = new StringBuilder();
                sb1.Append("<TR>\n");
                // The link target is Name + ".htm". This matches the suffix the replica uses for
                // its own file.
                sb1.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.Name + ".htm", item.Name)));
                sb1.Append("</TR>\n");
                sb.Append(sb1);

                //Current replica
                item.Document(files, docOptions, tocNode, index, content, tbc);
                totalRows++;
            }

            // The block shown is chosen by whether any rows were written.
            HtmlHelper.SelectBlock(content, "AVAILABILITY_REPLICAS", totalRows == 0);

            content.Replace("<!--AVAILABILITY_REPLICAS_LIST-->", sb.ToString());
            // For example, four replicas give "4". The number is formatted with the current
            // culture.
            content.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type));

            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}
