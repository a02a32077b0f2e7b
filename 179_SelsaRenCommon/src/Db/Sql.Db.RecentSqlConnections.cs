/*
 * Keeps an in-memory map from server name to connection settings, which is loaded from the
 * registry when Instance is first read and written back by Save. Each registry value is a
 * two-element multi-string: a connection string built with SqlConnectionStringBuilder, then "1" or
 * "0" for whether the password is stored encrypted through Misc.Crypto2. SaveAll deletes every
 * value under the connections key and rewrites only the mapped servers that also appear in the
 * located-servers or servers lists. Reading the indexer for an unknown server adds an entry copied
 * from captionConnection. Most registry and crypto failures are swallowed without a trace.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.Win32;

// ReSharper disable ParameterHidesMember
#pragma warning disable 618
namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Recently used server connections stored in the registry.
    /// </summary>
    [Obsolete]
    public sealed class RecentSqlConnections
    {
        /// <summary>
        /// Null until Instance is first read or after Reset; the static Save does nothing while it
        /// is null.
        /// </summary>
        private static RecentSqlConnections instance;

        /// <summary>
        /// Template whose settings GetConnectionData copies into a new PersistentSqlConnection for
        /// a server that has no entry yet.
        /// </summary>
        readonly CurrentSession captionConnection;
        /// <summary>
        /// Keys ignore case, so "SRV1" and "srv1" share one entry.
        /// </summary>
        private readonly Dictionary<string, IPersistentConnection> serversList = new Dictionary<string, IPersistentConnection>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Private constructor.
        /// </summary>
        private RecentSqlConnections()
        {
            captionConnection = new CurrentSession(string.Empty, string.Empty, true, "sa", string.Empty, true);
        }

        /// <summary>
        /// Saves all information about the recently used servers connections.
        /// </summary>
        public static void Save()
        {
            // Nothing is written unless Instance has been read at least once since the last Reset.
            if (instance != null)
            {
                instance.SaveAll();
            }
        }

        #region Saving

        [Obsolete]
        private void SaveAll()
        {
            try
            {
                RegistryKey baseKey = Misc.ARegistry.Common.GetConnectionsKey();

                // remove all keys (will be rewritten)
                foreach (string name in baseKey.GetValueNames())
                {
                    // Clearing first means any map entry not rewritten below is gone from the
                    // registry after this call.
                    baseKey.DeleteValue(name);
                }

                string[] servers = Misc.ARegistry.Common.GetLocatedServers();

                // A server found in both lists is written twice; the second SetValue replaces the
                // first under the same ConnectionName.
                foreach (string server in servers)
                {
                    if (serversList.ContainsKey(server))
                    {
                        Save(baseKey, serversList[server]);
                    }
                }

                servers = Misc.ARegistry.Common.GetServers();

                foreach (string server in servers)
                {
                    if (serversList.ContainsKey(server))
                    {
                        Save(baseKey, serversList[server]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes one connection next to the existing values, without the clearing that SaveAll
        /// does; any exception is swallowed.
        /// </summary>
        [Obsolete]
        public static void SaveConnection(IPersistentConnection connetion)
        {
            try
            {
                RegistryKey baseKey = Misc.ARegistry.Common.GetConnectionsKey();
                Save(baseKey, connetion);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The value name is ConnectionName, so two connections with the same name overwrite each
        /// other. The layout [connection string, flag] is what Load expects.
        /// </summary>
        private static void Save(RegistryKey baseKey, IPersistentConnection connection)
        {
            string[] saveData = new[] { BuildConnectionString(connection), 
                connection.StoreEncryptedPassword ? "1" : "0" };

            try
            {
                // Passing a string[] stores a MultiString value, the only kind Load reads back.
                baseKey.SetValue(connection.ConnectionName, saveData);
            }
            catch (SystemException)
            {
            }
        }

        #endregion Saving

        /// <summary>
        /// Gets singleton instance.
        /// </summary>
        public static RecentSqlConnections Instance
        {
            get
            {
                // The first read builds and loads the map; later reads return the same object
                // until Reset.
                if (instance == null)
                {
                    instance = new RecentSqlConnections();
                    instance.Load();
                }

                return instance;
            }
        }

        /// <summary>
        /// Resets the singleton instance.
        /// </summary>
        public static void Reset()
        {
            // Drops the cached map without saving it, so unsaved changes are lost and the next
            // Instance read reloads from the registry.
            instance = null;
        }

        #region Servers

        /// <summary>
        /// Gets connected servers names.
        /// </summary>
        public Dictionary<string, IPersistentConnection>.KeyCollection Servers
        {
            get { return serversList.Keys; }
        }

        #endregion

        #region Loading

        [Obsolete]
        private void Load()
        {
            try
            {
                serversList.Clear();

                RegistryKey baseKey = Misc.ARegistry.Common.GetConnectionsKey();

                // With no key, the map stays empty.
                if (baseKey == null)
                {
                    // run on this machine for the first time
                    return;
                }

                using (baseKey)
                {
                    string[] valueNames = baseKey.GetValueNames();

                    foreach (string name in valueNames)
                    {
                        // Values of any other registry kind are skipped.
                        if (baseKey.GetValueKind(name) == RegistryValueKind.MultiString)
                        {
                            var savedData = baseKey.GetValue(name) as string[];
                            if (savedData == null || savedData.Length == 0) continue;

                            // A missing flag counts as not encrypted; for example {"Data
                            // Source=X", "1"} gives true and {"Data Source=X"} gives false.
                            var encrypted = savedData.Length > 1 && savedData[1] == "1";

                            try
                            {
                                IPersistentConnection data = LoadConnectionInformation(savedData[0], encrypted);
                                // The registry value name becomes ConnectionName, while the map
                                // key is the DataSource parsed from the connection string.
                                data.ConnectionName = name;
                                data.StoreEncryptedPassword = encrypted;

                                // Add throws on a second value for the same server (ignoring
                                // case); the catch skips it, so the first one read stays.
                                serversList.Add(data.ServerName, data);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Gets IConnectionData data by server name.
        /// </summary>
        public IPersistentConnection this[string serverName]
        {
            get { return GetConnectionData(serverName); }
            set { SetConnectionData(serverName, value); }
        }

        /// <summary>
        /// When the server already exists, its ConnectionName is copied onto the caller's object,
        /// so the save keeps the same registry value name. A new PersistentSqlConnection built from
        /// value is stored, not value itself.
        /// </summary>
        private void SetConnectionData(string serverName, IPersistentConnection value)
        {
            IPersistentConnection connection;
            if (serversList.TryGetValue(serverName, out connection))
            {
                value.ConnectionName = connection.ConnectionName;
                serversList.Remove(serverName);
            }
            connection = new PersistentSqlConnection(value);
            serversList.Add(serverName, connection);
        }

        /// <summary>
        /// Null or empty names throw. An unknown name adds a template entry, so a plain read grows
        /// the map and that entry can later be saved.
        /// </summary>
        private IPersistentConnection GetConnectionData(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IPersistentConnection connection;
            if (!serversList.TryGetValue(serverName, out connection))
            {
                connection = new PersistentSqlConnection(captionConnection);
                serversList.Add(serverName, connection);
            }
            // ServerName is rewritten on every read so it matches the key the caller used.
            connection.ServerName = serverName;
            return connection;
        }

        /// <summary>
        /// The password starts empty. If the value is marked encrypted, it is decrypted, and a
        /// decryption failure leaves it empty. Otherwise the stored text is used as is.
        /// </summary>
        private static PersistentSqlConnection LoadConnectionInformation(string connectionString, bool encrypted)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(connectionString);
            PersistentSqlConnection connection = new PersistentSqlConnection(csb.DataSource, csb.InitialCatalog,
                csb.IntegratedSecurity, csb.UserID, string.Empty);
            if (encrypted)
            {
                if (!string.IsNullOrEmpty(csb.Password))
                {
                    try
                    {
                        connection.Password = Misc.Crypto2.Decrypt(csb.Password);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                connection.Password = csb.Password;
            }
            connection.Pooling = csb.Pooling;
            connection.Timeout = (uint)csb.ConnectTimeout;
            return connection;
        }

        /// <summary>
        /// A password is written only when the connection is not trusted, StoreEncryptedPassword is
        /// set and the password is non-empty, and then only in encrypted form. Every other case
        /// writes an empty password, including a failed encryption, so plain-text passwords are
        /// never persisted.
        /// </summary>
        private static string BuildConnectionString(IPersistentConnection connection)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = connection.ServerName;
            csb.InitialCatalog = connection.DatabaseName;
            csb.IntegratedSecurity = connection.TrustedConnection;
            if (string.IsNullOrEmpty(connection.Login))
            {
                csb.UserID = string.Empty;
            }
            else
            {
                csb.UserID = connection.Login;
            }

            if (connection.TrustedConnection)
            {
                csb.Password = string.Empty;
            }
            else
            {
                if (connection.StoreEncryptedPassword)
                {
                    csb.Password = string.Empty;
                    if (!string.IsNullOrEmpty(connection.Password))
                    {
                        try
                        {
                            csb.Password = Misc.Crypto2.Encrypt(connection.Password);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    csb.Password = string.Empty;
                }
            }
            // Timeout is a uint here and ConnectTimeout is an int, so the value is cast back the
            // other way from LoadConnectionInformation.
            csb.ConnectTimeout = (int)connection.Timeout;
            csb.Pooling = connection.Pooling;

            return csb.ConnectionString;
        }

        #endregion Loading
    }
}
