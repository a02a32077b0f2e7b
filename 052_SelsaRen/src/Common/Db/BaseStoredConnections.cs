using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// The connections the user has used, kept by connection name in an XML file; a password is kept
    /// (encrypted for the current user) only for a connection that asks to store it.
    /// </summary>
    public abstract class BaseStoredConnections<T> : IEnumerable<T> where T : BaseConnectionInfo, new()
    {
        protected readonly Dictionary<string, T> m_sessions = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

        protected BaseStoredConnections()
        {
            Load();
        }

        protected abstract string ConnectionListFile { get; }

        public void AddOrUpdate(T connectionInfo)
        {
            if (connectionInfo == null || string.IsNullOrEmpty(connectionInfo.ConnectionName))
            {
                return;
            }

            var stored = new T();
            stored.CopyFrom(connectionInfo);
            m_sessions[connectionInfo.ConnectionName] = stored;
            Save();
        }

        public IEnumerator<T> GetEnumerator() => m_sessions.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        protected virtual void Load()
        {
            m_sessions.Clear();

            if (!File.Exists(ConnectionListFile))
            {
                return;
            }

            try
            {
                T[] connections;
                using (var stream = File.OpenRead(ConnectionListFile))
                {
                    connections = (T[])new XmlSerializer(typeof(T[])).Deserialize(stream);
                }

                foreach (T connectionInfo in connections)
                {
                    if (string.IsNullOrEmpty(connectionInfo.ConnectionName))
                    {
                        continue;
                    }

                    connectionInfo.Password = connectionInfo.StoreEncryptedPassword ? Decrypt(connectionInfo.Password) : string.Empty;
                    m_sessions[connectionInfo.ConnectionName] = connectionInfo;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        protected virtual void Save()
        {
            var connections = new List<T>();
            foreach (T connectionInfo in m_sessions.Values)
            {
                var stored = new T();
                stored.CopyFrom(connectionInfo);
                stored.Password = connectionInfo.StoreEncryptedPassword ? Encrypt(connectionInfo.Password) : string.Empty;
                connections.Add(stored);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(ConnectionListFile));
            using (var stream = File.Create(ConnectionListFile))
            {
                new XmlSerializer(typeof(T[])).Serialize(stream, connections.ToArray());
            }
        }

        private static string Encrypt(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }

            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        private static string Decrypt(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }

            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return string.Empty;
            }
        }
    }
}
