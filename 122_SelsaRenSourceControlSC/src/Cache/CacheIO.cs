using System;
using System.Collections;
using System.Linq;

using SelsaRen.SourceControl.SC.Utility;

namespace SelsaRen.SourceControl.SC.Cache
{
    /// <summary>
    /// This is a wrapper class for input/output to internal cache of the cache provider.
    /// </summary>
    public class CacheIO
    {
        /// <summary>
        /// Thread safe helper object.
        /// </summary>
        private readonly object m_objLock = new object();

        /// <summary>
        /// This "cache" is internal cache arrangement depending on the output type
        /// in this case to HashTable instance.
        /// </summary>
        private Hashtable m_internalCache;

        /// <summary>
        /// Class Constructor
        /// </summary>
        public CacheIO(Hashtable internalCache)
        {
            m_internalCache = internalCache;
        }

        /// <summary>
        /// Gets and sets the specified named object.
        /// </summary>
        public ObjectStatus this[NamedObject namedObject]
        {
            get
            {
                if (!IsValidObject(namedObject))
                    return null;
                lock (m_objLock)
                {
                    // A missing key and a non-ObjectStatus value both come back as null.
                    return m_internalCache[namedObject] as ObjectStatus;
                }
            }

            set
            {
                // Keys without both server and database are ignored on write and give null on
                // read.
                if (!IsValidObject(namedObject))
                    return;
                lock (m_objLock)
                {
                    if (value != null)
                    {
                        m_internalCache[namedObject] = value;
                    }
                    else
                    {
                        // Assigning null removes the entry; for a database-level key it removes
                        // that whole database's entries.
                        RemoveObjectInternal(namedObject);
                    }
                }
            }
        }

        /// <summary>
        /// removes all objects that are associated wth a database form the cache
        /// </summary>
        /// <param name="database">the database where the objects are to be removed from</param>
        public void ClearInternalCache(string server, string database)
        {
            lock (m_objLock)
            {
                ClearInternalCacheInternal(server, database);
            }
        }

        /// <summary>
        /// Not locked, and after this any indexer call throws because the table is null.
        /// </summary>
        public void Dispose()
        {
            m_internalCache.Clear();
            m_internalCache = null;
        }

        /// <summary>
        /// Validates parameter for removal to internal cache outside of lock clause.
        /// </summary>
        private static bool IsValidObject(NamedObject namedObject)
        {
            return !string.IsNullOrEmpty(namedObject.Server) && !string.IsNullOrEmpty(namedObject.Database);
        }

        /// <summary>
        /// Removes object out of internal cache within lock.
        /// </summary>
        private void RemoveObjectInternal(NamedObject namedObject)
        {
            if (namedObject.IsDatabaseObject)
            {
                try
                {
                    // Remove all objects with same database
                    ClearInternalCacheInternal(namedObject.Server, namedObject.Database);

                    // ...and then the object itself.
                    m_internalCache.Remove(namedObject);
                }
                catch (Exception e)
                {
                    LogHelper.LogException("(CacheCore.cs) Error removing database from localcache", e);
                }
            }
            else
            {
                m_internalCache.Remove(namedObject);
            }
        }

        private void ClearInternalCacheInternal(string server, string database)
        {
            if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
                return;

            var pairsForDeletion = new System.Collections.Generic.List<NamedObject>();

            // Matches are collected first because removing from a Hashtable while enumerating its
            // keys throws.
            foreach (NamedObject namedObj in m_internalCache.Keys)
            {
                string namedObjSrvName = namedObj.Server;
                string namedObjDbName = namedObj.Database;

                if ((StringUtility.Compare(server, namedObjSrvName, true) == 0 &&
                    StringUtility.Compare(database, namedObjDbName, true) == 0))
                {
                    pairsForDeletion.Add(namedObj);
                }
            }

            foreach (var pair in pairsForDeletion)
                m_internalCache.Remove(pair);
        }
    }
}
