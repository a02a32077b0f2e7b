/*
 * Hands out Scripting instances for a server and database, caching them in two tables, each
 * guarded by its own lock. Scripters registered by the caller or returned by GetScriptingHandler
 * are kept by server and database name, and scripters built from a connection string are kept by
 * that string. A lookup by server and database tries the registered table, then the handler, then
 * a connection string stored in ConnectionStringManager, and finally loads from that string.
 * Loading runs on a new thread that initialises the scripter against a SqlConnection, while
 * callers block on the item's ManualResetEvent until it is signalled.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public class ScriptingLoader : IDisposable
    {
        private ConnectionStringManager m_connectionStringManager = new ConnectionStringManager();
        /// <summary>
        /// Scripters loaded in the background, keyed by the exact connection string.
        /// </summary>
        private Dictionary<string, ScriptingItem> m_loadedScripters = new Dictionary<string, ScriptingItem>();
        /// <summary>
        /// Scripters supplied by the caller or the handler, keyed by the server and name from their
        /// description.
        /// </summary>
        private Dictionary<ScriptingKey, ScriptingItem> m_addedScripters = new Dictionary<ScriptingKey, ScriptingItem>();

        /// <summary>
        /// Optional callback that is asked for a scripter when none is registered for a server and
        /// database.
        /// </summary>
        private GetScripterHandler m_getScriptingHandler = null;
        private bool m_disposed;

        [CLSCompliant(false)]
        public GetScripterHandler GetScriptingHandler
        {
            get
            {
                return m_getScriptingHandler;
            }
            set
            {
                m_getScriptingHandler = value;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Registers a scripter under its description's server and name. A scripter without a name
        /// is ignored, and the first scripter for a key is kept while later ones are dropped.
        /// </summary>
        [CLSCompliant(false)]
        public void AddScripting(IScripting scripting)
        {
            if (scripting == null || string.IsNullOrEmpty(scripting.Description.Name))
            {
                return;
            }

            lock (m_addedScripters)
            {
                ScriptingKey key = new ScriptingKey(scripting);

                if (!m_addedScripters.ContainsKey(key))
                {
                    m_addedScripters.Add(key, new ScriptingItem(scripting));
                }
            }
        }

        /// <summary>
        /// Also stores the connection string for the description, even when the scripter was
        /// already registered.
        /// </summary>
        [CLSCompliant(false)]
        public void AddScripting(IScripting scripting, string connectionString)
        {
            if (scripting == null || string.IsNullOrEmpty(scripting.Description.Name))
            {
                return;
            }

            lock (m_addedScripters)
            {
                ScriptingKey key = new ScriptingKey(scripting);

                if (!m_addedScripters.ContainsKey(key))
                {
                    m_addedScripters.Add(key, new ScriptingItem(scripting));
                }
            }

            m_connectionStringManager.AddConnectionString(scripting.Description, connectionString);
        }

        /// <summary>
        /// Returns null when nothing in the lookup chain yields a scripter. It also returns null
        /// when a registered IScripting is not a Scripting.Scripting, because ScriptingItem keeps
        /// it through an as cast.
        /// </summary>
        [CLSCompliant(false)]
        public Scripting.Scripting GetScripting(string server, string database)
        {
            ScriptingItem scriptingItem = GetScriptingItem(server, database);

            if (scriptingItem != null)
            {
                return scriptingItem.Scripting;
            }

            return null;
        }

        /// <summary>
        /// Same lookup, returning the item's lazily created MetadataHelper.
        /// </summary>
        internal MetadataHelper GetMetadataHelper(string server, string database)
        {
            ScriptingItem scriptingItem = GetScriptingItem(server, database);

            if (scriptingItem != null)
            {
                return scriptingItem.LiveDatabaseHelper;
            }

            return null;
        }

        /// <summary>
        /// An existing item is awaited inside the lock, so other connection-string lookups stall
        /// until its load ends. A new item is added before its load finishes and awaited outside
        /// the lock, so concurrent callers for the same string find it and wait instead of loading
        /// twice.
        /// </summary>
        internal Scripting.Scripting GetScripting(string connectionString)
        {
            ScriptingItem scriptingItem;

            lock (m_loadedScripters)
            {
                if (m_loadedScripters.TryGetValue(connectionString, out scriptingItem))
                {
                    scriptingItem.Wait();
                    return scriptingItem.Scripting;
                }

                scriptingItem = LoadScripting(connectionString);
                m_loadedScripters.Add(connectionString, scriptingItem);
            }

            scriptingItem.Wait();

            // Stores this connection string against the loaded description so that later lookups
            // by server and database resolve to it.
            m_connectionStringManager.AddConnectionString(scriptingItem.Scripting.Description,
                scriptingItem.ConnectionString);

            return scriptingItem.Scripting;
        }

        /// <summary>
        /// Disposes every item in both tables and forgets the stored connection strings; each
        /// item's Dispose first waits for a pending background load.
        /// </summary>
        internal void Free()
        {
            DisposeLoadedScripting();
            DisposeAddedScripting();

            if (m_connectionStringManager != null)
            {
                m_connectionStringManager.Clear();
            }
        }

        /// <summary>
        /// The three Clear overloads narrow removal to one database on a server, every database on
        /// a server, or every entry.
        /// </summary>
        internal void Clear(string server, string database)
        {
            Clear(new ClearPredicate(server, database));
        }

        internal void Clear(string server)
        {
            Clear(new ClearPredicate(server));
        }

        internal void Clear()
        {
            Clear(new ClearPredicate());
        }

        /// <summary>
        /// The first disposing call frees everything and sets the tables and manager to null;
        /// m_disposed makes repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_disposed)
            {
                return;
            }

            if (disposing)
            {
                Free();

                m_disposed = true;

                m_connectionStringManager = null;
                m_loadedScripters = null;
                m_addedScripters = null;
            }
        }

        /// <summary>
        /// Returns at once with an item whose event is unsignalled; the loader thread signals it
        /// when done, whether or not loading succeeded.
        /// </summary>
        private static ScriptingItem LoadScripting(string connectionString)
        {
            ScriptingItem scriptingItem = new ScriptingItem(connectionString);

            Thread thread = new Thread(InternalLoadScripting);
            thread.Start(scriptingItem);

            return scriptingItem;
        }

        /// <summary>
        /// Runs on the loader thread. System objects are included and light loading without script
        /// is switched on before the object list and the column and parameter sub-object lists are
        /// reloaded. Any exception frees the scripter, and finally always signals the event so that
        /// waiters are released.
        /// </summary>
        private static void InternalLoadScripting(object scriptingItem)
        {
            ScriptingItem item = scriptingItem as ScriptingItem;
            if (item == null)
            {
                return;
            }

            try
            {
                Scripting.Scripting scripter = item.Scripting;
                SqlConnection dbConnection = new SqlConnection(item.ConnectionString);

                scripter.Init(dbConnection);

                scripter.FormatProvider.Options.LoadSystemObjects = true;
                scripter.FormatProvider.Options.LightLoadingWithoutScript = true;
                scripter.ReloadObjectsList();
                scripter.ReloadSubObjectsList(SqlSubObjectClass.Column);
                scripter.ReloadSubObjectsList(SqlSubObjectClass.Parameter);
            }
            catch (Exception)
            {
                item.Scripting.Free();
            }
            finally
            {
                item.MarkAsLoaded();
            }
        }

        /// <summary>
        /// A loaded entry matches by the DataSource and InitialCatalog in its connection string or,
        /// once its load has finished, by its description's server and name; a registered entry
        /// matches by its key. Keys are collected first because a Dictionary cannot be changed
        /// while it is being enumerated.
        /// </summary>
        private void Clear(ClearPredicate predicate)
        {
            lock (m_loadedScripters)
            {
                List<string> keysToRemove = new List<string>();

                foreach (var keyValuePairItem in m_loadedScripters)
                {
                    SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(keyValuePairItem.Key);
                    if (predicate.IsTrue(connectionStringBuilder.DataSource, connectionStringBuilder.InitialCatalog))
                    {
                        keysToRemove.Add(keyValuePairItem.Key);
                    }
                    else if (keyValuePairItem.Value.IsLoaded() &&
                        keyValuePairItem.Value.Scripting != null &&
                        keyValuePairItem.Value.Scripting.Description != null)
                    {
                        DbDescription description = keyValuePairItem.Value.Scripting.Description;
                        if (predicate.IsTrue(description.ServerName, description.Name))
                        {
                            keysToRemove.Add(keyValuePairItem.Key);
                        }
                    }
                }

                foreach (string keyToRemove in keysToRemove)
                {
                    m_loadedScripters.Remove(keyToRemove);
                }
            }

            lock (m_addedScripters)
            {
                List<ScriptingKey> keysToRemove = new List<ScriptingKey>();

                foreach (var keyValuePairItem in m_addedScripters)
                {
                    if (predicate.IsTrue(keyValuePairItem.Key.Server, keyValuePairItem.Key.Database))
                    {
                        keysToRemove.Add(keyValuePairItem.Key);
                    }
                }

                foreach (ScriptingKey keyToRemove in keysToRemove)
                {
                    m_addedScripters.Remove(keyToRemove);
                }
            }

            // Forces a collection after the tables have dropped their references to the removed
            // items.
            GC.Collect();
        }

        /// <summary>
        /// Disposes each registered item under the table's lock and then empties the table; a null
        /// table means the loader was already disposed.
        /// </summary>
        private void DisposeAddedScripting()
        {
            if (m_addedScripters != null)
            {
                lock (m_addedScripters)
                {
                    foreach (var scriptingItem in m_addedScripters)
                    {
                        scriptingItem.Value.Dispose();
                    }

                    m_addedScripters.Clear();
                }
            }
        }

        /// <summary>
        /// Each item's Dispose may block here until its background load finishes.
        /// </summary>
        private void DisposeLoadedScripting()
        {
            if (m_loadedScripters != null)
            {
                lock (m_loadedScripters)
                {
                    foreach (var scriptingItem in m_loadedScripters)
                    {
                        scriptingItem.Value.Dispose();
                    }

                    m_loadedScripters.Clear();
                }
            }
        }

        /// <summary>
        /// Lookup chain: registered table, then the handler, then a stored connection string, which
        /// is loaded if it is not cached yet. A pair seen before through a connection string
        /// resolves through ConnectionStringManager to that cached entry.
        /// </summary>
        private ScriptingItem GetScriptingItem(string server, string database)
        {
            ScriptingKey key = new ScriptingKey(server, database);

            ScriptingItem scriptingItem;

            lock (m_addedScripters)
            {
                if (m_addedScripters.TryGetValue(key, out scriptingItem))
                {
                    return scriptingItem;
                }
            }

            scriptingItem = GetScriptingItemFromUser(server, database);

            if (scriptingItem != null)
            {
                return scriptingItem;
            }

            string connectionString = m_connectionStringManager.GetConnectionString(server, database);

            if (string.IsNullOrEmpty(connectionString))
            {
                return null;
            }

            return GetScriptingItem(connectionString);
        }

        /// <summary>
        /// Item-returning counterpart of GetScripting(string), with the same locking, waiting and
        /// recording of the connection string.
        /// </summary>
        private ScriptingItem GetScriptingItem(string connectionString)
        {
            ScriptingItem scriptingItem;

            lock (m_loadedScripters)
            {
                if (m_loadedScripters.TryGetValue(connectionString, out scriptingItem))
                {
                    scriptingItem.Wait();
                    return scriptingItem;
                }

                scriptingItem = LoadScripting(connectionString);
                m_loadedScripters.Add(connectionString, scriptingItem);
            }

            scriptingItem.Wait();

            m_connectionStringManager.AddConnectionString(scriptingItem.Scripting.Description,
                scriptingItem.ConnectionString);

            return scriptingItem;
        }

        /// <summary>
        /// Invokes the handler without holding a lock, then registers its result under the
        /// description's key.
        /// </summary>
        private ScriptingItem GetScriptingItemFromUser(string server, string database)
        {
            if (m_getScriptingHandler != null)
            {
                Scripting.Scripting scripting = m_getScriptingHandler.Invoke(server, database);

                if (scripting != null)
                {
                    ScriptingItem scriptingItem = new ScriptingItem(scripting);

                    lock (m_addedScripters)
                    {
                        // If an item with this description's key is already present, it is kept
                        // and returned.
                        ScriptingKey key = new ScriptingKey(scripting);
                        if (this.m_addedScripters.TryGetValue(key, out ScriptingItem existing))
                        {
                            return existing;
                        }
                        this.m_addedScripters.Add(key, scriptingItem);
                    }

                    return scriptingItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetScriptingItemFromUser, Dictionary.Add here throws ArgumentException if a
        /// scripter with the same server and database is already registered.
        /// </summary>
        private Scripting.Scripting GetScriptingFromUser(string server, string database)
        {
            if (m_getScriptingHandler != null)
            {
                Scripting.Scripting scripting = m_getScriptingHandler.Invoke(server, database);

                if (scripting != null)
                {
                    lock (m_addedScripters)
                    {
                        this.m_addedScripters.Add(new ScriptingKey(scripting), new ScriptingItem(scripting));
                    }

                    return scripting;
                }
            }

            return null;
        }

        /// <summary>
        /// Server and database pair compared ordinally, so case matters here, unlike in
        /// ClearPredicate's server check. Dictionary's default comparer uses this IEquatable
        /// implementation. GetHashCode throws if either part is null, because
        /// StringComparer.Ordinal.GetHashCode rejects null.
        /// </summary>
        private class ScriptingKey : IEquatable<ScriptingKey>
        {
            private readonly string m_server;
            private readonly string m_database;

            internal ScriptingKey(IScripting scripting)
            {
                m_server = scripting.Description.ServerName;
                m_database = scripting.Description.Name;
            }

            internal ScriptingKey(string server, string database)
            {
                m_server = server;
                m_database = database;
            }

            internal string Server
            {
                get
                {
                    return m_server;
                }
            }

            internal string Database
            {
                get
                {
                    return m_database;
                }
            }

            public bool Equals(ScriptingKey other)
            {
                if (other == null)
                {
                    throw new ArgumentNullException(paramName: nameof(other));
                }

                return StringComparer.Ordinal.Equals(Server, other.Server) &&
                    StringComparer.Ordinal.Equals(Database, other.Database);
            }

            public override int GetHashCode()
            {
                return StringComparer.Ordinal.GetHashCode(Server) ^
                    StringComparer.Ordinal.GetHashCode(Database);
            }
        }

        /// <summary>
        /// Wraps one scripter. An item built from a connection string owns a new Scripting and an
        /// unsignalled event for the background load. An item wrapping a supplied scripter has no
        /// event, so Wait returns at once and IsLoaded stays false.
        /// </summary>
        private class ScriptingItem : IDisposable
        {
            private readonly string m_connectionString;
            private Scripting.Scripting m_scripting;
            private ManualResetEvent m_event;
            private bool m_disposed;

            private MetadataHelper m_liveDatabaseHelper;

            internal ScriptingItem(IScripting scripting)
            {
                // An IScripting that is not a Scripting.Scripting leaves m_scripting null.
                m_scripting = scripting as Scripting.Scripting;
            }

            internal ScriptingItem(string connectionString)
            {
                m_event = new ManualResetEvent(false);
                m_connectionString = connectionString;

                m_scripting = new Scripting.Scripting();
            }

            internal Scripting.Scripting Scripting
            {
                get
                {
                    return m_scripting;
                }
            }

            internal string ConnectionString
            {
                get
                {
                    return m_connectionString;
                }
            }

            /// <summary>
            /// Created on first access and reused afterwards; null when there is no scripter.
            /// </summary>
            internal MetadataHelper LiveDatabaseHelper
            {
                get
                {
                    if (m_liveDatabaseHelper == null && m_scripting != null)
                    {
                        m_liveDatabaseHelper = new MetadataHelper(m_scripting);
                    }

                    return m_liveDatabaseHelper;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            internal void Wait()
            {
                if (m_event != null)
                {
                    m_event.WaitOne();
                }
            }

            internal void MarkAsLoaded()
            {
                if (m_event != null)
                {
                    m_event.Set();
                }
            }

            /// <summary>
            /// Polls the event without blocking, so it is true only for connection-string items
            /// whose load has finished.
            /// </summary>
            internal bool IsLoaded()
            {
                return m_event != null && m_event.WaitOne(0);
            }

            /// <summary>
            /// Waits for any pending background load before closing the event, so the loader's
            /// MarkAsLoaded has already run, and then frees the scripter.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (m_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    if (m_event != null)
                    {
                        m_event.WaitOne();
                        m_event.Close();
                        m_event = null;
                    }

                    if (m_scripting != null)
                    {
                        m_scripting.Free();
                    }
                    m_scripting = null;

                    m_disposed = true;
                }
            }
        }

        /// <summary>
        /// An absent server matches everything. A server alone matches all of its databases,
        /// compared case-insensitively, and a given database is then compared ordinally, so case
        /// matters for it.
        /// </summary>
        private class ClearPredicate
        {
            private readonly string m_server = null;
            private readonly string m_database = null;

            internal ClearPredicate()
            { }

            internal ClearPredicate(string server)
            {
                m_server = server;
            }

            internal ClearPredicate(string server, string database)
            {
                m_server = server;
                m_database = database;
            }

            internal bool IsTrue(string server, string database)
            {
                if (m_server == null)
                {
                    return true;
                }

                if (!string.Equals(server, m_server, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                if (m_database == null)
                {
                    return true;
                }

                return string.Equals(database, m_database, StringComparison.Ordinal);
            }
        }
    }
}
