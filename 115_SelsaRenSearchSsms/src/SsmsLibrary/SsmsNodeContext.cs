/*
 * Captures a snapshot of one Object Explorer node when constructed: server, database, schema, name
 * and type from its navigation path, plus the connection's version, credentials and connection
 * string. The constructor builds a path string, adding a Folder segment for folder nodes that
 * share their parent's context. It hands that string to NodeContextParser and walks the parsed
 * segments in order, so later segments overwrite earlier values. Two lookup tables map node type
 * names and folder names to SqlObjClass values, returning SOC_Server for anything unrecognized.
 * IsSystemObject and GetTreeNode query the live node again through the stored service provider
 * instead of the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// Encapsulates the properties belonging to the Ssms node that was linked to the owning Menu item
    /// </summary>
    public class SsmsNodeContext : IMappedObject
    {
        private readonly string m_server;
        private readonly string m_database;
        private readonly string m_schema;
        private readonly string m_nodeName;
        /// <summary>
        /// Type name of the last parsed segment, such as Folder for a folder node or Table for a
        /// table.
        /// </summary>
        private readonly string m_nodeType;
        private readonly string m_serverVersion;
        private readonly string m_userName;
        private readonly string m_password;
        /// <summary>
        /// These connection values are copied once in the constructor; later changes to the node's
        /// connection are not reflected here.
        /// </summary>
        private readonly bool m_integratedSecurity;
        private readonly string m_connectionString;
        private readonly string m_fullContext;
        private readonly IServiceProvider m_serviceProvider;
        /// <summary>
        /// SOC_Server serves as the value for servers, databases, folders and any unrecognized
        /// type. On its own, it does not show that the node is a server.
        /// </summary>
        private readonly SqlObjClass m_objectClass;
        /// <summary>
        /// The Type attribute of a parsed Folder segment; only IsSystemObjectsFolder reads it.
        /// </summary>
        private readonly string m_queryHint;

        /// <summary>
        /// Constructs the instance of SsmsNodeContext that will contain
        /// informations pertinent to the Database node that triggered it
        /// </summary>
        /// <param name="node">the Database node that triggered our call</param>
        public SsmsNodeContext(INodeInformation node)
        {
            // The node itself becomes the service provider that IsSystemObject and GetTreeNode
            // query later.
            m_serviceProvider = node;

            // Determines the current navigation node.
            string fullNavigationContext = GetNavigationContext(node);
            NodeContextParser parser = new NodeContextParser();
            List<NodeContext> data = null;
            try
            {
                // A parse failure is swallowed and leaves data null. In that case only the
                // connection fields are set; every path-derived field stays null and the object
                // class keeps its default.
                data = parser.Parse(fullNavigationContext);
            }
            catch (Exception)
            {
            }

            // Gets the connectionInfo to connect to the database.
            Microsoft.SqlServer.Management.Common.SqlOlapConnectionInfoBase conn = node.Connection;
            if (data != null)
            {
                // Segments are handled in order, and each may overwrite earlier ones. For parsed
                // segments Server S, Database D and Table Orders with Schema dbo, the result is
                // server S, database D, schema dbo, name Orders, type Table and class SOC_Table.
                foreach (NodeContext context in data)
                {
                    m_nodeType = context.NodeTypeName;
                    switch (context.NodeTypeName)
                    {
                        case "Server":
                            m_server = context["Name"];
                            m_objectClass = SqlObjClass.SOC_Server;
                            continue;

                        case "Database":
                            m_database = context["Name"];
                            m_objectClass = SqlObjClass.SOC_Server;
                            continue;

                        case "Folder":
                            // The folder's Type attribute is kept as the query hint, and its name
                            // becomes the node name. That name is what IsObjectGroupFolder and
                            // GetObjectClassFromFolderName compare.
                            m_queryHint = context["Type"];
                            m_objectClass = SqlObjClass.SOC_Server;
                            m_nodeName = context["Name"];
                            continue;

                        default:
                            // An unrecognized type maps to SOC_Server and leaves schema and name
                            // as earlier segments set them. For example, a Column segment after a
                            // table keeps the table's name and schema but takes type Column and
                            // class SOC_Server.
                            m_objectClass = GetObjectClassFromNodeType(context.NodeTypeName);
                            if (SqlObjClass.SOC_Server != m_objectClass)
                            {
                                // The schema is copied only when present, so a segment without one
                                // keeps the schema of an earlier segment.
                                if (!String.IsNullOrEmpty(context["Schema"]))
                                {
                                    m_schema = context["Schema"];
                                }
                                m_nodeName = context["Name"];
                            }
                            break;
                    }
                }
            }

            // A null server version stays null rather than being turned into a string.
            m_serverVersion = null == conn.ServerVersion ? null : conn.ServerVersion.ToString();
            m_userName = conn.UserName;
            m_password = conn.Password;
            m_integratedSecurity = conn.UseIntegratedSecurity;
            m_connectionString = conn.ConnectionString;

            m_fullContext = fullNavigationContext;
        }

        /// <summary>
        /// The name of server that owns the handled node
        /// </summary>
        public string Server
        {
            get
            {
                return m_server;
            }
        }

        /// <summary>
        /// The name of database in question
        /// </summary>
        public string Database
        {
            get
            {
                return m_database;
            }
        }

        /// <summary>
        /// The name of schema (if applicable)
        /// </summary>
        public string Schema
        {
            get
            {
                return m_schema;
            }
        }

        /// <summary>
        /// The name of database node
        /// </summary>
        public string NodeName
        {
            get
            {
                return m_nodeName;
            }
        }

        /// <summary>
        /// Returns the same field as NodeName.
        /// </summary>
        public string Name
        {
            get
            {
                return m_nodeName;
            }
        }

        public string NodeType
        {
            get
            {
                return m_nodeType;
            }
        }

        /// <summary>
        /// Holds the version of the server the handled node belongs to
        /// </summary>
        public string ServerVersion
        {
            get
            {
                return m_serverVersion;
            }
        }

        /// <summary>
        /// The username used to connect to the sql server
        /// </summary>
        public string UserName
        {
            get
            {
                return m_userName;
            }
        }

        /// <summary>
        /// The password used to connect to the sql server
        /// </summary>
        public string Password
        {
            get
            {
                return m_password;
            }
        }

        /// <summary>
        /// Determines is IntegratedSecurity enabled or not
        /// </summary>
        public bool IntegratedSecurity
        {
            get
            {
                return m_integratedSecurity;
            }
        }

        /// <summary>
        /// The connection string used to connect to the server
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return m_connectionString;
            }
        }

        /// <summary>
        /// The SSMS resolved hierarchy context information that points to the actual node that triggered this call
        /// </summary>
        /// <example>
        /// Context: Server[@Name='SERVER01'] /Database[@Name='AdvWork'] /UserTable[@Name='FK_Address_StateProvince'] /Column[@Name = 'StateProvinceID']
        /// </example>
        public string FullContext
        {
            get
            {
                return m_fullContext;
            }
        }

        public SqlObjClass ObjectType
        {
            get
            {
                return m_objectClass;
            }
        }

        public bool IsSystemObjectsFolder
        {
            get
            {
                // Only folder nodes qualify. A folder counts as a system-objects folder when its
                // query hint contains the IsSystemObject filter or its name begins with System.
                if ("Folder" != m_nodeType)
                {
                    return false;
                }

                if ((m_queryHint != null) && m_queryHint.Contains("[@IsSystemObject"))
                {
                    return true;
                }

                if (m_nodeName != null && m_nodeName.StartsWith("System"))
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsSystemObject
        {
            get
            {
                // Asks the live node rather than the snapshot. An object counts as a system object
                // when its parent's QueryHint contains the IsSystemObject filter; a missing
                // service, a missing parent or a parent without that hint gives false.
                INodeInformation nodeInformation = m_serviceProvider.GetService(typeof(INodeInformation)) as INodeInformation;
                if (nodeInformation != null)
                {
                    INodeInformation parent = nodeInformation.Parent;
                    if (parent != null)
                    {
                        string hint = parent["QueryHint"] as string;
                        return hint != null && hint.Contains("[@IsSystemObject");
                    }
                }
                return false;
            }
        }

        public IServiceProvider ServiceProvider
        {
            get
            {
                return m_serviceProvider;
            }
        }

        public bool IsObjectGroupFolder
        {
            get
            {
                // Without a database in the path, no node counts as a group folder. Otherwise, the
                // node name must be one of the four names below.
                if (string.IsNullOrEmpty(this.Database))
                {
                    return false;
                }
                switch (this.m_nodeName)
                {
                    case "UserProgrammability":
                    case "ServiceBroker":
                    case "StorageNew":
                    case "DatabaseSecurity":
                        return true;
                }
                return false;
            }
        }

        public TreeNode GetTreeNode()
        {
            INavigableItem navigableItem = m_serviceProvider.GetService(typeof(INavigableItem)) as INavigableItem;
            if (navigableItem != null)
            {
                // The navigable item's Tag is expected to hold a weak reference to the tree node.
                // If the tree node has been collected, or the tag holds something else, null is
                // returned.
                WeakReference weakRef = navigableItem.Tag as WeakReference;
                if (weakRef != null && weakRef.IsAlive)
                {
                    // Target can still become null after IsAlive is checked, in which case this
                    // also returns null.
                    return weakRef.Target as TreeNode;
                }
            }

            return null;
        }

        public SqlObjClass GetObjectClassFromFolderName()
        {
            // Non-folder nodes fall back to SOC_Server, the same value returned for unknown folder
            // names.
            if ("Folder" == m_nodeType)
            {
                return GetObjectClassFromFolderName(m_nodeName);
            }
            else
            {
                return SqlObjClass.SOC_Server;
            }
        }

        /// <summary>
        /// Returns the context to be used to re-navigate to the selected object explorer node.
        /// </summary>
        /// <param name="nodeInfo">The selected object explorer node.</param>
        /// <returns></returns>
        private static string GetNavigationContext(INodeInformation nodeInfo)
        {
            string queryContext = nodeInfo.Context;

            // If the current node is a folder then we check to see If the node context is the
            // same as the parent folder, if it is then we need to add the folder properties
            // to the query context so the navigation service can find the applicable folder
            // object
            if (null == nodeInfo.Parent || nodeInfo.Context != nodeInfo.Parent.Context)
            {
                // Return query context as is
                return queryContext;
            }

            // Get the name of the folder
            string name = nodeInfo["UniqueName"] as string;
            // UniqueName is preferred, with the display name as the fallback when UniqueName is
            // missing or empty.
            if (string.IsNullOrEmpty(name))
            {
                name = nodeInfo.Name;
            }

            // Get the query hint for the folder nodes
            string queryHint = nodeInfo["QueryHint"] as string;
            // Example: with context Server[@Name='S']/Database[@Name='D'] and name Tables, this
            // returns Server[@Name='S']/Database[@Name='D']/Folder[@Name='Tables']. When a query
            // hint exists, an "and @Type='...'" clause follows the name instead.
            if (string.IsNullOrEmpty(queryHint))
            {
                // Return query context without folder type property
                return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}']", nodeInfo.Context, EscapeString(name));
            }

            // Return query context with the folder type property
            return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}' and @Type='{2}']", nodeInfo.Context, EscapeString(name), EscapeString(queryHint));
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted attribute of the path:
        /// O'Neil becomes O''Neil. A null argument throws when the loop starts.
        /// </summary>
        private static string EscapeString(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char ch in text)
            {
                result.Append(ch);
                if ('\'' == ch)
                {
                    result.Append(ch);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Determines the object class based on a given node type
        /// </summary>
        /// <param name="nodeType">Node type to get object class from</param>
        /// <returns>Object class based on given node type</returns>
        private static SqlObjClass GetObjectClassFromNodeType(string nodeType)
        {
            // Maps path segment type names to object classes. The ServiceBroker-prefixed forms map
            // to the same class as the bare names; anything else, including Folder and Column,
            // yields SOC_Server.
            switch (nodeType)
            {
                case "ApplicationRole":
                    return SqlObjClass.SOC_ApplicationRole;
                case "AsymmetricKey":
                    return SqlObjClass.SOC_AsymmetricKey;
                case "Certificate":
                    return SqlObjClass.SOC_Certificate;
                case "DdlTrigger":
                    return SqlObjClass.SOC_DdlTrigger;
                case "Default":
                    return SqlObjClass.SOC_Default;
                case "FullTextCatalog":
                    return SqlObjClass.SOC_FullTextCatalog;
                case "FullTextStopList":
                    return SqlObjClass.SOC_FullTextStopList;
                case "PartitionScheme":
                    return SqlObjClass.SOC_PartitionScheme;
                case "PartitionFunction":
                    return SqlObjClass.SOC_PartitionFunction;
                case "Role":
                    return SqlObjClass.SOC_Role;
                case "Rule":
                    return SqlObjClass.SOC_Rule;
                case "BrokerService":
                case "ServiceBroker/BrokerService":
                    return SqlObjClass.SOC_BrokerService;
                case "MessageType":
                case "ServiceBroker/MessageType":
                    return SqlObjClass.SOC_MessageType;
                case "RemoteServiceBinding":
                case "ServiceBroker/RemoteServiceBinding":
                    return SqlObjClass.SOC_RemoteServiceBinding;
                case "ServiceContract":
                case "ServiceBroker/ServiceContract":
                    return SqlObjClass.SOC_ServiceContract;
                case "ServiceQueue":
                case "ServiceBroker/ServiceQueue":
                    return SqlObjClass.SOC_ServiceQueue;
                case "ServiceRoute":
                case "ServiceBroker/ServiceRoute":
                    return SqlObjClass.SOC_ServiceRoute;
                case "SearchPropertyList":
                    return SqlObjClass.SOC_SearchPropertyList;
                case "Sequence":
                    return SqlObjClass.SOC_Sequence;
                case "Schema":
                    return SqlObjClass.SOC_Schema;
                case "SqlAssembly":
                    return SqlObjClass.SOC_SqlAssembly;
                case "StoredProcedure":
                    return SqlObjClass.SOC_StoredProcedure;
                case "SymmetricKey":
                    return SqlObjClass.SOC_SymmetricKey;
                case "Synonym":
                    return SqlObjClass.SOC_Synonym;
                case "Table":
                    return SqlObjClass.SOC_Table;
                case "View":
                    return SqlObjClass.SOC_View;
                case "User":
                    return SqlObjClass.SOC_User;
                case "UserDefinedFunction":
                case "UserDefinedAggregate":
                    return SqlObjClass.SOC_UserDefinedFunction;
                case "UserDefinedType":
                case "UserDefinedDataType":
                case "UserDefinedTableType":
                    return SqlObjClass.SOC_UserDefinedType;
                case "XmlSchemaCollection":
                    return SqlObjClass.SOC_XmlSchemaCollection;
                case "Trigger":
                    return SqlObjClass.SOC_Trigger;
                // default
                default:
                    return SqlObjClass.SOC_Server;
            }
        }


        /// <summary>
        /// Determines the object class based on a given node folder name
        /// </summary>
        /// <param name="nodeName">Node folder name to get object class from</param>
        /// <returns>Object class based on given node folder name</returns>
        public static SqlObjClass GetObjectClassFromFolderName(string nodeName)
        {
            // Maps folder names, mostly plurals, to the class of the objects they hold. Both
            // Functions and UsrDbFunctions give SOC_UserDefinedFunction, and unknown names yield
            // SOC_Server.
            switch (nodeName)
            {
                case "Assemblies":
                    return SqlObjClass.SOC_SqlAssembly;
                case "Certificates":
                    return SqlObjClass.SOC_Certificate;
                case "Contracts":
                    return SqlObjClass.SOC_ServiceContract;
                case "DatabaseTriggers":
                    return SqlObjClass.SOC_DdlTrigger;
                case "Defaults":
                    return SqlObjClass.SOC_Default;
                case "FullTextCatalogs":
                    return SqlObjClass.SOC_FullTextCatalog;
                case "FullTextStopLists":
                    return SqlObjClass.SOC_FullTextStopList;
                case "Functions":
                case "UsrDbFunctions":
                    return SqlObjClass.SOC_UserDefinedFunction;
                case "MessageTypes":
                    return SqlObjClass.SOC_MessageType;
                case "PartitionSchemes":
                    return SqlObjClass.SOC_PartitionScheme;
                case "PartitionFunctions":
                    return SqlObjClass.SOC_PartitionFunction;
                case "Queues":
                    return SqlObjClass.SOC_ServiceQueue;
                case "RemoteServiceBindings":
                    return SqlObjClass.SOC_RemoteServiceBinding;
                case "Routes":
                    return SqlObjClass.SOC_ServiceRoute;
                case "Rules":
                    return SqlObjClass.SOC_Rule;
                case "SearchPropertyLists":
                    return SqlObjClass.SOC_SearchPropertyList;
                case "Sequences":
                    return SqlObjClass.SOC_Sequence;
                case "Services":
                    return SqlObjClass.SOC_BrokerService;
                case "Schemas":
                    return SqlObjClass.SOC_Schema;
                case "StoredProcedures":
                    return SqlObjClass.SOC_StoredProcedure;
                case "Synonyms":
                    return SqlObjClass.SOC_Synonym;
                case "Types":
                    return SqlObjClass.SOC_UserDefinedType;
                case "Users":
                    return SqlObjClass.SOC_User;
                case "UserTables":
                    return SqlObjClass.SOC_Table;
                case "Views":
                    return SqlObjClass.SOC_View;
                case "XMLSchemaCollections":
                    return SqlObjClass.SOC_XmlSchemaCollection;
                // default
                default:
                    return SqlObjClass.SOC_Server;
            }
        }
    }
}
