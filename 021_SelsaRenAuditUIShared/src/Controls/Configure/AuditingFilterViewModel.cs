/*
 * Holds one server's audit filter in two forms and moves it between the server's stored
 * AuditingConfiguration and editable fields. The simple form is made of application and login
 * check lists, server operations and per-database conditions. The advanced form is handled by
 * AdvancedFilterModelView. Refresh loads the stored configuration into these fields, Save writes
 * them back through SaveSimpleFilter or the advanced model, and Apply saves and then sends the
 * result to the service. SaveSimpleFilter, RefreshSimpleFilter and the import code share one
 * Condition layout: application and login at the root, with operations and databases under the
 * innermost of them. Imports overwrite the stored configuration but keep the prior one, which a
 * later Refresh restores unless Save runs first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Classes.Windows;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.Summary;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    /// Logical entity for selection of auditing filter
    /// </summary>
    public class AuditingFilterViewModel
    {
        /// <summary>
        /// Apply current filter configuration
        /// </summary>
        public Func<bool> ApplyInGui;

        /// <summary>
        /// Refresh filter condition
        /// </summary>
        public Func<bool> RefreshInGui;

        #region Fields

        public const string EXPORTED_FILE_DATE_FORMAT_WITHOUT_SPACE = "yyyy-MM-dd_HH-mm-ss";

        /// <summary>
        /// Returned by ImportFilterFromFile and ImportFilterFromWrapper when a warning was already
        /// shown or no wrapper was given. Those methods return null on success and an error text
        /// otherwise.
        /// </summary>
        public static string DONT_SHOW_ERROR = "no_error";

        /// <summary>
        /// These names are written into Condition.PropertyName by SaveSimpleFilter. Export, import
        /// and conversion then look them up again to find conditions in the tree.
        /// </summary>
        private const string APPLICATION_NAME = "ApplicationName";
        private const string DATABASE_NAME = "DatabaseName";
        private const string FULL_NAME = "FullName";
        private const string LOGIN_NAME = "LoginName";
        private const string OPERATION_NAME = "Operation";
        private const string SCHEMA_NAME = "SchemaName";

        /// <summary>
        /// Maps each compliance profile name to a serialized database-level filter. An entry is
        /// parsed with FromXmlString into a FilterImportExportWrapper each time a profile is used.
        /// </summary>
        private static Dictionary<string, string> s_databasePredefinedProfiles = new Dictionary<string, string>()
        {
            { ConfigurePredefinedProfiles.Hipaa, ConfigurePredefinedProfiles.HIPAA_db },
            { ConfigurePredefinedProfiles.Pci, ConfigurePredefinedProfiles.PCI_db },
            { ConfigurePredefinedProfiles.Sox, ConfigurePredefinedProfiles.SOX_db },
            { ConfigurePredefinedProfiles.Cfr11, ConfigurePredefinedProfiles.CFR11_db },
            { ConfigurePredefinedProfiles.Ferpa, ConfigurePredefinedProfiles.FERPA_db },
            { ConfigurePredefinedProfiles.Basel2, ConfigurePredefinedProfiles.BASELII_db },
            { ConfigurePredefinedProfiles.Glba, ConfigurePredefinedProfiles.GLBA_db }
        };

        /// <summary>
        /// Uses the same seven profile constants as keys as the database map. ComplianceProfile's
        /// union therefore lists each name once.
        /// </summary>
        private static Dictionary<string, string> s_serverPredefinedProfiles = new Dictionary<string, string>()
        {
            { ConfigurePredefinedProfiles.Hipaa, ConfigurePredefinedProfiles.HIPAA_server },
            { ConfigurePredefinedProfiles.Pci, ConfigurePredefinedProfiles.PCI_server },
            { ConfigurePredefinedProfiles.Cfr11, ConfigurePredefinedProfiles.CFR11_server },
            { ConfigurePredefinedProfiles.Sox, ConfigurePredefinedProfiles.SOX_server },
            { ConfigurePredefinedProfiles.Ferpa, ConfigurePredefinedProfiles.FERPA_server },
            { ConfigurePredefinedProfiles.Basel2, ConfigurePredefinedProfiles.BASELII_server },
            { ConfigurePredefinedProfiles.Glba, ConfigurePredefinedProfiles.GLBA_server }
        };

        /// <summary>
        /// Backing field for Server. Import, export and the loaders read the configuration through
        /// it.
        /// </summary>
        private ServersTreeItemWrapper m_server;
        /// <summary>
        /// True after an import has written into the server configuration and before Save. Refresh
        /// uses it to put m_tempFilterConfiguration back, which drops an unsaved import.
        /// </summary>
        private bool m_isImportFilterShown;
        /// <summary>
        /// The configuration as it was before the first import of a series. Later imports do not
        /// overwrite it while m_isImportFilterShown is still true.
        /// </summary>
        private AuditingConfiguration m_tempFilterConfiguration;

        /// <summary>
        /// Starts as Simple. Refresh replaces it with the server's CurrentAuditType.
        /// </summary>
        private AuditType m_auditType = AuditType.Simple;

        #endregion

        #region Properties


        /// <summary>
        /// Editor for the advanced filter. Refresh, Save and export use it only when the audit type
        /// is Advanced.
        /// </summary>
        public AdvancedFilter.AdvancedFilterModelView AdvancedFilterModelView { get; set; } = new AdvancedFilter.AdvancedFilterModelView();

        /// <summary>
        /// Application filter of the simple form. RefreshSimpleFilter replaces the instance instead
        /// of changing it, so references held elsewhere go stale after a refresh.
        /// </summary>
        public CheckList.CheckListWrapper Applications { get; protected set; } = new CheckList.CheckListWrapper();

        /// <summary>
        /// One wrapper per database shown in the simple form. AuditDatabase and UnAuditDatabase add
        /// and remove entries, and RefreshSimpleFilter rebuilds the list.
        /// </summary>
        public List<DatabaseConditionWrapper> DatabaseConditions { get; protected set; } = new List<DatabaseConditionWrapper>();

        /// <summary>
        /// Login filter of the simple form. It follows the same Include, Exclude and All rules as
        /// Applications.
        /// </summary>
        public CheckList.CheckListWrapper Logins { get; protected set; } = new CheckList.CheckListWrapper();

        /// <summary>
        /// Server-level operations selected in the simple form. When the list is empty,
        /// SaveSimpleFilter writes no operation condition for the server.
        /// </summary>
        public List<OperationType> ServerOperations { get; protected set; } = new List<OperationType>();

        /// <summary>
        /// Raised when the audit type changes
        /// </summary>
        public event Action<AuditingFilterViewModel> AuditTypeChanged;

        /// <summary>
        /// Selected audit type
        /// </summary>
        public AuditType AuditType
        {
            get { return m_auditType; }
            set
            {
                m_auditType = value;
                // Raised on every assignment, even when the value does not change. Each Refresh
                // therefore notifies listeners.
                AuditTypeChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// Is filter modified
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Server
        /// </summary>
        public ServersTreeItemWrapper Server
        {
            get { return m_server; }
            set
            {
                m_server = value;
                // Precondition: the value must be non-null and have a loaded ConfigurationInfo,
                // because Refresh reads it at once. Setting it reloads every field and clears
                // IsDirty.
                Refresh();
            }
        }

        #endregion

        #region Construction

        public AuditingFilterViewModel(ServersTreeItemWrapper server)
        {
            // Goes through the Server property so that the filter is loaded from the server's
            // configuration during construction.
            Server = server;
        }

        /// <summary>
        /// Leaves Server null and skips Refresh. No member that reads Server or m_server can run
        /// until Server is set.
        /// </summary>
        private AuditingFilterViewModel()
        {
        }

        /// <summary>
        /// Walks the operations tree and keeps only the selected operations. A node whose Operation
        /// is OperationType.None is a category. It is kept only if at least one descendant is
        /// selected. Item IDs are backslash paths, for example "Server\Op\Category\Caption".
        /// </summary>
        public static Summary.SummaryItemWrapper ConvertAndFilterOperation(
            List<OperationType> selectedOperations, OperationsTree.OperationWrapper operation, string parentId)
        {
            // A category node gets its own summary item. Its children are filtered recursively,
            // and it survives only if some child survives.
            if (operation.Operation == OperationType.None)
            {
                // category -> categorize operation templates
                var summaryOperation = new Summary.SummaryItemWrapper(operation.Caption,
                    SqlImages.GetCommonIndex(CommonImages.Operations),
                    string.Format("{0}\\{1}", parentId, operation.Caption));

                // operation child -> operation templates
                foreach (var child in operation.Children)
                {
                    // The child's parent ID is the category's own path. With parentId "S\Op" and
                    // category "DDL", a selected child "Create" gets the ID "S\Op\DDL\Create".
                    var summaryChild = ConvertAndFilterOperation(selectedOperations, child,
                        string.Format("{0}\\{1}", parentId, operation.Caption));
                    if (summaryChild != null)
                    {
                        summaryOperation.AddChild(summaryChild);
                    }
                }

                // if there is only category without templates, don't add it to summary
                if (summaryOperation.Children != null && summaryOperation.Children.Count > 0)
                {
                    // A non-empty category returns with its surviving children already attached.
                    return summaryOperation;
                }
                else
                {
                    // A category whose children were all filtered out yields null, so the caller
                    // adds nothing for it.
                    return null;
                }
            }
            // operation template
            else
            {
                // check if operation template is selected
                if (selectedOperations.Contains(operation.Operation))
                {
                    // A leaf is kept only when its OperationType appears in selectedOperations.
                    // Contains does a linear search of that list.
                    return new Summary.SummaryItemWrapper(operation.Caption,
                        SqlImages.GetCommonIndex(CommonImages.Operation),
                        string.Format("{0}\\{1}", parentId, operation.Caption));
                }
                // Unselected leaves give null and are skipped by the caller.
                return null;
            }
        }

        /// <summary>
        /// Asks the service for the objects of one database and blocks until a reply arrives or
        /// 30000 ms pass.
        /// </summary>
        public static List<SqlObjectName> GetDatabaseObjects(ConfigurationInfo configurationInfo, string databaseName)
        {
            ReplyMessage<CommGetObjectsMessage> replyMessage =
                Classes.Communication.Instance.SendMessage(
                    new CommGetObjectsMessage()
                    {
                        Id = configurationInfo.SessionInfo,
                        DatabaseName = databaseName
                    }, 30000);

            // On failure it logs a warning and returns null. LoadDatabases passes that null
            // straight into SetObjects.
            if (replyMessage.Success)
            {
                return replyMessage.Message.Objects;
            }

            Logger.Warning(GuiStrings.FailedRetreivingDatabaseObjects);
            return null;
        }

        /// <summary>
        /// Builds the Operations node for the summary. The node's children are the filtered trees
        /// of every top-level entry in allOperations.
        /// </summary>
        public static Summary.SummaryItemWrapper GetOperations(OperationsTree.OperationDatasource allOperations,
         List<OperationType> selectedOperations, string id, int imageIndex)
        {
            // With nothing selected it returns null, and callers add no Operations node at all.
            if (selectedOperations.Count() < 1)
            {
                return null;
            }

            var operations = new Summary.SummaryItemWrapper(GuiStrings.Operations,
                    SqlImages.GetCommonIndex(CommonImages.Operations),
                    id);

            // Top-level categories that have no selected descendants are dropped. The node can end
            // up childless if none of the selected values occur in the tree.
            foreach (var operation in allOperations)
            {
                var summaryOperation = ConvertAndFilterOperation(selectedOperations, operation,
                    operations.ID);
                if (summaryOperation != null)
                {
                    operations.AddChild(summaryOperation);
                }
            }
            return operations;
        }




        /// <summary>
        /// Apply current filter configuration
        /// </summary>
        public string Apply()
        {
            // Save copies the edited fields into Server.ConfigurationInfo.Config, and the message
            // below reads from there. Without this step the service would get the configuration as
            // last loaded.
            Save();
            string currentWindowsUserName = Environment.UserDomainName + '\\' + Environment.UserName;
            var sendMessage = Classes.Communication.Instance.SendMessage(
                    new CommUpdateAuditingConfigurationMessage(
                        Server.ConfigurationInfo.Config.CurrentAuditType,
                        Server.ConfigurationInfo.Config.AuditingConfiguration,
                        Server.ConfigurationInfo.SessionInfo, currentWindowsUserName), 30000);

            // IsDirty is cleared only when the service accepts the update. Success returns null,
            // and failure returns a formatted message with the reason.
            if (sendMessage.Success)
            {
                IsDirty = false;
                return null;
            }
            return string.Format(GuiStrings.FailureSavingConfig, sendMessage.FailureReason);
        }

        public DatabaseConditionWrapper AuditDatabase(string databaseName)
        {
            // Matching is by exact name. Repeated calls for one database return the same wrapper
            // instead of adding duplicates.
            var databaseCondition = DatabaseConditions.Where(c => c.DatabaseName == databaseName).FirstOrDefault();

            if (databaseCondition != null)
            {
                return databaseCondition;
            }

            // A new database starts with no operations and all objects. SaveSimpleFilter writes
            // nothing for it until at least one operation is selected.
            var newCondition = new DatabaseConditionWrapper(m_server, databaseName, null, ObjectsCondition.All, null);
            DatabaseConditions.Add(newCondition);
            return newCondition;
        }

        /// <summary>
        /// Builds a display tree with the server as one root, holding Operations, Applications and
        /// Logins, and one more root per database. Each item ID is a backslash path that starts
        /// with Server.Text.
        /// </summary>
        public Summary.SummaryModel GetSummary(string activeNode = null)
        {
            var summary = new Summary.SummaryModel { ImageList = SqlImages.ImageList };

            // The server item's ID is Server.Text itself. Child paths follow from it, such as
            // "S\Op", "S\App" and "S\Login" for a server named "S".
            var serverItem = new Summary.SummaryItemWrapper(Server.Text, SqlImages.GetCommonIndex(CommonImages.Server), Server.Text);

            summary.Add(serverItem);

            var operations = GetOperations(
                OperationsTree.OperationDatasource.GetOperationsTree(Mappings.ServerOperationTypes),
                    ServerOperations,
                    string.Format("{0}\\Op", serverItem.ID),
                    SqlImages.GetCommonIndex(CommonImages.Operations));
            if (operations != null)
            {
                serverItem.AddChild(operations);
            }

            string appPath = string.Format("{0}\\App", serverItem.ID);

            // For Include or Exclude, a node is added only when items are selected, and its
            // caption tells the two apart. Any other selection value that is not All adds nothing.
            if (Applications.Selection == CheckList.SelectionType.Include ||
                Applications.Selection == CheckList.SelectionType.Exclude)
            {
                if (Applications.SelectedItems.Count > 0)
                {
                    var applications = new Summary.SummaryItemWrapper((Applications.Selection == CheckList.SelectionType.Include) ?
                        GuiStrings.Applications : GuiStrings.ExcludedApplications,
                        SqlImages.GetCommonIndex(CommonImages.Windows), appPath);

                    serverItem.AddChild(applications);
                    foreach (var application in Applications.SelectedItems)
                    {
                        var app = new Summary.SummaryItemWrapper(application,
                            SqlImages.GetCommonIndex(CommonImages.Window),
                            string.Format("{0}\\{1}", appPath, application));
                        applications.AddChild(app);
                    }
                }
            }
            else if (Applications.Selection == CheckList.SelectionType.All)
            {
                // All is shown as a single node with no children, and it uses the same path as the
                // list node.
                serverItem.AddChild(new Summary.SummaryItemWrapper(GuiStrings.AllApplications,
                    SqlImages.GetCommonIndex(CommonImages.Windows),
                    appPath));
            }

            string loginPath = string.Format("{0}\\Login", serverItem.ID);

            // Logins are shown by the same rules as applications.
            if (Logins.Selection == CheckList.SelectionType.Include ||
                Logins.Selection == CheckList.SelectionType.Exclude)
            {
                if (Logins.SelectedItems.Count > 0)
                {
                    var logins = new Summary.SummaryItemWrapper((Logins.Selection == CheckList.SelectionType.Include) ?
                        GuiStrings.Logins : GuiStrings.ExcludedLogins,
                        SqlImages.GetCommonIndex(CommonImages.Logins), loginPath);

                    serverItem.AddChild(logins);
                    foreach (var login in Logins.SelectedItems)
                    {
                        var lgn = new Summary.SummaryItemWrapper(login,
                            SqlImages.GetCommonIndex(CommonImages.Login),
                            string.Format("{0}\\{1}", loginPath, login));
                        logins.AddChild(lgn);
                    }
                }
            }
            else if (Logins.Selection == CheckList.SelectionType.All)
            {
                serverItem.AddChild(new Summary.SummaryItemWrapper(GuiStrings.AllLogins,
                    SqlImages.GetCommonIndex(CommonImages.Logins),
                    loginPath));
            }


            // Each database becomes its own root item beside the server item, not a child of it.
            foreach (var database in DatabaseConditions)
            {
                // Built from Server.Text, so it equals what serverItem.ID would give, for example
                // "S\Sales".
                var databasePath = string.Format("{0}\\{1}", Server.Text, database.DatabaseName);

                // System databases get a separate image.
                var databaseItem = new Summary.SummaryItemWrapper(database.DatabaseName,
                    database.IsSystem ? SqlImages.GetCommonIndex(CommonImages.DatabaseSystem) : SqlImages.GetCommonIndex(CommonImages.Database),
                    databasePath);

                // Database operations come from their own operation tree, filtered by the
                // wrapper's Operations list.
                var databaseOperations = GetOperations(
                    OperationsTree.OperationDatasource.GetOperationsTree(Mappings.DatabaseOperationTypes),
                    database.Operations,
                    string.Format("{0}\\Op", databaseItem.ID),
                    SqlImages.GetCommonIndex(CommonImages.Operations));
                if (databaseOperations != null)
                {
                    databaseItem.AddChild(databaseOperations);
                }

                var dbObjectsPath = string.Format("{0}\\Obj", databaseItem.ID);

                // Object lists follow the same rules as applications. Each child ID uses the
                // object's FullName, while its caption uses Name.
                if (database.Objects.Selection == ObjectsCondition.Include ||
                    database.Objects.Selection == ObjectsCondition.Exclude)
                {
                    if (database.Objects.SelectedItems.Count > 0)
                    {
                        var objects = new Summary.SummaryItemWrapper((database.Objects.Selection == ObjectsCondition.Include) ?
                            GuiStrings.Objects : GuiStrings.ExcludedObjects,
                            SqlImages.GetCommonIndex(CommonImages.Objects), dbObjectsPath);

                        databaseItem.AddChild(objects);
                        foreach (var databaseObject in database.Objects.SelectedItems)
                        {
                            var obj = new Summary.SummaryItemWrapper(databaseObject.Name,
                                SqlImages.GetSqlIndex(databaseObject.ObjectType),
                                string.Format("{0}\\{1}", dbObjectsPath, databaseObject.FullName));
                            objects.AddChild(obj);
                        }
                    }
                }
                else
                {
                    if (database.Objects.Selection == ObjectsCondition.All ||
                    database.Objects.Selection == ObjectsCondition.ExcludeSystem)
                    {
                        // The all-objects node appears only when the database has selected
                        // operations, so a database without operations shows just its name.
                        if (databaseOperations != null)
                        {
                            databaseItem.AddChild(new Summary.SummaryItemWrapper(
                                database.Objects.Selection == ObjectsCondition.All ? GuiStrings.AllObjects : GuiStrings.AllExceptSystem,
                                SqlImages.GetCommonIndex(CommonImages.Objects),
                                dbObjectsPath));
                        }
                    }
                }

                // Added after its children so the summary gets the complete database branch.
                summary.Add(databaseItem);
            }

            return summary;
        }

        public void Refresh()
        {
            // If an imported filter is loaded but not saved, the stored configuration is set back
            // to its pre-import copy before loading. ImportFilterFromWrapper clears the flag first
            // so that its own import is read instead.
            if (m_isImportFilterShown)
            {
                m_server.ConfigurationInfo.Config.AuditingConfiguration = m_tempFilterConfiguration;
                m_isImportFilterShown = false;
            }

            // The type is read first because it decides which loader runs. The setter also raises
            // AuditTypeChanged.
            AuditType = Server.ConfigurationInfo.Config.CurrentAuditType;

            if (AuditType == AuditType.Advanced)
            {
                // In advanced mode only the advanced editor is reloaded, and the simple fields
                // keep their old values.
                AdvancedFilterModelView.Refresh(Server.ConfigurationInfo.Config.AuditingConfiguration.FilterConditions);
            }
            else
            {
                RefreshSimpleFilter(Server.ConfigurationInfo.Config.AuditingConfiguration.FilterConditions);
            }

            // State that has just been loaded counts as unmodified.
            IsDirty = false;
        }

        /// <summary>
        /// Reverses SaveSimpleFilter. It reads the application and login conditions from the root,
        /// then reads operations and databases from the level below the innermost of them.
        /// </summary>
        public void RefreshSimpleFilter(List<Condition> conditions)
        {
            ServerOperations.Clear();
            // Keeps a snapshot of the database list before clearing it, so that databases no
            // longer in the tree can be listed again at the end.
            var previouslyAudittedDatabases = DatabaseConditions.ToList();
            DatabaseConditions.Clear();

            // An empty tree means no filter, so both lists are set to All. Operations and
            // databases stay empty, and the snapshot is not used on this path.
            if (conditions.Count == 0)
            {
                Applications = new CheckList.CheckListWrapper(CheckList.SelectionType.All, m_server.AllApplications, new List<string>(), true);
                Logins = new CheckList.CheckListWrapper(CheckList.SelectionType.All, m_server.AllLogins, new List<string>(), true);
                return;
            }

            // Tracks the level that holds the operation and database conditions: the root, then
            // the application's children, then the login's children.
            var nextConditions = conditions;

            var applicationCondition = conditions.Find(p => p.IsAuditEventProperty(t => t.ApplicationName));
            if (applicationCondition != null)
            {
                nextConditions = applicationCondition.NextConditions;
                Applications = LoadApplications(applicationCondition, m_server.AllApplications);
            }
            else
            {
                Applications = new CheckList.CheckListWrapper(CheckList.SelectionType.All, m_server.AllApplications, new List<string>(), true);
            }

            // The login is also looked up at the root, because SaveSimpleFilter puts both
            // conditions there. If it exists, its children replace the application's as
            // nextConditions.
            var loginCondition = conditions.Find(p => p.IsAuditEventProperty(t => t.LoginName));
            if (loginCondition != null)
            {
                nextConditions = loginCondition.NextConditions;
                Logins = LoadLogins(loginCondition, m_server.AllLogins);
            }
            else
            {
                Logins = new CheckList.CheckListWrapper(CheckList.SelectionType.All, m_server.AllLogins, new List<string>(), true);
            }

            // Only the first operation condition at that level is used, and its values are cast to
            // OperationType.
            var operationCondition = nextConditions.Find(p => p.IsAuditEventProperty(t => t.Operation));
            if (operationCondition != null)
            {
                ServerOperations.AddRange(operationCondition.Values.Cast<OperationType>());
            }

            // FindAll returns a list even when nothing matches, so the database list is always
            // replaced here, possibly with an empty one.
            var databaseConditions = nextConditions.FindAll(p => p.IsAuditEventProperty(t => t.DatabaseName));

            if (databaseConditions != null)
            {
                DatabaseConditions = LoadDatabases(databaseConditions, Server);
            }

            //if there are previously audited databases with now only server level audit, it needs readding them to the list
            foreach (var database in previouslyAudittedDatabases)
            {
                // A database that was listed before but has no condition now, for example because
                // its operations were cleared, comes back with no operations and all objects. It
                // stays visible with server-level audit only.
                if (!DatabaseConditions.Select(n => n.DatabaseName).Contains(database.DatabaseName))
                {
                    DatabaseConditions.Add(new DatabaseConditionWrapper
                        (m_server, database.DatabaseName, null, ObjectsCondition.All, null));
                }
            }
        }

        /// <summary>
        /// Save current filter configuration
        /// </summary>
        public void Save()
        {
            // The type is stored first, and the branch then serializes the matching form into the
            // configuration.
            Server.ConfigurationInfo.Config.CurrentAuditType = AuditType;
            if (AuditType == AuditType.Advanced)
            {
                Server.ConfigurationInfo.Config.AuditingConfiguration = AdvancedFilterModelView.GetAuditingConfiguration();
            }
            else
            {
                Server.ConfigurationInfo.Config.AuditingConfiguration = SaveSimpleFilter();
            }

            // Saving makes an imported filter permanent, so a later Refresh no longer restores the
            // pre-import copy.
            m_isImportFilterShown = false;
        }

        /// <summary>
        /// Builds the simple filter tree and re-tags its database and object conditions with
        /// FieldType names so that the advanced editor can show them.
        /// </summary>
        public AuditingConfiguration SimpleToAdvancedFilter()
        {
            AuditingConfiguration cfg = SaveSimpleFilter();

            // Only a root login condition is searched. SaveSimpleFilter puts database conditions
            // under it when the login is not All.
            var login = cfg.FilterConditions.Where(c => c.PropertyName == LOGIN_NAME).FirstOrDefault();
            if (login == null)
            {
                return cfg;
            }

            // Under the login condition, the database conditions sit beside the optional server
            // operation condition. This converts only when a login condition exists.
            // Without one, the simple filter is returned unchanged.
            var conditions = login.NextConditions.Where(c => c.PropertyName == DATABASE_NAME);
            if (!conditions.Any())
            {
                return cfg;
            }

            foreach (var condition in conditions)
            {
                // The Tag changes from the ObjectFilter value written by SaveSimpleFilter to a
                // FieldType name string.
                condition.Tag = FieldType.DatabaseName.ToString();
                // Position is used here because SaveSimpleFilter adds the operation condition
                // first and the object condition second.
                var objectCondition = condition.NextConditions.Skip(1).FirstOrDefault();
                if (objectCondition != null)
                {
                    if (objectCondition.PropertyName == FULL_NAME)
                    {
                        // For included or excluded objects, the Tag holds the SqlObjectName list.
                        // The values are rebuilt from each object's Name instead of its FullName,
                        // and the Tag becomes a FieldType string.
                        objectCondition.Values = (objectCondition.Tag as List<SqlObjectName>).Select(o => o.Name).ToList<object>();
                        objectCondition.Tag = FieldType.ObjectName.ToString();
                    }
                    else if (objectCondition.PropertyName == SCHEMA_NAME)
                    {
                        // The schema condition from the all-except-system choice keeps its values
                        // and gets only a new Tag.
                        objectCondition.Tag = FieldType.SchemaName.ToString();
                    }
                }
            }
            return cfg;
        }

        public bool UnAuditDatabase(string databaseName)
        {
            // Removes at most one wrapper, the first one with that exact name. It returns true
            // when a wrapper was removed and false when none matched.
            var databaseCondition = DatabaseConditions.Where(p => p.DatabaseName == databaseName).FirstOrDefault();
            if (databaseCondition != null)
            {
                DatabaseConditions.Remove(databaseCondition);
                return true;
            }

            return false;
        }

        #region Loading filter

        private static CheckList.CheckListWrapper LoadApplications(Condition applicationCondition, List<string> allApplications)
        {
            // Equals maps to Include, and any other matching operation maps to Exclude.
            var applications = new CheckList.CheckListWrapper(CheckList.SelectionType.All, allApplications, new List<string>(), true);

            CheckList.SelectionType selectionType;

            if (applicationCondition.MatchingOperation == MatchingOperation.Equals)
            {
                selectionType = CheckList.SelectionType.Include;
            }
            else
            {
                selectionType = CheckList.SelectionType.Exclude;
            }

            // A condition with no values reads as All, whatever its matching operation.
            if (applicationCondition.Values.Count == 0)
            {
                selectionType = CheckList.SelectionType.All;
            }

            // The values become the selected items and must be strings.
            return new CheckList.CheckListWrapper(selectionType, allApplications, applicationCondition.Values.Cast<string>().ToList(), true);
        }

        /// <summary>
        /// Rebuilds one wrapper per database condition from the layout written by SaveSimpleFilter.
        /// Each database also costs one blocking service call to list its objects.
        /// </summary>
        private static List<DatabaseConditionWrapper> LoadDatabases(IEnumerable<Condition> databaseConditions,
            ServersTreeItemWrapper server)
        {
            var databaseConditionsList = new List<DatabaseConditionWrapper>();

            foreach (var databaseCondition in databaseConditions)
            {
                var database = new DatabaseConditionWrapper();

                // Db name
                database.DatabaseName = databaseCondition.Values.First() as string;

                // Operation on database
                var operationCondition = databaseCondition.NextConditions.FirstOrDefault();
                // The first child is taken as the operation condition, matching the order in which
                // SaveSimpleFilter writes it.
                if (operationCondition != null)
                {
                    database.Operations.AddRange(operationCondition.Values.Cast<OperationType>());
                }

                // Objects
                var dbObjectFilter = (databaseCondition.Tag != null) ? (ObjectFilter)databaseCondition.Tag : ObjectFilter.AllObjects;

                // The second child, if any, is the object condition.
                var objectsCondition = databaseCondition.NextConditions.Skip(1).FirstOrDefault();

                // The Tag must be an ObjectFilter value, as SaveSimpleFilter writes it, because it
                // is cast directly. A null Tag means all objects.
                switch (dbObjectFilter)
                {
                    case ObjectFilter.Custom:
                        // For Custom, the object condition's matching operation decides the mode:
                        // Equals gives Include, and anything else gives Exclude.
                        if (objectsCondition.MatchingOperation == MatchingOperation.Equals)
                        {
                            database.Objects.Selection = ObjectsCondition.Include;
                        }
                        else
                        {
                            database.Objects.Selection = ObjectsCondition.Exclude;
                        }
                        break;
                    case ObjectFilter.AllObjects:
                        database.Objects.Selection = ObjectsCondition.All;
                        break;
                    case ObjectFilter.AllExceptSystemObjects:
                        database.Objects.Selection = ObjectsCondition.ExcludeSystem;
                        break;
                    // Any other value leaves the selection the wrapper already had.
                    default:
                        break;
                }

                List<SqlObjectName> objects = new List<SqlObjectName>();

                // Only an Include or Exclude object condition carries a SqlObjectName list in its
                // Tag. The schema condition has no Tag, so the list stays empty.
                if (objectsCondition != null && objectsCondition.Tag != null)
                {
                    objects = objectsCondition.Tag as List<SqlObjectName>;
                }

                // Each database costs one round trip to the service with a 30 second timeout. If
                // the reply fails, null is passed as the full object list.
                database.Objects.SetObjects(GetDatabaseObjects(server.ConfigurationInfo, database.DatabaseName), objects);

                databaseConditionsList.Add(database);
            }

            return databaseConditionsList;
        }

        private static CheckList.CheckListWrapper LoadLogins(Condition loginCondition, List<string> allLogins)
        {
            var logins = new CheckList.CheckListWrapper(CheckList.SelectionType.All,
                allLogins, new List<string>(), true);

            // This starting value is always overwritten below.
            CheckList.SelectionType selectionType = CheckList.SelectionType.All;

            // Uses the same mapping as LoadApplications: Equals gives Include, anything else gives
            // Exclude, and no values gives All.
            if (loginCondition.MatchingOperation == MatchingOperation.Equals)
            {
                selectionType = CheckList.SelectionType.Include;
            }
            else
            {
                selectionType = CheckList.SelectionType.Exclude;
            }

            if (loginCondition.Values.Count == 0)
            {
                selectionType = CheckList.SelectionType.All;
            }

            return new CheckList.CheckListWrapper(selectionType, allLogins, loginCondition.Values.Cast<string>().ToList(), true);
        }

        /// <summary>
        /// Builds a fresh Condition tree from the simple form's fields. Application and login go at
        /// the root, and operation and database conditions go under the innermost of them. Example:
        /// included apps {A}, all logins and operations {X} give the root [App(A)] with App's
        /// children [Op(X), databases].
        /// </summary>
        private AuditingConfiguration SaveSimpleFilter()
        {
            var config = new AuditingConfiguration();

            // Starts at the root and moves down each time an application or login condition is
            // written.
            var nextConditions = config.FilterConditions;

            // An All selection writes no condition, so the absence of a condition means all
            // applications.
            if (Applications.Selection != CheckList.SelectionType.All)
            {
                var application = new Condition()
                {
                    PropertyName = APPLICATION_NAME,
                    MatchingOperation =
                        (Applications.Selection == CheckList.SelectionType.Include) ?
                        MatchingOperation.Equals : MatchingOperation.NotEquals,
                    Tag = FieldType.ApplicationName.ToString(),
                    Values = Applications.SelectedItems.Cast<object>().ToList()
                };

                config.FilterConditions.Add(application);
                nextConditions = application.NextConditions;
            }

            // The login condition is also added at the root, not under the application. Operations
            // and databases then go under the login, since it is the last condition written.
            if (Logins.Selection != CheckList.SelectionType.All)
            {
                var login = new Condition()
                {
                    PropertyName = LOGIN_NAME,
                    MatchingOperation =
                        (Logins.Selection == CheckList.SelectionType.Include) ?
                        MatchingOperation.Equals : MatchingOperation.NotEquals,
                    Tag = FieldType.LoginName.ToString(),
                    Values = Logins.SelectedItems.Cast<object>().ToList()
                };

                config.FilterConditions.Add(login);
                nextConditions = login.NextConditions;
            }

            // Operations
            if (ServerOperations.Count > 0)
            {
                // Server operations always match with Equals against the selected values.
                nextConditions.Add(
                    new Condition
                    {
                        PropertyName = OPERATION_NAME,
                        Values = ServerOperations.Cast<object>().ToList(),
                        Tag = FieldType.ServerOperation.ToString(),
                        MatchingOperation = MatchingOperation.Equals
                    });
            }

            // Databases with no selected operations are skipped entirely, so their object settings
            // are not saved either.
            foreach (var database in DatabaseConditions)
            {
                if (database.Operations.Count > 0)
                {
                    var databaseCondition = new Condition();

                    // Database conditions are joined with Or, and the conditions under each one
                    // with And.
                    databaseCondition.LogicalOperator = LogicalOperator.Or;
                    databaseCondition.PropertyName = DATABASE_NAME;
                    databaseCondition.MatchingOperation = MatchingOperation.Equals;
                    databaseCondition.Values = new List<object> { database.DatabaseName };

                    // All is the default. ExcludeSystem maps to AllExceptSystemObjects, and
                    // Include or Exclude maps to Custom.
                    ObjectFilter newFilter = ObjectFilter.AllObjects;
                    if (database.Objects.Selection == ObjectsCondition.ExcludeSystem)
                    {
                        newFilter = ObjectFilter.AllExceptSystemObjects;
                    }
                    if (database.Objects.Selection == ObjectsCondition.Exclude || database.Objects.Selection == ObjectsCondition.Include)
                    {
                        newFilter = ObjectFilter.Custom;
                    }

                    // The Tag holds the ObjectFilter value itself, not a string. LoadDatabases
                    // casts it back, and SimpleToAdvancedFilter later replaces it.
                    databaseCondition.Tag = newFilter;
                    databaseCondition.NextConditions = new List<Condition>();

                    var operationTypeCondition = new Condition();
                    operationTypeCondition.LogicalOperator = LogicalOperator.And;
                    operationTypeCondition.PropertyName = OPERATION_NAME;
                    operationTypeCondition.MatchingOperation = MatchingOperation.Equals;
                    operationTypeCondition.Tag = FieldType.DatabaseOperation.ToString();
                    operationTypeCondition.Values = database.Operations.Cast<object>().ToList();

                    // The operation condition must come first and the object condition second,
                    // because LoadDatabases and SimpleToAdvancedFilter read them by position.
                    databaseCondition.NextConditions.Add(operationTypeCondition);

                    var databaseObjectsCondition = new Condition();
                    databaseObjectsCondition.LogicalOperator = LogicalOperator.And;

                    if (database.Objects.Selection == ObjectsCondition.Include || database.Objects.Selection == ObjectsCondition.Exclude)
                    {
                        // Values hold each object's FullName for matching. The Tag keeps the
                        // SqlObjectName list so that LoadDatabases can restore the selection.
                        databaseObjectsCondition.PropertyName = FULL_NAME;
                        databaseObjectsCondition.MatchingOperation =
                            (database.Objects.Selection == ObjectsCondition.Include) ? MatchingOperation.Equals : MatchingOperation.NotEquals;

                        databaseObjectsCondition.Values = database.Objects.SelectedItems.Select(s => s.FullName).Cast<object>().ToList();
                        databaseObjectsCondition.Tag = database.Objects.SelectedItems;
                        databaseCondition.NextConditions.Add(databaseObjectsCondition);
                    }
                    else if (database.Objects.Selection == ObjectsCondition.ExcludeSystem)
                    {
                        // Excluding system objects is written as a schema name not equal to "sys".
                        // All objects writes no object condition.
                        databaseObjectsCondition.PropertyName = SCHEMA_NAME;
                        databaseObjectsCondition.MatchingOperation = MatchingOperation.NotEquals;
                        databaseObjectsCondition.Values = new List<object>() { "sys" };
                        databaseCondition.NextConditions.Add(databaseObjectsCondition);
                    }

                    nextConditions.Add(databaseCondition);
                }
            }

            return config;
        }

        #endregion
        #endregion





        public static List<string> ComplianceProfile
        {
            // Union removes duplicates and keeps the order in which names are first seen, so
            // database map keys come first.
            get { return s_databasePredefinedProfiles.Keys.ToList().Union(s_serverPredefinedProfiles.Keys.ToList()).ToList(); }
        }

        /// <summary>
        /// Reports whether a tree item has any filter set. It returns false for null items, for
        /// unaudited databases and for item types other than server or database.
        /// </summary>
        public static bool CheckForSettings(ServersTreeItemWrapper item)
        {
            if (item == null)
            {
                return false;
            }

            switch (item.Type)
            {
                case ServerItemType.Server:
                    // The server counts as filtered when it has any operations, or when either
                    // check list is not All or has selected items.
                    bool containsOperations = item.AuditingFilterModelView.ServerOperations.Count > 0;
                    bool containsApplications = item.AuditingFilterModelView.Applications.Selection != CheckList.SelectionType.All ||
                        item.AuditingFilterModelView.Applications.SelectedItems.Count > 0;
                    bool containsLogins = item.AuditingFilterModelView.Logins.Selection != CheckList.SelectionType.All ||
                        item.AuditingFilterModelView.Logins.SelectedItems.Count > 0;
                    return containsOperations || containsLogins || containsApplications;

                case ServerItemType.Database:
                    if (!item.IsAudited)
                    {
                        return false;
                    }

                    // A database item is judged only by the first entry in its own view model's
                    // DatabaseConditions.
                    bool containsDatabaseOperations = item.AuditingFilterModelView.DatabaseConditions.Count > 0
                        && item.AuditingFilterModelView.DatabaseConditions[0].Operations.Count > 0;

                    bool containsDatabaseObjects = item.AuditingFilterModelView.DatabaseConditions.Count > 0
                        && (item.AuditingFilterModelView.DatabaseConditions[0].Objects.Selection != ObjectsCondition.All
                        || item.AuditingFilterModelView.DatabaseConditions[0].Objects.SelectedItems.Count > 0);

                    return containsDatabaseOperations || containsDatabaseObjects;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds an advanced filter from both serialized maps of a profile. It takes the server
        /// operation condition and the first database operation condition, and nests the database
        /// one under the server one.
        /// </summary>
        public static List<Condition> CreateAdvancedFilterFromConfigurePredefinedProfile(string profileName)
        {
            List<Condition> conditions = new List<Condition>();

            FilterImportExportWrapper dbWrapper = s_databasePredefinedProfiles.Keys.Contains(profileName) ?
                s_databasePredefinedProfiles[profileName].FromXmlString<FilterImportExportWrapper>() : null;

            FilterImportExportWrapper instanceWrapper = s_serverPredefinedProfiles.Keys.Contains(profileName) ?
                s_serverPredefinedProfiles[profileName].FromXmlString<FilterImportExportWrapper>() : null;

            Condition trackInstance = null;
            if (instanceWrapper != null)
            {
                // The server profile's operation condition is searched only at its root and is
                // re-tagged as a server operation.
                trackInstance = instanceWrapper.FilterConfiguration.FilterConditions.Find(c => c.PropertyName.Equals(OPERATION_NAME));
                if (trackInstance != null)
                {
                    trackInstance.Tag = FieldType.ServerOperation.ToString();
                }
                conditions.Add(trackInstance);
            }

            if (dbWrapper != null)
            {
                Condition trackDatabase = null;
                // Stops at the first root condition whose children hold an operation condition.
                // Later database conditions of the profile are ignored.
                foreach (var condition in dbWrapper.FilterConfiguration.FilterConditions)
                {
                    trackDatabase = condition.NextConditions.Find(c => c.PropertyName.Equals(OPERATION_NAME));
                    if (trackDatabase != null)
                    {
                        break;
                    }
                }

                if (trackDatabase != null)
                {
                    trackDatabase.Tag = FieldType.DatabaseOperation.ToString();
                    // Or lets either the server or the database operations match.
                    trackDatabase.LogicalOperator = LogicalOperator.Or;
                    if (trackInstance != null)
                    {
                        // When both exist, the database operations sit under the server
                        // operations. Otherwise they stand alone at the root.
                        trackInstance.NextConditions.Add(trackDatabase);
                    }
                    else
                    {
                        conditions.Add(trackDatabase);
                    }
                }
            }

            return conditions;
        }

        public string ExportFilterToFile(ServersTreeItemWrapper serverTreeItem, string filePath)
        {
            try
            {
                // The export type comes from the kind of tree item together with its stored audit
                // type.
                FilterImportExportWrapper.FilterType currentFilterType =
                    FilterImportExportWrapper.AuditTypeToFilterType(serverTreeItem.Type, serverTreeItem.ConfigurationInfo.Config.CurrentAuditType);

                AuditingConfiguration configurationToExport = new AuditingConfiguration();
                if (currentFilterType == FilterImportExportWrapper.FilterType.Advanced)
                {
                    // The data is read from the view model attached to m_server, not from
                    // serverTreeItem's.
                    configurationToExport = m_server.AuditingFilterModelView.AdvancedFilterModelView.GetAuditingConfiguration();
                }
                else if (currentFilterType == FilterImportExportWrapper.FilterType.SimpleDatabase)
                {
                    // A database export keeps only the database conditions whose values contain
                    // the item's name.
                    configurationToExport.FilterConditions = GetDatabasesConditions(
                        m_server.AuditingFilterModelView.SaveSimpleFilter().FilterConditions, serverTreeItem.Text);
                }
                else if (currentFilterType == FilterImportExportWrapper.FilterType.SimpleServer)
                {
                    // A server export keeps the root application, login and operation conditions.
                    // Database conditions nested one level under them are then stripped.
                    configurationToExport.FilterConditions = m_server.AuditingFilterModelView.SaveSimpleFilter().FilterConditions
                        .FindAll(c => c.PropertyName.Equals(APPLICATION_NAME) || c.PropertyName.Equals(LOGIN_NAME) || c.PropertyName.Equals(OPERATION_NAME));

                    RemoveDatabasesCondtions(configurationToExport.FilterConditions);
                }

                // When nothing is left to export, the message is logged and returned instead of
                // writing a file.
                if (configurationToExport.FilterConditions.Count == 0)
                {
                    var message = string.Format("\"{0}\" does not exist in configuration", serverTreeItem.Text);
                    Logger.Error(message);
                    return message;
                }

                FilterImportExportWrapper exportWrapper = new FilterImportExportWrapper()
                {
                    Name = m_server.Text,
                    CurrentFilterType = currentFilterType,
                    FilterConfiguration = configurationToExport
                };
                exportWrapper.ToFile(filePath);
            }
            catch (Exception e)
            {
                // Any failure is logged and its message returned. Null means the file was written.
                Logger.Exception(e);
                return e.Message;
            }

            return null;
        }

        public string GetExportFileName(ServersTreeItemWrapper serverTreeItemWrapper)
        {
            string dateTime = FileSystem.DateTimeExportFormat();
            string currentInstanceAndDatabase =
                String.Format("{0}", FileSystem.UppercaseFirstLetterText(serverTreeItemWrapper.Text.Replace('\\', ' '), true));

            // The product prefix has its spaces removed and is joined with the item name and the
            // timestamp by underscores.
            return string.Format("{0}_{1}_{2}", "SelsaRen Audit".Replace(" ", string.Empty), currentInstanceAndDatabase, dateTime);
        }

        public string ImportFilterFromFile(ServersTreeItemWrapper serverTreeItem, string filePath)
        {
            try
            {
                FilterImportExportWrapper importWrapper = filePath.FromFile<FilterImportExportWrapper>();

                // The expected type uses this view model's current AuditType, not the stored one
                // used by export.
                FilterImportExportWrapper.FilterType currentWrapperFilterType =
                    FilterImportExportWrapper.AuditTypeToFilterType(serverTreeItem.Type, AuditType);

                // A file of another type is rejected with a warning naming the kind of item or
                // mode to choose. DONT_SHOW_ERROR is returned so that no second error is shown.
                if (importWrapper.CurrentFilterType != currentWrapperFilterType)
                {
                    string error = "";
                    switch (importWrapper.CurrentFilterType)
                    {
                        case FilterImportExportWrapper.FilterType.SimpleServer:
                            error = GuiStrings.PleaseSelectServerToImport;
                            break;
                        case FilterImportExportWrapper.FilterType.Advanced:
                            error = GuiStrings.PleaseSelectAdvancedToImport;
                            break;
                        case FilterImportExportWrapper.FilterType.SimpleDatabase:
                            error = GuiStrings.PleaseSelectDatabaseToImport;
                            break;
                        default:
                            break;
                    }
                    MetroMessage.Warning((System.Windows.Forms.IWin32Window)null, error, System.Windows.Forms.MessageBoxButtons.OK);
                    return DONT_SHOW_ERROR;
                }

                // This is wrapper that contains all the information about configuration that we want to import
                FilterImportExportWrapper serverWrapper =
                    importWrapper.CurrentFilterType == FilterImportExportWrapper.FilterType.SimpleServer ? importWrapper : null;

                // Only the wrapper matching the file's type is non-null, so exactly one of the
                // three is passed on.
                FilterImportExportWrapper dbWrapper =
                    importWrapper.CurrentFilterType == FilterImportExportWrapper.FilterType.SimpleDatabase ? importWrapper : null;

                FilterImportExportWrapper advancedWrapper =
                    importWrapper.CurrentFilterType == FilterImportExportWrapper.FilterType.Advanced ? importWrapper : null;

                // An import from a file always replaces the current filter instead of merging.
                return ImportFilterFromWrapper(serverWrapper, dbWrapper, advancedWrapper, new List<ServersTreeItemWrapper>() { serverTreeItem }, false);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return e.Message;
            }
        }

        public string ImportFilterFromPredefined(List<ServersTreeItemWrapper> serverItemWrappersList, bool mergeWithExisting, string profileName)
        {
            try
            {
                // An unknown profile name gives null for that wrapper. If both are null and the
                // mode is simple, nothing is imported.
                FilterImportExportWrapper dbWrapper = s_databasePredefinedProfiles.Keys.Contains(profileName) ?
                    s_databasePredefinedProfiles[profileName].FromXmlString<FilterImportExportWrapper>() : null;
                FilterImportExportWrapper instanceWrapper = s_serverPredefinedProfiles.Keys.Contains(profileName) ?
                    s_serverPredefinedProfiles[profileName].FromXmlString<FilterImportExportWrapper>() : null;
                FilterImportExportWrapper advancedWrapper = null;
                // The advanced wrapper is built only in advanced mode, from the profile's
                // operation conditions.
                if (AuditType == AuditType.Advanced)
                {
                    advancedWrapper = new FilterImportExportWrapper();
                    advancedWrapper.CurrentFilterType = FilterImportExportWrapper.FilterType.Advanced;
                    advancedWrapper.FilterConfiguration = new AuditingConfiguration();
                    advancedWrapper.FilterConfiguration.FilterConditions.AddRange(CreateAdvancedFilterFromConfigurePredefinedProfile(profileName));
                    // Operation values parsed from the profile may be plain ints. They are turned
                    // into OperationType values before use.
                    ConvertOperationFromIntToString(advancedWrapper.FilterConfiguration.FilterConditions);
                }

                // The result is discarded, so this method returns null whenever no exception is
                // thrown.
                ImportFilterFromWrapper(instanceWrapper, dbWrapper, advancedWrapper, serverItemWrappersList, mergeWithExisting);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return e.Message;
            }

            return null;
        }

        /// <summary>
        /// Replaces boxed int values with OperationType values in place, for example 5 becomes
        /// (OperationType)5. It descends only into the children of operation conditions.
        /// </summary>
        private static void ConvertOperationFromIntToString(List<Condition> conditions)
        {
            foreach (var condition in conditions)
            {
                if (condition.PropertyName.Equals(OPERATION_NAME))
                {
                    List<object> tempList = condition.Values;
                    for (int index = 0; index < tempList.Count; index++)
                    {
                        try
                        {
                            // Values that are not int, such as ones already converted, are left as
                            // they are.
                            if (tempList[index] is int)
                            {
                                tempList[index] = (OperationType)tempList[index];
                            }
                        }
                        catch { }
                    }
                    ConvertOperationFromIntToString(condition.NextConditions);
                }
            }
        }

        /// <summary>
        /// First looks one level below each root condition and stops at the first one whose
        /// children include database conditions. If none are found, it falls back to database
        /// conditions at the root.
        /// </summary>
        private List<Condition> GetDatabasesConditions(List<Condition> conditions, string dbName = "")
        {
            List<Condition> conditionsList = new List<Condition>();
            foreach (var condition in conditions)
            {
                conditionsList.AddRange(condition.NextConditions.FindAll(c => c.PropertyName.Equals(DATABASE_NAME)));
                if (conditionsList.Count > 0)
                {
                    break;
                }
            }

            if (conditionsList.Count == 0)
            {
                conditionsList.AddRange(conditions.FindAll(c => c.PropertyName.Equals(DATABASE_NAME)));
            }

            if (!String.IsNullOrEmpty(dbName))
            {
                // With a name given, only conditions whose values contain that name are kept,
                // using object equality.
                conditionsList.RemoveAll(c => !c.Values.Contains(dbName));
            }

            return conditionsList;
        }

        /// <summary>
        /// Finds a server-level condition where SaveSimpleFilter puts it. Application and login are
        /// found at the root, and the operation under the login's children, else under the
        /// application's, else at the root.
        /// </summary>
        private Condition GetServerCondition(List<Condition> conditions, string conditionPropertyName)
        {
            if (conditionPropertyName.Equals(OPERATION_NAME))
            {
                List<Condition> nextConditions = conditions;
                var appCondition = GetServerCondition(conditions, APPLICATION_NAME);
                if (appCondition != null)
                {
                    nextConditions = appCondition.NextConditions;
                }
                var loginCondition = GetServerCondition(conditions, LOGIN_NAME);
                if (loginCondition != null)
                {
                    nextConditions = loginCondition.NextConditions;
                }

                return nextConditions.Find(c => c.PropertyName.Equals(OPERATION_NAME));
            }
            else
            {
                return conditions.Find(c => c.PropertyName.Equals(conditionPropertyName));
            }
        }

        private void ImportFilterFromAdvancedWrapper(FilterImportExportWrapper advancedWrapper)
        {
            // Replaces the whole stored configuration with the imported one.
            m_server.ConfigurationInfo.Config.AuditingConfiguration = advancedWrapper.FilterConfiguration;
        }

        /// <summary>
        /// Merges or replaces the simple filter using the imported server and database wrappers. It
        /// starts from the current fields and writes a rebuilt tree into the server configuration.
        /// </summary>
        private void ImportFilterFromSimpleWrapper(FilterImportExportWrapper serverWrapper, FilterImportExportWrapper dbWrapper,
            List<ServersTreeItemWrapper> selectedItems, bool mergeWithExisting)
        {
            // Create new filter, based on existing one
            AuditingConfiguration newConfiguration = new AuditingConfiguration(SaveSimpleFilter());

            // Only the first server item in the selection is used. Every selected database item is
            // used.
            var serverItem = selectedItems.Find(i => i.Type == ServerItemType.Server);
            var databaseItems = selectedItems.FindAll(i => i.Type == ServerItemType.Database);

            // Current server conditions
            Condition appCondition = GetServerCondition(newConfiguration.FilterConditions, APPLICATION_NAME);
            Condition loginCondition = GetServerCondition(newConfiguration.FilterConditions, LOGIN_NAME);
            Condition operationCondition = GetServerCondition(newConfiguration.FilterConditions, OPERATION_NAME);

            // Current database conditions
            List<Condition> dbConditions = GetDatabasesConditions(newConfiguration.FilterConditions);

            // Import server conditions only if server is selected i.e. only one
            if (serverItem != null)
            {
                // Server wrapper have filter configuration
                if (serverWrapper != null)
                {
                    Condition appConditionToMerge = GetServerCondition(serverWrapper.FilterConfiguration.FilterConditions, APPLICATION_NAME);
                    Condition loginConditionToMerge = GetServerCondition(serverWrapper.FilterConfiguration.FilterConditions, LOGIN_NAME);
                    Condition operationConditionToMerge = GetServerCondition(serverWrapper.FilterConfiguration.FilterConditions, OPERATION_NAME);

                    GetDatabasesConditions(serverWrapper.FilterConfiguration.FilterConditions);

                    // Imported operation values are turned into OperationType values so that they
                    // compare equal to the current ones in Union.
                    if (operationConditionToMerge != null)
                    {
                        ConvertOperationFromIntToString(new List<Condition>() { operationConditionToMerge });
                    }

                    // Merging unions only the operation values. Example: current {A, B} and
                    // imported {B, C} give {A, B, C}. The current application and login conditions
                    // are kept unchanged.
                    if (mergeWithExisting)
                    {
                        if (operationCondition == null)
                        {
                            operationCondition = operationConditionToMerge;
                        }
                        else
                        {
                            if (operationConditionToMerge != null)
                            {
                                operationCondition.Values = operationCondition.Values.Union(operationConditionToMerge.Values).ToList();
                            }
                        }
                    }
                    else
                    {
                        // Replacing takes all three server conditions from the import, and any
                        // that the import lacks become null.
                        appCondition = appConditionToMerge;
                        loginCondition = loginConditionToMerge;
                        operationCondition = operationConditionToMerge;
                    }
                }
                else
                {
                    // A selected server with no server wrapper, when replacing, clears all
                    // server-level conditions.
                    if (!mergeWithExisting)
                    {
                        appCondition = null;
                        loginCondition = null;
                        operationCondition = null;
                    }
                }
            }

            if (databaseItems.Count > 0 && dbWrapper != null)
            {
                // Only the first database condition of the imported filter is used, and First
                // throws if there is none. Its operations are applied to every selected database.
                Condition dbCond = GetDatabasesConditions(dbWrapper.FilterConfiguration.FilterConditions).First();
                Condition dbOperationCondition = dbCond.NextConditions.Find(c => c.PropertyName.Equals(OPERATION_NAME));

                if (dbOperationCondition != null)
                {
                    ConvertOperationFromIntToString(new List<Condition>() { dbOperationCondition });
                }

                foreach (var dbItem in databaseItems)
                {
                    // An existing database is matched by its name appearing in the condition's
                    // values.
                    Condition currentDb = dbConditions.Find(c => c.Values.Contains(dbItem.Text));
                    if (currentDb != null)
                    {
                        if (mergeWithExisting)
                        {
                            Condition currentDbOperation = currentDb.NextConditions.Find(c => c.PropertyName.Equals(OPERATION_NAME));
                            if (currentDbOperation == null)
                            {
                                currentDbOperation = dbOperationCondition;
                            }
                            else
                            {
                                if (dbOperationCondition != null)
                                {
                                    currentDbOperation.Values = currentDbOperation.Values.Union(dbOperationCondition.Values).ToList();
                                }
                            }
                        }
                        else
                        {
                            // Replacing copies the imported children and Tag. The same Condition
                            // instances are then shared by every database replaced this way.
                            currentDb.NextConditions.Clear();
                            currentDb.NextConditions.AddRange(dbCond.NextConditions);
                            currentDb.Tag = dbCond.Tag;
                        }
                    }
                    else
                    {
                        // A database without a condition gets one built like SaveSimpleFilter's,
                        // with all objects and the imported operations. The new operation
                        // condition shares the imported Values list.
                        Condition dbConditionToCreate = new Condition();

                        dbConditionToCreate.LogicalOperator = LogicalOperator.Or;
                        dbConditionToCreate.PropertyName = DATABASE_NAME;
                        dbConditionToCreate.MatchingOperation = MatchingOperation.Equals;
                        dbConditionToCreate.Values = new List<object>() { dbItem.Text };
                        dbConditionToCreate.Tag = ObjectFilter.AllObjects;
                        dbConditionToCreate.NextConditions = new List<Condition>();

                        if (dbOperationCondition != null)
                        {
                            Condition dbOperationToCreate = new Condition();
                            dbOperationToCreate.LogicalOperator = LogicalOperator.And;
                            dbOperationToCreate.PropertyName = OPERATION_NAME;
                            dbOperationToCreate.MatchingOperation = MatchingOperation.Equals;
                            dbOperationToCreate.Values = dbOperationCondition.Values;
                            dbConditionToCreate.NextConditions.Add(dbOperationToCreate);
                        }

                        dbConditions.Add(dbConditionToCreate);
                    }
                }
            }

            // The tree is rebuilt in the order SaveSimpleFilter uses, so GetServerCondition and
            // RefreshSimpleFilter can find each part again.
            newConfiguration.FilterConditions.Clear();
            List<Condition> nextConditions = newConfiguration.FilterConditions;
            if (appCondition != null)
            {
                newConfiguration.FilterConditions.Add(appCondition);
                nextConditions = appCondition.NextConditions;
            }
            if (loginCondition != null)
            {
                newConfiguration.FilterConditions.Add(loginCondition);
                nextConditions = loginCondition.NextConditions;
            }
            if (operationCondition != null)
            {
                nextConditions.Add(operationCondition);
            }

            // Database conditions still held in a reused application or login condition are
            // removed before the collected list is added, so no database appears twice.
            nextConditions.RemoveAll(c => c.PropertyName.Equals(DATABASE_NAME));
            nextConditions.AddRange(dbConditions);

            m_server.ConfigurationInfo.Config.AuditingConfiguration = newConfiguration;
        }

        private string ImportFilterFromWrapper(FilterImportExportWrapper serverWrapper, FilterImportExportWrapper dbWrapper,
            FilterImportExportWrapper advancedWrapper, List<ServersTreeItemWrapper> selectedItems, bool mergeWithExisting)
        {
            // With nothing to import it returns DONT_SHOW_ERROR and leaves the configuration
            // untouched.
            if (serverWrapper == null && dbWrapper == null && advancedWrapper == null)
            {
                return DONT_SHOW_ERROR;
            }

            // Only the first import of a series records the original. Later ones keep it, so a
            // Refresh goes back to the state before any import.
            if (!m_isImportFilterShown)
            {
                m_tempFilterConfiguration = m_server.ConfigurationInfo.Config.AuditingConfiguration;
            }

            if (AuditType == AuditType.Advanced)
            {
                ImportFilterFromAdvancedWrapper(advancedWrapper);
            }
            else if (AuditType == AuditType.Simple)
            {
                ImportFilterFromSimpleWrapper(serverWrapper, dbWrapper, selectedItems, mergeWithExisting);
            }

            // The flag is cleared so that Refresh loads the imported configuration instead of
            // restoring the saved copy. It is then set again so that a later Refresh without Save
            // drops the import.
            m_isImportFilterShown = false;
            Refresh();
            m_isImportFilterShown = true;
            return null;
        }

        /// <summary>
        /// Removes database conditions at the root and one level below it. Deeper ones are left in
        /// place.
        /// </summary>
        private void RemoveDatabasesCondtions(List<Condition> conditionsSource)
        {
            foreach (var condition in conditionsSource)
            {
                condition.NextConditions.RemoveAll(c => c.PropertyName.Equals(DATABASE_NAME));
            }
            conditionsSource.RemoveAll(c => c.PropertyName.Equals(DATABASE_NAME));
        }
    }
}
