/*
 * Finds the database object the user has selected in SSMS, Server Explorer or SQL Server Object
 * Explorer, and builds SQLNode and EFCurrentSession values for it. GetSelectedNode first records
 * which explorer window is active and then picks a branch. SSMS nodes are converted directly.
 * Server Explorer selections are matched by caption against data connection nodes, and their
 * session comes from GetSessionFromNode. FindExplorerNode works in the reverse direction, turning
 * a name, schema, parent and type into a Server Explorer node. It does this through the data
 * store, then a table of fallback type keys, then a search of the explorer tree by identifier.
 * GetSelectedNodes and getNodeFromChangedNodes read SSMS explorer data through reflection.
 */
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using Microsoft.Data.SqlClient;
using Microsoft.VisualStudio.Data.Interop;
using Microsoft.VisualStudio.Data.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using EnvDTE;

namespace SelsaRen.Common.Extensibility.Helpers
{
    internal static class ObjectExplorerNodeHelper
    {
        /// <summary>
        /// For each data connection that has selected nodes, the node caption is compared with the
        /// Name of each item selected in the Server Explorer hierarchy. It returns null when no
        /// caption matches.
        /// </summary>
        internal static IVsDataExplorerNode GetSelectedNodeFromServerExplorer(UIHierarchy serverExplorerHierarchy, ILocalServiceProvider serviceProvider)
        {
            IVsDataExplorerNode selectedNode = null;
            UIHierarchy serverExplorerRootNodes = serverExplorerHierarchy;
            Microsoft.VisualStudio.Data.Interop.IVsDataConnectionsService dataConnectionService = (Microsoft.VisualStudio.Data.Interop.IVsDataConnectionsService)serviceProvider.GetServiceLocal(typeof(Microsoft.VisualStudio.Data.Interop.IVsDataConnectionsService));
            bool found = false;
            for (int i = 0; i < dataConnectionService.Count; i++)
            {
                IVsDataExplorerConnection ec = dataConnectionService.GetConnectionHierarchy(i) as IVsDataExplorerConnection;
                if (ec != null)
                {
                    if (ec.SelectedNodes.Count > 0)
                    {
                        foreach (IVsDataExplorerNode node in ec.SelectedNodes)
                        {
                            // The break here leaves only this inner loop. Within one connection, a
                            // later selected node whose caption also matches replaces an earlier
                            // match.
                            foreach (UIHierarchyItem selectedItem in (Array)serverExplorerRootNodes.SelectedItems)
                            {
                                if (node.Caption.Equals(selectedItem.Name))
                                {
                                    selectedNode = node;
                                    found = true;
                                    break;
                                }
                            }
                        }
                        // The search stops after the first connection that produced a match, so
                        // later connections are never examined.
                        if (found)
                        {
                            break;
                        }
                    }
                }
            }
            return selectedNode;
        }

        /// <summary>
        /// Node types are classified only in SSMS. In any other IDE the result is Unknown.
        /// </summary>
        internal static ServerObjectType GetSelectedNodeType(Wrapper wrapper, object ssmsCurrentNode)
        {
            if (wrapper.IDE == IDE.SSMS)
            {
                return SQLNode.SelectedNodeType(ssmsCurrentNode);
            }

            return ServerObjectType.Unknown;
        }

        /// <summary>
        /// Returns a session only while the node's connection is open, and null otherwise. The
        /// database name comes from the connection's Database property, read by reflection, rather
        /// than from the connection string.
        /// </summary>
        internal static EFCurrentSession GetSessionFromNode(IVsDataExplorerNode selectedNode, bool needProviderMFA)
        {
            string dbName = string.Empty;
            SqlConnectionStringBuilder SqlBuilder = new SqlConnectionStringBuilder(ObjectExplorerConnectionHelper.GetConnectionString(selectedNode.ExplorerConnection.Connection, out dbName));
            if (selectedNode.ExplorerConnection.Connection.State == DataConnectionState.Open)
            {
                // With integrated security, the user ID and password are passed as null so that
                // stored credentials are not carried into a Windows-authenticated session.
                return new EFCurrentSession(SqlBuilder.DataSource, dbName, SqlBuilder.IntegratedSecurity, SqlBuilder.IntegratedSecurity ? null : SqlBuilder.UserID, SqlBuilder.IntegratedSecurity ? null : SqlBuilder.Password, SqlBuilder.Authentication, needProviderMFA);
            }

            return null;
        }

        /// <summary>
        /// The active explorer kind is updated before anything else because the non-SSMS branch
        /// below chooses its path from it. It returns null when nothing selected can be resolved.
        /// </summary>
        internal static SQLNode GetSelectedNode(EnvDTE.DTE dte, Wrapper wrapper, ObjectExplorer objectExplorer, object lastSQLServerSelectionObject, object ssmsCurrentNode, ILocalServiceProvider serviceProvider, UIHierarchy serverExplorerHierarchy)
        {
            #region Update active object explorer

            // The active window's kind is compared against one fixed value for each explorer. A
            // window matching neither leaves the previously recorded explorer unchanged.
            if (((_DTE)dte).ActiveWindow.ObjectKind == "{74946827-37A0-11D2-A273-00C04F8EF4FF}")
            {
                objectExplorer.WrapperOwner.ActiveVsObjectExplorer = VsObjectExplorer.ServerExplorer;
            }
            else if (((_DTE)dte).ActiveWindow.ObjectKind == "{FBCAE063-E2C0-4AB1-A516-996EA3DAFB72}")
            {
                objectExplorer.WrapperOwner.ActiveVsObjectExplorer = VsObjectExplorer.SQLServerObjectExplorer;
            }

            #endregion

            #region IDE = SSMS

            if (wrapper.IDE == IDE.SSMS)
            {
                try
                {
                    if (ssmsCurrentNode != null)
                    {
                        EFCurrentSession cs = null;
                        // No session is passed in, so the session on the returned node is whatever
                        // FromSSMSObject builds for it.
                        SQLNode sqlNode = SQLNode.FromSSMSObject(ssmsCurrentNode, cs, objectExplorer);
                        // Interactive Azure sign-in needs the wrapper's client ID and redirect URL
                        // copied onto the session before it can be used.
                        if (sqlNode.Session.Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
                        {
                            sqlNode.Session.Session.AzureInteractive.ClientId = wrapper.AzureInteractiveClientId;
                            sqlNode.Session.Session.AzureInteractive.RedirectUrl = wrapper.AzureInteractiveRedirectUrl;
                        }
                        return sqlNode;
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    // After an SSMS failure is logged, execution falls through to the
                    // explorer-based selection below instead of returning.
                    ExtensibilityLogger.Instance.Exception(ex);
                }
            }

            #endregion

            #region Normal object explorer selection

            try
            {
                // Wrapper versions below 16 request the provider MFA path. For example, version 15
                // gives true and version 16 gives false.
                bool providerMFA = wrapper.Version < 16;
                if (objectExplorer.WrapperOwner.ActiveVsObjectExplorer == VsObjectExplorer.ServerExplorer)
                {
                    var selectedNode = GetSelectedNodeFromServerExplorer(serverExplorerHierarchy, serviceProvider);

                    if (selectedNode != null)
                    {
                        //Get connection info from the selected node
                        var cs = GetSessionFromNode(selectedNode, providerMFA);

                        // cs is null when the node's connection is not open, and it is passed on
                        // unchanged in that case.
                        SQLNode snode = SQLNode.FromVSObject(selectedNode, cs);
                        // Only the non-SSMS branches record LastSession. The SSMS branch returns
                        // without touching it.
                        wrapper.LastSession = snode.Session;
                        return snode;
                    }

                }
                else if (objectExplorer.WrapperOwner.ActiveVsObjectExplorer == VsObjectExplorer.SQLServerObjectExplorer && lastSQLServerSelectionObject != null)
                {
                    //Selection in SQL server object explorer.. get connection and extract information from the selection
                    SQLNode snode = SQLNode.FromVSServObject(lastSQLServerSelectionObject, providerMFA);

                    wrapper.LastSession = snode.Session;
                    return snode;
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }

            #endregion

            return null;
        }

        /// <summary>
        /// Converts every entry of the event's ChangedNodes collection into a SQLNode with no
        /// preset session, keeping the collection's order. It returns an empty list when the
        /// property is absent or not enumerable.
        /// </summary>
        internal static List<SQLNode> getNodeFromChangedNodes(object args, ObjectExplorer objectExplorer)
        {
            List<SQLNode> list = new List<SQLNode>();
            PropertyInfo propertyInfo = args.GetType().GetProperty("ChangedNodes");
            if (propertyInfo != null)
            {
                IEnumerable nodes = propertyInfo.GetValue(args, null) as IEnumerable;
                if (nodes != null)
                {
                    foreach (object node in nodes)
                    {
                        SQLNode sqlNode = SQLNode.FromSSMSObject(node, (EFCurrentSession)null, objectExplorer);
                        list.Add(sqlNode);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Maps a type name to the store keys tried in order when the name itself fails as a key.
        /// For example, "Column" tries IndexColumn, ViewIndexColumn, ViewColumn,
        /// StoredProcedureColumn and then FunctionColumn. StoredProcedureColumn appears under both
        /// Parameter and Column.
        /// </summary>
        private static void InitMappedSelsaRenTypeList()
        {
            m_mappedSelsaRenTypes = new Dictionary<string, string[]>();
            m_mappedSelsaRenTypes.Add("Role", new string[] { "Role" });
            m_mappedSelsaRenTypes.Add("Assembly", new string[] { "SqlAssembly", "SqlAssemblyFile" });
            m_mappedSelsaRenTypes.Add("DataType", new string[] { "UserDefinedDataType", "UserDefinedType", "UserDefinedTableType" });
            m_mappedSelsaRenTypes.Add("Parameter", new string[] { "StoredProcedureParameter", "StoredProcedureColumn", "StoredProcedureExtProperty" });
            m_mappedSelsaRenTypes.Add("Procedure", new string[] { "StoredProcedure" });
            m_mappedSelsaRenTypes.Add("Trigger", new string[] { "ViewTrigger" });
            m_mappedSelsaRenTypes.Add("Column", new string[] { "IndexColumn", "ViewIndexColumn", "ViewColumn", "StoredProcedureColumn", "FunctionColumn" });
            m_mappedSelsaRenTypes.Add("User defined function", new string[] { "Function" });
            m_mappedSelsaRenTypes.Add("User table", new string[] { "Table" });
        }

        /// <summary>
        /// The table is built on first access and then reused for all later calls.
        /// </summary>
        internal static Dictionary<string, string[]> GetMappedSelsaRenTypeList
        {
            get
            {
                if (m_mappedSelsaRenTypes == null)
                {
                    InitMappedSelsaRenTypeList();
                }

                return m_mappedSelsaRenTypes;
            }
        }

        /// <summary>
        /// Returns null when no Server Explorer connection matches the session, or when no store
        /// object can be found for any candidate key.
        /// </summary>
        internal static IVsDataExplorerNode FindExplorerNode(string name, string parentName, string schema, string type, EFCurrentSession currentSession, ILocalServiceProvider serviceProvider)
        {
            IVsDataExplorerConnection connection = ObjectExplorerConnectionHelper.GetDataExplorerConnection(currentSession, serviceProvider);
            if (connection != null)
            {
                var mappedSelsaRenTypes = GetMappedSelsaRenTypeList;
                string storageKey = type;
                string rule = null;
                IVsDataObject currentNode = null;
                try
                {
                    // The type is first used as the store key itself. Errors thrown by the store
                    // are treated like a missing rule, so the mapped keys below still get tried.
                    rule = connection.ConnectionNode.Object.Store.GetDefaultOrdering(storageKey);
                    if (rule != null)
                    {
                        currentNode = connection.ConnectionNode.Object.Store.GetObject(storageKey, ObjectExplorerHelper.GetDefaultOrdering(rule, name, schema, parentName, currentSession));
                    }
                }
                catch (Exception)
                {
                    rule = null;
                    currentNode = null;
                }
                if (rule == null || currentNode == null)
                {
                    string[] types = null;

                    // Mapped keys are tried in table order, and the first one yielding an object
                    // ends the loop. A key that throws resets the state and moves on to the next.
                    if (mappedSelsaRenTypes.TryGetValue(type, out types))
                    {
                        foreach (var typevalue in types)
                        {
                            storageKey = typevalue;
                            try
                            {
                                rule = connection.ConnectionNode.Object.Store.GetDefaultOrdering(storageKey);
                                if (rule != null)
                                {
                                    currentNode = connection.ConnectionNode.Object.Store.GetObject(storageKey, ObjectExplorerHelper.GetDefaultOrdering(rule, name, schema, parentName, currentSession));
                                    if (currentNode != null)
                                    {
                                        break;
                                    }
                                }
                               
                            }
                            catch (Exception)
                            {
                                storageKey = null;
                                currentNode = null;
                                rule = null;
                            }
                        }
                    }
                }
                if (currentNode == null)
                {
                    return null;
                }
                // The tree is walked from the connection node by comparing each child's identifier
                // string with the target's. Children with fewer parts whose string occurs within
                // the target string are ancestors and get expanded. A child with the same number
                // of parts and an equal string is the result.
                List<IVsDataExplorerNode> queue = new List<IVsDataExplorerNode>();
                queue.Add(connection.ConnectionNode);
                bool found = false;
                var sqlIdentifier = ObjectExplorerHelper.GetIdentifierString(currentNode.Identifier);
                while (!found && queue.Count > 0)
                {
                    // The node at the end of the list is expanded next. Children appended during
                    // one expansion are therefore visited last-added first, giving a depth-first
                    // order.
                    IVsDataExplorerNode node = queue[queue.Count - 1];
                    foreach (IVsDataExplorerNode child in node.Children)
                    {
                        if (child.Object != null)
                        {
                            // A child with more identifier parts than the target stops the scan of
                            // this node's remaining children.
                            if (child.Object.Identifier.Count > currentNode.Identifier.Count)
                            {
                                break;
                            }
                            // For example, with a target of three parts, a two-part child whose
                            // string occurs within the target's string is queued. A two-part child
                            // whose string does not occur is skipped.
                            if (child.Object.Identifier.Count < currentNode.Identifier.Count)
                            {
                                string identifier = ObjectExplorerHelper.GetIdentifierString(child.Object.Identifier);
                                if (sqlIdentifier.Contains(identifier))
                                {
                                    queue.Add(child);
                                    continue;
                                }
                                continue;
                            }
                            if (!ObjectExplorerHelper.GetIdentifierString(child.Object.Identifier).Equals(sqlIdentifier))
                            {
                                continue;
                            }
                            found = true;
                            return child;

                        }
                        // Children with no data object carry no identifier to compare, so they are
                        // queued and searched below.
                        queue.Add(child);
                    }
                    // The expanded node is removed by value because children may now sit after it
                    // in the list.
                    queue.Remove(node);
                }
            }
            return null;
        }

        /// <summary>
        /// Invokes the explorer's public GetSelectedNodes method through reflection. It returns
        /// count 0 and a null array when no such method exists.
        /// </summary>
        internal static void GetSelectedNodes(object objectExplorer, out int count, out object[] informationArray)
        {
            MethodInfo methodInfo = objectExplorer.GetType().GetMethod("GetSelectedNodes", BindingFlags.Instance | BindingFlags.Public);
            if (methodInfo != null)
            {
                object[] parameters = new object[2];
                // The method's two out parameters are written back into this array by Invoke, so
                // the count and the node collection are read from it afterwards.
                methodInfo.Invoke(objectExplorer, parameters);
                count = (int)parameters[0];
                informationArray = new object[count];
                IEnumerable nodes = parameters[1] as IEnumerable;
                int i = 0;
                if (nodes != null)
                {
                    foreach (var node in nodes)
                    {
                        informationArray[i++] = node;
                    }
                }
                return;
            }
            count = 0;
            informationArray = null;
        }

        /// <summary>
        /// Stays null until GetMappedSelsaRenTypeList is first read.
        /// </summary>
        private static Dictionary<string, string[]> m_mappedSelsaRenTypes;
    }
}
