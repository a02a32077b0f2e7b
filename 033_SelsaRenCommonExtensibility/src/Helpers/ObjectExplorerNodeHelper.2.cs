/*
 * Finds which explorer node the user has selected, in SSMS or in the Visual Studio explorers, and
 * turns it into an SQLNode with an EFCurrentSession. GetSelectedNode is the entry point. It
 * records which Visual Studio explorer window is active and handles SSMS nodes through
 * SQLNode.FromSSMSObject. Otherwise it uses GetSelectedNodeFromServerExplorer with
 * GetSessionFromNode, or the last SQL Server Object Explorer selection. FindExplorerNode works the
 * other way: it locates a Server Explorer node by name and type through the connection found by
 * ObjectExplorerConnectionHelper, falling back to type aliases from the lazily built
 * m_mappedSelsaRenTypes table. GetSelectedNodes and getNodeFromChangedNodes read SSMS objects by
 * reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data.Services;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;

using EnvDTE;
using Microsoft.VisualStudio.Data.Interop;
using System.Data.SqlClient;

namespace SelsaRen.Common.Extensibility.Helpers
{
    internal static class ObjectExplorerNodeHelper
    {

        /// <summary>
        /// Maps a type name passed to FindExplorerNode to the store type names tried when a lookup
        /// under that name fails. It is built on the first read of GetMappedSelsaRenTypeList and
        /// never rebuilt.
        /// </summary>
        private static Dictionary<string, string[]> m_mappedSelsaRenTypes = null;

        /// <summary>
        /// Gets current node
        /// </summary>
        /// <param name="serverExplorerHierarchy">IUIHierarchy used for getting selected node</param>
        /// <param name="serviceProvider">Local service provider</param>
        /// <returns>Current node</returns>
        internal static IVsDataExplorerNode GetSelectedNodeFromServerExplorer(UIHierarchy serverExplorerHierarchy, ILocalServiceProvider serviceProvider)
        {
            IVsDataExplorerNode node = null;

            UIHierarchy uiHierarchy = serverExplorerHierarchy;

            IVsDataConnectionsService connectionsService = (IVsDataConnectionsService)serviceProvider.GetServiceLocal(typeof(IVsDataConnectionsService));

            bool found = false;
            // Connections are scanned in index order, and only the first connection holding a
            // matching selection is used.
            for (int i = 0; i < connectionsService.Count; ++i)
            {
                IVsDataExplorerConnection dataExConnection = connectionsService.GetConnectionHierarchy(i) as IVsDataExplorerConnection;
                if (dataExConnection != null && dataExConnection.SelectedNodes.Count > 0)
                {
                    foreach (IVsDataExplorerNode selectedNode in dataExConnection.SelectedNodes)
                    {
                        // A node matches when its Caption equals, ordinal and case-sensitive, the
                        // Name of any selected item of uiHierarchy. The break leaves only this
                        // inner loop, so the remaining selected nodes of the same connection are
                        // still compared and a later match replaces node.
                        foreach (UIHierarchyItem hItem in ((object[])uiHierarchy.SelectedItems))
                        {
                            if (selectedNode.Caption.Equals(hItem.Name))
                            {
                                node = selectedNode;
                                found = true;
                                break;
                            }
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }
            }

            // Null when no selected node matches any selected hierarchy item.
            return node;
        }

        /// <summary>
        /// SQL node
        /// </summary>
        /// <returns>Selected node</returns>
        internal static SelsaRen.Common.Extensibility.Enums.ServerObjectType GetSelectedNodeType(Wrapper wrapper, object ssmsCurrentNode)
        {
            // Outside SSMS no node type is computed, and Unknown is returned.
            if (wrapper.IDE == Wrapper.eIDE.SSMS)
            {
                return SQLNode.SelectedNodeType(ssmsCurrentNode);
            }

            return ServerObjectType.Unknown;
        }

        internal static EFCurrentSession GetSessionFromNode(IVsDataExplorerNode selectedNode, bool needProviderMFA)
        {
            string databaseName = string.Empty;
            // The connection string read by reflection supplies server, credentials and
            // authentication. The database name comes from the separate out value, not from the
            // builder's InitialCatalog.
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(ObjectExplorerConnectionHelper.GetConnectionString(selectedNode.ExplorerConnection.Connection, out databaseName));

            // A session is created only for an open connection; otherwise null is returned. With
            // integrated security, the user name and password are passed as null, so credentials
            // in the string are not carried into the session.
            if (selectedNode.ExplorerConnection.Connection.State == DataConnectionState.Open)
            {
                return new EFCurrentSession(sb.DataSource, databaseName, sb.IntegratedSecurity, sb.IntegratedSecurity ? null : sb.UserID, sb.IntegratedSecurity ? null : sb.Password, sb.Authentication, needProviderMFA);
            }

            return null;
        }
        /// <summary>
        /// Gets current node
        /// </summary>
        /// <param name="dte">DTE</param>
        /// <param name="wrapper">Framework component</param>
        /// <param name="objectExplorer">Wrapper's object explorer</param>
        /// <param name="lastSQLServerSelectionObject">Last selected node for SQL Server OE in VS</param>
        /// <param name="ssmsCurrentNode">Object explorer node</param>
        /// <param name="serviceProvider">Local service provider</param>
        /// <param name="serverExplorerHierarchy">IUIHierarchy used for getting selected node</param>
        /// <returns>Current node</returns>
        internal static SQLNode GetSelectedNode(DTE dte, Wrapper wrapper, ObjectExplorer objectExplorer, object lastSQLServerSelectionObject,
                                                    object ssmsCurrentNode, ILocalServiceProvider serviceProvider, UIHierarchy serverExplorerHierarchy)
        {
            // The active window's ObjectKind is compared with two fixed kind GUIDs to record which
            // Visual Studio explorer is active. For any other window the previously recorded value
            // is kept, and it decides the branch taken below.
            if (dte.ActiveWindow.ObjectKind == "{74946827-37A0-11D2-A273-00C04F8EF4FF}")
            {
                objectExplorer.WrapperOwner.ActiveVsObjectExplorer = VsObjectExplorer.ServerExplorer;
            }
            else if (dte.ActiveWindow.ObjectKind == "{FBCAE063-E2C0-4AB1-A516-996EA3DAFB72}")
            {
                objectExplorer.WrapperOwner.ActiveVsObjectExplorer = VsObjectExplorer.SQLServerObjectExplorer;
            }

            // In SSMS the node is built from ssmsCurrentNode. An exception here is only logged,
            // after which control falls through to the Visual Studio branches below.
            if (wrapper.IDE == Wrapper.eIDE.SSMS)
            {
                try
                {
                    if (ssmsCurrentNode != null)
                    {
                        EFCurrentSession session = null;
                        SQLNode sqlNode = SQLNode.FromSSMSObject(ssmsCurrentNode, session, objectExplorer, null);
                        
                            // For Active Directory interactive sign-in, the node's session
                            // receives the client id and redirect URL configured on the wrapper.
                            if (sqlNode.Session.Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
                            {
                                sqlNode.Session.Session.AzureInteractive.ClientId = wrapper.AzureInteractiveClientId;
                                sqlNode.Session.Session.AzureInteractive.RedirectUrl = wrapper.AzureInteractiveRedirectUrl;
                            }
                        
                        return sqlNode;
                    }
                    else
                    {
                        //Unsupported OE instance
                        return null;
                    }
                }
                catch (Exception exception)
                {
                    ExtensibilityLogger.Instance.Exception(exception);
                }
            }

            try
            {
                // needProviderMFA is true when the wrapper version is below 16; for example, 15
                // gives true and 16 gives false.
                bool needProviderMFA = wrapper.Version < 16;

                // A Server Explorer selection is resolved by matching captions against the UI
                // hierarchy, and then a session is built from the node's connection. That session
                // is null when the connection is not open.
                if (objectExplorer.WrapperOwner.ActiveVsObjectExplorer == VsObjectExplorer.ServerExplorer)
                {
                    IVsDataExplorerNode selectedNode = GetSelectedNodeFromServerExplorer(serverExplorerHierarchy, serviceProvider);

                    if (selectedNode == null)
                    {
                        return null;
                    }

                    EFCurrentSession session = GetSessionFromNode(selectedNode, needProviderMFA);

                    return SQLNode.FromVSObject(selectedNode, session);
                }

                // The SQL Server Object Explorer path relies on the selection object saved by the
                // caller. Without one, or with another explorer active, null is returned.
                if (objectExplorer.WrapperOwner.ActiveVsObjectExplorer == VsObjectExplorer.SQLServerObjectExplorer &&
                     lastSQLServerSelectionObject != null)
                {
                    return SQLNode.FromVSServObject(lastSQLServerSelectionObject, needProviderMFA);
                }

                return null;
            }
            catch (Exception exception)
            {
                // Exceptions in the Visual Studio branches are logged and reported as null.
                ExtensibilityLogger.Instance.Exception(exception);

                return null;
            }
        }

        /// <summary>
        /// Method for getting sqlNode array of changed nodes
        /// </summary>
        /// <param name="args">EventArgs</param>
        /// <returns>Array of SQLNodes</returns>
        internal static List<SQLNode> getNodeFromChangedNodes(Object args, ObjectExplorer objectExplorer)
        {
            // Returns an empty list when args has no ChangedNodes property or its value is not
            // enumerable. Each element is converted with FromSSMSObject and added in enumeration
            // order, whatever that call returns.
            List<SQLNode> nodes = new List<SQLNode>();

            PropertyInfo prInfo = args.GetType().GetProperty("ChangedNodes");
            if (prInfo != null)
            {
                IEnumerable ssmsNodes = prInfo.GetValue(args, null) as IEnumerable;
                if (ssmsNodes != null)
                {
                    foreach (Object ssmsNode in ssmsNodes)
                    {
                        SQLNode n = SQLNode.FromSSMSObject(ssmsNode, null, objectExplorer, null);
                        nodes.Add(n);
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Find IVsDataExplorerNode from parameters
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="parentName">Parent name (optional)</param>
        /// <param name="schema">Schema id (optional)</param>
        /// <param name="type">Type</param>
        /// <param name="currentSession">Current session</param>
        /// <param name="serviceProvider">Local service provider</param>
        /// <returns>IVsDataExplorerNode</returns>
        internal static IVsDataExplorerNode FindExplorerNode(string name, string parentName, string schema, string type, EFCurrentSession currentSession, ILocalServiceProvider serviceProvider)
        {
            // Without a Server Explorer connection matching the session's server and database,
            // nothing is searched and null is returned.
            IVsDataExplorerConnection con = ObjectExplorerConnectionHelper.GetDataExplorerConnection(currentSession, serviceProvider);

            if (con != null)
            {
                Dictionary<string, string[]> dictionary = GetMappedSelsaRenTypeList;

                string typeToFind = type;
                string ordering = null;
                IVsDataObject nodeObject = null;

                try
                {
                    // The object is first looked up under the given type name, using the store's
                    // default ordering for that type to build the restriction values; any
                    // exception counts as not found.
                    ordering = con.ConnectionNode.Object.Store.GetDefaultOrdering(typeToFind);
                    if (ordering != null)
                    {
                        nodeObject = con.ConnectionNode.Object.Store.GetObject(typeToFind, ObjectExplorerHelper.GetDefaultOrdering(ordering, name, schema, parentName, currentSession));
                    }
                }
                catch (Exception)
                {
                    ordering = null;
                    nodeObject = null;
                }

                // When the direct lookup fails, each alias listed for the type is tried in order
                // until one yields an object. For example, type "Column" tries IndexColumn,
                // ViewIndexColumn, ViewColumn, StoredProcedureColumn, then FunctionColumn. An
                // alias with no default ordering, an exception or a null object moves on to the
                // next alias.
                if (ordering == null || nodeObject == null)
                {
                    string[] types = null;
                    // A type with no entry in the table skips the fallback, and nodeObject stays
                    // null, so the check below returns null.
                    if (dictionary.TryGetValue(type, out types))
                    {
                        foreach (string t in types)
                        {
                            typeToFind = t;
                            try
                            {
                                ordering = con.ConnectionNode.Object.Store.GetDefaultOrdering(typeToFind);
                                if (ordering != null)
                                {
                                    nodeObject = con.ConnectionNode.Object.Store.GetObject(typeToFind, ObjectExplorerHelper.GetDefaultOrdering(ordering, name, schema, parentName, currentSession));
                                    if (nodeObject == null)
                                    {
                                        continue;
                                    }
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                                typeToFind = null;
                                nodeObject = null;
                                ordering = null;
                            }
                        }
                    }
                }

                if (nodeObject == null)
                {
                    return null;
                }

                // The tree is then walked from the connection node. branch works as a stack: the
                // last entry's children are scanned, and that entry is removed once its children
                // are done.
                List<IVsDataExplorerNode> branch = new List<IVsDataExplorerNode>();
                branch.Add(con.ConnectionNode);

                bool found = false;
                string idString = ObjectExplorerHelper.GetIdentifierString(nodeObject.Identifier);
                // For a target identifier with three parts, a one-part child whose identifier
                // string occurs inside the target's is pushed and its children are scanned next. A
                // three-part child with an equal string is then returned.
                while (!found && branch.Count > 0)
                {
                    IVsDataExplorerNode node = branch[branch.Count - 1];

                    foreach (IVsDataExplorerNode child in node.Children)
                    {
                        if (child.Object != null)
                        {
                            // Scanning a node's children stops at the first child whose identifier
                            // has more parts than the target's. A child with fewer parts is
                            // descended into only if its identifier string occurs inside the
                            // target's, and a child with the same number of parts is returned only
                            // when the strings are equal.
                            if (child.Object.Identifier.Count > nodeObject.Identifier.Count)
                            {
                                break;
                            }
                            else if (child.Object.Identifier.Count < nodeObject.Identifier.Count)
                            {
                                if (idString.Contains(ObjectExplorerHelper.GetIdentifierString(child.Object.Identifier)))
                                {
                                    branch.Add(child);
                                }
                            }
                            else if (ObjectExplorerHelper.GetIdentifierString(child.Object.Identifier).Equals(idString))
                            {
                                found = true;
                                return child;
                            }
                        }
                        else
                        {
                            // Children without a data object have no identifier to compare, so
                            // they are always pushed and searched.
                            branch.Add(child);
                        }
                    }
                    // Remove drops the first entry equal to node. Children pushed during the scan
                    // stay, so the next pass takes the most recently pushed child.
                    branch.Remove(node);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets mapped SelsaRen types
        /// </summary>
        internal static Dictionary<string, string[]> GetMappedSelsaRenTypeList
        {
            get
            {
                // The table is built on first access, and the same instance is returned
                // afterwards.
                if (m_mappedSelsaRenTypes == null)
                {
                    InitMappedSelsaRenTypeList();
                }
                return m_mappedSelsaRenTypes;
            }
        }
         
        /// <summary>
        /// Initialize mapped SelsaRen types
        /// </summary>
        private static void InitMappedSelsaRenTypeList()
        {
            // Keys are the type names callers pass to FindExplorerNode, and values are store type
            // names tried in the listed order. Role maps only to itself, so its fallback repeats
            // the direct lookup.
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
        /// Gets selected nodes
        /// </summary>
        /// <param name="count">Number of selected nodes</param>
        /// <param name="informationArray">Array of selected nodes</param>
        internal static void GetSelectedNodes(object objectExplorer, out int count, out object[] informationArray)
        {
            // The explorer object's GetSelectedNodes is called by reflection with two out
            // parameters. The invoked method writes them back into the parameters array: the first
            // is read as the count and the second as the node collection.
            MethodInfo MInfo = objectExplorer.GetType().GetMethod("GetSelectedNodes", BindingFlags.Instance | BindingFlags.Public);

            if (MInfo != null)
            {
                object[] parameters = new object[] 
                { 
                    null, 
                    null 
                };

                MInfo.Invoke(objectExplorer, parameters);

                count = (int)parameters[0];

                // informationArray is sized by the reported count and filled from the collection
                // in enumeration order. A null or non-enumerable collection leaves all count slots
                // null.
                informationArray = new object[count];

                IEnumerable arr = parameters[1] as IEnumerable;
                int i = 0;
                if (arr != null)
                {
                    foreach (object currentNode in arr)
                    {
                        informationArray[i++] = currentNode;
                    }
                }

                return;
            }

            // When the explorer object has no public GetSelectedNodes method, the caller gets zero
            // and a null array.
            count = 0;
            informationArray = null;
        }
    }
}
