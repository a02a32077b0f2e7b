using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Settings;
using SelsaRen.Common.Misc;
using System;
using System.IO;
using System.Xml;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.MsSQL.UI.Classes
{
    public class MsSQLStoredConnections : BaseStoredConnections<MsSQLConnectionInfo>
    {
        /// <summary>
        /// The name of the now obsolete connection storage file
        /// </summary>
        private const string LEGACY_SERVER_LIST_FILENAME = "ServerList.xml";

        /// <summary>
        /// The name of the connection storage file
        /// </summary>
        private const string MSSQL_CONNECTION_LIST_FILENAME = "MsSqlConnectionList.xml";

        /// <summary>
        /// Gets the name of the connection storage file (with the full path)
        /// </summary>
        protected override string ConnectionListFile => Path.Combine(CommonSettings.CommonFolderPath, MSSQL_CONNECTION_LIST_FILENAME);

        /// <summary>
        /// Holds the singleton instance of the class
        /// </summary>
        private static readonly Lazy<MsSQLStoredConnections> s_instance = new Lazy<MsSQLStoredConnections>(() => { return new MsSQLStoredConnections(); });

        /// <summary>
        /// Gets the singleton instance of the class
        /// </summary>
        public static MsSQLStoredConnections Instance => s_instance.Value;

        /// <summary>
        /// Tries to load the connections from the now obsolete file format
        /// </summary>
        /// <returns>true if the legacy file exists (an import from it was attempted), otherwise false</returns>
        public bool LoadFromLegacyFile()
        {
            string legacyFile = Path.Combine(CommonSettings.CommonFolderPath, LEGACY_SERVER_LIST_FILENAME);

            if(!File.Exists(legacyFile))
            {
                return false;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                // Leaving no resolver means external DTDs and entities in the legacy file are not
                // fetched while parsing.
                doc.XmlResolver = null;
                doc.Load(legacyFile);

                foreach(XmlElement connectionElem in doc.DocumentElement)
                {
                    // A bad element is only logged, so the remaining connections are still
                    // imported.
                    try
                    {
                        MsSQLConnectionInfo ci = FromXmlElement(connectionElem);

                        if(ci == null)
                        {
                            continue;
                        }

                        // The indexer overwrites rather than adds, so a later element with the
                        // same name replaces an earlier one.
                        m_sessions[ci.ConnectionName] = ci;
                    }
                    catch(Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }

                // Saving before deleting means that if Save throws, the legacy file stays on disk
                // and the import is retried on the next load.
                Save();

                //we have converted the old connection file format to the new one in the above code - time to get rid of it (to avoid loading duplicate connections next time)
                File.Delete(legacyFile); 
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }

            // This returns true even when reading, saving or deleting the legacy file failed, so
            // Load skips the current list for this load as well.
            return true;
        }

        /// <summary>
        /// Loads the stored connections
        /// </summary>
        protected override void Load()
        {
            // The list is cleared first so a reload never mixes old entries with newly read ones.
            m_sessions.Clear();

            // Any existing legacy file takes precedence, and the current list is not read at all
            // on that load.
            if(LoadFromLegacyFile()) //try to import from the old connection file (if exists), and if not, fall back to the standard logic
            {
                return; //imported the legacy connections, so no need to look for the new ones
            }

            base.Load();
        }

        /// <summary>
        /// Creates a connection info instance from an XmlElement instance
        /// </summary>
        /// <param name="e">The XmlElement object holding the connection info data</param>
        /// <returns>An instance of MsSQLConnectionInfo class</returns>
        private static MsSQLConnectionInfo FromXmlElement(XmlElement e)
        {
            // Trimming first means a whitespace-only name counts as empty.
            string name = e.GetAttribute("Name").Trim();

            if(string.IsNullOrEmpty(name)) //without the connection name, the XML node is useless
            {
                return null;
            }

            MsSQLConnectionInfo ci = new MsSQLConnectionInfo
            {
                ServerName = name
            };

            // An absent or unparsable attribute gives an empty or invalid string, so TryParse
            // fails and the default stays; negative values are rejected by uint.
            if(uint.TryParse(e.GetAttribute("ConnectionTimeout").Trim(), out uint timeout))
            {
                ci.Timeout = timeout;
            }

            if(uint.TryParse(e.GetAttribute("ExecutionTimeout").Trim(), out uint execTimeout))
            {
                ci.ExecutionTimeout = execTimeout;
            }

            if(bool.TryParse(e.GetAttribute("Encrypt").Trim(), out bool encrypt))
            {
                ci.Encrypt = encrypt;
            }

            return ci;
        }
    }
}
