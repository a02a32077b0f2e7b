namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SelsaRen.Common.Documenter.Controls.Classes;
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.ServerLoader;
    using MsSQL.Db;
    using Command = SelsaRen.Common.MsSQL.Db.MsSQLConnection;
    using Properties;
    using SelsaRen.Common.Documenter;
    using System.Globalization;

    /// <summary>
    /// Server triggers collection 
    /// </summary>
    internal class ServerTriggerCollection : SqlServerLevelBaseCollection<ServerTrigger>
    {
        #region Constants

        public new const string CollectionName = "Triggers";

        #endregion

        #region Private fields

        /// <summary>
        /// Page name with collection objects 
        /// </summary>
        private string m_pageName;

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new server triggers collection 
        /// </summary>
        /// <param name="server">SQL Server instance</param>
        public ServerTriggerCollection(SqlServerInstance server)
            : base(server)
        {
        }

        #endregion

        #region Public properties 

        /// <summary>
        ///  Server trigger key
        /// </summary>
        public override string DictKey
        {
            // The key is the server name plus a fixed suffix. For server "SRV1" it is
            // "SRV1.Triggers". It is also the lookup key for the page name below.
            get { return Server.ServerInfo.ServerName + ".Triggers"; }
        }

        /// <summary>
        ///  Documentation progress message
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(
                    global::SelsaRen.Common.Documenter.Properties.strings.DocumentingServerTriggers);
            }
        }

        /// <summary>
        ///  Name of the page with the objects Description
        /// </summary>
        public override string PageName
        {
            get
            {
                // The page name is looked up once and cached. An empty result is not cached, so it
                // is looked up again on the next access.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        ///  Metadata reload progress message
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(
                    global::SelsaRen.Common.Documenter.Properties.strings.ReloadingServerTriggers);
            }
        }

        /// <summary>
        ///  First supported version 
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        ///  Type of documented objects
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.ServerTrigger; }
        }

        #endregion

        /// <summary>
        ///  Method workflow triggers documenting
        /// </summary>
        /// <param name="options">Documentation generation options</param>
        /// <param name="files">Documentation files and folders elements</param>
        /// <param name="status">Documentation generation</param>
        /// <param name="toc">Documentation table of content</param>
        /// <param name="index">Documentation index</param>
        /// <param name="glossary">Documentation glossary</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index,
            Glossary glossary)
        {
        }

        /// <summary>
        ///  Reload the list of triggers from the database
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="objects">Selection of objects </param>
        public override void ReloadList(Command db, SelectionCollection objects)
        {
            try
            {
                // Keying by name makes the triggers come out in name order. SortedList.Add throws
                // on a duplicate name, and the catch below then ends the whole list reload.
                SortedList<string, ServerDdlTrigger> triggers = new SortedList<string, ServerDdlTrigger>();
                foreach (ServerDdlTrigger trigger in Server.Loader.Triggers)
                {
                    triggers.Add(trigger.Name, trigger);
                }

                foreach (ServerDdlTrigger item in triggers.Values)
                {
                    ServerTrigger st = new ServerTrigger(Server, item);
                    ObjectIdent ident = new ObjectIdent(st.Key, st.Name);

                    // New triggers join the selection as selected. A trigger already in the
                    // selection keeps its current selection state.
                    if (!objects.Objects.ContainsKey(ident))
                        objects.Add(ident, true);

                    // Membership is tested by Key, so repeated reloads do not add the same trigger
                    // twice.
                    if (!Contains(st))
                        Add(st);
                }
            }
            catch (Exception x)
            {
                // Any failure is logged and not rethrown, so the collection keeps whatever was
                // added before the failure.
                Logger.Exception(x);
            }
        }

        /// <summary>
        ///  Reload the metadata of the selected triggers
        /// </summary>
        /// <param name="objects">Selection of objects </param>
        /// <param name="status">Process status </param>
        /// <param name="db">Database connection</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading ServerTriggerCollection Metadata started");
            try
            {
                // The collection is emptied first, so it holds only triggers loaded in this pass.
                Clear();

                StringCollection triggersToLoad = new StringCollection();
                foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.ServerTrigger].Objects.Keys.Where(
                    ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.ServerTrigger)))
                {
                    triggersToLoad.Add(ident.Name);
                }

                // A duplicate trigger name throws here and ends the reload through the catch
                // below.
                SortedList<string, ServerDdlTrigger> triggers = new SortedList<string, ServerDdlTrigger>();
                foreach (ServerDdlTrigger trigger in Server.Loader.Triggers)
                {
                    triggers.Add(trigger.Name, trigger);
                }

                // The progress range counts every trigger, not only the analyzable ones, because
                // every iteration advances one step.
                status.InitPartial(triggers.Count);
                foreach (ServerDdlTrigger item in triggers.Values)
                {
                    string message = String.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(item.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                    status.NextPartial(true, message);
                    // The stop request is checked after the progress step. The exception it raises
                    // is caught and logged below, and the "finished" message is still written
                    // after it.
                    if (status.StopProcess)
                        throw new UserBrokenProcessException();

                    ServerTrigger st = new ServerTrigger(Server, item);
                    // Only triggers marked analyzable become part of the collection.
                    if (SqlObject.GetAnalyzable(Server.Objects, st))
                    {
                        Add(st);
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Exception(x);
            }
            Logger.Info("Loading ServerTriggerCollection Metadata finished successfully.");
        }

        /// <summary>
        ///  Document objects in this section
        /// </summary>
        /// <param name="files">Files and folders documentation elements </param>
        /// <param name="docOptions">Documentation generation options</param>
        /// <param name="serverObjectsNode">Server objects TOC node</param>
        /// <param name="index">Documentation index</param>
        /// <param name="content">Content with HTML structure</param>
        /// <param name="tbc">Documentation top and bottom watermarks</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content,
            TopBottomContent tbc)
        {
            // A fresh copy of the template replaces the passed builder, so every overview page
            // starts from the unmodified template.
            content = new StringBuilder(Templates.Instance["server_triggers.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode colectionNode = new ChmTocNode(CollectionName, string.Empty)
            { File = Url };
            index.AddElement(CollectionName, colectionNode.File);
            serverObjectsNode.AddChildNode(colectionNode);

            var list = new StringBuilder();
            var total = 0;

            foreach (ServerTrigger st in this)
            {
                // Only analyzable triggers get a row and a detail page, and only they count toward
                // the total.
                if (st.Analyzable)
                {
                    StringBuilder row = new StringBuilder();
                    row.Append("<TR>\n");
                    row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(st.Name + ".htm", st.Name)));
                    row.Append("</TR>\n");
                    list.Append(row);

                    //Create detail page
                    st.Document(files, docOptions, colectionNode, index, content, tbc);

                    //Total number of server triggers to be  documented
                    total++;
                }
            }

            // The empty-state block is chosen by the number of documented rows, not by Count.
            HtmlHelper.SelectBlock(content, "TRIGGERS", total == 0);
            content.Replace("<!--TRIGGERS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());
            // The passed watermarks are replaced with server-level values before the page is
            // written.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// This is a linear scan that compares Key values, so each call costs O(n).
        /// </summary>
        private bool Contains(ServerTrigger sr)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                    return true;
            }

            return false;
        }
    }
}
