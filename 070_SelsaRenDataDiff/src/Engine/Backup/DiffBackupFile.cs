/*
 * Wraps one backup file on disk and reads its backup sets lazily, remembering which set should end
 * up selected. Until the file is read, a SelectionKey stored through SetSelectionKey describes the
 * wanted set in one of four ways: by server, database, date and type; by id or name; as the first
 * set; or as the last set. The first call to BackupsetInfoList, GetBackupsets, ErrorStatus or
 * IsValid runs EnsureLoaded. EnsureLoaded reads the file once through
 * CoreEngineer.CreateBackupSource, wraps each backup in a DiffBackupsetInfo, selects the set the
 * key points at and then clears the key. A missing file, a file with no readable backups and an
 * EngineException are stored as a message in m_errorStatus instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

using SelsaRen.DataDiff.Properties;
using SelsaRen.Engine;

namespace SelsaRen.DataDiff.Engine.Backup
{
    /// <summary>
    /// Represents a single backup file
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class DiffBackupFile : IBackupFile 
	{
		/// <summary>
		/// Pending selection, used only while the sets are being read. The default struct value has
		/// m_isValid false and both IsFirst and IsLast false, so it matches nothing; it is reset to
		/// that value once a set has been selected.
		/// </summary>
		private SelectionKey m_selectionKey;
		/// <summary>
		/// Null means the file has not been read yet. The list is created before reading starts, so
		/// it stays non-null even after a failed read, and the file is never read a second time.
		/// </summary>
		private List<IBackupsetInfo> m_lst;
        /// <summary>
        /// Null or empty means the file read without problems.
        /// </summary>
        private string m_errorStatus;

        /// <summary>
        /// The initializing constructor
        /// </summary>
        /// <param name="filePath">String path which contains path to backup file</param>
        /// <param name="p">BackupFileCollection instance</param>
        public DiffBackupFile(string filePath, BackupFileCollection p)
        {
            FilePath = filePath;
            Parent = p;
        }

        /// <summary>
        /// Gets server name from selected backup set
        /// </summary>
        public string SelectedServerName
        {
            get
            {
                // While unloaded, the answer comes from the pending key without touching the disk.
                // The name is empty for id, first and last keys, and null if no key was ever set.
                if (IsLoaded)
                {
                    foreach (DiffBackupsetInfo bi in GetBackupsets())
                    {
                        if (bi.Selected)
                        {
                            return bi.ServerName;
                        }
                    }
                }
                else
                {
                    return m_selectionKey.ServerName;
                }
                // The file is loaded but none of its sets is selected.
                return String.Empty;
            }
        }

		/// <summary>
		/// Gets database name from selected backup set
		/// </summary>
        public string SelectedDatabaseName
		{
			get
			{
                if (IsLoaded)
                {
                    foreach (DiffBackupsetInfo bi in GetBackupsets())
                    {
                        if (bi.Selected)
                        {
                            return bi.DatabaseName;
                        }
                    }
                }
                else
                {
                    return m_selectionKey.DatabaseName;
                }
                return String.Empty;
			}
		}

        /// <summary>
        /// Gets path to backup set file
        /// </summary>
        public string FilePath { get; }

		/// <summary>
		/// Gets whether backup file contains selected backup or not
		/// </summary>
        public bool Selected
        {
			get
			{
                // This does not trigger loading, so an unloaded file reports false even when a
                // selection key is pending.
                if (IsLoaded)
                {
                    foreach (DiffBackupsetInfo b in GetBackupsets())
                    {
                        if (b.Selected)
                        {
                            return true;
                        }
                    }
                }
                return false;
			}
        }

        /// <summary>
        /// Gets error status message
        /// </summary>
        
        public string ErrorStatus
        {
			get
			{
                // Loading first ensures that a missing or unreadable file has already recorded its
                // message.
                EnsureLoaded();
				return m_errorStatus;
			}
        }

        /// <summary>
        /// Gets whether backup field is valid or not
        /// </summary>
        public bool IsValid
        {
            get
            {
                EnsureLoaded();
				// A file that read correctly but has no selected set still counts as valid.
				return String.IsNullOrEmpty(m_errorStatus);
            }
        }

        /// <summary>
        /// Gets whether backup file is loaded or not
        /// </summary>
        public bool IsLoaded
        {
            get { return m_lst != null; }
        }

        /// <summary>
        /// Gets the backup file collection parent
        /// </summary>
        public BackupFileCollection Parent
        {
            get;
        }

        /// <summary>
		/// Gets list of backup file backupsets
		/// </summary>
        public List<IBackupsetInfo> BackupsetInfoList
        {
            get
            {
                EnsureLoaded();
                return m_lst;
            }
        }

        /// <summary>
        /// Returns array of backup sets from backup file
        /// </summary>
        /// <returns>The list of backup sets from backup file</returns>
        public IBackupsetInfo[] GetBackupsets()
        {
            EnsureLoaded();
            // The array is new on each call, so later changes to m_lst do not affect it; the set
            // objects themselves are shared.
            return m_lst.ToArray();
        }

        /// <summary>
        /// Copies backup file to another backup collection
        /// </summary>
        /// <param name="c">Backup file collection</param>
        /// <returns>The instance of copied backup file</returns>
        public IBackupFile CopyTo(BackupFileCollection c)
        {
			DiffBackupFile res = new DiffBackupFile(FilePath, c);
            // An unloaded file passes on only its pending key, so the copy reads the file itself
            // and ends up with the same selection.
            if (m_lst == null)
            {
                res.m_selectionKey = m_selectionKey;
            }
            else
            {
                res.m_lst = new List<IBackupsetInfo>();
                foreach (DiffBackupsetInfo bi in m_lst)
                {
                    // Each set is cloned with the new file as its owner, so a clone's
                    // GetCorrespondingBackup searches collection c rather than this file's parent.
                    res.m_lst.Add(bi.Clone(res));
                }
                res.m_errorStatus = m_errorStatus;
            }
            return res;
        }

        /// <summary>
        /// Sets the key for backup file selection
        /// </summary>
        /// <param name="serverName">The server name</param>
        /// <param name="databaseName">The database name</param>
        /// <param name="dt">The backup date</param>
        /// <param name="type">The backup type</param>
        public void SetSelectionKey(string serverName, string databaseName, DateTime dt, string type)
        {
            // A key only matters if it is set before the file is loaded, because LoadBackupSets is
            // the only place that reads it.
            m_selectionKey = new SelectionKey(serverName, databaseName, dt, type);
        }

        /// <summary>
        /// Sets the key for backup file selection
        /// </summary>
        /// <param name="id">The selected Backup Set id</param>
        public void SetSelectionKey(string id)
        {
            // "last" in any letter case selects the final set. Any other text must match a set's
            // Guid or its Name, and a null or empty id selects the first set.
            if (String.Equals("last", id, StringComparison.InvariantCultureIgnoreCase))
            {
                m_selectionKey = new SelectionKey(true);
            }
            else
            {
                m_selectionKey = new SelectionKey(id);
            }
        }

        /// <summary>
        /// Sets the key for backup file selection
        /// </summary>
        /// <param name="isLast">Indicates whether the last Backup Set is selected</param>
        public void SetSelectionKey(bool isLast)
        {
            m_selectionKey = new SelectionKey(isLast);
        }

        /// <summary>
        /// Reading BackupsetInfoList loads both files. Paths are compared ignoring case, and each
        /// set in this file only needs some set in the other file for which
        /// DiffBackupsetInfo.IsEqual is true.
        /// </summary>
        internal bool IsEqual(DiffBackupFile backupFile)
        {
            if (BackupsetInfoList.Count != backupFile.BackupsetInfoList.Count)
            {
                return false;
            }
            if (0 != string.Compare(FilePath, backupFile.FilePath, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            foreach (DiffBackupsetInfo b1 in BackupsetInfoList)
            {
                bool exists = false;
                foreach (DiffBackupsetInfo b2 in backupFile.BackupsetInfoList)
                {
                    if (b1.IsEqual(b2))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Describes the set to select before the file is read. IsIdenticalTo performs the field
        /// and id matching, while IsFirst and IsLast are checked by LoadBackupSets itself.
        /// </summary>
        private struct SelectionKey
        {
            private readonly DateTime m_date;
            private readonly string m_type;
            private readonly bool m_isValid;

            /// <summary>
            /// Id is left empty, so IsIdenticalTo compares all four fields.
            /// </summary>
            public SelectionKey(string s, string d, DateTime date, string type)
            {
                ServerName = s;
                DatabaseName = d;
                m_date = date;
                m_type = type;
                Id = String.Empty;
                IsFirst = false;
                IsLast = false;
                m_isValid = true;
            }

            /// <summary>
            /// A null or empty id becomes a "first set" key. Any other id is matched in
            /// IsIdenticalTo against the set's Guid text or its Name.
            /// </summary>
            public SelectionKey(string id)
            {
                ServerName = String.Empty;
                DatabaseName = String.Empty;
                m_date = DateTime.MinValue;
                m_type = String.Empty;
                Id = id;
                IsLast = false;
                if (String.IsNullOrEmpty(id))
                {
                    IsFirst = true;
                }
                else
                {
                    IsFirst = false;
                }
                m_isValid = true;
            }

            public SelectionKey(bool isLast)
            {
                ServerName = String.Empty;
                DatabaseName = String.Empty;
                m_date = DateTime.MinValue;
                m_type = String.Empty;
                IsLast = isLast;
                IsFirst = false;
                Id = String.Empty;
                m_isValid = true;
            }

            public bool IsFirst { get; }
            public bool IsLast { get; }
            public string Id { get; }
            public string ServerName { get; }
            public string DatabaseName { get; }

            /// <summary>
            /// An id key matches only a DiffBackupsetInfo. A key without an id requires the
            /// database, server, date and type all to be equal.
            /// </summary>
            public bool IsIdenticalTo(IBackupsetInfo bi)
            {
                if (bi == null || !m_isValid)
                {
                    return false;
                }
                if (!String.IsNullOrEmpty(Id))
                {
                    DiffBackupsetInfo diffBi = bi as DiffBackupsetInfo;
                    if (diffBi != null)
                    {
                        // Guid.ToString() yields the hyphenated form without braces, so an id
                        // given as 0f8e…-… style text matches regardless of letter case.
                        if (String.Equals(Id, diffBi.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                            return true;
                        if (String.Equals(Id, diffBi.Name, StringComparison.CurrentCulture))
                            return true;
                    }
                    return false;
                }

                // String == is ordinal and case-sensitive here, unlike DiffBackupsetInfo.IsEqual,
                // which ignores case.
                if (DatabaseName != bi.DatabaseName)
                {
                    return false;
                }
                if (ServerName != bi.ServerName)
                {
                    return false;
                }
                if (m_date != bi.Date)
                {
                    return false;
                }
                if (m_type != bi.BackupType)
                {
                    return false;
                }
                return true;
            }
        }

        private void EnsureLoaded()
        {
            // The list is assigned before LoadBackupSets runs, because LoadBackupSets adds
            // straight into m_lst.
            if (m_lst == null)
            {
                m_lst = new List<IBackupsetInfo>();
                LoadBackupSets();
            }
        }

        private void LoadBackupSets()
        {
            try
            {
                var filePaths = new[] { FilePath };
                // A missing file leaves the list empty and records a message instead of throwing.
                if (!File.Exists(FilePath))
                {
                    m_errorStatus = string.Format("Specified backup file [{0}] not found", FilePath);
                    return;
                }
                ReadOnlyCollection<string> list = new ReadOnlyCollection<string>(filePaths);
                IBackupSource s = CoreEngineer.CreateBackupSource(list);
                bool noReadableBackups = true;
                bool first = true;
                IBackupsetInfo lastBI = null;
                foreach (IBackup b in s)
                {
                    noReadableBackups = false;
                    // The backup's MediaName becomes the set's FilePath.
                    IBackupsetInfo bi = new DiffBackupsetInfo(this, b, b.MediaName);
                    lastBI = bi;
                    // && binds tighter than ||, so this reads (first && IsFirst) ||
                    // IsIdenticalTo(bi). Resetting the key means only the earliest matching set is
                    // selected; for example, two sets both named "Full" under the id "Full" leave
                    // only the first one selected.
                    if (first && m_selectionKey.IsFirst || m_selectionKey.IsIdenticalTo(bi))
                    {
                        foreach (IBackupsetInfo ibi in m_lst)
                        {
                            ibi.Selected = false;
                        }
                        bi.Selected = true;
                        m_selectionKey = new SelectionKey();
                    }

                    m_lst.Add(bi);
                    first = false;
                }

                // A "last" key is applied after the loop because the final set is only known once
                // enumeration ends. If the file yielded no backups, lastBI is null, nothing is
                // selected and the key stays in place.
                if (m_selectionKey.IsLast && lastBI != null)
                {
                    foreach (IBackupsetInfo ibi in m_lst)
                    {
                        ibi.Selected = false;
                    }

                    lastBI.Selected = true;
                    m_selectionKey = new SelectionKey();
                }

                // The source produced no backups at all, even though the file exists.
                if (noReadableBackups)
                {
                    m_errorStatus = "This file is not valid backup file.";
                }
            }
            catch (EngineException ex)
            {
                // Sets read before the exception stay in m_lst. Exception types other than
                // EngineException propagate to whichever property triggered the load.
                m_errorStatus = ex.Message;
            }
        }
	}
}
