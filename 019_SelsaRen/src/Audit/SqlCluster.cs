using System;
using System.Management;
using System.Text.RegularExpressions;
using System.Linq;

namespace SelsaRen.Audit
{
    /// <summary>
    /// Helper class for WMI information gathering related to a Windows cluster
    /// </summary>
    public static class SqlCluster
    {
        /// <summary>
        /// Retrieves the name of the cluster node where the SQL Server is running
        /// </summary>
        /// <param name="name">the instance name</param>
        /// <returns>the name of the current node or null if not being able to retrieve this information</returns>
        public static string GetActiveSqlServerNode(InstanceName name)
        {
            try
            {
                // The cluster resource is named "SQL Server" for the default instance and "SQL
                // Server (NAME)" for a named instance. These are compared as WMI reference
                // strings.
                string propertyName = name.IsDefaultInstance ? "MSCluster_Resource.Name=\"SQL Server\"" : String.Format("MSCluster_Resource.Name=\"SQL Server ({0})\"", name.SqlInstanceName);
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\MSCluster", "SELECT * FROM MSCluster_NodeToActiveResource");
                var mgmntObj = searcher.Get().Cast<ManagementObject>().Where(o => o["PartComponent"].ToString().Equals(propertyName, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();

                if (mgmntObj != null)
                {
                    // Node names are matched as word characters or hyphens only, so names with
                    // dots give no match.
                    var match = Regex.Match(mgmntObj["GroupComponent"].ToString(), "MSCluster_Node.Name=\"([\\w-_]+)\"");
                    if (match.Groups.Count > 1)
                    {
                        return match.Groups[1].Value;
                    }
                }
            }
            catch (ManagementException)
            {

            }
            return null;
        }

        /// <summary>
        /// Retrieves true if the current machine name is the active cluster node 
        /// a SQL Server instance is running
        /// </summary>
        /// <param name="name">the instance name</param>
        /// <returns></returns>
        public static bool IsActiveClusterNode(InstanceName name)
        {
            // When the node is unknown the result is null, which gives false.
            return Environment.MachineName.Equals(GetActiveSqlServerNode(name), StringComparison.CurrentCultureIgnoreCase);
        }

    }
}
