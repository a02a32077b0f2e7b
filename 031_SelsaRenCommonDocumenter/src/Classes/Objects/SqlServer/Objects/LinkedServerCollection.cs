/*
 * Builds and documents the linked servers of one SQL Server instance. ReloadList adds the
 * instance's linked servers to the user's selection and to the collection. ReloadMetadata clears
 * the collection and refills it with only the linked servers that GetAnalyzable accepts, reporting
 * progress as it goes. Document writes the list page, adds its table-of-contents and index
 * entries, and has each member write its own page under that node. Both reload paths read
 * Server.Loader.LinkedServers through a name-sorted SortedList, so items are handled in name
 * order, and both log any error instead of passing it on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents collection of Linked servers 
    /// </summary>
    class LinkedServerCollection : SqlServerLevelBaseCollection<LinkedServer>
    {
        public const string CollectionName = "Linked servers";
        /// <summary>
        /// Cached result of Server.GetObjectPageName, filled on the first read of PageName.
        /// </summary>
        private string m_pageName;

        #region Class constructors

        public LinkedServerCollection(SqlServerInstance server) : base(server) { }

        #endregion

        #region Public properties

        /// <summary>
        /// Key under which this collection is looked up, e.g. server "SRV1" gives "SRV1.Linked
        /// servers"; PageName passes it to GetObjectPageName.
        /// </summary>
        public override string DictKey
        {
            get { return Server.ServerInfo.ServerName + ".Linked servers"; }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(strings.DocumentingLinkedServers); }
        }

        public override string PageName
        {
            get
            {
                // A null or empty cached value triggers a fresh lookup, so an empty result from
                // GetObjectPageName is looked up again on every read.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);

                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingLinkedServers); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.LinkedServer; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Does nothing; the pages for this collection are produced by Document, which takes the
        /// parent TOC node as an argument.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
        }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            try
            {
                // SortedList keeps entries ordered by name, and its Add throws on a repeated name;
                // the catch below logs that and ends the reload at that point.
                SortedList<string, SelsaRen.Common.ServerLoader.LinkedServer> sl =
                    new SortedList<string, SelsaRen.Common.ServerLoader.LinkedServer>();

                foreach (SelsaRen.Common.ServerLoader.LinkedServer ssrsItem in Server.Loader.LinkedServers)
                    sl.Add(ssrsItem.Name, ssrsItem);

                foreach (SelsaRen.Common.ServerLoader.LinkedServer smoLink in sl.Values)
                {
                    LinkedServer ss = new LinkedServer(Server, smoLink);
                    ObjectIdent ident = new ObjectIdent(ss.Key, ss.Name);
                    // A name already in the selection keeps its existing flag; only new names are
                    // added, marked true.
                    if (!objects.Objects.ContainsKey(ident))
                        objects.Add(ident, true);
                    // The key check keeps repeated reloads from adding the same linked server
                    // twice.
                    if (!Contains(ss))
                        Add(ss);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a duplicate name, is only logged, and the items added
                // before it stay in both the selection and the collection.
                Logger.Exception(ex);
            }
        }

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading LinkedServerCollection Metadata started");

            try
            {
                // Starts from an empty collection, so only the servers accepted below are present
                // afterwards.
                Clear();

                // Gathers the names of selected engine linked-server identifiers that
                // GetAnalyzable accepts.
                StringCollection selection = new StringCollection();
                foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.SqlServerEngineLinkedServer].Objects.Keys
                    .Where(item => SqlObject.GetAnalyzable(Server.Objects, item, ObjectType.SqlServerEngineLinkedServer)))
                    selection.Add(ident.Name);

                SortedList<string, SelsaRen.Common.ServerLoader.LinkedServer> sl =
                    new SortedList<string, SelsaRen.Common.ServerLoader.LinkedServer>();

                foreach (SelsaRen.Common.ServerLoader.LinkedServer ssrsItem in Server.Loader.LinkedServers)
                    sl.Add(ssrsItem.Name, ssrsItem);

                // init process
                status.InitPartial(sl.Count);

                // The progress total was set to sl.Count just above, and each pass advances it by
                // one step.
                foreach (SelsaRen.Common.ServerLoader.LinkedServer smoLink in sl.Values)
                {
                    // Status text for this step: the display name from ObjectName, honouring the
                    // ShowDefaultOwner option, formatted into strings.ReloadingObject.
                    string name = string.Format(
                        CultureInfo.CurrentCulture,
                        strings.ReloadingObject,
                        SqlDatabaseObject.ObjectName(smoLink.Name,
                            Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                    status.NextPartial(true, name);

                    // Cancellation is checked after each progress step; the
                    // UserBrokenProcessException is caught by the catch below like any other
                    // error, so cancelling logs it and stops the loop.
                    if (status.StopProcess)
                        throw new UserBrokenProcessException();

                    // Only servers that GetAnalyzable accepts against Server.Objects join the
                    // collection; the others are still counted in progress but not kept.
                    LinkedServer ls = new LinkedServer(Server, smoLink);
                    // document only selected objects
                    if (SqlObject.GetAnalyzable(Server.Objects, ls))
                        Add(ls);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            Logger.Info("Loading LinkedServerCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Writes the linked-server list page and the page of each analyzable member. The template
        /// placeholders are filled in place, and this collection's node is added under
        /// serverObjectsNode and to the index using Url. Each member then adds its own node under
        /// that one.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            // make main file
            content = new StringBuilder(Templates.Instance["server_linked_servers.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // toc and index updated
            ChmTocNode dsNode = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            index.AddElement(CollectionName, dsNode.File);
            serverObjectsNode.AddChildNode(dsNode);

            StringBuilder list = new StringBuilder();
            int count = 0;

            // Removes the template's empty-list text whenever the collection holds at least one
            // item.
            if (Count > 0)
                content.Replace("No linked servers exist", string.Empty);

            foreach (LinkedServer ss in this)
            {
                // A member that is not analyzable gets no row and no page, and is not counted.
                if (!ss.Analyzable)
                    continue;

                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                // Backslashes are dropped from the link target, so "SRV\INST" links to
                // "SRVINST.htm".
                string fname = ss.Name.Replace(@"\", "") + ".htm";
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(fname, ss.Name)));
                row.Append("</TR>\n");
                list.Append(row);

                // document object page
                ss.Document(files, docOptions, dsNode, index, content, tbc);

                // count is the number of rows actually written; it drives both the block choice
                // and TOTAL_ROWS below.
                count++;
            }

            // count == 0 tells SelectBlock which variant of the template's LINKED_SERVERS block to
            // keep.
            HtmlHelper.SelectBlock(content, "LINKED_SERVERS", count == 0);
            content.Replace("<!--LINKED_SERVERS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_ROWS-->", count.ToString());

            // make bottom links - for linked servers main file
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            // write main file
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Returns indication if collection contains linked server by given
        /// <param name="sr">Instance of <see cref="LinkedServer"/> to seek</param>
        /// </summary>
        bool Contains(LinkedServer sr)
        {
            // Linear scan comparing Key values with ==, so each call costs one pass over the
            // collection and the first match returns at once.
            for (int i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                    return true;

            return false;
        }

        #endregion
    }
}
