/*
 * Holds the DiffBackupFile items of one comparison side, and at most one backup set across all of
 * them is treated as the selected one. The name properties and GetBackupsAsList find that set by
 * scanning the files in order. For a differential backup they also append the full backup it
 * builds on, so both can be used together. GetXmlString and LoadFromXmlString persist the file
 * paths and the selected set's server, database, date, type and path. On load, the selection is
 * handed to the matching file as a pending key and takes effect when that file is first read.
 * CreateItem is the factory that builds each added entry and raises OnAddItem before doing so.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using SelsaRen.DataDiff.Properties;
using SelsaRen.Engine;

namespace SelsaRen.DataDiff.Engine.Backup
{
	/// <summary>
	/// Represents a collection of backup files
	/// </summary>
	public class DiffBackupFileCollection : BackupFileCollection 
	{
		/// <summary>
		/// Represents the event that handles the add command
		/// </summary>
		public delegate void AddItem(string path);
		/// <summary>
		/// Called by CreateItem with each path before its DiffBackupFile is constructed; it may be
		/// null.
		/// </summary>
		public AddItem OnAddItem;

		/// <summary>
		/// Gets whether it is allowed for multiple Backup Sets selection
		/// </summary>
        public override bool AllowMultipleBackupsetSelection
		{
			get { return false; }
        }

		/// <summary>
		/// Gets database name from selected Backup Set
		/// </summary>
        public string DatabaseName
		{
			get
			{
                // The first file with a non-empty name wins. For unloaded files this name comes
                // from the pending selection key, so it can be returned without reading any file.
                foreach (DiffBackupFile backupFile in this)
                {
                    string dbName = backupFile.SelectedDatabaseName;
                    if (!String.IsNullOrEmpty(dbName))
                    {
                        return dbName;
                    }
                }
                return String.Empty;
			}
		}

		/// <summary>
		/// Gets server name from selected Backup Set
		/// </summary>
        public string ServerName
		{
			get
			{
                // Uses the same order and rules as DatabaseName, based on each file's
                // SelectedServerName.
                foreach (DiffBackupFile backupFile in this)
                {
                    string serverName = backupFile.SelectedServerName;
                    if (!String.IsNullOrEmpty(serverName))
                    {
                        return serverName;
                    }
                }
                return String.Empty;
			}
        }

        /// <summary>
        /// Initializes DiffBackupFileCollection class instance
        /// </summary>
        public DiffBackupFileCollection()
        {
        }

        /// <summary>
        /// Makes a full copy of the current instance of the collection
        /// </summary>
        /// <returns>The duplicated DiffBackupFileCollection object that is independed 
        /// from this collection object</returns>
        public override BackupFileCollection Clone()
        {
            DiffBackupFileCollection c = new DiffBackupFileCollection();
            Copy(c);
            return c;
        }

        /// <summary>
        /// Returns array of backups
        /// </summary>
        /// <returns>The array of backups</returns>
        public IBackup[] GetBackups()
        {
            List<IBackup> lst = new List<IBackup>();
            DiffBackupsetInfo selectedBi = GetSelectedBackupset();
            if (selectedBi != null)
            {
                lst.Add(selectedBi.Backup);
                if (selectedBi.Backup.Type == BackupType.DifferentialDatabase)
                {
                    IBackup b = selectedBi.GetCorrespondingBackup();
                    if (b != null)
                    {
                        lst.Add(b);
                    }
                }
            }
            // Returns the same sequence as GetBackupsAsList, as an array.
            return GetBackupsAsList().ToArray();
        }

        /// <summary>
        /// Returns list of backups
        /// </summary>
        /// <returns>The list of backups</returns>
        public List<IBackup> GetBackupsAsList()
        {
            // The selected set comes first, followed by its base full backup when it is a
            // differential. For example, a selected differential of database X on server S gives
            // [differential, first full backup of S/X]. A selected full backup gives one item, and
            // no selection gives an empty list.
            List<IBackup> lst = new List<IBackup>();
            DiffBackupsetInfo selectedBi = GetSelectedBackupset();
            if (selectedBi != null)
            {
                lst.Add(selectedBi.Backup);
                if (selectedBi.Backup.Type == BackupType.DifferentialDatabase)
                {
                    IBackup b = selectedBi.GetCorrespondingBackup();
                    if (b != null)
                    {
                        lst.Add(b);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// Returns XmlString representation of the object
        /// </summary>
        /// <returns>The string with Xml representation of the object</returns>
        public string GetXmlString()
        {
            // The result has the shape Backupset > (SelectedBackupset > Server, Database, Date,
            // BackupType, FilePath) followed by Files > File per path. SelectedBackupset is
            // present only when a set is selected.
            XmlDocument d = new XmlDocument();
            XmlElement root = d.CreateElement("Backupset");
            d.AppendChild(root);
            // Finding the selected set reads each file in turn until one has a selection, or all
            // of them if none does.
            DiffBackupsetInfo selectedBi = GetSelectedBackupset();
            if (selectedBi != null)
            {
                XmlElement xSelected = d.CreateElement("SelectedBackupset");
                root.AppendChild(xSelected);
                XmlElement xServer = d.CreateElement("Server");
                xServer.InnerText = selectedBi.ServerName;
                xSelected.AppendChild(xServer);

                xServer = d.CreateElement("Database");
                xServer.InnerText = selectedBi.DatabaseName;
                xSelected.AppendChild(xServer);

                xServer = d.CreateElement("Date");
                // The invariant culture is used so that LoadFromXmlString can parse the value back
                // with the same culture.
                xServer.InnerText = selectedBi.Date.ToString(CultureInfo.InvariantCulture);
                xSelected.AppendChild(xServer);

                xServer = d.CreateElement("BackupType");
                xServer.InnerText = selectedBi.BackupType;
                xSelected.AppendChild(xServer);

                xServer = d.CreateElement("FilePath");
                // This path is the value used on load to find the owning file through this[path].
                xServer.InnerText = selectedBi.FilePath;
                xSelected.AppendChild(xServer);
            }
            
            XmlElement files = d.CreateElement("Files");
            d.DocumentElement.AppendChild(files);
            foreach (IBackupFile bi in this)
            {
                XmlElement file = d.CreateElement("File");
                file.InnerText = bi.FilePath;
                files.AppendChild(file);
            }
            return d.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Load DiffBackupFileCollection from XmlString representation of the object
        /// </summary>
        /// <param name="xml">The string with Xml representation of the object</param>
        public void LoadFromXmlString(string xml)
        {
            // Existing entries are discarded first; the result holds only the files listed in the
            // XML.
            Clear();
            XmlDocument d = new XmlDocument();
            d.LoadXml(xml);
            XmlNode n = d.DocumentElement.SelectSingleNode("Files");
            if (n != null)
            {
                foreach (XmlNode node in n.ChildNodes)
                {
                    Add(node.InnerText);
                }
            }
            XmlNode selectedNode = d.DocumentElement.SelectSingleNode("SelectedBackupset");
            if (selectedNode != null)
            {
                string server, database, type, path;
                DateTime date;
                // A missing child element causes a NullReferenceException and a malformed date a
                // FormatException. In both cases the file list stays loaded but no selection is
                // restored.
                try
                {
                    server = selectedNode.SelectSingleNode("Server").InnerText;
                    database = selectedNode.SelectSingleNode("Database").InnerText;
                    string strDate = selectedNode.SelectSingleNode("Date").InnerText;
                    date = DateTime.Parse(strDate, CultureInfo.InvariantCulture);
                    type = selectedNode.SelectSingleNode("BackupType").InnerText;
                    path = selectedNode.SelectSingleNode("FilePath").InnerText;
                }
                catch (ArgumentNullException)
                {
                    return;
                }
                catch (FormatException)
                {
                    return;
                }
                catch (NullReferenceException)
                {
                    return;
                }
                // If no file in the collection matches the stored path, the selection is dropped
                // silently.
                DiffBackupFile bf = this[path] as DiffBackupFile;
                if (bf != null)
                {
                    // The key is applied only when this file is first read, through
                    // DiffBackupFile.LoadBackupSets.
                    bf.SetSelectionKey(server, database, date, type);
                }
            }
        }

        /// <summary>
        /// Creates DiffBackupFile object that will be added to the collection
        /// This method works as virtual method in the base class BackupFileCollection
        /// </summary>
        /// <param name="filePath">The file path</param>
        /// <returns>The created backup file</returns>
        protected override IBackupFile CreateItem(string filePath)
        {
            if (OnAddItem != null)
            {
                OnAddItem(filePath);
            }
            return new DiffBackupFile(filePath, this);
        }

        /// <summary>
        /// The comparison is order-insensitive: [a.bak, b.bak] equals [b.bak, a.bak] when their
        /// sets match. Comparing reads every file on both sides.
        /// </summary>
        internal bool IsEqual(DiffBackupFileCollection collection)
        {
            if (Count != collection.Count)
            {
                return false;
            }

            foreach (DiffBackupFile bf1 in this)
            {
                bool exist = false;
                foreach (DiffBackupFile bf2 in collection)
                {
                    if (bf1.IsEqual(bf2))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first selected set in file order, or null. GetBackupsets loads each file it
        /// visits.
        /// </summary>
        private DiffBackupsetInfo GetSelectedBackupset()
        {
            foreach (DiffBackupFile backupFile in this)
            {
                foreach (DiffBackupsetInfo b in backupFile.GetBackupsets())
                {
                    if (b.Selected)
                    {
                        return b;
                    }
                }
            }
            return null;
        }

    }
}
