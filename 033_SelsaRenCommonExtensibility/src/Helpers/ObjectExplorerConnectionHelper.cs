/*
 * Pulls SQL connection details out of IDE explorer objects by reading their non-public fields and
 * properties through reflection, since none of these objects are used through their compiled types
 * here. GetConnectionString walks a fixed chain of members down to a connection's database name
 * and connection string, and getSqlConnection reads a node's Connection property.
 * GetDataExplorerConnection goes the other way, matching a session's server and database against
 * the IDE's registered data connections. GetConnectedServers turns each root node of the Object
 * Explorer tree into an EFCurrentSession. It also caches the server version object in the static
 * m_serverVersion, which ServerVersion later reads. Most failures are logged and return null
 * rather than throwing.
 */
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;
using Microsoft.Data.SqlClient;
using Microsoft.VisualStudio.Data.Services;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility.Helpers
{
    internal static class ObjectExplorerConnectionHelper
    {
        /// <summary>
        /// Walks the chain _fields, connectionSupport, _connection, and then either
        /// _connectionString or ConnectionString. A null or missing link at any step stops the walk
        /// and returns null. The database name is read before the connection string, so a caller
        /// can get databaseName set even when the connection string itself comes back null.
        /// </summary>
        internal static string GetConnectionString(object obj, out string databaseName)
        {
            // Set first so that every early return and every failed lookup leaves the out
            // parameter null rather than unassigned.
            databaseName = null;
            if (obj == null)
            {
                return null;
            }
            string connectionString = null;
            try
            {
                FieldInfo fieldInfo = obj.GetType().GetField("_fields", BindingFlags.Instance | BindingFlags.NonPublic);
                if (fieldInfo != null)
                {
                    obj = fieldInfo.GetValue(obj);
                    if (obj != null)
                    {
                        fieldInfo = obj.GetType().GetField("connectionSupport", BindingFlags.Instance | BindingFlags.Public);
                        if (fieldInfo != null)
                        {
                            obj = fieldInfo.GetValue(obj);
                            if (obj != null)
                            {
                                // The lookup targets BaseType because reflection with NonPublic on
                                // a derived type does not return private fields declared on its
                                // base class. Calling GetField on the object's own type would miss
                                // _connection.
                                fieldInfo = obj.GetType().BaseType.GetField("_connection", BindingFlags.Instance | BindingFlags.NonPublic);
                                if (fieldInfo != null)
                                {
                                    obj = fieldInfo.GetValue(obj);
                                    if (obj != null)
                                    {
                                        PropertyInfo propertyInfo = obj.GetType().GetProperty("Database", BindingFlags.Instance | BindingFlags.Public);
                                        if (propertyInfo != null)
                                        {
                                            object dbName = propertyInfo.GetValue(obj, null);
                                            if (dbName != null)
                                            {
                                                databaseName = dbName as string;
                                            }
                                        }
                                        // The private field is preferred, and the public
                                        // ConnectionString property is consulted only when no such
                                        // field exists on the connection's type.
                                        fieldInfo = obj.GetType().GetField("_connectionString", BindingFlags.Instance | BindingFlags.NonPublic);
                                        if (fieldInfo != null)
                                        {
                                            obj = fieldInfo.GetValue(obj);
                                            if (obj != null)
                                            {
                                                connectionString = obj as string;
                                            }
                                        }
                                        else
                                        {
                                            propertyInfo = obj.GetType().GetProperty("ConnectionString", BindingFlags.Instance | BindingFlags.Public);
                                            if (propertyInfo != null)
                                            {
                                                obj = propertyInfo.GetValue(obj, null);
                                                if (obj != null)
                                                {
                                                    connectionString = obj as string;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reflection errors are logged and swallowed. The method then returns whatever
                // connectionString held at that point, which is null unless the final assignment
                // had already run.
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return connectionString;
        }

        /// <summary>
        /// Uses the display item resolved for the node when there is one, and otherwise the node
        /// itself. It reads that object's Connection property and returns a new
        /// Microsoft.Data.SqlClient builder, or null when there is no such property or the read
        /// fails.
        /// </summary>
        internal static SqlConnectionStringBuilder getSqlConnection(object item)
        {
            try
            {
                object oeItem = ObjectExplorerHelper.getDisplayItems(item);
                if (oeItem == null)
                {
                    oeItem = item;
                }

                if (oeItem != null)
                {
                    PropertyInfo propertyInfo = oeItem.GetType().GetProperty("Connection");
                    if (propertyInfo != null)
                    {
                        // The property value is expected to be a System.Data.SqlClient builder.
                        // Its connection string is copied into a Microsoft.Data.SqlClient builder,
                        // so callers only deal with the newer type. A value of any other type
                        // becomes null under the "as" cast. Reading ConnectionString then throws,
                        // and the catch below logs it and returns null.
                        return new SqlConnectionStringBuilder((propertyInfo.GetValue(oeItem, null) as System.Data.SqlClient.SqlConnectionStringBuilder).ConnectionString);
                    }
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return null;
        }

        /// <summary>
        /// Scans the registered data connections in index order and returns the first one whose
        /// server and database equal the session's. It returns null when none match. The service is
        /// cast directly, so a missing service surfaces as an exception to the caller rather than a
        /// null result.
        /// </summary>
        internal static IVsDataExplorerConnection GetDataExplorerConnection(EFCurrentSession cs, ILocalServiceProvider serviceProvider)
        {
            Microsoft.VisualStudio.Data.Interop.IVsDataConnectionsService dataConnectionService = (Microsoft.VisualStudio.Data.Interop.IVsDataConnectionsService)serviceProvider.GetServiceLocal(typeof(Microsoft.VisualStudio.Data.Interop.IVsDataConnectionsService));
            for (int i = 0; i < dataConnectionService.Count; i++)
            {
                IVsDataExplorerConnection ec = dataConnectionService.GetConnectionHierarchy(i) as IVsDataExplorerConnection;
                if (ec != null)
                {
                    SqlConnectionStringBuilder connBuilder;
                    try
                    {
                        // A display string the builder cannot parse throws ArgumentException. That
                        // connection is skipped instead of ending the whole search.
                        connBuilder = new SqlConnectionStringBuilder(ec.Connection.DisplayConnectionString);
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    // string.Equals is ordinal and case-sensitive. For example, a session server
                    // "srv\\inst" with database "Sales" matches "Data Source=srv\\inst;Initial
                    // Catalog=Sales", but not "Data Source=SRV\\inst;Initial Catalog=Sales".
                    if ((cs.Session.ServerName.Equals(connBuilder.DataSource)) && (cs.Session.DatabaseName.Equals(connBuilder.InitialCatalog)))
                    {
                        return ec;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when the tree view is unavailable, when it has no root nodes, or when an
        /// exception occurs. It returns a possibly empty list when roots exist but none yield a
        /// usable connection. Each root's contained item leads through Context and Connection to
        /// the connection info used to build a session.
        /// </summary>
        internal static List<EFCurrentSession> GetConnectedServers(ObjectExplorer oe)
        {
            try
            {
                List<EFCurrentSession> list = new List<EFCurrentSession>();
                TreeView treeView = oe.GetObjectExplorerView();
                if ((treeView != null) && (treeView.Nodes.Count == 0))
                {
                    return null;
                }
                if (treeView != null)
                {
                    foreach (object obj in treeView.Nodes)
                    {
                        TreeNode objectExplorerNode = (TreeNode)obj;
                        Type type = objectExplorerNode.GetType();
                        // The public ContainedItem property is tried first. Only when it is absent
                        // are a non-public containedItem field and a non-public containedItem
                        // property looked up, and the property wins when both exist.
                        PropertyInfo propertyInfo = type.GetProperty("ContainedItem");
                        FieldInfo fieldInfo = null;
                        if (propertyInfo == null)
                        {
                            fieldInfo = type.GetField("containedItem", BindingFlags.Instance | BindingFlags.NonPublic);
                            propertyInfo = type.GetProperty("containedItem", BindingFlags.Instance | BindingFlags.NonPublic);
                        }
                        if ((propertyInfo != null) || (fieldInfo != null))
                        {
                            object ocx = null;
                            if (propertyInfo != null)
                            {
                                ocx = propertyInfo.GetValue(objectExplorerNode, null);
                            }
                            else
                            {
                                ocx = fieldInfo.GetValue(objectExplorerNode);
                            }
                            if (ocx != null)
                            {
                                propertyInfo = ocx.GetType().GetProperty("Context");
                                if (propertyInfo != null)
                                {
                                    object contextVal = propertyInfo.GetValue(ocx, null);
                                    if (contextVal != null)
                                    {
                                        propertyInfo = contextVal.GetType().GetProperty("Connection");
                                        if (propertyInfo != null)
                                        {
                                            object connectionInfoVal = propertyInfo.GetValue(contextVal, null);
                                            if (connectionInfoVal != null)
                                            {
                                                PropertyInfo serverConnProp = connectionInfoVal.GetType().GetProperty("ServerConnection");
                                                PropertyInfo serverTypeProp = connectionInfoVal.GetType().GetProperty("ServerType");
                                                if (serverTypeProp != null)
                                                {
                                                    object serverTypeValue = serverTypeProp.GetValue(connectionInfoVal, null);
                                                    // Connections whose ServerType text is ReportServer,
                                                    // Olap or IntegrationServer are skipped, so only the
                                                    // remaining server types become sessions.
                                                    if (serverTypeValue.ToString() == "ReportServer" || serverTypeValue.ToString() == "Olap" || serverTypeValue.ToString() == "IntegrationServer")
                                                        continue;
                                                }
                                                if (serverConnProp != null)
                                                {
                                                    object serverConnPropVal = serverConnProp.GetValue(connectionInfoVal, null);
                                                    if (serverConnPropVal != null)
                                                    {
                                                        PropertyInfo serverVersionProp = serverConnPropVal.GetType().GetProperty("ServerVersion");
                                                        if (serverVersionProp != null)
                                                        {
                                                            object serverVersionValue = serverVersionProp.GetValue(serverConnPropVal, null);
                                                            // The version object is stored and logged only when
                                                            // it is not the exact object already cached, which
                                                            // is a reference comparison. With several roots, the
                                                            // cache ends up holding the last differing version
                                                            // seen in tree order.
                                                            if ((serverVersionValue != null) && (serverVersionValue != m_serverVersion))
                                                            {
                                                                m_serverVersion = serverVersionValue;
                                                                ExtensibilityLogger.Instance.Info("SQL Server version: " + serverVersionValue.ToString());
                                                            }
                                                        }
                                                    }
                                                }
                                                // providerMFA is false only for SSMS at version 2019
                                                // or later. For example, SSMS at version 2019 gives
                                                // false, SSMS below 2019 gives true, and any other
                                                // IDE gives true whatever its version.
                                                bool providerMFA = oe.WrapperOwner.IDE != IDE.SSMS || oe.WrapperOwner.Version < 2019;
                                                EFCurrentSession cs = new EFCurrentSession(connectionInfoVal, providerMFA);
                                                // A non-null AccessToken on the connection info
                                                // marks the session as Active Directory interactive,
                                                // overriding whatever method the session constructor
                                                // chose.
                                                if (ReflectionHelper.GetProperty(connectionInfoVal, "AccessToken", null, null) != null)
                                                {
                                                    cs.Session.AuthenticationMethod = Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive;
                                                }
                                                list.Add(cs);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return list;
                }
                return null;
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
                // Any failure discards the sessions gathered so far and yields null, the same
                // result as an empty tree.
                return null;
            }
        }

        /// <summary>
        /// Requires GetConnectedServers to have cached a version object first, because reading
        /// Major from a null cache throws. The Major value is converted through its text, so a
        /// version object with Major 15 yields 15.
        /// </summary>
        internal static int ServerVersion
        {
            get
            {
                return Int32.Parse(m_serverVersion.GetType().GetProperty("Major").GetValue(m_serverVersion).ToString());
            }
        }
        /// <summary>
        /// Shared by GetConnectedServers, which writes it, and ServerVersion, which reads it.
        /// </summary>
        private static object m_serverVersion;
    }
}
