using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.Settings
{
    /// <summary>
    /// The servers the user connected to, most recent first, kept in the shared settings folder
    /// (the same "DisplayedServers.xml" the shared settings keep their servers in).
    /// </summary>
    public class ServerInfo2Collection : Collection<ServerInfo2>
    {
        internal static string ServerListFile
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    SelsaRen.Rebranding.CompanyInfo.COMPANY_NAME), "Common"), "DisplayedServers.xml");
            }
        }

        /// <summary>
        /// Reads the saved list; with ignoreErrors a file that can't be read gives the entries read so far.
        /// </summary>
        public static ServerInfo2Collection LoadServerList(bool ignoreErrors)
        {
            var servers = new ServerInfo2Collection();
            if (!File.Exists(ServerListFile))
                return servers;

            try
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(ServerListFile);
                foreach (XmlNode node in doc.DocumentElement)
                {
                    var element = node as XmlElement;
                    ServerInfo2 info = element == null ? null : ServerInfo2.FromXmlElement(element);
                    if (info != null && !servers.Contains(info))
                        servers.Add(info);
                }
            }
            catch (Exception)
            {
                if (!ignoreErrors)
                    throw;
            }
            return servers;
        }

        public void SaveServerList()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ServerListFile));
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Servers");
            doc.AppendChild(root);
            foreach (ServerInfo2 info in this)
            {
                XmlElement e = doc.CreateElement("Server");
                info.Save(e);
                root.AppendChild(e);
            }
            doc.Save(ServerListFile);
        }

        /// <summary>
        /// The entry of this server name, or a new entry that is not yet in the list.
        /// </summary>
        public ServerInfo2 GetOrCreate(string serverName)
        {
            foreach (ServerInfo2 info in this)
            {
                if (ServerInfo.NameComparer.Compare(info.ServerName, serverName) == 0)
                    return info;
            }
            return new ServerInfo2(serverName);
        }

        /// <summary>
        /// Puts the entry first, taking it out of its old place.
        /// </summary>
        public void AddToTop(ServerInfo2 info)
        {
            Remove(info);
            Insert(0, info);
        }
    }
}
