/*
 * Navigates the Visual Studio Server Explorer tree to a database object. One instance, created by
 * Initialize and registered with ContractsManager, maps object type names to path templates.
 * InvokeNavigateToNode fills a template with the data connection path, the object name and the
 * parent name, and tries to select that node directly. When the node is not loaded yet, it expands
 * the folder nodes and hands the selection to background workers that retry with pauses. A static
 * task table, guarded by one lock, tracks each pending navigation and the nodes it expanded, so
 * the worker that finishes first collapses them and the others stop.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Search.Contracts;

namespace SelsaRen.Search.Msvs
{
    /// <summary>
    /// This class is used by the Server Explorer control to obtain information and to perform operations
    /// related to the Server Explorer.
    /// </summary>
    public class ServerExplorerManager : IObjectExplorerManager
    {
        #region Private fields

        /// <summary>
        /// Path templates for types that are registered below but never given a value, so their
        /// entries hold null and navigating to them ends in the not-found warning.
        /// </summary>
        private string[] m_asymmetricKeyUrnFormats;
        private string[] m_certificateUrnFormats;
        private string[] m_contractUrnFormats;
        private string[] m_credentialUrnFormats;
        private string[] m_ddlTriggerUrnFormats;
        private string[] m_defaultUrnFormats;
        private string[] m_eventNotificationUrnFormats;
        private string[] m_fullTextCatalogUrnFormats;
        private string[] m_indexUrnFormats;
        private string[] m_messageTypeUrnFormats;
        private string[] m_partitionFunctionUrnFormats;
        private string[] m_partitionSchemaUrnFormats;
        private string[] m_queueUrnFormats;
        private string[] m_remoteServiceBindingUrnFormats;
        private string[] m_roleUrnFormats;
        private string[] m_routeUrnFormats;
        private string[] m_ruleUrnFormats;
        private string[] m_schemeUrnFormats;
        private string[] m_serviceUrnFormats;
        private string[] m_symmetricKeyUrnFormats;
        private string[] m_systemTableKeyUrnFormats;
        private string[] m_triggerUrnFormats;
        private string[] m_xmlSchemaCollectionUrnFormats;
        private string[] m_userUrnFormats;
        private string[] m_fullTextStoplistUrnFormats;
        private string[] m_sequenceUrnFormats;
        private string[] m_searchPropertyListUrnFormats;
        
        #endregion

        /// <summary>
        /// Maps the object type name passed to InvokeNavigateToNode to the path templates tried in
        /// order. In each template {0} is the path down to the data connection, {1} the object name
        /// and {2} the parent name.
        /// </summary>
        private Dictionary<string, string[]> m_urnFormats = new Dictionary<string,string[]>();

        private string[] m_assemblyUrnFormats = new string[] { @"{0}\Assemblies\{1}" };
        /// <summary>
        /// Columns may sit under a table or a view, so both are tried; column Id of Orders gives
        /// ...\Tables\Orders\Id first, then ...\Views\Orders\Id.
        /// </summary>
        private string[] m_columnUrnFormats = new string[] { @"{0}\Tables\{2}\{1}", @"{0}\Views\{2}\{1}" };
        private string[] m_parameterUrnFormats = new string[] { @"{0}\Stored Procedures\{2}\{1}", @"{0}\Functions\{2}\{1}" };
        private string[] m_storedProcedureUrnFormats = new string[] { @"{0}\Stored Procedures\{1}" };
        private string[] m_synonymKeyUrnFormats = new string[] { @"{0}\Synonyms\{1}" };
        private string[] m_userDefinedDataTypeUrnFormats = new string[] { @"{0}\Types\{1}" };
        private string[] m_userFunctionUrnFormats = new string[] { @"{0}\Functions\{1}" };
        private string[] m_tableUrnFormats = new string[] { @"{0}\Tables\{1}" };
        private string[] m_viewUrnFormats = new string[] { @"{0}\Views\{1}" };


        /// <summary>
        /// Single instance; it stays null until Initialize runs, and Instance throws until then.
        /// </summary>
        private static ServerExplorerManager m_objectExplorerManager = null;
        private ServerExplorerManager()
        {
            // Keys must be distinct because Dictionary.Add throws on a duplicate. Several names
            // share one array, such as Procedure and Stored Procedure, or the four function names.
            m_urnFormats.Add("Assembly", m_assemblyUrnFormats);
            m_urnFormats.Add("Asymmetric key", m_asymmetricKeyUrnFormats);
            m_urnFormats.Add("Certificate", m_certificateUrnFormats);
            m_urnFormats.Add("Column", m_columnUrnFormats);
            m_urnFormats.Add("Contract", m_contractUrnFormats);
            m_urnFormats.Add("Credential", m_credentialUrnFormats);
            m_urnFormats.Add("DDL Trigger", m_ddlTriggerUrnFormats);
            m_urnFormats.Add("Default", m_defaultUrnFormats);
            m_urnFormats.Add("Event Notification", m_eventNotificationUrnFormats);
            m_urnFormats.Add("Full Text Catalog", m_fullTextCatalogUrnFormats);
            m_urnFormats.Add("Index", m_indexUrnFormats);
            m_urnFormats.Add("Message Type", m_messageTypeUrnFormats);
            m_urnFormats.Add("Parameter", m_parameterUrnFormats);
            m_urnFormats.Add("Partition Function", m_partitionFunctionUrnFormats);
            m_urnFormats.Add("Partition Schema", m_partitionSchemaUrnFormats);
            m_urnFormats.Add("Queue", m_queueUrnFormats);
            m_urnFormats.Add("Remote Service Binding", m_remoteServiceBindingUrnFormats);
            m_urnFormats.Add("Role", m_roleUrnFormats);
            m_urnFormats.Add("Route", m_routeUrnFormats);
            m_urnFormats.Add("Rule", m_ruleUrnFormats);
            m_urnFormats.Add("Schema", m_schemeUrnFormats);
            m_urnFormats.Add("Service", m_serviceUrnFormats);
            m_urnFormats.Add("Procedure", m_storedProcedureUrnFormats);
            m_urnFormats.Add("Stored Procedure", m_storedProcedureUrnFormats);
            m_urnFormats.Add("Symmetric key", m_symmetricKeyUrnFormats);
            m_urnFormats.Add("Synonym", m_synonymKeyUrnFormats);
            m_urnFormats.Add("Table", m_tableUrnFormats);
            m_urnFormats.Add("User Table", m_tableUrnFormats);
            m_urnFormats.Add("System Table", m_systemTableKeyUrnFormats);
            m_urnFormats.Add("Trigger", m_triggerUrnFormats);
            m_urnFormats.Add("User defined datatype", m_userDefinedDataTypeUrnFormats);
            m_urnFormats.Add("User Function", m_userFunctionUrnFormats);
            m_urnFormats.Add("User Defined Function", m_userFunctionUrnFormats);
            m_urnFormats.Add("Table Function", m_userFunctionUrnFormats);
            m_urnFormats.Add("Inline Table Function", m_userFunctionUrnFormats);
            m_urnFormats.Add("View", m_viewUrnFormats);
            m_urnFormats.Add("XML schema collection", m_xmlSchemaCollectionUrnFormats);
            m_urnFormats.Add("User", m_userUrnFormats);
            m_urnFormats.Add("Full Text Stoplist", m_fullTextStoplistUrnFormats);
            m_urnFormats.Add("Sequence", m_sequenceUrnFormats);
            m_urnFormats.Add("Search Property List", m_searchPropertyListUrnFormats);
        }

        /// <summary>
        /// Server explorer manager instance
        /// </summary>
        public static ServerExplorerManager Instance
        {
            get
            {
                if (m_objectExplorerManager == null)
                {
                    throw new Exception("ObjectExplorerManager not initialized!");
                }
                return m_objectExplorerManager;
            }
        }

        #region Public operations

        /// <summary>
        /// Must be called before an instance of server explorer manager is used for the first time.
        /// It initializes a new instance and registers it to the ContractsManager.
        /// </summary>
        public static void Initialize()
        {
            // Later calls keep the first instance and do not register it again.
            if (m_objectExplorerManager == null)
            {
                m_objectExplorerManager = new ServerExplorerManager();
                ContractsManager.RegisterContract(Instance);
            }
        }

        /// <summary>
        /// Navigate to the specified node in the object explorer tree
        /// </summary>
        /// <param name="cs">Current session</param>
        public void InvokeNavigateToNode(CurrentSession cs, string objectType, string objectSchema, string objectName, string parentName)
        {
            try
            {
                // The search starts from the Data Connections root and takes the first child whose
                // name contains server.database. with case ignored; server srv and database sales
                // match any connection whose name contains srv.sales.
                EnvDTE.UIHierarchy uiHierarchy = MsvsCommandTarget.ActiveMsvsCommandTarget.GetUIHierarchy();
                EnvDTE.UIHierarchyItem item = uiHierarchy.GetItem("Data Connections");
                string itemName = item.Name;
                string connectionKeyFormat = @"{0}.{1}.";
                string connectionKey = string.Format(connectionKeyFormat, cs.ServerName, cs.DatabaseName);
                EnvDTE.UIHierarchyItem dataConnection = null;

                foreach (EnvDTE.UIHierarchyItem itm in item.UIHierarchyItems)
                {
                    if (itm.Name.IndexOf(connectionKey, StringComparison.InvariantCultureIgnoreCase) > -1)
                    {
                        dataConnection = itm;
                        break;
                    }
                }

                // The key identifies this navigation request. Replacing any earlier entry gives it
                // an empty list of expanded nodes, and the background workers started for it keep
                // trying while the key is present.
                string taskKey = string.Format(@"{0}|{1}|{2}|{3}|{4}", itemName, objectType, objectSchema, objectName, parentName);
                lock (m_tasksLocker)
                {
                    if (m_tasks.ContainsKey(taskKey))
                    {
                        m_tasks.Remove(taskKey);
                    }
                    m_tasks.Add(taskKey, new List<string>());
                }

                // Goes to the warning when no connection matched, the type is unknown, or its
                // template array is null.
                if (dataConnection != null && m_urnFormats.ContainsKey(objectType) && m_urnFormats[objectType] != null)
                {
                    // Backslashes in the connection name are doubled before it is appended to the
                    // backslash-separated path given to GetItem.
                    itemName += "\\" + dataConnection.Name.Replace(@"\", @"\\");

                    string[] urnFormats = m_urnFormats[objectType];

                    // Templates are tried in order. The first one that selects directly ends the
                    // loop, and each one that fails schedules its own background retries.
                    foreach (string f in urnFormats)
                    {
                        string itemUrn = string.Format(f, itemName, objectName, parentName);

                        // The connection node is expanded first, so its children exist before
                        // GetItem looks them up.
                        dataConnection.UIHierarchyItems.Expanded = true;

                        try
                        {
                            EnvDTE.UIHierarchyItem hierarchyItemToSelect = MsvsCommandTarget.ActiveMsvsCommandTarget.GetUIHierarchy().GetItem(itemUrn);
                            hierarchyItemToSelect.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeSelect);
                            MsvsCommandTarget.ActiveMsvsCommandTarget.ActivateServerExplorerWindow();

                            // Removing the key on a direct success stops the workers that earlier
                            // templates scheduled for this request.
                            lock (m_tasksLocker)
                            {
                                if (m_tasks.ContainsKey(taskKey))
                                {
                                    m_tasks.Remove(taskKey);
                                }
                            }
                            break;
                        }
                        catch (Exception)
                        {
                            // GetItem throws while the node is not loaded. The folder named by the
                            // template is then looked for among the connection's children and
                            // expanded so the tree loads it.
                            foreach (EnvDTE.UIHierarchyItem hi in dataConnection.UIHierarchyItems)
                            {
                                // Stripping the placeholders and backslashes leaves the folder
                                // name; {0}\Tables\{2}\{1} gives Tables.
                                string parentNodeName = f
                                    .Replace("{0}", string.Empty)
                                    .Replace("{1}", string.Empty)
                                    .Replace("{2}", string.Empty)
                                    .Replace(@"\", string.Empty);
                                if (hi.Name.Equals(parentNodeName, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    hi.UIHierarchyItems.Expanded = true;

                                    lock (m_tasksLocker)
                                    {
                                        // If the request has already finished or been cleared,
                                        // nothing more is recorded for this template.
                                        if (!m_tasks.ContainsKey(taskKey)) { break; }
                                        // Recorded so that the worker that finishes the request
                                        // can collapse this folder again.
                                        m_tasks[taskKey].Add(itemName + "\\" + parentNodeName);
                                    }

                                    // Only templates with a parent level need the parent node
                                    // expanded as well. Dropping \{1} gives a path such as
                                    // ...\Tables\Orders, which a worker toggles and expands after
                                    // 200 ms, retrying up to 50 times with 500 ms pauses. That
                                    // worker has no task key, so it is not cancelled.
                                    if (!f.Contains("{2}")) { break; }
                                    SelectUIHierarchyItem(null, 
                                        string.Format(f.Replace(@"\{1}", string.Empty), itemName, objectName, parentName), 
                                        EnvDTE.vsUISelectionType.vsUISelectionTypeToggle, true, //only in this case force expand
                                        200, 50, 500, null);
                                    break;
                                }
                            }
                            // Schedules selection of the target itself after an 800 ms wait. It
                            // carries the task key, so it stops once another worker or a direct
                            // success has removed the key.
                            SelectUIHierarchyItem(null, itemUrn, EnvDTE.vsUISelectionType.vsUISelectionTypeSelect, 
                                false, 800, 50, 500, taskKey);
                        }
                    }
                }
                else
                {
                    Messages.ShowWarning(StringUtility.Format(Msvs.Properties.GuiStrings.NAVIGATE_TO_NODE_OBJECT_NOT_FOUND, objectType));
                }
            }
            catch (Exception ex)
            {
                // Any failure clears the shared table, which stops the pending workers of every
                // request, not just this one.
                lock (m_tasksLocker)
                {
                    m_tasks.Clear();
                }

                LogHelper.LogException("InvokeNavigateToNode MSVS", ex);
            }
        }

        #endregion

        /// <summary>
        /// Used for selecting an item in server explorer tree
        /// </summary>
        /// <param name="item">UIHierarchyItem</param>
        /// <param name="selectionType">Selection type</param>
        private void SelectUIHierarchyItem(EnvDTE.UIHierarchyItem item, string itemUrn, EnvDTE.vsUISelectionType selectionType,
            bool expandNode, int waitBeforeRun, int attempts, int pauseBetweenAttempts, string invokeNavigateKey)
        {
            // The settings reach the worker in one object array read by index: 0 item, 1 path, 2
            // selection type, 3 expand flag, 4 initial wait, 5 attempt count, 6 pause between
            // attempts in ms, 7 task key or null.
            TypeSafeBackgroundWorker bgw = TypeSafeBackgroundWorker.CreateInstance();
            bgw.DoWork(new object[] 
            { 
                item, 
                itemUrn, 
                selectionType, 
                expandNode,
                waitBeforeRun, 
                attempts, 
                pauseBetweenAttempts, 
                invokeNavigateKey
            }, (DoWorkArgument<object[]> arg) =>
            {
                bool success = false;
                try
                {
                    if ((int)arg.Argument[4] > 0)
                    {
                        Thread.Sleep((int)arg.Argument[4]);
                    }

                    // Makes up to the attempt count of tries and stops at the first try that
                    // completes without an exception. A count of zero or less means no try is
                    // made.
                    for (int i = 0; !success && i < (int)arg.Argument[5]; i++)
                    {
                        try
                        {
                            lock (m_tasksLocker)
                            {
                                // A keyed request whose key is gone was finished elsewhere or
                                // cleared, so this worker gives up.
                                if (!string.IsNullOrEmpty((string)arg.Argument[7]) && !m_tasks.ContainsKey((string)arg.Argument[7]))
                                {
                                    break;
                                }
                            }

                            EnvDTE.UIHierarchyItem htm = null;

                            // When an item is given, only its selection changes. Otherwise the
                            // node is looked up by path, which throws while it is not loaded and
                            // so sends the loop to its next try.
                            if (arg.Argument[0] != null)
                            {
                                (arg.Argument[0] as EnvDTE.UIHierarchyItem).Select((EnvDTE.vsUISelectionType)arg.Argument[2]);
                            }
                            else
                            {
                                htm = MsvsCommandTarget.ActiveMsvsCommandTarget.GetUIHierarchy().GetItem((string)arg.Argument[1]);

                                // Before selecting, the worker that gets this far collapses the
                                // folders recorded for the request and removes its key, so the
                                // sibling workers for the same request stop.
                                if (!string.IsNullOrEmpty((string)arg.Argument[7]))
                                {
                                    lock (m_tasksLocker)
                                    {
                                        if (m_tasks.ContainsKey((string)arg.Argument[7]))
                                        {
                                            List<string> itemsToProcess = m_tasks[(string)arg.Argument[7]];
                                            foreach (string item in itemsToProcess)
                                            {
                                                MsvsCommandTarget.ActiveMsvsCommandTarget.GetUIHierarchy().GetItem(item).UIHierarchyItems.Expanded = false;
                                            }
                                            m_tasks.Remove((string)arg.Argument[7]);
                                        }
                                    }
                                }

                                htm.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeSelect);
                            }

                            if ((bool)arg.Argument[3])
                            {
                                htm.UIHierarchyItems.Expanded = true;
                            }
                            MsvsCommandTarget.ActiveMsvsCommandTarget.ActivateServerExplorerWindow();

                            success = true;
                        }
                        catch (Exception)
                        {
                            if ((int)arg.Argument[5] > 0)
                                Thread.Sleep((int)arg.Argument[5]);
                        }

                        // The pause runs after every try, including the successful one.
                        if ((int)arg.Argument[6] > 0)
                        {
                            Thread.Sleep((int)arg.Argument[6]);
                        }
                    }

                    // If every try failed and the request is still pending, its recorded folders
                    // are collapsed and the key is removed here, which restores the tree.
                    lock (m_tasksLocker)
                    {
                        if (!string.IsNullOrEmpty((string)arg.Argument[7]) && m_tasks.ContainsKey((string)arg.Argument[7]))
                        {
                            List<string> itemsToProcess = m_tasks[(string)arg.Argument[7]];
                            foreach (string item in itemsToProcess)
                            {
                                MsvsCommandTarget.ActiveMsvsCommandTarget.GetUIHierarchy().GetItem(item).UIHierarchyItems.Expanded = false;
                            }
                            m_tasks.Remove((string)arg.Argument[7]);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    LogHelper.LogException("InvokeNavigateToNode->TypeSafeBackgroundWorker->DoWork", ex);
                }

                // The result goes to an empty completion handler, so callers get no notice of
                // success or failure.
                return success;
            }, 
            (WorkerResult<bool> result) => { }, //RunWorkerCompleted
            (ReportProgressArguments<int> repArgs) => { }); //ProgressChanged
        }

        /// <summary>
        /// Static and shared by the UI thread and all workers; every read and write of m_tasks
        /// happens under this lock. A key that is present means its navigation is still pending,
        /// and its list holds the paths of folders expanded for it.
        /// </summary>
        private static object m_tasksLocker = new object();
        private static Dictionary<string, List<string>> m_tasks = new Dictionary<string, List<string>>();
        
    }
}
