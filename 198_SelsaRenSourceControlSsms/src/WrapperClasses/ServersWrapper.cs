using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Wrapper around all the glory of the servers
    /// </summary>
    internal class ServersWrapper
    {
        #region static
        /// <summary>
        /// Get the list of servers
        /// </summary>
        internal void GetListOfServers()
        {
            // Null means the tree could not be read or was empty, and the previous session list is
            // left unchanged.
            var oles = GetConnectedServers();
            if (oles == null)
                return;

            // Connections are grouped by server name first, since keys can repeat, e.g. "." and the
            // machine name both mapping to the same server; the first connection of each is kept.
            ApplicationOptions.Instance.Internal.SourceControlInternal.SrvCurrentSessions =
                oles.GroupBy(connection => { 
                    // ObjCSlnExplorer::GetServers returns server name with a dot '.' as the prefix. This is not a useful server name, especially for HMTL reports.
                    string dummyString = connection.ServerName;
                    // Example: ".\SQLEXPRESS" on machine PC1 becomes "PC1\SQLEXPRESS".
                    if (dummyString.StartsWith("."))
                    {
                        string toRemove = dummyString.Remove(0, 1);
                        dummyString = string.Format("{0}{1}", Environment.MachineName, toRemove);
                    }
                    return dummyString;
                }).ToDictionary(group => group.Key, group => ConvertOlapToCs(group.First()));
        }

        /// <summary>
        /// Gets connected servers.
        /// </summary>
        /// <returns>Servers connected in Object Explorer</returns>
        private IEnumerable<SqlOlapConnectionInfoBase> GetConnectedServers()
        {
            try
            {
                // Create the return set
                var returnSet = new List<SqlOlapConnectionInfoBase>();

                // Get Object Explorer service
                var oes = ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService)) as IObjectExplorerService;
                FieldInfo field = null;

                if (oes != null)
                {
                    // The tree is a private field whose name differs between studio versions, so
                    // both names are tried through reflection.
                    field = oes.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);
                }

                if (field == null)
                {
                    // If the service is null this line throws; the catch logs it and returns null.
                    field = oes.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);
                }

                var objectExplorerTree = field.GetValue(oes) as TreeView;

                // Check if object explorer tree is empty.
                if (objectExplorerTree != null && objectExplorerTree.Nodes.Count == 0)
                {
                    return null;
                }

                // Do nothing if object explorer tree doesn't exist.
                if (objectExplorerTree == null)
                {
                    return null;
                }

                // Look up all the nodes in the tree
                foreach (TreeNode node in objectExplorerTree.Nodes)
                {
                    var iProvider = node as IServiceProvider;

                    if (iProvider != null)
                    {
                        var info = iProvider.GetService(typeof(INodeInformation)) as INodeInformation;
                        if (info != null)
                        {
                            // Each top-level node is a server; its connection is collected.
                            var context = (INodeContext)info;
                            returnSet.Add(context.Connection);
                        }
                    }
                }
                
                return returnSet;
            }
            catch(Exception ex)
            {
                LogHelper.LogException("ServersWrapper::GetConnectedServers: ", ex);
            }
            return null;
        }

        private CurrentSession ConvertOlapToCs(SqlOlapConnectionInfoBase olap)
        {
            if (olap == null)
            {
                return null;
            }
            // ObjCSlnExplorer::GetServers returns server name with a dot '.' as the prefix. This is not a useful server name, especially for HMTL reports.
            string serverName = olap.ServerName;
            if (serverName.StartsWith("."))
            {
                string toRemove = serverName.Remove(0, 1);
                serverName = string.Format("{0}{1}", Environment.MachineName, toRemove);
            }

            // Credentials are kept only for SQL authentication; integrated security stores null
            // user and password.
            var session = new CurrentSession(serverName, olap.DatabaseName, olap.UseIntegratedSecurity,
                olap.UseIntegratedSecurity ? null : olap.UserName, olap.UseIntegratedSecurity ? null : olap.Password);
            return session;
        }
        #endregion
    }
}
