/*
 * Keeps one GoBlockChangesTrackerSingle per caller-supplied key object, each wrapped in a
 * ChangesTrackerTab, inside a single shared registry. GetChangesTracker creates a tab the first
 * time a key is seen. The latest wait interval and text-range handler given to the registry are
 * applied to new tabs and pushed to existing ones. Activate and Deactivate resume and pause a
 * key's tracker, while RemoveTab and FreeTabs dispose trackers. Every member locks on the
 * dictionary. A tab answers its tracker's text requests by passing its own key to the handler.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public class ChangesTrackersTabs : System.IDisposable
    {
        readonly Dictionary<object, ChangesTrackerTab> m_trackersTabs =
            new Dictionary<object, ChangesTrackerTab>();

        private GetTextRangeHandler m_getTextRangeHandler;
        /// <summary>
        /// Stays null until SetWaitInterval is called; while it is null, new trackers keep their
        /// own default interval.
        /// </summary>
        private int? m_waitInterval;
        
        /// <summary>
        /// Defines shared access to object
        /// </summary>
        public static ChangesTrackersTabs Instance { get; } = 
            new ChangesTrackersTabs();
        
        ChangesTrackersTabs() { }

        public IEnumerable<object> AllKeys
        {
            get
            {
                lock (m_trackersTabs)
                {
                    // A copy is returned so callers can enumerate the keys after the lock is
                    // released, even while tabs are added or removed.
                    return new List<object>(m_trackersTabs.Keys);
                }
            }
        }

        #region Disposable pattern

        public void Dispose()
        {
            Dispose(true);
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            // Tell the garbage collector that the object doesn't require
            // any cleanup when collected since Dispose was called explicitly.
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// A key with no tab is ignored here, as in ChangeTextProcess and Deactivate. Only
        /// GetChangesTracker creates tabs.
        /// </summary>
        public void Activate(object key)
        {
            lock (m_trackersTabs)
            {
                if (m_trackersTabs.ContainsKey(key))
                {
                    m_trackersTabs[key].ChangeTracker.Resume();
                }
            }
        }

        public void ChangeTextProcess(object key)
        {
            lock (m_trackersTabs)
            {
                if (m_trackersTabs.ContainsKey(key))
                {
                    m_trackersTabs[key].ChangeTracker.ChangeTextProcess();
                }
            }
        }

        public void Deactivate(object key)
        {
            lock (m_trackersTabs)
            {
                if (m_trackersTabs.ContainsKey(key))
                {
                    m_trackersTabs[key].ChangeTracker.Pause();
                }
            }
        }

        /// <summary>
        /// Each tab's tracker is disposed before the dictionary is emptied. Later GetChangesTracker
        /// calls create fresh tabs, so the shared instance stays usable after Dispose.
        /// </summary>
        public void FreeTabs()
        {
            lock (m_trackersTabs)
            {
                foreach (ChangesTrackerTab tab in m_trackersTabs.Values)
                {
                    tab.Dispose();
                }

                m_trackersTabs.Clear();
            }
        }

        public void RemoveTab(object key)
        {
            lock (m_trackersTabs)
            {
                if (m_trackersTabs.TryGetValue(key, out ChangesTrackerTab tab))
                {
                    tab.Dispose();
                    m_trackersTabs.Remove(key);
                }
            }
        }

        public void SetGetTextRangeHandler(GetTextRangeHandler getTextRangeHandler)
        {
            lock (m_trackersTabs)
            {
                m_getTextRangeHandler = getTextRangeHandler;

                foreach (var kvp in m_trackersTabs)
                {
                    kvp.Value.GetTextRange = getTextRangeHandler;
                }
            }
        }

        public void SetWaitInterval(int waitInterval)
        {
            lock (m_trackersTabs)
            {
                m_waitInterval = waitInterval;

                foreach (var kvp in m_trackersTabs)
                {
                    kvp.Value.ChangeTracker.WaitInterval = waitInterval;
                }
            }
        }
                
        #region Protected methods

        /// <summary>
        /// Only the disposing path frees tabs. The finalizer path does nothing, so tracker cleanup
        /// depends on an explicit Dispose or FreeTabs call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                FreeTabs();
            }
        }

        #endregion

        #endregion

        #region Internal methods        

        /// <summary>
        /// Returns the existing tracker for the key or creates one. Lookup and creation share one
        /// lock, so two callers with the same key get the same tracker.
        /// </summary>
        internal GoBlockChangesTrackerSingle GetChangesTracker(object key)
        {
            lock (m_trackersTabs)
            {
                if (!m_trackersTabs.ContainsKey(key))
                {
                    ChangesTrackerTab newTracker = new ChangesTrackerTab(key);

                    if (m_waitInterval != null)
                    {
                        newTracker.ChangeTracker.WaitInterval = m_waitInterval.Value;
                    }

                    if (m_getTextRangeHandler != null)
                    {
                        newTracker.GetTextRange = m_getTextRangeHandler;
                    }

                    m_trackersTabs[key] = newTracker;
                }
                return m_trackersTabs[key].ChangeTracker;
            }
        }

        #endregion

        ~ChangesTrackersTabs()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns one tracker for one key; disposing the tab disposes that tracker.
    /// </summary>
    internal class ChangesTrackerTab : System.IDisposable
    {
        private readonly object m_key;

        public ChangesTrackerTab(object key)
        {
            m_key = key;
            ChangeTracker = new GoBlockChangesTrackerSingle();
            // The tracker's text requests go through GetChangedScript, which adds this tab's key.
            // The handler can therefore be replaced later without rewiring the tracker.
            ChangeTracker.OnGetTextRange = new GetTextRangeEvent(GetChangedScript);
        }

        public GoBlockChangesTrackerSingle ChangeTracker { get; }

        public GetTextRangeHandler GetTextRange { get; set; }

        #region Disposable pattern

        public void Dispose()
        {
            Dispose(true);
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            // Tell the garbage collector that the object doesn't require
            // any cleanup when collected since Dispose was called explicitly.
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Protected methods

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ChangeTracker.Dispose();
            }
        }

        #endregion

        #region Private methods        

        /// <summary>
        /// With no handler set, the tracker receives an empty string for every range.
        /// </summary>
        private string GetChangedScript(Location startLocation, Location endLocation)
        {
            if (GetTextRange != null)
            {
                return GetTextRange(m_key, startLocation, endLocation);
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

        ~ChangesTrackerTab()
        {
            Dispose(false);
        }
    }
}
