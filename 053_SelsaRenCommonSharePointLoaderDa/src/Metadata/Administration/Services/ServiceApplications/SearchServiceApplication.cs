/*
 * Gathers the configuration of a SharePoint search service application into metadata objects. The
 * constructor records the parent service id and instances. It then loads the search administration
 * assembly that matches the farm's major build version and, by reflection, wraps each object from
 * the content, scope and authority page collections through ProcessContextCollection and
 * ProcessAuthorityPages. Finally it seeds Databases from the link and crawl stores. LoadDatabases
 * later appends analytics reporting and admin databases to that same list, and
 * LoadManagedProperties fills AllManagedProperties only when a caller invokes it.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Adapter;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using SelsaRen.Common.SharePointLoader.Data.Settings.Administration;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.ServiceModel;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class
        SearchServiceApplication : ScaleOutDatabaseServiceApplicationBase
    {
        public SearchServiceApplication(object spObject) : base(spObject)
        {
            // The cast assumes spObject is an SPServiceApplication; any other type gives null, and
            // the member access then throws here, outside the try block below, so construction
            // fails.
            ServiceId = (spObject as SPServiceApplication).Service.Id;

            // Service instances are built from the same spObject through ServiceHelper.
            ServiceInstances = ServiceHelper.InitInstances<SearchServiceInstance>(spObject);

            // Every collection is created empty before the reflective block, so a failure there
            // leaves empty lists rather than null. A failure midway keeps the lists already
            // replaced and leaves the rest empty.
            ContentSources = new List<ContentSource>();
            CrawlRules = new List<CrawlRule>();
            CrawlMappings = new List<CrawlMapping>();
            ExtensionsList = new List<Extension>();
            AllScopes = new List<Scope>();
            AuthorityPages = new List<AuthorityPage>();
            AllManagedProperties = new List<ManagedPropertyInfo>();

            try
            {
                string assemblyString =
                    "Microsoft.Office.Server.Search, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c";
                SPFarm farm = SPFarm.Local;
                Assembly search = Assembly.Load(string.Format(assemblyString, farm.BuildVersion.Major));
                // Content is created through its constructor that takes the service application.
                // Its collections are then read by property name, so a name GetProperty cannot
                // find yields null, and the catch below ends the whole reflective load.
                object contentInstance = Activator.CreateInstance(
                        search.GetType("Microsoft.Office.Server.Search.Administration.Content"), new[] { spObject });
                ContentSources = ProcessContextCollection<ContentSource>(contentInstance, "ContentSources");
                CrawlRules = ProcessContextCollection<CrawlRule>(contentInstance, "CrawlRules");
                CrawlMappings = ProcessContextCollection<CrawlMapping>(contentInstance, "CrawlMappings");
                ExtensionsList = ProcessContextCollection<Extension>(contentInstance, "ExtensionList");

                // Scopes is a separate administration object, built from spObject in the same way.
                object scopesInstance = Activator.CreateInstance(
                    search.GetType("Microsoft.Office.Server.Search.Administration.Scopes"), new[] { spObject });
                AllScopes = ProcessContextCollection<Scope>(scopesInstance, "AllScopes");
                // Authority pages come from a method on the service application itself, not from
                // Content or Scopes.
                AuthorityPages = ProcessAuthorityPages(spObject, search);
            }
            catch
            {
                //this means that Search service is not provisioned
            }

            // Databases starts from the databases of the link and crawl stores, skipping any store
            // whose Database is null. Both store lists are null-checked because nothing in this
            // constructor assigns them.
            Databases = new List<DatabaseMetadata>();

            if (LinksStores != null)
            {
                foreach (LinksStore linkStore in LinksStores)
                {
                    if (linkStore.Database != null)
                    {
                        Databases.Add(linkStore.Database);
                    }
                }
            }

            if (CrawlStores != null)
            {
                foreach (CrawlStore crawlStore in CrawlStores)
                {
                    if (crawlStore.Database != null)
                    {
                        Databases.Add(crawlStore.Database);
                    }
                }
            }
        }

        public SearchTopology ActiveTopology { get; internal set; }
        public AdminComponent AdminComponent { get; set; }
        public bool AlertsEnabled { get; internal set; }
        public List<ManagedPropertyInfo> AllManagedProperties { get; internal set; }

        public List<Scope> AllScopes { get; internal set; }

        [Ignore]
        public List<DatabaseMetadata> AnalyticsReportingDatabases { get; internal set; }

        public List<AnalyticsReportingStore> AnalyticsReportingStores { get; internal set; }
        public List<AuthorityPage> AuthorityPages { get; internal set; }
        public List<ContentSource> ContentSources { get; internal set; }
        public List<CrawlComponent> CrawlComponents { get; set; }
        public List<CrawlMapping> CrawlMappings { get; internal set; }
        public List<CrawlRule> CrawlRules { get; internal set; }
        public List<CrawlStore> CrawlStores { get; internal set; }
        public List<CrawlTopology> CrawlTopologies { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), ExcludeFromCodeCoverage, Ignore, Obsolete]
        internal object DefaultSearchProvider { get; set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), ExcludeFromCodeCoverage, Ignore]
        internal object ExtendedConnectorProperties { get; set; }

        public List<Extension> ExtensionsList { get; internal set; }
        public List<Guid> FarmIdsForAlerts { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), ExcludeFromCodeCoverage, Ignore]
        internal object FASTAdminProxy { get; set; }

        public List<LinksStore> LinksStores { get; internal set; }
        public List<LocationConfiguration> LocationConfigurations { get; internal set; }

        public List<PropertyStore> PropertyStores { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), ExcludeFromCodeCoverage, Ignore, Obsolete]
        internal bool QueryLoggingEnabled { get; set; }

        public QueryLogSettings QueryLogSettings { get; internal set; }
        public List<QueryTopology> QueryTopologies { get; internal set; }
        [Ignore]
        public DatabaseMetadata SearchAdminDatabase { get; internal set; }
        public SearchServiceApplicationType SearchApplicationType { get; internal set; }
        public Guid ServiceId { get; internal set; }

        [Ignore]
        public override List<ServiceInstanceMetadata> ServiceInstances { get; internal set; }

        public List<Uri> SystemManagerLocations { get; internal set; }

        public List<SearchTopology> Topologies { get; internal set; }

        /// <summary>
        /// Appends to the Databases list created by the constructor instead of replacing it, so a
        /// second call adds the analytics and admin databases again. AnalyticsReportingDatabases is
        /// reset first, so it is an empty list if the lookup throws. An exception after the
        /// analytics step keeps those entries, skips the admin database, and is logged, not
        /// rethrown.
        /// </summary>
        public override void LoadDatabases(Guid serviceId)
        {
            AnalyticsReportingDatabases = new List<DatabaseMetadata>();

            try
            {               
                AnalyticsReportingDatabases = ServiceHelper.InitDatabases(serviceId, Id, "AnalyticsReportingDatabases");
               
                if (AnalyticsReportingDatabases != null)
                {
                    Databases.AddRange(AnalyticsReportingDatabases);
                }

                SearchAdminDatabase = ServiceHelper.InitDatabase(serviceId, Id, "SearchAdminDatabase");

                if (SearchAdminDatabase != null)
                {
                    Databases.Add(SearchAdminDatabase);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Failed to load databases for SearchServiceApplication");
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// The constructor never calls this, so AllManagedProperties stays an empty list until a
        /// caller passes the same service application object here. It loads the version-matched
        /// search assembly as the constructor does, builds its Schema object, and resolves the
        /// assembly's own ManagedPropertyInfo type for ProcessManagedProperties. Any failure leaves
        /// AllManagedProperties as it was.
        /// </summary>
        public void LoadManagedProperties(object spObject)
        {
            try
            {
                string assemblyString =
                    "Microsoft.Office.Server.Search, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c";
                SPFarm farm = SPFarm.Local;
                Assembly search = Assembly.Load(string.Format(assemblyString, farm.BuildVersion.Major));
                object schemaInstance = Activator.CreateInstance(
                        search.GetType("Microsoft.Office.Server.Search.Administration.Schema"), new[] { spObject });
                Type managedPropInfo = search.GetType("Microsoft.Office.Server.Search.Administration.ManagedPropertyInfo");

                AllManagedProperties = ProcessManagedProperties(schemaInstance, managedPropInfo);
            }
            catch
            {
                //this means that Search service is not provisioned
            }
        }

        /// <summary>
        /// Reads the named public instance property, treats its value as IEnumerable, and wraps
        /// each element with T's one-argument constructor, public or not. For example, three
        /// content sources give three ContentSource objects in enumeration order. A missing
        /// property, a null value or a T without such a constructor throws to the caller.
        /// </summary>
        internal static List<T> ProcessContextCollection<T>(object contentInstance, string propertyName) where T : BaseMetadata
        {
            List<T> collection = new List<T>();
            foreach (object item in
                     (IEnumerable)
                     contentInstance.GetType()
                                    .GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public)
                                    .GetValue(contentInstance, null)
                         )
            {
                T metadata =
                    (T)
                    Activator.CreateInstance(typeof(T),
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                        new object[] { item }, null);
                collection.Add(metadata);
            }

            return collection;
        }

        /// <summary>
        /// Each raw property is wrapped twice: first into the search assembly's type given by
        /// managedPropInfo, then that object into this library's ManagedPropertyInfo.
        /// </summary>
        internal static List<ManagedPropertyInfo> ProcessManagedProperties(object contentInstance,
            Type managedPropInfo)
        {
            List<ManagedPropertyInfo> collection = new List<ManagedPropertyInfo>();
            foreach (object item in (IEnumerable)contentInstance.GetType().GetProperty("AllManagedProperties",
                     BindingFlags.Instance | BindingFlags.Public).GetValue(contentInstance, null)
                    )
            {
                // The mapped crawled properties are fetched from the raw item, with the single
                // argument 0, before any wrapping.
                object mappedCrawledProps = item.GetType().GetMethod("GetMappedCrawledProperties").Invoke(item, new object[] { 0 });

                object managedProp = Activator.CreateInstance(managedPropInfo,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { item }, null);
                ManagedPropertyInfo metadata =
                    (ManagedPropertyInfo)
                    Activator.CreateInstance(typeof(ManagedPropertyInfo),
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                        new object[] { managedProp }, null);
                // MappedCrawledProperties is set after construction to a fresh list holding one
                // CrawledPropertyInfo per mapped crawled property, possibly none.
                metadata.MappedCrawledProperties = new List<CrawledPropertyInfo>();
                foreach (object crawledProp in (IEnumerable)mappedCrawledProps)
                {
                    metadata.MappedCrawledProperties.Add(new CrawledPropertyInfo(crawledProp));
                }
                collection.Add(metadata);
            }

            return collection;
        }

        /// <summary>
        /// Builds a SearchObjectOwner from the element at index 3 of the SearchObjectLevel values,
        /// which Enum.GetValues returns sorted by value. It passes that owner to the service
        /// application's GetAuthorityPages and wraps each returned page. An enum with fewer than
        /// four values makes GetValue throw.
        /// </summary>
        static List<AuthorityPage> ProcessAuthorityPages(object spObject, Assembly searchAssembly)
        {
            List<AuthorityPage> authPages = new List<AuthorityPage>();

            Type type = searchAssembly.GetType("Microsoft.Office.Server.Search.Administration.SearchObjectOwner");
            Array auth = Enum.GetValues(searchAssembly.GetType("Microsoft.Office.Server.Search.Administration.SearchObjectLevel"));
            object owner = Activator.CreateInstance(type,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { auth.GetValue(3) }, null);

            foreach (object item in (IEnumerable)spObject.GetType().GetMethod("GetAuthorityPages").Invoke(spObject, new object[] { owner }))
            {
                authPages.Add(new AuthorityPage(item));
            }

            return authPages;
        }
    }
}
