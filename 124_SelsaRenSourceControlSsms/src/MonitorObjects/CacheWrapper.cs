/*
 * Owns a per-object status store (CacheIO over a Hashtable) and at most one CacheThread. Status
 * reads and writes go to the store and control calls go to the thread. InitializeCacheThread must
 * run before the forwarding methods that lack a null check, and Dispose stops the thread before
 * disposing the store.
 */
using System;
using SelsaRen.SourceControl.SC.Cache;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
    public class CacheWrapper : IDisposable
    {
#region Properties

        private CacheThread m_cachethread;
        private readonly CacheIO m_cachCache;

#endregion
#region General

        public CacheWrapper()
        {
            m_cachCache = new CacheIO(new Hashtable());
        }

        internal bool CacheThreadInitialized
        {
            get { return (m_cachethread == null) ? false : true; }
        }

        /// <summary>
        /// True only when a thread exists and its last start armed polling with no stop seen since.
        /// </summary>
        internal bool IsAlive
        {
            get { return m_cachethread != null && m_cachethread.Running; }
        }

        /// <summary>
        /// Reads and writes go straight to the CacheIO store, keyed by NamedObject.
        /// </summary>
        public ObjectStatus this[NamedObject name]
        {
            get { return m_cachCache[name]; }
            set { m_cachCache[name] = value; }
        }

        /// <summary>
        /// Clears the stored statuses for one server and database.
        /// </summary>
        internal void ClearInternalCache(string server, string database)
        {
            m_cachCache.ClearInternalCache(server, database);
        }

        /// <summary>
        /// Calling this again disposes the previous thread, stopping its timer, before replacing it.
        /// </summary>
        internal void InitializeCacheThread(SetDbChanges setdbChanges, MonitoredTableCollection monitoredTableCollection)
        {
            if (m_cachethread != null)
                m_cachethread.Dispose();
            m_cachethread = new CacheThread(setdbChanges, monitoredTableCollection);
            m_cachethread.StartCacheThread();
        }

        /// <summary>
        /// Does nothing before InitializeCacheThread; otherwise blocks until any running pass ends.
        /// </summary>
        internal void SuspendCacheThread()
        {
            if (m_cachethread != null)
                m_cachethread.SuspendThread();
        }

        /// <summary>
        /// This and the following forwarding members use the thread without a null check, so
        /// InitializeCacheThread must have been called first.
        /// </summary>
        internal void UpdateObjectsState()
        {
            m_cachethread.UpdateObjStatesManually();
        }

        internal void SetUpdateInterval(int interval)
        {
            m_cachethread.UpdateInterval = interval;
        }

        internal int GetUpdateInterval()
        {
            return m_cachethread.UpdateInterval;
        }

        internal DatabaseMappingInfo GetListOfMonitoredObjects(NamedObjectExt namedobj, List<MonitoredObjectWrapped> monitoredObjsList)
        {
            return m_cachethread.GetMonitoredObjForDatabase(namedobj, monitoredObjsList);
        }

        internal void RemoveObjBeingEditedAfterCommit(IDatabaseMappingInfo dmi, IObjectMappingInfo omi)
        {
            m_cachethread.RemoveObjBeingEditedAfterCommit(dmi, omi);
        }

        internal void StartCacheThread()
        {
            m_cachethread.StartCacheThread();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing the thread waits for a running pass, so the store is disposed only after that
        /// pass ends.
        /// </summary>
        public void Dispose()
        {
            if (m_cachethread != null)
            {
                m_cachethread.Dispose();
                m_cachethread = null;
            }
            m_cachCache.Dispose();
            
        }

        #endregion

        /// <summary>
        /// Does nothing before InitializeCacheThread; polling restarts on the next timer tick.
        /// </summary>
        public void ResumeThread()
        {
            if (m_cachethread != null)
                m_cachethread.ResumeThread();
        }

    }
}
