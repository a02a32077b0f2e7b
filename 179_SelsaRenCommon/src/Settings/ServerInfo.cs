/*
 * Holds one server's trimmed name, optional display name and connect timeout. It also provides a
 * collection keyed case-insensitively by server name that loads from and saves to an XML file. In
 * that file a Servers root holds one Server element per entry. Create reads the Name, DisplayName
 * and Timeout attributes, and Save writes only the values that differ from their defaults, so a
 * save-then-load round trip restores the same state. LoadFromFile clears the collection first,
 * then adds entries in document order. It skips elements without a name and repeats of a name
 * already added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Db;
using System.Xml;

namespace SelsaRen.Common.Settings
{
    /// <summary>
    /// Information about SQL Server.
    /// </summary>
    public class ServerInfo
    {
        private readonly string serverName;
        private string displayName;
        /// <summary>
        /// Starts at the session default; Save omits the attribute while the value still equals
        /// that default.
        /// </summary>
        private int timeout = CurrentSession.DEFAULT_TIMEOUT;
        
        public ServerInfo(IDatabaseInfo dbInfo)
            : this(dbInfo.ServerName)
        {
            // The timeout is cast to int after the name is validated by the chained constructor.
            Timeout = (int)dbInfo.Timeout;
        }

        public ServerInfo(string serverName)
        {
            // Whitespace is trimmed before validation, so "  srv1 " is stored as "srv1", and a
            // null, empty or blank name throws ArgumentException.
            string name = TrimText(serverName);
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException();
            }
            this.serverName = name;
        }

        /// <summary>
        /// Comparer for SQLServer object.
        /// </summary>
        public static StringComparer NameComparer
        {
            get
            {
                return StringComparer.OrdinalIgnoreCase;
            }
        }

        /// <summary>
        /// Compares two SQL Server names.
        /// </summary>
        public static bool ServerNamesAreEqual(string name1,string name2)
        {
            // Case is ignored, so "SRV1" and "srv1" are equal; with StringComparer, two nulls
            // compare equal and null sorts before any string.
            return NameComparer.Compare(name1, name2) == 0;
        }

        /// <summary>
        /// Name of the server.
        /// </summary>
        public string ServerName
        {
            get
            {
                return serverName;
            }
        }

        /// <summary>
        /// Display name of the server.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // With no display name set, the getter falls back to the server name.
                return string.IsNullOrEmpty(displayName)
                    ? serverName
                    : displayName;
            }
            set
            {
                // A blank value trims to empty, which makes the getter fall back to the server
                // name again.
                displayName = TrimText(value);
            }
        }

        /// <summary>
        /// Connect timeout in seconds.
        /// </summary>
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                this.timeout = value;
            }
        }

        #region XML Serialization

        internal static ServerInfo Create(XmlElement e)
        {
            // GetAttribute returns an empty string for a missing attribute, so an element without
            // Name yields null instead of throwing.
            string name = TrimText(e.GetAttribute("Name"));
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            ServerInfo si = new ServerInfo(name);

            string dsp = TrimText(e.GetAttribute("DisplayName"));
            if (!string.IsNullOrEmpty(dsp))
            {
                si.DisplayName = dsp;
            }

            int timeOut;
            string strTimeout = TrimText(e.GetAttribute("Timeout"));

            // An unparseable or negative Timeout is ignored, and the instance keeps the default
            // timeout.
            if (int.TryParse(strTimeout, out timeOut) && timeOut >= 0)
            {
                si.Timeout = timeOut;
            }
            return si;
        }

        internal void Save(XmlElement e)
        {
            // Old attributes are cleared first, so values from an earlier save do not survive.
            e.Attributes.RemoveAll();
            e.SetAttribute("Name", ServerName);

            // Because of the getter fallback, an unset display name equals ServerName and is never
            // written.
            if (NameComparer.Compare(ServerName, DisplayName) != 0)
            {
                e.SetAttribute("DisplayName", DisplayName);
            }

            if (CurrentSession.DEFAULT_TIMEOUT != Timeout)
            {
                e.SetAttribute("Timeout", Timeout.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        private static string TrimText(string text)
        {
            return (text == null) ? text : text.Trim();
        }

        public override string ToString()
        {
            return ServerName;
        }
    }

    /// <summary>
    /// Collection of ServerInfo item
    /// </summary>
    public class ServerInfoCollection : System.Collections.ObjectModel.KeyedCollection<string, ServerInfo>
    {
        /// <summary>
        /// Keys compare ignoring case, so adding "SRV1" after "srv1" throws as a duplicate key.
        /// </summary>
        public ServerInfoCollection()
            : base(ServerInfo.NameComparer)
       {
       }

        protected override string GetKeyForItem(ServerInfo item)
        {
            return item.ServerName;
        }

        public ICollection<string> Names
        {
            get
            {
                // KeyedCollection creates its lookup dictionary only on the first add, so an empty
                // collection returns an empty array here.
                return (null == Dictionary) 
                    ? new string[0] 
                    : Dictionary.Keys;
            }
        }

        public bool TryGetValue(string serverName, out ServerInfo si)
        {
            if (Contains(serverName))
            {
                si = this[serverName];
                return true;
            }
            si = null;
            return false;
        }

        public ServerInfo GetOrCreate(string serverName)
        {
            ServerInfo si;
            // A newly created instance is returned to the caller but is not added to the
            // collection.
            return TryGetValue(serverName, out si)
                ? si
                : new ServerInfo(serverName);
        }

        internal void LoadFromFile(string filePath)
        {
            // The collection is cleared before the existence check, so a missing file leaves it
            // empty.
            Clear();

            if (!System.IO.File.Exists(filePath))
            {
                return;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities in the file are not fetched.
                doc.XmlResolver = null;
                doc.Load(filePath);
                foreach (XmlNode node in doc.DocumentElement)
                {
                    ServerInfo si = ServerInfo.Create((XmlElement)node);
                    // When a name appears twice, the first element wins.
                    if ((si != null) && (!Contains(si.ServerName)))
                    {
                        Add(si);
                    }
                }
            }
            catch (XmlException)
            {
            }
        }

        internal void SaveToFile(string filePath)
        {
            string dir = System.IO.Path.GetDirectoryName(filePath);
            if (!System.IO.Directory.Exists(dir))
            {
                // The target directory is created when needed, so saving to a new settings folder
                // succeeds.
                System.IO.Directory.CreateDirectory(dir);
            }

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Servers");
            doc.AppendChild(root);
            foreach (ServerInfo si in this)
            {
                XmlElement e = doc.CreateElement("Server");
                si.Save(e);
                doc.DocumentElement.AppendChild(e);
            }

            try
            {
                doc.Save(filePath);
            }
            catch (XmlException)
            {
            }
        }
    }
}
