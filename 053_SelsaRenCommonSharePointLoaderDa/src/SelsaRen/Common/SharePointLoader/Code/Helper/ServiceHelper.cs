/*
 * Turns SharePoint farm objects into the loader's metadata objects. Given an SPService, the Init
 * methods walk its Applications, Instances or JobDefinitions collections. They wrap each element
 * in a metadata type chosen by the caller's generic argument or by JobDefinitionHelper.
 * InitDatabase and InitDatabases look a service application up in the local farm by two Guids and
 * read a named database property through reflection. ResolveService and ResolveServiceInstance
 * pick a concrete metadata class from the runtime type name of the SharePoint object, falling back
 * to the base class for any name they do not list.
 */
using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// The class holds no fields, so its methods share no state and can be called in any order.
    /// Every Init method that returns a list creates a new one, which is empty rather than null
    /// when the input is not an SPService or the walked collection is null.
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Resolving user friendly service names
        /// </summary>
        public static string GetServiceFriendlyName(SPService service)
        {
            // TypeName is read up front because it is the fallback when the runtime type has no
            // entry in the friendly-name table.
            string typeName = service.TypeName;
            string fullName = service.GetType().FullName;
            // The key is the full runtime type name, so a subclass of a listed service type does
            // not pick up its base type's entry.
            if (ServiceTypes.UserFriendlyServiceNames.ContainsKey(fullName))
            {
                return ServiceTypes.UserFriendlyServiceNames[fullName];
            }
            // Example: a service whose full type name is not a key in the table comes back with
            // its own TypeName unchanged.
            return typeName;
        }

        /// <summary>
        /// Creates a list of service application metadata objects
        /// </summary>
        public static List<ServiceApplication> InitApplications<T>(object spObject) where T : ServiceApplication
        {
            // A new list per call, returned empty when spObject is not an SPService or its
            // Applications collection is null.
            List<ServiceApplication> list = new List<ServiceApplication>();
            SPService spService = spObject as SPService;
            if ((spService != null) && (spService.Applications != null))
            {
                foreach (SPServiceApplication spServiceApplication in spService.Applications)
                {
                    // Public, NonPublic and Instance are passed so that T's one-argument
                    // constructor may be internal or private. T must have a constructor that
                    // accepts the SPServiceApplication, or CreateInstance throws
                    // MissingMethodException. Entries keep the collection's enumeration order.
                    ServiceApplication app = (ServiceApplication)Activator.CreateInstance(typeof(T), (BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic), null, new object[] { spServiceApplication }, null);
                    list.Add(app);
                }
            }
            return list;
        }

        /// <summary>
        /// Looks the application up by service id and application id, reads the one database object
        /// it exposes under propertyName (default "Database"), and wraps it in DatabaseMetadata.
        /// </summary>
        public static DatabaseMetadata InitDatabase(Guid serviceId, Guid serviceApplicationId, string propertyName = "Database")
        {
            // Both indexers are keyed by Guid: first the service in the local farm, then the
            // application inside that service.
            SPServiceApplication serviceApplication = SPFarm.Local.Services[serviceId].Applications[serviceApplicationId];
            if (serviceApplication != null)
            {
                // With NonPublic in the flags, a non-public database property can be read as well
                // as a public one. The named property must exist on the application's runtime
                // type, because the result of GetProperty is used without a check.
                object value = serviceApplication.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic).GetValue(serviceApplication, null);
                if (value != null)
                {
                    return new DatabaseMetadata(value);
                }
            }
            // Null, not an empty object, is returned when the application or the property value is
            // null, so callers must check the result.
            return null;
        }

        /// <summary>
        /// Uses the same lookup as InitDatabase, but the property (default "Databases") holds a
        /// collection, and each element becomes one DatabaseMetadata.
        /// </summary>
        public static List<DatabaseMetadata> InitDatabases(Guid serviceId, Guid serviceApplicationId, string propertyName = "Databases")
        {
            SPServiceApplication serviceApplication = SPFarm.Local.Services[serviceId].Applications[serviceApplicationId];
            List<DatabaseMetadata> databases = new List<DatabaseMetadata>();
            if (serviceApplication != null)
            {
                object realValue = serviceApplication.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic).GetValue(serviceApplication, null);
                if (realValue != null)
                {
                    // The value is cast to the non-generic IEnumerable so that any collection type
                    // works. A value that is not enumerable makes the cast throw
                    // InvalidCastException. Each element is passed to DatabaseMetadata untyped, as
                    // object.
                    foreach (object db in (IEnumerable)realValue)
                    {
                        databases.Add(new DatabaseMetadata(db));
                    }
                }
            }
            // Never null: the list is empty when the application or the property value is null.
            return databases;
        }

        /// <summary>
        /// Mirrors InitApplications for the service's Instances collection. Each SPServiceInstance
        /// is passed to T's one-argument constructor, public or not, and the result is stored as
        /// ServiceInstanceMetadata.
        /// </summary>
        public static List<ServiceInstanceMetadata> InitInstances<T>(object spObject) where T : ServiceInstanceMetadata
        {
            List<ServiceInstanceMetadata> list = new List<ServiceInstanceMetadata>();
            SPService spService = spObject as SPService;
            if ((spService != null) && (spService.Instances != null))
            {
                foreach (SPServiceInstance spServiceInstance in spService.Instances)
                {
                    ServiceInstanceMetadata instance = (ServiceInstanceMetadata)Activator.CreateInstance(typeof(T), (BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic), null, new object[] { spServiceInstance }, null);
                    list.Add(instance);
                }
            }
            return list;
        }

        /// <summary>
        /// Job definitions are not built from a generic type. Each SPJobDefinition is handed to
        /// JobDefinitionHelper.ResolveJobDefinition, which chooses the concrete JobDefinition, and
        /// its result is added as returned, in collection order.
        /// </summary>
        public static List<JobDefinition> InitJobDefinitions(object spObject)
        {
            List<JobDefinition> list = new List<JobDefinition>();
            SPService spService = spObject as SPService;
            if ((spService != null) && (spService.JobDefinitions != null))
            {
                foreach (SPJobDefinition spJobDefinition in spService.JobDefinitions)
                {
                    JobDefinition jd = JobDefinitionHelper.ResolveJobDefinition(spJobDefinition);
                    list.Add(jd);
                }
            }
            return list;
        }

        /// <summary>
        /// Walks the service's Applications collection as InitApplications does, but constructs T
        /// derived from WebApplicationMetadata. Each SPServiceApplication is passed to T's
        /// constructor, so T must accept that argument type or CreateInstance throws
        /// MissingMethodException.
        /// </summary>
        public static List<WebApplicationMetadata> InitWebApplications<T>(object spObject) where T : WebApplicationMetadata
        {
            List<WebApplicationMetadata> list = new List<WebApplicationMetadata>();
            SPService spService = spObject as SPService;
            if ((spService != null) && (spService.Applications != null))
            {
                foreach (SPServiceApplication spServiceApplication in spService.Applications)
                {
                    WebApplicationMetadata app = (WebApplicationMetadata)Activator.CreateInstance(typeof(T), (BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic), null, new object[] { spServiceApplication }, null);
                    list.Add(app);
                }
            }
            return list;
        }

        /// <summary>
        /// Creates the metadata object matching the type of the given service
        /// </summary>
        public static ServiceMetadata ResolveService(SPService service)
        {
            ServiceMetadata serviceMetadata;
            // Dispatch is an exact, case-sensitive match on the runtime type's full name, so no
            // compile-time reference to the listed service types is needed. A type whose name is
            // not listed, including a subclass of a listed type, falls through to the base
            // ServiceMetadata.
            switch (service.GetType().FullName)
            {
                case "Microsoft.SharePoint.SPSubscriptionSettingsService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.SubscriptionSettingsService(service);
                        break;
                    }
                case "Microsoft.Office.Access.Services.MossHost.AccessServicesWebService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.AccessServicesWebService(service);
                        break;
                    }
                case "Microsoft.Office.Access.Server.MossHost.AccessServerWebService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.AccessServerWebService(service);
                        break;
                    }
                case "Microsoft.Office.InfoPath.Server.Administration.FormsService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.FormsService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Administration.SPWebService":
                    {
                        // SPWebService is split by TypeName. Only the exact text "Central
                        // Administration" gets CentralAdministrationWebService, and any other
                        // TypeName gets WebService.
                        if (service.TypeName != "Central Administration")
                        {
                            serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.WebService(service);
                        }
                        else
                        {
                            serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.CentralAdministrationWebService(service);
                        }
                        break;
                    }
                case "Microsoft.SharePoint.Administration.SPInsightsService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.SPInsightsService(service);
                        break;
                    }
                case "Microsoft.Office.Project.Server.Administration.ProjectEventService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.ProjectEventService(service);
                        break;
                    }
                case "Microsoft.Office.Project.Server.Administration.PsiService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.PsiService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Administration.SPDatabaseService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.DatabaseService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Administration.SPUserCodeService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.UserCodeService(service);
                        break;
                    }
                // Five diagnostics service types from different namespaces share one metadata
                // class, ServerDiagnosticsService.
                case "Microsoft.Ceres.Diagnostics.Administration.DiagnosticsService":
                case "Microsoft.Office.Project.Server.Administration.DiagnosticsService":
                case "Microsoft.Office.Server.Administration.DiagnosticsService":
                case "Microsoft.SharePoint.Administration.SPDiagnosticsService":
                case "Microsoft.ReportingServices.SharePoint.Common.SPRSDiagnosticsService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.ServerDiagnosticsService(service);
                        break;
                    }
                // Both search service type names map to the same SearchService class.
                case "Microsoft.Office.Server.Search.Administration.SearchService":
                case "Microsoft.SharePoint.Search.Administration.SPSearchService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.SearchService(service);
                        break;
                    }
                case "Microsoft.Office.Server.Search.Administration.SearchQueryAndSiteSettingsService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.SearchQueryAndSiteSettingsService(service);
                        break;
                    }
                case "Microsoft.Office.Project.Server.Administration.ProjectCalcService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.ProjectCalcService(service);
                        break;
                    }
                case "Microsoft.Office.Project.Server.Administration.ProjectQueueService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.ProjectQueueService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Administration.SPTimerService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.TimerService(service);
                        break;
                    }
                // Seven service types without a dedicated class are grouped under WindowsService.
                // The WebAnalyticsService case further down maps there too.
                case "Microsoft.SharePoint.Administration.Claims.SPWindowsTokenService":
                case "Microsoft.SharePoint.Administration.SPAdministrationService":
                case "Microsoft.SharePoint.Administration.SPTracingService":
                case "Microsoft.Office.Server.Administration.ProfileSynchronizationService":
                case "Microsoft.Office.Server.Conversions.LauncherService":
                case "Microsoft.Office.Server.Conversions.LoadBalancerService":
                case "Microsoft.Office.Server.Search.Administration.SearchRuntimeService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.WindowsService(service);
                        break;
                    }
                case "Microsoft.Office.Server.Administration.SessionStateService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.SessionStateService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Administration.SPUsageService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.UsageService(service);
                        break;
                    }
                case "Microsoft.PerformancePoint.Scorecards.BIMonitoringService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.BIMonitoringService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Administration.Claims.SPSecurityTokenService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.SecurityTokenService(service);
                        break;
                    }
                case "Microsoft.Office.TranslationServices.TranslationService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.TranslationService(service);
                        break;
                    }
                case "Microsoft.SharePoint.BusinessData.SharedService.BdcService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.BdcService(service);
                        break;
                    }
                case "Microsoft.Office.Word.Server.Service.WordService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.WordService(service);
                        break;
                    }
                case "Microsoft.Office.Server.Administration.UserProfileService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.UserProfileService(service);
                        break;
                    }
                case "Microsoft.Office.SecureStoreService.Server.SecureStoreService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.SecureStoreService(service);
                        break;
                    }
                // Two web service type names share IisWebService.
                case "Microsoft.Office.Server.Search.Administration.NotesWebService":
                case "Microsoft.SharePoint.SPTopologyWebService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.IisWebService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Taxonomy.MetadataWebService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.MetadataWebService(service);
                        break;
                    }
                case "Microsoft.Office.Server.PowerPoint.Administration.PowerPointConversionService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.PowerPointConversionService(service);
                        break;
                    }
                case "Microsoft.SharePoint.WorkflowServices.WorkflowService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.WorkflowService(service);
                        break;
                    }
                case "Microsoft.Office.Server.Administration.StateService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.StateService(service);
                        break;
                    }
                case "Microsoft.Office.Server.WorkManagement.WorkManagementService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.WorkManagementService(service);
                        break;
                    }
                case "Microsoft.Office.Server.Search.Administration.SearchAdminWebService":
                    {
                        // Unlike the other cases, this class comes from the Services.SearchService
                        // namespace rather than ServiceDefinitions.
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService.SearchAdminWebService(service);
                        break;
                    }
                case "Microsoft.SharePoint.AppManagement.AppManagementService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.AppManagementService(service);
                        break;
                    }
                case "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsWebService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.WebAnalyticsWebService(service);
                        break;
                    }
                case "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsService":
                    {
                        // WebAnalyticsService gets the generic WindowsService, while the
                        // WebAnalyticsWebService case above has its own class.
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.WindowsService(service);
                        break;
                    }
                case "Microsoft.Office.Excel.Server.MossHost.ExcelServerWebService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.ExcelServerWebService(service);
                        break;
                    }
                case "Microsoft.SharePoint.Administration.SPIncomingEmailService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.IncomingEmailService(service);
                        break;
                    }
                case "Microsoft.SharePoint.DistributedCaching.Utilities.SPDistributedCacheService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.DistributedCacheService(service);
                        break;
                    }
                case "Microsoft.Office.Visio.Server.Administration.VisioGraphicsService":
                    {
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions.VisioService(service);
                        break;
                    }
                default:
                    {
                        // Unlisted names still get the base ServiceMetadata, so every branch
                        // assigns a new object and the method never returns null for a non-null
                        // service.
                        serviceMetadata = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceMetadata(service);
                        break;
                    }
            }
            return serviceMetadata;
        }

        public static ServiceInstanceMetadata ResolveServiceInstance(SPServiceInstance inst)
        {
            ServiceInstanceMetadata instance;
            // Unlike ResolveService, this matches the short type Name without its namespace. Any
            // type named SearchServiceInstance, from whatever namespace, therefore takes the
            // search branch.
            switch (inst.GetType().Name)
            {
                case "SPDatabaseServiceInstance":
                    {
                        // DatabaseServiceInstance is taken from the
                        // Data.Metadata.Services.Instances namespace, not from
                        // Administration.Services.Instances as in the search case below.
                        instance = new SelsaRen.Common.SharePointLoader.Data.Metadata.Services.Instances.DatabaseServiceInstance(inst);
                        break;
                    }
                // Three search instance type names share one SearchServiceInstance class.
                case "SearchServiceInstance":
                case "SearchRuntimeServiceInstance":
                case "SPSearchServiceInstance":
                    {
                        instance = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances.SearchServiceInstance(inst);
                        break;
                    }
                default:
                    {
                        // Every other instance type gets the base ServiceInstanceMetadata, so a
                        // new object is returned for any non-null instance.
                        instance = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceInstanceMetadata(inst);
                        break;
                    }
            }
            return instance;
        }
    }
}
