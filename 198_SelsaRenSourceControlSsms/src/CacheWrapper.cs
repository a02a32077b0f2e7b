/*
 * Holds a status cache keyed by named object together with an optional background refresher. The
 * indexer and ClearInternalCache pass straight through to the cache object. The thread methods act
 * only once InitializeCacheThread has created a CacheThread, and do nothing before that. Dispose
 * stops the thread before it disposes the cache.
 */
using System;

namespace SelsaRen.SourceControl.Ssms
{
    public class CacheWrapper : IDisposable
    {
        private readonly SourceControl.SC.Cache.CacheIO m_cachCache;
        private CacheThread m_cachethread;

        public CacheWrapper()
        {
            m_cachCache = new SourceControl.SC.Cache.CacheIO(new System.Collections.Hashtable());
        }

        internal bool CacheThreadInitialized
        {
            get { return !(m_cachethread == null); }
        }

        /// <summary>
        /// Reports the thread's Running flag. That flag goes false once a timer tick finds a stop
        /// request and stays false for that instance, so only a new thread from
        /// InitializeCacheThread makes it true again.
        /// </summary>
        internal bool IsAlive
        {
            get { return ((m_cachethread != null) && m_cachethread.Running); }
        }

        public SourceControl.SC.Cache.ObjectStatus this[SourceControl.SC.Cache.NamedObject name]
        {
            set { m_cachCache[name] = value; }
            get { return m_cachCache[name]; }
        }

        internal void ClearInternalCache(string server, string database)
        {
            m_cachCache.ClearInternalCache(server, database);
        }

        /// <summary>
        /// Disposes any existing thread, stopping its timer, before replacing it.
        /// </summary>
        internal void InitializeCacheThread()
        {
            if (m_cachethread != null)
                m_cachethread.Dispose();
            m_cachethread = new CacheThread();
            m_cachethread.StartCacheThread();
        }

        internal void StartCacheThread()
        {
            if (m_cachethread != null)
            {
                m_cachethread.StartCacheThread();
            }
        }

        internal void SuspendCacheThread()
        {
            if (m_cachethread != null)
            {
                m_cachethread.SuspendThread();
            }
        }

        public void Dispose()
        {
            if (m_cachethread != null)
            {
                m_cachethread.Dispose();
                // Cleared so that later Start, Suspend and Resume calls become no-ops instead of
                // reaching a disposed thread.
                m_cachethread = null;
            }
            m_cachCache.Dispose();
        }

        public void ResumeThread()
        {
            if (m_cachethread != null)
            {
                m_cachethread.ResumeThread();
            }
        }
    }
}
