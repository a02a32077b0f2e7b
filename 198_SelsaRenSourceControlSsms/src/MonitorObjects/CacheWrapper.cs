using System;
using SelsaRen.SourceControl.SC.Cache;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
	/// <summary>
	/// Holds the per-object status cache and owns the optional polling thread that fills it.
	/// </summary>
	public class CacheWrapper : IDisposable
	{
        #region Fields
        private CacheThread m_cachethread;
		private readonly CacheIO m_cachCache;
		#endregion

		#region Constructors
		public CacheWrapper()
		{
			m_cachCache = new CacheIO(new System.Collections.Hashtable());
		}
		#endregion

		#region Properties
		internal bool CacheThreadInitialized
		{
			get
			{
				return m_cachethread != null;
			}
		}

		/// <summary>
		/// This is false both before the thread exists and after a refresh has been skipped or
		/// stopped.
		/// </summary>
		internal bool IsAlive
		{
			get
			{
				if (m_cachethread != null)
				{
					return m_cachethread.Running;
				}

				return false;
			}
		}

		/// <summary>
		/// Holds the status of the given named object.
		/// </summary>
		public ObjectStatus this[NamedObject name]
		{
			get
			{
				return m_cachCache[name];
			}

			set
			{
				m_cachCache[name] = value;
			}
		}

		#endregion

		#region Methods

		internal void ClearInternalCache(string server, string database)
		{
			m_cachCache.ClearInternalCache(server, database);
		}

		/// <summary>
		/// Initializes the cache thread.
		/// </summary>
		internal void InitializeCacheThread()
		{
			if (m_cachethread != null)
				m_cachethread.Dispose();
			m_cachethread = new CacheThread();
			m_cachethread.StartCacheThread();
		}

		/// <summary>
		/// Starts the cache thread.
		/// </summary>
		internal void StartCacheThread()
		{
			if (m_cachethread != null)
			{
				m_cachethread.StartCacheThread();
			}
		}

		/// <summary>
		/// Suspends the cache thread.
		/// </summary>
		internal void SuspendCacheThread()
		{
			if (m_cachethread != null)
			{
				m_cachethread.SuspendThread();
			}
		}

		/// <summary>
         /// Disposes the resources(stops synchronous verification etc)
         /// </summary>
        public void Dispose()
		{
			// The thread is stopped first, and its Dispose waits for any running refresh, before
			// the cache is disposed.
			if (m_cachethread != null)
			{
				m_cachethread.Dispose();
				m_cachethread = null;
			}
			m_cachCache.Dispose();
		}

		/// <summary>
		/// Resume the execution of a thread.
		/// </summary>
		public void ResumeThread()
		{
			if (m_cachethread != null)
			{
				m_cachethread.ResumeThread();
			}
		}
		#endregion
	}
}
