// The linking wizard's recent source control connections (newest first, one per source control type and protocol),
// kept as JSON beside the options.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public class RecentConnections
    {
        private static RecentConnections s_instance;

        public static string FilePath = Path.Combine(FileUtility.DefaultApplicationAppDataFolder, "RecentConnections.json");

        public static RecentConnections Instance => s_instance ?? (s_instance = Load());

        public List<SourceControlConnectionInfo> Connections { get; set; } = new List<SourceControlConnectionInfo>();

        public void Update(SourceControlConnectionInfo connection)
        {
            Connections.RemoveAll(c => c.SourceControlType == connection.SourceControlType && c.Protocol == connection.Protocol);
            // kept without its password: the file is plain JSON (the link's own options keep it encrypted)
            var recent = JsonConvert.DeserializeObject<SourceControlConnectionInfo>(JsonConvert.SerializeObject(connection));
            recent.Password = null;
            recent.Passphrase = null;
            Connections.Insert(0, recent);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        private static RecentConnections Load()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<RecentConnections>(File.ReadAllText(FilePath)) : new RecentConnections();
        }
    }
}
