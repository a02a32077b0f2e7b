/*
 * Captures what a selected Object Explorer node refers to. It first builds a path-like navigation
 * context for the node, parses it into levels and walks them outermost first, recording server,
 * database, schema, name, node type and object class. It also builds a connection string with a
 * 60-second timeout. The stored folder type filter and the mapping tables then answer questions
 * about system folders, object group folders and contained object classes. The node is kept as a
 * service provider so the live tree node and parent can be queried later. TreeViewExtensions saves
 * and restores which tree nodes are expanded, keyed by full path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms.ContextParser;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC;
using EnvDTE;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal class SsmsNodeContext : IMappedObject, INodeInfo
    {
        #region Internal

        #region Fields

        readonly string m_server;
        readonly string m_database;
        readonly string m_schema;
        readonly string m_nodeName;
        readonly string m_nodeType;
        readonly bool m_integratedSecurity;
        readonly string m_connectionString;
        readonly string m_fullContext;
        /// <summary>
        /// Holds the node itself; IsSystemObject and GetTreeNode query it through GetService at
        /// call time rather than relying on captured values.
        /// </summary>
        readonly System.IServiceProvider m_serviceProvider;
        readonly SqlObjClass m_objectClass;
        /// <summary>
        /// The Type attribute of the Folder level, a filter listing element types that
        /// GetContainedTypes and IsSystemObjectsFolder parse.
        /// </summary>
        readonly string m_queryHint;

        #endregion

        #region Construction

        public SsmsNodeContext(INodeInformation node)
        {
            m_serviceProvider = node;

            // Called before the null check because it returns an empty string for a null node.
            var fullNavigationContext = GetNavigationContext(node);
            var nodeContextParser = new NodeContextParser();
            List<NodeContext> nodeContextList = null;
            // Parse errors are swallowed and leave the list null. The level fields then stay
            // unset, including the server, which is only recorded from a "Server" level.
            try
            {
                nodeContextList = nodeContextParser.Parse(fullNavigationContext);
            }
            catch (Exception)
            {
            }

            if (node == null)
            {
                return;
            }

            var serverConnection = node.Connection;
            // Analysis Services, SSIS integration runtime and report server connections leave
            // every field except the service provider unset, including the connection string.
            if (serverConnection.ServerType == Microsoft.SqlServer.Management.Common.ConnectionType.Olap
                || serverConnection.ServerType == Microsoft.SqlServer.Management.Common.ConnectionType.SsisIr
                || serverConnection.ServerType == Microsoft.SqlServer.Management.Common.ConnectionType.ReportServer)
            {
                return;
            }

            var sqlConnectionBuilder = Utility.FormatSrvName(node);
            var server = sqlConnectionBuilder.DataSource;
            if (nodeContextList != null)
            {
                // Each level overwrites the node type and object class, so after the loop they
                // describe the deepest level. For levels Server, Database and a Table with Schema
                // "dbo" and Name "Orders", the result is database from the Database level, schema
                // "dbo", name "Orders", node type "Table" and class Table.
                foreach (var nodeContext in nodeContextList)
                {
                    m_nodeType = nodeContext.NodeTypeName;
                    switch (nodeContext.NodeTypeName)
                    {
                        case "Server":
                            m_server = server;
                            m_objectClass = SqlObjClass.All;
                            break;
                        case "Database":
                            m_database = nodeContext["Name"];
                            m_objectClass = SqlObjClass.All;
                            break;
                        case "Folder":
                            m_queryHint = nodeContext["Type"];
                            m_objectClass = SqlObjClass.All;
                            m_nodeName = nodeContext["Name"];
                            break;
                        default:
                            m_objectClass = GetObjectClassFromNodeType(nodeContext.NodeTypeName);
                            // Node types with no mapping keep the name and schema picked up from
                            // earlier levels, such as a Folder's name.
                            if (m_objectClass != SqlObjClass.All)
                            {
                                // An empty Schema attribute does not clear a schema set by an
                                // earlier level.
                                if (!string.IsNullOrEmpty(nodeContext["Schema"]))
                                {
                                    m_schema = nodeContext["Schema"];
                                }
                                m_nodeName = nodeContext["Name"];
                            }
                            break;
                    }
                }
            }

            m_integratedSecurity = serverConnection.UseIntegratedSecurity;
            // The timeout is applied before the string is read, so the stored connection string
            // includes it.
            sqlConnectionBuilder.ConnectTimeout = 60;
            m_connectionString = sqlConnectionBuilder.ConnectionString;
            m_fullContext = fullNavigationContext;
        }

        #endregion

        #region Properties

        public string Server { get { return m_server; } }
        public string Database { get { return m_database; } }
        public string Schema { get { return m_schema; } }
        public string Name { get { return m_nodeName; } }
        public string NodeType { get { return m_nodeType; } }
        public bool IntegratedSecurity { get { return m_integratedSecurity; } }
        public string ConnectionString { get { return m_connectionString; } }
        public string FullContext { get { return m_fullContext; } }
        public SqlObjClass ObjectType { get { return m_objectClass; } }

        /// <summary>
        /// True only for Folder nodes whose type filter asks for system objects, or whose name
        /// begins with "System".
        /// </summary>
        public bool IsSystemObjectsFolder
        {
            get
            {
                if ("Folder" != m_nodeType)
                {
                    return false;
                }
                if (HasSystemObjectFilter(m_queryHint))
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
                // Reads the current parent's QueryHint from the live node, so the answer reflects
                // the tree at call time, not the context captured at construction.
                var nodeService = m_serviceProvider.GetService(typeof(INodeInformation)) as INodeInformation;
                if (nodeService != null)
                {
                    var parentNode = nodeService.Parent;
                    if (parentNode != null)
                    {
                        var queryHint = parentNode["QueryHint"] as string;
                        if (HasSystemObjectFilter(queryHint))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        private static bool HasSystemObjectFilter(string queryHint)
        {
            if (queryHint == null)
            {
                return false;
            }
            const string attribute = "[@IsSystemObject";
            int index = queryHint.IndexOf(attribute, StringComparison.Ordinal);
            if (index < 0)
            {
                return false;
            }
            string rest = queryHint.Substring(index + attribute.Length).TrimStart();
            if (!rest.StartsWith("=", StringComparison.Ordinal))
            {
                return true;
            }
            rest = rest.Substring(1).TrimStart();
            return !(rest.StartsWith("0", StringComparison.Ordinal) || rest.StartsWith("false", StringComparison.OrdinalIgnoreCase));
        }

        public System.IServiceProvider ServiceProvider
        {
            get { return m_serviceProvider; }
        } 

        /// <summary>
        /// True only inside a database and only for the four grouping folders named below; every
        /// other name gives false.
        /// </summary>
        public bool IsObjectGroupFolder
        {
            get
            {
                if (string.IsNullOrEmpty(Database))
                {
                    return false;
                }
                switch (m_nodeName)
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

        /// <summary>
        /// Returns the folder's object class only when it appears in SupportedObjectTypes.
        /// Non-folders and unsupported or unmapped folders give All.
        /// </summary>
        public SqlObjClass GetSupportedTypeFromFolderName()
        {
            if (m_nodeType == "Folder")
            {
                var objectType = GetObjectClassFromFolderName();
                foreach (var t in ScConnectionInfoEx.SupportedObjectTypes)
                {
                    if (t == objectType)
                    {
                        return objectType;
                    }
                }
            }
            return SqlObjClass.All;
        }

        public TreeNode GetTreeNode()
        {
            // The navigable item's Tag carries a WeakReference to the WinForms node. Null is
            // returned when no such reference is present or the node has been collected.
            var service = m_serviceProvider.GetService(typeof(INavigableItem)) as INavigableItem;
            if (service != null)
            {
                var weakReference = service.Tag as WeakReference;
                if (weakReference != null && weakReference.IsAlive)
                {
                    return weakReference.Target as TreeNode;
                }
            }
            return null;
        }

        public SqlObjClass[] GetContainedTypes()
        {
            var list = new List<SqlObjClass>();
            var sets = ScConnectionInfoEx.SupportedObjectTypes;

            if ("Folder" == m_nodeType)
            {
                if (m_queryHint != null)
                {
                    var entries = m_queryHint.Split(';');

                    foreach (var entry in entries)
                    {
                        var ndx = entry.IndexOf('[');
                        string key;
                        // The test is ndx > 0, so an entry starting with '[' is kept whole and
                        // maps to All.
                        if (ndx > 0)
                        {
                            key = entry.Substring(0, ndx);
                        }
                        else
                        {
                            key = entry;
                        }
                        var c = GetObjectClassFromNodeType(key);
                        foreach (var t in sets)
                        {
                            if (t == c)
                            {
                                list.Add(c);
                                break;
                            }
                        }
                    }
                }
                else if (m_nodeName != null)
                {
                    var c = GetObjectClassFromFolderName(m_nodeName);
                    foreach (var t in sets)
                    {
                        if (t == c)
                        {
                            list.Add(c);
                            break;
                        }
                    }
                }
            }

            return list.ToArray();
        }

        public SqlObjClass GetObjectClassFromFolderName()
        {
            SqlObjClass objectClass;
            if (m_nodeType == "Folder")
            {
                objectClass = GetObjectClassFromFolderName(m_nodeName);
            }
            else
            {
                objectClass = SqlObjClass.All;
            }
            return objectClass;
        }

        public SqlObjClass GetObjectClassFromObjectName()
        {
            return GetObjectClassFromNodeType(m_nodeType);
        }
        #endregion
        #endregion

        #region Utility functions

        static string GetNavigationContext(INodeInformation nodeInfo)
        {
            if (nodeInfo == null)
            {
                return string.Empty;
            }

            var context = nodeInfo.Context;
            if (nodeInfo.Parent == null)
            {
                return context;
            }

            var parentContext = ((INodeContext)nodeInfo.Parent).Context;

            if (context != parentContext)
            {
                return context;
            }

            var uniqueName = nodeInfo["UniqueName"] as string;
            if (string.IsNullOrEmpty(uniqueName))
            {
                uniqueName = nodeInfo.Name;
            }

            var selectionType = nodeInfo["QueryHint"] as string;
            if (string.IsNullOrEmpty(selectionType))
            {
                return string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}/Folder[@Name='{1}']",
                        context,
                        EscapeString(uniqueName));
            }
            else
            {
                return string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}/Folder[@Name='{1}' and @Type='{2}']",
                        context,
                        EscapeString(uniqueName),
                        EscapeString(selectionType));
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal of the context
        /// path; "it's" becomes "it''s".
        /// </summary>
        static string EscapeString(string text)
        {
            //protect "'"
            var sb = new StringBuilder();
            foreach (var c in text)
            {
                sb.Append(c);
                if ('\'' == c)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Exact, case-sensitive match on node type names; the "ServiceBroker/" prefixed forms map
        /// like their short names. Anything unlisted gives All, which callers treat as "not a
        /// specific object class".
        /// </summary>
        static SqlObjClass GetObjectClassFromNodeType(string nodeType)
        {
            switch (nodeType)
            {
                case "ApplicationRole":
                    return SqlObjClass.AppRole;
                case "AsymmetricKey":
                    return SqlObjClass.AsymmetricKey;
                case "Certificate":
                    return SqlObjClass.Certificate;
                case "DdlTrigger":
                    return SqlObjClass.DDLTrigger;
                case "Default":
                    return SqlObjClass.Default;
                case "FullTextCatalog":
                    return SqlObjClass.FulltextCatalog;
                case "FullTextStopList":
                    return SqlObjClass.FulltextStopList;
                case "PartitionScheme":
                    return SqlObjClass.PartitionFunction;
                case "PartitionFunction":
                    return SqlObjClass.PartitionScheme;
                case "Role":
                    return SqlObjClass.Role;
                case "Rule":
                    return SqlObjClass.Rule;
                case "BrokerService":
                case "ServiceBroker/BrokerService":
                    return SqlObjClass.Service;
                case "MessageType":
                case "ServiceBroker/MessageType":
                    return SqlObjClass.MessageType;
                case "RemoteServiceBinding":
                case "ServiceBroker/RemoteServiceBinding":
                    return SqlObjClass.RemoteServiceBinding;
                case "ServiceContract":
                case "ServiceBroker/ServiceContract":
                    return SqlObjClass.Contract;
                case "ServiceQueue":
                case "ServiceBroker/ServiceQueue":
                    return SqlObjClass.Queue;
                case "ServiceRoute":
                case "ServiceBroker/ServiceRoute":
                    return SqlObjClass.Route;
                case "SearchPropertyList":
                    return SqlObjClass.SearchPropertyList;
                case "Sequence":
                    return SqlObjClass.Sequence;
                case "Schema":
                    return SqlObjClass.Schema;
                case "SqlAssembly":
                    return SqlObjClass.Assembly;
                case "StoredProcedure":
                    return SqlObjClass.Procedure;
                case "SymmetricKey":
                    return SqlObjClass.SymmetricKey;
                case "Synonym":
                    return SqlObjClass.Synonym;
                case "Table":
                case "FileTable":
                    return SqlObjClass.Table;
                case "View":
                    return SqlObjClass.View;
                case "User":
                    return SqlObjClass.User;
                case "UserDefinedAggregate":
                case "UserDefinedFunction":
                    return SqlObjClass.Function;
                case "UserDefinedType":
                case "UserDefinedDataType":
                case "UserDefinedTableType":
                    return SqlObjClass.DataType;
                case "XmlSchemaCollection":
                    return SqlObjClass.XmlSchemaCollection;
                case "Trigger":
                    return SqlObjClass.Trigger;
                case "External Data Source":
                    return SqlObjClass.ExternalDataSource;
                case "External File Format":
                    return SqlObjClass.ExternalFileFormat;
            }
            return SqlObjClass.All;
        }

        
        /// <summary>
        /// Maps Object Explorer folder names to object classes with an exact, case-sensitive match.
        /// "Functions" and "UsrDbFunctions" both give Function, and unlisted names give All.
        /// </summary>
        public static SqlObjClass GetObjectClassFromFolderName(string nodeName)
        {
            switch (nodeName)
            {
                case "Assemblies":
                    return SqlObjClass.Assembly;
                case "Certificates":
                    return SqlObjClass.Certificate;
                case "Contracts":
                    return SqlObjClass.Contract;
                case "DatabaseTriggers":
                    return SqlObjClass.DDLTrigger;
                case "Defaults":
                    return SqlObjClass.Default;
                case "FullTextCatalogs":
                    return SqlObjClass.FulltextCatalog;
                case "FullTextStopLists":
                    return SqlObjClass.FulltextStopList;
                case "Functions":
                case "UsrDbFunctions":
                    return SqlObjClass.Function;
                case "MessageTypes":
                    return SqlObjClass.MessageType;
                case "PartitionSchemes":
                    return SqlObjClass.PartitionFunction;
                case "PartitionFunctions":
                    return SqlObjClass.PartitionScheme;
                case "Queues":
                    return SqlObjClass.Queue;
                case "RemoteServiceBindings":
                    return SqlObjClass.RemoteServiceBinding;
                case "Routes":
                    return SqlObjClass.Route;
                case "Rules":
                    return SqlObjClass.Rule;
                case "SearchPropertyLists":
                    return SqlObjClass.SearchPropertyList;
                case "Sequences":
                    return SqlObjClass.Sequence;
                case "Services":
                    return SqlObjClass.Service;
                case "Schemas":
                    return SqlObjClass.Schema;
                case "StoredProcedures":
                    return SqlObjClass.Procedure;
                case "Synonyms":
                    return SqlObjClass.Synonym;
                case "Types":
                    return SqlObjClass.DataType;
                case "Users":
                    return SqlObjClass.User;
                case "UserTables":
                case "FileTables":
                    return SqlObjClass.Table;
                case "Views":
                    return SqlObjClass.View;
                case "XMLSchemaCollections":
                    return SqlObjClass.XmlSchemaCollection;
                case "ExternalDataSources":
                    return SqlObjClass.ExternalDataSource;
                case "ExternalFileFormats":
                    return SqlObjClass.ExternalFileFormat;
            }
            return SqlObjClass.All;
        }
        #endregion
    }

    public static class TreeViewExtensions
    {
        public static List<string> GetExpansionState(this TreeNodeCollection nodes)
        {
            // Records the FullPath of every expanded node in depth-first order. Nodes whose paths
            // coincide are indistinguishable when restoring.
            return nodes.Descendants().Where(n => n.IsExpanded).Select(n => n.FullPath).ToList();
        }
        /// <summary>
        /// Expands every node whose FullPath is in the saved list. Contains scans the list once per
        /// node, so cost grows with nodes times saved paths.
        /// </summary>
        public static void SetExpansionState(this TreeNodeCollection nodes, List<string> savedExpansionState)
        {
            foreach (var node in nodes.Descendants().Where(n => savedExpansionState.Contains(n.FullPath)))
            {
                node.Expand();
            }
        }
        /// <summary>
        /// Lazy depth-first, pre-order walk: for roots A and C, where A has child B and B has child
        /// D, it yields A, B, D, C. OfType skips anything in the collection that is not a TreeNode.
        /// </summary>
        public static IEnumerable<TreeNode> Descendants(this TreeNodeCollection c)
        {
            foreach (var node in c.OfType<TreeNode>())
            {
                yield return node;
                foreach (var child in Descendants(node.Nodes))
                    yield return child;
            }
        }
    }
}
