/*
 * Selects the node for a given database object in the SQL Server Management Studio Object Explorer
 * tree. A private constructor builds a table of path templates for each object class. Initialize
 * creates this class once and registers it, and Instance hands it out. InvokeNavigateToNode turns
 * each template for the object's class into a full node path and finds the connection's explorer
 * hierarchy through reflection. SelectSMOObject then walks the tree depth first, expanding nodes
 * on the way, and SelectNode selects the match. The m_nodeExpanded flag is shared by the walk and
 * by the template loop, and it stops both once a node has been selected.
 */
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Complete;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.NavigateToObject;
using EnvDTE;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.Complete.Ssms
{
    /// <summary>
    /// Navigate to node functionality
    /// </summary>
    public class ObjectExplorerManager : IObjectExplorerManager
    {
        /// <summary>
        /// Works as a "node found" flag. InvokeNavigateToNode clears it at the start of each call,
        /// and SelectSMOObject sets it after SelectNode runs. While it is true, no more templates
        /// are tried, no more nodes are expanded and no more sibling nodes are visited.
        /// </summary>
        private bool m_nodeExpanded;
        /// <summary>
        /// Maps an object class name to its path templates. A key must equal the text of
        /// SqlObjectWrapper.ObjectClass exactly, because the lookup uses the dictionary's default
        /// case-sensitive string comparison. In each template, {0} is the server root path, {1} the
        /// database, {2} the object name and {3} the owner-qualified parent.
        /// </summary>
        private readonly Dictionary<string, string[]> m_urnFormats = new Dictionary<string, string[]>();

        //Assembly
        private string[] m_assemblyUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Assemblies\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Assemblies\\{2}"};

        //AsymmetricKey
        private string[] m_asymmetricKeyUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Security\\Asymmetric Keys\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Security\\Asymmetric Keys\\{2}"};

        //Certificate
        private string[] m_certificateUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Security\\Certificates\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Security\\Certificates\\{2}"};

        //Column
        private string[] m_columnUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Tables\\{3}\\Columns\\{2}",
        "{0}\\Databases\\{1}\\Tables\\System Tables\\{3}\\Columns\\{2}",
        "{0}\\Databases\\{1}\\Views\\{3}\\Columns\\{2}",
        "{0}\\Databases\\{1}\\Views\\System Views\\{3}\\Columns\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\{3}\\Columns\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{3}\\Columns\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Views\\{3}\\Columns\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Views\\System Views\\{3}\\Columns\\{2}"};

        //Contract
        private string[] m_contractUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Service Broker\\Contracts\\{2}",
        "{0}\\Databases\\{1}\\Service Broker\\Contracts\\System Contracts\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Contracts\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Contracts\\System Contracts\\{2}"};

        //Credential
        private string[] m_credentialUrnFormats = new[]
        {"{0}\\Security\\Credentials\\{2}"};

        //DATABASE
        private string[] m_databaseUrnFormats = new[]
        {"{0}\\Databases\\{1}"};

        //DDLTrigger
        private string[] m_ddlTriggerUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Database Triggers\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Database Triggers\\{2}"};

        //Default
        private string[] m_defaultUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Defaults\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Defaults\\{2}"};

        //EventNotification
        private string[] m_eventNotificationUrnFormats;

        //FulltextCatalog
        private string[] m_fullTextCatalogUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Storage\\Full Text Catalogs\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Storage\\Full Text Catalogs\\{2}"};

        //Index
        private string[] m_indexUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Tables\\{3}\\Indexes\\{2}",
        "{0}\\Databases\\{1}\\Tables\\SystemTables\\{3}\\Indexes\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\{3}\\Indexes\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{3}\\Indexes\\{2}"};

        //MessageType
        private string[] m_messageTypeUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Service Broker\\Message Types\\{2}",
        "{0}\\Databases\\{1}\\Service Broker\\Message Types\\System Message Types\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Message Types\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Message Types\\System Message Types\\{2}"};

        //Parameter
        private string[] m_parameterUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Functions\\System Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\System Functions\\{3}\\Parameters\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{3}\\Parameters\\{2}"};

        //PartitionFunction
        private string[] m_partitionFunctionUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Storage\\Partition Functions\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Storage\\Partition Functions\\{2}"};

        //PartitionSchema
        private string[] m_partitionSchemaUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Storage\\Partition Schemes\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Storage\\Partition Schemes\\{2}"};

        //Queue
        private string[] m_queueUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Service Broker\\Queues\\{2}",
        "{0}\\Databases\\{1}\\Service Broker\\Queues\\System Queues\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Queues\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Queues\\System Queues\\{2}"};

        //RemoteServiceBinding
        private string[] m_remoteServiceBindingUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Service Broker\\Remote Service Binding\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Remote Service Binding\\{2}"};

        //Role
        private string[] m_roleUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Security\\Roles\\Database Roles\\{2}",
        "{0}\\Databases\\{1}\\Security\\Roles\\Application Roles\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Security\\Roles\\Database Roles\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Security\\Roles\\Application Roles\\{2}"};

        //Route
        private string[] m_routeUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Service Broker\\Routes\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Routes\\{2}"};

        //Rule
        private string[] m_ruleUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Rules\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Rules\\{2}"};

        //Schema
        private string[] m_schemeUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Security\\Schemas\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Security\\Schemas\\{2}"};

        //Service
        private string[] m_serviceUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Service Broker\\Services\\{2}",
        "{0}\\Databases\\{1}\\Service Broker\\Services\\System Services\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Services\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Services\\System Services\\{2}"};

        //Procedure
        private string[] m_storedProcedureUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{2}"};

        //SymmetricKey
        private string[] m_symmetricKeyUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Security\\Symmetric Keys\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Security\\Symmetric Keys\\{2}"};

        //Synonym
        private string[] m_synonymKeyUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Synonyms\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Synonyms\\{2}"};

        //SystemTable
        private string[] m_systemTableKeyUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Tables\\SystemTables\\{2}",
        "{0}\\Databases\\{1}\\Tables\\System Tables\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{2}"};

        //Table
        private string[] m_tableUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Tables\\{2}",
        "{0}\\Databases\\{1}\\Tables\\SystemTables\\{2}",
        "{0}\\Databases\\{1}\\Tables\\System Tables\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{2}"};

        //Trigger
        private string[] m_triggerUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Tables\\{3}\\Triggers\\{2}",
        "{0}\\Databases\\{1}\\Tables\\SystemTables\\{3}\\Triggers\\{2}",
        "{0}\\Databases\\{1}\\Tables\\System Tables\\{3}\\Triggers\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\{3}\\Triggers\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{3}\\Triggers\\{2}"};

        //DataType
        private string[] m_userDefinedDataTypeUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Types\\USer-Defined Data Types\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Types\\USer-Defined Types\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Types\\USer-Defined Table Types\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Types\\User-Defined Data Types\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Types\\User-Defined Types\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Types\\User-Defined Table Types\\{2}"};

        //Function
        private string[] m_userFunctionUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{2}",
        "{0}\\Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{2}"};

        //View
        private string[] m_viewUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Views\\{2}",
        "{0}\\Databases\\{1}\\Views\\System Views\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Views\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Views\\System Views\\{2}"};

        //XmlSchemaCollection
        private string[] m_xmlSchemaCollectionUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Types\\XML Schema Collections\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Types\\XML Schema Collections\\{2}"};

        //UserUrnFormat
        private string[] m_userUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Security\\Users\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Security\\Users\\{2}"};

        //FulltextStoplist
        private string[] m_fullTextStoplistUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Storage\\Full Text Stoplists\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Storage\\Full Text Stoplists\\{2}"};

        //SequenceFormat
        private string[] m_sequenceUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Programmability\\Sequences\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Programmability\\Sequences\\{2}"};

        //SearchPropertyList
        private string[] m_searchPropertyListUrnFormats = new[]
        {"{0}\\Databases\\{1}\\Storage\\Search Property Lists\\{2}",
        "{0}\\Databases\\System Databases\\{1}\\Storage\\Search Property Lists\\{2}"};

        /// <summary>
        /// Holds the single instance. It stays null until Initialize runs, and Instance throws
        /// while it is null.
        /// </summary>
        private static ObjectExplorerManager s_objectExplorerManager;

        /// <summary>
        /// Fills m_urnFormats from the template arrays above. Dictionary.Add throws on a repeated
        /// key, so each class name may appear only once here. Arrays that are not added are never
        /// looked up.
        /// </summary>
        private ObjectExplorerManager()
        {
            m_urnFormats.Add("Assembly", m_assemblyUrnFormats);
            m_urnFormats.Add("AsymmetricKey", m_asymmetricKeyUrnFormats);
            m_urnFormats.Add("Certificate", m_certificateUrnFormats);
            m_urnFormats.Add("Column", m_columnUrnFormats);
            m_urnFormats.Add("Contract", m_contractUrnFormats);
            m_urnFormats.Add("Credential", m_credentialUrnFormats);
            m_urnFormats.Add("DATABASE", m_databaseUrnFormats);
            m_urnFormats.Add("DDLTrigger", m_ddlTriggerUrnFormats);
            m_urnFormats.Add("Default", m_defaultUrnFormats);
            // m_eventNotificationUrnFormats is never assigned, so this key maps to null. The null
            // check in InvokeNavigateToNode then sends EventNotification objects straight to the
            // "no nodes" warning.
            m_urnFormats.Add("EventNotification", m_eventNotificationUrnFormats);
            m_urnFormats.Add("FulltextCatalog", m_fullTextCatalogUrnFormats);
            m_urnFormats.Add("Index", m_indexUrnFormats);
            m_urnFormats.Add("MessageType", m_messageTypeUrnFormats);
            m_urnFormats.Add("Parameter", m_parameterUrnFormats);
            m_urnFormats.Add("PartitionFunction", m_partitionFunctionUrnFormats);
            m_urnFormats.Add("PartitionSchema", m_partitionSchemaUrnFormats);
            m_urnFormats.Add("Queue", m_queueUrnFormats);
            m_urnFormats.Add("RemoteServiceBinding", m_remoteServiceBindingUrnFormats);
            m_urnFormats.Add("Role", m_roleUrnFormats);
            m_urnFormats.Add("Route", m_routeUrnFormats);
            m_urnFormats.Add("Rule", m_ruleUrnFormats);
            m_urnFormats.Add("Schema", m_schemeUrnFormats);
            m_urnFormats.Add("Service", m_serviceUrnFormats);
            m_urnFormats.Add("Procedure", m_storedProcedureUrnFormats);
            m_urnFormats.Add("SymmetricKey", m_symmetricKeyUrnFormats);
            m_urnFormats.Add("Synonym", m_synonymKeyUrnFormats);
            m_urnFormats.Add("Table", m_tableUrnFormats);
            m_urnFormats.Add("Trigger", m_triggerUrnFormats);
            m_urnFormats.Add("DataType", m_userDefinedDataTypeUrnFormats);
            m_urnFormats.Add("Function", m_userFunctionUrnFormats);
            m_urnFormats.Add("View", m_viewUrnFormats);
            m_urnFormats.Add("XmlSchemaCollection", m_xmlSchemaCollectionUrnFormats);
            m_urnFormats.Add("User", m_userUrnFormats);
            m_urnFormats.Add("FulltextStopList", m_fullTextStoplistUrnFormats);
            m_urnFormats.Add("Sequence", m_sequenceUrnFormats);
            m_urnFormats.Add("SearchPropertyList", m_searchPropertyListUrnFormats);
        }

        /// <summary>
        /// Gets the object explorer manager.
        /// </summary>
        /// <value>The instance.</value>
        public static ObjectExplorerManager Instance
        {
            // Gives no lazy creation. Callers must run Initialize first, or they get the exception
            // below.
            get
            {
                if (s_objectExplorerManager == null)
                {
                    throw new Exception("ObjectExplorerManager not initialized!");
                }

                return s_objectExplorerManager;
            }
        }

        /// <summary>
        /// Initializes Navigate to node functionality.
        /// </summary>
        public static void Initialize()
        {
            // The null check makes repeated calls harmless: only the first call creates the
            // instance and registers it with ContractsManager.
            if (s_objectExplorerManager == null)
            {
                s_objectExplorerManager = new ObjectExplorerManager();

                //Register contract
                ContractsManager.RegisterContract(Instance);
            }
        }

        /// <summary>
        /// Invokes the navigate to node.
        /// </summary>
        /// <param name="currentSession">The current session.</param>
        /// <param name="sqlObject">The SQL object.</param>
        public void InvokeNavigateToNode(object currentSession, object sqlObject, object serviceProvider)
        {
            try
            {
                // Clears the flag left by any earlier navigation, so the loop and the final
                // warning depend only on this call.
                m_nodeExpanded = false;

                string[] urnFormats = null;

                // The object must be a SqlObjectWrapper. With any other argument the cast yields
                // null, the next line throws, and the catch block only logs the exception.
                var objectWrapper = sqlObject as SqlObjectWrapper;
                var objectClass = objectWrapper.ObjectClass.ToString();
                // An unknown class leaves urnFormats null. That skips the search and ends with the
                // warning below.
                if (m_urnFormats.ContainsKey(objectClass))
                {
                    urnFormats = m_urnFormats[objectClass];
                }

                if (urnFormats != null)
                {
                    var session = currentSession as CurrentSession;

                    // This connection description serves only to pick the explorer hierarchy for
                    // the session's server. For a DATABASE object, the object's own name stands in
                    // for the session database.
                    var connection = new SqlConnectionInfo();
                    connection.ServerName = session.ServerName;
                    connection.DatabaseName = objectClass.Equals("DATABASE")
                                                ? objectWrapper.Name : session.DatabaseName;
                    connection.UseIntegratedSecurity = session.TrustedConnection;

                    // SQL authentication credentials are copied only when the session does not use
                    // a trusted connection.
                    if (!session.TrustedConnection)
                    {
                        connection.UserName = session.Login;
                        connection.Password = session.Password;
                    }

                    string parentName = objectWrapper.GetParentName(currentSession as CurrentSession);

                    string name = objectWrapper.Name;
                    // For the classes listed here, the owner is left empty, so names are not
                    // schema-qualified. For every other class the wrapper's Owner is used as the
                    // prefix.
                    string owner = objectClass != "FulltextCatalog" && objectClass != "FulltextStopList" &&
                                   objectClass != "MessageType" && objectClass != "Assembly" &&
                                   objectClass != "Contract" && objectClass != "Service" &&
                                   objectClass != "Role" && objectClass != "Route" &&
                                   objectClass != "SearchPropertyList" && objectClass != "Certificate" &&
                                   objectClass != "AsymmetricKey"
                                       ? objectWrapper.Owner : string.Empty;

                    // Templates are tried in array order, and the loop stops at the first one
                    // whose path leads to a selected node. Each array therefore lists
                    // user-database locations before the System Databases ones.
                    foreach (string urnFormat in urnFormats)
                    {
                        // The hierarchy is looked up again for every template. A null result, for
                        // example when no connection is open in Object Explorer, skips that
                        // template without trying a path.
                        var hierarchy = GetHierarchyForConnection(connection, serviceProvider as ServiceProvider);

                        if (hierarchy != null)
                        {
                            var rootNode = hierarchy.Root;

                            var path = string.Empty;
                            // A "{3}" marks a child object (column, index, trigger or parameter)
                            // that sits under its parent node. For example, root "SRV1", database
                            // "Sales", column "Id" and parent dbo.Orders give
                            // "SRV1\Databases\Sales\Tables\dbo.Orders\Columns\Id".
                            if (urnFormat.IndexOf("{3}", StringComparison.InvariantCultureIgnoreCase) > -1)
                            {
                                path = string.Format(urnFormat,
                                               rootNode.FullPath,
                                               session.DatabaseName,
                                               name,
                                               !string.IsNullOrEmpty(owner) ? owner + "." + parentName : parentName);
                            }
                            else if (objectWrapper.ObjectClass.Equals("DATABASE"))
                            {
                                // Fills in only the root path and the object name, which is all
                                // the database template "{0}\Databases\{1}" uses.
                                path = string.Format(urnFormat, rootNode.FullPath, name);
                            }
                            else if (objectWrapper.SqlObject is Sql2005Schema)
                            {
                                // Schemas are matched by their bare name, without an owner prefix.
                                // parentName fills {3}, which the schema templates do not use.
                                path = string.Format(urnFormat,
                                                     rootNode.FullPath,
                                                     session.DatabaseName,
                                                     name,
                                                     parentName);
                            }
                            else
                            {
                                // The object name gets its owner as a prefix when one is known.
                                // For example, owner "dbo" and table "Orders" give
                                // "SRV1\Databases\Sales\Tables\dbo.Orders". parentName is passed
                                // as well but is ignored by templates without {3}.
                                path = string.Format(urnFormat,
                                                     rootNode.FullPath,
                                                     session.DatabaseName,
                                                     !string.IsNullOrEmpty(owner) ? owner + "." + name : name,
                                                     parentName);
                            }

                            // Searches from the hierarchy root. The call returns nothing, so
                            // success is read from m_nodeExpanded afterwards.
                            SelectSMOObject(rootNode, path, serviceProvider as ServiceProvider);

                            if (m_nodeExpanded == true)
                            {
                                break;
                            }
                        }
                    }
                }

                // This is reached when no template produced a selection, including an unknown
                // class, an unconnected server or a path missing from the tree.
                if (m_nodeExpanded == false)
                {
                    Messages.ShowWarning(
                          string.Format("The Object Explorer doesn’t contain nodes for {0} objects", objectClass));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller gets neither an exception nor
                // the warning.
                LogHelper.LogException("Calling InvokeNavigateToNode SSMS", ex);
            }
        }

        /// <summary>
        /// Select tree node matching pattern - recursively
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pattern"></param>
        /// <param name="serviceProvider"></param>
        private void SelectSMOObject(HierarchyTreeNode node, string pattern, ServiceProvider serviceProvider)
        {
            // Walks the tree depth first and descends only into children whose path is a prefix of
            // the pattern. The first matching child is passed to SelectNode, and the shared flag
            // then ends the whole search.
            if (node != null)
            {
                // Nodes that cannot expand are never searched. Once the flag is set, recursive
                // calls still on the stack stop expanding further nodes.
                if (node.Expandable && m_nodeExpanded == false)
                {
                    //node.Expanded is true by default it seems, force enumeration
                    EnumerateChildrenSynchronously(node);
                    node.Expand();

                    // The children are read only after the synchronous enumeration and Expand
                    // above, so nodes that load on demand are present before comparison.
                    foreach (HierarchyTreeNode childNode in node.Nodes)
                    {
                        if (m_nodeExpanded == true)
                        {
                            break;
                        }

                        // Drops the " (Read-Only)" label suffix, so a read-only database node
                        // still matches a path built from the plain database name.
                        string fullPath = childNode.FullPath.Replace(" (Read-Only)", string.Empty);

                        // A match is either the same path, ignoring case, or a longer node label
                        // containing the pattern followed by a space. The second rule covers
                        // labels with extra text. For example, pattern "...\Columns\Id" matches
                        // "...\Columns\Id (PK, int)". This second test uses the unstripped
                        // FullPath.
                        if (pattern.Equals(fullPath, StringComparison.InvariantCultureIgnoreCase) ||
                            (fullPath.Length > pattern.Length && childNode.FullPath.IndexOf(pattern + " ", StringComparison.InvariantCultureIgnoreCase) > -1))
                        {
                            SelectNode(childNode, serviceProvider);
                            m_nodeExpanded = true;
                            break;
                        }
                        else if (pattern.Length > fullPath.Length && pattern.IndexOf(fullPath + "\\", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            SelectSMOObject(childNode, pattern, serviceProvider);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Select node in Object Explorer tree
        /// </summary>
        /// <param name="node"></param>
        /// <param name="serviceProvider"></param>
        private void SelectNode(HierarchyTreeNode node, ServiceProvider serviceProvider)
        {
            // The tree node must also act as an IServiceProvider that exposes INodeInformation.
            // Otherwise nothing is selected, although the caller still sets the found flag.
            var nodeInformation = node as IServiceProvider;

            if (nodeInformation != null)
            {
                var nodeInformationService = nodeInformation.GetService(typeof(INodeInformation)) as INodeInformation;

                if (nodeInformationService != null)
                {
                    // SynchronizeTree asks the Object Explorer service to select the node
                    // described by the node information.
                    var service = (IObjectExplorerService)serviceProvider.GetService(typeof(IObjectExplorerService));

                    service.SynchronizeTree(nodeInformationService);

                    // Pumps Windows messages until the node reports it has finished expanding, so
                    // the Collapse below acts on a fully loaded node and the UI keeps responding.
                    while (node.Expanding == true)
                    {
                        Application.DoEvents();
                    }

                    // Collapses the selected node's underlying tree view node after
                    // synchronization, leaving the selection in place without an open subtree.
                    node.Treenode.Collapse();
                }
            }
        }

        /// <summary>
        /// Gets the hierarchy for connection.
        /// </summary>
        /// <param name="connection">The current connection.</param>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns></returns>
        private IExplorerHierarchy GetHierarchyForConnection(SqlConnectionInfo connection, ServiceProvider serviceProvider)
        {
            // Reaches private members of the Object Explorer service by reflection and tries two
            // layouts in turn. If any member is missing and its lookup returns null, the exception
            // that follows is logged and null is returned.
            try
            {
                var service = (IObjectExplorerService)serviceProvider.GetService(typeof(IObjectExplorerService));
                var type = service.GetType();

                // Looks for the private tree view field under two names, "tree" and then
                // "objectExplorerTree".
                FieldInfo treeField = type.GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
                if (treeField == null)
                {
                    treeField = type.GetField("objectExplorerTree", BindingFlags.Instance | BindingFlags.NonPublic);
                }

                var treeView = treeField.GetValue(service) as TreeView;
                // A tree with no nodes has no server connections, so there is no hierarchy to
                // return.
                if (treeView != null && treeView.Nodes.Count == 0)
                {
                    return null;
                }

                var serviceType = service.GetType();

                // In the first layout, the service has a private GetHierarchy method. In the
                // second, the hierarchies are reached through a private Tree property.
                MethodInfo methodInfo = serviceType.GetMethod("GetHierarchy", BindingFlags.Instance | BindingFlags.NonPublic);
                if (methodInfo == null)
                {
                    // get_Tree is the getter of the private Tree property, called here as a
                    // method.
                    MethodInfo getTreeInfo = serviceType.GetMethod("get_Tree", BindingFlags.Instance | BindingFlags.NonPublic);

                    var tree = getTreeInfo.Invoke(service, null);
                    if (tree != null)
                    {
                        var treeType = tree.GetType();
                        var treeGetHierarchy = treeType.GetMethod("GetHierarchy");
                        if (treeGetHierarchy != null)
                        {
                            // GetHierarchy on the tree is only checked for existence. The
                            // hierarchies are then read from the private Hierarchies dictionary.
                            var hierarchiesInfo = tree.GetType().GetProperty("Hierarchies", BindingFlags.Instance | BindingFlags.NonPublic);
                            if (hierarchiesInfo != null)
                            {
                                var hierarchies = hierarchiesInfo.GetValue(tree, null) as Dictionary<string, IExplorerHierarchy>;
                                if (hierarchies != null)
                                {
                                    foreach (KeyValuePair<string, IExplorerHierarchy> explorerHierarchy in hierarchies)
                                    {
                                        // Returns the first hierarchy whose key contains the
                                        // server name as a substring, in dictionary enumeration
                                        // order. Null is returned if none matches.
                                        if (explorerHierarchy.Key.Contains(connection.ServerName))
                                        {
                                            return explorerHierarchy.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    var parameters = new object[] { connection };
                    // GetHierarchy is called with the connection alone when it takes one
                    // parameter. With any other parameter count, a trailing null is appended as a
                    // second argument.
                    if (methodInfo.GetParameters().Length != 1)
                    {
                        parameters = new object[] { connection, null };
                    }

                    // The as-cast turns a result of an unexpected type into null instead of an
                    // exception.
                    var hierarchy = methodInfo.Invoke(service, parameters) as IExplorerHierarchy;
                    return hierarchy;
                }
            }
            catch (Exception ex)
            {
                // Reflection errors and invocation errors are logged only, so the caller sees a
                // null hierarchy and skips that template.
                LogHelper.LogException("Getting ObjectExplorer hierarchy", ex);
            }

            return null;
        }

        /// <summary>
        /// Path from SQL Server 2012 release
        /// </summary>
        /// <param name="node"></param>
        private void EnumerateChildrenSynchronously(HierarchyTreeNode node)
        {
            // The EnumerateChildren(bool) overload is looked up by reflection because it may not
            // exist on the node type. If it is found, it is called with false; otherwise the
            // parameterless overload is used.
            Type nodeType = node.GetType();
            MethodInfo methodInfo = nodeType.GetMethod("EnumerateChildren", new[] { typeof(bool) });

            if (methodInfo != null)
            {
                methodInfo.Invoke(node, new object[] { false });
            }
            else
            {
                node.EnumerateChildren();
            }
        }
    }
}
