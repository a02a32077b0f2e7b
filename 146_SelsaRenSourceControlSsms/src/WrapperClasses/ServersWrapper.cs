/*
 * Builds the list of servers connected in SSMS Object Explorer and stores it as session records in
 * the application options. The root tree nodes are read through reflection, one connection is kept
 * per server name, and each is turned into a CurrentSession. When the tree cannot be read or is
 * empty, the stored sessions are left as they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Db;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    internal class ServersWrapper
    {
        internal void GetListOfServers()
        {
            var connectedServersToLocalhost = GetConnectedServers();

            if (connectedServersToLocalhost == null)
            {
                return;
            }

            // Names are normalized with FormatServerName and compared ignoring case. Two
            // connections whose formatted names differ only in case become one entry, keeping the
            // first in tree order. The whole dictionary is replaced on each call.
            ApplicationOptions.Instance.Internal.SourceControlInternal.SrvCurrentSessions = connectedServersToLocalhost
                .GroupBy(connection => Utility.FormatServerName(connection.ServerName, true), StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => ConvertOlapToCs(g.First()), StringComparer.OrdinalIgnoreCase);
        }

        private IEnumerable<SqlOlapConnectionInfoBase> GetConnectedServers()
        {
            try
            {
                List<SqlOlapConnectionInfoBase> connectedServers = new List<SqlOlapConnectionInfoBase>();
                IObjectExplorerService objectExplorerService = SsmsCommandTarget.GetObjectExplorerService();

                // Different version of VIM has different field names
                FieldInfo fi = null;
                if (objectExplorerService != null)
                {
                    // The tree is a non-public field, so it is read through reflection; the second
                    // field name is tried only when the first is not found.
                    fi = objectExplorerService.GetType().GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
                }
                if (fi == null)
                {
                    fi = objectExplorerService.GetType().GetField("objectExplorerTree", BindingFlags.Instance | BindingFlags.NonPublic);
                }
                // Any exception on this path, including a field that was not found, is caught
                // below, logged and turned into a null result.
                TreeView treeView = fi.GetValue(objectExplorerService) as TreeView;

                if (treeView != null && treeView.Nodes.Count == 0)
                {
                    return null;
                }
                if (treeView == null)
                {
                    return null;
                }

                foreach (TreeNode node in treeView.Nodes)
                {
                    // Only root nodes are visited, and those without INodeInformation are skipped.
                    INodeInformation nodeInformation = (node as IServiceProvider)?.GetService(typeof(INodeInformation)) as INodeInformation;

                    if (nodeInformation != null)
                    {
                        INodeContext context = nodeInformation;
                        connectedServers.Add(context.Connection);
                    }
                }

                return connectedServers;
            }
            catch (Exception ex)
            {
                SelsaRen.SourceControl.SC.LogHelper.LogException("ServersWrapper::GetConnectedServers: ", ex);
                return null;
            }
        }

        private CurrentSession ConvertOlapToCs(SqlOlapConnectionInfoBase olap)
        {
            if (olap == null)
            {
                return null;
            }

            // Credentials are carried only for SQL authentication; with integrated security, user
            // name and password are null.
            return new CurrentSession(olap.ServerName, olap.DatabaseName, olap.UseIntegratedSecurity, olap.UseIntegratedSecurity ? null : olap.UserName, olap.UseIntegratedSecurity ? null : olap.Password);
        }

    }
}
