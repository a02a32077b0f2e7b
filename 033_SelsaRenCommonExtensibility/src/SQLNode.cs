using Microsoft.SqlServer.Management.Common;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Db;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Extensibility.Ports;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Data object type that represents a node context in the Object Explorer. 
    /// All Object Explorer node related information is contained in this object.
    /// </summary>
    public class SQLNode
    {
        #region Public fields

        private EFCurrentSession m_session;
        /// <summary>
        /// Gets or sets(<b>rarely used</b>)the SQL connection for this Object Explorer node context.
        /// Gets or sets connection information - server name, database name, login info, etc. -  for this Object Explorer node context.
        /// </summary>
        public EFCurrentSession Session
        {
            get { return this.m_session; }
            set { this.m_session = value; }
        }

        /// <summary>
        /// List of all the menu Items available in the Object Explorer node context.
        /// </summary>
        private List<SelsaRen.Common.Extensibility.Item> m_menus = new List<SelsaRen.Common.Extensibility.Item>();
        public List<SelsaRen.Common.Extensibility.Item> Menus
        {
            get { return this.m_menus; }
            set { this.m_menus = value; }
        }

        // object type  of Object Explorer node context.
        private SelsaRen.Common.Extensibility.Enums.ServerObjectType m_objType = SelsaRen.Common.Extensibility.Enums.ServerObjectType.Unknown;
        /// <summary>
        /// Gets or sets object type of Object Explorer node context.
        /// </summary>
        public SelsaRen.Common.Extensibility.Enums.ServerObjectType ObjType
        {
            get { return this.m_objType; }
            set { this.m_objType = value; }
        }

        public SQLNode()
        {
        }

        // Node object type in the Object Explorer
        private string m_type;
        /// <summary>
        /// Gets node object type in the Object Explorer.
        /// </summary>
        public string Type
        {
            get { return this.m_type; }
        }

        // Node object's schema
        private string m_schema;
        /// <summary>
        /// Gets node object's schema.
        /// </summary>
        public string Schema
        {
            get { return this.m_schema; }
        }

        // Node object's name
        private string m_name;
        /// <summary>
        /// Gets node object's name.
        /// </summary>
        public string Name
        {
            get { return this.m_name; }
        }

        /// <summary>
        /// Gets the string representation of the current object. 
        /// Useful for debugging purposes. It contains some Object Explorer node basic data.
        /// </summary>
        /// <returns>
        /// A string that contains all the fields and the corresponding values below.
        /// NULL if no Object Explorer context is set.
        /// </returns>
        public override string ToString()
        {
            string server = "NULL";
            string database = "NULL";
            string user = "NULL";
            if (this.Session != null)
            {
                server = this.Session.Session.ServerName;
                database = this.Session.Session.DatabaseName;
                user = this.Session.Session.Login;
            }
            int numOfChildren = 0;
            if (Children != null) 
                numOfChildren = Children.Count;
            string parentName = "NULL";
            string parentType = "NULL";
            parentName = ParentName;
            if (this.Parent != null)
                parentType = this.Parent.Type;
            return String.Format("\r\nSQLNode\r\nName: {0}\r\nType: {1}\r\nObjType: {2}\r\nParentName: {3}\r\nParentType: {4}\r\nSchema: {5}\r\nServer: {6}\r\nDatabase: {7}\r\nUser: {8}\r\nURN: {9}\r\nChildren: {10}\r\n", this.Name, this.Type, this.ObjType, parentName, parentType, this.Schema, server, database, user, this.Urn, numOfChildren);
        }

        string m_parentName;
        /// <summary>
        /// Gets or sets the parent's name for this Object Explorer node context.
        /// </summary>
        public string ParentName
        {
            get
            {
                if (string.IsNullOrEmpty(m_parentName))
                {
                    // An empty stored name falls back to the parent's name, and reading Parent may
                    // create the parent node.
                    if (this.Parent != null)
                        return this.Parent.Name;
                    else
                        return null;
                }
                return m_parentName;
            }
            set { m_parentName = value; }
        }

        private SelsaRen.Common.Extensibility.Windows.ObjectExplorer m_owner;
        /// <summary>
        /// <b>Please, use only for internal structures, don't use for external operations.</b>
        /// Gets or sets <b>Object Explorer</b> instance that owns this node object.
        /// </summary>
        internal SelsaRen.Common.Extensibility.Windows.ObjectExplorer Owner
        {
            get { return this.m_owner; }
            set { this.m_owner = value; }
        }

        private SQLNode m_parent;
        /// <summary>
        /// (Read only) Gets the parent node of this node in the Object Explorer.
        /// </summary>
        public SQLNode Parent
        {
            get
            {
                // The parent is resolved lazily on each read until it has a value. Once set, it is
                // cached.
                UpdateParent();
                return this.m_parent;
            }
        }

        private List<SQLNode> m_children;
        /// <summary>
        /// (Read only) Gets the children nodes of this node in the Object Explorer.
        /// </summary>
        public List<SQLNode> Children
        {
            get
            {
                // Children are filled only for Visual Studio data nodes. Any other node always
                // returns null.
                UpdateChildren();
                return this.m_children;
            }
        }
        // full typeless URN from root to this node

        private string m_urn;
        private bool m_urnInit = false;
        private bool m_urnNeedInit = false;
        /// <summary>
        /// (Read only) Gets the URN of this node in the Object Explorer. Used mainly for internal purposes.
        /// Please, use only for internal structures, don't use for external operations.
        /// </summary>
        public string Urn
        {
            get
            {
                //lazy loading implementation,
                if (m_urn == null && m_urnNeedInit && m_urnInit == false && Session != null && !string.IsNullOrEmpty(this.Type))
                {
                    m_urnInit = true;
                    SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, Name, m_parentName, this);
                }
                return m_urn;
            }

            /// <summary>
            /// (Write only) Used for internal purposes.
            /// Please, use only for internal structures, don't use for external operations.
            /// </summary>
            /// <param name="value"></param>
            set { m_urn = value; }
        }
        // parent's URN from root
        private string m_parentUrn;
        /// <summary>
        /// (Internal) Parent urn of the current node.
        /// </summary>
        internal string ParentUrn
        {
            get { return this.m_parentUrn; }
            set { this.m_parentUrn = value; }
        }

        private string m_server;
        /// <summary>
        /// (Read only) Gets the corresponding server name of the node object in the Object Explorer.
        /// </summary>
        public string Server
        {
            get { return m_server; }
        }

        private string m_database;
        /// <summary>
        /// (Read only) Gets the corresponding database name of the node object in the Object Explorer.
        /// </summary>
        public string Database
        {
            get { return m_database; }
        }

        private string m_nodeType;
        /// <summary>
        /// (Read only) Gets the corresponding node type of the node object in the Object Explorer.
        /// </summary>
        public string NodeType
        {
            get { return m_nodeType; }
        }

        private string m_fullContext;
        /// <summary>
        /// (Read only)
        /// </summary>
        public string FullContext
        {
            get { return m_fullContext; }
        }

        private TreeNode m_node;
        /// <summary>
        /// (Read only) Gets the corresponding nativeSmsNode
        /// </summary>
        public TreeNode Node
        {
            get { return m_node; }
        }

        private Microsoft.VisualStudio.Data.Services.IVsDataExplorerNode m_vsDataNode;
        /// <summary>
        /// (Internal) Gets the corresponding nativeVsDataNode
        /// </summary>
        internal Microsoft.VisualStudio.Data.Services.IVsDataExplorerNode VsDataNode
        {
            get { return m_vsDataNode; }
            set { m_vsDataNode = value; }
        }

        private object m_ssmsDataNode;
        /// <summary>
        /// (Internal) Gets the corresponding nativeSmsNode
        /// </summary>
        internal object SsmsDataNode
        {
            get { return m_ssmsDataNode; }
            set { m_ssmsDataNode = value; }
        }
        // when we find the node our selves in VS, this will hold a reference to it.
        private object m_vsSSOEDataNode;

        /// <summary>
        /// Checks if the given node is a system object folder (for SQL versions 2005+).
        /// </summary>
        /// <returns><b>True</b> if the Object Explorer node context is a system object folder, <b>False</b> otherwise.</returns>
        public bool IsSystemObjectsFolder
        {
            get
            {
                if ("Folder" != m_nodeType) return false;
                // A folder whose query hint filters on IsSystemObject counts as a system folder.
                if (m_queryHint != null && m_queryHint.Contains("[@IsSystemObject")) return true;

                /// Fix for SSMS 2017
                if (m_name != null && m_name.StartsWith("System")) return true;

                return false;
            }
        }

        /// <summary>
        /// Checks if the given node is a system object.
        /// </summary>
        /// <returns><b>True</b> if the Object Explorer node context is a system object, <b>False</b> otherwise.</returns>
        public bool IsSystemObject
        {
            get
            {
                if (this.m_serviceProvider != null)
                {
                    // The node itself is never checked; only its parent's query hint decides
                    // whether it is a system object.
                    object parent = ReflectionHelper.GetProperty(m_serviceProvider, "Parent");
                    if (parent != null)
                    {
                        string queryHint = ReflectionHelper.GetProperty(parent, "QueryHint") as string;
                        return queryHint != null && queryHint.Contains("[@IsSystemObject");
                    }
                }
                return false;
            }
        }

        private System.IServiceProvider m_serviceProvider;

        /// <summary>
        /// (Read only) Gets the node's IServiceProvider object.
        /// </summary>
        public System.IServiceProvider ServiceProvider
        {
            get { return m_serviceProvider; }
        }

        /// <summary>
        /// Checks if the given node is a folder in an object group.
        /// </summary>
        /// <returns><b>True</b> if the Object Explorer node context is a folder in an object group, <b>False</b> otherwise.</returns>
        public bool IsObjectGroupFolder
        {
            get
            {
                // Group folders exist only below a database, so nodes without a database are never
                // group folders.
                if (string.IsNullOrEmpty(Database))
                    return false;

                if (Name == "UserProgrammability" || 
                        Name == "ServiceBroker" || 
                        Name == "StorageNew" || 
                        Name == "DatabaseSecurity")
                {
                    return true;
                }

                return false;
            }
        }
        #endregion Public fields

        #region Internal methods

        public void AutoRefresh()
        {
            if (m_ssmsDataNode != null)
            {
                // This assumes Owner was set; SQLNode(string) and SelectedNodeType do not set it.
                var itemType = m_owner.IAutoRefreshableItemType;
                // The refresh service is found through reflection using a type supplied by the
                // owner. If the node does not provide it, nothing happens.
                var refreshableItem = ReflectionHelper.InvokeWithResult(m_ssmsDataNode, "GetService", itemType);
                if (refreshableItem != null)
                {
                    ReflectionHelper.InvokeWithResult(refreshableItem, "AutoRefresh");
                }
            }
        }
        #endregion

        #region Private methods

        private string m_queryHint;
        internal SQLNode(string urn)
        {
            m_urn = urn;  
        }
        /// <summary>
        /// Generic Constructior
        /// </summary>
        /// <param name="session">The connection context</param>
        /// <param name="type">Type of the new node</param>
        /// <param name="schema">Schema Name</param>
        /// <param name="name">Type Name</param>
        /// <param name="parentName">Parent schema name (if the node is a child of a schema)</param>
        /// <param name="subUrn">String Urn</param>
        /// <param name="owner">Owner Dtd</param>
        /// <param name="node">The relevant tree node</param>
        internal SQLNode(EFCurrentSession session, string type, string schema, string name, string parentName, SelsaRen.Common.Extensibility.Windows.ObjectExplorer owner, TreeNode node, string subUrn=null)
        {
            this.Session = session;
            this.m_node = node;
            this.m_type = SQLNodeTypeHelper.ConvertType(type);
            this.m_objType = SQLNodeTypeHelper.GetSqlObjType(this.m_type);
            this.m_schema = schema;
            this.m_name = name;
            this.m_parentName = parentName;
            this.m_owner = owner;
            //on VS we call this from outside
            if (m_owner.WrapperOwner.IDE == IDE.SSMS)
            {
                if (!string.IsNullOrEmpty(subUrn) && m_owner.WrapperOwner.Version >= 2016)
                {
                    String[] arr;
                    // need to determine a token, for urn specifically. Column uses '=' on subUrn while Sprocs and other db objects uses the standard '/'. 
                    arr = subUrn.Split('=');

                    if (this.Type == "Table")
                    {
                        SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, arr[0], parentName, this);
                    }
                    else if (this.Type == "Column") // wierdly syntaxed
                    {
                        SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, this.Name, arr[0], this);
                    }
                    else
                    {
                        SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, this.Name, parentName, this);
                    }
                    // The sub-URN is added to the base URN on a new line, giving
                    // "baseUrn\nsubUrn".
                    this.Urn = string.Format("{0}\n{1}", this.Urn, subUrn);
                }
                else
                {
                    SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, this.Name, parentName, this);
                }
            }
            // In VS 14 or later the URN becomes the subUrn as given, which may be null.
            if (this.m_owner.WrapperOwner.IDE == IDE.VS && this.m_owner.WrapperOwner.Version >= 14)
            {
                this.Urn = subUrn;
            }
        }
        
        internal static SQLNode FromSSMSObject(object ssmsCurrentNode , EFCurrentSession session, SelsaRen.Common.Extensibility.Windows.ObjectExplorer owner, System.Windows.Forms.TreeNode treeNode = null)
        {
            try
            {
                SQLNode node = new SQLNode();
                node.m_ssmsDataNode = ssmsCurrentNode;

                NodeInformationParser nodeParser = new NodeInformationParser(ssmsCurrentNode);
                nodeParser.ExtractBasicNodeData();
                node.m_type = nodeParser.NodeType;
                node.m_name = nodeParser.Name;
                node.m_objType = SQLNodeTypeHelper.GetSqlObjType(node.m_type);
                node.m_schema = nodeParser.Schema;
                node.m_node = treeNode;
                

                //these may be empty
                if (SQLNodeServerHelper.CheckIfNotSqlDbServer(ssmsCurrentNode))
                {
                    return null;
                }
                // For a database node the parser's database name replaces the node name, and the
                // URN is taken directly from the node's Context, so later lazy URN building is not
                // needed for it.
                if (node.m_type == "Database")
                {
                    node.m_name = nodeParser.Database;
                    node.Urn = ReflectionHelper.GetProperty(ssmsCurrentNode, "Context").ToString();
                }
                // A session passed in by the caller is reused as it stands; a new one is built
                // from the node's own Connection only when none is given.
                if (session == null)
                {
                    var sqlConnection = ReflectionHelper.GetProperty(ssmsCurrentNode, "Connection");
                    if (sqlConnection != null)
                    {
                        // The host counts as legacy unless it is SSMS 2019 or later, or VS 16 or
                        // later. For example, SSMS 2017 is legacy, and so is VS 15.
                        bool isLegacyHost = (owner.WrapperOwner.IDE != IDE.SSMS || owner.WrapperOwner.Version < 2019) &&
                                            (owner.WrapperOwner.IDE != IDE.VS || owner.WrapperOwner.Version < 16);
                        session = new EFCurrentSession(sqlConnection, isLegacyHost);
                        //if connection has AccessToken force Active directory interactive authentication
                        if (ReflectionHelper.GetProperty(sqlConnection, "AccessToken") != null)
                            session.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryInteractive;
                    }
                    if (session != null && string.IsNullOrEmpty(session.Session.DatabaseName) && !string.IsNullOrEmpty(nodeParser.Database))
                    {
                        session.Session.DatabaseName = nodeParser.Database;
                    }
                }
                node.Session = session;
                node.Owner = owner;
                // Parent - may be empty on database node
                var parent = (ReflectionHelper.GetProperty(ssmsCurrentNode, "Parent"));
                string pName = null;
                if (parent != null)
                {
                    // If the parent's Name is null, ToString throws here and the whole conversion
                    // ends in the outer catch.
                    pName = ReflectionHelper.GetProperty(parent, "Name").ToString();
                }
                node.ParentName = pName;
                // The URN is not built here. It is built by the Urn getter on first read, because
                // building it requires the session and type that were just set.
                node.m_urnNeedInit = true;
                //at the end try navigation for data
                object currentNode;
                currentNode = ssmsCurrentNode;
                node.m_serviceProvider = ssmsCurrentNode as System.IServiceProvider;
                string context = SQLNodeContextHelper.GetNavigationContext(ssmsCurrentNode);

                //parse the current context
                List<NodeContext> tmp = null;
                // A context that cannot be parsed is ignored, so the node keeps the basic data
                // extracted above and has no server, database or node type.
                try
                {
                    tmp = nodeParser.Parse(context);
                }
                catch (Exception)
                {
                }
                SqlConnectionStringBuilder conn = SQLNodeServerHelper.FormatSrvName(currentNode);
                string srvName = conn.DataSource;
                if (tmp != null)
                {
                    // The context entries run from the root downward, so each entry overwrites the
                    // node type and name; the last entry therefore decides the final values. For
                    // example, Server, then Database, then Table ends with NodeType "Table".
                    foreach (NodeContext t in tmp)
                    {
                        node.m_nodeType = t.NodeTypeName;
                        switch (t.NodeTypeName)
                        {
                            case "Server":
                                node.m_server = srvName;
                                break;
                            case "Database":
                                node.m_database = t["Name"];
                                break;
                            case "Folder":
                                // For folders the query hint holds the Type filter, and
                                // IsSystemObjectsFolder looks for "[@IsSystemObject" in it.
                                node.m_queryHint = t["Type"];

                                node.m_name = t["Name"];
                                break;
                            default:
                                // An empty Schema does not replace the schema the parser already
                                // found.
                                if (!string.IsNullOrEmpty(t["Schema"])) node.m_schema = t["Schema"];
                                node.m_name = t["Name"];
                                break;
                        }
                    }
                }

                // The original connection string is stored only when there is a session. Note that
                // a caller-supplied session is also changed here.
                if (node.Session != null) node.Session.ConnectionStringOriginal = conn.ConnectionString;
                node.m_fullContext = context;
                return node;
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
            return null;
        }

        /// <summary>
        /// This builds a temporary SQLNode only to run the same type mapping as FromSSMSObject. The
        /// node is thrown away and only its object type is returned.
        /// </summary>
        internal static SelsaRen.Common.Extensibility.Enums.ServerObjectType SelectedNodeType(object selectednode)
        {
            //also a good time to set basic data for SQLNode
            SQLNode newnode = new SQLNode();
            newnode.m_ssmsDataNode = selectednode;
            NodeInformationParser nodeParser = new NodeInformationParser(selectednode);
            nodeParser.ExtractBasicNodeData();
            newnode.m_type = nodeParser.NodeType;
            newnode.m_name = nodeParser.Name;
            newnode.m_objType = SQLNodeTypeHelper.GetSqlObjType(newnode.m_type);
            newnode.m_schema = nodeParser.Schema;
            return newnode.m_objType;
        }

        internal object GetSSOEDataNode(object SQLServerExplorer)
        {
            // The lookup result is cached, including null, which is stored and checked again on
            // the next call because null passes the check.
            if (m_vsSSOEDataNode == null)
            {
                object node = null;
                switch (m_objType)
                {
                    case ServerObjectType.Database:
                        node = ObjectExplorerHelper.findDatabase(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName);
                        break;
                    case ServerObjectType.Table:
                        node = ObjectExplorerHelper.findTable(this, SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name, "Tables");
                        break;
                    case ServerObjectType.View:
                        node = ObjectExplorerHelper.findTable(this, SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name, "Views");
                        break;
                    case ServerObjectType.StoredProcedure:
                        node = ObjectExplorerHelper.findSSOEStoredProcedure(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name);
                        break;
                    case ServerObjectType.UserDefinedFunction:
                        node = ObjectExplorerHelper.findSSOEUserFunction(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name);
                        break;
                    case ServerObjectType.Schema:
                        node = ObjectExplorerHelper.findSSOESchema(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name);
                        break;
                    case ServerObjectType.Param:
                        node = ObjectExplorerHelper.findSSOEParam(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name, this.ParentName);
                        break;
                    case ServerObjectType.Trigger:
                        // Triggers are searched under Tables first and under Views only if none is
                        // found there.
                        node = ObjectExplorerHelper.findSSOETrigger(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name, "Tables");
                        if (node == null)
                        {
                            node = ObjectExplorerHelper.findSSOETrigger(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name, "Views");
                        }
                        break;
                    case ServerObjectType.Assembly:
                        node = ObjectExplorerHelper.findSSOEAssemblies(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name);
                        break;
                    case ServerObjectType.User:
                        node = ObjectExplorerHelper.findSSOEUser(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Name);
                        break;
                    case ServerObjectType.UserType:
                        node = ObjectExplorerHelper.findSSOEUserType(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.Name);
                        break;
                    case ServerObjectType.DDLTrigger:
                        node = ObjectExplorerHelper.findSSOEDDLTriggers(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Name);
                        break;

                    default:
                        // Any type without its own case is looked up as a column of ParentName.
                        node = ObjectExplorerHelper.findColumn(SQLServerExplorer, this.Session.Session.ServerName, this.Session.Session.DatabaseName, this.Schema, this.ParentName, this.Name, this, false);
                        break;
                }
                m_vsSSOEDataNode = node;
            }
            return m_vsSSOEDataNode;
        }
        private void UpdateParent()
        {
            // The search order is the SSMS node, then the VS data node, then the stored parent
            // URN. The first source that is present decides, even if it yields null.
            if (this.m_parent == null)
            {
                if (m_ssmsDataNode != null)
                {
                    
                    object parent = ReflectionHelper.GetProperty(m_ssmsDataNode, "Parent");
                    m_parent = SQLNode.FromSSMSObject(parent, this.Session, this.Owner);
                    return;
                }
                else if (m_vsDataNode != null)
                {
                    Microsoft.VisualStudio.Data.Services.IVsDataExplorerNode parentnode = m_vsDataNode.Parent;
                    // Visual Studio parents with no data object, such as grouping folders, are
                    // skipped so that the parent maps to a real object.
                    while (parentnode != null && parentnode.Object == null)
                    {
                        parentnode = parentnode.Parent;
                        if (parentnode == null) break;
                    }
                    if (parentnode != null)
                    {
                        m_parent = SQLNode.FromVSObject(parentnode, this.Session);
                        return;
                    }
                }
                if (m_parentUrn != null)
                {
                    object parent = m_owner.FindSSMSNodeByUrn(m_parentUrn);
                    m_parent = SQLNode.FromSSMSObject(parent, this.Session, this.Owner);
                    // FromSSMSObject may return null for the URN's node; the parent then stays null.
                    if (m_parent != null && m_parent.Urn == null)
                    {
                        m_parent.Urn = m_parentUrn;
                    }
                    return; 
                }

            }
        }
        private void UpdateChildren()
        {
            if (this.m_children == null)
            {
                if (m_vsDataNode != null && m_vsDataNode.Children != null)
                {
                    m_children = new List<SQLNode>();
                    foreach (Microsoft.VisualStudio.Data.Services.IVsDataExplorerNode t in m_vsDataNode.Children)
                    {
                        // Children that cannot be converted are added as null entries.
                        this.m_children.Add(SQLNode.FromVSObject(t, this.Session));
                    }
                }
            }
        }
        /// <summary>
        /// Parse VS Node, we can't use ObjectExplorerService since it is internal
        /// </summary>
        /// <param name="selectedNode"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        internal static SQLNode FromVSObject(Microsoft.VisualStudio.Data.Services.IVsDataExplorerNode selectedNode, EFCurrentSession session)
        {
            try
            {
                //here we don't yet search for a matching tree node , we have to create the Tree nodes in advanxce (InitializeChildren). thus we don't set the current node yet.
                SQLNode ret = new SQLNode();
                ret.m_vsDataNode = selectedNode;
                ret.Session = session;
                // The connection must be open before Object is read. A closed connection is opened
                // here.
                if (selectedNode.ExplorerConnection.Connection.State == Microsoft.VisualStudio.Data.Services.DataConnectionState.Closed)
                    selectedNode.ExplorerConnection.Connection.EnsureConnected();

                if (selectedNode.Object == null)
                {
                    return null;
                }
                // The identifier has one entry per level: 1 means database, 2 means schema, 3
                // means an object name at index 2, and deeper levels use the last entry as the
                // name.
                if (selectedNode.Object.Identifier.Count == 1)
                {

                    ret.m_type = "Database";
                    ret.m_name = selectedNode.Object.Identifier[selectedNode.Object.Identifier.Count - 1].ToString();
                    ret.m_objType = SQLNodeTypeHelper.GetSqlObjType(ret.m_type);
                    return ret;
                }

                ret.m_schema = selectedNode.Object.Identifier[1].ToString();

                if (selectedNode.Object.Identifier.Count == 2)
                {

                    ret.m_type = "Schema";
                }
                else if (selectedNode.Object.Identifier.Count == 3)
                {
                    ret.m_name = selectedNode.Object.Identifier[2].ToString();
                    ret.m_type = selectedNode.Object.Type.Name;
                }
                else
                {
                    ret.m_name = selectedNode.Object.Identifier[selectedNode.Object.Identifier.Count - 1].ToString();
                    ret.m_type = selectedNode.Object.Type.Name;
                }
                ret.m_objType = SQLNodeTypeHelper.GetSqlObjType(ret.m_type);
                return ret;
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
                return null;
            }

        }

        // walk up the tree to the database level
        private static object findDatabase(object item)
        {
            // Walks up the Parent chain until it reaches a database display item. It returns null
            // when it runs past the root.
            if (item == null) return null;
            if (item.GetType().Name.Contains("DatabaseInstanceDisplayItem")) return item;
            return findDatabase((ReflectionHelper.GetProperty(item, "Parent")));
        }
        /// <summary>
        /// Parse VS Node, we can't use ObjectExplorerService since it is internal
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="needProviderMFA"></param>
        /// <returns></returns>
        internal static SQLNode FromVSServObject(object obj, bool needProviderMFA)
        {
            try
            {
                SQLNode ret = new SQLNode();
                EFCurrentSession session = null;

                object displayItem = ReflectionHelper.GetProperty(obj, "Item");
                object database = findDatabase(displayItem);
                if (database != null)
                {
                    // The connection string is copied from the old System.Data.SqlClient builder
                    // into a Microsoft.Data.SqlClient builder. The as-cast yields null for other
                    // types, and the access then throws.
                    SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder((ReflectionHelper.GetProperty(database, "Connection") as System.Data.SqlClient.SqlConnectionStringBuilder).ConnectionString);
                    if (connBuilder != null)
                    {
                        // With integrated security, the user and password are left null so they
                        // are not sent.
                        session = new EFCurrentSession(connBuilder.DataSource, connBuilder.InitialCatalog, connBuilder.IntegratedSecurity, connBuilder.IntegratedSecurity ? null : connBuilder.UserID, connBuilder.IntegratedSecurity ? null : connBuilder.Password, connBuilder.Authentication, needProviderMFA);
                    }
                }

                // test for database
                string displayType = displayItem.GetType().Name;
                if (displayType.Contains("DatabaseInstanceDisplayItem"))
                {
                    ret.m_type = "Database";
                    ret.m_name = ReflectionHelper.GetProperty(displayItem, "Name").ToString();
                }

                // test for table
                if (displayType.Contains("TableInstanceDisplayItem"))
                {
                    ret.m_type = "Table";
                    // Table and view name parts are expected as [schema, name]; fewer than two
                    // entries throws and ends in the catch.
                    string[] nameParts = ReflectionHelper.GetProperty(displayItem, "NameIdentifiers") as string[];
                    ret.m_schema = nameParts[0];
                    ret.m_name = nameParts[1];
                }               

                if (displayType.Contains("ModelBasedDisplayItem"))
                {
                    //now we decend into the item, 
                    string[] nameParts = ReflectionHelper.GetProperty(displayItem, "NameIdentifiers") as string[];
                    // Model-based items are expected to have [schema, table, item]; an empty array
                    // gives null, and one or two entries throw.
                    if (nameParts.Length == 0)
                        return null;
                    ret.m_schema = nameParts[0];
                    ret.m_parentName = nameParts[1];    //table name
                    ret.m_name = nameParts[2];          //column name

                    var parentItem = ReflectionHelper.GetProperty(obj, "Parent");
                    object projectItem = null;

                    if (parentItem != null)
                    {
                        projectItem = ReflectionHelper.GetProperty(parentItem, "Parent");
                    }

                    if (projectItem != null)
                    {
                        ret.m_parent = FromVSServObject(projectItem, needProviderMFA);
                    }
                    var x = ReflectionHelper.GetProperty(displayItem, "ModelElementClass");
                    string re = ReflectionHelper.GetProperty(x, "ClassName").ToString();
                    // If no class name matches, the type stays null, and the object type is mapped
                    // from null.
                    if (re.Contains("SqlSimpleColumn"))
                        ret.m_type = "Column";
                    else if (re.Contains("SqlIndex"))
                        ret.m_type = "Index";
                    else if (re.Contains("SqlComputedColumn"))
                        ret.m_type = "ViewColumn";
                    else if (re.Contains("SqlSubroutineParameter"))
                        ret.m_type = "Param";

                    parentItem = ReflectionHelper.GetProperty(obj, "Parent");
                    projectItem = null;

                    if (parentItem != null)
                    {
                        projectItem = ReflectionHelper.GetProperty(parentItem, "Parent");
                    }

                    if (projectItem != null)
                    {
                        ret.m_parent = FromVSServObject(projectItem, needProviderMFA);
                    }
                }
                if (displayType.Contains("StoredProcedureInstanceDisplayItem"))
                {
                    string[] nameParts = ReflectionHelper.GetProperty(displayItem, "NameIdentifiers") as string[];
                    if (nameParts.Length == 0)
                        return null;
                    ret.m_schema = nameParts[0];
                    // For procedures and functions the parent name is the schema, because their
                    // parent in the tree is the schema.
                    ret.m_parentName = nameParts[0];
                    ret.m_name = nameParts[1];

                    ret.m_type = "StoredProcedure";
                }
                if (displayType.Contains("TableValuedFunctionInstanceDisplayItem") || displayType.Contains("ScalarValuedFunctionInstanceDisplayItem"))
                {
                    string[] nameParts = ReflectionHelper.GetProperty(displayItem, "NameIdentifiers") as string[];
                    if (nameParts.Length == 0)
                        return null;
                    ret.m_schema = nameParts[0];
                    ret.m_parentName = nameParts[0];
                    ret.m_name = nameParts[1];
                    ret.m_type = "UserDefinedFunction";
                }

                //test for view
                if (displayType.Contains("ViewInstanceDisplayItem"))
                {
                    ret.m_type = "View";
                    string[] nameParts = ReflectionHelper.GetProperty(displayItem, "NameIdentifiers") as string[];
                    ret.m_schema = nameParts[0];
                    ret.m_name = nameParts[1];
                }

                ret.Session = session;
                ret.m_objType = SQLNodeTypeHelper.GetSqlObjType(ret.m_type);
                // The explorer object is stored as the SSOE node, so GetSSOEDataNode returns it
                // without searching.
                ret.m_vsSSOEDataNode = obj;
                return ret;
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
                return null;
            }

        }
        #endregion

    }
}
