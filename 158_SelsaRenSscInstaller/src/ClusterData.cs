using System.Collections.Generic;

namespace SelsaRen.Ssc.Installer
{
    /// <summary>
    ///     Cluster machine data (FCI)
    /// </summary>
    public class ClusterData {
        /// <summary>
        ///     Cluster nodes
        /// </summary>
        public List<string> ClusterNodes { get; set; }
        /// <summary>
        ///     Cluster virtual name
        /// </summary>
        public string ClusterVirtualName { get; set; }
    }
}
