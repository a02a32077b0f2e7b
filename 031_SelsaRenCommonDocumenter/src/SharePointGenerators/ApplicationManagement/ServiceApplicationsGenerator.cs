/*
 * Writes the farm's service-application section into a DocumentGenerator. It starts with a summary
 * table of every application of each topology-loaded service, listing application pool, process
 * identity, SQL servers and databases. It then appends one detail section per service type,
 * followed by farm-wide tables for proxies, administrators, permissions, associations and proxy
 * groups, and finally a search block. Most detail sections start their table only when the first
 * row is found, so a missing or empty service adds nothing to the document. The farm-wide tables
 * are always started and ended, even with no data rows. Each service-specific section finds its
 * service in FarmHelper.Services and calls GetTopology before it reads Applications or Instances.
 * The call order in Generate fixes the order of the sections in the output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Extensions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DistributedCache;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Visio;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using DatabaseMetadata = SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database.DatabaseMetadata;
using ManagedPropertyInfo = SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService.ManagedPropertyInfo;
using PersistedBaseItem = SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.PersistedBaseItem;

namespace SelsaRen.Common.Documenter.SharePointGenerators.ApplicationManagement
{
    /// <summary>
    /// Holds no fields of its own. Every method reads farm data through FarmHelper and writes only
    /// through the DocumentGenerator passed in, so the methods share no state apart from the
    /// generator's current style and table position.
    /// </summary>
    internal class ServiceApplicationsGenerator : Generator
    {
        /// <summary>
        /// Emits the summary table first and then calls every section writer in a fixed sequence.
        /// The two Logger.Info calls bracket the whole run, so a log that has the start line but no
        /// finish line shows that a section threw part way through.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("SharePoint service applications generation started");
            // Every heading in this class uses the same sequence: the Header style, an HTML
            // heading element, then the SecondaryHeader and TableCaption styles just before
            // StartTable. Keep that sequence when adding a section so that its styling matches the
            // others.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>" + Properties.SharePointStrings.SERVICE_APPLICATIONS + "</h3>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);

            // Eight equal columns of 100/8f, which is 12.5 each and 100 in total, inside an outer
            // width of 95. The column count must match the eight InsertCell calls in the header
            // row and in every data row.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(100/8f, true),
                    new WidthDescription(100/8f, true),
                    new WidthDescription(100/8f, true),
                    new WidthDescription(100/8f, true),
                    new WidthDescription(100/8f, true),
                    new WidthDescription(100/8f, true),
                    new WidthDescription(100/8f, true),
                    new WidthDescription(100/8f, true),
                },
                new WidthDescription(95, true));

            // The first header cell is inserted between SaveStyle and RestoreStyle. The remaining
            // header cells are added with plain InsertCell and Write calls, in the same order as
            // the column widths above.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(Properties.SharePointStrings.NAME);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.TYPE);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.STATUS);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.APPLICATION_POOL);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.IDENTITY);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.SQL_SERVER);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.FAILOVER_SQL_SERVER);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.DATABASES);

            // EndRow closes the header row. Switching to the Table style before the loop means the
            // data rows below are written with table styling rather than caption styling.
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);

            // Only services that FarmHelper exposes with topology loaded are listed. A service
            // whose Applications collection is null is skipped, so a farm service with nothing
            // attached adds no row.
            foreach (var service in FarmHelper.ServicesWithTopology)
            {
                if (service.Applications == null)
                    continue;

                foreach (var application in service.Applications)
                {
                    // Both values default to empty, so an application that is not an IIS web
                    // service application still gets a row, with blank pool and identity cells.
                    string applicationPoolName = string.Empty;
                    string identity = string.Empty;

                    // Pool name and process account exist only on IIS-hosted applications, which
                    // is why the type test guards the access to ApplicationPool.
                    if (application is IisWebServiceApplication)
                    {
                        IisWebServiceApplication iisApplication = application as IisWebServiceApplication;

                        applicationPoolName = iisApplication.ApplicationPool.Name;
                        // The process account's SecurityIdentifier is turned into a readable
                        // account name with Translate to NTAccount. Translate throws when the SID
                        // cannot be mapped, for example for an account that no longer exists. The
                        // empty catch absorbs that and any other failure, leaving identity empty
                        // instead of aborting the whole document.
                        try
                        {
                            identity = iisApplication.ApplicationPool.ProcessAccount.SecurityIdentifier
                                .Translate(typeof(System.Security.Principal.NTAccount)).Value;
                        }
                        catch { }
                    }

                    // Three parallel accumulators filled from the same pass over the databases, so
                    // the server and database cells line up entry by entry, except that failover
                    // servers are only added when present.
                    string databasesName = string.Empty;
                    string sqlServers = string.Empty;
                    string failoverSqlServers = string.Empty;
                    
                    // LoadDatabases is called with the owning service's Id for each application
                    // before Databases is read, because the loop below depends on the collection
                    // it fills.
                    application.LoadDatabases(service.Id);

                    if (application.Databases.Count > 0)
                    {
                        // Each database appends its name and server followed by "; ". For two
                        // databases named A and B on server S the cells become "A; B; " and "S; S;
                        // ". The trailing separator is kept, because nothing below removes it.
                        foreach (DatabaseMetadata databaseMetadata in application.Databases)
                        {
                            databasesName += databaseMetadata.Name + "; ";
                            sqlServers += databaseMetadata.ServerName + "; ";

                            // A database without a failover server adds nothing here, so this cell
                            // can hold fewer entries than the other two. Its entries are joined by
                            // ";" with no trailing space, for example "F1;F2;".
                            if (string.IsNullOrEmpty(databaseMetadata.FailoverServerName) == false)
                            {
                                failoverSqlServers += databaseMetadata.FailoverServerName + ";";
                            }
                        }
                    }

                    // Each accumulator is reset to empty when it holds only whitespace. Any value
                    // that contains a separator keeps its text exactly as built.
                    if (string.IsNullOrEmpty(databasesName.Trim()))
                        databasesName = string.Empty;

                    if (string.IsNullOrEmpty(sqlServers.Trim()))
                        sqlServers = string.Empty;

                    if (string.IsNullOrEmpty(failoverSqlServers.Trim()))
                        failoverSqlServers = string.Empty;

                    // Data rows follow the same sequence in every table of this class: SaveStyle,
                    // SetStyle to Table, InsertCell, RestoreStyle for the first cell, then
                    // InsertCell and InsertHyperlink for each further cell, and EndRow to close
                    // the row.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // Every data value, even plain text and enum names such as Status, goes
                    // through InsertHyperlink. Changing it to Write would make these cells
                    // inconsistent with the rest of the document.
                    generator.InsertHyperlink(application.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(application.TypeName);
                    generator.InsertCell();
                    generator.InsertHyperlink(application.Status.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(applicationPoolName);
                    generator.InsertCell();
                    generator.InsertHyperlink(identity);
                    generator.InsertCell();
                    generator.InsertHyperlink(sqlServers);
                    generator.InsertCell();
                    generator.InsertHyperlink(failoverSqlServers);
                    generator.InsertCell();
                    generator.InsertHyperlink(databasesName);
                    generator.EndRow();
                }

            }
            
            // The summary table is closed before any detail section runs, because each section
            // opens its own heading and table, and a table left open would nest them inside the
            // summary.
            generator.EndTable();

            // These calls set the section order in the final document. Service-specific details
            // come first, then the farm-wide proxy, administrator, permission, association and
            // proxy group tables, and search comes last. Reordering these lines reorders the
            // output.
            GenerateAccessServices(generator);
            GenerateAccessServices2010(generator);
            GenerateBusinessDataConnectivity(generator);
            GenerateDistributedCacheService(generator);
            GeneratePerformancePointService(generator);
            GeneratePowerPointConversionServiceApplication(generator);
            GenerateUserProfileService(generator);
            GenerateVisioGraphicsService(generator);
            GenerateWordAutomationServices(generator);
            GenerateApplicationProxies(generator);
            GenerateAdministrators(generator);
            GeneratePermissions(generator);
            GenerateAssociations(generator);
            GenerateProxyGroups(generator);
            GenerateSearch(generator);
            Logger.Info("SharePoint service applications generation finished");
        }

        /// <summary>
        /// Writes one row per Access Services application with its request, session, cache, query
        /// and memory limits. Nothing is written when the service is missing or has no application
        /// of the expected type.
        /// </summary>
        private void GenerateAccessServices(DocumentGenerator generator)
        {

            // The service is found by its exact TypeName and then cast with as. The result is null
            // either when no service has that name or when the match is not an
            // AccessServicesWebService, and both cases skip the section.
            AccessServicesWebService accessService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "Access Services" ) as AccessServicesWebService;

            if(accessService != null)
            {
                // GetTopology runs before Applications is enumerated, because the application list
                // read below comes from the service's loaded topology.
                accessService.GetTopology();
                // The heading and table are created lazily on the first matching application. This
                // flag also decides whether EndTable is needed, so StartTable and EndTable stay
                // paired.
                bool tableStarted = false;

                foreach (var application in accessService.Applications)
                {
                    // Applications of other types under the same service are skipped, so the as
                    // cast on the next line never yields null.
                    if (application is AccessServicesWebServiceApplication == false)
                        continue;

                    var accessApplication = application as AccessServicesWebServiceApplication;

                    if (tableStarted == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + Properties.SharePointStrings.ACCESS_SERVICES + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                    
                        // Seven columns of 14.29 each, about 100 in total. The count matches the
                        // seven header cells and the seven values per row.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(14.29, true),
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_REQUEST_DURATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_SESSIONS_PER_USER);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_SESSIONS_PER_ANONYMOUS_USER);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CACHE_TIMEOUT);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.QUERY_TIMEOUT);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_PRIVATE_BYTES);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                    
                        tableStarted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(application.DisplayName);
                    generator.InsertCell();
                    // Appending "" converts each limit to text. A null value becomes an empty
                    // string rather than throwing, and a number prints with its default
                    // formatting.
                    generator.InsertHyperlink(accessApplication.RequestDurationMax + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.SessionsPerUserMax + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.SessionsPerAnonymousUserMax + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.CacheTimeout + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.QueryTimeout + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.PrivateBytesMax + "");
                    generator.EndRow();
                }

                // EndTable only runs when at least one row opened the table, so a service without
                // matching applications leaves no empty heading and no unbalanced table call.
                if(tableStarted)
                    generator.EndTable();

            }

        }

        /// <summary>
        /// Same lazy single-table pattern as GenerateAccessServices, but for the "Access Services
        /// 2010" service type and its query limits: columns, rows, sources, calculated columns,
        /// order-by clauses and outer joins.
        /// </summary>
        private void GenerateAccessServices2010(DocumentGenerator generator)
        {
            // The TypeName string must match exactly. A service with a different name or a
            // different runtime type gives null, and the section is skipped.
            AccessServerWebService accessService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "Access Services 2010") as AccessServerWebService;

            if (accessService != null)
            {
                accessService.GetTopology();
                bool tableStarted = false;

                foreach (var application in accessService.Applications)
                {
                    if (application is AccessServerWebServiceApplication == false)
                        continue;

                    var accessApplication = application as AccessServerWebServiceApplication;

                    if (tableStarted == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + Properties.SharePointStrings.ACCESS_SERVICES_2010 + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(14.29, true),
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_COLUMNS_PER_QUERY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_ROWS_PER_QUERY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_SOURCES_PER_QUERY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_CALCULATED_COLUMNS_PER_QUERY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_ORDER_BY_CLAUSES_PER_QUERY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.ALLOW_OUTER_JOINS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        tableStarted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(application.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.ColumnsMax + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.RowsMax + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.SourcesMax + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.OutputCalculatedColumnsMax + "");
                    generator.InsertCell();
                    generator.InsertHyperlink(accessApplication.OrderByMax + "");
                    generator.InsertCell();
                    // OuterJoinsAllowed is stringified through concatenation, so the cell shows
                    // the value's default text form, such as "True" or "False" for a boolean.
                    generator.InsertHyperlink(accessApplication.OuterJoinsAllowed + "");
                    generator.EndRow();
                }

                if (tableStarted)
                    generator.EndTable();
            }
        }

        /// <summary>
        /// Lists each administrator rule of every service application. Unlike the lazy sections,
        /// its heading and header row are always written, so a farm with no administrators still
        /// shows an empty three-column table.
        /// </summary>
        private void GenerateAdministrators(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + Properties.SharePointStrings.ADMINISTRATORS + "</h4>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);
            // Three columns of 33.33, about 100 in total, matching application, admin name and
            // granted rights.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(33.33, true),
                    new WidthDescription(33.33, true),	
                    new WidthDescription(33.33, true),	
                },
                new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.ADMIN_NAME);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.GRANTED_RIGHTS);
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            // Iterates the same topology-loaded services as the summary table, so the application
            // set here matches the summary minus the exclusions below.
            foreach (var service in FarmHelper.ServicesWithTopology)
            {
                // Services with these two type names are left out by exact string comparison. A
                // service whose TypeName differs in any way is included.
                if (service.TypeName == "Central Administration" || service.TypeName == "Microsoft SharePoint Foundation Web Application")
                    continue;

                if (service.Applications == null)
                    continue;

                foreach (var application in service.Applications)
                {
                    // Applications with no administrator rules add no row. The loop below would
                    // also do nothing for an empty collection, so this check only saves the inner
                    // loop setup.
                    if (application.Administrators.Count <= 0)
                        continue;

                    // One row per rule with the application's display name repeated. An
                    // application with three rules therefore takes three rows.
                    foreach (var rule in application.Administrators)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(application.DisplayName);
                        generator.InsertCell();
                        generator.InsertHyperlink(rule.Name);
                        generator.InsertCell();
                        generator.InsertHyperlink(rule.GrantRights);
                        generator.EndRow();
                    }
                }
            }
            // Always closes the table opened at the top of the method, whether or not any row was
            // written.
            generator.EndTable();
        }

        /// <summary>
        /// Lists every application proxy of every service proxy in the farm metadata, always
        /// writing the heading and the table.
        /// </summary>
        private void GenerateApplicationProxies(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + Properties.SharePointStrings.APPLICATION_PROXIES + "</h4>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);
            // Widths are 100/5f*2, 100/5f*2 and 100/5f, which is 40, 40 and 20. The two name
            // columns get twice the width of the status column.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(100/5f*2, true),
                    new WidthDescription(100/5f*2, true),	
                    new WidthDescription(100/5f, true),	
                },
                new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(Properties.SharePointStrings.PROXY_NAME);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.STATUS);
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            // Reads FarmHelper.FarmMetadata.ServiceProxies rather than the services used
            // elsewhere. Service proxies with an empty ApplicationProxies collection are skipped.
            foreach (var service in FarmHelper.FarmMetadata.ServiceProxies)
            {
                if (service.ApplicationProxies.Count <= 0)
                    continue;

                foreach (var application in service.ApplicationProxies)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // The first column, headed as the proxy name, is filled from the owning
                    // service proxy's TypeName. Every application proxy of the same service proxy
                    // therefore repeats the same value there.
                    generator.InsertHyperlink(service.TypeName);
                    generator.InsertCell();
                    generator.InsertHyperlink(application.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(application.Status.ToString());
                    generator.EndRow();
                }
            }
            generator.EndTable();
        }

        /// <summary>
        /// One row per web application, showing its proxy group and the names of the proxies in
        /// that group. The heading and table are always written.
        /// </summary>
        private void GenerateAssociations(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + Properties.SharePointStrings.ASSOCIATIONS + "</h4>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(
                new[]
                {
                    new WidthDescription(33.33, true),
                    new WidthDescription(33.33, true),	
                    new WidthDescription(33.33, true),	
                },
                new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(Properties.SharePointStrings.WEB_APPLICATION);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.PROXY_GROUP);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.APPLICATIONS);
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            // Uses the web applications with topology loaded. Each one always produces exactly one
            // row, even when its proxy group has no proxies.
            foreach (WebApplicationMetadata webApp in FarmHelper.WebAppsWithTopology)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(webApp.DisplayName);
                generator.InsertCell();
                // A null or empty group name is shown as "Default". Any other name is printed
                // unchanged.
                generator.InsertHyperlink(string.IsNullOrEmpty(webApp.ServiceApplicationProxyGroup.Name) ? "Default" : webApp.ServiceApplicationProxyGroup.Name);
                string applications = string.Empty;
                // Proxy names are joined with " , ". For proxies P and Q the string is "P , Q , "
                // before the trim below.
                foreach (var proxy in webApp.ServiceApplicationProxyGroup.Proxies)
                {
                    applications += proxy.Name + " , ";
                }
                // Removes the trailing three-character " , " so "P , Q , " becomes "P , Q". The
                // length check skips Remove on an empty string, which would otherwise get a
                // negative index and throw.
                if (applications.Length >= 3)
                    applications = applications.Remove(applications.Length - 3);
                generator.InsertCell();
                generator.InsertHyperlink(applications);
                generator.EndRow();
            }
            generator.EndTable();
        }

        /// <summary>
        /// Writes two tables, audiences and then audience rules, for every user profile application
        /// whose DisplayName equals perfAppName. The application is chosen by name, not by
        /// reference, so all applications sharing that display name are written on each call.
        /// </summary>
        private void GenerateAudiences(DocumentGenerator generator, string perfAppName, UserProfileService userProfileService)
        {
            foreach (var application in userProfileService.Applications)
            {
                if (application is UserProfileApplication == false)
                    continue;

                var profileApplication = application as UserProfileApplication;

                // Only the application named by the caller is written. The caller passes each
                // application's own DisplayName, so the comparison is exact and case-sensitive.
                if (profileApplication.DisplayName != perfAppName)
                    continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + Properties.SharePointStrings.AUDIENCES + "</h5>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[]
                    {
                        new WidthDescription(100/5f, true),
                        new WidthDescription(100/5f, true),	
                        new WidthDescription(100/5f, true),	
                        new WidthDescription(100/5f, true),	
                        new WidthDescription(100/5f, true),	
                    },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(Properties.SharePointStrings.NAME);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.OWNER);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.SATISFY_ALL_RULES);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.LAST_COMPILED);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.MEMBERS);

                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // One row per audience with its name, owner, last compile time and member count.
                foreach (Audience audience in profileApplication.Audiences)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(audience.AudienceName);
                    generator.InsertCell();
                    generator.InsertHyperlink(audience.OwnerAccountName);
                    generator.InsertCell();
                    // This column prints True when AudienceRules is null and False when a rule
                    // list exists, so the shown value comes entirely from that null test.
                    generator.InsertHyperlink((audience.AudienceRules == null).ToString());
                    generator.InsertCell();
                    // LastCompilation and MemberShipCount are printed with their default ToString,
                    // so the date format follows the culture of the running thread.
                    generator.InsertHyperlink(audience.LastCompilation.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(audience.MemberShipCount.ToString());
                    generator.EndRow();
                }
                generator.EndTable();

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + Properties.SharePointStrings.AUDIENCE_RULES + "</h5>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[]
                    {
                        new WidthDescription(33.33, true),
                        new WidthDescription(33.33, true),
                        new WidthDescription(33.33, true),	
                    },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(Properties.SharePointStrings.OPERAND);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.OPERATOR);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.VALUE);

                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // The rules table lists the rules of every audience of the application in one
                // table, in audience order, without an audience column, so consecutive rows from
                // different audiences run together.
                foreach (Audience audience in profileApplication.Audiences)
                {
                    // Audiences without a rule list are skipped here. In the table above those
                    // same audiences showed True in the satisfy-all column.
                    if (audience.AudienceRules == null)
                        continue;
                    foreach (var rule in audience.AudienceRules)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(rule.LeftContent);
                        generator.InsertCell();
                        generator.InsertHyperlink(rule.Operator);
                        generator.InsertCell();
                        generator.InsertHyperlink(rule.RightContent);
                        generator.EndRow();
                    }
                }

                generator.EndTable();
            }
        }


        /// <summary>
        /// Writes one table of authority pages across all given search applications, started lazily
        /// on the first page found, so no heading appears when no application has any.
        /// </summary>
        private void GenerateAutoritativePages(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            // The flag is shared across all search applications, so their pages go into a single
            // table with the application name in the first column rather than one table per
            // application.
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                foreach (var page in searchApp.AuthorityPages)
                {
                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.AUTORITATIVE_PAGES + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(30,true),
                                new WidthDescription(30,true),	
                                new WidthDescription(20,true),	
                                new WidthDescription(20,true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.URL);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.LEVEL);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.STATUS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    // A page without a Url gets an empty cell. Otherwise the absolute form of the
                    // URI is printed.
                    generator.InsertHyperlink(page.Url == null ? string.Empty : page.Url.AbsoluteUri);
                    generator.InsertCell();
                    generator.InsertHyperlink(page.Level.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(page.Status.ToString());
                    generator.EndRow();
                }
            }

            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Writes one row per entity of every model of each Business Data Connectivity application.
        /// The heading and table appear only when at least one entity exists.
        /// </summary>
        private void GenerateBusinessDataConnectivity(DocumentGenerator generator)
        {

            BdcService bdcService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "Business Data Connectivity Service" ) as BdcService;

            if(bdcService != null)
            {
                bdcService.GetTopology();
                bool tableStarted = false;

                foreach (var application in bdcService.Applications)
                {
                    if (application is BdcServiceApplication == false)
                        continue;

                    var bdcServiceApplication = application as BdcServiceApplication;

                    // Three nested loops walk application, then model, then entity. A row is
                    // produced only at the innermost level, so models without entities add
                    // nothing.
                    foreach (var model in bdcServiceApplication.Models)
                    {
                        foreach (var entity in model.AllEntities)
                        {
                            // Both the section heading and the model-entities subheading are
                            // written together at the first entity. Neither appears when the
                            // service exists but holds no entities.
                            if (tableStarted == false)
                            {
                                generator.SetStyle(StyleTypes.Header);
                                generator.InsertHtml("<h4>" + Properties.SharePointStrings.BUSINESS_DATA_CONNECTIVITY + "</h4>");
                                generator.InsertHtml("<h5>" + Properties.SharePointStrings.MODEL_ENTITIES + "</h5>");
                                generator.SetStyle(StyleTypes.SecondaryHeader);
                                generator.SetStyle(StyleTypes.TableCaption);

                                generator.StartTable(
                                    new[]
                                    {
                                        new WidthDescription(14.29, true),
                                        new WidthDescription(14.29, true),	
                                        new WidthDescription(14.29, true),	
                                        new WidthDescription(14.29, true),	
                                        new WidthDescription(14.29, true),	
                                        new WidthDescription(14.29, true),	
                                        new WidthDescription(14.29, true),
                                    },
                                    new WidthDescription(95, true));

                                generator.SaveStyle();
                                generator.InsertCell();
                                generator.RestoreStyle();
                                generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                                generator.InsertCell();
                                generator.Write(Properties.SharePointStrings.MODEL_NAME);
                                generator.InsertCell();
                                generator.Write(Properties.SharePointStrings.DISPLAY_NAME);
                                generator.InsertCell();
                                generator.Write(Properties.SharePointStrings.NAMESPACE);
                                generator.InsertCell();
                                generator.Write(Properties.SharePointStrings.EXTERNAL_SYSTEM);
                                generator.InsertCell();
                                generator.Write(Properties.SharePointStrings.DEFAULT_ACTION);
                                generator.InsertCell();
                                generator.Write(Properties.SharePointStrings.VERSION);

                                generator.EndRow();
                                generator.SetStyle(StyleTypes.Table);

                                tableStarted = true;
                            }

                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.InsertHyperlink(bdcServiceApplication.DisplayName);
                            generator.InsertCell();
                            generator.InsertHyperlink(model.DefaultDisplayName);
                            generator.InsertCell();
                            generator.InsertHyperlink(entity.DefaultDisplayName);
                            generator.InsertCell();
                            generator.InsertHyperlink(entity.Namespace);
                            generator.InsertCell();
                            generator.InsertHyperlink(entity.LobSystem.Name);
                            generator.InsertCell();
                            // An entity without a default action shows the literal "None" instead
                            // of an empty cell.
                            generator.InsertHyperlink(entity.DefaultAction == null ? "None" : entity.DefaultAction.Name);
                            generator.InsertCell();
                            generator.InsertHyperlink(entity.Version.ToString());
                            generator.EndRow();
                        }
                    }
                }

                if(tableStarted)
                    generator.EndTable();

            }

        }

        /// <summary>
        /// Lists each content source of every search application in one lazily started table, with
        /// start addresses and crawl schedules flattened into single cells.
        /// </summary>
        private void GenerateContentSources(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;
            foreach (var searchApp in searchApplications)
            {
                foreach (var source in searchApp.ContentSources)
                {
                    var urls = string.Empty;
                    
                    // Start addresses are joined with " , " before the header check, so the first
                    // row needs no special handling. A source with no start addresses leaves the
                    // string empty.
                    foreach (var uri in source.StartAddresses)
                    {
                        urls += uri.AbsoluteUri + " , ";
                    }
                    
                    // Strips the final " , ". Two addresses X and Y give "X , Y". The length check
                    // keeps Remove from running on an empty string.
                    if (urls.Length >= 3)
                        urls = urls.Remove(urls.Length - 3);

                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.CONTENT_SOURCES + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(100/5f, true),
                                new WidthDescription(100/5f, true),	
                                new WidthDescription(100/5f, true),
                                new WidthDescription(100/5f, true),	
                                new WidthDescription(100/5f, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CONTENT_SOURCE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.TYPE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.START_ADRESSES);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CRAWL_SETTINGS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(source.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(source.Type.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(urls);
                    generator.InsertCell();
                    // Incremental and full schedule texts share one cell separated by " ; ", with
                    // the incremental schedule first. If either text is null, concatenation leaves
                    // that side empty.
                    generator.InsertHyperlink(source.IncrementalCrawlScheduleStr + " ; " + source.FullCrawlScheduleStr);
                    generator.EndRow();
                }
            }

            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Writes a one-row table with the profile count for each user profile application whose
        /// DisplayName equals perfAppName.
        /// </summary>
        private void GenerateCountOfUserProfiles(DocumentGenerator generator, string perfAppName, UserProfileService userProfileService)
        {
            foreach (var service in userProfileService.Applications)
            {
                if (service is UserProfileApplication == false)
                    continue;

                var profileApplication = service as UserProfileApplication;

                if (profileApplication.DisplayName != perfAppName)
                    continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + Properties.SharePointStrings.USER_PROFILES_COUNT + "</h5>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(
                    new[]
                    {
                        new WidthDescription(50,true),
                        new WidthDescription(50,true),	
                    },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.USER_PROFILES_COUNT);

                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // There is exactly one data row per matching application, so the table always
                // holds a header row plus one row.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(profileApplication.DisplayName);
                generator.InsertCell();
                generator.InsertHyperlink(profileApplication.CountOfUserProfiles.ToString());
                generator.EndRow();
                generator.EndTable();

            }
        }

        /// <summary>
        /// Lists crawl mappings of every search application in one lazily started table with source
        /// and target columns.
        /// </summary>
        private void GenerateCrawlMappings(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;
            foreach (var searchApp in searchApplications)
            {
                foreach (var mapping in searchApp.CrawlMappings)
                {
                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.CRAWL_MAPPINGS + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(33.33, true),
                                new WidthDescription(33.33, true),	
                                new WidthDescription(33.33, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.SOURCE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.TARGET);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    // Source and Target are printed through ToString, so the cell text is whatever
                    // those values render as.
                    generator.InsertHyperlink(mapping.Source.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(mapping.Target.ToString());
                    generator.EndRow();
                }
            }

            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Lists every crawl rule of every search application in one ten-column table, started
        /// lazily on the first rule.
        /// </summary>
        private void GenerateCrawlRules(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                foreach (var rule in searchApp.CrawlRules)
                {
                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.CRAWL_RULES + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Ten columns of 100/10f, 10 each and 100 in total. The count matches the
                        // ten header cells and the ten values written per rule.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(100/10f, true),
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                                new WidthDescription(100/10f, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.PATH);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.TYPE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.ORDER);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.ACCOUNT_NAME);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.REG_EX_RULE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.FOLLOW_LINKS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CRAWL_COMPLEX_URLS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CRAWL_AS_HTTP);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.EXCLUDE_COMPLEX_URLS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(rule.Path);
                    generator.InsertCell();
                    generator.InsertHyperlink(rule.Type.ToString());
                    generator.InsertCell();
                    // The order column is filled from the rule's Priority value.
                    generator.InsertHyperlink(rule.Priority.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(rule.AccountName);
                    generator.InsertCell();
                    generator.InsertHyperlink(rule.IsAdvancedRegularExpression.ToString());
                    generator.InsertCell();
                    // The follow-links column is filled from SuppressIndexing, and the
                    // regular-expression column from IsAdvancedRegularExpression.
                    generator.InsertHyperlink(rule.SuppressIndexing.ToString());
                    generator.InsertCell();
                    // The two complex-URL columns split one flag by rule type. An inclusion rule
                    // with FollowComplexUrls true shows True here and False in the last column. An
                    // exclusion rule with the same flag shows False here and True there. With the
                    // flag false, both columns show False.
                    generator.InsertHyperlink((rule.Type == CrawlRuleType.InclusionRule && rule.FollowComplexUrls).ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(rule.CrawlAsHttp.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink((rule.Type == CrawlRuleType.ExclusionRule && rule.FollowComplexUrls).ToString());
                    generator.EndRow();
                }
            }
            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Lists crawl stores of every search application, with the database name and SQL server
        /// taken from each store's database, in one lazily started table.
        /// </summary>
        private void GenerateCrawlStores(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;
            foreach (var searchApp in searchApplications)
            {
                foreach (var store in searchApp.CrawlStores)
                {
                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.CRAWL_STORES + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(100/4f, true),
                                new WidthDescription(100/4f, true),	
                                new WidthDescription(100/4f, true),	
                                new WidthDescription(100/4f, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.STORE_NAME);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.DATABASE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.SQL_SERVER);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(store.Name);
                    generator.InsertCell();
                    // A store without a Database gets empty database and server cells instead of
                    // throwing on the null reference.
                    generator.InsertHyperlink(store.Database == null ? string.Empty : store.Database.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(store.Database == null ? string.Empty : store.Database.ServerName);
                    generator.EndRow();
                }
            }
            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Writes one row per cache host reported by the Distributed Cache service's instances. The
        /// table starts only when the first host is found.
        /// </summary>
        private void GenerateDistributedCacheService(DocumentGenerator generator)
        {
            // The service is matched by TypeName and then cast. A missing service or a different
            // runtime type skips the section.
            DistributedCacheService distributedCacheService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "Distributed Cache") as DistributedCacheService;

            if(distributedCacheService != null)
            {
                distributedCacheService.GetTopology();
                bool tableStarted = false;

                // Rows come from service instances, not applications, because host details live on
                // DistributedCacheServiceInstance. Instances of other types are skipped.
                foreach (var instance in distributedCacheService.Instances)
                {
                    if (instance is DistributedCacheServiceInstance == false)
                        continue;

                    var instanceService = instance as DistributedCacheServiceInstance;

                    // Each instance can report several hosts, and each host is one row, so an
                    // instance listing two hosts adds two rows.
                    foreach (DistributedCacheHostInfo info in instanceService.HostsInfo)
                    {
                        if (tableStarted == false)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h4>" + Properties.SharePointStrings.DISTRIBUTED_CACHE_SERVICE + "</h4>");
                            generator.SetStyle(StyleTypes.SecondaryHeader);
                            generator.SetStyle(StyleTypes.TableCaption);

                            generator.StartTable(
                                new[]
                                {
                                    new WidthDescription(14.29, true),
                                    new WidthDescription(14.29, true),	
                                    new WidthDescription(14.29, true),	
                                    new WidthDescription(14.29, true),	
                                    new WidthDescription(14.29, true),	
                                    new WidthDescription(14.29, true),	
                                    new WidthDescription(14.29, true),
                                },
                                new WidthDescription(95, true));

                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(Properties.SharePointStrings.HOST);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.SIZE_MB);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.CACHE_PORT);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.CLUSTER_PORT);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.REPLICATION_PORT);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.ARBITRATION_PORT);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.STATUS);

                            generator.EndRow();
                            generator.SetStyle(StyleTypes.Table);
                            
                            tableStarted = true;
                        }

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(info.HostName);
                        generator.InsertCell();
                        generator.InsertHyperlink(info.CacheSizeInMB.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(info.CachePort.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(info.ClusterPort.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(info.ReplicationPort.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(info.ArbitrationPort.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(info.CacheHostStatus.ToString());
                        generator.EndRow();
                    }
                }

                if (tableStarted)
                    generator.EndTable();

            }
        }

        /// <summary>
        /// Lists federated location configurations of every search application in one nine-column
        /// table, started lazily on the first location.
        /// </summary>
        private void GenerateFederatedLocations(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;
            foreach (var searchApp in searchApplications)
            {
                foreach (var location in searchApp.LocationConfigurations)
                {
                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.FEDERATED_LOCATIONS + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(11.11, true),
                                new WidthDescription(11.11, true),	
                                new WidthDescription(11.11, true),	
                                new WidthDescription(11.11, true),
                                new WidthDescription(11.11, true),	
                                new WidthDescription(11.11, true),	
                                new WidthDescription(11.11, true),
                                new WidthDescription(11.11, true),
                                new WidthDescription(11.11, true),
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.DISPLAY_NAME);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.AUTHOR);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.VERSION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.LOCATION_TYPE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.TRIGGER);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CREATION_DATE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.QUERY_TEMPLATE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MORE_RESULTS_LINK_TEMPLATE);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(location.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(location.Author);
                    generator.InsertCell();
                    generator.InsertHyperlink(location.Version.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(location.Type.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(location.Trigger);
                    generator.InsertCell();
                    // The creation date is formatted with the current culture, so the same farm
                    // can print different date text on machines with different regional settings.
                    generator.InsertHyperlink(location.CreationDate.ToString(CultureInfo.CurrentCulture));
                    generator.InsertCell();
                    generator.InsertHyperlink(location.ConnectionUrlTemplate);
                    generator.InsertCell();
                    generator.InsertHyperlink(location.MoreLinkTemplate);
                    generator.EndRow();
                }
            }

            if (foundData)
                generator.EndTable();
        }

        /// <summary>
        /// Lists each file extension known to every search application, one row per extension, in a
        /// single lazily started two-column table of widths 60 and 40.
        /// </summary>
        private void GenerateFileTypes(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                foreach (var type in searchApp.ExtensionsList)
                {
                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.FILE_TYPES + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(60, true),
                                new WidthDescription(40, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.FILE_EXTENSION);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(type.FileExtension);
                    generator.EndRow();
                }
            }

            if (foundData)
                generator.EndTable();
        }

        /// <summary>
        /// Writes one row per crawl component of each search application, numbering them per
        /// application. Applications whose CrawlComponents is null are skipped entirely.
        /// </summary>
        private void GenerateIndexPartitions(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                if (searchApp.CrawlComponents == null)
                    continue;

                // The counter restarts at zero for each search application and is incremented
                // before use, so the first component of every application is numbered 1. Three
                // components give 1, 2 and 3.
                int partitionId = 0;

                foreach (var component in searchApp.CrawlComponents)
                {
                    partitionId += 1;

                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.SEARCH_COMPONENTS + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(100/4f, true),
                                new WidthDescription(100/4f, true),	
                                new WidthDescription(100/4f, true),	
                                new WidthDescription(100/4f, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.PARTITION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.NAME);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.SERVER);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(partitionId.ToString());
                    generator.InsertCell();
                    // The name column is filled from the component's IndexLocation, and the server
                    // column from its ServerName.
                    generator.InsertHyperlink(component.IndexLocation);
                    generator.InsertCell();
                    generator.InsertHyperlink(component.ServerName);
                    generator.EndRow();
                }
            }
            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Lists every managed property of every search application with type, flags and mapped
        /// crawled properties. Each application's properties are loaded just before they are read.
        /// </summary>
        private void GenerateManagedProperties(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                // GetManagedProperties is called before AllManagedProperties is enumerated, once
                // per application, on each run of this method.
                searchApp.GetManagedProperties();
                
                foreach (var property in searchApp.AllManagedProperties)
                {
                    var mappings = string.Empty;
                    // Mapped crawled property names are joined with " , " and the trailing
                    // separator is kept, so two mappings A and B give "A , B , ". A property with
                    // no mappings gets an empty cell.
                    foreach (var mapped in property.MappedCrawledProperties)
                    {
                        mappings += mapped.FriendlyName + " , ";
                    }

                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.MANAGED_PROPERTIES + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(14.29, true),
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),
                                new WidthDescription(14.29, true),
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),	
                                new WidthDescription(14.29, true),
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.PROPERTY_NAME);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.TYPE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAY_BE_DELETED);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.USE_IN_SCOPES);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.OPTIMIZED);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAPPINGS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(property.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(property.ManagedType.ToString());
                    generator.InsertCell();
                    // The may-be-deleted column is the negation of DeleteDisallowed, so a property
                    // that forbids deletion shows False.
                    generator.InsertHyperlink((property.DeleteDisallowed == false).ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(property.EnabledForScoping.ToString());
                    generator.InsertCell();
                    // The optimized column is filled from Queryable, and the scope column from
                    // EnabledForScoping.
                    generator.InsertHyperlink(property.Queryable.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(mappings);
                    generator.EndRow();
                }
            }

            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Writes one row per PerformancePoint application with its secure store, unattended
        /// account, annotation and decomposition settings. The table appears only when such an
        /// application exists.
        /// </summary>
        private void GeneratePerformancePointService(DocumentGenerator generator)
        {
            BIMonitoringService biService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "PerformancePoint Service" ) as BIMonitoringService;

            if(biService != null)
            {
                biService.GetTopology();
                bool tableStarted = false;

                foreach (var application in biService.Applications)
                {
                    if (application is BIMonitoringServiceApplication == false)
                        continue;

                    var biServiceApplication = application as BIMonitoringServiceApplication;

                    if (tableStarted == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + Properties.SharePointStrings.PERFORMANCEPOINT_SERVICE + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Six columns of 16.66, about 100 in total, matching the six header cells
                        // and six values per row.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(16.66, true),
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.SECURE_STORE_SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.UNATTENDED_SERVICE_ACCOUNT);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.ENABLE_COMMENTS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_NUMBER_OF_ITEMS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.LIMIT_CONTROLLED_BY_ANALYSIS_SERVICES);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        tableStarted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(biServiceApplication.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(biServiceApplication.SecureStoreServiceApplication);
                    generator.InsertCell();
                    generator.InsertHyperlink(biServiceApplication.SharedIdentityUsername);
                    generator.InsertCell();
                    generator.InsertHyperlink(biServiceApplication.EnableAnnotation.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(biServiceApplication.DecompositionTreeMaximum.ToString());
                    generator.InsertCell();
                    // The last column prints the negation of SdLargeEnableLimit, so True means
                    // that flag is off.
                    generator.InsertHyperlink((biServiceApplication.SdLargeEnableLimit == false).ToString());
                    generator.EndRow();
                }

                if(tableStarted)
                    generator.EndTable();

            }
        }

        /// <summary>
        /// Lists each permission rule of every service application, always writing the heading and
        /// table. It uses the same service exclusions and null checks as GenerateAdministrators,
        /// but reads Permissions and shows each rule's Description.
        /// </summary>
        private void GeneratePermissions(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + Properties.SharePointStrings.PERMISSIONS + "</h4>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(
                new[]
                {
                    new WidthDescription(33.33, true),
                    new WidthDescription(33.33, true),	
                    new WidthDescription(33.33, true),	
                },
                new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.DESCRIPTION);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.GRANTED_RIGHTS);
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            foreach (var service in FarmHelper.ServicesWithTopology)
            {
                // Services named exactly "Central Administration" or "Microsoft SharePoint
                // Foundation Web Application" are excluded, as in the administrators table, so
                // both tables cover the same applications.
                if (service.TypeName == "Central Administration" || service.TypeName == "Microsoft SharePoint Foundation Web Application")
                    continue;

                if (service.Applications == null)
                    continue;

                foreach (var application in service.Applications)
                {
                    if (application.Permissions.Count <= 0)
                        continue;

                    foreach (var rule in application.Permissions)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(application.DisplayName);
                        generator.InsertCell();
                        generator.InsertHyperlink(rule.Description);
                        generator.InsertCell();
                        generator.InsertHyperlink(rule.GrantRights);
                        generator.EndRow();
                    }
                }
            }
            generator.EndTable();
        }

        /// <summary>
        /// Writes one row per PowerPoint Conversion application with its cache, worker and timeout
        /// settings, starting the table only for the first such application.
        /// </summary>
        private void GeneratePowerPointConversionServiceApplication(DocumentGenerator generator)
        {
            // A service not named exactly "PowerPoint Conversion Service", or not of the
            // PowerPointConversionService type, makes this null and the section is skipped.
            PowerPointConversionService powerPointService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "PowerPoint Conversion Service") as PowerPointConversionService;

            if(powerPointService != null)
            {
                powerPointService.GetTopology();
                bool tableStarted = false;

                foreach (var application in powerPointService.Applications)
                {
                    if (application is PowerPointConversionServiceApplication == false)
                        continue;

                    var powerPointServiceApplication = application as PowerPointConversionServiceApplication;

                    if (tableStarted == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + Properties.SharePointStrings.POWERPOINT_CONVERSION_SERVICE_APPLICATION + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(16.66, true),
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CACHE_EXPIRATION_PERIOD_IN_SECONDS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAXIMUM_CONVERSIONS_PER_WORKER);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.WORKER_KEEP_ALIVE_TIMEOUT_IN_SECONDS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.WORKER_PROCESS_COUNT);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.WORKER_TIMEOUT_IN_SECONDS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        tableStarted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(powerPointServiceApplication.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(powerPointServiceApplication.CacheExpirationPeriodInSeconds.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(powerPointServiceApplication.MaximumConversionsPerWorker.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(powerPointServiceApplication.WorkerKeepAliveTimeoutInSeconds.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(powerPointServiceApplication.WorkerProcessCount.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(powerPointServiceApplication.WorkerTimeoutInSeconds.ToString());
                    generator.EndRow();
                }

                if(tableStarted)
                    generator.EndTable();

            }
        }

        /// <summary>
        /// Writes the profile property mapping table for each user profile application whose
        /// DisplayName equals perfAppName, one row per mapping with connection, property, attribute
        /// and direction.
        /// </summary>
        private void GeneratePropertyMapping(DocumentGenerator generator, string perfAppName, UserProfileService userProfileService)
        {
            foreach (var application in userProfileService.Applications)
            {
                if (application is UserProfileApplication == false)
                    continue;

                var profileApplication = application as UserProfileApplication;

                if (profileApplication.DisplayName != perfAppName)
                    continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + Properties.SharePointStrings.PROPERTY_MAPPING + "</h5>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[]
                    {
                        new WidthDescription(100/4f, true),
                        new WidthDescription(100/4f, true),	
                        new WidthDescription(100/4f, true),	
                        new WidthDescription(100/4f, true),	
                    },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(Properties.SharePointStrings.MAPPING_SOURCE);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.PROPERTY_NAME);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.MAPPING_ATTRIBUTE);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.MAPPING_DIRECTION);

                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // The table is started before this loop, so if the application has no mappings
                // only the header row is written. The caller only invokes this method when
                // PropertyMapping has entries.
                foreach (var source in profileApplication.PropertyMapping)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(source.ConnectionName);
                    generator.InsertCell();
                    generator.InsertHyperlink(source.ProfileProperty);
                    generator.InsertCell();
                    generator.InsertHyperlink(source.ADAttribute);
                    generator.InsertCell();
                    generator.InsertHyperlink(source.Direction);
                    generator.EndRow();
                }
                generator.EndTable();
            }
        }

        /// <summary>
        /// Lists every service application proxy group of the farm with its proxies on one row per
        /// group. The heading and table are always written.
        /// </summary>
        private void GenerateProxyGroups(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + Properties.SharePointStrings.PROXY_GROUPS + "</h4>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);
            // Two equal columns of 50, one for the group name and one for the joined proxy names.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(100/2f, true),
                    new WidthDescription(100/2f, true),	
                },
                new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(Properties.SharePointStrings.PROXY_GROUP_NAME);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.PROXY_NAME);
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            foreach (ServiceApplicationProxyGroup proxyGroup in FarmHelper.FarmMetadata.ServiceApplicationProxyGroups)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                // The conditional operator binds looser than +, so only named groups get the ":"
                // suffix. An unnamed group prints "Default", while a group named G prints "G:".
                generator.InsertHyperlink(string.IsNullOrEmpty(proxyGroup.Name) ? "Default" : proxyGroup.Name + ":");
                string applications = string.Empty;
                foreach (var proxy in proxyGroup.Proxies)
                {
                    applications += proxy.Name + " , ";
                }
                // Drops the trailing " , " from the joined proxy names. An empty group leaves an
                // empty string, which the length check protects from Remove.
                if (applications.Length >= 3)
                    applications = applications.Remove(applications.Length - 3);
                generator.InsertCell();
                generator.InsertHyperlink(applications);
                generator.EndRow();
            }
            generator.EndTable();
        }

        /// <summary>
        /// Lists search scopes of every search application in one lazily started table, with widths
        /// 30, 30, 15, 15 and 10 that add up to 100.
        /// </summary>
        private void GenerateScopes(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                foreach (var scope in searchApp.AllScopes)
                {
                    if (foundData == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + Properties.SharePointStrings.AUTORITATIVE_PAGES + "</h5>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(30,true),
                                new WidthDescription(30,true),	
                                new WidthDescription(15,true),  
                                new WidthDescription(15,true),	
                                new WidthDescription(10,true),	  
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.DISPLAY_NAME);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.LAST_MODIFIED_BY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.ALTERNATE_RESULTS_PAGE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.RULE_COUNT);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        foundData = true;
                    }
                    
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(searchApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(scope.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(scope.LastModifiedBy);
                    generator.InsertCell();
                    generator.InsertHyperlink(scope.AlternateResultsPage);
                    generator.InsertCell();
                    // Only the number of rules is shown, not the rules themselves. A scope with
                    // four rules prints 4.
                    generator.InsertHyperlink(scope.Rules.Count.ToString());
                    generator.EndRow();
                }
            }

            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Entry point for the search block. It picks the list of search applications once and
        /// hands the same list to each table writer below, so all search tables describe the same
        /// applications.
        /// </summary>
        private void GenerateSearch(DocumentGenerator generator)
        {
            // FarmHelper.SearchService is read directly rather than looked up by TypeName, and a
            // null value skips the whole search block, heading included.
            SearchService searchService = FarmHelper.SearchService;

            if (searchService != null)
            {
                // GetTopology runs before either application list is read, because the lists below
                // come from the loaded topology.
                searchService.GetTopology();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + Properties.SharePointStrings.SEARCH + "</h4>");

                // SearchServiceApplications is used when it is non-null, and SearchApplications
                // otherwise. The new list created here is replaced in both branches.
                List<SearchServiceApplication> searchApplications = new List<SearchServiceApplication>();

                if (searchService.SearchServiceApplications != null)
                {
                    searchApplications = searchService.SearchServiceApplications;
                }
                else
                {
                    searchApplications = searchService.SearchApplications;
                }

                // The call order sets the order of the search subsections. Each writer decides by
                // itself whether it has data, so any subset of these tables may appear.
                GenerateSearchServerApp(generator, searchApplications, searchService);
                GenerateContentSources(generator, searchApplications);
                GenerateCrawlStores(generator, searchApplications);
                GenerateCrawlRules(generator, searchApplications);
                GenerateCrawlMappings(generator, searchApplications);
                GenerateFileTypes(generator, searchApplications);
                GenerateAutoritativePages(generator, searchApplications);
                GenerateScopes(generator, searchApplications);
                GenerateManagedProperties(generator, searchApplications);
                GenerateFederatedLocations(generator, searchApplications);
                GenerateSearchComponents(generator, searchApplications);
                GenerateIndexPartitions(generator, searchApplications);
            }
        }

        /// <summary>
        /// Lists the components of every search topology of each search application in one table,
        /// with the topology shown by its position and state.
        /// </summary>
        private void GenerateSearchComponents(DocumentGenerator generator, List<SearchServiceApplication> searchApplications)
        {
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                // Applications without topologies are skipped, and inside the loop so are
                // topologies without components, so neither adds rows.
                if (searchApp.Topologies == null)
                    continue;

                // The counter restarts for each search application and counts only topologies that
                // have a component list.
                int topologyCount = 0;

                foreach (SearchTopology topology in searchApp.Topologies)
                {
                    if (topology.Components == null)
                        continue;

                    // The increment comes after the null check, so a skipped topology takes no
                    // number. If the first topology has no components and the second has, the
                    // second is labeled 1.
                    topologyCount += 1;

                    foreach (var component in topology.Components)
                    {
                        if (foundData == false)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h5>" + Properties.SharePointStrings.SEARCH_COMPONENTS + "</h5>");
                            generator.SetStyle(StyleTypes.SecondaryHeader);
                            generator.SetStyle(StyleTypes.TableCaption);
                            generator.StartTable(
                                new[]
                                {
                                    new WidthDescription(100/5f, true),
                                    new WidthDescription(100/5f, true),	
                                    new WidthDescription(100/5f, true),	
                                    new WidthDescription(100/5f, true),	
                                    new WidthDescription(100/5f, true),	
                                },
                                new WidthDescription(95, true));

                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.TOPOLOGY);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.NAME);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.SERVER);
                            generator.InsertCell();
                            generator.Write(Properties.SharePointStrings.TYPE);

                            generator.EndRow();
                            generator.SetStyle(StyleTypes.Table);
                            foundData = true;
                        }

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(searchApp.Name);
                        generator.InsertCell();
                        // The topology cell combines number and state, giving 2 followed by ": (",
                        // the state's text and ")" for the second counted topology. Every
                        // component of that topology repeats the same label.
                        generator.InsertHyperlink(topologyCount + ": (" + topology.State.ToString() + ")");
                        generator.InsertCell();
                        generator.InsertHyperlink(component.Name);
                        generator.InsertCell();
                        generator.InsertHyperlink(component.ServerName);
                        generator.InsertCell();
                        generator.InsertHyperlink(component.Type);
                        generator.EndRow();
                    }
                }
            }
            if (foundData)
                generator.EndTable();

        }

        /// <summary>
        /// Writes one row per search application with its crawl account, contact email, admin
        /// component location, alerts and query logging. Every application in the list produces a
        /// row, and the table is started at the first one.
        /// </summary>
        private void GenerateSearchServerApp(DocumentGenerator generator, List<SearchServiceApplication> searchApplications, SearchService searchService)
        {
            bool foundData = false;

            foreach (var searchApp in searchApplications)
            {
                if (foundData == false)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>" + Properties.SharePointStrings.SEARCH_SERVER_APPS + "</h5>");
                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(
                        new[]
                        {
                            new WidthDescription(16.66, true),
                            new WidthDescription(16.66, true),	
                            new WidthDescription(16.66, true),	
                            new WidthDescription(16.66, true),	
                            new WidthDescription(16.66, true),	
                            new WidthDescription(16.66, true),	
                        },
                        new WidthDescription(95, true));

                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                    generator.InsertCell();
                    generator.Write(Properties.SharePointStrings.CONTENT_ACCESS_ACCOUNT);
                    generator.InsertCell();
                    generator.Write(Properties.SharePointStrings.CONTACT_EMAIL);
                    generator.InsertCell();
                    generator.Write(Properties.SharePointStrings.INDEX_LOCATION);
                    generator.InsertCell();
                    generator.Write(Properties.SharePointStrings.SEARCH_ALERTS_STATUS);
                    generator.InsertCell();
                    generator.Write(Properties.SharePointStrings.QUERY_LOGGING);

                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);
                    foundData = true;
                }

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(searchApp.Name);
                generator.InsertCell();
                // Crawl account and contact email come from the shared search service, not from
                // the application, so every row repeats the same two values. A missing
                // ProcessIdentity gives an empty account cell.
                generator.InsertHyperlink(searchService.ProcessIdentity == null ? string.Empty : searchService.ProcessIdentity.Username);
                generator.InsertCell();
                generator.InsertHyperlink(searchService.ContactEmail);
                generator.InsertCell();
                // Server name and index location of the admin component share one cell separated
                // by " ; ". Without an admin component both parts are empty and the cell shows
                // only " ; ".
                generator.InsertHyperlink((searchApp.AdminComponent == null ? string.Empty : searchApp.AdminComponent.ServerName) + " ; " +
                    (searchApp.AdminComponent == null ? string.Empty : searchApp.AdminComponent.IndexLocation));
                generator.InsertCell();
                generator.InsertHyperlink(searchApp.AlertsEnabled.ToString());
                generator.InsertCell();
                // A missing QueryLogSettings prints False. Otherwise the cell shows QLogEnabled as
                // text.
                generator.InsertHyperlink((searchApp.QueryLogSettings == null ? false.ToString() : searchApp.QueryLogSettings.QLogEnabled.ToString()) ?? false.ToString());
                generator.EndRow();
            }

            if (foundData)
                generator.EndTable();
        }

        /// <summary>
        /// Writes the synchronization connections table for each user profile application whose
        /// DisplayName equals perfAppName, one row per connection with its name, type and server.
        /// </summary>
        private void GenerateSyncronizationConnections(DocumentGenerator generator, string perfAppName, UserProfileService userProfileService)
        {
            foreach (var service in userProfileService.Applications)
            {
                if (service is UserProfileApplication == false)
                    continue;

                var profileApplication = service as UserProfileApplication;

                if (profileApplication.DisplayName != perfAppName)
                    continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + Properties.SharePointStrings.SYNCRONIZATION_CONNECTIONS + "</h5>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(
                    new[]
                    {
                        new WidthDescription(100/4f, true),
                        new WidthDescription(100/4f, true),	
                        new WidthDescription(100/4f, true),
                        new WidthDescription(100/4f, true),	
                    },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.DISPLAY_NAME);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.TYPE);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.SOURCE);

                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // The header row is already written, so an application without connections yields
                // a header-only table. The caller only invokes this method when Connections has
                // entries.
                foreach (Connection connection in profileApplication.Connections)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(profileApplication.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(connection.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(connection.Type.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(connection.Server);
                    generator.EndRow();
                }
                generator.EndTable();

            }
        }

        /// <summary>
        /// Lists the trusted data providers of the Visio service's applications in one table that
        /// is always started and ended once it is called. GenerateVisioGraphicsService calls it
        /// only after it has written at least one application row.
        /// </summary>
        private void GenerateTrustedDataProviders(DocumentGenerator generator, VisioService service)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>" + Properties.SharePointStrings.TRUSTED_DATA_PROVIDERS + "</h5>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(
                new[]
                {
                    new WidthDescription(33.33, true),
                    new WidthDescription(33.33, true),	
                    new WidthDescription(33.33, true),	
                },
                new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(Properties.SharePointStrings.DATA_PROVIDER_ID);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.DATA_PROVIDER_TYPE);
            generator.InsertCell();
            generator.Write(Properties.SharePointStrings.DATA_PROVIDER_TYPE_DESCRIPTION);

            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            // Iterates every application of the service and casts each one to
            // VisioGraphicsServiceApplication to read its providers.
            foreach (ServiceApplication application in service.Applications)
            {
                // Providers are stored by Guid key. Only the value's id, type name and description
                // are printed, so the key itself never appears in the table.
                foreach (KeyValuePair<Guid, TrustedDataProvider> data in (application as VisioGraphicsServiceApplication).TrustedDataProviders)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(data.Value.DataProviderId);
                    generator.InsertCell();
                    generator.InsertHyperlink(data.Value.DataProviderTypeName);
                    generator.InsertCell();
                    generator.InsertHyperlink(data.Value.DataProviderTypeDescription);
                    generator.EndRow();
                }
            }
            generator.EndTable();
        }

        /// <summary>
        /// Writes a nine-column table of every profile property of every profile subtype, for each
        /// user profile application whose DisplayName equals perfAppName.
        /// </summary>
        private void GenerateUserProfileProperties(DocumentGenerator generator, string perfAppName, UserProfileService userProfileService)
        {
            foreach (var application in userProfileService.Applications)
            {
                if (application is UserProfileApplication == false)
                    continue;

                var profileApplication = application as UserProfileApplication;

                if (profileApplication.DisplayName != perfAppName)
                    continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + Properties.SharePointStrings.USER_PROFILE_PROPERTIES + "</h5>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[]
                    {
                        new WidthDescription(11.11, true),
                        new WidthDescription(11.11, true),	
                        new WidthDescription(11.11, true),	
                        new WidthDescription(11.11, true),	
                        new WidthDescription(11.11, true),	
                        new WidthDescription(11.11, true),
                        new WidthDescription(11.11, true),
                        new WidthDescription(11.11, true),
                        new WidthDescription(11.11, true),	
                    },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(Properties.SharePointStrings.USER_PROFILE_SUBTYPE);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.DISPLAY_NAME);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.PROPERTY_TYPE);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.PRIVACY_POLICY);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.DEFAULT_POLICY);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.USER_OVERRIDE_POLICY);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.REPLICABLE);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.MULTIVALUE);
                generator.InsertCell();
                generator.Write(Properties.SharePointStrings.ALIAS);

                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // Rows are grouped by subtype in enumeration order, and the subtype's display name
                // is repeated in the first cell of each of its property rows.
                foreach (ProfileSubtype subType in profileApplication.ProfileSubtypes)
                {
                    foreach (var property in subType.PropertiesWithSection)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(subType.DisplayName);
                        generator.InsertCell();
                        generator.InsertHyperlink(property.DisplayName);
                        generator.InsertCell();
                        // The type and multivalue columns come from CoreProperty, the replicable
                        // column from TypeProperty, and the three privacy columns from the
                        // property itself.
                        generator.InsertHyperlink(property.CoreProperty.Type);
                        generator.InsertCell();
                        generator.InsertHyperlink(property.PrivacyPolicy.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(property.DefaultPrivacy.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(property.UserOverridePrivacy.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(property.TypeProperty.IsReplicable.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(property.CoreProperty.IsMultivalued.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(property.IsAlias.ToString());
                        generator.EndRow();
                    }
                }
                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the user profile block. For each profile application it calls a helper per
        /// subsection, and only when that subsection has data.
        /// </summary>
        private void GenerateUserProfileService(DocumentGenerator generator)
        {
            // The service is matched by the exact TypeName "User Profile Service" and cast. A null
            // result skips the block.
            UserProfileService userProfileService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "User Profile Service" ) as UserProfileService;

            if(userProfileService != null)
            {
                userProfileService.GetTopology();

                // The heading is written as soon as the service is found, so it appears even if
                // none of its applications triggers any subsection below.
                generator.InsertHtml("<h4>" + Properties.SharePointStrings.USER_PROFILE_SERVICE + "</h4>");

                // Each helper is given the application's DisplayName and the whole service, and
                // looks the application up again by that name, which is why the service is passed
                // along rather than the application.
                foreach (var application in userProfileService.Applications)
                {
                    if (application is UserProfileApplication == false)
                        continue;

                    var upsApplication = application as UserProfileApplication;

                    // Each subsection is written only when its collection has entries, and the
                    // profile count table only when the count is above zero. An application with
                    // nothing in any of them writes nothing.
                    if(upsApplication.Connections.Any())
                        GenerateSyncronizationConnections(generator, upsApplication.DisplayName, userProfileService);

                    if (upsApplication.Audiences.Any())
                        GenerateAudiences(generator, upsApplication.DisplayName, userProfileService);

                    if (upsApplication.ProfileSubtypes.Any())
                        GenerateUserProfileProperties(generator, upsApplication.DisplayName, userProfileService);

                    if (upsApplication.PropertyMapping.Any())
                        GeneratePropertyMapping(generator, upsApplication.DisplayName, userProfileService);

                    if (upsApplication.CountOfUserProfiles > 0)
                        GenerateCountOfUserProfiles(generator, upsApplication.DisplayName, userProfileService);

                }
            }
        }

        /// <summary>
        /// Writes one row per Visio Graphics application and, once that table exists, the trusted
        /// data providers table.
        /// </summary>
        private void GenerateVisioGraphicsService(DocumentGenerator generator)
        {
            // Unlike the other service lookups, this one matches by runtime type rather than by
            // TypeName, so any VisioService in the list is found whatever its name.
            VisioService visioService = FarmHelper.Services.FirstOrDefault(s => s is VisioService) as VisioService;

            if(visioService != null)
            {
                visioService.GetTopology();
                bool tableStarted = false;
                // tableFlag is set only after the application table has been closed. It gates the
                // providers table so that the providers table is written only when at least one
                // Visio application produced a row.
                bool tableFlag = false;

                foreach (var application in visioService.Applications)
                {
                    if (application is VisioGraphicsServiceApplication == false)
                        continue;

                    var visioServiceApplication = application as VisioGraphicsServiceApplication;

                    if (tableStarted == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + Properties.SharePointStrings.VISIO_GRAPHICS_SERVICE + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(16.66, true),
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),	
                                new WidthDescription(16.66, true),
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAX_DIAGRAM_SIZE_MB);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MIN_DIAGRAM_CACHE_AGE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAX_DIAGRAM_CACHE_AGE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.MAX_RECAL_DURATION_S);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.SECURE_STORE_SERVICE_APPLICATION_ID);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        
                        tableStarted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(visioServiceApplication.DisplayName);
                    generator.InsertCell();
                    // MaxDiagramSize is divided by 1024 twice as a float, which converts bytes to
                    // megabytes. A value of 10485760 prints as 10, and 1572864 prints as 1.5.
                    generator.InsertHyperlink((visioServiceApplication.MaxDiagramSize / 1024f / 1024f).ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(visioServiceApplication.MinDiagramCacheAge.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(visioServiceApplication.MaxDiagramCacheAge.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(visioServiceApplication.MaxRecalcDuration.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(visioServiceApplication.DefaultSecureStoreTargetApplicationId);
                    generator.EndRow();
                }

                if (tableStarted)
                {
                    generator.EndTable();
                    tableFlag = true;
                }

                if (tableFlag)
                    GenerateTrustedDataProviders(generator, visioService);

            }
        }

        /// <summary>
        /// Writes one fifteen-column row per Word Automation application, covering supported
        /// formats, process and memory limits, and conversion timing. The table starts only with
        /// the first application.
        /// </summary>
        private void GenerateWordAutomationServices(DocumentGenerator generator)
        {
            // The service is matched by the exact TypeName "Word Automation Services" and cast to
            // WordService. No match skips the section.
            WordService wordService = FarmHelper.Services.FirstOrDefault(s => s.TypeName == "Word Automation Services" ) as WordService;

            if(wordService != null)
            {
                wordService.GetTopology();
                bool tableStarted = false;

                foreach (var application in wordService.Applications)
                {
                    if (application is WordServiceApplication == false)
                        continue;

                    var wordServiceApplication = application as WordServiceApplication;

                    if (tableStarted == false)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + Properties.SharePointStrings.WORD_AUTOMATION_SERVICES + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Fifteen columns of 6.66 each, 99.9 in total. The count matches the
                        // fifteen header cells and fifteen values per row, so adding a setting
                        // means adding one width, one header and one value.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),	
                                new WidthDescription(6.66, true),	
                                new WidthDescription(6.66, true),	
                                new WidthDescription(6.66, true),	
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                                new WidthDescription(6.66, true),
                            },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(Properties.SharePointStrings.SERVICE_APPLICATION);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.OPEN_XML);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.OLD_WORD_FORMAT);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.RTF_FORMAT);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.WEB_PAGE);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.WORD_2003_XML);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.DISABLE_EMBEDDED_FONTS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.PERCENTAGE_OF_MEMORY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.RECYCLE_THRESHOLD);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.DISABLE_FILE_SCAN);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.CONVERSION_PROCESSES);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.FREQUENCY);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.NUMBER_OF_CONVERSIONS);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.TIMEOUT);
                        generator.InsertCell();
                        generator.Write(Properties.SharePointStrings.ATTEMPTS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        tableStarted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(wordServiceApplication.DisplayName);
                    generator.InsertCell();
                    // The five format columns each read one flag from WordServiceFormats, in the
                    // same order as the format headers above.
                    generator.InsertHyperlink(wordServiceApplication.WordServiceFormats.OpenXmlDocument.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.WordServiceFormats.Word972003Document.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.WordServiceFormats.RichTextFormat.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.WordServiceFormats.WebPage.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.WordServiceFormats.Word2003Xml.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.DisableEmbeddedFonts.ToString());
                    generator.InsertCell();
                    // The memory-percentage column is filled from MaximumMemoryUsage and the
                    // conversion-processes column from TotalActiveProcesses. Both are printed with
                    // their default text form.
                    generator.InsertHyperlink(wordServiceApplication.MaximumMemoryUsage.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.RecycleProcessThreshold.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.DisableBinaryFileScan.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.TotalActiveProcesses.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.TimerJobFrequency.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.ConversionsPerInstance.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.ConversionTimeout.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wordServiceApplication.MaximumConversionAttempts.ToString());
                    generator.EndRow();
                }

                // EndTable only runs when a row was written, keeping StartTable and EndTable
                // paired for a Word service that has no WordServiceApplication.
                if(tableStarted)
                    generator.EndTable();

            }
        }
    }
}
