/*
 * Holds one database's server, connection, snapshot file and graph display settings, which
 * DependencyExplorerWrapper.Initialize serializes to a file.
 */
using SelsaRen.Common.DependencyExplorer.Model.Types;

namespace SelsaRen.Common.DependencyExplorer.Integration
{
    public class DatabaseInfo
    {
        public string Database { get; set; }
        public LayoutType DependencyLayout { get; set; }
        public DependencyDisplayType DependencyType { get; set; }
        public int GraphicDependencyScale { get; set; }
        public int MaxChildrenDepthLevel { get; set; }
        public string Server { get; set; }
        public string SnapshotFileName { get; set; }
        public string SqlConnection { get; set; }
        public bool UseShortNames { get; set; }

        /// <summary>
        /// Uses case-sensitive ordinal string comparison, and a null Server or Database throws.
        /// </summary>
        public bool Equals(string serverName, string databaseName) => Server.Equals(serverName) && Database.Equals(databaseName);
    }
}
