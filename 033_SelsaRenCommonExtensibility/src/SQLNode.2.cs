/*
 * Wraps one selected item from a database object tree into a common shape of type, schema, name,
 * parent name, session and URN, whether it comes from SSMS Object Explorer, the Visual Studio data
 * explorer (IVsDataExplorerNode) or the Visual Studio SQL Server Object Explorer. FromSSMSObject,
 * FromVSObject and FromVSServObject read the host item, mostly through ReflectionHelper, and keep
 * it in the matching source field. Parent, Children and Urn are filled lazily from that stored
 * source on first read and cached once non-null. GetSSOEDataNode works the other way, finding the
 * explorer item for a node. The factories log any exception and return null instead of throwing.
 */
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;
using Microsoft.VisualStudio.Data.Services;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Contains instance units into which an Object Explorer tree is divided
    /// </summary>
    public class SQLNode
    {
        /// <summary>
        /// Session holding server, database and login. ToString, the lazy URN and GetSSOEDataNode
        /// read it, and parent and child nodes built later are given the same session.
        /// </summary>
        private EFCurrentSession m_session = null;

        #region Fields

        private string m_type;
        private string m_schema;
        private string m_name;
        private string m_parentName;
        /// <summary>
        /// Stays Unknown until a factory or constructor maps m_type through
        /// SQLNodeTypeHelper.GetSqlObjType.
        /// </summary>
        private ServerObjectType m_objType = ServerObjectType.Unknown;
        /// <summary>
        /// Lazily resolved caches. Null means "not resolved yet", so a lookup that yields null is
        /// tried again on the next read.
        /// </summary>
        private SQLNode m_parent;
        private List<SQLNode> m_children;
        /// <summary>
        /// m_urnNeedInit is set only by FromSSMSObject and allows the Urn getter to compute a URN.
        /// m_urnInit records that the single attempt has been made.
        /// </summary>
        private string m_urn;
        private bool m_urnInit;
        private bool m_urnNeedInit;
        /// <summary>
        /// Fallback source for UpdateParent when neither an SSMS nor a VS node is stored. The owner
        /// looks up the parent through this URN.
        /// </summary>
        private string m_parentUrn;
        private List<MenuData.Item> m_menus = new List<MenuData.Item>();
        /// <summary>
        /// At most one of these three is set by a given factory. Which one is set tells
        /// UpdateParent, UpdateChildren, AutoRefresh and GetSSOEDataNode where the node came from.
        /// </summary>
        private IVsDataExplorerNode m_vsDataNode = null;
        private object m_ssmsDataNode = null;
        private object m_vsSSOEDataNode = null;
        private ObjectExplorer m_owner;

        /// <summary>
        /// Server, database, node type and full context are filled only by FromSSMSObject, from the
        /// parsed navigation context.
        /// </summary>
        private string m_server;
        private string m_database;
        private string m_nodeType;
        private string m_fullContext;
        private System.IServiceProvider m_serviceProvider = null;
        /// <summary>
        /// Holds the "Type" entry of a Folder context. IsSystemObjectsFolder reads it.
        /// </summary>
        private string m_queryHint = null;
        private TreeNode m_node;

        #endregion

        #region Public members

        /// <summary>
        /// The type of the node
        /// </summary>
        public string Type { get { return m_type; } }

        /// <summary>
        /// The schema name of the node
        /// </summary>
        public string Schema { get { return m_schema; } }

        /// <summary>
        /// The name of the node
        /// </summary>
        public string Name { get { return m_name; } }

        /// <summary>
        /// The parent's name of the node
        /// </summary>
        public string ParentName
        {
            get
            {
                // An explicitly set name wins. Otherwise reading Parent may run UpdateParent,
                // which can build a whole SQLNode through reflection just to return its name. An
                // empty string counts as unset.
                if (string.IsNullOrEmpty(m_parentName))
                {
                    if (Parent != null)
                        return Parent.Name;
                    else
                        return null;
                }
                else
                {
                    return m_parentName;
                }
            }
            set { m_parentName = value; }
        }

        /// <summary>
        /// The parent of the node
        /// </summary>
		public SQLNode Parent { get { UpdateParent(); return m_parent; } }

        /// <summary>
        /// The node's children
        /// </summary>
        public List<SQLNode> Children { get { UpdateChildren(); return m_children; } }

        /// <summary>
        /// URN of the selected node - applies only onoe database objects and not to VS
        /// </summary>
		public string Urn
        {
            get
            {
                // Computes the URN only when none is stored, the node came from SSMS, and no
                // earlier attempt was made. The flag is set before SetURN runs, so a failed or
                // null result is not retried, and a read made during that call does not start a
                // second attempt.
                if (m_urn == null && m_urnNeedInit && m_urnInit == false)
                {
                    if (Session != null)
                    {
                        if (!string.IsNullOrEmpty(Type))
                        {
                            m_urnInit = true;
                            // The raw m_parentName field is passed, so no parent lookup is
                            // triggered here, and it is null when no explicit parent name was set.
                            // SetURN returns nothing; the getter returns m_urn afterward, so the
                            // caller sees whatever SetURN stored on the node.
                            SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, this.Name, this.m_parentName, this);
                        }
                    }
                }
                return m_urn;
            }
            set { m_urn = value; }
        }

        /// <summary>
        /// Current session for the server/database
        /// </summary>
        public EFCurrentSession Session { get { return m_session; } set { m_session = value; } }

        /// <summary>
        /// Menu items of the node
        /// </summary>
        public List<MenuData.Item> Menus { get { return m_menus; } set { m_menus = value; } }

        /// <summary>
        /// The object type of the node
        /// </summary>
        public ServerObjectType ObjType { get { return m_objType; } set { m_objType = value; } }

        /// <summary>
        /// Server of the node
        /// </summary>
        public string Server { get { return m_server; } }

        /// <summary>
        /// Database of the node
        /// </summary>
        public string Database { get { return m_database; } }

        /// <summary>
        /// Node type
        /// </summary>
        public string NodeType { get { return m_nodeType; } }

        /// <summary>
        /// Full context of the node
        /// </summary>
        public string FullContext { get { return m_fullContext; } }

        /// <summary>
        /// Indicates if selected node is SYSTEM OBJECTS folder
        /// </summary>
        public bool IsSystemObjectsFolder
        {
            get
            {
                //Assemblies on DB could also have IsSystemObject set (of the actual object)
                //so for folders this is a "special case" 

                //First check if node is folder
                if ("Folder" != m_nodeType)
                    return false;
                //query hint is [@IsSystemObject='True' or starts with 'System'
                if ((m_queryHint != null) && m_queryHint.Contains("[@IsSystemObject"))
                    return true;
                //assms 
                if (m_name != null)
                    if (m_name.StartsWith("System"))
                        return true;

                return false;
            }
        }

        /// <summary>
        /// Indicator if the node is a system object (such as sys database, system user schema or role etc.)
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                // Only SSMS nodes that implement IServiceProvider can answer; nodes from the VS
                // factories always give false. The check looks at the QueryHint of the parent, the
                // folder holding the node, rather than at the node itself.
                if (m_serviceProvider != null)
                {//SSMS can provide just the urn, no need to be so specific
                    var parentServiceObj = ReflectionHelper.GetProperty(m_serviceProvider, "Parent", null, null);
                    if (parentServiceObj != null)
                    {
                        // Reads the value stored under the "QueryHint" key on the parent object,
                        // through ReflectionHelper.
                        var queryHint = ReflectionHelper.GetProperty(parentServiceObj, null, new object[] { "QueryHint" }, null) as string;
                        return queryHint != null && queryHint.Contains("[@IsSystemObject");
                    }
                }
                return false;
            }
        }

        public System.IServiceProvider ServiceProvider { get { return m_serviceProvider; } }

        /// <summary>
        /// Indicator if node is DatabaseUserSecurableFolderDisplayItem (folder inside database where everything is stored - Programmability, Storage... )
        /// </summary>
        public bool IsObjectGroupFolder
        {
            get
            {
                // Database is filled only from a Database context entry in FromSSMSObject, so
                // server-level nodes and VS nodes never match. The name is compared
                // case-sensitively with four fixed folder names.
                if (string.IsNullOrEmpty(Database))
                    return false;

                switch (m_name)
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
        public TreeNode Node { get { return m_node; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public SQLNode()
        {
        }

        /// <summary>
        /// String representation of the object
        /// </summary>
        /// <returns>Strign representation of the object</returns>
        public override string ToString()
        {
            // Stays "NULL" when the node has no session, for example a node built from a URN only.
            string serv = "NULL";
            string dbname = "NULL";
            string user = "NULL";
            if (Session != null)
            {
                serv = Session.Session.ServerName;
                dbname = Session.Session.DatabaseName;
                user = Session.Session.Login;
            }
            int cnt = 0;
            // Reading Children, Parent and Urn here can trigger the lazy lookups. Printing a node
            // may therefore build child or parent nodes, open a VS connection or compute a URN.
            if (Children != null)
                cnt = Children.Count;
            string parentName = "NULL";
            string parentType = "NULL";
            parentName = ParentName;
            if (Parent != null)
                parentType = Parent.Type;

            return string.Format("\r\nSQLNode\r\nName: {0}\r\nType: {1}\r\nObjType: {2}\r\nParentName: {3}\r\nParentType: {4}\r\nSchema: {5}\r\nServer: {6}\r\nDatabase: {7}\r\nUser: {8}\r\nURN: {9}\r\nChildren: {10}\r\n", Name, Type, ObjType, parentName, parentType, Schema, serv, dbname, user, Urn, cnt);
        }

        #endregion


        /// <summary>
        /// Forces refreshing selected node children
        /// </summary>
        public void AutoRefresh()
        {
            // Only SSMS nodes support this. The node is asked for the service of the owner's
            // IAutoRefreshableItemType, and AutoRefresh runs only if that service exists. Owner
            // must be set, which FromSSMSObject does.
            if (SsmsDataNode != null)
            {
                object autoRefreshable = ReflectionHelper.InvokeWithResult(SsmsDataNode, "GetService", m_owner.IAutoRefreshableItemType);
                if (autoRefreshable != null)
                    ReflectionHelper.Invoke(autoRefreshable, "AutoRefresh", null, true);
            }
        }

        internal ObjectExplorer Owner
        {
            get { return m_owner; }
            set { m_owner = value; }
        }

        //URN of the parent of the node
        internal string ParentUrn
        {
            get
            {
                return m_parentUrn;
            }
            set
            {
                m_parentUrn = value;
            }
        }

        #region Constructors

        //used to create node that only contains urn, without any other information about specific node
        internal SQLNode(string urn)
        {
            // Node with no session or type. m_urnNeedInit stays false, so Urn returns this value
            // as given and never computes one.
            m_urn = urn;
        }

        /// <summary>
        /// Container type to which an object explorer tree is divided
        /// </summary>
        /// <param name="session">Session used to identify the instance to which to connect to</param>
        /// <param name="type">Object type</param>
        /// <param name="schema">Schema that the object belongs to</param>
        /// <param name="name">Object Name</param>
        /// <param name="parentName">Name of the object parent</param>
        /// <param name="node">Tree node of the object</param>
        /// <param name="subUrn">>Sub-urn of the object. Used in cases where sub-object is selected</param>
        /// <param name="owner">IDE type</param>
        internal SQLNode(EFCurrentSession session, string type, string schema, string name, string parentName, ObjectExplorer owner, System.Windows.Forms.TreeNode node, string subUrn = null)
        {
            Session = session;
            m_node = node;
            // The raw type is normalized first. The "Table" and "Column" comparisons below and
            // ObjType all use the converted name.
            m_type = SQLNodeTypeHelper.ConvertType(type);
            m_objType = SQLNodeTypeHelper.GetSqlObjType(m_type);
            m_schema = schema;
            m_name = name;
            m_parentName = parentName;
            this.m_owner = owner;
            //Set URN only if IDE is SSMS, for VS it is odd node element passed to constructor
            if (m_owner.WrapperOwner.IDE == IDE.SSMS)
            {
                //Ambiguously defined column in Views/SPs/UDFs with CTEs, CTC_Definition_DepTree window and DB diagram
                if (!string.IsNullOrEmpty(subUrn) && m_owner.WrapperOwner.Version >= 2016)
                {
                    // Only the text before the first '=' is used, as a replacement name for tables
                    // and as a replacement parent name for columns. Example: subUrn "Orders=X"
                    // gives parUrn[0] "Orders"; a Column node then gets its base URN with parent
                    // "Orders".
                    string[] parUrn = subUrn.Split(new char[] { '=' });

                    //First if is for testing Table urn agains the column node, clicking in window header 
                    //for elements inside client, which must refetch urn with onbject as last value
                    if (this.Type == "Table")
                        SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, parUrn[0], parentName, this);
                    else if (this.Type == "Column")
                        SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, this.Name, parUrn[0], this);
                    else
                        SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, this.Name, parentName, this);
                    // The full sub-URN is appended after a newline. Example: base URN "A" and
                    // subUrn "Orders=X" give "A\nOrders=X". The return skips the plain SetURN call
                    // and the VS branch below.
                    Urn = string.Format("{0}\n{1}", Urn, subUrn);
                    return;
                }

                // SSMS before 2016, or with no sub-URN: the URN is built from type, schema, name
                // and parent name alone.
                SQLNodeUrnHelper.SetURN(this.Session, this.Type, this.Schema, this.Name, parentName, this);
            }
            // In VS 14 and later, the URN is the sub-URN as passed, which may be null. In any
            // other IDE and version combination the URN stays null, and the lazy getter does not
            // fill it because m_urnNeedInit is false.
            if (m_owner.WrapperOwner.IDE == IDE.VS && m_owner.WrapperOwner.Version >= 14)
            {
                Urn = subUrn;
            }

        }

        internal static SQLNode FromSSMSObject(object ssmsCurrentNode, EFCurrentSession session, ObjectExplorer owner, System.Windows.Forms.TreeNode treeNode = null)
        {
            try
            {
                // Basic type, name and schema come from NodeInformationParser. The navigation
                // context parsed later can overwrite name and schema.
                SQLNode finalResult = new SQLNode();

                finalResult.m_ssmsDataNode = ssmsCurrentNode;
                NodeInformationParser nip = new NodeInformationParser(ssmsCurrentNode);
                nip.ExtractBasicNodeData();
                finalResult.m_type = nip.NodeType;
                finalResult.m_name = nip.Name;
                finalResult.m_objType = SQLNodeTypeHelper.GetSqlObjType(finalResult.m_type);
                finalResult.m_schema = nip.Schema;
                finalResult.m_node = treeNode;

                // Items from servers that are not SQL databases are rejected after the basic
                // parse. The partly filled node is discarded.
                if (SQLNodeServerHelper.CheckIfNotSqlDbServer(ssmsCurrentNode))
                    return null;

                // A database node takes its name from the parsed database, and its URN is the SSMS
                // Context string. Because m_urn is then non-null, the lazy Urn getter never
                // recomputes it.
                if (finalResult.m_type == "Database")
                {
                    finalResult.m_name = nip.Database;
                    finalResult.Urn = ReflectionHelper.GetProperty(ssmsCurrentNode, "Context", null, null).ToString();
                }

                // A session is built only when the caller passes none. A supplied session is used
                // unchanged, apart from ConnectionStringOriginal further down.
                if (session == null)
                {
                    var connectionObject = ReflectionHelper.GetProperty(ssmsCurrentNode, "Connection", null, null);
                    if (connectionObject != null)
                    {
                        // True unless the host is SSMS 2019+ or VS 16+. Example: SSMS 2016 gives
                        // true, SSMS 2019 gives false, VS 15 gives true.
                        bool legacyIde = (owner.WrapperOwner.IDE != IDE.SSMS || owner.WrapperOwner.Version < 2019)
                            && (owner.WrapperOwner.IDE != IDE.VS || owner.WrapperOwner.Version < 16);
                        session = new EFCurrentSession(connectionObject, legacyIde);

                        // On legacy hosts, a connection carrying an access token is switched to
                        // ActiveDirectoryInteractive. Login and server are copied from the
                        // ServerConnection's TrueLogin and ServerInstance.
                        if (legacyIde && ReflectionHelper.GetProperty(connectionObject, "AccessToken", null, null) != null)
                        {
                            session.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryInteractive;
                            var serverConnection = ReflectionHelper.GetProperty(connectionObject, "ServerConnection", null, null);
                            session.Session.AzureInteractive.Login = ReflectionHelper.GetProperty(serverConnection, "TrueLogin", null, null).ToString();
                            session.Session.AzureInteractive.ServerName = ReflectionHelper.GetProperty(serverConnection, "ServerInstance", null, null).ToString();
                        }
                    }

                    // If the connection named no database, the database parsed from the node is
                    // used, when there is one.
                    if (session != null && string.IsNullOrEmpty(session.Session.DatabaseName))
                    {
                        if (!string.IsNullOrEmpty(nip.Database))
                            session.Session.DatabaseName = nip.Database;
                    }
                }

                finalResult.Session = session;
                finalResult.Owner = owner;
                // get parent's name
                var parent = ReflectionHelper.GetProperty(ssmsCurrentNode, "Parent", null, null);
                string parentName = null;
                if (parent != null)
                {
                    parentName = ReflectionHelper.GetProperty(parent, "Name", null, null).ToString();
                }
                // Set as an explicit parent name, so ParentName returns it without resolving the
                // parent node.
                finalResult.ParentName = parentName;

                // Enables the one-time lazy URN computation in the Urn getter.
                finalResult.m_urnNeedInit = true;
                var currentNode = ssmsCurrentNode;

                // Kept for IsSystemObject. Null when the SSMS item does not implement
                // IServiceProvider.
                finalResult.m_serviceProvider = ssmsCurrentNode as System.IServiceProvider;

                var ctx = SQLNodeContextHelper.GetNavigationContext(ssmsCurrentNode);

                // A parse failure is swallowed and contexts stays null. Server, database, node
                // type and query hint are then left unset, but the node is still returned.
                List<NodeContext> contexts = null;
                try
                {
                    contexts = nip.Parse(ctx);
                }
                catch (Exception)
                {
                }

                // The builder's DataSource is the server name. Its connection string is stored on
                // the session further down.
                var sqlConnStrBuilder = SQLNodeServerHelper.FormatSrvName(currentNode);
                var server = sqlConnStrBuilder.DataSource;

                // Entries are applied in order and each one overwrites m_nodeType, so the final
                // value is the last entry's type. Example: entries Server, Database, then an
                // object give m_server from the builder, m_database from the Database entry, and
                // name, schema and node type from the object entry.
                if (contexts != null)
                    foreach (var context in contexts)
                    {
                        finalResult.m_nodeType = context.NodeTypeName;

                        switch (context.NodeTypeName)
                        {
                            case "Server":
                                finalResult.m_server = server;
                                break;
                            case "Database":
                                finalResult.m_database = context["Name"];
                                break;
                            case "Folder":
                                finalResult.m_queryHint = context["Type"];
                                finalResult.m_name = context["Name"];
                                break;
                            default:
                                // An empty schema in the context keeps the schema from the basic
                                // parse.
                                if (!string.IsNullOrEmpty(context["Schema"]))
                                    finalResult.m_schema = context["Schema"];

                                finalResult.m_name = context["Name"];
                                break;
                        }
                    }

                // This changes the session object itself, including a session supplied by the
                // caller.
                if (finalResult.Session != null)
                    finalResult.Session.ConnectionStringOriginal = sqlConnStrBuilder.ConnectionString;
                finalResult.m_fullContext = ctx;

                return finalResult;
            }
            catch (Exception e)
            {
                // Any failure, including in the reflection calls above, is logged and the caller
                // receives null.
                ExtensibilityLogger.Instance.Exception(e);
                return null;
            }
        }
        internal static ServerObjectType SelectedNodeType(object selectednode)
        {
            // Repeats the first steps of FromSSMSObject without session, URN or context work, and
            // keeps only the object type. There is no try/catch here, so parser exceptions reach
            // the caller.
            SQLNode finalResult = new SQLNode();
            finalResult.m_ssmsDataNode = selectednode;
            NodeInformationParser nip = new NodeInformationParser(selectednode);
            nip.ExtractBasicNodeData();
            finalResult.m_type = nip.NodeType;
            finalResult.m_name = nip.Name;
            finalResult.m_objType = SQLNodeTypeHelper.GetSqlObjType(finalResult.m_type);
            finalResult.m_schema = nip.Schema;
            return finalResult.m_objType;
        }

        #endregion

        #region Helpers

        private void UpdateParent()
        {
            // The sources are tried in order: SSMS node, VS node, then parent URN. A parent that
            // is still null is looked up again on the next read.
            if (m_parent == null)
            {
                if (m_ssmsDataNode != null)
                {
                    // The SSMS parent shares this node's session and owner. The return means the
                    // parent URN is not tried even when this yields null.
                    m_parent = FromSSMSObject(ReflectionHelper.GetProperty(m_ssmsDataNode, "Parent", null, null), Session, Owner);
                    return;
                }
                if (m_vsDataNode != null)
                {
                    var vsp = m_vsDataNode.Parent;

                    // Climbs past VS nodes that have no Object, such as folders, to the nearest
                    // ancestor that represents a database object.
                    while (vsp != null && vsp.Object == null)
                    {
                        vsp = vsp.Parent;
                        if (vsp == null)
                            break;
                    }

                    if (vsp != null)
                    {
                        m_parent = FromVSObject(vsp, Session);
                        return;
                    }
                }
                if (m_parentUrn != null)
                {
                    // Only reached when neither source node produced a parent, or no source node
                    // is stored.
                    var pn = m_owner.FindSSMSNodeByUrn(m_parentUrn);
                    m_parent = FromSSMSObject(pn, Session, Owner);
                    //for some reason SMO don't have valid URN for this node,
                    //but it can be changed
                    if (m_parent != null && m_parent.Urn == null)
                    {
                        // Reading m_parent.Urn first runs that node's lazy URN computation. The
                        // stored parent URN is used only when that still gives null.
                        m_parent.Urn = m_parentUrn;
                    }
                }
            }
        }

        private void UpdateChildren()
        {
            // Only VS data explorer nodes yield children. For other nodes Children stays null. The
            // list is built once and is not refreshed after that.
            if (m_children == null)
            {
                if (m_vsDataNode != null && m_vsDataNode.Children != null)
                {
                    m_children = new List<SQLNode>();
                    foreach (var child in m_vsDataNode.Children)
                    {
                        // FromVSObject returns null on failure and for items without an Object, so
                        // entries can be null.
                        m_children.Add(SQLNode.FromVSObject(child, Session));
                    }
                }
            }
        }

        /// <summary>
        /// Get information about node from the VS Object Explorer instance
        /// </summary>
        /// <param name="selectedNode">Current selected node</param>
        /// <param name="session">Current active session</param>
        /// <returns>Ono node container</returns>
        internal static SQLNode FromVSObject(IVsDataExplorerNode selectedNode, EFCurrentSession session)
        {
            try
            {
                SQLNode finalResult = new SQLNode();
                finalResult.m_vsDataNode = selectedNode;
                finalResult.Session = session;

                // Opens a closed explorer connection before reading Object, which depends on it.
                if (selectedNode.ExplorerConnection.Connection.State == Microsoft.VisualStudio.Data.Services.DataConnectionState.Closed)
                {
                    selectedNode.ExplorerConnection.Connection.EnsureConnected();
                }
                // Items without a database object, such as folder nodes, produce no SQLNode.
                if (selectedNode.Object == null)
                    return null;

                // The identifier parts are positional: [database], [database, schema], [database,
                // schema, name], or longer. Example: (Db, dbo, Orders) gives schema "dbo", name
                // "Orders" and the type from Object.Type.Name.
                if (selectedNode.Object.Identifier.Count == 1) //Database
                {
                    finalResult.m_type = "Database";
                    finalResult.m_name = selectedNode.Object.Identifier[selectedNode.Object.Identifier.Count - 1].ToString();
                    finalResult.m_objType = SQLNodeTypeHelper.GetSqlObjType(finalResult.m_type);
                    return finalResult;
                }
                // The schema is read before the count checks. A two-part identifier sets no name;
                // the schema is its only identifying value.
                finalResult.m_schema = selectedNode.Object.Identifier[1].ToString();
                if (selectedNode.Object.Identifier.Count == 2) //Schema
                {
                    finalResult.m_type = "Schema";
                }
                else if (selectedNode.Object.Identifier.Count == 3) //Sub node
                {//[Database].[schema].[name]
                    finalResult.m_name = selectedNode.Object.Identifier[2].ToString();
                    finalResult.m_type = selectedNode.Object.Type.Name;
                }
                else //should be some other stuff - subsubnode
                {
                    // For four or more parts the last part is the name. The parts in between are
                    // not kept.
                    finalResult.m_name = selectedNode.Object.Identifier[selectedNode.Object.Identifier.Count - 1].ToString();
                    finalResult.m_type = selectedNode.Object.Type.Name;
                }
                finalResult.m_objType = SQLNodeTypeHelper.GetSqlObjType(finalResult.m_type);
                return finalResult;
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
                return null;
            }
        }

        private static object findDatabase(object item)
        {
            // Climbs the Parent chain recursively until it reaches a database display item.
            // Returns null once the chain ends without one.
            if (item == null)
                return null;

            if (item.GetType().Name.Contains("DatabaseInstanceDisplayItem"))
                return item;

            return findDatabase(ReflectionHelper.GetProperty(item, "Parent", null, null));
        }

        internal static SQLNode FromVSServObject(object obj, bool needProviderMFA)
        {
            try
            {
                SQLNode finalResult = new SQLNode();
                EFCurrentSession session = null;

                // The object's Item is the display item whose runtime type name decides the node
                // kind below.
                var propobj1 = ReflectionHelper.GetProperty(obj, "Item", null, null);
                // find database parent and read connection parameters from it, create a new session object
                var dbo = findDatabase(propobj1);
                if (dbo != null)
                {
                    var csb = ReflectionHelper.GetProperty(dbo, "Connection", null, null) as System.Data.SqlClient.SqlConnectionStringBuilder;
                    if (csb != null)
                    {
                        // With integrated security the user ID and password are passed as null.
                        // Without a database ancestor the session stays null, and GetSSOEDataNode
                        // then cannot read server or database from it.
                        session = new EFCurrentSession(csb.DataSource, csb.InitialCatalog, csb.IntegratedSecurity, csb.IntegratedSecurity ? null : csb.UserID, csb.IntegratedSecurity ? null : csb.Password, csb.Authentication, needProviderMFA);
                    }
                }

                // The type-name checks are separate ifs, not else-ifs. A display item matching
                // none of them leaves m_type null, and ObjType comes from mapping null.
                var realType = propobj1.GetType().Name;
                if (realType.Contains("DatabaseInstanceDisplayItem")) //Database
                {
                    finalResult.m_type = "Database";
                    finalResult.m_name = ReflectionHelper.GetProperty(propobj1, "Name", null, null).ToString();
                }
                if (realType.Contains("TableInstanceDisplayItem")) //Table
                {
                    finalResult.m_type = "Table";
                    var arr = ReflectionHelper.GetProperty(propobj1, "NameIdentifiers", null, null) as string[];
                    finalResult.m_schema = arr[0];
                    finalResult.m_name = arr[1];
                }
                if (realType.Contains("ModelBasedDisplayItem"))
                {
                    // Model-based items hold three parts: schema, parent object, name. Example:
                    // (dbo, Orders, Id) is member Id of Orders in dbo. An empty array rejects the
                    // item.
                    string[] arr = ReflectionHelper.GetProperty(propobj1, "NameIdentifiers", null, null) as string[];
                    if (arr.Length == 0)
                        return null;
                    finalResult.m_schema = arr[0];
                    finalResult.m_parentName = arr[1];
                    finalResult.m_name = arr[2];

                    // The parent node is built from the grandparent of the passed object, with the
                    // same MFA flag.
                    var prop = ReflectionHelper.GetProperty(obj, "Parent", null, null);
                    var prop2 = prop != null ? ReflectionHelper.GetProperty(prop, "Parent", null, null) : null;

                    if (prop2 != null)
                        finalResult.m_parent = FromVSServObject(prop2, needProviderMFA);

                    var clazz = ReflectionHelper.GetProperty(ReflectionHelper.GetProperty(propobj1, "ModelElementClass", null, null),
                        "ClassName", null, null).ToString();

                    // Only these four element classes get a type. Any other class name leaves
                    // m_type null.
                    if (clazz.Contains("SqlSimpleColumn"))
                        finalResult.m_type = "Column";
                    else if (clazz.Contains("SqlIndex"))
                        finalResult.m_type = "Index";
                    else if (clazz.Contains("SqlComputedColumn"))
                        finalResult.m_type = "ViewColumn";
                    else if (clazz.Contains("SqlSubroutineParameter"))
                        finalResult.m_type = "Param";

                    prop = ReflectionHelper.GetProperty(obj, "Parent", null, null);
                    prop2 = prop != null ? ReflectionHelper.GetProperty(prop, "Parent", null, null) : null;

                    if (prop2 != null)
                        finalResult.m_parent = FromVSServObject(prop2, needProviderMFA);
                }
                if (realType.Contains("StoredProcedureInstanceDisplayItem")) //Stored procedure
                {
                    string[] arr = ReflectionHelper.GetProperty(propobj1, "NameIdentifiers", null, null) as string[];
                    if (arr.Length == 0)
                        return null;
                    finalResult.m_schema = arr[0];
                    // For procedures and functions the parent name is the schema, arr[0].
                    finalResult.m_parentName = arr[0];//schema
                    finalResult.m_name = arr[1];
                    finalResult.m_type = "StoredProcedure";
                }
                if (realType.Contains("TableValuedFunctionInstanceDisplayItem") || realType.Contains("ScalarValuedFunctionInstanceDisplayItem")) //Function
                {
                    string[] arr = ReflectionHelper.GetProperty(propobj1, "NameIdentifiers", null, null) as string[];
                    if (arr.Length == 0)
                        return null;
                    finalResult.m_schema = arr[0];
                    finalResult.m_parentName = arr[0];//schema
                    finalResult.m_name = arr[1];
                    finalResult.m_type = "UserDefinedFunction";
                }
                if (realType.Contains("ViewInstanceDisplayItem")) //Views
                {
                    finalResult.m_type = "View";
                    var arr = ReflectionHelper.GetProperty(propobj1, "NameIdentifiers", null, null) as string[];
                    finalResult.m_schema = arr[0];
                    finalResult.m_name = arr[1];
                }



                finalResult.Session = session;
                finalResult.m_objType = SQLNodeTypeHelper.GetSqlObjType(finalResult.m_type);
                // Storing obj lets GetSSOEDataNode return it directly, without a search.
                finalResult.m_vsSSOEDataNode = obj;
                return finalResult;
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
                return null;
            }
        }

        internal object GetSSOEDataNode(object SQLServerExplorer)
        {
            // Nodes built by FromVSServObject already hold their item. Others are searched by
            // object type, using the session's server and database names, so the node must have a
            // session. A null result is not cached, so the next call searches again.
            if (m_vsSSOEDataNode == null)
            {
                object result = null;
                switch (m_objType)
                {
                    case ServerObjectType.Database:
                        result = ObjectExplorerHelper.findDatabase(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName);
                        break;
                    case ServerObjectType.Table:
                        result = ObjectExplorerHelper.findTable(this, SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name, "Tables");
                        break;
                    case ServerObjectType.View:
                        result = ObjectExplorerHelper.findTable(this, SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name, "Views");
                        break;
                    case ServerObjectType.StoredProcedure:
                        result = ObjectExplorerHelper.findSSOEStoredProcedure(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name);
                        break;
                    case ServerObjectType.UserDefinedFunction:
                        result = ObjectExplorerHelper.findSSOEUserFunction(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name);
                        break;
                    case ServerObjectType.Schema:
                        result = ObjectExplorerHelper.findSSOESchema(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name);
                        break;
                    case ServerObjectType.Param:
                        result = ObjectExplorerHelper.findSSOEParam(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name, ParentName);
                        break;
                    case ServerObjectType.Trigger:
                        // Triggers are searched under Tables first, then under Views if none was
                        // found.
                        result = ObjectExplorerHelper.findSSOETrigger(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name, "Tables");
                        if (result == null)
                            result = ObjectExplorerHelper.findSSOETrigger(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name, "Views");
                        break;
                    case ServerObjectType.Assembly:
                        result = ObjectExplorerHelper.findSSOEAssemblies(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name);
                        break;
                    case ServerObjectType.User:
                        result = ObjectExplorerHelper.findSSOEUser(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Name);
                        break;
                    case ServerObjectType.UserType:
                        result = ObjectExplorerHelper.findSSOEUserType(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, Name);
                        break;
                    case ServerObjectType.DDLTrigger:
                        result = ObjectExplorerHelper.findSSOEDDLTriggers(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Name);
                        break;
                    default:
                        // Every other type, such as columns, indexes and parameters, is looked up
                        // as a member of ParentName. Reading ParentName can trigger a parent
                        // lookup.
                        result = ObjectExplorerHelper.findColumn(SQLServerExplorer, Session.Session.ServerName, Session.Session.DatabaseName, Schema, ParentName, Name, this, false);
                        break;
                }
                m_vsSSOEDataNode = result;
            }
            return m_vsSSOEDataNode;
        }

        /// <summary>
        /// SSMS data node reference
        /// </summary>
        internal object SsmsDataNode { get { return m_ssmsDataNode; } set { m_ssmsDataNode = value; } }

        /// <summary>
        /// VS data node reference
        /// </summary>
        internal IVsDataExplorerNode VsDataNode { get { return m_vsDataNode; } set { m_vsDataNode = value; } }


        #endregion
    }
}
