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
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Collection of items
    /// </summary>
    internal class BackupDeviceCollection : SqlServerLevelBaseCollection<BackupDevice>
    {
        /// <summary>
        /// CollectionName of the Collection
        /// </summary>
        public const string CollectionName = "Backup devices";

        /// <summary>
        /// Cached page name. It is filled on the first read of PageName and reused after that.
        /// </summary>
        private string m_pageName;

        /// <summary>
        /// Constructor
        /// </summary>
        ///<param name="server"></param>
        public BackupDeviceCollection(SqlServerInstance server)
            : base(server)
        {
        }

        /// <summary>
        /// Return string that will be used as a key for collection items
        /// </summary>
        public override string DictKey
        {
            // Unlike the availability collections, the key uses CollectionName, for example
            // "SRV1.Backup devices".
            get { return Server.ServerInfo.ServerName + "." + CollectionName; }
        }

        /// <summary>
        /// Returns string that is shown when documenting process is in progress
        /// </summary>
        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(strings.DocumentingBackupDevices); }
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
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                return m_pageName;
            }
        }

        /// <summary>
        /// Returns string that is shown when reloading process is in progress
        /// </summary>
        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingBackupDevices); }
        }

        /// <summary>
        /// Start SQL Server version for object type
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        /// Return the type of collection by testing first element for SQLObject type
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.SqlServerEngineBackupDevice; }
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

        /// <summary>
        /// Reloads Backup Device objects
        /// </summary>
        /// <param name="db">MsSQLConnection referce</param>
        /// <param name="objects">Selection collection</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // The SortedList orders devices by name. Add throws on a duplicate or null name.
            var bakDevices = new SortedList<string, ServerLoader.BackupDevice>();

            foreach (var bd in Server.Loader.BackupDevices)
                bakDevices.Add(bd.Name, bd);

            // Devices are handled in name order, so selection entries and items are added
            // alphabetically.
            foreach (var bd in bakDevices.Values)
            {
                //create bd
                var bakDevice = new BackupDevice(Server, bd);

                //if objects hash doesn't countain bkp item, add.
                var ident = new ObjectIdent(bakDevice.Key, bakDevice.Name);
                // An entry already in the selection keeps its state. Only entries not seen before
                // are added, and they start as selected (true).
                if (!objects.Objects.ContainsKey(ident))
                    objects.Add(ident, true);

                //if that bkp doesn't contain in bkp collection, add it
                if (!Contains(bakDevice))
                    Add(bakDevice);
            }
        }

        /// <summary>
        /// Reloads Backup Device objects
        /// </summary>
        /// <param name="db">MsSQLConnection referce</param>
        /// <param name="objects"></param>
        /// <param name="status">StatusReporting reference</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            SelsaRen.Common.Logging.Logger.Info("Loading BackupDeviceCollection Metadata started");

            // The collection is cleared first so that repeated reloads do not pile up items.
            Clear();
            var backupDevices = new StringCollection();
            foreach (var backupDevice in from ObjectIdent ident in objects.ObjectsByType[ObjectType.SqlServerEngineBackupDevice].Objects.Keys where SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.SqlServerEngineBackupDevice) select ident)
                backupDevices.Add(backupDevice.Name);

            var bakDevices = new SortedList<string, ServerLoader.BackupDevice>();

            foreach (var bd in Server.Loader.BackupDevices)
                bakDevices.Add(bd.Name, bd);

            // The progress total counts every loaded device, including devices that are later
            // skipped as not analyzable.
            status.InitPartial(bakDevices.Count);

            foreach (var bd in bakDevices.Values)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject,
                                        SqlDatabaseObject.ObjectName(bd.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                // Progress is reported before the stop check. A stop request throws and ends the
                // reload, and devices added before it stay in the collection.
                status.NextPartial(true, msg);
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                var item = new BackupDevice(Server, bd);

                // Only analyzable devices are kept in the collection.
                if (SqlObject.GetAnalyzable(Server.Objects, item))
                    Add(item);
            }
            SelsaRen.Common.Logging.Logger.Info("Loading BackupDeviceCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Documents collection of backup devices
        /// </summary>
        /// <param name="files">Filer reference</param>
        /// <param name="docOptions">Documenter options</param>
        /// <param name="serverObjectsNode">Table of content node</param>
        /// <param name="index">Index</param>
        /// <param name="content"> </param>
        /// <param name="tbc"> </param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The list page is built from its own copy of the template. Each device's Document
            // call loads a template of its own.
            content = new StringBuilder(Templates.Instance["server_backup_devices.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var tocNode = new ChmTocNode(CollectionName) { File = Url };

            index.AddElement(CollectionName, tocNode.File);
            serverObjectsNode.AddChildNode(tocNode);

            var sb = new StringBuilder();
            int totalRows = 0;
            if (Count > 0)
            {
                // The empty-list text is removed whenever the collection has any items, even if
                // none of them are analyzable. SelectBlock decides which block is shown.
                content.Replace("No backup devices exist", string.Empty);
            }
            
            foreach (BackupDevice item in this)
            {
                // A device that is not analyzable gets no row, no page and no count.
                if (!item.Analyzable)
                    continue;

                var sb1 = new StringBuilder();
                sb1.Append("<TR>\n");
                sb1.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.Name + ".htm", item.Name)));
                sb1.Append("</TR>\n");
                sb.Append(sb1);

                //Current Device
                item.Document(files, docOptions, tocNode, index, content, tbc);
                totalRows++;
            }

            // The choice of block depends on the number of rows written, not on Count.
            HtmlHelper.SelectBlock(content, "BACKUP_DEVICES", totalRows == 0);

            content.Replace("<!--BACKUP_DEVICES_LIST-->", sb.ToString());
            // For example, two analyzable devices give "2". The number is formatted with the
            // current culture.
            content.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type));

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Items are matched by Key with ordinal string equality. Each call is a linear scan over
        /// the collection.
        /// </summary>
        private bool Contains(BackupDevice sr)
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
