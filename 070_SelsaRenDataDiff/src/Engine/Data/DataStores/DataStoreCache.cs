/*
 * Keeps a process-wide cache of DataStore instances keyed by the collection key built from the
 * source and destination owner and name, so repeated requests for the same object pair share one
 * store. The Reset overloads reset each affected store before removing it from the map: all
 * stores, one object's store, stores whose columns are affected by changed ignore options, or
 * stores whose key contains an owner.name text. CleanupZombies separately deletes sync-script
 * files in the temp folder whose directory name matches no other running instance of the same
 * executable.
 */
using SelsaRen.Common.Logging;

using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.DataDiff.Engine.Data.DataStores
{
    public class DataStoreCache
    {
        /// <summary>
        /// Live instances are processes with the current process's name and the same executable
        /// path, compared case-insensitively; processes whose main module cannot be read are
        /// skipped. The current process's own id is not added, so a temp directory named after it
        /// also counts as not live.
        /// </summary>
        public static void CleanupZombies()
        {
            if (!Directory.Exists(ProjectCoordinator.TempPath))
            {
                return;
            }

            // Ids are stored as invariant-culture strings so that IndexOf can match them by string
            // equality against directory names.
            ArrayList LiveProcesses = new ArrayList();

            //Identify live host IDs
            Process p = Process.GetCurrentProcess();

            Process[] mainProcesses = Process.GetProcessesByName(p.ProcessName);
            foreach (Process pr in mainProcesses)
            {
                string procPath;

                try
                {
                    procPath = pr.MainModule.FileName;
                }
                catch
                {
                    continue;
                }

                if (pr.Id != p.Id &&
                    string.Compare(procPath, Application.ExecutablePath, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    LiveProcesses.Add(pr.Id.ToString(CultureInfo.InvariantCulture));
                }
            }

            //Respective temp dirs are named after host IDs, so using these we do the filtering
            string[] tempDirs = Directory.GetDirectories(ProjectCoordinator.TempPath);
            foreach (string dir in tempDirs)
            {
                // The last backslash-separated segment is the directory's own name, used both for
                // the live check and for the SyncScript file name.
                string[] dirSplit = dir.Split("\\".ToCharArray());
                string dirName = dirSplit[dirSplit.Length - 1];
                if (LiveProcesses.IndexOf(dirName) == -1)
                {
                    try
                    {
                        string f = Path.Combine(ProjectCoordinator.TempPath,
                            string.Format("SyncScript{0}.sql", dirName));

                        // Any failure to delete is swallowed, so one locked file does not stop the
                        // rest of the cleanup.
                        if (File.Exists(f)) File.Delete(f);
                    }

                    catch
                    {
                    }
                }

            }
        }

        /// <summary>
        /// The store is created lazily on first request; the key is built from Source and
        /// Destination exactly as in Reset(CatalogDataObject), so the two overloads address the
        /// same entry.
        /// </summary>
        public static DataStore GetDataStore(CatalogDataObject obj, ICoreProject project)
        {
            DataStore store = null;

            var dataStoreMap = m_catalogObjectDataStoreMap;

            string collectionKey = obj.BuildCollectionKey(obj.Source.Owner, obj.Source.Name,
                                        obj.Destination.Owner, obj.Destination.Name);

            if (!dataStoreMap.TryGetValue(collectionKey, out store))
            {
                store = new DataStore(obj, project);
                dataStoreMap.Add(collectionKey, store);
            }

            return store;
        }

        /// <summary>
        /// Each store is reset before the map is cleared, so no store is dropped without being
        /// reset first.
        /// </summary>
        public static void Reset()
        {
            foreach (DataStore store in m_catalogObjectDataStoreMap.Values)
            {
                store.Reset();
            }

            m_catalogObjectDataStoreMap.Clear();
        }

        public static void Reset(CatalogDataObject obj)
        {
            string key = obj.BuildCollectionKey(obj.Source.Owner, obj.Source.Name,
                                        obj.Destination.Owner, obj.Destination.Name);

            DataStore store = null;

            if (m_catalogObjectDataStoreMap.TryGetValue(key, out store))
            {
                Logger.Info(string.Format("Reset cache for CatalogDataObject:{0}", key));
                store.Reset();
                m_catalogObjectDataStoreMap.Remove(key);
            }
        }

        /// <summary>
        /// The flags are tested bitwise; e.g. IgnoreGuid|IgnoreTimestamp (5) checks row-guid and
        /// timestamp columns but not blobs, and None matches nothing.
        /// </summary>
        public static void Reset(DataStoreCache.ChangedOption option)
        {
            var markedToDelete = new List<string>();

            CatalogDataObject obj = null;
            CatalogDataColumn[] columns = null;

            if (option == DataStoreCache.ChangedOption.All)
            {
                Reset();
                return;
            }

            // A store can match on several columns or flags, so it may be reset several times and
            // its key listed more than once; removing a key that is already gone simply does
            // nothing. Removal waits until after the loop because changing a Dictionary while
            // enumerating it throws.
            foreach (KeyValuePair<string, DataStore> kp in m_catalogObjectDataStoreMap)
            {
                obj = kp.Value.DataObject;
                columns = obj.GetColumns();
                foreach (CatalogDataColumn column in columns)
                {
                    if ((option & DataStoreCache.ChangedOption.IgnoreBlob) == DataStoreCache.ChangedOption.IgnoreBlob)
                    {
                        // A column counts as blob-like on either side if it is flagged as a blob
                        // or has length -1.
                        if (column.MasterColumn.IsBlob || column.MasterColumn.Length == -1 ||
                            column.TargetColumn.IsBlob || column.TargetColumn.Length == -1)
                        {
                            markedToDelete.Add(kp.Key);
                            kp.Value.Reset();
                        }
                    }
                    if ((option & DataStoreCache.ChangedOption.IgnoreGuid) == DataStoreCache.ChangedOption.IgnoreGuid)
                    {
                        if (column.MasterColumn.IsRowGuidCol || column.TargetColumn.IsRowGuidCol)
                        {
                            markedToDelete.Add(kp.Key);
                            kp.Value.Reset();
                        }
                    }
                    if ((option & DataStoreCache.ChangedOption.IgnoreTimestamp) == DataStoreCache.ChangedOption.IgnoreTimestamp)
                    {
                        if (column.MasterColumn.IsTimestamp || column.TargetColumn.IsTimestamp)
                        {
                            markedToDelete.Add(kp.Key);
                            kp.Value.Reset();
                        }
                    }
                }
            }

            foreach (string keyForRemoval in markedToDelete)
            {
                m_catalogObjectDataStoreMap.Remove(keyForRemoval);
            }
        }

        /// <summary>
        /// Matching is by substring, so every key whose text contains "owner.name" is reset and
        /// removed, whichever side of the pair it appears on.
        /// </summary>
        public static void Reset(string owner, string name)
        {
            var markedToDelete = new List<string>();

            string nameOwnder = string.Format("{0}.{1}", owner, name);
            foreach (KeyValuePair<string, DataStore> kp in m_catalogObjectDataStoreMap)
            {
                if (kp.Key.Contains(nameOwnder))
                {
                    Logger.Info(string.Format("Reset cache :{0}", nameOwnder));
                    kp.Value.Reset();
                    markedToDelete.Add(kp.Key);
                }
            }

            foreach (string key in markedToDelete)
            {
                m_catalogObjectDataStoreMap.Remove(key);
            }

        }

        /// <summary>
        /// A plain static Dictionary shared by all callers in the process, with no locking around
        /// it.
        /// </summary>
        private static Dictionary<string, DataStore> m_catalogObjectDataStoreMap = new Dictionary<string, DataStore>();

        /// <summary>
        /// Bit flags that can be combined; All sets every bit of int and is handled as a full reset
        /// before any per-column test.
        /// </summary>
        public enum ChangedOption
        {
            None = 0x0,
            IgnoreGuid = 0x1,
            IgnoreBlob = 0x2,
            IgnoreTimestamp = 0x4,
            All = int.MaxValue,
        }
    }
}
