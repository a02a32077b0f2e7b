/*
 * Lists the servers connected in Object Explorer. It walks the root nodes of the TreeView, asks
 * each one for INodeInformation, and turns their connections into ServerObject values with
 * normalized names. The private chain GetConnectedServersInfos, GetConnectedServers, GetServers
 * logs any failure and turns it into null, and GetServers then turns null into an empty list.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.Common;
using System.Collections.Generic;
using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Ssms;
using SelsaRen.UnitTest.Ssms.SsmsLibrary;

namespace SelsaRen.UnitTest.Ssms.WrapperClasses
{
    class ServersWrapper
    {
        internal List<ServerObject> GetServers()
        {
            var servers = GetConnectedServers();

            if (servers == null)
                return new List<ServerObject>();

            // Only the server name is normalized to the machine name; the connection string is
            // passed on unchanged.
            return servers.Select(conn => new ServerObject(Utility.FormatServerName(conn.ServerName), conn.ConnectionString)).ToList();
        }

        internal string GetServerNodeName(string name)
        {
            try
            {
                var infos = GetConnectedServersInfos();
                if (infos == null)
                    return null;

                // Compares against the raw, unnormalized ServerName, exactly and case-sensitively.
                // It returns the first matching node's display name, or null when none matches.
                return infos.ToList().
                    Where(i => i.Connection.ServerName.Equals(name)).
                        Select(i => i.Name).
                            FirstOrDefault();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("ServersWrapper::GetConnectedServers: ", ex);
                return null;
            }
        }

        internal void NewConnection()
        {
            // Throws if the explorer service is unavailable, since the null result is used
            // directly.
            ObjectExplorerHelper.GetObjectExplorerService().NewConnection();
        }

        private IEnumerable<SqlOlapConnectionInfoBase> GetConnectedServers()
        {
            try
            {
                var infos = GetConnectedServersInfos();

                if (infos == null)
                    return null;

                // ToList runs the projection inside the try, so a failure is logged here rather
                // than surfacing later in the caller.
                return infos.Select(infoNode => infoNode.Connection).ToList();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("ServersWrapper::GetConnectedServers: ", ex);
                return null;
            }
        }

        private IEnumerable<INodeInformation> GetConnectedServersInfos()
        {
            try
            {
                List<INodeInformation> returned = new List<INodeInformation>();
                TreeView oeTreeview = ObjectExplorerHelper.GetTreeView();
                
                if (oeTreeview == null)
                    return null;

                foreach (var rootNode in oeTreeview.Nodes)
                {
                    // Root nodes that do not implement IServiceProvider, or that give no
                    // INodeInformation, are skipped.
                    var serviceProvider = rootNode as IServiceProvider;

                    if (serviceProvider == null)
                        continue;

                    var info = serviceProvider.GetService(typeof(INodeInformation)) as INodeInformation;

                    if (info != null)
                        returned.Add(info);
                }

                return returned;
            }

            catch (Exception ex)
            {
                LogHelper.LogException("ServersWrapper::GetConnectedServersInfos: ", ex);
                return null;
            }
        }
    }
}
