/*
 * Keeps one CodeStructureViewerTab per caller-supplied key and routes each tab operation to it
 * under a lock on the dictionary. An operation on an unknown key does nothing, and
 * GetTabStatements returns null for it. Removing or disposing frees a tab on the calling thread
 * before disposing it.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class CodeStructureViewerTabs : IDisposable
    {
        private readonly Dictionary<object, CodeStructureViewerTab> m_tabs = new Dictionary<object, CodeStructureViewerTab>();

        /// <summary>
        /// Returns a snapshot copy, so callers can enumerate it while tabs are added or removed.
        /// </summary>
        public IEnumerable<object> AllKeys
        {
            get
            {
                lock (m_tabs)
                    return new List<object>(m_tabs.Keys);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adding a key that already exists does nothing, so the existing tab keeps its state.
        /// </summary>
        public void AddTab(object key)
        {
            lock(m_tabs)
            {
                if (!m_tabs.TryGetValue(key, out CodeStructureViewerTab codeStructureViewerTab))
                    m_tabs.Add(key, new CodeStructureViewerTab(key));
            }
        }

        public void FreeTab(object key, bool enqueueCalling)
        {
            lock (m_tabs)
            {
                if (m_tabs.TryGetValue(key, out CodeStructureViewerTab codeStructureViewerTab))
                    codeStructureViewerTab.Free(enqueueCalling);
            }
        }

        public void FreeTab(object key)
        {
            FreeTab(key, false);
        }

        /// <summary>
        /// Returns the tab's live flattened collection rather than a copy, and it is enumerated
        /// after the lock is released.
        /// </summary>
        public IEnumerable<Statement> GetTabStatements(object key)
        {
            lock (m_tabs)
            {
                if (m_tabs.TryGetValue(key, out CodeStructureViewerTab codeStructureViewerTab))
                    return codeStructureViewerTab.Statements;
            }

            return null;
        }

        public bool HasTab(object key)
        {
            lock (m_tabs)
                return m_tabs.ContainsKey(key);
        }

        public void InitializeTab(object key, bool needChangesTracking, bool enqueueCalling)
        {
            lock (m_tabs)
            {
                if (m_tabs.TryGetValue(key, out CodeStructureViewerTab codeStructureViewerTab))
                    codeStructureViewerTab.Initialize(needChangesTracking, enqueueCalling);
            }
        }

        /// <summary>
        /// The tab leaves the dictionary under the lock but is freed and disposed outside it, so a
        /// slow free does not hold up other tab calls.
        /// </summary>
        public void RemoveTab(object key)
        {
            CodeStructureViewerTab codeStructureViewerTab = null;
            lock (m_tabs)
            {
                if (m_tabs.TryGetValue(key, out codeStructureViewerTab))
                    m_tabs.Remove(key);
            }

            codeStructureViewerTab?.Free(false);
            codeStructureViewerTab?.Dispose();
        }

        public void ResetTab(object key)
        {
            lock(m_tabs)
            {
                if (m_tabs.TryGetValue(key, out CodeStructureViewerTab codeStructureViewerTab))
                    codeStructureViewerTab.Reset();
            }
        }

        /// <summary>
        /// Frees and disposes every tab while holding the lock; the dictionary entries themselves
        /// stay in place.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock(m_tabs)
                {
                    foreach (var tab in m_tabs.Values)
                    {
                        tab.Free(false);
                        tab.Dispose();
                    }
                }
            }
        }

        ~CodeStructureViewerTabs()
        {
            Dispose(false);
        }
    }
}
