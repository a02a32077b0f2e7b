/*
 * Moves the SSMS Object Explorer to an object found by search, using a table from object type
 * names to path templates. The single instance is built by Initialize, which also registers it
 * with ContractsManager; Instance throws until then. InvokeNavigateToNode builds a connection from
 * the session, fills each template for the type in turn, and walks the tree from the hierarchy
 * root with SelectSMOObject. That walk expands nodes, compares their full paths with the filled
 * template and recurses only into path prefixes. The shared nodeExpanded flag stops the recursion
 * and the template loop at the first match. The hierarchy and synchronous child enumeration are
 * reached by reflection over the running SSMS types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using SelsaRen.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Search.Contracts;
using SelsaRen.Search.Db;
using SelsaRen.Search.Ssms.Properties;
using System.Reflection.Emit;
using SelsaRen.Search.Properties;
using System.ComponentModel;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Search.ToolWindow;

namespace SelsaRen.Search.Ssms
{
    public class ObjectExplorerManager : IObjectExplorerManager
    {

        #region Memebers
        /// <summary>
        /// Shared by InvokeNavigateToNode and every level of the recursive SelectSMOObject. It is
        /// reset at the start of each navigation and set once a node is selected; after that,
        /// remaining siblings, recursion levels and templates are skipped.
        /// </summary>
        bool nodeExpanded;
        #endregion

        #region Instance

        /// <summary>
        /// Keys are the object type strings passed to InvokeNavigateToNode, compared exactly and
        /// case-sensitively by the default comparer. Several keys share one array. In the templates
        /// {0} is the hierarchy root FullPath, {1} the database name, {2} the object name and {3}
        /// the parent name, and a template is tried only after the one before it found nothing.
        /// </summary>
        Dictionary<string, string[]> urnFormats = new Dictionary<string, string[]>();

        #region Object type - URN formats mapping
        /// <summary>
        /// Most types have a pair of templates: first under a user database, then under the "System
        /// Databases" folder, so objects in system databases are found by the second.
        /// </summary>
        string[] assemblyUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Assemblies\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Assemblies\{2}"
        };

        string[] asymmetricKeyUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Security\Asymmetric Keys\{2}",
            @"{0}\Databases\System Databases\{1}\Security\Asymmetric Keys\{2}"
        };

        string[] certificateUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Security\Certificates\{2}",
            @"{0}\Databases\System Databases\{1}\Security\Certificates\{2}"
        };

        /// <summary>
        /// Templates with {3} find an object under its parent. Example: root "SRV", database
        /// "Sales", column "Id", schema "dbo", parent "Orders" give
        /// "SRV\Databases\Sales\Tables\dbo.Orders\Columns\Id" from the first template.
        /// </summary>
        string[] columnUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Tables\{3}\Columns\{2}",
            @"{0}\Databases\{1}\Tables\System Tables\{3}\Columns\{2}",
            @"{0}\Databases\{1}\Views\{3}\Columns\{2}",
            @"{0}\Databases\{1}\Views\System Views\{3}\Columns\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\{3}\Columns\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\System Tables\{3}\Columns\{2}",
            @"{0}\Databases\System Databases\{1}\Views\{3}\Columns\{2}",
            @"{0}\Databases\System Databases\{1}\Views\System Views\{3}\Columns\{2}"
        };

        string[] contractUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Service Broker\Contracts\{2}",
            @"{0}\Databases\{1}\Service Broker\Contracts\System Contracts\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Contracts\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Contracts\System Contracts\{2}"
        };

        /// <summary>
        /// Never assigned, so it stays null; the "Credential" key then maps to null, and
        /// InvokeNavigateToNode treats that as no templates and shows the not-found warning.
        /// </summary>
        string[] credentialUrnFormats;

        string[] ddlTriggerUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Database Triggers\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Database Triggers\{2}"
        };

        string[] defaultUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Defaults\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Defaults\{2}"
        };

        /// <summary>
        /// Also left null, so "Event Notification" ends in the not-found warning as well.
        /// </summary>
        string[] eventNotificationUrnFormats;

        string[] fullTextCatalogUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Storage\Full Text Catalogs\{2}",
            @"{0}\Databases\System Databases\{1}\Storage\Full Text Catalogs\{2}"
        };

        string[] indexUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Tables\{3}\Indexes\{2}",
            @"{0}\Databases\{1}\Tables\SystemTables\{3}\Indexes\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\{3}\Indexes\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\System Tables\{3}\Indexes\{2}"
        };

        string[] messageTypeUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Service Broker\Message Types\{2}",
            @"{0}\Databases\{1}\Service Broker\Message Types\System Message Types\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Message Types\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Message Types\System Message Types\{2}"
        };

        /// <summary>
        /// {3} here is the owning stored procedure or function. The templates cover procedures, the
        /// function folders and the system folders, in user databases and then in system databases.
        /// </summary>
        string[] parameterUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Stored Procedures\{3}\Parameters\{2}",
            @"{0}\Databases\{1}\Programmability\Functions\Table-valued Functions\{3}\Parameters\{2}",
            @"{0}\Databases\{1}\Programmability\Functions\Scalar-valued Functions\{3}\Parameters\{2}",
            @"{0}\Databases\{1}\Programmability\Functions\Aggregate Functions\{3}\Parameters\{2}",
            @"{0}\Databases\{1}\Programmability\Functions\System Functions\{3}\Parameters\{2}",
            @"{0}\Databases\{1}\Programmability\Stored Procedures\System Stored Procedures\{3}\Parameters\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Stored Procedures\{3}\Parameters\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Functions\Table-valued Functions\{3}\Parameters\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Functions\Scalar-valued Functions\{3}\Parameters\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Functions\Aggregate Functions\{3}\Parameters\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Functions\System Functions\{3}\Parameters\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Stored Procedures\System Stored Procedures\{3}\Parameters\{2}"
        };

        string[] partitionFunctionUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Storage\Partition Functions\{2}",
            @"{0}\Databases\System Databases\{1}\Storage\Partition Functions\{2}"
        };

        string[] partitionSchemaUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Storage\Partition Schemes\{2}",
            @"{0}\Databases\System Databases\{1}\Storage\Partition Schemes\{2}"
        };

        string[] queueUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Service Broker\Queues\{2}",
            @"{0}\Databases\{1}\Service Broker\Queues\System Queues\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Queues\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Queues\System Queues\{2}"
        };

        string[] remoteServiceBindingUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Service Broker\Remote Service Binding\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Remote Service Binding\{2}"
        };

        string[] roleUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Security\Roles\Database Roles\{2}",
            @"{0}\Databases\{1}\Security\Roles\Application Roles\{2}",
            @"{0}\Databases\System Databases\{1}\Security\Roles\Database Roles\{2}",
            @"{0}\Databases\System Databases\{1}\Security\Roles\Application Roles\{2}"
        };

        string[] routeUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Service Broker\Routes\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Routes\{2}"
        };

        string[] ruleUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Rules\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Rules\{2}"
        };

        string[] schemeUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Security\Schemas\{2}",
            @"{0}\Databases\System Databases\{1}\Security\Schemas\{2}"
        };

        string[] serviceUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Service Broker\Services\{2}",
            @"{0}\Databases\{1}\Service Broker\Services\System Services\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Services\{2}",
            @"{0}\Databases\System Databases\{1}\Service Broker\Services\System Services\{2}"
        };

        string[] storedProcedureUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Stored Procedures\{2}",
            @"{0}\Databases\{1}\Programmability\Stored Procedures\System Stored Procedures\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Stored Procedures\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Stored Procedures\System Stored Procedures\{2}"
        };

        string[] symmetricKeyUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Security\Symmetric Keys\{2}",
            @"{0}\Databases\System Databases\{1}\Security\Symmetric Keys\{2}"
        };

        string[] synonymKeyUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Synonyms\{2}",
            @"{0}\Databases\System Databases\{1}\Synonyms\{2}"
        };

        /// <summary>
        /// No key in the constructor refers to this array; "System Table" uses tableUrnFormats.
        /// </summary>
        string[] systemTableKeyUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Tables\SystemTables\{2}",
            @"{0}\Databases\{1}\Tables\System Tables\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\System Tables\{2}"
        };
        
        /// <summary>
        /// Shared by the "Table", "User Table" and "System Table" keys. The plain Tables folder
        /// comes first, so a user table is usually matched by the first template.
        /// </summary>
        string[] tableUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Tables\{2}",
            @"{0}\Databases\{1}\Tables\SystemTables\{2}",
            @"{0}\Databases\{1}\Tables\System Tables\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\System Tables\{2}"
        };

        /// <summary>
        /// Table triggers are looked up under their table ({3}), unlike database-level triggers,
        /// which are in ddlTriggerUrnFormats without a parent.
        /// </summary>
        string[] triggerUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Tables\{3}\Triggers\{2}",
            @"{0}\Databases\{1}\Tables\SystemTables\{3}\Triggers\{2}",
            @"{0}\Databases\{1}\Tables\System Tables\{3}\Triggers\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\{3}\Triggers\{2}",
            @"{0}\Databases\System Databases\{1}\Tables\System Tables\{3}\Triggers\{2}"
        };

        string[] userDefinedDataTypeUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Types\USer-Defined Data Types\{2}",
            @"{0}\Databases\{1}\Programmability\Types\USer-Defined Types\{2}", 
            @"{0}\Databases\System Databases\{1}\Programmability\Types\User-Defined Data Types\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Types\User-Defined Types\{2}"
        };
        
        string[] userFunctionUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Functions\Table-valued Functions\{2}",
            @"{0}\Databases\{1}\Programmability\Functions\Scalar-valued Functions\{2}",
            @"{0}\Databases\{1}\Programmability\Functions\Aggregate Functions\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Functions\Table-valued Functions\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Functions\Scalar-valued Functions\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Functions\Aggregate Functions\{2}"
        };

        string[] viewUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Views\{2}",
            @"{0}\Databases\{1}\Views\System Views\{2}",
            @"{0}\Databases\System Databases\{1}\Views\{2}",
            @"{0}\Databases\System Databases\{1}\Views\System Views\{2}"
        };
        
        string[] xmlSchemaCollectionUrnFormats =new[]
        {
            @"{0}\Databases\{1}\Programmability\Types\XML Schema Collections\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Types\XML Schema Collections\{2}"
        };
        
        string[] userUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Security\Users\{2}",
            @"{0}\Databases\System Databases\{1}\Security\Users\{2}"
        };
        
        string[] fullTextStoplistUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Storage\Full Text Stoplists\{2}",
            @"{0}\Databases\System Databases\{1}\Storage\Full Text Stoplists\{2}"
        };
        
        string[] sequenceUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Programmability\Sequences\{2}",
            @"{0}\Databases\System Databases\{1}\Programmability\Sequences\{2}"
        };
        
        string[] searchPropertyListUrnFormats = new[]
        {
            @"{0}\Databases\{1}\Storage\Search Property Lists\{2}",
            @"{0}\Databases\System Databases\{1}\Storage\Search Property Lists\{2}"
        };
        #endregion

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each type name may appear only once here.
        /// Several names point to one array: "Procedure"/"Stored Procedure", four function names
        /// and three table names.
        /// </summary>
        private ObjectExplorerManager()
        {
            this.urnFormats.Add("Assembly", this.assemblyUrnFormats);
            this.urnFormats.Add("Asymmetric key", this.asymmetricKeyUrnFormats);
            this.urnFormats.Add("Certificate", this.certificateUrnFormats);
            this.urnFormats.Add("Column", this.columnUrnFormats);
            this.urnFormats.Add("Contract", this.contractUrnFormats);
            this.urnFormats.Add("Credential", this.credentialUrnFormats);
            this.urnFormats.Add("DDL Trigger", this.ddlTriggerUrnFormats);
            this.urnFormats.Add("Default", this.defaultUrnFormats);
            this.urnFormats.Add("Event Notification", this.eventNotificationUrnFormats);
            this.urnFormats.Add("Full Text Catalog", this.fullTextCatalogUrnFormats);
            this.urnFormats.Add("Index", this.indexUrnFormats);
            this.urnFormats.Add("Message Type", this.messageTypeUrnFormats);
            this.urnFormats.Add("Parameter", this.parameterUrnFormats);
            this.urnFormats.Add("Partition Function", this.partitionFunctionUrnFormats);
            this.urnFormats.Add("Partition Schema", this.partitionSchemaUrnFormats);
            this.urnFormats.Add("Queue", this.queueUrnFormats);
            this.urnFormats.Add("Remote Service Binding", this.remoteServiceBindingUrnFormats);
            this.urnFormats.Add("Role", this.roleUrnFormats);
            this.urnFormats.Add("Route", this.routeUrnFormats);
            this.urnFormats.Add("Rule", this.ruleUrnFormats);
            this.urnFormats.Add("Schema", this.schemeUrnFormats);
            this.urnFormats.Add("Service", this.serviceUrnFormats);
            this.urnFormats.Add("Procedure", this.storedProcedureUrnFormats);
            this.urnFormats.Add("Stored Procedure", this.storedProcedureUrnFormats);
            this.urnFormats.Add("Symmetric key", this.symmetricKeyUrnFormats);
            this.urnFormats.Add("Synonym", this.synonymKeyUrnFormats);
            this.urnFormats.Add("Table", this.tableUrnFormats);
            this.urnFormats.Add("User Table", this.tableUrnFormats);
            this.urnFormats.Add("System Table", this.tableUrnFormats);
            this.urnFormats.Add("Trigger", this.triggerUrnFormats);
            this.urnFormats.Add("User defined datatype", this.userDefinedDataTypeUrnFormats);
            this.urnFormats.Add("User Function", this.userFunctionUrnFormats);
            this.urnFormats.Add("User Defined Function", this.userFunctionUrnFormats);
            this.urnFormats.Add("Table Function", this.userFunctionUrnFormats);
            this.urnFormats.Add("Inline Table Function", this.userFunctionUrnFormats);
            this.urnFormats.Add("View", this.viewUrnFormats);
            this.urnFormats.Add("XML schema collection", this.xmlSchemaCollectionUrnFormats);
            this.urnFormats.Add("User", this.userUrnFormats);
            this.urnFormats.Add("Full Text Stoplist", this.fullTextStoplistUrnFormats);
            this.urnFormats.Add("Sequence", this.sequenceUrnFormats);
            this.urnFormats.Add("Search Property List", this.searchPropertyListUrnFormats);
        }

        /// <summary>
        /// Only Initialize assigns this field, once.
        /// </summary>
        private static ObjectExplorerManager m_objectExplorerManager;
        public static ObjectExplorerManager Instance
        {
            get
            {
                // Callers must run Initialize first; until then Instance throws instead of
                // returning null.
                if (m_objectExplorerManager == null)
                    throw new Exception("ObjectExplorerManager not initialized!");

                return m_objectExplorerManager;
            }
        }

        /// <summary>
        /// Repeated calls do nothing, so the instance is built and registered with ContractsManager
        /// only on the first call.
        /// </summary>
        public static void Initialize()
        {
            if (m_objectExplorerManager == null)
            {
                m_objectExplorerManager = new ObjectExplorerManager();
                ContractsManager.RegisterContract(Instance);
            }
        }

        #endregion

        #region IObjectExplorerManager
        /// <summary>
        /// Go to object selected from search
        /// </summary>
        public void InvokeNavigateToNode(CurrentSession cs, 
                                            string objectType, 
                                            string objectSchema, 
                                            string objectName, 
                                            string parentName)
        {

            // Any exception in the lookup, connection or tree walk is logged here and not shown to
            // the user; in that case the not-found warning is skipped as well.
            try
            {
                // Cleared so that a success from an earlier navigation does not stop this search
                // at once.
                nodeExpanded = false;
                string[] urnFormat = null;
            
                // An unknown type leaves urnFormat null, so no tree is searched and the warning
                // below is shown.
                if (this.urnFormats.ContainsKey(objectType))
                    urnFormat = this.urnFormats[objectType];

                if (urnFormat != null)
                {
                    // The connection identifies which Object Explorer hierarchy to search. User
                    // name and password are set only for SQL logins; with integrated security they
                    // stay unset.
                    var connection = new SqlConnectionInfo();
                    connection.ServerName = cs.ServerName;
                    connection.DatabaseName = cs.DatabaseName;
                    connection.UseIntegratedSecurity = cs.TrustedConnection;

                    if (!cs.TrustedConnection)
                    {
                        connection.UserName = cs.Login;
                        connection.Password = cs.Password;
                    }

                    foreach (var urn in urnFormat)
                    {
                        // The hierarchy is looked up again for every template. If
                        // GetHierarchyForConnection returns null, reading Root throws and the
                        // outer catch logs it.
                        var hierarchy = GetHierarchyForConnection(connection);
                        var rootNode = hierarchy.Root;

                        // With {3} the schema goes before the parent and the object name is bare.
                        // Without {3} the schema goes before the object name and parentName fills
                        // an unused slot. Example: type "View", schema "dbo", name "vOrders",
                        // database "Sales", root "SRV" give
                        // "SRV\Databases\Sales\Views\dbo.vOrders".
                        var formattedUrn = string.Empty;

                        //-----when the format contains {3} the object
                        //is looked up under its parent object
                        
                        if (urn.IndexOf("{3}", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            //If the object is inside a schema, set the schema before
                            //the parent name
                            formattedUrn = string.Format(urn, rootNode.FullPath, cs.DatabaseName, objectName, 
                                (!string.IsNullOrEmpty(objectSchema) ? objectSchema + "." + parentName : parentName));
                        }
                        else
                        {
                            //If the object is inside a schema, set the schema before
                            //the object name
                            formattedUrn = string.Format(urn, rootNode.FullPath, cs.DatabaseName, 
                                (!string.IsNullOrEmpty(objectSchema) ? objectSchema + "." +
                                    objectName : objectName), parentName);
                        }

                        // Searches from the root; a match selects the node and sets nodeExpanded.
                        SelectSMOObject(rootNode, formattedUrn);

                        // The first template that finds a node ends the loop, so later templates
                        // are not tried.
                        if (nodeExpanded)
                            break;
                    }
                }
                // Reached both when no template matched and when the type had no templates; the
                // object type is put into the message.
                if (!nodeExpanded)
                    Messages.ShowWarning(StringUtility.Format(Properties.GuiStrings.NAVIGATE_TO_NODE_OBJECT_NOT_FOUND, objectType));
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Calling InvokeNavigateToNode SSMS", ex);
            }
        }

        /// <summary>
        /// Recursive method for finding and selecting object in object explorer tree
        /// </summary>
        /// <param name="node">Object explorer tree node</param>
        /// <param name="pattern">Pattern to search (actually FullPath of ObjectExplorerTree node)</param>
        private void SelectSMOObject(HierarchyTreeNode node, string pattern)
        {
            // Only nodes that can have children are searched; a null or leaf node is ignored.
            if (node != null && node.Expandable)
            {
                if (!nodeExpanded)
                {
                    // Children are enumerated before Expand so that node.Nodes is filled when the
                    // loop reads it.
                    EnumerateChildrenSynchronously(node);
                    node.Expand();
                    foreach (HierarchyTreeNode n in node.Nodes)
                    {
                        // After a match deeper in the recursion, the else branch returns at once,
                        // so no further siblings are opened.
                        if (!nodeExpanded)
                        {
                            //Look and remove Read-Only suffix from node full path
                            string treeNodePath =
                                        n.FullPath.Replace(" (Read-Only)", string.Empty);

                            //Check is object from search equal to node full path or one of parent
                            //nodes (for example "ReadOnly name"). If is then call method for selecting node
                            //in Object Explorer
                            if (pattern.Equals(treeNodePath, StringComparison.InvariantCultureIgnoreCase) ||
                                (treeNodePath.Length > pattern.Length &&
                                     n.FullPath.IndexOf(pattern + " ", StringComparison.InvariantCultureIgnoreCase) > -1))
                            {
                                //Call method for selecting node in Object Explorer
                                SelectNode(n);
                                //Set flag that node is selected
                                nodeExpanded = true;
                                // The break ends this level; the callers see nodeExpanded and stop
                                // too.
                                break;
                            }

                            // The search goes down only into a child whose cleaned path, followed
                            // by a backslash, is part of the pattern. Example: for pattern
                            // "SRV\Databases\Sales\Views\dbo.v", child "SRV\Databases\Sales" is
                            // opened and "SRV\Databases\Other" is skipped. The cleaned path lets a
                            // " (Read-Only)" database still lead down.
                            if (pattern.Length > treeNodePath.Length &&
                                pattern.IndexOf(treeNodePath + @"\", StringComparison.InvariantCultureIgnoreCase) >
                                -1)
                                SelectSMOObject(n, pattern);
                        }
                        else
                            return;
                    }
                }
            }

        }
        #endregion

        #region Helpers
        /// <summary>
        /// Select node in object explorer tree
        /// </summary>
        /// <param name="node">Object explorer node</param>
        private void SelectNode(HierarchyTreeNode node)
        {
            // The tree node supplies INodeInformation through IServiceProvider. SynchronizeTree
            // moves the visible Object Explorer selection to that node. If the node supplies
            // nothing, nothing is selected, though the caller still sets nodeExpanded.
            var ssvs = (node as IServiceProvider);
            if (ssvs != null)
            {
                INodeInformation nod =
                    (ssvs.GetService(typeof(INodeInformation)) as INodeInformation);

                if (nod != null)
                {
                    IObjectExplorerService oes =
                        (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                    oes.SynchronizeTree(nod);

                    // Pumps pending window messages until the node finishes expanding, then
                    // collapses it.
                    while (node.Expanding)
                        Application.DoEvents();

                    node.Collapse();
                }
            }
        }

        /// <summary>
        /// Method for getting ObjectExplorerHierarchy for current connection
        /// </summary>
        /// <param name="connection">Current SqlConnectionInfo</param>
        private IExplorerHierarchy GetHierarchyForConnection(SqlConnectionInfo connection)
        {
            // Reflection on the running service type is used because the hierarchy getter is
            // non-public. The first path calls the service's GetHierarchy, passing an extra null
            // when it does not take exactly one parameter. The second path reads the non-public
            // Tree getter and calls GetHierarchy(connection, null) on the tree. Any exception,
            // including a missing getter, is logged, and null is returned.
            IExplorerHierarchy exlorerHierarchyForReturn = null;
            try
            {
                IObjectExplorerService ioes = (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));
                Type serviceType = ioes.GetType();
                MethodInfo getHierarchyMethod = serviceType.GetMethod("GetHierarchy", BindingFlags.Instance | BindingFlags.NonPublic);
                if (getHierarchyMethod != null)
                {
                    object[] parameters = new object[] { connection };
                    // One parameter means the connection alone; any other count is given the
                    // connection and a null second argument.
                    if (getHierarchyMethod.GetParameters().Length != 1)
                    {
                        // there are 2 params in this version
                        parameters = new object[] { connection, null };
                    }
                    exlorerHierarchyForReturn = getHierarchyMethod.Invoke(ioes, parameters) as IExplorerHierarchy;
                }
                else
                {
                    // Without GetHierarchy on the service, the hierarchy is taken from its Tree object
                    MethodInfo getTreeMethod = serviceType.GetMethod("get_Tree", BindingFlags.NonPublic | BindingFlags.Instance);
                    object tree = getTreeMethod.Invoke(ioes, null);
                    if (tree != null)
                    {
                        Type treeType = tree.GetType();
                        MethodInfo hierarchy2012 = null;

                        hierarchy2012 = treeType.GetMethod("GetHierarchy");
                        if (hierarchy2012 != null)
                        {
                            exlorerHierarchyForReturn = hierarchy2012.Invoke(tree, new object[] { connection, null }) as IExplorerHierarchy;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Getting ObjectExplorer hierarchy", ex);
            }
            return exlorerHierarchyForReturn;
        }

        /// <summary>
        /// Method for enumerating node children in synchronous way
        /// </summary>
        /// <param name="node">Hierarchy tree node</param>
        private void EnumerateChildrenSynchronously(HierarchyTreeNode node)
        {
            // GetMethod with the bool signature finds that overload on the runtime node type only
            // if it is public. When it exists it is called with false; otherwise the parameterless
            // EnumerateChildren is used.
            Type nodeType = node.GetType();

            // Use EnumerateChildren(bool) when the node type has it
            MethodInfo method = nodeType.GetMethod("EnumerateChildren", new Type[] { typeof(bool) });
            if (method != null)
            {
                method.Invoke(node, new object[] { false });
            }
            else
            {
                node.EnumerateChildren();
            }
        }

        #endregion
    }
}
