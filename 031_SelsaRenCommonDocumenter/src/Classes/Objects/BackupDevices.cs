/*
 * Documents server-level backup devices. ReloadList and ReloadMetadata load devices through
 * Scripter, sort them by name and fill the collection; ReloadList also registers each device in
 * the object selection. Documenting then writes one page per analyzable device in name order, adds
 * TOC and index entries, and writes the BackupDevices.htm list page. Each BackupDevice wraps a
 * scripting device object and exposes its media and backup-set data for its page.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Linq;

using SelsaRen.Common.Logging;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Scripting;
using System.Data.SqlClient;

using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;

namespace  SelsaRen.Common.Documenter.Classes.Objects{
    /// <summary>
    /// Holds the backup devices of one server Instance.
    /// </summary>
    public class BackupDeviceCollection : ServerLevelBaseCollection<BackupDevice>
    {
        public BackupDeviceCollection(Instance server): base(server)
        {
        }

        #region Methods
        /// <summary>
        /// Builds the list page and every device page. Progress is initialised with the analyzable
        /// count so it matches the NextPartial calls. Stopping throws UserBrokenProcessException
        /// before the list page is written.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
             StringBuilder buff = new StringBuilder();

            Logger.Info("Documenting BackupDeviceCollection started.");

            int tr = this.Cast<BackupDevice>().Count(obj => obj.Analyzable);

            StringBuilder buffRow = new StringBuilder(Templates.Instance["BackupDevices.htm"]);
            buffRow.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            buffRow.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            // The TOC node goes in at level 1 unless there are no analyzable devices and
            // ShowEmptyNodes is off. Individual devices are added at level 2 beneath it.
            if (options.ShowEmptyNodes || tr != 0)
            {
                toc.Add2ServerToc("Backup devices", files.GetServerUrl("BackupDevices.htm"), 1);
            }
            // Block selection can happen before the loop because tr is already known. With
            // ShowEmptySections off, an empty list disables the block.
            HtmlHelper.SelectBlock(buffRow, "BACKUPDEVICES", tr == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(buffRow, "BACKUPDEVICES", tr == 0);
            }

            status.InitPartial(tr);
            // Only analyzable devices are documented, ordered by Name.
            foreach (BackupDevice backupDevice in this.Cast<BackupDevice>().Where(bd => bd.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(backupDevice.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // Rows collect in buff and are placed into ROW_BACKUPDEVICES after the loop.
                buff.Append(HtmlHelper.MakeRow(HtmlHelper.MakeObjectHref(backupDevice,
                                                                options.DbOptions.OptionalItems.ShowDefaultOwner)));

                // Each device's TOC entry and page are produced between HtmlFilesRelations Enter
                // and Leave.
                HtmlFilesRelations.Instance.Enter();
                toc.Add2ServerToc(backupDevice.Name, backupDevice.Url, 2);
                backupDevice.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

            }
            buffRow.Replace("<!--ROW_BACKUPDEVICES-->", buff.ToString());

            // TOTAL_ROWS is the analyzable count, which equals the number of rows written.
            buffRow.Replace("<!--TOTAL_ROWS-->", tr.ToString(CultureInfo.CurrentCulture));
            buffRow.Replace("<!--HREF_SRVOVERVIEW-->", HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", options));

            files.WriteResultFile(files.GetServerPath("BackupDevices.htm"), buffRow.ToString(), 
                                             new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Backup device", string.Empty, string.Empty));
            Logger.Info("Documenting BackupDeviceCollection finished successfully.");
        }

        #endregion

        #region Properties

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.DocumentingBackupDevices); }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.ReloadingBackupDevices); }
        }

        public override SelsaRen.Common.Documenter.Controls.Classes.SqlVersion StartCompatibility
        {
            get { return SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.BackupDevice; }
        }

        #endregion

        #region Reload

        /// <summary>
        /// Adds every device reported by Scripter to the selection and the collection without
        /// clearing either first. SortedList.Add throws ArgumentException if two devices share a
        /// name.
        /// </summary>
        public override void ReloadList(MsSQL.Db.MsSQLConnection db, SelectionCollection objects)
        {
            Scripter.Init(db.Connection);
            Scripter.ReloadObjectsList(SqlObjClass.BackupDevice);
            // Keying a SortedList by name makes the following loop run in name order.
            SortedList<string, SelsaRen.Common.ServerScripting.BackupDevice> bds = new SortedList<string, SelsaRen.Common.ServerScripting.BackupDevice>();
            foreach (SelsaRen.Common.ServerScripting.BackupDevice i in Scripter.BackupDevicies)
            {
                bds.Add(i.Name,i);
            }

            foreach (SelsaRen.Common.ServerScripting.BackupDevice i in bds.Values)
            {
                BackupDevice bd = new BackupDevice(Server, i);
                ObjectIdent ident = new ObjectIdent(bd.Key, bd.Name);
                // Existing selection entries keep their state; only devices not yet in the
                // selection are added, marked true.
                if (!objects.Objects.ContainsKey(ident))
                {
                    objects.Add(ident, true);
                }
                // Contains compares Key, so reloading the list does not add the same device twice.
                if (!Contains(bd))
                {
                    Add(bd);
                }
            }
            return;
        }

        /// <summary>
        /// Rebuilds the collection from scratch. Clear removes all devices, Scripter.Reload fetches
        /// full device data, and only devices that pass GetAnalyzable are added back.
        /// </summary>
        public override void ReloadMetadata(MsSQL.Db.MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading BackupDeviceCollection Metadata started.");
            Clear();
            Scripter.Init(db.Connection);
            Scripter.Reload(SqlObjClass.BackupDevice);

            StringCollection dbnames = new StringCollection();

            foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.BackupDevice].Objects.Keys.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident,
                                                                                                             ObjectType.BackupDevice)))
            {
                dbnames.Add(ident.Name);
            }

            SortedList<string, SelsaRen.Common.ServerScripting.BackupDevice> bds = new SortedList<string, SelsaRen.Common.ServerScripting.BackupDevice>();
            foreach (SelsaRen.Common.ServerScripting.BackupDevice i in Scripter.BackupDevicies)
            {
                bds.Add(i.Name, i);
            }

            // The progress total counts every device from Scripter, including those that will be
            // skipped.
            status.InitPartial(bds.Count);
            foreach (SelsaRen.Common.ServerScripting.BackupDevice i in bds.Values)
            {
                BackupDevice bd = new BackupDevice(Server, i);
                string mess = string.Format(CultureInfo.CurrentCulture, SelsaRen.Common.Documenter.Properties.strings.ReloadingObject,
                                            SqlDatabaseObject.ObjectName(bd.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, mess);
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // Devices that are not analyzable under Server.Objects are skipped, so the
                // collection holds only devices to be documented.
                if (SqlObject.GetAnalyzable(Server.Objects, bd))
                {
                    Add(bd);
                }
            }
            Logger.Info("Loading BackupDeviceCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Linear search that returns true on the first device whose Key equals the argument's Key,
        /// and false for an empty collection.
        /// </summary>
        bool Contains(BackupDevice dbName)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == dbName.Key)
                {
                    return true;
                }
            }
            return false;
        }
        
        #endregion
    }

    /// <summary>
    /// Server-level object wrapping one scripting BackupDevice. Its name comes from the wrapped
    /// device, and all data properties read straight through to it.
    /// </summary>
    public class BackupDevice : SqlServerObject<Instance>
    {
        private readonly SelsaRen.Common.ServerScripting.BackupDevice m_backupDevice;

        public BackupDevice(Instance server, SelsaRen.Common.ServerScripting.BackupDevice bd)
            : base(server, bd.Name, ObjectType.BackupDevice)
        {
            m_backupDevice = bd;
        }

        public ICollection<SelsaRen.Common.ServerScripting.BackupDevice.BackupSet> BackupSets
        {
            get
            {
                return m_backupDevice.BackupSets;
            }
        }
        public string BackupType
        {
            get
            {
                return m_backupDevice.BackupType;
            }
        }

        public int FamilySequence
        {
            get
            {
                return m_backupDevice.FamilySequence;
            }
        }
        public string File
        {
            get
            {
                return m_backupDevice.File;
            }
        }
        public DateTime MediaCreateDate
        {
            get
            {
                return m_backupDevice.MediaCreateDate;
            }
        }
        public int MediaFamilyCount
        {
            get
            {
                return m_backupDevice.MediaFamilyCount;
            }
        }
        public int MediaSequence
        {
            get
            {
                return m_backupDevice.MediaSequence;
            }
        }
        public string MediaSetDescription
        {
            get
            {
                return m_backupDevice.MediaSetDescription;
            }
        }

        public string MediaSetName
        {
            get
            {
                return m_backupDevice.MediaSetName;
            }
        }

        /// <summary>
        /// The page name is the device name itself.
        /// </summary>
        public override string PageName
        {
            get { return Name; }
        }

        /// <summary>
        /// Writes the device page: an index entry, template fields from the media properties, and
        /// one table row per backup set.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            index.AddElement(Name + " backup device", Url);
            // AddStartChild and AddLastChild are called even with no children between them,
            // keeping the index structure paired.
            index.AddStartChild();
            index.AddLastChild();

            StringBuilder buff = new StringBuilder(Templates.Instance["BackupDevice.htm"]);
            buff.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            buff.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            buff.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            buff.Replace("<!--BACKUP_NAME-->", Name);

            buff.Replace("<!--TYPE-->", BackupType);
            buff.Replace("<!--FILE-->", File);
            buff.Replace("<!--MEDIA_NAME-->", MediaSetName);
            buff.Replace("<!--DESCRIPTION-->", MediaSetDescription);
            // DateTime.MinValue stands for an unknown creation date and is shown as a dash.
            if (MediaCreateDate == DateTime.MinValue)
            {
                buff.Replace("<!--CREATED-->", "-");
            }
            else
            {
                buff.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(MediaCreateDate));
            }
            buff.Replace("<!--MEDIA_SEQUENCE_NUMBER-->", MediaSequence.ToString(CultureInfo.CurrentCulture));
            buff.Replace("<!--FAMILY_SEQUENCE_NUMBER-->", FamilySequence.ToString(CultureInfo.CurrentCulture));
            buff.Replace("<!--MEDIA_FAMILY_COUNT-->", MediaFamilyCount.ToString(CultureInfo.CurrentCulture));

            StringBuilder row = new StringBuilder();
            // Reading backup sets may throw. The exception is logged, and the page is still
            // written with the rows collected before the failure.
            try
            {
                foreach (SelsaRen.Common.ServerScripting.BackupDevice.BackupSet backupSet in BackupSets)
                {
                    // An expiration of DateTime.MaxValue shows as a dash and DateTime.MinValue as
                    // an empty cell; any other date is formatted.
                    var expires = backupSet.Expiration == DateTime.MaxValue ? "-" : backupSet.Expiration == DateTime.MinValue ? String.Empty : DocAppOptions.Instance.FormatDate(backupSet.Expiration);
                    row.Append(HtmlHelper.MakeRow(backupSet.Name, backupSet.Type, backupSet.RecoveryModel, backupSet.Server,
                                                   backupSet.Database, backupSet.Position.ToString(CultureInfo.CurrentCulture),
                                                   DocAppOptions.Instance.FormatDate(backupSet.Date), backupSet.Size.ToString(CultureInfo.CurrentCulture),
                                                   backupSet.User, expires
                                                   ));
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            buff.Replace("<!--BACKUPSETS-->", row.ToString());
            // The BACKUPSETS block is selected according to whether any backup-set row was
            // produced.
            HtmlHelper.SelectBlock(buff, "BACKUPSETS", row.Length == 0);


            TopBottomContent tb = new TopBottomContent(m_server.ServerInfo.ServerName, string.Empty, "Backup device", string.Empty, Name);

            files.WriteResultFile(Path, buff.ToString(), tb);
        }
    }
}
