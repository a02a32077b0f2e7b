// Stand-in for the SharePoint server object model (a farm server product, not rebuilt): only the members the loader calls.
// No farm is joined here: SPFarm.Local and the other static entry points stay null, and methods that would ask the farm throw.
using System;

namespace Microsoft.SharePoint
{
    public class SPAlert
    {
        public dynamic AlertTime { get; set; }
        public dynamic AlertType { get; set; }
        public dynamic ID { get; set; }
        public dynamic ItemID { get; set; }
        public dynamic ListID { get; set; }
        public dynamic ListUrl { get; set; }
        public dynamic MatchId { get; set; }
        public dynamic Properties { get; set; }
    }
    public class SPContentType
    {
        public dynamic Group { get; set; }
        public dynamic Id { get; set; }
        public dynamic ParentWeb { get; set; }
    }
    public class SPContentTypeId
    {
        public SPContentTypeId() { }
        public SPContentTypeId(params object[] args) { }
    }
    public class SPDailySchedule : SPSchedule
    {
    }
    public class SPDocumentLibrary : SPList
    {
    }
    public class SPFeatureScope
    {
        public static dynamic Site { get; set; }
        public static dynamic Web { get; set; }
        public static dynamic WebApplication { get; set; }
    }
    public class SPField
    {
        public dynamic Hidden { get; set; }
        public dynamic Indexed { get; set; }
    }
    public class SPFieldCalculated : SPField
    {
    }
    public class SPFieldChoice : SPField
    {
        public dynamic ChoicesJumpTo { get; set; }
    }
    public class SPFieldDateTime : SPField
    {
    }
    public class SPFieldLookup : SPField
    {
        public dynamic PrependId { get; set; }
    }
    public class SPFieldMultiChoice : SPField
    {
    }
    public class SPFieldMultiLineText : SPField
    {
    }
    public class SPFieldNumber : SPField
    {
    }
    public class SPFieldUrl : SPField
    {
    }
    public class SPFieldUser : SPField
    {
    }
    public class SPForm
    {
        public dynamic ID { get; set; }
    }
    public class SPGroup
    {
        public dynamic Name { get; set; }
        public dynamic Users { get; set; }
    }
    public class SPHourlySchedule : SPSchedule
    {
    }
    public class SPList
    {
        public dynamic BaseTemplate { get; set; }
        public dynamic Fields { get; set; }
        public dynamic InformationRightsManagementSettings { get; set; }
        public dynamic Title { get; set; }
    }
    public class SPListItem
    {
        public dynamic this[object key] { get { throw new NotSupportedException("No SharePoint farm is available on this machine."); } set { } }
        public dynamic ID { get; set; }
        public dynamic Title { get; set; }
    }
    public class SPListTemplateType
    {
        public static dynamic PictureLibrary { get; set; }
    }
    public class SPMinuteSchedule : SPSchedule
    {
    }
    public class SPMonthlySchedule : SPSchedule
    {
    }
    public class SPOneTimeSchedule : SPSchedule
    {
    }
    public class SPPictureLibrary : SPList
    {
    }
    public class SPRegionalSettings
    {
        public dynamic TimeZones { get; set; }
    }
    public class SPRoleAssignment
    {
        public dynamic Member { get; set; }
    }
    public class SPSchedule
    {
    }
    public class SPSite : IDisposable
    {
        public void Dispose() { }
        public SPSite() { }
        public SPSite(params object[] args) { }
        public dynamic AllWebs { get; set; }
        public dynamic Features { get; set; }
        public dynamic Owner { get; set; }
        public dynamic RootWeb { get; set; }
        public dynamic Usage { get; set; }
        public dynamic WebApplication { get; set; }
        public dynamic OpenWeb(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPTimeZone
    {
        public dynamic ID { get; set; }
    }
    public class SPUser
    {
        public dynamic ParentWeb { get; set; }
    }
    public class SPView
    {
        public dynamic ContentTypeId { get; set; }
        public dynamic ViewFields { get; set; }
    }
    public class SPWeb : IDisposable
    {
        public void Dispose() { }
        public dynamic Features { get; set; }
        public dynamic Properties { get; set; }
        public dynamic PushNotificationSubscribers { get; set; }
        public dynamic Title { get; set; }
    }
    public class SPWeeklySchedule : SPSchedule
    {
    }
    public class SPYearlySchedule : SPSchedule
    {
    }
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Administration
{
    public class SPAdministrationWebApplication : SPWebApplication
    {
        public dynamic HealthReports { get; set; }
        public dynamic HealthRules { get; set; }
        public static dynamic Local { get; set; }
    }
    public class SPApplicationPool : SPProcessIdentity
    {
        public dynamic Name { get; set; }
    }
    public class SPAuthenticationProvider
    {
    }
    public class SPBackupRestoreConfigurationSettings
    {
        public static dynamic CreateSettings(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPBackupRestoreConsole
    {
        public static dynamic GetHistory(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPBackupRestoreHistoryList
    {
        public dynamic this[object key] { get { throw new NotSupportedException("No SharePoint farm is available on this machine."); } set { } }
        public dynamic Count { get; set; }
    }
    public class SPCentralAdministrationRights
    {
    }
    public class SPCentralAdministrationSecurity
    {
        public dynamic NamedAccessRights { get; set; }
        public dynamic GetAccessRules(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPClaimProviderManager
    {
        public static dynamic Local { get; set; }
        public dynamic ConvertClaimToIdentifier(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
        public static dynamic IsEncodedClaim(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPContentDatabase : SPDatabase
    {
        public dynamic WebApplication { get; set; }
    }
    public class SPDatabase
    {
        public dynamic FailoverServer { get; set; }
        public dynamic Name { get; set; }
        public dynamic NeedsUpgrade { get; set; }
        public dynamic NeedsUpgradeIncludeChildren { get; set; }
        public dynamic NormalizedDataSource { get; set; }
        public dynamic Server { get; set; }
        public dynamic Status { get; set; }
    }
    public class SPDatabaseService : SPService
    {
    }
    public class SPDatabaseServiceInstance : SPServiceInstance
    {
        public dynamic Databases { get; set; }
    }
    public class SPDiagnosticsProvider
    {
        public dynamic IsDisabled { get; set; }
    }
    public class SPDiagnosticsService
    {
        public static dynamic Local { get; set; }
    }
    public class SPDistributedCacheClusterConfigHelper
    {
        public static dynamic SPDistributedCacheClusterName { get; set; }
    }
    public class SPDistributedCacheClusterInfo
    {
        public dynamic CacheHostsInfoCollection { get; set; }
    }
    public class SPDistributedCacheClusterInfoManager
    {
        public static dynamic Local { get; set; }
        public dynamic GetSPDistributedCacheClusterInfo(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPDistributedCacheHostInfo
    {
    }
    public class SPFarm
    {
        public dynamic BuildVersion { get; set; }
        public dynamic DiagnosticsProviders { get; set; }
        public dynamic FeatureDefinitions { get; set; }
        public static dynamic Local { get; set; }
        public dynamic Name { get; set; }
        public dynamic Services { get; set; }
        public dynamic Solutions { get; set; }
        public dynamic TimerService { get; set; }
    }
    public class SPFarmManagedAccountCollection
    {
        public SPFarmManagedAccountCollection() { }
        public SPFarmManagedAccountCollection(params object[] args) { }
        public dynamic GetEnumerator(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPFeatureDefinition
    {
        public dynamic Properties { get; set; }
        public dynamic Scope { get; set; }
        public dynamic Version { get; set; }
        public dynamic GetTitle(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
        public dynamic SupportsLanguage(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPHealthReportsList
    {
        public dynamic Items { get; set; }
    }
    public class SPHealthRulesList
    {
        public dynamic Items { get; set; }
    }
    public class SPIisSettings
    {
        public dynamic ClaimsAuthenticationProviders { get; set; }
    }
    public class SPIisWebService : SPService
    {
        public dynamic Applications { get; set; }
    }
    public class SPIisWebServiceApplication : SPServiceApplication
    {
        public dynamic ApplicationPool { get; set; }
        public dynamic GetAccessControl(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPIisWebServiceApplicationPool : SPProcessIdentity
    {
        public dynamic DisplayName { get; set; }
    }
    public class SPIisWebServiceApplicationRights
    {
    }
    public class SPIisWebServiceApplicationSecurity
    {
        public dynamic NamedAccessRights { get; set; }
        public dynamic GetAccessRules(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPIncomingEmailService : SPService
    {
        public dynamic GetIPRestrictionList(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPJobDefinition
    {
        public dynamic Name { get; set; }
        public dynamic Schedule { get; set; }
        public dynamic Service { get; set; }
    }
    public class SPJobHistory
    {
    }
    public class SPManagedAccount
    {
        public dynamic ChangeSchedule { get; set; }
        public dynamic Username { get; set; }
    }
    public class SPNamedObjectRights
    {
        public dynamic Name { get; set; }
        public dynamic Rights { get; set; }
    }
    public class SPObjectStatus
    {
        public static dynamic Upgrading { get; set; }
    }
    public class SPPatchInfo
    {
        public dynamic PatchName { get; set; }
        public dynamic Version { get; set; }
    }
    public class SPPatchableUnitInfo
    {
        public dynamic DisplayName { get; set; }
        public dynamic PatchesByVersion { get; set; }
        public dynamic BaseVersionOnServer(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
        public dynamic GetMissingPatches(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPPolicy
    {
    }
    public class SPPolicyCollection : System.Collections.IEnumerable
    {
        public System.Collections.IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
    }
    public class SPProcessIdentity
    {
        public dynamic CurrentIdentityType { get; set; }
        public dynamic Username { get; set; }
    }
    public class SPProduct
    {
        public dynamic PatchableUnitDisplayNames { get; set; }
        public dynamic GetOptionalMissingPatchableUnits(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
        public dynamic GetPatchableUnitInfoByDisplayName(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
        public dynamic GetRequiredButMissingPatchableUnits(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPProductVersions
    {
        public static dynamic GetProductVersions(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPQuotaTemplate
    {
    }
    public class SPQuotaTemplateCollection
    {
        public dynamic this[object key] { get { throw new NotSupportedException("No SharePoint farm is available on this machine."); } set { } }
        public dynamic Count { get; set; }
    }
    public class SPResource
    {
        public static dynamic GetString(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPServer
    {
        public static dynamic LocalServerRole { get; set; }
        public dynamic ServiceInstances { get; set; }
    }
    public class SPServerProductInfo
    {
        public dynamic OptionalMissingProducts { get; set; }
        public dynamic Products { get; set; }
        public dynamic RequiredButMissingProducts { get; set; }
        public dynamic ServerId { get; set; }
        public dynamic ServerName { get; set; }
        public dynamic GetSingleProductInfo(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPService
    {
        public dynamic Applications { get; set; }
        public dynamic Instances { get; set; }
        public dynamic JobDefinitions { get; set; }
        public dynamic JobHistoryEntries { get; set; }
        public dynamic TypeName { get; set; }
    }
    public class SPServiceApplication
    {
        public dynamic Service { get; set; }
        public dynamic GetAdministrationAccessControl(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPServiceApplicationProxyGroup
    {
    }
    public class SPServiceContext
    {
        public static dynamic GetContext(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPServiceInstance
    {
        public dynamic Server { get; set; }
        public dynamic Service { get; set; }
    }
    public class SPSiteSubscriptionIdentifier
    {
        public SPSiteSubscriptionIdentifier() { }
        public SPSiteSubscriptionIdentifier(params object[] args) { }
        public static dynamic Default { get; set; }
    }
    public class SPSiteSubscriptionSettingsManager
    {
        public static dynamic Local { get; set; }
    }
    public class SPSolution
    {
        public dynamic JobExists { get; set; }
        public dynamic JobStatus { get; set; }
        public dynamic Name { get; set; }
    }
    public class SPThrottlingRule
    {
        public dynamic Threshold { get; set; }
    }
    public class SPTimerService : SPService
    {
        public dynamic LockRefreshSchedule { get; set; }
        public dynamic SweepSchedule { get; set; }
    }
    public class SPTrustedAuthenticationProvider : SPAuthenticationProvider
    {
        public dynamic LoginProviderName { get; set; }
    }
    public class SPUrlUtility
    {
        public static dynamic CombineUrl(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPUrlZone
    {
        public static dynamic Custom { get; set; }
        public static dynamic Default { get; set; }
        public static dynamic Extranet { get; set; }
        public static dynamic Internet { get; set; }
        public static dynamic Intranet { get; set; }
    }
    public class SPUsageDefinition
    {
        public dynamic Description { get; set; }
        public dynamic Enabled { get; set; }
        public dynamic Hidden { get; set; }
    }
    public class SPUsageManager
    {
        public static dynamic Local { get; set; }
        public dynamic LoggingEnabled { get; set; }
        public dynamic RegisteredUsageDefinitions { get; set; }
        public dynamic UsageLogDir { get; set; }
        public dynamic UsageLogMaxSpaceGB { get; set; }
    }
    public class SPUtility
    {
        public static dynamic GetWebLayoutsFolder(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPWebApplication
    {
        public dynamic DisplayName { get; set; }
        public dynamic ExternalUrlZone { get; set; }
        public dynamic Features { get; set; }
        public dynamic IsAdministrationWebApplication { get; set; }
        public dynamic JobDefinitions { get; set; }
        public dynamic JobHistoryEntries { get; set; }
        public dynamic Name { get; set; }
        public dynamic Sites { get; set; }
        public dynamic WebService { get; set; }
        public static dynamic Lookup(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
        public dynamic ZonePolicies(params object[] args) { throw new NotSupportedException("No SharePoint farm is available on this machine."); }
    }
    public class SPWebService : SPService
    {
        public static dynamic AdministrationService { get; set; }
        public dynamic ApplicationPools { get; set; }
        public static dynamic ContentService { get; set; }
    }
    public class SPWindowsService : SPService
    {
        public dynamic ProcessIdentity { get; set; }
        public dynamic TypeName { get; set; }
    }
    public class SPWorkflowAssociation
    {
        public dynamic TaskListContentTypeId { get; set; }
    }
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Administration.AccessControl
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Administration.Backup
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Administration.Claims
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Administration.Health
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Administration.RightsManagement
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.BusinessInsights
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Deployment
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Diagnostics
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.DistributedCaching.Utilities
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Idic
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.OfficialFileSupport
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Utilities
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.WebControls
{
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Workflow
{
    public class SPWorkflowTemplate
    {
        public dynamic TaskListContentTypeId { get; set; }
    }
    internal static class NamespaceMarker { }
}
namespace Microsoft.SharePoint.Administration
{
    public enum EventSeverity
    {
        None = 0, ErrorServiceUnavailable = 10, ErrorSecurityBreach = 20, ErrorCritical = 30, Error = 40, Warning = 50,
        FailureAudit = 60, SuccessAudit = 70, Information = 80, Success = 90, Verbose = 100
    }
}
namespace Microsoft.SharePoint.Administration.AccessControl
{
    public class SPAclAccessRule<T>
    {
        public dynamic AllowedObjectRights { get; set; }
    }
}
