/*
 * Groups the database replica states of one SQL Server instance and writes their listing page.
 * Document fills the server_database_replica_states.htm template and adds one linked table row per
 * member. It calls each member's Document with the collection's TOC node as parent, so the child
 * pages appear beneath it, and finally writes the listing to the collection's Path. DictKey and
 * PageName identify the collection to the owning server, and the page name is looked up once and
 * cached.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Properties;
using DocOptions = SelsaRen.Common.Documenter.Classes.Options.DocOptions;
using DocFiles = SelsaRen.Common.Documenter.Classes.DocFiles;
using StatusReporting = SelsaRen.Common.Documenter.Classes.StatusReporting;
using ChmToc = SelsaRen.Common.Documenter.Classes.ChmToc;
using ChmIndex = SelsaRen.Common.Documenter.Classes.ChmIndex;
using ChmTocNode = SelsaRen.Common.Documenter.Classes.ChmTocNode;
using TopBottomContent = SelsaRen.Common.Documenter.Classes.TopBottomContent;
using Glossary = SelsaRen.Common.Documenter.Classes.Glossary;

using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    internal class DatabaseReplicaStateCollection : SqlServerLevelBaseCollection<DatabaseReplicaState>
    {
        /// <summary>
        /// CollectionName feeds DictKey and the page-name lookup, while NodeName labels the TOC
        /// node and the index entry.
        /// </summary>
        public const string CollectionName = "Database replica states";
        public const string NodeName = "Database replica states";
        /// <summary>
        /// Cache for PageName, filled on the first read that gets a non-empty result.
        /// </summary>
        private string m_pageName;
        public DatabaseReplicaStateCollection(SqlServerInstance server):base(server) { }
        public override string DictKey
        {
            get
            {
                // Example: a server named SRV1 gives the key SRV1.Database replica states.
                return Server.ServerInfo.ServerName + "." + CollectionName;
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
                // A null or empty lookup result is not kept, so the lookup repeats on every read
                // until it returns text.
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
                return ObjectType.DatabaseReplicaState;
            }
        }

        /// <summary>
        /// Linear scan comparing Key values, so membership means an equal key rather than the same
        /// instance; an empty collection returns false.
        /// </summary>
        public bool Contains(DatabaseReplicaState sr)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                {
                    return true;
                }
            }
            return false;
        }
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary) { }
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects) { }
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status) { }
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_database_replica_states.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            ChmTocNode node = new ChmTocNode(NodeName, string.Empty) { File = Url };
            index.AddElement(NodeName, node.File);
            serverObjectsNode.AddChildNode(node);

            StringBuilder dbs = new StringBuilder();
            int total = 0;
            // Every member is listed and documented; unlike the endpoint listing, there is no
            // Analyzable filter here.
            foreach (DatabaseReplicaState db in this)
            {
                StringBuilder dbs1 = new StringBuilder();
                dbs1.Append("<TR>\n");
                dbs1.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(db.Name + ".htm", db.Name)));
                dbs1.Append("</TR>\n");
                dbs.Append(dbs1);
                // Each member writes its own page under node; the content and tbc passed along are
                // replaced inside the member, so this listing's builder is not altered by the
                // call.
                db.Document(files, docOptions, node, index, content, tbc);
                total++;
            }
            // Picks the template block according to whether any row was written; here total equals
            // the number of members.
            HtmlHelper.SelectBlock(content, "DATABASE_REPLICA_STATES", total == 0);
            content.Replace("<!--DATABASE_REPLICA_STATES_LIST-->", dbs.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());
            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
                Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}
