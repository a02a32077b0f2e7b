/*
 * Names the SharePoint service types a farm can host, by full type name, and supplies display
 * labels for a few of them. The 54 constants serve as identifiers for comparison. The one
 * dictionary labels only 7 of them, so for most service names a caller must fall back to other
 * text, such as the name itself, when no label is found. Lookups use the exact full name, which is
 * what separates services whose names share a final segment.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
    /// <summary>
    /// Every member is static. Constants are fixed at compile time, and the dictionary is built
    /// once at type initialization as a single shared instance.
    /// </summary>
    public static class ServiceTypes
    {
        public const string AccessServerWebService = "Microsoft.Office.Access.Server.MossHost.AccessServerWebService";
        public const string AccessServicesWebService = "Microsoft.Office.Access.Services.MossHost.AccessServicesWebService";
        public const string AdministrationService = "Microsoft.SharePoint.Administration.SPAdministrationService";
        public const string ApplicationRegistryService = "Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryService";
        public const string AppManagementService = "Microsoft.SharePoint.AppManagement.AppManagementService";
        public const string BdcService = "Microsoft.SharePoint.BusinessData.SharedService.BdcService";
        public const string BIMonitoringService = "Microsoft.PerformancePoint.Scorecards.BIMonitoringService";
        /// <summary>
        /// Three values share the short name DiagnosticsService and differ only by namespace: this
        /// one, ProjectServerDiagnosticsService and ServerDiagnosticsService. Of the three, only
        /// this one has a label in UserFriendlyServiceNames.
        /// </summary>
        public const string CeresDiagnosticsService = "Microsoft.Ceres.Diagnostics.Administration.DiagnosticsService";
        public const string DatabaseService = "Microsoft.SharePoint.Administration.SPDatabaseService";
        public const string DiagnosticsService = "Microsoft.SharePoint.Administration.SPDiagnosticsService";
        public const string DistributedCacheService = "Microsoft.SharePoint.DistributedCaching.Utilities.SPDistributedCacheService";
        public const string ExcelServerWebService = "Microsoft.Office.Excel.Server.MossHost.ExcelServerWebService";
        /// <summary>
        /// The constant name differs from its value, whose last segment is
        /// ProfileSynchronizationService. When matching a name seen at runtime, search by value.
        /// </summary>
        public const string FIMSynchronizationService = "Microsoft.Office.Server.Administration.ProfileSynchronizationService";
        /// <summary>
        /// The constant name is singular, but the value ends in FormsService.
        /// </summary>
        public const string FormService = "Microsoft.Office.InfoPath.Server.Administration.FormsService";
        public const string LauncherService = "Microsoft.Office.Server.Conversions.LauncherService";
        public const string LoadBalancerService = "Microsoft.Office.Server.Conversions.LoadBalancerService";
        public const string MetadataWebService = "Microsoft.SharePoint.Taxonomy.MetadataWebService";
        public const string NotesWebService = "Microsoft.Office.Server.Search.Administration.NotesWebService";
        public const string PolicyConfigService = "Microsoft.Office.RecordsManagement.Internal.PolicyConfigService";
        public const string PowerPointConversionService = "Microsoft.Office.Server.PowerPoint.Administration.PowerPointConversionService";
        public const string ProjectCalcService = "Microsoft.Office.Project.Server.Administration.ProjectCalcService";
        public const string ProjectEventService = "Microsoft.Office.Project.Server.Administration.ProjectEventService";
        public const string ProjectQueueService = "Microsoft.Office.Project.Server.Administration.ProjectQueueService";
        public const string ProjectServerDiagnosticsService = "Microsoft.Office.Project.Server.Administration.DiagnosticsService";
        public const string PsiService = "Microsoft.Office.Project.Server.Administration.PsiService";
        public const string SearchAdminWebService = "Microsoft.Office.Server.Search.Administration.SearchAdminWebService";
        public const string SearchQueryAndSiteSettingsService = "Microsoft.Office.Server.Search.Administration.SearchQueryAndSiteSettingsService";
        public const string SearchRuntimeService = "Microsoft.Office.Server.Search.Administration.SearchRuntimeService";
        /// <summary>
        /// SearchService and SPSearchService sit in different namespaces. Neither has a key in
        /// UserFriendlyServiceNames, so neither resolves to a label.
        /// </summary>
        public const string SearchService = "Microsoft.Office.Server.Search.Administration.SearchService";
        public const string SecureStoreService = "Microsoft.Office.SecureStoreService.Server.SecureStoreService";
        public const string SecurityTokenService = "Microsoft.SharePoint.Administration.Claims.SPSecurityTokenService";
        public const string ServerDiagnosticsService = "Microsoft.Office.Server.Administration.DiagnosticsService";
        public const string SessionStateService = "Microsoft.Office.Server.Administration.SessionStateService";
        public const string SPIncomingEmailService = "Microsoft.SharePoint.Administration.SPIncomingEmailService";
        public const string SPInsightsService = "Microsoft.SharePoint.Administration.SPInsightsService";
        public const string SPRSDiagnosticsService = "Microsoft.ReportingServices.SharePoint.Common.SPRSDiagnosticsService";
        public const string SPSearchService = "Microsoft.SharePoint.Search.Administration.SPSearchService";
        public const string SPSubscriptionSettingsService = "Microsoft.SharePoint.SPSubscriptionSettingsService";
        public const string SPWebService = "Microsoft.SharePoint.Administration.SPWebService";
        public const string StateService = "Microsoft.Office.Server.Administration.StateService";
        public const string TimerService = "Microsoft.SharePoint.Administration.SPTimerService";
        public const string TopologyWebService = "Microsoft.SharePoint.SPTopologyWebService";
        public const string TracingService = "Microsoft.SharePoint.Administration.SPTracingService";
        public const string TranslationService = "Microsoft.Office.TranslationServices.TranslationService";
        public const string UsageService = "Microsoft.SharePoint.Administration.SPUsageService";
        public const string UserCodeService = "Microsoft.SharePoint.Administration.SPUserCodeService";
        public const string UserProfileService = "Microsoft.Office.Server.Administration.UserProfileService";
        public const string VisioGraphicsService = "Microsoft.Office.Visio.Server.Administration.VisioGraphicsService";
        public const string WebAnalyticsService = "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsService";
        public const string WebAnalyticsWebService = "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsWebService";
        public const string WindowsTokenService = "Microsoft.SharePoint.Administration.Claims.SPWindowsTokenService";
        public const string WordService = "Microsoft.Office.Word.Server.Service.WordService";
        public const string WorkflowService = "Microsoft.SharePoint.WorkflowServices.WorkflowService";
        public const string WorkManagementService = "Microsoft.Office.Server.WorkManagement.WorkManagementService";

        /// <summary>
        /// Only 7 of the 54 constants have a key here: the workflow, Ceres diagnostics, PowerPoint
        /// conversion, Notes connector, search query and site settings, application registry and
        /// policy configuration services. For example, the indexer with WorkflowService's value
        /// gives "Workflow Service", but with TimerService's value it throws KeyNotFoundException,
        /// so TryGetValue with a fallback is needed for any service name. Keys are separate
        /// literals compared case-sensitively, and a repeated key throws while the type
        /// initializes.
        /// </summary>
        public static Dictionary<string, string> UserFriendlyServiceNames = new Dictionary<string, string>
        {
            { "Microsoft.SharePoint.WorkflowServices.WorkflowService", "Workflow Service" },
            { "Microsoft.Ceres.Diagnostics.Administration.DiagnosticsService", "Ceres Diagnostics Service" },
            { "Microsoft.Office.Server.PowerPoint.Administration.PowerPointConversionService", "PowerPoint Conversion Service" },
            { "Microsoft.Office.Server.Search.Administration.NotesWebService", "Lotus Notes Connector" },
            { "Microsoft.Office.Server.Search.Administration.SearchQueryAndSiteSettingsService", "Search Query and Site Settings Service" },
            { "Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryService", "Application Registry Service" },
            { "Microsoft.Office.RecordsManagement.Internal.PolicyConfigService", "Information Management Policy Configuration Service" }
        };
    }
}
