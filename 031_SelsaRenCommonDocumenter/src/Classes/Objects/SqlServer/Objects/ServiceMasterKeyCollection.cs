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
    /// Shared Service master keys collection 
    /// </summary>
    internal class ServiceMasterKeyCollection : SqlServerLevelBaseCollection<ServiceMasterKey>
    {
        #region Constants

        public new const string CollectionName = "Service master keys";

        #endregion

        #region Private fields

        /// <summary>
        /// Page name with collection objects 
        /// </summary>
        private string m_pageName;

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new service master keys collection 
        /// </summary>
        /// <param name="server">SQL Server instance</param>
        public ServiceMasterKeyCollection(SqlServerInstance server)
            : base(server)
        {
        }

        #endregion

        #region Public properties 

        /// <summary>
        ///  Service master keys key
        /// </summary>
        public override string DictKey
        {
            get { return Server.ServerInfo.ServerName + ".Service master keys"; }
        }

        /// <summary>
        ///  Documentation progress message
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(
                    global::SelsaRen.Common.Documenter.Properties.strings.DocumentingServiceMasterKeys);
            }
        }

        /// <summary>
        ///  Name of the page with the objects Description
        /// </summary>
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

        /// <summary>
        ///  Metadata reload progress message
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(
                    global::SelsaRen.Common.Documenter.Properties.strings.ReloadingServiceMasterKeys);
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
            get { return ObjectType.ServiceMasterKey; }
        }

        #endregion

        /// <summary>
        ///  Method workflow service master keys documenting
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
        ///  Reload the list of service master key from the database
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="objects">Selection of objects </param>
        public override void ReloadList(Command db, SelectionCollection objects)
        {
            // This list never holds more than one entry, because the loader exposes a single key.
            SortedList<string, SelsaRen.Common.ServerLoader.ServiceMasterKey> smks =
                    new SortedList<string, SelsaRen.Common.ServerLoader.ServiceMasterKey>();

            var smk = Server.Loader.ServiceMasterKey;

            // With no key present, the method returns without changing either the selection or the
            // collection.
            if (smk == null) return;
            smks.Add(smk.Name, smk);

            foreach (SelsaRen.Common.ServerLoader.ServiceMasterKey item in smks.Values)
            {
                ServiceMasterKey smks_ = new ServiceMasterKey(Server, item);
                ObjectIdent ident = new ObjectIdent(smks_.Key, smks_.Name);

                // A new key joins the selection as selected. An existing selection entry keeps its
                // state.
                if (!objects.Objects.ContainsKey(ident))
                    objects.Add(ident, true);

                // Membership is tested by Key, so reloading does not add the same key twice.
                if (!Contains(smks_))
                    Add(smks_);
            }
        }

        /// <summary>
        ///  Reload the metadata of the selected service master key
        /// </summary>
        /// <param name="objects">Selection of objects </param>
        /// <param name="status">Process status </param>
        /// <param name="db">Database connection</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading ServiceMasterKeyCollection Metadata started");
            
            // Unlike the trigger collection, this method has no catch. Failures and a user stop
            // propagate to the caller, and the "finished" message is then not logged.
            Clear();

            // The selection filter reads ObjectsByType with the ServiceMasterKey type, so that
            // type must be present in the selection.
            StringCollection smksToLoad = new StringCollection();
            foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.ServiceMasterKey].Objects.Keys.Where(
                ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.ServiceMasterKey)))
            {
                smksToLoad.Add(ident.Name);
            }

            SortedList<string, SelsaRen.Common.ServerLoader.ServiceMasterKey> smks =
                    new SortedList<string, SelsaRen.Common.ServerLoader.ServiceMasterKey>();

            var smk = Server.Loader.ServiceMasterKey;

            // A null key leaves the list empty. The progress range is then zero and the loop does
            // not run.
            if (smk != null)
                smks.Add(smk.Name, smk);

            status.InitPartial(smks.Count);
            foreach (SelsaRen.Common.ServerLoader.ServiceMasterKey item in smks.Values)
            {
                string message = String.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(item.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, message);
                // The stop request is checked after the progress step and aborts the reload by
                // throwing.
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                ServiceMasterKey smks_ = new ServiceMasterKey(Server, item);
                // A key that is not analyzable is left out, and the collection stays empty.
                if (SqlObject.GetAnalyzable(Server.Objects, smks_))
                {
                    Add(smks_);
                }
            }
            Logger.Info("Loading ServiceMasterKeyCollection Metadata finished successfully.");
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
        internal void Document(
         DocFiles files,
         DocOptions docOptions,
         ChmTocNode serverObjectsNode,
         ChmIndex index,
         StringBuilder content,
         TopBottomContent tbc)
        {
            // A fresh copy of the template replaces the passed builder for the overview page.
            content = new StringBuilder(Templates.Instance["server_service_master_keys.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode colectionNode = new ChmTocNode(CollectionName, string.Empty)
            { File = Url };
            index.AddElement(CollectionName, colectionNode.File);
            serverObjectsNode.AddChildNode(colectionNode);

            var list = new StringBuilder();
            var total = 0;

            // The fixed text is removed whenever the collection has entries, even if none of them
            // is analyzable. The empty-state block below is chosen separately, by the documented
            // total.
            if (Count > 0)
            {
                content.Replace("No service master keys exist", string.Empty);
            }

            foreach (ServiceMasterKey smks in this)
            {
                    // Only analyzable keys get a row and a detail page, and only they are counted.
                    if (smks.Analyzable)
                    {
                        StringBuilder row = new StringBuilder();
                        row.Append("<TR>\n");
                        row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(smks.Name + ".htm", smks.Name)));
                        row.Append("</TR>\n");
                        list.Append(row);

                        //Create detail page
                        smks.Document(files, docOptions, colectionNode, index, content, tbc);

                        //Total number of service master keys to be  documented
                        total++;
                    }

            }

            HtmlHelper.SelectBlock(content, "SERVICE_MASTER_KEYS", total == 0);
            content.Replace("<!--SERVICE_MASTER_KEYS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());
            // Server-level watermarks replace the passed ones before the overview page is written.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// This is a linear scan by Key, with O(n) cost per call.
        /// </summary>
        private bool Contains(ServiceMasterKey sr)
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
