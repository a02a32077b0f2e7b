/*
 * Holds the registered server instances and their folders in Servers.dat, in the same machine-wide
 * folder that SchedulerList uses. The file holds XmlSerializer output encrypted with StringCipher.
 * Unlike SchedulerList, the singleton is filled from disk the first time Instance is read, and a
 * missing or unreadable file gives an empty list. Save writes the whole object back, and all
 * errors are only logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Discover.UI;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Helpers;
using SelsaRen.Discover.UI.Properties;

namespace SelsaRen.Discover.UI
{
    public class ServerList
    {
        private static readonly string m_serversDir =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                $"SelsaRen{Path.DirectorySeparatorChar}SelsaRenDiscover");

        private static readonly string m_serversFile = Path.Combine(m_serversDir, "Servers.dat");
        private const string PASSPHRASE = "PASSPHRASE_PLACEHOLDER";

        /// <summary>
        /// Reading Instance for the first time runs the static Load once; later changes to the file
        /// are not picked up by Instance.
        /// </summary>
        private static readonly Lazy<ServerList>
            lazy = new Lazy<ServerList>(() => Load());

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; it also gives a missing file
        /// empty, non-null lists.
        /// </summary>
        public ServerList()
        {
            RegisteredInstances = new List<ServerInstance>();
            ServersFolders = new List<string>();
        }

        public static ServerList Instance => lazy.Value;

        public List<ServerInstance> RegisteredInstances { get; set; }

        public List<string> ServersFolders { get; set; }

        /// <summary>
        /// Returns a new object rather than filling an existing one. A missing file or any decrypt
        /// or parse failure gives an empty ServerList after a logged warning.
        /// </summary>
        public static ServerList Load()
        {
            try
            {
                if (!File.Exists(m_serversFile))
                    return new ServerList();

                using (var reader = new StringReader(StringCipher.Decrypt(File.ReadAllBytes(m_serversFile), PASSPHRASE)))
                {
                    var xml = new XmlSerializer(typeof(ServerList));

                    return (ServerList) xml.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(SelsaRen.Discover.UI.Properties.Resources.CannotLoadServerListExceptionMessage, ex);
                return new ServerList();
            }
        }

        /// <summary>
        /// Creates the folder if needed, then serializes, encrypts and overwrites the file. No
        /// exception escapes, and there is no success flag.
        /// </summary>
        public void Save()
        {
            try
            {
                var dir = Path.GetDirectoryName(m_serversFile);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                var sb = new StringBuilder();
                using (var writer = new StringWriter(sb))
                {
                    var xml = new XmlSerializer(typeof(ServerList));
                    xml.Serialize(writer, this);

                    var encrypted = StringCipher.Encrypt(sb.ToString(), PASSPHRASE);
                    File.WriteAllBytes(m_serversFile, encrypted);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(SelsaRen.Discover.UI.Properties.Resources.CannotSaveServerListExceptionMessage, ex);
            }
        }
    }
}
