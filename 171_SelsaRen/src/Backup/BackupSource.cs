using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using SelsaRen.Common.Activation;
using SelsaRen.Engine;

namespace SelsaRen.Backup
{
    /// <summary>
    /// Holds a list of backup files
    /// </summary>
    [Serializable]
    internal sealed class BackupSource: IBackupSource
    {
        private List<string> m_backupFiles;
        private List<IBackup> m_backups;
        
        /// <summary>
        /// Returns true if the source is empty
        /// </summary>
        public bool Empty
        {
            get
            {
                return m_backups.Count == 0;
            }
        }

        public IEnumerator<IBackup> GetEnumerator()
        {
            // Walks the backups in list order; the file list is not part of the enumeration.
            return m_backups.GetEnumerator();
        }

        /// <summary>
        /// The non-generic IEnumerable form forwards to the generic enumerator, so both yield the
        /// same items in the same order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
