/*
 * Runs the one-click quick actions (health check, comparison, documentation, discovery scan and
 * snapshot) against a selected server, using the settings held in ManageOptions.Instance. Each
 * action reads its quick options, turns the stored filter labels or rule ids into engine inputs,
 * calls a shared utility or controller, and then logs an activity through XController.Repository.
 * Failures inside the try blocks close the PleaseWait screen and show the exception message.
 * m_checkedFilters is shared state: GetDocObjectFilter fills it, and PerformQuickDocumentation
 * resets it first. The methods marked async other than PerformQuickScan contain no await, so they
 * run to completion on the caller's thread before returning an already completed task.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using System.Threading.Tasks;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Comparison;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.RunRules;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.UI.Classes.Documentation;
using SelsaRen.Manage.UI.Properties;
using DocumentationFormType = SelsaRen.Manage.Shared.Enums.DocumentationFormat;
using ObjectType = SelsaRen.Common.ServerComparer.ObjectType;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using SelsaRen.Common.UI;
using SelsaRen.Common.ServerComparer;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Manage.UI.Classes.Controller
{
    public class QuickActionsController
    {
        /// <summary>
        /// The singleton is built on the first read of Instance. Lazy&lt;T&gt; created from a
        /// factory alone uses its thread-safe default, so concurrent first reads still get one
        /// object.
        /// </summary>
        static readonly Lazy<QuickActionsController> s_instance = new Lazy<QuickActionsController>(() => new QuickActionsController());

        /// <summary>
        /// Flags are only ever set to true here; PerformQuickDocumentation resets them before
        /// each documentation run.
        /// </summary>
        DocumentationFilters m_checkedFilters = new DocumentationFilters();

        /// <summary>
        /// Holds the path returned by the last documentation generator call. It keeps the previous
        /// value until PerformQuickDocumentation runs again.
        /// </summary>
        public string FilePath { get; set; }
        
        /// <summary>
        /// Every read returns the engine's shared Controller.Instance. The Initialize, Application
        /// and LoadProject calls in the health check therefore change that shared object, not a
        /// private copy.
        /// </summary>
        public Enforce.Engine.Model.Controller HealthCheckController => Enforce.Engine.Model.Controller.Instance;
        
        public static QuickActionsController Instance => s_instance.Value;

        /// <summary>
        /// Maps one filter label from the quick options to a flag in m_checkedFilters. Matching is
        /// exact and case-sensitive, and unknown labels are ignored. Because flags are only set,
        /// calls accumulate: "Database" then "Login" leaves both Database and SqlServerEngineLogin
        /// true.
        /// </summary>
        public void GetDocObjectFilter(string nodeValue)
        {
            switch (nodeValue)
            {
                case "Server":
                    m_checkedFilters.Server = true;
                    break;
                case "Information":
                    m_checkedFilters.Information = true;
                    break;
                case "Settings":
                    m_checkedFilters.Settings = true;
                    break;
                case "Configuration":
                    m_checkedFilters.Configuration = true;
                    break;
                case "User options":
                    m_checkedFilters.UserOptions = true;
                    break;
                case "SQL Agent":
                    m_checkedFilters.SqlAgent = true;
                    break;
                case "Database":
                    m_checkedFilters.Database = true;
                    break;
                case "Database mail":
                    m_checkedFilters.DatabaseMail = true;
                    break;
                case "Availability group":
                    m_checkedFilters.AvailabilityGroup = true;
                    break;
                case "System data type":
                    m_checkedFilters.SystemDataType = true;
                    break;
                case "System message":
                    m_checkedFilters.SystemMessage = true;
                    break;
                case "User defined message":
                    m_checkedFilters.UserDefinedMessage = true;
                    break;
                case "Service master key":
                    m_checkedFilters.ServiceMasterKey = true;
                    break;
                case "End point":
                    m_checkedFilters.EndPoint = true;
                    break;
                case "Collation":
                    m_checkedFilters.Collation = true;
                    break;
                case "Audit":
                    m_checkedFilters.Audit = true;
                    break;
                case "Server audit specification":
                    m_checkedFilters.ServerAuditSpecification = true;
                    break;
                case "Cryptographic provider":
                    m_checkedFilters.CryptographicProvider = true;
                    break;
                case "Language":
                    m_checkedFilters.Language = true;
                    break;
                case "Full text service":
                    m_checkedFilters.FullTextService = true;
                    break;
                case "Server trigger":
                    m_checkedFilters.ServerTrigger = true;
                    break;
                // These five labels map to the SqlServerEngine-prefixed properties rather than to
                // properties named like the label.
                case "Server role":
                    m_checkedFilters.SqlServerEngineServerRole = true;
                    break;
                case "Backup device":
                    m_checkedFilters.SqlServerEngineBackupDevice = true;
                    break;
                case "Credential":
                    m_checkedFilters.SqlServerEngineCredential = true;
                    break;
                case "Linked server":
                    m_checkedFilters.SqlServerEngineLinkedServer = true;
                    break;
                case "Login":
                    m_checkedFilters.SqlServerEngineLogin = true;
                    break;
            }
        }

        /// <summary>
        /// Runs the configured health check rules against one server and stores each result.
        /// quickHealth only decides whether a confirmation message is shown.
        /// </summary>
        public async Task PerformQuicHealthCheck(SqlServerInfo selectedServer, bool quickHealth = false)
        {
            Dictionary<int,MsSQLConnectionInfo> includedServers = new Dictionary<int, MsSQLConnectionInfo>();
            // The SqlConnection is never opened. It only parses the generated connection string so
            // that DataSource can be passed as the server name. Trust mode and credentials come
            // from ServiceInstance, not directly from ServerInstance.
            SqlConnection connection = new SqlConnection(ConnectionHelper.GetSqlConnectionString(selectedServer.DiscoveryParams.ServerInstance));
            includedServers.Add(selectedServer.Id.Value, new MsSQLConnectionInfo(connection.DataSource, "master", selectedServer.DiscoveryParams.ServerInstance.ServiceInstance.IsTrustedConnection, selectedServer.DiscoveryParams.ServerInstance.ServiceInstance.Login, selectedServer.DiscoveryParams.ServerInstance.ServiceInstance.Password));

            // The rules file must be loaded into the engine before DeleteRulesFile removes it.
            // Reversing these steps would leave LoadProject without a file at rulesPath.
            string rulesPath = RunRulesUtils.Instance.GetAllHealthCheckRulesFilePath();

            // Initialize comes first so the Application setting and the loaded project apply to a
            // freshly initialized engine state.
            HealthCheckController.Initialize();
            HealthCheckController.Application = Enforce.Engine.Model.Controller.EngineApplication.Docs;
            HealthCheckController.LoadProject(rulesPath);

            RunRulesUtils.Instance.DeleteRulesFile(rulesPath);

            try
            {
                // If RunRules throws, control jumps to the catch block. The activity is then not
                // logged and no results are stored.
                List<HealthCheckViewModel> healthCheckResults = RunRulesUtils.Instance.RunRules(HealthCheckController,
                    includedServers, GetCheckedRules());

                // GetCheckedRules is called a second time here; it returns only rows whose rule id
                // matched a rule.
                XController.Repository.LogHealthcheckActivity(new List<SqlServerInfo> {selectedServer}, GetCheckedRules().Select(x => x.Name).ToList(), InitializationType.QuickAction);

                PleaseWait.Hide();
                // An empty result list is reported as an unreachable instance. The activity has
                // already been logged by this point, so an empty run still appears in the activity
                // log.
                if (healthCheckResults.Count == 0)
                {
                    MetroMessage.Info(null,"Quick action is not executed. Please check if targeted SQL Server instance is available");
                }
                
                // The success message sits inside the loop. With quickHealth set, three results
                // produce three identical messages.
                foreach (HealthCheckViewModel result in healthCheckResults)
                {
                    XController.Repository.AddHealthCheck(result);

                    if (quickHealth)
                    {
                        MetroMessage.Info(null, Properties.Resources.QuickHealthCheckPerformed);
                    }
                }
            }
            catch (Exception e)
            {
                //close main wait screen
                PleaseWait.Hide();
                MetroMessage.Info(null, e.Message);
            }
        }

        /// <summary>
        /// Compares the selected server with the destination named in the quick comparison options,
        /// which is either a stored snapshot or a registered server.
        /// </summary>
        public async Task PerformQuickComparison(SqlServerInfo selectedServer)
        {
            QuickComparisonViewModel quickComparisonSettings = ManageOptions.Instance.QuickComparisonOptions;

            SqlServerInfo destinationServer;

            if (quickComparisonSettings.IsSnapshot)
            {
                // Picks the first snapshot whose name equals the configured name. Snapshots with a
                // null SnapshotName are treated as non-matches through the ?? false rather than
                // throwing.
                destinationServer = XController.Repository.GetAllSnapshots().FirstOrDefault(x => x.SnapshotName?.Equals(quickComparisonSettings.SnapshotName) ?? false);
            }
            else
            {
                destinationServer = XController.Repository.GetAllServers().FirstOrDefault(x => x.Id == quickComparisonSettings.ServerId);
            }

            //NOTE: If there is no server or snapshot to compare with - inform the user
            if (destinationServer == null)
            {
                //close main wait screen
                PleaseWait.Hide();
                MetroMessage.Info(null, "The selected server in the quick options does not exist");

                return;
            }

            List<string> filters = ManageOptions.Instance.QuickComparisonOptions.QuickActionFilterNodes;

            //Set comparison filters based on filter tools selection
            List<ObjectType> objectTypeList = new List<ObjectType>();
            // Each label expands to one or more comparison object types. A label that maps to null
            // throws InvalidOperationException here, outside the try block, so it reaches the
            // caller without the wait screen being hidden. An empty label list yields an empty
            // filter array.
            foreach (var filter in filters)
            {
                objectTypeList.AddRange(ObjectTypeSnapshot.GetCompObjectType(filter) ?? throw new InvalidOperationException());
            }
                
            ObjectType[] compareFilters = objectTypeList.ToArray();

            try
            {
                // The comparison activity is logged only when Compare returns without throwing.
                ComparisonUtils.Instance.Compare(selectedServer, destinationServer, compareFilters);

                // Add activity to Activity Monitor
                XController.Repository.LogComparisonActivity(selectedServer, destinationServer, filters, InitializationType.QuickAction);
            }
            catch (Exception e)
            {
                //close main wait screen
                PleaseWait.Hide();

                MetroMessage.Info(null, e.Message);
            }
        }

        /// <summary>
        /// Builds documentation for one server. The filters come from the quick documentation
        /// options, and the output name and folder come from the same options. No exception
        /// handling is done here, so generator failures reach the caller.
        /// </summary>
        public async Task PerformQuickDocumentation(SqlServerInfo selectedServer)
        {
            List<SqlServerInfo> selectedServerList = new List<SqlServerInfo> { selectedServer };

            // The flags are reset before the labels are applied, so labels from an earlier run
            // cannot leak into this one.
            m_checkedFilters = new DocumentationFilters();

            List<string> filters = ManageOptions.Instance.QuickDocumentationOptions.QuickActionFilterNodes.ToList();
            foreach (var filter in filters)
            {
                GetDocObjectFilter(filter);
            }

            DocumentationOutputViewModel output = new DocumentationOutputViewModel
            {
                axVariablesFilename = ManageOptions.Instance.QuickDocumentationOptions.NameTemplate,
                btnEditFolder = ManageOptions.Instance.QuickDocumentationOptions.FolderName
            };

            var format = ManageOptions.Instance.QuickDocumentationOptions.SelectedItem;

            // SelectedItem is compared with the DocumentationFormat values cast to int. Any value
            // other than CHM, HTML, DOC or DOCX, including an out-of-range one, produces PDF.
            switch (format)
            {
                case (int)DocumentationFormType.CHM:
                    FilePath = Generate.Instance.GenerateChm(selectedServerList, m_checkedFilters, output, null, InitializationType.QuickAction);
                    break;
                case (int)DocumentationFormType.HTML:
                    FilePath = Generate.Instance.GenerateHtml(selectedServerList, m_checkedFilters, output, null, InitializationType.QuickAction);
                    break;
                case (int)DocumentationFormType.DOC:
                    FilePath = Generate.Instance.GenerateDoc(selectedServerList, m_checkedFilters, output, null, InitializationType.QuickAction);
                    break;
                case (int)DocumentationFormType.DOCX:
                    FilePath = Generate.Instance.GenerateDocx(selectedServerList, m_checkedFilters, output, null, InitializationType.QuickAction);
                    break;
                default:
                    FilePath = Generate.Instance.GeneratePdf(selectedServerList, m_checkedFilters, output, null, InitializationType.QuickAction);
                    break;
            }
        }

        /// <summary>
        /// Runs a discovery scan using the quick scan options. It returns true after the scan has
        /// completed and been logged, and false when the domain check fails and no scan runs.
        /// </summary>
        public async Task<bool> PerformQuickScan()
        {
            QuickScanViewModel quickScanSettings = ManageOptions.Instance.QuickScanOptions;

            
            // AddPortsRegistry is always true here. Every other switch comes from the saved quick
            // scan settings.
            DiscoveryOptions discoveryOptions = new DiscoveryOptions
                {
                    IpRangeFrom = quickScanSettings.FromIP,
                    IpRangeTo = quickScanSettings.ToIP,
                    IpScanEnabled = quickScanSettings.IPChecked,
                    DomainScanEnabled = quickScanSettings.IsDomainChecked,
                    PortScanEnabled = quickScanSettings.Port,
                    WmiScanEnabled = quickScanSettings.WMI,
                    ScmScanEnabled = quickScanSettings.SCM,
                    SsrpScanEnabled = quickScanSettings.SSRP,
                    AddPortsRegistry = true,
                    SQLScanEnabled = quickScanSettings.IncludeSQLServer,
                    SSASScanEnabled = quickScanSettings.IncludeSSAS,
                    SSISScanEnabled = quickScanSettings.IncludeSSIS,
                    SSRSScanEnabled = quickScanSettings.SSRP
                };
            
            //Set discovery options
            DiscoveryController.Instance.SetDiscoveryScanOptions(discoveryOptions);

            // Starting at true means the scan runs without a domain lookup when domain scanning is
            // off or a domain name is already present.
            bool isDomain = true;
            if (discoveryOptions.DomainScanEnabled && string.IsNullOrEmpty(discoveryOptions.DomainName))
            {
                isDomain = IsDomain();
            }
          
            if (isDomain)
            {
                // This is the only awaited call in the class. Logging and the true result follow
                // only after the scan finishes.
                await DiscoveryController.Instance.Scan();
                XController.Repository.LogDiscoveryActivity(quickScanSettings.IsDomainChecked, InitializationType.QuickAction);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Creates a snapshot of the selected server with the object types chosen in the quick
        /// snapshot options and the configured name template.
        /// </summary>
        public void PerformQuickSnapshot(SqlServerInfo serverExplorerSelectedServer, bool quickSnapshot = false)
        {
            string quickSnapshotName = ManageOptions.Instance.QuickSnapshotOptions.NameTemplate;

            List<string> filters = ManageOptions.Instance.QuickSnapshotOptions.QuickActionFilterNodes;

            //set snapshot filter
            List<SnapObjectType> snapshotObjectTypeList = new List<SnapObjectType>();
            foreach (var filter in filters)
            {
                // A label without a snapshot mapping throws InvalidOperationException outside the
                // try block, just as in the comparison.
                snapshotObjectTypeList.AddRange(ObjectTypeSnapshot.GetSnapObjectType(filter) ?? throw new InvalidOperationException());
            }
            
            SnapObjectType[] snapshotFilter = snapshotObjectTypeList.ToArray();

            try
            {
                //Add snapshot
                string connectionString = new SqlConnection(ConnectionHelper.GetSqlConnectionString(serverExplorerSelectedServer.DiscoveryParams.ServerInstance)).ConnectionString;

                ComparisonUtils.Instance.CreateQuickSnapshot(snapshotFilter, connectionString, quickSnapshotName);

                // Add activity to Activity Monitor
                XController.Repository.LogSnapshotActivity(serverExplorerSelectedServer.ToString(), filters, InitializationType.QuickAction);

                // When quickSnapshot is false, the wait screen is not hidden on success here and
                // no message is shown.
                if (quickSnapshot)
                {
                    PleaseWait.Hide();
                    MetroMessage.Info(null, "Quick snapshot is performed");
                }
            }
            catch (Exception e)
            {
                // close the wait progres form
                PleaseWait.Hide();

                MetroMessage.Info(null, e.Message);
            }
        }

        /// <summary>
        /// Returns the engine rules matching the quick health check rows, in row order. Two rows
        /// with the same id add that rule twice. The full rule list is fetched again for every row.
        /// </summary>
        private List<EnforceRulePrincipal> GetCheckedRules()
        {
            List<HealthCheckMyDefaultViewModel> quickHealthCheckOptions = ManageOptions.Instance.QuickHealthCheckOptions;
            List<EnforceRulePrincipal> checkedRules = new List<EnforceRulePrincipal>();

            foreach (HealthCheckMyDefaultViewModel row in quickHealthCheckOptions)
            {
                // Rule ids are compared as strings. A row with no matching rule is skipped.
                EnforceRulePrincipal result = RunRulesUtils.Instance.GetAllHealthCheckRules().FirstOrDefault(x => x.ID.ToString().Equals(row.RuleId));
                if (result != null)
                {
                    checkedRules.Add(result);
                }
            }

            return checkedRules;
        }

        // Check if local PC is part of domain
        bool IsDomain()
        {
            try
            {
                // Check if the computer is connected to a domain
                DirectoryContext ctx = new DirectoryContext(DirectoryContextType.Domain);
                // Domain.GetDomain throws when the domain of the current context cannot be
                // resolved. The returned object is not used; only whether the call throws matters.
                Domain d = Domain.GetDomain(ctx); 

                return true;
            }
            catch (Exception)
            {
                // close the wait progres form
                PleaseWait.Hide();

                // The user has already been told here, so PerformQuickScan returning false needs
                // no further message.
                MetroMessage.Info(null, "Local PC is not part of domain");

                return false;
            }
        }
    }
}
