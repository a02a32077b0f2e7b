/*
 * Turns an Object Explorer node into a flat description of the selected object: server, database,
 * schema, name, node type, object class and the connection's credentials. The constructor builds
 * the node's navigation context string, parses it into a chain of NodeContext entries, and walks
 * that chain in order, so values set by later entries replace earlier ones. Properties then return
 * the stored values. The system-object check and GetTreeNode query SSMS again through the stored
 * service provider. Static helpers map SSMS node type names and folder names to SqlObjClass
 * values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// All fields are readonly and set in the constructor, so an instance describes the node only
    /// as it was at construction time.
    /// </summary>
    public class SsmsNodeContext : IMappedObject
    {
        #region Constructors

        /// <summary>
        /// Instantiates an Ssms node context from the given information
        /// </summary>
        /// <param name="node"></param>
        public SsmsNodeContext(INodeInformation node)
        {
            // The node itself is kept as the service provider that IsSystemObject and GetTreeNode
            // query later.
            m_serviceProvider = (IServiceProvider)node;

            // For a filtered folder node this is the parent context plus a Folder step; otherwise
            // it is the node's own context.
            string nodeContext = GetNavigationContext(node);
            
            NodeContextParser parser = new NodeContextParser();
            List<NodeContext> nodeList = null;

            // A parse failure is swallowed. nodeList stays null, the hierarchy fields stay null,
            // and only the connection fields and the full context are filled.
            try
            {
                //obtain roughly processed information from object explorer
                 nodeList = parser.Parse(nodeContext);
            }
            catch(Exception)
            {}

            Microsoft.SqlServer.Management.Common.SqlOlapConnectionInfoBase conn = node.Connection;

            if (nodeList != null)
            {
                //iterate through the obtained hierarchy and pick information
                foreach (NodeContext dbOjbect in nodeList)
                {
                    // Overwritten for every entry, so the node type ends up as the type of the
                    // last entry in the chain. m_objectClass behaves the same way.
                    m_nodeType = dbOjbect.NodeTypeName;
                    switch (dbOjbect.NodeTypeName)
                    {
                        // Server and Database entries record their names and set the class to 0. A
                        // later object entry in the chain replaces that class.
                        case "Server":
                            m_server = dbOjbect["Name"];
                            m_objectClass = 0;
                            break;
                        case "Database":
                            m_database = dbOjbect["Name"];
                            m_objectClass = 0;
                            break;
                        // A folder's Type attribute is kept as the query hint that
                        // IsSystemObjectsFolder inspects, and its Name becomes the node name.
                        case "Folder":
                                m_queryHint = dbOjbect["Type"];
                                m_objectClass = 0;
                                m_nodeName = dbOjbect["Name"];
                            break;
                        // Other entries are mapped by type name. Only known classes record schema
                        // and name, so an unrecognised last entry leaves the class Unknown and
                        // keeps any name set by an earlier entry.
                        default:
                            m_objectClass = GetObjectClassFromNodeType(dbOjbect.NodeTypeName);
                            if (SqlObjClass.Unknown != m_objectClass)
                            {
                                // Schema is overwritten only by a non-empty value, so an earlier
                                // entry's schema survives when a later one has none.
                                if (!string.IsNullOrEmpty(dbOjbect["Schema"]))
                                    m_schema = dbOjbect["Schema"];
                                m_nodeName = dbOjbect["Name"];     
                            }
                            break;
                    }    
                }
            }

            // A null ServerVersion gives a null string instead of calling ToString on it.
            m_serverVersion = conn.ServerVersion == null ? null : conn.ServerVersion.ToString();
            m_userName = conn.UserName;
            m_password = conn.Password;
            m_integratedSecurity = conn.UseIntegratedSecurity;
            m_connectionString = conn.ConnectionString;
            m_fullContext = nodeContext;
        }

        #endregion

        #region IMappedObject

        /// <summary>
        /// The name of the database server
        /// </summary>
        public string Server
        {
            get { return m_server; }
        }

        /// <summary>
        /// The name of the database
        /// </summary>
        public string Database
        {
            get { return m_database; }
        }

        /// <summary>
        /// The schema name of the object, if it has one, otherwise null.
        /// </summary>
        public string Schema
        {
            get { return m_schema; }
        }

        /// <summary>
        /// The name of the folder, or the name of the object if it is not a folder
        /// </summary>
        public string NodeName
        {
            get { return m_nodeName; }
        }

        /// <summary>
        /// Returns SSMS node name
        /// </summary>
        public string Name
        {
            get { return m_nodeName; }
        }

        /// <summary>
        /// Returns node type name
        /// </summary>
        public string NodeType
        {
            get { return m_nodeType; }
        }

        /// <summary>
        /// Returns server version
        /// </summary>
        public string ServerVersion
        {
            get { return m_serverVersion; }
        }

        /// <summary>
        /// Returns user name
        /// </summary>
        public string UserName
        {
            get { return m_userName; }
        }

        /// <summary>
        /// Returns password
        /// </summary>
        public string Password
        {
            get { return m_password; }
        }

        /// <summary>
        /// Returns value indicating whether integrated security is used
        /// </summary>
        public bool IntegratedSecurity
        {
            get { return m_integratedSecurity; }
        }

        /// <summary>
        /// Returns connection string
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
        }

        /// <summary>
        /// Returns full node context string
        /// </summary>
        public string FullContext
        {
            get { return m_fullContext; }
        }

        /// <summary>
        /// Received SQL Object type from source
        /// </summary>
        public SqlObjClass ObjectType
        {
            get { return m_objectClass; }
        }

        /// <summary>
        /// Returns true if selected object is folder node containing system objects
        /// </summary>
        public bool IsSystemObjectsFolder
        {
            get
            {
                // True only for Folder nodes whose type hint contains "[@IsSystemObject" or,
                // failing that, whose name starts with "System". For example, a folder named
                // "SystemTables" with no hint gives true.
                if ("Folder" != m_nodeType)
                    return false;

                if (m_queryHint != null && m_queryHint.Contains("[@IsSystemObject"))
                    return true;

                // in case that QueryHint is not available (SQL Server 2008), use name of the node to figure this out
                if (m_nodeName != null && m_nodeName.StartsWith("System"))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Indicates whether the object is a system object
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                // Asks SSMS for the node again and checks the parent's QueryHint, so a node under
                // a folder filtered on system objects reports true. A node with no parent, or a
                // missing service, reports false. Unlike the context fields, this is evaluated on
                // every read.
                INodeInformation info = m_serviceProvider.GetService(typeof(INodeInformation)) as INodeInformation;
                if (info != null)
                {
                    INodeInformation parent = info.Parent;
                    if (parent != null)
                    {
                        string hint = parent["QueryHint"] as string;
                        return (null != hint && hint.Contains("[@IsSystemObject"));
                    }
                    else
                       return false;
                }

                return false;
            }
        }

        /// <summary>
        /// The service provider, this is interal API for now but should make creating a custom connection (eg a network connection)
        /// obtained from SSMS possible. 
        /// </summary>
        public IServiceProvider ServiceProvider
        {
            get { return m_serviceProvider; }
        }

        /// <summary>
        /// Indicates that select node is intended for user objects
        /// </summary>
        public bool IsObjectGroupFolder
        {
            get
            {
                // Requires a database in the context. Then it is true only for the four listed
                // group folder names, which are matched exactly and case-sensitively.
                if (String.IsNullOrEmpty(Database))
                    return false;

                switch (m_nodeName)
                {
                    case "UserProgrammability":
                    case "ServiceBroker":
                    case "StorageNew":
                    case "DatabaseSecurity":
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns node weak reference
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.TreeNode GetTreeNode()
        {
            // Returns the Windows Forms tree node only when the navigable item's Tag is a
            // WeakReference whose target is still alive; otherwise null.
            INavigableItem info = m_serviceProvider.GetService(typeof (INavigableItem)) as INavigableItem;
            if (info != null)
            {
                // The type check guards the cast. A Tag of any other type, or none, falls through
                // to null.
                if (info.Tag is WeakReference)
                {
                    WeakReference tag = (WeakReference) info.Tag;
                    if (tag != null && tag.IsAlive)
                        return tag.Target as System.Windows.Forms.TreeNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Try to figure out what the object class is based on it's folder name. This would be
        /// better to do on the context string but the object class is being used for menu filtering
        /// so it's an order of operation thing.
        /// </summary>
        /// <returns></returns>
        public SqlObjClass GetObjectClassFromFolderName()
        {
            // Only Folder nodes are mapped, by folder name; every other node type gives Unknown.
            return m_nodeType == "Folder" ? GetObjectClassFromFolderName(m_nodeName) : SqlObjClass.Unknown;
        }

        #endregion

        #region IMappedObject readonly members

        // the server name
        private readonly string m_server;
        // the database name
        private readonly string m_database;
        // the schema name
        private readonly string m_schema;
        // the node name
        private readonly string m_nodeName;
        // the node type
        private readonly string m_nodeType;
        // database server version name
        private readonly string m_serverVersion;
        // user name
        private readonly string m_userName;
        // password
        private readonly string m_password;
        // integrated security flag
        private readonly bool m_integratedSecurity;
        // connection string
        private readonly string m_connectionString;
        // complete SSMS node context
        private readonly string m_fullContext;
        // source object service provider
        private readonly IServiceProvider m_serviceProvider;
        //object class API
        private readonly SqlObjClass m_objectClass;
        // query hints
        private readonly string m_queryHint;
        #endregion

        #region Helper Methods

            private static string GetNavigationContext(INodeInformation nodeInfo)
            {
                string nodeContext = nodeInfo.Context;

                // check if this is a filter node, if not just get out of here
                if (   (null == nodeInfo.Parent)
                    || (nodeInfo.Context != nodeInfo.Parent.Context)
                    )
                    return nodeContext;

                // the parent is the same as the node, so it's a filtered node. Search box
                // adds a node suffix with a filter.
                string name = nodeInfo["UniqueName"] as string;
                // UniqueName is preferred; the display Name is the fallback when UniqueName is
                // missing or empty.
                if (string.IsNullOrEmpty(name))
                    name = nodeInfo.Name;

                string queryHint = nodeInfo["QueryHint"] as string;
                // Without a query hint, the Folder step carries only the name.
                if (string.IsNullOrEmpty(queryHint))
                {
                    return string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "{0}/Folder[@Name='{1}']",
                        nodeInfo.Context,
                        EscapeString(name));

                }

                return string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "{0}/Folder[@Name='{1}' and @Type='{2}']",
                    nodeInfo.Context,
                    EscapeString(name),
                    EscapeString(queryHint));
            }

            /// <summary>
            /// Doubles every single quote so the value can sit inside a quoted attribute of the
            /// context string. For example, O'Brien becomes O''Brien, and text without quotes comes
            /// back unchanged.
            /// </summary>
            private static string EscapeString(string text)
            {
                StringBuilder builder = new StringBuilder();

                foreach (char c in text)
                {
                    builder.Append(c);

                    if ('\'' == c)
                    {
                        builder.Append(c);
                    }
                }

                return builder.ToString();
            }

            /// <summary>
            /// Returns SqlObjClass based on the passed node type
            /// </summary>
            /// <param name="nodeType">TreeNode type name</param>
            /// <returns></returns>
            private static SqlObjClass GetObjectClassFromNodeType(string nodeType)
            {
                // Maps an SSMS node type name to an object class. Unlisted names, including
                // Server, Database and Folder, give Unknown.
                SqlObjClass objClass = SqlObjClass.Unknown;

                switch (nodeType)
                {
                    case "ApplicationRole":
                        objClass = SqlObjClass.AppRole;
                        break;
                    case "AsymmetricKey":
                        objClass = SqlObjClass.AsymmetricKey;
                        break;
                    case "Certificate":
                        objClass = SqlObjClass.Certificate;
                        break;
                    case "DdlTrigger":
                        objClass = SqlObjClass.DDLTrigger;
                        break;
                    case "Default":
                        objClass = SqlObjClass.Default;
                        break;
                    case "FullTextCatalog":
                        objClass = SqlObjClass.FulltextCatalog;
                        break;
                    case "FullTextStopList":
                        objClass = SqlObjClass.FulltextStopList;
                        break;
                    case "PartitionScheme":
                        objClass = SqlObjClass.PartitionScheme;
                        break;
                    case "PartitionFunction":
                        objClass = SqlObjClass.PartitionFunction;
                        break;
                    case "Role":
                        objClass = SqlObjClass.Role;
                        break;
                    case "Rule":
                        objClass = SqlObjClass.Rule;
                        break;
                    // Service Broker types are accepted both bare and with a ServiceBroker/
                    // prefix, and both forms map to the same class.
                    case "BrokerService":
                    case "ServiceBroker/BrokerService":
                        objClass = SqlObjClass.Service;
                        break;
                    case "MessageType":
                    case "ServiceBroker/MessageType":
                        objClass = SqlObjClass.MessageType;
                        break;
                    case "RemoteServiceBinding":
                    case "ServiceBroker/RemoteServiceBinding":
                        objClass = SqlObjClass.RemoteServiceBinding;
                        break;
                    case "ServiceContract":
                    case "ServiceBroker/ServiceContract":
                        objClass = SqlObjClass.Contract;
                        break;
                    case "ServiceQueue":
                    case "ServiceBroker/ServiceQueue":
                        objClass = SqlObjClass.Queue;
                        break;
                    case "ServiceRoute":
                    case "ServiceBroker/ServiceRoute":
                        objClass = SqlObjClass.Route;
                        break;
                    case "SearchPropertyList":
                        objClass = SqlObjClass.SearchPropertyList;
                        break;
                    case "Sequence":
                        objClass = SqlObjClass.Sequence;
                        break;
                    case "Schema":
                        objClass = SqlObjClass.Schema;
                        break;
                    case "SqlAssembly":
                        objClass = SqlObjClass.Assembly;
                        break;
                    case "StoredProcedure":
                        objClass = SqlObjClass.Procedure;
                        break;
                    case "SymmetricKey":
                        objClass = SqlObjClass.SymmetricKey;
                        break;
                    case "Synonym":
                        objClass = SqlObjClass.Synonym;
                        break;
                    case "Table":
                        objClass = SqlObjClass.Table;
                        break;
                    case "View":
                        objClass = SqlObjClass.View;
                        break;
                    case "User":
                        objClass = SqlObjClass.User;
                        break;
                    // Aggregates share the Function class with user-defined functions.
                    case "UserDefinedAggregate":
                    case "UserDefinedFunction":
                        objClass = SqlObjClass.Function;
                        break;
                    // Three type node names collapse into the single DataType class.
                    case "UserDefinedType":
                    case "UserDefinedDataType":
                    case "UserDefinedTableType":
                        objClass = SqlObjClass.DataType;
                        break;
                    case "XmlSchemaCollection":
                        objClass = SqlObjClass.XmlSchemaCollection;
                        break;
                    case "Trigger":
                        objClass = SqlObjClass.Trigger;
                        break;
                }

                return objClass;
            }

            /// <summary>
            /// Maps a folder's node name to the class of objects the folder holds. For example,
            /// StoredProcedures gives Procedure and UserTables gives Table. Both Functions and
            /// UsrDbFunctions give Function, and any other name gives Unknown. Names are matched
            /// exactly and case-sensitively.
            /// </summary>
            public static SqlObjClass GetObjectClassFromFolderName(string nodeName)
            {
                SqlObjClass objClass = SqlObjClass.Unknown;

                switch (nodeName)
                {
                    case "Assemblies":
                        objClass = SqlObjClass.Assembly;
                        break;
                    case "Certificates":
                        objClass = SqlObjClass.Certificate;
                        break;
                    case "Contracts":
                        objClass = SqlObjClass.Contract;
                        break;
                    case "DatabaseTriggers":
                        objClass = SqlObjClass.DDLTrigger;
                        break;
                    case "Defaults":
                        objClass = SqlObjClass.Default;
                        break;
                    case "FullTextCatalogs":
                        objClass = SqlObjClass.FulltextCatalog;
                        break;
                    case "FullTextStopLists":
                        objClass = SqlObjClass.FulltextStopList;
                        break;
                    case "Functions":
                    case "UsrDbFunctions":
                        objClass = SqlObjClass.Function;
                        break;
                    case "MessageTypes":
                        objClass = SqlObjClass.MessageType;
                        break;
                    case "PartitionSchemes":
                        objClass = SqlObjClass.PartitionScheme;
                        break;
                    case "PartitionFunctions":
                        objClass = SqlObjClass.PartitionFunction;
                        break;
                    case "Queues":
                        objClass = SqlObjClass.Queue;
                        break;
                    case "RemoteServiceBindings":
                        objClass = SqlObjClass.RemoteServiceBinding;
                        break;
                    case "Routes":
                        objClass = SqlObjClass.Route;
                        break;
                    case "Rules":
                        objClass = SqlObjClass.Rule;
                        break;
                    case "SearchPropertyLists":
                        objClass = SqlObjClass.SearchPropertyList;
                        break;
                    case "Sequences":
                        objClass = SqlObjClass.Sequence;
                        break;
                    case "Services":
                        objClass = SqlObjClass.Service;
                        break;
                    case "Schemas":
                        objClass = SqlObjClass.Schema;
                        break;
                    case "StoredProcedures":
                        objClass = SqlObjClass.Procedure;
                        break;
                    case "Synonyms":
                        objClass = SqlObjClass.Synonym;
                        break;
                    case "Types":
                        objClass = SqlObjClass.DataType;
                        break;
                    case "Users":
                        objClass = SqlObjClass.User;
                        break;
                    case "UserTables":
                        objClass = SqlObjClass.Table;
                        break;
                    case "Views":
                        objClass = SqlObjClass.View;
                        break;
                    case "XMLSchemaCollections":
                        objClass = SqlObjClass.XmlSchemaCollection;
                        break;
                }

                // Callers get Unknown for any folder name not in the switch, including null.
                return objClass;                    
            }

        #endregion
    }
}
