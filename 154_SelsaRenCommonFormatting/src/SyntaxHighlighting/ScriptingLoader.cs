/*
 * Keeps scripting objects in two caches. The first holds items registered through AddScripting or
 * returned by GetScriptingHandler, keyed by server and database name. The second holds items
 * loaded from connection strings on background threads, keyed by the connection string. A lookup
 * by server and database checks the registered map, then the handler, then a connection string
 * remembered by the ConnectionStringManager, which leads into the connection-string cache. Each
 * map is guarded by locking the dictionary itself, and each loaded item carries an event that
 * callers wait on until its load ends. Dispose frees every item and sets the maps to null, so
 * later calls that lock them fail.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using System.Threading;
using SelsaRen.Common.MsSQL;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Represents methods for working with the scripting with support for different scripts and
    /// connection strings
    /// </summary>
    public class ScriptingLoader : IDisposable
    {
        /// <summary>
        /// Lets a second Dispose call return without freeing anything again.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// ScriptKey compares server and database ordinally, so names that differ only in case are
        /// separate entries here.
        /// </summary>
        private Dictionary<ScriptKey, ScriptingItem> m_addedScripters =
            new Dictionary<ScriptKey, ScriptingItem>();

        /// <summary>
        /// Connection strings recorded here are the last fallback of GetScriptingItem(server,
        /// database), after the registered map and the handler.
        /// </summary>
        private ConnectionStringManager m_connectionStringManager = new ConnectionStringManager();

        /// <summary>
        /// Keyed by the exact connection string, so two strings naming the same database with
        /// different spacing or key order cause two separate loads.
        /// </summary>
        private Dictionary<string, ScriptingItem> m_loadedScripters =
            new Dictionary<string, ScriptingItem>();

        /// <summary>
        /// Field that contains delegate to method that will delegate receiving scripter for given 
        /// server and database when current database is not available through the connection
        /// </summary>
        [CLSCompliant(false)]
        public GetScripterHandler GetScriptingHandler { get; set; }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adds scripting database that will in turn provide loading metadata from the given database
        /// </summary>
        [CLSCompliant(false)]
        public void AddScripting(IScripting scripting)
        {
            // The description name becomes the Database part of the ScriptKey, so a scripter
            // without one is dropped silently.
            if (scripting is null || string.IsNullOrEmpty(scripting.Description.Name))
                return;

            lock (m_addedScripters)
            {
                ScriptKey key = new ScriptKey(scripting);
                // The first registration for a server and database wins, and a later scripter with
                // the same key is ignored rather than replacing it.
                if (!m_addedScripters.ContainsKey(key))
                    m_addedScripters.Add(key, new ScriptingItem(scripting));
            }
        }

        /// <summary>
        /// Adds scripting database that will in turn provide loading metadata from the given database
        /// </summary>
        [CLSCompliant(false)]
        public void AddScripting(IScripting scripting, string connectionString)
        {
            if (scripting is null || string.IsNullOrEmpty(scripting.Description.Name))
                return;

            lock (m_addedScripters)
            {
                ScriptKey key = new ScriptKey(scripting);
                if (!m_addedScripters.ContainsKey(key))
                    m_addedScripters.Add(key, new ScriptingItem(scripting));
            }

            // The connection string is recorded even when a scripter with this key was already
            // registered.
            m_connectionStringManager.AddConnectionString(scripting.Description, connectionString);
        }

        /// <summary>
        /// Gets scripter instance for given server and database
        /// </summary>
        /// <param name="server">Server name to get scripter for</param>
        /// <param name="database">Database name to get scripter for</param>
        [CLSCompliant(false)]
        public Common.Scripting.Scripting GetScripting(string server, string database)
        {
            // Returns null when the registered map, the handler and the stored connection strings
            // all fail to give an item.
            return GetScriptingItem(server, database)?.Scripting;
        }

        /// <summary>
        /// Overridable dispose method
        /// </summary>
        /// <param name="disposing">Flag that indicates class is disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            if (m_disposed)
                return;

            if (disposing)
            {
                // Free runs before the fields are nulled because it locks and clears those same
                // maps.
                Free();

                m_disposed = true;
                m_connectionStringManager = null;
                m_loadedScripters = null;
                m_addedScripters = null;
            }
        }

        /// <summary>
        /// Clears metadata helpers for specified database
        /// </summary>
        /// <param name="server">Server name</param>
        /// <param name="database">Database name</param>
        internal void Clear(string server, string database)
        {
            // Matches cached entries whose server equals the given name ignoring case and whose
            // database equals the given name exactly.
            Clear(new ClearPredicate(server, database));
        }

        /// <summary>
        /// Clears metadata helpers for specified server
        /// </summary>
        /// <param name="server">Server name</param>
        internal void Clear(string server)
        {
            // A predicate with only a server matches every database on that server.
            Clear(new ClearPredicate(server));
        }

        /// <summary>
        /// Clears all stored helpers
        /// </summary>
        internal void Clear()
        {
            // A predicate with no server matches every entry, so both maps are emptied.
            Clear(new ClearPredicate());
        }

        /// <summary>
        /// Method that clears internal loaders
        /// </summary>
        internal void Free()
        {
            DisposeLoadedScripting();
            DisposeAddedScripting();

            // After Dispose the manager is null, so the null check lets Free run on a disposed
            // instance.
            m_connectionStringManager?.Clear();
        }

        /// <summary>
        /// Gets instance of analyzer for specified server and database
        /// </summary>
        /// <param name="server">Name of the server where database is</param>
        /// <param name="database">Name of the database which analyzer to return</param>
        internal MetadataHelper GetMetadataHelper(string server, string database)
        {
            return GetScriptingItem(server, database)?.LiveDatabaseHelper;
        }

        /// <summary>
        /// Gets scripting instance for the given connection string
        /// </summary>
        internal Common.Scripting.Scripting GetScripting(string connectionString)
        {
            // Same flow as GetScriptingItem(string), but returns only the scripting object.
            ScriptingItem value;
            lock (m_loadedScripters)
            {
                // The wait happens while the lock is held, so other callers block on the lock
                // until this load finishes.
                if (m_loadedScripters.TryGetValue(connectionString, out value))
                {
                    value.Wait();
                    return value.Scripting;
                }

                // The item is stored before its load completes so that a concurrent caller with
                // the same string finds it and waits instead of starting a second thread.
                value = LoadScripting(connectionString);
                m_loadedScripters.Add(connectionString, value);
            }
            // For a new item the wait happens outside the lock, so other connection strings can be
            // looked up meanwhile.
            value.Wait();
            // Recording the loaded description lets later lookups by server and database reach
            // this cached item through the manager.
            m_connectionStringManager.AddConnectionString(value.Scripting.Description,
                value.ConnectionString);
            return value.Scripting;
        }


        private void Clear(ClearPredicate predicate)
        {
            lock (m_loadedScripters)
            {
                List<string> removeKeys = new List<string>();

                foreach (var loadedScripter in m_loadedScripters)
                {
                    // The key is parsed to test DataSource and InitialCatalog first. Only when
                    // that fails is the loaded description checked, so an entry is removed when
                    // either pair matches.
                    var builder = new SqlConnectionStringBuilder(loadedScripter.Key);
                    if (predicate.IsTrue(builder.DataSource, builder.InitialCatalog))
                    {
                        removeKeys.Add(loadedScripter.Key);
                        continue;
                    }

                    // Items still loading are checked only by their connection string, and the
                    // check does not wait for them.
                    if (!loadedScripter.Value.IsLoaded()
                        || loadedScripter.Value.Scripting is null
                        || loadedScripter.Value.Scripting.Description is null)
                        continue;
                    var description = loadedScripter.Value.Scripting.Description;
                    if (predicate.IsTrue(description.ServerName, description.Name))
                        removeKeys.Add(loadedScripter.Key);
                }

                // Keys are removed after the loop because a dictionary cannot change while it is
                // enumerated.
                foreach (var key in removeKeys)
                    m_loadedScripters.Remove(key);
            }

            lock (m_addedScripters)
            {
                List<ScriptKey> removeKeys = new List<ScriptKey>();
                foreach (var addedScripter in m_addedScripters)
                    if (predicate.IsTrue(addedScripter.Key.Server, addedScripter.Key.Database))
                        removeKeys.Add(addedScripter.Key);

                foreach (var key in removeKeys)
                    m_addedScripters.Remove(key);
            }

            GC.Collect();
        }

        private void DisposeAddedScripting()
        {
            // After Dispose the map is null, so a repeated Free returns here.
            if (m_addedScripters is null)
                return;

            lock (m_addedScripters)
            {
                // Disposing a loaded item waits for its background load before freeing the
                // scripter.
                foreach (var addedScripter in m_addedScripters)
                    addedScripter.Value.Dispose();

                m_addedScripters.Clear();
            }
        }

        private void DisposeLoadedScripting()
        {
            if (m_loadedScripters is null)
                return;

            lock (m_loadedScripters)
            {
                foreach (var loadedScripter in m_loadedScripters)
                    loadedScripter.Value.Dispose();

                m_loadedScripters.Clear();
            }
        }

        private Common.Scripting.Scripting GetScriptingFromUser(string server, string database)
        {
            var scripting = GetScriptingHandler?.Invoke(server, database);
            if (scripting != null)
            {
                lock (m_addedScripters)
                    m_addedScripters.Add(new ScriptKey(scripting), new ScriptingItem(scripting));
                return scripting;
            }

            return null;
        }

        /// <summary>
        /// Lookup order: registered map, then the handler, then a stored connection string that is
        /// loaded or found in the connection-string cache.
        /// </summary>
        private ScriptingItem GetScriptingItem(string server, string database)
        {
            ScriptKey key = new ScriptKey(server, database);
            ScriptingItem result;
            lock (m_addedScripters)
                if (m_addedScripters.TryGetValue(key, out result))
                    return result;

            // The handler runs on every miss in the registered map, and what it returns is
            // registered for later calls.
            result = GetScriptingItemFromUser(server, database);
            if (result != null)
                return result;

            // For example, with a string recorded for server "S" and database "D",
            // GetScriptingItem("S", "D") loads that string or finds it in the cache. With none
            // recorded, the result is null.
            string connectionString = m_connectionStringManager.GetConnectionString(server, database);
            if (string.IsNullOrEmpty(connectionString))
                return null;

            return GetScriptingItem(connectionString);
        }

        private ScriptingItem GetScriptingItem(string connectionString)
        {
            ScriptingItem result;
            lock (m_loadedScripters)
            {
                if (m_loadedScripters.TryGetValue(connectionString, out result))
                {
                    result.Wait();
                    return result;
                }

                result = LoadScripting(connectionString);
                m_loadedScripters.Add(connectionString, result);
            }

            result.Wait();
            m_connectionStringManager.AddConnectionString(result.Scripting.Description,
                result.ConnectionString);
            return result;
        }

        private ScriptingItem GetScriptingItemFromUser(string server, string database)
        {
            // The key comes from the returned scripter's description, not from the requested
            // server and database.
            var scripting = GetScriptingHandler?.Invoke(server, database);
            if (scripting != null)
            {
                ScriptingItem item = new ScriptingItem(scripting);
                // When the description of the returned reader maps to a key already present, for
                // example when it differs from the requested names, the stored item is returned.
                ScriptKey key = new ScriptKey(scripting);
                lock (m_addedScripters)
                {
                    if (m_addedScripters.TryGetValue(key, out ScriptingItem existing))
                        return existing;
                    m_addedScripters.Add(key, item);
                }
                return item;
            }

            return null;
        }

        /// <summary>
        /// Runs on the worker thread started by LoadScripting and receives the item as an object.
        /// </summary>
        private static void InternalLoadScripting(object scriptingItem)
        {
            if (!(scriptingItem is ScriptingItem item))
                return;

            try
            {
                Common.Scripting.Scripting scripter = item.Scripting;
                SqlConnection connection = new SqlConnection(item.ConnectionString);
                scripter.Init(connection);

                // Both options are set before the reloads, so the object lists are read with them
                // in effect.
                scripter.FormatProvider.Options.LoadSystemObjects = true;
                scripter.FormatProvider.Options.LightLoadingWithoutScript = true;
                scripter.ReloadObjectsList();
                scripter.ReloadSubObjectsList(SqlSubObjectClass.Table);
                scripter.ReloadSubObjectsList(SqlSubObjectClass.TableSynonym);
            }
            catch (Exception)
            {
                item.Scripting.Free();
            }
            finally
            {
                // Setting the event in finally releases every waiter even when loading threw.
                item.MarkAsLoaded();
            }
        }

        private static ScriptingItem LoadScripting(string connectionString)
        {
            ScriptingItem item = new ScriptingItem(connectionString);
            // Each load gets its own new thread. Threads are foreground by default, so an
            // unfinished load keeps the process alive.
            Thread thread = new Thread(InternalLoadScripting);
            thread.Start(item);
            return item;
        }


        /// <summary>
        /// Chooses cached entries for removal by server and optionally by database. The server is
        /// compared ignoring case and the database exactly.
        /// </summary>
        private class ClearPredicate
        {
            private readonly string m_database;
            private readonly string m_server;

            internal ClearPredicate()
            {
            }

            internal ClearPredicate(string server)
            {
                m_server = server;
            }

            internal ClearPredicate(string server, string database)
            {
                m_server = server;
                m_database = database;
            }

            /// <summary>
            /// Example: a predicate built from ("SRV", "Db") matches ("srv", "Db") but not ("srv",
            /// "db"). One built with no server matches anything.
            /// </summary>
            internal bool IsTrue(string server, string database)
            {
                if (m_server is null)
                    return true;

                if (!string.Equals(server, m_server, StringComparison.OrdinalIgnoreCase))
                    return false;

                if (m_database is null)
                    return true;

                return string.Equals(database, m_database, StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// An item built from a connection string has an event that is set when loading ends. An
        /// item built from an IScripting has none, so Wait returns at once while IsLoaded reports
        /// false.
        /// </summary>
        private sealed class ScriptingItem : IDisposable
        {
            private bool m_disposed;

            private ManualResetEvent m_event;

            private MetadataHelper m_liveDatabaseHelper;

            internal ScriptingItem(IScripting scripting)
            {
                // The as cast leaves Scripting null when the given IScripting is another type.
                Scripting = scripting as Common.Scripting.Scripting;
            }

            internal ScriptingItem(string connectionString)
            {
                // Starts unsignaled, and InternalLoadScripting sets it through MarkAsLoaded when
                // loading ends.
                m_event = new ManualResetEvent(false);
                ConnectionString = connectionString;
                Scripting = new Common.Scripting.Scripting();
            }

            internal string ConnectionString { get; }

            internal MetadataHelper LiveDatabaseHelper
            {
                get
                {
                    // The helper is created on first access and reused afterwards. It stays null
                    // while Scripting is null.
                    if (m_liveDatabaseHelper is null && Scripting != null)
                        m_liveDatabaseHelper = new MetadataHelper(Scripting);
                    return m_liveDatabaseHelper;
                }
            }

            internal Common.Scripting.Scripting Scripting { get; private set; }

            /// <inheritdoc />
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            internal bool IsLoaded()
            {
                // WaitOne(0) checks the event without blocking.
                return m_event != null && m_event.WaitOne(0);
            }

            internal void MarkAsLoaded()
            {
                m_event?.Set();
            }

            internal void Wait()
            {
                // Blocks until the background load signals. Items without an event return at once.
                m_event?.WaitOne();
            }

            private void Dispose(bool disposing)
            {
                if (m_disposed || !disposing)
                    return;

                if (m_event != null)
                {
                    // Waiting first keeps Free from running while the worker thread is still
                    // initializing the scripter.
                    m_event.WaitOne();
                    m_event.Close();
                    m_event = null;
                }

                // Skipped when Scripting is null, such as when the item was built from an
                // IScripting of another type.
                Scripting?.Free();
                Scripting = null;
                m_disposed = true;
            }
        }

        /// <summary>
        /// Key of the registered map, taken from a scripter's description or from given names.
        /// Equals and GetHashCode both compare ordinally.
        /// </summary>
        private class ScriptKey : IEquatable<ScriptKey>
        {
            internal ScriptKey(IScripting scripting)
            {
                Server = scripting.Description.ServerName;
                Database = scripting.Description.Name;
            }

            internal ScriptKey(string server, string database)
            {
                Server = server;
                Database = database;
            }

            internal string Database { get; }
            internal string Server { get; }

            public bool Equals(ScriptKey other)
            {
                if (other is null)
                    throw new ArgumentNullException("other");

                // Unlike ClearPredicate, the server comparison here is case-sensitive.
                return StringComparer.Ordinal.Equals(Server, other.Server)
                    && StringComparer.Ordinal.Equals(Database, other.Database);
            }

            public override int GetHashCode()
            {
                // XOR of the two ordinal hashes, consistent with Equals, because equal keys have
                // equal parts.
                return StringComparer.Ordinal.GetHashCode(Server)
                    ^ StringComparer.Ordinal.GetHashCode(Database);
            }
        }
    }
}
