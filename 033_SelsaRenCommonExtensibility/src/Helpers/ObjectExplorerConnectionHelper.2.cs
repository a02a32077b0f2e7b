/*
 * Pulls connection details out of the IDE's explorer objects by reflection, looking up each member
 * it reads by its string name. GetConnectionString and getSqlConnection turn a single explorer
 * object into a connection string or a connection string builder. GetDataExplorerConnection
 * matches an EFCurrentSession against the connections registered with the data connections
 * service. GetConnectedServers walks the root nodes of the Object Explorer tree and builds an
 * EFCurrentSession for each connection it accepts. It also stores the last seen server version in
 * m_serverVersion, which ServerVersion reads, so ServerVersion needs an earlier
 * GetConnectedServers call that found a version.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Extensibility.Utils;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.VisualStudio.Data.Interop;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Contains helper methods for Object Explorer connection
    /// </summary>
    static class ObjectExplorerConnectionHelper
    {
        /// <summary>
        /// SQL Server version
        /// </summary>
        private static object m_serverVersion = null;

        /// <summary>
        /// Returns connection string and database name for given connection
        /// </summary>
        /// <param name="obj">Object Explorer connection</param>
        /// <param name="databaseName">Database name</param>
        /// <returns>Connection string</returns>
        internal static string GetConnectionString(object obj, out string databaseName)
        {
            // databaseName is cleared first so that every return path, including null input and
            // caught exceptions, leaves the out value set.
            databaseName = null;

            if (obj == null)
            {
                return null;
            }

            string connectionString = null;

            try
            {
                // The lookup follows a fixed chain: the non-public _fields of obj, then its public
                // connectionSupport field, then the _connection field declared on that object's
                // base type. Any missing member or null value along the chain leaves the result
                // null.
                FieldInfo fieldInfo = obj.GetType().GetField("_fields", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fieldInfo != null)
                {
                    object _fields = fieldInfo.GetValue(obj);
                    if (_fields != null)
                    {
                        fieldInfo = _fields.GetType().GetField("connectionSupport", BindingFlags.Instance | BindingFlags.Public);
                        if (fieldInfo != null)
                        {
                            _fields = fieldInfo.GetValue(_fields);
                            if (_fields != null)
                            {
                                // _connection is searched on BaseType because GetField with
                                // NonPublic does not return private fields declared on a base
                                // class of the runtime type.
                                fieldInfo = _fields.GetType().BaseType.GetField("_connection", BindingFlags.NonPublic | BindingFlags.Instance);
                                if (fieldInfo != null)
                                {
                                    _fields = fieldInfo.GetValue(_fields);
                                    if (_fields != null)
                                    {
                                        // The database name is read separately from the connection
                                        // string, so databaseName can be set even when no
                                        // connection string is found.
                                        PropertyInfo prInfo = _fields.GetType().GetProperty("Database", BindingFlags.Public | BindingFlags.Instance);
                                        if (prInfo != null)
                                        {
                                            object dbNameObj = prInfo.GetValue(_fields, null);
                                            if (dbNameObj != null)
                                            {
                                                databaseName = dbNameObj as string;
                                            }
                                        }

                                        // The private _connectionString field is preferred, and
                                        // the public ConnectionString property is tried only when
                                        // that field does not exist. If the field exists but holds
                                        // null, the property is not consulted.
                                        fieldInfo = _fields.GetType().GetField("_connectionString", BindingFlags.NonPublic | BindingFlags.Instance);
                                        if (fieldInfo != null)
                                        {
                                            _fields = fieldInfo.GetValue(_fields);
                                            if (_fields != null)
                                            {
                                                connectionString = _fields as string;
                                            }
                                        }
                                        else
                                        {
                                            prInfo = _fields.GetType().GetProperty("ConnectionString", BindingFlags.Public | BindingFlags.Instance);
                                            if (prInfo != null)
                                            {
                                                _fields = prInfo.GetValue(_fields, null);
                                                if (_fields != null)
                                                {
                                                    connectionString = _fields as string;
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
            catch (Exception exception)
            {
                // A reflection failure is logged and whatever was gathered so far is returned, so
                // a caller may get a database name together with a null connection string.
                ExtensibilityLogger.Instance.Exception(exception);
            }

            return connectionString;
        }

        /// <summary>
        /// Returns Sql Connection string
        /// </summary>
        /// <param name="item">Connection</param>
        /// <returns>Sql Connectionstring</returns>
        internal static SqlConnectionStringBuilder getSqlConnection(object item)
        {
            try
            {
                // The display item from ObjectExplorerHelper is preferred; when it is null, the
                // original item is inspected directly.
                object displayItem = ObjectExplorerHelper.getDisplayItems(item);
                if (displayItem == null)
                {
                    displayItem = item;
                }

                if (displayItem != null)
                {
                    PropertyInfo prInfo = displayItem.GetType().GetProperty("Connection");
                    if (prInfo != null)
                    {
                        // The public Connection property is cast with as, so a value of any other
                        // type gives null rather than an exception.
                        return prInfo.GetValue(displayItem, null) as SqlConnectionStringBuilder;
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the helper or from the property getter are logged and turned
                // into a null result.
                ExtensibilityLogger.Instance.Exception(exception);
            }
            return null;
        }


        /// <summary>
        /// Gets default data connection
        /// </summary>
        /// <param name="cs">Current session</param>
        /// <param name="serviceProvider">Local service provider</param>
        /// <returns>Data connection</returns>
        internal static IVsDataExplorerConnection GetDataExplorerConnection(EFCurrentSession cs, ILocalServiceProvider serviceProvider)
        {
            // Connection hierarchies registered with the data connections service are scanned in
            // index order. The first one whose display string names the session's server and
            // database is returned.
            IVsDataConnectionsService connectionsService = (IVsDataConnectionsService)serviceProvider.GetServiceLocal(typeof(IVsDataConnectionsService));

            int count = connectionsService.Count;

            for (int i = 0; i < count; ++i)
            {
                IVsDataExplorerConnection dataExConnection = connectionsService.GetConnectionHierarchy(i) as IVsDataExplorerConnection;
                if (dataExConnection != null)
                {
                    SqlConnectionStringBuilder connectionString;
                    try
                    {
                        // A display string that SqlConnectionStringBuilder cannot parse throws
                        // ArgumentException, and that connection is skipped; other exceptions
                        // reach the caller.
                        connectionString = new SqlConnectionStringBuilder(dataExConnection.Connection.DisplayConnectionString);
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    // string.Equals here is ordinal and case-sensitive. A session for server "srv"
                    // and database "Sales" matches "Data Source=srv;Initial Catalog=Sales" but not
                    // "Data Source=SRV;Initial Catalog=Sales".
                    if (cs.Session.ServerName.Equals(connectionString.DataSource) && cs.Session.DatabaseName.Equals(connectionString.InitialCatalog))
                    {
                        return dataExConnection;
                    }
                }
            }

            // Null when no connection matches or when the service holds no connections.
            return null;
        }

        /// <summary>
        /// Returns list of EFCurrentSession objects for all Object Explorer connections
        /// </summary>
        /// <param name="oe">Wrapper's Object Explorer</param>
        /// <returns>Connections</returns>
        internal static List<EFCurrentSession> GetConnectedServers(ObjectExplorer oe)
        {
            try
            {
                List<EFCurrentSession> sessions = new List<EFCurrentSession>();

                // An existing but empty tree gives null rather than an empty list, and so does a
                // missing tree at the end, so callers must handle null.
                TreeView treeView = oe.GetObjectExplorerView();
                if (treeView != null && treeView.Nodes.Count == 0)
                {
                    return null;
                }

                if (treeView != null)
                {
                    // Only the top-level nodes are visited; deeper nodes are never inspected, and
                    // each root yields at most one session.
                    foreach (TreeNode node in treeView.Nodes)
                    {
                        PropertyInfo prInfo = node.GetType().GetProperty("ContainedItem");
                        FieldInfo fiInfo = null;
                        // When there is no public ContainedItem property, both a non-public
                        // containedItem field and a non-public containedItem property are looked
                        // up; the property wins if both exist.
                        if (prInfo == null)
                        {
                            fiInfo = node.GetType().GetField("containedItem", BindingFlags.Instance | BindingFlags.NonPublic);
                            prInfo = node.GetType().GetProperty("containedItem", BindingFlags.Instance | BindingFlags.NonPublic);
                        }

                        if (prInfo != null || fiInfo != null)
                        {
                            object item = null;
                            if (prInfo != null)
                            {
                                item = prInfo.GetValue(node, null);
                            }
                            else
                            {
                                item = fiInfo.GetValue(node);
                            }

                            if (item != null)
                            {
                                // The chain item.Context.Connection is followed by name, and a
                                // missing member or null value at any step skips this node without
                                // error.
                                PropertyInfo contextProperty = item.GetType().GetProperty("Context");
                                if (contextProperty != null)
                                {
                                    object context = contextProperty.GetValue(item, null);
                                    if (context != null)
                                    {
                                        PropertyInfo connectionProperty = context.GetType().GetProperty("Connection");
                                        if (connectionProperty != null)
                                        {
                                            object connection = connectionProperty.GetValue(context, null);
                                            if (connection != null)
                                            {
                                                PropertyInfo serverConnectionProperty = connection.GetType().GetProperty("ServerConnection");
                                                PropertyInfo serverTypeProperty = connection.GetType().GetProperty("ServerType");
                                                // Connections whose ServerType text is ReportServer,
                                                // Olap or IntegrationServer are skipped. A
                                                // connection without a ServerType property is kept.
                                                if(serverTypeProperty != null)
                                                {
                                                    object serverType = serverTypeProperty.GetValue(connection, null);
                                                    if(serverType.ToString() == "ReportServer" ||
                                                        serverType.ToString() == "Olap" || 
                                                        serverType.ToString() == "IntegrationServer")
                                                    {
                                                        continue;
                                                    }
                                                }

                                                if (serverConnectionProperty != null)
                                                {
                                                    object serverConn = serverConnectionProperty.GetValue(connection, null);
                                                    if (serverConn != null)
                                                    {
                                                        PropertyInfo serverVersionPropInfo = serverConn.GetType().GetProperty("ServerVersion");
                                                        if (serverVersionPropInfo != null)
                                                        {
                                                            object serverVersion = serverVersionPropInfo.GetValue(serverConn, null);
                                                            // The version object is stored and logged whenever
                                                            // it is a different reference from the one held, so
                                                            // reading the same object again does not log again.
                                                            if (serverVersion != null && serverVersion != m_serverVersion)
                                                            {
                                                                m_serverVersion = serverVersion;
                                                                ExtensibilityLogger.Instance.Info("SQL Server version: " + serverVersion.ToString());
                                                            }
                                                        }
                                                    }
                                                }

                                                // needProviderMFA is true whenever the host is not
                                                // SSMS; for SSMS it is true only when the version
                                                // number is below 2019.
                                                bool needProviderMFA = oe.WrapperOwner.IDE != Wrapper.eIDE.SSMS || oe.WrapperOwner.Version < 2019;
                                                EFCurrentSession session = new EFCurrentSession(connection, needProviderMFA);

                                                // A non-null AccessToken on the connection switches
                                                // the session to ActiveDirectoryInteractive,
                                                // replacing the authentication method held in the
                                                // session.
                                                object accessToken = ReflectionHelper.GetProperty(connection, "AccessToken", null, null);
                                                if (accessToken != null)
                                                {
                                                    session.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryInteractive;
                                                }

                                                sessions.Add(session);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return sessions;
                }
                return null;
            }
            catch (Exception exception)
            {
                // An exception discards the sessions collected so far, so the caller gets null
                // rather than a partial list.
                ExtensibilityLogger.Instance.Exception(exception);
                return null;
            }
        }

        /// <summary>
        /// Reads the Major property of the stored version object by reflection and parses its text
        /// as an int; for example, a Major of 15 gives 15. GetConnectedServers must have stored a
        /// version first, because while m_serverVersion is null this getter throws and nothing here
        /// catches it.
        /// </summary>
        internal static int ServerVersion
        {
            get
            {
                return int.Parse(m_serverVersion.GetType().GetProperty("Major").GetValue(m_serverVersion).ToString());
            }
        }
    }
}
