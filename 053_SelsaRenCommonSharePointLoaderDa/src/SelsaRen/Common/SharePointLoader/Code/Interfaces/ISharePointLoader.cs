/*
 * Declares the read API a SharePoint loader offers: lookups of databases, servers, services and
 * their instances, sites, webs, web applications, solutions and language packs, diagnostics
 * providers, timer jobs and feature definitions. Most single-item lookups take a Guid id and many
 * also take a name or URL; plural methods return lists. GetFarm and IsSharePointInstalled cover
 * the farm as a whole.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Code.Interfaces
{
    public interface ISharePointLoader
    {
        DatabaseMetadata GetDatabase(Guid id);

        DatabaseMetadata GetDatabase(string databaseName);

        List<DatabaseMetadata> GetDatabases();

        FarmMetadata GetFarm();

        bool IsSharePointInstalled();

        ServerMetadata GetServer(Guid id);

        ServerMetadata GetServer(string serverName);

        List<ServerMetadata> GetServers();

        ServiceMetadata GetService(Guid id);

        /// <summary>
        /// Service instances can be requested by a service Guid or by a type name string.
        /// </summary>
        List<ServiceInstanceMetadata> GetServiceInstances(Guid id);

        List<ServiceInstanceMetadata> GetServiceInstances(string serviceTypeName);

        List<ServiceMetadata> GetServices();

        List<ServiceMetadata> GetServicesByType(string type);

        SiteMetadata GetSite(Guid id);

        SiteMetadata GetSite(string url);

        /// <summary>
        /// Site collections can be listed by web application URL, name or id, or across all web
        /// applications.
        /// </summary>
        List<SiteMetadata> GetSites(Uri webAppUrl);

        List<SiteMetadata> GetSites(string webAppName);

        List<SiteMetadata> GetSites(Guid webAppId);

        List<SiteMetadata> GetSites();

        SolutionMetadata GetSolution(Guid id);

        SolutionMetadata GetSolution(string solutionName);

        List<SolutionLanguagePack> GetSolutionLanguagePacks(Guid solutionId);

        List<SolutionLanguagePack> GetSolutionLanguagePacks(string solutionName);

        List<SolutionMetadata> GetSolutions();

        DiagnosticsProvider GetDiagnosticsProvider(Guid id);

        List<DiagnosticsProvider> GetDiagnosticsProviders();

        JobDefinition GetTimerJob(Guid id);

        List<JobDefinition> GetTimerJobs();

        WebMetadata GetWeb(string webUrl);

        /// <summary>
        /// A web is addressed by full URL, by site and web ids, or by site id plus a URL relative
        /// to that site.
        /// </summary>
        WebMetadata GetWeb(Guid siteId, Guid webId);

        WebMetadata GetWeb(Guid siteId, string webRelativeUrl);

        List<WebMetadata> GetWebs(string siteUrl);

        List<WebMetadata> GetWebs(Guid siteId);

        WebApplicationMetadata GetWebApplication(Guid id);

        WebApplicationMetadata GetWebApplication(Uri webApplicationUrl);

        WebApplicationMetadata GetWebApplication(string webApplicationName);

        List<WebApplicationMetadata> GetWebApplications();

        /// <summary>
        /// This overload takes the id of a web service and returns its web applications.
        /// </summary>
        List<WebApplicationMetadata> GetWebApplications(Guid webServiceId);

        //Administration.Features

        FeatureDefinitionMetadata GetFeatureDefinition(Guid id);

        FeatureDefinitionMetadata GetFeatureDefinition(string name);

        List<FeatureDefinitionMetadata> GetFeatureDefinitions();
    }
}
