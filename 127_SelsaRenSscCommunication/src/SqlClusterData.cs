/*
 * Data contract that describes a SQL cluster as a HostInfo for the cluster name plus an optional
 * list of HostInfo nodes. The string constructor takes addresses from the machine part of the
 * name, and the HostInfo constructor builds its entries from the HostInfo objects it is given.
 * Both constructors leave ClusterNodes null when no nodes are passed, and EmitDefaultValue = false
 * leaves null members out of the serialized form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SelsaRen.Ssc.Communication
{ 
    [DataContract]
    public class SqlClusterData
    {
        public SqlClusterData()
        {
        }

        public SqlClusterData(string clusterName, List<string> nodes = null)
        {
            ClusterName = new HostInfo() {HostName = clusterName, HostAddresses = new List<string>()};

            // For "SRV01\INST", HostName keeps the full "SRV01\INST" while the addresses come from
            // a HostInfo built from "SRV01" only.
            var hostInfo = new HostInfo(clusterName.Split('\\').FirstOrDefault());

            foreach (var hostIpAddress in hostInfo.HostAddresses)
            {
                ClusterName.HostAddresses.Add(hostIpAddress);
            }
            
            if (nodes != null)
            {
                ClusterNodes = new List<HostInfo>();

                foreach (var clusterNode in nodes)
                {
                    ClusterNodes.Add(new HostInfo(clusterNode));
                }
            }
        }

        public SqlClusterData(HostInfo clusterName, List<HostInfo> nodes = null)
        {
            ClusterName = new HostInfo(clusterName);

            if (nodes == null)
            {
                return;
            }

            ClusterNodes = new List<HostInfo>();

            foreach (var clusterNode in nodes)
            {
                ClusterNodes.Add(new HostInfo(clusterNode));
            }
        }

        /// <summary>
        /// SQL cluster name
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public HostInfo ClusterName { get; set; }
        /// <summary>
        /// SQL cluster nodes
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<HostInfo> ClusterNodes { get; set; }
    }
}
