/*
 * Keeps the code structure tabs in a dictionary keyed by caller-chosen objects and forwards add,
 * remove, free, reset, initialize and statement requests to the tab for a key. Every public
 * operation locks the dictionary itself. A missing key makes each operation do nothing, except
 * GetTabStatements, which returns null. RemoveTab and Dispose free each tab synchronously before
 * disposing it.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class CodeStructureViewerTabs : IDisposable
    {
        private readonly Dictionary<object, CodeStructureViewerTab> m_tabs = new Dictionary<object, CodeStructureViewerTab>();

        ~CodeStructureViewerTabs()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns keys for all tabs
        /// </summary>
        public IEnumerable<object> AllKeys
        {
            get
            {
                lock(m_tabs)
                {
                    // Copies the keys under the lock, so callers can enumerate them later while
                    // tabs are being added or removed.
                    return new List<object>(m_tabs.Keys);
                }
            }
        }

        /// <summary>
        /// Adds new tab
        /// </summary>
        /// <param name="key">Tab key</param>
        public void AddTab(object key)
        {
            lock(m_tabs)
            {
                CodeStructureViewerTab tab;
                // Adding a key that already exists is ignored, so the first tab and its viewer are
                // kept.
                if(!m_tabs.TryGetValue(key, out tab))
                {
                    m_tabs.Add(key, new CodeStructureViewerTab(key));
                }
            }
        }

        /// <summary>
        /// Removes tab
        /// </summary>
        /// <param name="key">Key</param>
        public void RemoveTab(object key)
        {
            CodeStructureViewerTab tab = null;
            // Only the removal runs under the lock; the free and dispose run after it, so a slow
            // free does not block other tab calls.
            lock(m_tabs)
            {
                if(m_tabs.TryGetValue(key, out tab))
                {
                    m_tabs.Remove(key);
                }
            }

            if(tab != null)
            {
                // The free is synchronous and comes before Dispose, because Dispose shuts down the
                // tab's action processor and a queued free could no longer run.
                tab.Free(false);
                tab.Dispose();
            }
        }

        /// <summary>
        /// Frees tab
        /// </summary>
        /// <param name="key">Key</param>
        public void FreeTab(object key, bool enqueueCalling)
        {
            lock(m_tabs)
            {
                CodeStructureViewerTab tab;
                if(m_tabs.TryGetValue(key, out tab))
                {
                    // With enqueueCalling false the free runs while the dictionary lock is still
                    // held.
                    tab.Free(enqueueCalling);
                }
            }
        }

        public void FreeTab(object key)
        {
            FreeTab(key, false);
        }

        /// <summary>
        /// Resets tab
        /// </summary>
        /// <param name="key"></param>
        public void ResetTab(object key)
        {
            lock(m_tabs)
            {
                CodeStructureViewerTab tab;
                if(m_tabs.TryGetValue(key, out tab))
                {
                    tab.Reset();
                }
            }
        }

        /// <summary>
        /// Gets statements for tab
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IEnumerable<Statement> GetTabStatements(object key)
        {
            lock(m_tabs)
            {
                CodeStructureViewerTab tab;
                if(m_tabs.TryGetValue(key, out tab))
                {
                    // The caller reads the returned sequence after the lock has been released.
                    return tab.Statements;
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes tab
        /// </summary>
        /// <param name="key"></param>
        /// <param name="needChangesTracking"></param>
        public void InitializeTab(object key, bool needChangesTracking, bool enqueueCalling)
        {
            lock(m_tabs)
            {
                CodeStructureViewerTab tab;
                if(m_tabs.TryGetValue(key, out tab))
                {
                    // A synchronous initialization without tracking waits inside PostFree while
                    // this lock is held, so other calls on any tab block until it finishes.
                    tab.Initialize(needChangesTracking, enqueueCalling);
                }
            }
        }

        /// <summary>
        /// Checks if tab with given key exists
        /// </summary>
        /// <param name="key">Tab key</param>
        /// <returns></returns>
        public bool HasTab(object key)
        {
            lock(m_tabs)
            {
                return m_tabs.ContainsKey(key);
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                lock(m_tabs)
                {
                    // Each tab is freed synchronously and then disposed, in dictionary order.
                    foreach(CodeStructureViewerTab tab in m_tabs.Values)
                    {
                        tab.Free(false);
                        tab.Dispose();
                    }

                    return;
                }
            }
        }
    }
}
