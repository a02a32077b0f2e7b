/*
 * Public entry point that keeps one SyntaxHighlighterTab per caller-chosen key in a dictionary,
 * guarded by locking on the dictionary itself. Most calls find the tab and queue a task on it, so
 * they return before the work is done. Unknown keys are ignored, except by AddTab and
 * ChangeTabConnection, which create the tab. All tabs share one ScriptingLoader, which they reach
 * back through GetScripting, GetMetadataHelper and AddScripting. The manager also holds the three
 * rate settings and four result events, which tabs read each time they use them, so these can be
 * set before or after tabs exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public class SyntaxHighlighterTabs
    {
        #region Constructor

        public SyntaxHighlighterTabs()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Shared cache of scripting and metadata objects for every tab. The RefreshMetadata
        /// overloads clear all of it or part of it.
        /// </summary>
        private readonly ScriptingLoader m_scriptingLoader = new ScriptingLoader();

        /// <summary>
        /// Maps each key to its tab. Every read and write happens under lock(m_tabs).
        /// </summary>
        private readonly Dictionary<object, SyntaxHighlighterTab> m_tabs = new Dictionary<object, SyntaxHighlighterTab>();

        /// <summary>
        /// Each rate defaults to 1 and is never stored below 1 by its setter.
        /// </summary>
        private int m_errorAtTime = 1;
        private int m_visibleErrorAtTime = 1;
        private int m_deleteErrorAtTime = 1;

        /// <summary>
        /// Invoked from the tabs through their forwarders, with the tab key as the first argument.
        /// </summary>
        private AddErrorHandler m_addSyntaxErrorEvent;
        private NeedUpdateRangeHandler m_needUpdateRangeEvent;

        private AddErrorHandler m_addVisibleSyntaxErrorEvent;
        private NeedUpdateRangeHandler m_needUpdateVisibleRangeEvent;

        #endregion

        #region Properties
        /// <summary>
        /// Handler for getting scripting.
        /// </summary>
        [CLSCompliant(false)]
        public GetScripterHandler GetScripterHandler
        {
            // Stored on the loader rather than here, so the loader uses it when it builds
            // scripting objects.
            get { return m_scriptingLoader.GetScriptingHandler; }
            set { m_scriptingLoader.GetScriptingHandler = value; }
        }

        /// <summary>
        /// The setter clamps the value, for example 0 or -5 becomes 1, and then queues SetOptions
        /// on every tab. Each tab reads the property when its task runs, so after rapid changes the
        /// last value wins.
        /// </summary>
        public int ErrorAtTime
        {
            get { return m_errorAtTime; }
            set
            {
                m_errorAtTime = value;
                if (m_errorAtTime < 1)
                    m_errorAtTime = 1;
                lock (m_tabs)
                    foreach (var tabsValue in m_tabs)
                        tabsValue.Value.SetOptions();
            }
        }

        /// <summary>
        /// Same clamping and broadcast as ErrorAtTime.
        /// </summary>
        public int DeleteErrorAtTime
        {
            get { return m_deleteErrorAtTime; }
            set
            {
                m_deleteErrorAtTime = value;
                if (m_deleteErrorAtTime < 1)
                    m_deleteErrorAtTime = 1;
                lock (m_tabs)
                    foreach (var tabsValue in m_tabs)
                        tabsValue.Value.SetOptions();
            }
        }

        /// <summary>
        /// Same clamping and broadcast as ErrorAtTime.
        /// </summary>
        public int VisibleErrorAtTime
        {
            get { return m_visibleErrorAtTime; }
            set
            {
                m_visibleErrorAtTime = value;
                if (m_visibleErrorAtTime < 1)
                    m_visibleErrorAtTime = 1;
                lock (m_tabs)
                    foreach (var tabsValue in m_tabs)
                        tabsValue.Value.SetOptions();
            }
        }

        public NeedUpdateRangeHandler NeedUpdateRangeEvent
        {
            get { return m_needUpdateRangeEvent; }
            set { m_needUpdateRangeEvent = value; }
        }

        public AddErrorHandler AddSyntaxErrorEvent
        {
            get { return m_addSyntaxErrorEvent; }
            set { m_addSyntaxErrorEvent = value; }
        }

        public NeedUpdateRangeHandler NeedUpdateVisibleRangeEvent
        {
            get { return m_needUpdateVisibleRangeEvent; }
            set { m_needUpdateVisibleRangeEvent = value; }
        }

        public AddErrorHandler AddVisibleSyntaxErrorEvent
        {
            get { return m_addVisibleSyntaxErrorEvent; }
            set { m_addVisibleSyntaxErrorEvent = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Add tab for syntax highlighting.
        /// </summary>
        /// <param name="key">Unique identifier connected with sql.</param>
        /// <param name="scripting">Scripting object which compare with server metadata.</param>
        [CLSCompliant(false)]
        public void AddTab(object key, IScripting scripting)
        {
            // An existing key is left as it is, connection included. Use ChangeTabConnection to
            // switch the connection of an existing tab.
            lock (m_tabs)
            {
                SyntaxHighlighterTab tab;
                if (!m_tabs.TryGetValue(key, out tab))
                {
                    tab = new SyntaxHighlighterTab(key, this);
                    m_tabs.Add(key, tab);

                    tab.Create(scripting);
                }
            }
        }

        /// <summary>
        /// Add tab for syntax highlighting.
        /// </summary>
        /// <param name="key">Unique identifier connected with sql.</param>
        /// <param name="connectionString">Connection string which is compared with the server metadata.</param>
        public void AddTab(object key, string connectionString)
        {
            // Same as the scripting overload. An existing key keeps its current connection string.
            lock (m_tabs)
            {
                SyntaxHighlighterTab tab;
                if (!m_tabs.TryGetValue(key, out tab))
                {
                    tab = new SyntaxHighlighterTab(key, this);
                    m_tabs.Add(key, tab);

                    tab.Create(connectionString);
                }
            }
        }

        /// <summary>
        /// Check if tab exist.
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        public bool IsExistsTab(object key)
        {
            return GetTab(key) != null;
        }

        /// <summary>
        /// Remove tab.
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        public void RemoveTab(object key)
        {
            // Lookup and removal take the lock separately. The tab is freed outside the lock, so
            // waiting for its processor to stop does not block other callers. Removing an unknown
            // key does nothing.
            SyntaxHighlighterTab tab = GetTab(key);
            lock (m_tabs)
                m_tabs.Remove(key);

            if (tab != null)
            {
                tab.Free();
                tab.Dispose();
            }
        }

        /// <summary>
        /// Free.
        /// </summary>
        public void Free()
        {
            // Frees and disposes every tab while holding the lock, empties the dictionary, then
            // frees the shared loader.
            lock (m_tabs)
            {
                foreach (var tabsValue in m_tabs.Values)
                {
                    tabsValue.Free();
                    tabsValue.Dispose();
                }
                m_tabs.Clear();
            }
            m_scriptingLoader.Free();
        }

        /// <summary>
        /// Change tab connection.
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        /// <param name="scripting">Scripting.</param>
        [CLSCompliant(false)]
        public void ChangeTabConnection(object key, IScripting scripting)
        {
            // Creates and connects a tab for a new key, or queues a connection change for an
            // existing one.
            lock (m_tabs)
            {
                SyntaxHighlighterTab tab;
                if (!m_tabs.TryGetValue(key, out tab))
                {
                    tab = new SyntaxHighlighterTab(key, this);
                    m_tabs.Add(key, tab);

                    tab.Create(scripting);
                }
                else
                {
                    tab.ChangeConnection(scripting);
                }
            }
        }

        /// <summary>
        /// Change tab connection.
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        /// <param name="connectionString">Connection string which is compared with the server metadata.</param>
        public void ChangeTabConnection(object key, string connectionString)
        {
            // For an existing tab, the queued change is skipped if the string equals the tab's
            // current one and a highlighter already exists.
            lock (m_tabs)
            {
                SyntaxHighlighterTab tab;
                if (!m_tabs.TryGetValue(key, out tab))
                {
                    tab = new SyntaxHighlighterTab(key, this);
                    m_tabs.Add(key, tab);

                    tab.Create(connectionString);
                }
                else
                {
                    tab.ChangeConnection(connectionString);
                }
            }
        }

        /// <summary>
        /// Full reparse tab
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        public void FullReparseTab(object key, bool reloadScripting)
        {
            // Queues a full reparse on the tab. reloadScripting is not read here.
            SyntaxHighlighterTab tab = GetTab(key);
            if (tab != null)
                tab.FullReparse();
        }

        /// <summary>
        /// Change visible text range for tab.
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        /// <param name="beginLocation">Visible text range begin location.</param>
        /// <param name="endLocation">Visible text range end location.</param>
        public void ChangeVisibleRange(object key, Location beginLocation, Location endLocation)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            if (tab != null)
                tab.ChangeVisibleRange(beginLocation, endLocation);
        }

        public ReadOnlyCollection<object> GetAllKeys()
        {
            // Copies the keys under the lock, so the returned collection does not change when tabs
            // are added or removed later.
            List<object> result = new List<object>();
            lock (m_tabs)
            {
                foreach (var tabsValue in m_tabs)
                    result.Add(tabsValue.Key);
            }

            return new ReadOnlyCollection<object>(result);
        }

        /// <summary>
        /// Refresh metadata for all loaded scriptings.
        /// </summary>
        public void RefreshMetadata()
        {
            // Clears the whole loader cache, then queues UpdateMetadataErrors on every tab. Only
            // tabs built from a connection string rebuild from fresh metadata.
            if (m_scriptingLoader != null)
                m_scriptingLoader.Clear();
            UpdateMetadataErrorForAllTabs();
        }

        /// <summary>
        /// Refresh metadata for loaded scripting by server.
        /// </summary>
        public void RefreshMetadata(string serverName)
        {
            // Clears only the loader entries matched by serverName, but still queues the update on
            // every tab.
            if (m_scriptingLoader != null)
                m_scriptingLoader.Clear(serverName);
            UpdateMetadataErrorForAllTabs();
        }

        /// <summary>
        /// Refresh metadata for loaded scripting by server and database.
        /// </summary>
        public void RefreshMetadata(string serverName, string database)
        {
            // Clears only the entries matched by the server and database, and queues the update on
            // every tab, as the other overloads do.
            if (m_scriptingLoader != null)
                m_scriptingLoader.Clear(serverName, database);
            UpdateMetadataErrorForAllTabs();
        }

        /// <summary>
        /// Tab activate.
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        public void ActivateTab(object key)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            if (tab != null)
                tab.Activate();
        }

        /// <summary>
        /// Tab dactivate.
        /// </summary>
        /// <param name="key">Unique identifier.</param>
        public void DeactivateTab(object key)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            if (tab != null)
                tab.Deactivate();
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// These internal lookups are handed to each highlighter as handlers. They return null when
        /// the loader is null.
        /// </summary>
        internal Scripting.Scripting GetScripting(string server, string database)
        {
            if (m_scriptingLoader != null)
                return m_scriptingLoader.GetScripting(server, database);

            return null;
        }

        internal MetadataHelper GetMetadataHelper(string server, string database)
        {
            if (m_scriptingLoader != null)
                return m_scriptingLoader.GetMetadataHelper(server, database);

            return null;
        }

        internal IScripting GetScripting(string connectionString)
        {
            if (m_scriptingLoader != null)
                return m_scriptingLoader.GetScripting(connectionString);

            return null;
        }

        /// <summary>
        /// Lets a tab put a directly supplied scripting object into the shared cache.
        /// </summary>
        internal void AddScripting(IScripting scripting)
        {
            if (m_scriptingLoader != null)
                m_scriptingLoader.AddScripting(scripting);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns null for a key that has no tab.
        /// </summary>
        private SyntaxHighlighterTab GetTab(object key)
        {
            SyntaxHighlighterTab tab;
            lock (m_tabs)
            {
                m_tabs.TryGetValue(key, out tab);
            }

            return tab;
        }

        private void UpdateMetadataErrorForAllTabs()
        {
            lock (m_tabs)
            {
                foreach (var tabsValue in m_tabs)
                    tabsValue.Value.UpdateMetadataErrors();
            }
        }

        #endregion
    }
}
