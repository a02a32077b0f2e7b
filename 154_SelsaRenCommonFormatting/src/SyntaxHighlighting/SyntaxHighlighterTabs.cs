/*
 * Manages one SyntaxHighlighterTab per caller-supplied key and owns the ScriptingLoader from which
 * every tab gets its scripting and metadata helpers. Callers set event handlers and error-rate
 * options here, and the tabs read them back and raise their events through them. Most tab
 * operations only enqueue work on that tab's worker, so they return before the tab has acted. The
 * tab dictionary is locked on every lookup, add, remove and enumeration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public class SyntaxHighlighterTabs
    {
        /// <summary>
        /// Shared by all tabs; the RefreshMetadata overloads clear it so that tabs refetch their
        /// scripting.
        /// </summary>
        private readonly ScriptingLoader m_scriptingLoader = new ScriptingLoader();

        /// <summary>
        /// Keyed by the caller's object, using the key's own equality.
        /// </summary>
        private readonly Dictionary<object, SyntaxHighlighterTab> m_tabs = new Dictionary<object, SyntaxHighlighterTab>();

        #region Public options

        public AddErrorHandler AddSyntaxErrorEvent { get; set; }

        public AddErrorHandler AddVisibleSyntaxErrorEvent { get; set; }

        private int m_deleteErrorAtTime = 1;

        /// <summary>
        /// Values below 1 are clamped, so setting 0 stores 1; each tab then queues a SetOptions
        /// task and picks up the value asynchronously.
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
                {
                    foreach (SyntaxHighlighterTab tab in m_tabs.Values)
                    {
                        tab.SetOptions();
                    }
                }
            }
        }

        private int m_errorAtTime = 1;

        /// <summary>
        /// Clamped to at least 1, for example -5 becomes 1, and then pushed to every tab as a
        /// queued SetOptions task.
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
                {
                    foreach (SyntaxHighlighterTab tab in m_tabs.Values)
                    {
                        tab.SetOptions();
                    }
                }
            }
        }

        [CLSCompliant(false)]
        public GetScripterHandler GetScripterHandler
        {
            get { return m_scriptingLoader.GetScriptingHandler; }
            set { m_scriptingLoader.GetScriptingHandler = value; }
        }

        public NeedUpdateRangeHandler NeedUpdateRangeEvent { get; set; }

        public NeedUpdateRangeHandler NeedUpdateVisibleRangeEvent { get; set; }

        private int m_visibleErrorAtTime = 1;

        /// <summary>
        /// Clamped to at least 1 and then pushed to every tab the same way as the other two limits.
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
                {
                    foreach (SyntaxHighlighterTab tab in m_tabs.Values)
                    {
                        tab.SetOptions();
                    }
                }
            }
        }

        #endregion Public options

        /// <summary>
        /// An unknown key is ignored.
        /// </summary>
        public void ActivateTab(object key)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            tab?.Activate();
        }

        [CLSCompliant(false)]
        public void AddTab(object key, IScripting scripting)
        {
            lock (m_tabs)
            {
                if (!m_tabs.TryGetValue(key, out SyntaxHighlighterTab tab))
                {
                    // The tab is registered under the lock before Create queues its first task.
                    tab = new SyntaxHighlighterTab(key, this);
                    m_tabs.Add(key, tab);
                    tab.Create(scripting);
                }
            }
        }

        public void AddTab(object key, string connectionString)
        {
            lock (m_tabs)
            {
                if (!m_tabs.TryGetValue(key, out SyntaxHighlighterTab tab))
                {
                    tab = new SyntaxHighlighterTab(key, this);
                    m_tabs.Add(key, tab);
                    tab.Create(connectionString);
                }
            }
        }

        [CLSCompliant(false)]
        public void ChangeTabConnection(object key, IScripting scripting)
        {
            lock (m_tabs)
            {
                if (!m_tabs.TryGetValue(key, out SyntaxHighlighterTab tab))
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

        public void ChangeTabConnection(object key, string connectionString)
        {
            lock (m_tabs)
            {
                if (!m_tabs.TryGetValue(key, out SyntaxHighlighterTab tab))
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

        public void ChangeVisibleRange(object key, Location beginLocation, Location endLocation)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            tab?.ChangeVisibleRange(beginLocation, endLocation);
        }

        public void DeactivateTab(object key)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            tab?.Deactivate();
        }

        /// <summary>
        /// Every tab is stopped, freed and disposed under the lock, the dictionary is emptied, and
        /// only then is the shared loader freed.
        /// </summary>
        public void Free()
        {
            lock (m_tabs)
            {
                foreach (SyntaxHighlighterTab tab in m_tabs.Values)
                {
                    tab.Free();
                    tab.Dispose();
                }
                m_tabs.Clear();
            }

            m_scriptingLoader.Free();
        }

        /// <summary>
        /// Queues a full reparse on the tab if it exists, with the same highlighter and scripting.
        /// </summary>
        public void FullReparseTab(object key, bool reloadScripting)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            tab?.FullReparse();
        }

        /// <summary>
        /// Returns a snapshot copied under the lock, so later adds or removes do not change it.
        /// </summary>
        public ReadOnlyCollection<object> GetAllKeys()
        {
            List<object> keys = new List<object>();
            lock (m_tabs)
            {
                foreach (object key in m_tabs.Keys)
                {
                    keys.Add(key);
                }
            }

            return new ReadOnlyCollection<object>(keys);
        }

        public bool IsExistsTab(object key)
        {
            return GetTab(key) != null;
        }

        /// <summary>
        /// Clears the whole loader cache, then queues a metadata refresh on every tab; only tabs
        /// with a connection string actually rebuild.
        /// </summary>
        public void RefreshMetadata()
        {
            m_scriptingLoader?.Clear();
            UpdateMetadataErrorForAllTabs();
        }

        public void RefreshMetadata(string serverName)
        {
            // Clears only this server's entries, but still queues a refresh on every tab.
            m_scriptingLoader?.Clear(serverName);
            UpdateMetadataErrorForAllTabs();
        }

        public void RefreshMetadata(string serverName, string database)
        {
            m_scriptingLoader?.Clear(serverName, database);
            UpdateMetadataErrorForAllTabs();
        }

        /// <summary>
        /// The tab is removed under the lock but freed outside it, so the lock is not held while
        /// the tab's worker is stopped.
        /// </summary>
        public void RemoveTab(object key)
        {
            SyntaxHighlighterTab tab = GetTab(key);
            lock (m_tabs)
            {
                m_tabs.Remove(key);
            }

            tab?.Free();
            tab?.Dispose();
        }

        internal void AddScripting(IScripting scripting)
        {
            m_scriptingLoader?.AddScripting(scripting);
        }

        internal MetadataHelper GetMetadataHelper(string server, string database)
        {
            return m_scriptingLoader?.GetMetadataHelper(server, database);
        }

        internal SelsaRen.Common.Scripting.Scripting GetScripting(string server, string database)
        {
            return m_scriptingLoader?.GetScripting(server, database);
        }

        internal IScripting GetScripting(string connectionString)
        {
            return m_scriptingLoader?.GetScripting(connectionString);
        }

        /// <summary>
        /// Returns null for an unknown key.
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
                foreach (KeyValuePair<object, SyntaxHighlighterTab> tabPair in m_tabs)
                {
                    tabPair.Value.UpdateMetadataErrors();
                }
            }
        }
    }
}
