/*
 * Loads the endpoints of one SQL Server instance from the server loader and writes their listing
 * page. ReloadList puts every endpoint into the user's selection and adds any endpoint not yet
 * present to the collection. ReloadMetadata clears the collection and rebuilds it from the
 * analyzable endpoints, reporting progress and honoring a stop request. Document then lists and
 * documents only members flagged Analyzable, nesting their pages under its TOC node. Both reload
 * methods visit endpoints in name order through a SortedList keyed by Name.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using SelsaRen.Common.Documenter.Classes.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.AppDoc.Interfaces;
using SelsaRen.Common.MsSQL.Shared;
using DocOptions = SelsaRen.Common.Documenter.Classes.Options.DocOptions;
using DocFiles = SelsaRen.Common.Documenter.Classes.DocFiles;
using StatusReporting = SelsaRen.Common.Documenter.Classes.StatusReporting;
using ChmToc = SelsaRen.Common.Documenter.Classes.ChmToc;
using ChmIndex = SelsaRen.Common.Documenter.Classes.ChmIndex;
using ChmTocNode = SelsaRen.Common.Documenter.Classes.ChmTocNode;
using TopBottomContent = SelsaRen.Common.Documenter.Classes.TopBottomContent;
using Glossary = SelsaRen.Common.Documenter.Classes.Glossary;
using HtmlHelper = SelsaRen.Common.Documenter.Classes.HtmlHelper;
using UserBrokenProcessException = SelsaRen.Common.Documenter.Classes.Objects.UserBrokenProcessException;
using SelsaRen.Common.Documenter.Properties;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    internal class EndPointCollection : SqlServerLevelBaseCollection<EndPoint>
    {
        public const string CollectionName = "End points";
        /// <summary>
        /// Cache for PageName, filled lazily; a null or empty lookup result is retried on the next
        /// read.
        /// </summary>
        private string m_pageName;
        public EndPointCollection(SqlServerInstance server) : base(server) { }
        public override string DictKey
        {
            get
            {
                // Example: a server named SRV1 gives SRV1.End points.
                return Server.ServerInfo.ServerName + "." + CollectionName;
            }
        }
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.DocumentingEndpoints);
            }
        }
        public override string PageName
        {
            get
            {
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
                return DocCommon.UpdateStrings(strings.ReloadingEndpoints);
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
                return ObjectType.EndPoint;
            }
        }
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary) { }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // SortedList orders the endpoints by name and throws ArgumentException if two
            // endpoints share a name, or ArgumentNullException on a null name, which ends the
            // reload.
            SortedList<string, SelsaRen.Common.ServerLoader.Endpoint> eps = new SortedList<string, SelsaRen.Common.ServerLoader.Endpoint>();
            foreach (SelsaRen.Common.ServerLoader.Endpoint ep in Server.Loader.Endpoints)
            {
                eps.Add(ep.Name, ep);
            }
            foreach (SelsaRen.Common.ServerLoader.Endpoint ep in eps.Values)
            {
                EndPoint myep = new EndPoint(Server, ep);
                // The identity pairs the endpoint's Key with its Name. New identities are added to
                // the selection with the flag true, and existing ones keep their current flag.
                ObjectIdent identity = new ObjectIdent(myep.Key, myep.Name);
                if (!(objects.Objects.ContainsKey(identity)))
                {
                    objects.Add(identity, true);
                }
                // The Key-based check stops repeated reloads from adding duplicates; Contains is a
                // linear scan, so each check walks the whole collection.
                if (!Contains(myep))
                {
                    Add(myep);
                }
            }
        }
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading EndPointCollection Metadata started");
            // Starts from empty, so after a stop request only the endpoints added before it
            // remain.
            Clear();
            StringCollection endpoints = new StringCollection();
            foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.EndPoint].Objects.Keys.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.EndPoint)))
            {
                endpoints.Add(ident.Name);
            }
            SortedList<string, SelsaRen.Common.ServerLoader.Endpoint> eps = new SortedList<string, SelsaRen.Common.ServerLoader.Endpoint>();
            foreach (SelsaRen.Common.ServerLoader.Endpoint ep in Server.Loader.Endpoints)
            {
                eps.Add(ep.Name, ep);
            }
            // The progress total counts every loader endpoint, including those later skipped as
            // not analyzable.
            status.InitPartial(eps.Count);
            foreach (SelsaRen.Common.ServerLoader.Endpoint ep in eps.Values)
            {
                string statusmsg = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(ep.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, statusmsg);
                // Checked after the progress step and before the object is created, so a stop
                // takes effect between endpoints; the exception propagates to the caller.
                if (status.StopProcess) throw new UserBrokenProcessException();
                EndPoint myep = new EndPoint(Server, ep);
                // Only endpoints that the server's object selection reports as analyzable are
                // kept.
                if (SqlObject.GetAnalyzable(Server.Objects, myep))
                {
                    Add(myep);
                }
            }

            Logger.Info("Loading EndPointCollection Metadata finished successfully.");
        }
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_end_points.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            // The TOC node and index entry take the collection's Url; member pages are nested
            // beneath this node.
            ChmTocNode node = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            index.AddElement(CollectionName, node.File);
            serverObjectsNode.AddChildNode(node);

            StringBuilder dbs = new StringBuilder();
            int total = 0;
            // Removes the template's empty-list sentence whenever the collection has at least one
            // member.
            if(this.Count>0) content.Replace("No end points exist", string.Empty);
            foreach (EndPoint db in this)
            {
                // Members not flagged Analyzable get neither a row nor a page.
                if (db.Analyzable)
                {
                    StringBuilder dbs1 = new StringBuilder();
                    dbs1.Append("<TR>\n");
                    dbs1.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(db.Name + ".htm", db.Name)));
                    dbs1.Append("</TR>\n");
                    dbs.Append(dbs1);
                    db.Document(files, docOptions, node, index, content, tbc);
                    total++;
                }
            }
            // total counts only the rows actually written, so the block choice reflects analyzable
            // members alone.
            HtmlHelper.SelectBlock(content, "END_POINTS", total == 0);
            content.Replace("<!--END_POINTS_LIST-->", dbs.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());
            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
                Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbc);
        }
        /// <summary>
        /// Membership is decided by equal Key, not by instance identity; an empty collection
        /// returns false.
        /// </summary>
        private bool Contains(EndPoint sr)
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
    }
}
