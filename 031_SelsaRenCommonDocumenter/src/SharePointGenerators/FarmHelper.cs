using SelsaRen.Common.SharePointLoader.Code.Implementation;
using SelsaRen.Common.SharePointLoader.Code.Extensions;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
    /// <summary>
    /// SharePoint farm helper class
    /// </summary>
    internal static class FarmHelper
    {
        /// <summary>
        /// SharePoint Server metadata loader
        /// </summary>
        private static SelsaRen.Common.SharePointLoader.Code.Implementation.SharePointLoader s_loader = 
		    new SelsaRen.Common.SharePointLoader.Code.Implementation.SharePointLoader();

        /// <summary>
        /// Web application service
        /// </summary>
        private static WebService s_webService;

        /// <summary>
        /// FormService service
        /// </summary>
        private static FormsService s_formService;

        /// <summary>
        /// SearchService service
        /// </summary>
        private static SearchService s_searchService;

        /// <summary>
        /// Farm metadata
        /// </summary>
        private static FarmMetadata s_farmMetadata;

        /// <summary>
        /// Servers definition
        /// </summary>
        private static List<ServerMetadata> s_servers;

        /// <summary>
        /// Web applications
        /// </summary>
        private static List<WebApplicationMetadata> s_webApps;

        /// <summary>
        /// Web applications with topology
        /// </summary>
        private static List<WebApplicationMetadata> s_webAppsTop;

        /// <summary>
        /// Content databases
        /// </summary>
        private static List<DatabaseMetadata> s_contentDatabases;

        /// <summary>
        /// Content databases with topology
        /// </summary>
        private static List<DatabaseMetadata> s_contentDatabasesTop;

        /// <summary>
        /// Services
        /// </summary>
        private static List<ServiceMetadata> s_services;

        /// <summary>
        /// Services with topology
        /// </summary>
        private static List<ServiceMetadata> s_servicesTop;

        /// <summary>
        /// Other databases
        /// </summary>
        private static List<DatabaseMetadata> s_otherDatabases;

        /// <summary>
        /// Databases
        /// </summary>
        private static List<DatabaseMetadata> s_databases;

        /// <summary>
        /// Jobs
        /// </summary>
        private static List<JobDefinition> s_allJobs;

        /// <summary>
        /// Gets <see cref="FarmMetadata"/> object that contains SharePoint farm information
        /// </summary>
        public static FarmMetadata FarmMetadata
        {
            get
            {
                if (s_farmMetadata == null)
                {
                    // The farm's topology is loaded once, when the farm is first fetched. Every
                    // later read returns the same cached instance without reloading it.
                    s_farmMetadata = s_loader.GetFarm();
                    s_farmMetadata.GetTopology();
                }

                return s_farmMetadata;
            }
        }

        /// <summary>
        /// Gets <see cref="FormsService"/> object that contains SharePoint farm information
        /// </summary>
        public static FormsService FormService
        {
            get
            {
                if (s_formService == null)
                {
                    // The direct cast throws InvalidCastException if the first "Forms Service"
                    // match is not a FormsService. If there is no match, FirstOrDefault yields
                    // null, the cast passes, and the field stays null, so the lookup runs again on
                    // the next read.
                    s_formService = (FormsService)s_loader
                        .GetServicesByType("Forms Service").FirstOrDefault();

                }

                return s_formService;
            }
        }

        /// <summary>
        /// Gets <see cref="WebService"/> object that contains SharePoint farm information
        /// </summary>
        public static WebService WebService
        {
            get
            {
                if (s_webService == null)
                {
                    // This is a direct cast like FormService's, so a non-WebService match throws.
                    // A missing service leaves the field null, and the lookup repeats on every
                    // read.
                    s_webService = (WebService)s_loader
                        .GetServicesByType("Microsoft SharePoint Foundation Web Application").FirstOrDefault();

                }

                return s_webService;
            }
        }

        /// <summary>
        /// Gets <see cref="SearchService"/> object that contains SharePoint farm information
        /// </summary>
        public static SearchService SearchService
        {
            get
            {
                if (s_searchService == null)
                {
                    // The 'as' cast returns null instead of throwing when the match has another
                    // type. Because a null result is never cached, each read queries the loader
                    // again.
                    s_searchService = s_loader
                        .GetServicesByType("SharePoint Server Search").FirstOrDefault() as SearchService;
                }

                return s_searchService;
            }
        }

        /// <summary>
        /// Gets web applications object that contains SharePoint farm information
        /// </summary>
        public static List<WebApplicationMetadata> WebApps
        {
            get
            {
                if (s_webApps == null)
                {
                    s_webApps = s_loader.GetWebApplications();
                }

                return s_webApps;
            }
        }

        /// <summary>
        /// Gets web applications with topology object that contains SharePoint farm information
        /// </summary>
        public static List<WebApplicationMetadata> WebAppsWithTopology
        {
            get
            {
                if (s_webAppsTop == null)
                {
                    // Topology is loaded in place on the cached WebApps objects. After this runs,
                    // WebApps and WebAppsWithTopology refer to the same list, so WebApps also
                    // carries topology.
                    foreach (var webApplicationMetadata in WebApps)
                    {
                        webApplicationMetadata.GetTopology();
                    }
                    // This assignment shares the cached list instead of copying it. Clearing only
                    // one of the two fields would leave the other pointing at the same objects.
                    s_webAppsTop = WebApps;
                }

                return s_webAppsTop;
            }
        }

        /// <summary>
        /// Gets servers object that contains SharePoint farm information
        /// </summary>
        public static List<ServerMetadata> Servers
        {
            get
            {
                if (s_servers == null)
                {
                    s_servers = s_loader.GetServers();
                }
                return s_servers;
            }
        }

        /// <summary>
        /// Gets content databases object that contains SharePoint farm information
        /// </summary>
        public static List<DatabaseMetadata> ContentDatabases
        {
            get
            {
                if (s_contentDatabases == null)
                {
                    // Each database getter calls GetDatabases on its own. For example, reading
                    // ContentDatabases, OtherDatabases and Databases queries the loader three
                    // times, and the results are three separate lists.
                    s_contentDatabases = s_loader.GetDatabases()
                        .Where(x => x.Type == DatabaseType.Content).ToList();
                }

                return s_contentDatabases;
            }
        }

        /// <summary>
        /// Gets content databases with topology object that contains SharePoint farm information
        /// </summary>
        public static List<DatabaseMetadata> ContentDatabasesWithTopology
        {
            get
            {
                if (s_contentDatabasesTop == null)
                {
                    // As with web apps, topology is loaded on the cached content-database objects
                    // themselves. This list then becomes the same instance as ContentDatabases.
                    foreach (var contentMetadata in ContentDatabases)
                    {
                        contentMetadata.GetTopology();
                    }
                    s_contentDatabasesTop = ContentDatabases;
                }

                return s_contentDatabasesTop;
            }
        }

        /// <summary>
        /// Get services object that contains SharePoint farm information
        /// </summary>
        public static List<ServiceMetadata> Services
        {
            get
            {
                if (s_services == null)
                {
                    s_services = s_loader.GetServices();
                }
                return s_services;
            }
        }

        /// <summary>
        /// Gets services with topology object that contains SharePoint farm information
        /// </summary>
        public static List<ServiceMetadata> ServicesWithTopology
        {
            get
            {
                if (s_servicesTop == null)
                {
                    foreach (var serviceMetadata in Services)
                    {
                        // These two services are left in the returned list, but they are never
                        // given a topology. Code reading their topology must allow for that.
                        if (serviceMetadata.TypeName == "Central Administration" ||
                            serviceMetadata.TypeName == "Microsoft SharePoint Foundation Web Application")
                        {
                            // Central Administration service and Web application service are skipped
                            continue;
                        }
                        serviceMetadata.GetTopology();
                    }
                    // The result is the same list instance as Services, so it also includes the
                    // two skipped services.
                    s_servicesTop = Services;
                }

                return s_servicesTop;
            }
        }

        /// <summary>
        /// Gets other databases object that contains SharePoint farm information
        /// </summary>
        public static List<DatabaseMetadata> OtherDatabases
        {
            get
            {
                if (s_otherDatabases == null)
                {
                    // This is the complement of ContentDatabases. Together the two cover every
                    // database that GetDatabases returns.
                    s_otherDatabases = s_loader.GetDatabases()
                        .Where(x => x.Type != DatabaseType.Content).ToList();
                }

                return s_otherDatabases;
            }
        }

        /// <summary>
        /// Gets databases object that contains SharePoint farm information
        /// </summary>
        public static List<DatabaseMetadata> Databases
        {
            get
            {
                if (s_databases == null)
                {
                    s_databases = s_loader.GetDatabases();
                }
                return s_databases;
            }
        }

        /// <summary>
        /// Gets timer job definitions object that contains SharePoint farm information
        /// </summary>
        public static List<JobDefinition> TimerJobs
        {
            get
            {
                if (s_allJobs == null)
                {
                    s_allJobs = s_loader.GetTimerJobs();
                }

                return s_allJobs;
            }
        }

        /// <summary>
        /// Clears static fields
        /// </summary>
        public static void ClearStaticFields()
        {
            // A fresh loader is created here, so every getter can be read after this call. All
            // cache fields are reset to null, so the next reads fetch fresh data.
            s_loader = new SelsaRen.Common.SharePointLoader.Code.Implementation.SharePointLoader();
            s_farmMetadata = null;
            s_servers = null;
            s_webApps = null;
            s_contentDatabases = null;
            s_services = null;
            s_webAppsTop = null;
            s_contentDatabasesTop = null;
            s_otherDatabases = null;
            s_databases = null;
            s_servicesTop = null;
            s_allJobs = null; 
            s_webService = null;
            s_formService = null;
            s_searchService = null;
        }
    }
}
