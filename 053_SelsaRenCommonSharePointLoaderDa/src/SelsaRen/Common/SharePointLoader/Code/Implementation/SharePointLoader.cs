/*
 * Reads the local SharePoint farm's object model and copies what it finds into metadata classes.
 * It covers databases, the farm, feature definitions, services and their instances, site
 * collections, webs, solutions and language packs, web applications, servers, diagnostics
 * providers and timer jobs. Each public method starts from a null result or an empty list and
 * reaches the SharePoint object through SPFarm.Local, SPWebService.ContentService or
 * AdministrationService, SPWebApplication.Lookup or a newly opened SPSite. It then wraps the
 * object, directly or through DatabaseHelper and ServiceHelper, logs, and returns. No exception
 * leaves these methods: each one is caught, logged through the static Logger, and whatever was
 * built so far is returned. The only shared state is the static Logger configuration, which the
 * constructor sets before any method can log.
 */
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Diagnostics;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Code.Interfaces;
using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;

namespace SelsaRen.Common.SharePointLoader.Code.Implementation
{
    /// <summary>
    /// Holds no fields, so every call queries SharePoint afresh and one instance can serve any
    /// number of calls. Single-object lookups return null both when nothing matches and when an
    /// exception was caught, so only the log tells those cases apart. List methods never return
    /// null, though a list may be partial.
    /// </summary>
    public class SharePointLoader : ISharePointLoader
    {
        #region Constructor

        /// <summary>
        /// The default constructor
        /// </summary>
        public SharePointLoader()
        {
	    // Logging is set up on construction because Logger's settings are static: each new
	    // SharePointLoader writes them again, and they then apply to every Logger caller in the
	    // process.
	    InitLogging();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes logging
        /// </summary>
        void InitLogging()
        {
            // LocalApplicationData resolves per user, so the log lands under the profile of the
            // account that runs the process. Path.Combine appends the backslash-separated tail as
            // one relative path.
            Logger.LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen\\SharePointLoader\\Log");
            Logger.LogFileName = "SharePointLoader.log";
            // 52428800 is 50 × 1024 × 1024; it is handed to the Logger as its size cap with no
            // further handling here.
            Logger.MaxLogSize = 52428800;
            Logger.Level = LoggingLevel.Debug;
        }

        #endregion

        #region ISharePointLoader members
       
        /// <summary>
        /// Load a SPdatabase
        /// </summary>
        /// <param name="Id">SPdatabase ID</param>
        /// <returns></returns>
        public DatabaseMetadata GetDatabase(Guid Id)
        {
            // Stays null unless a matching database is found, so "not found" and a caught
            // exception both yield null.
            DatabaseMetadata spDb = null;

            try
            {
                #region SPFarm

                var farm = SPFarm.Local;

                // Every farm service is visited, but only SPDatabaseService entries are searched;
                // other services are skipped without looking at their instances.
                foreach (var service in farm.Services)
                {
                    #region SPDatabaseService

                    if (service is SPDatabaseService)
                    {
                        foreach (var instance in service.Instances)
                        {
                            // The direct cast requires every instance of a database service to be
                            // an SPDatabaseServiceInstance. The Guid indexer gives null when this
                            // instance does not hold the database, and the search then moves on to
                            // the next instance.
                            var spDatabase = ((SPDatabaseServiceInstance)instance).Databases[Id];

                            if (spDatabase != null)
                            {
                                Logger.Info("SPDatabase {0} was succesfully loaded.", Id);

                                spDb = DatabaseHelper.ResolveDatabase(spDatabase);

                                // Returns on the first hit, so later services and instances are
                                // not scanned and the "not found" message below is skipped.
                                return spDb;
                            }
                        }
                    }

                    #endregion
                }

                #endregion

                // Reached only after every instance of every database service has been checked
                // without a match.
                Logger.Info("SPDatabase {0} was not found.", Id);
            }
            catch (Exception aex)
            {
                // Any exception ends up here with this fixed text, followed by the full exception.
                // That includes a failed cast or a throwing ResolveDatabase. spDb is still null at
                // this point because it is assigned and returned together.
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(aex);
            }

            return spDb;
        }

        /// <summary>
        /// Load a SPdatabase
        /// </summary>
        /// <param name="databaseName">SPdatabase name</param>
        /// <returns></returns>
        public DatabaseMetadata GetDatabase(string databaseName)
        {
            // Null unless a database with a matching name is found; failure and "not found" both
            // return null.
            DatabaseMetadata spDb = null;

            try
            {
                #region SPFarm

                var farm = SPFarm.Local;

                foreach (var service in farm.Services)
                {
                    #region SPDatabaseService

                    if (service is SPDatabaseService)
                    {
                        foreach (var instance in service.Instances)
                        {
                            // Databases are enumerated one by one instead of indexed, because the
                            // match is by name rather than by ID.
                            foreach (SPDatabase spDatabase in ((SPDatabaseServiceInstance)instance).Databases)
                            {
                                // The comparison is culture-invariant and case-insensitive, so
                                // "Content_DB" and "content_db" find the same database. A null
                                // databaseName makes Equals return false for every entry, which
                                // logs "not found" and returns null.
                                if (spDatabase.Name.Equals(databaseName, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Logger.Info("SPDatabase {0} was succesfully loaded.", databaseName);

                                    spDb = DatabaseHelper.ResolveDatabase(spDatabase);

                                    // First match wins: if two databases share a name that differs
                                    // only in case, the one met earlier in service and instance
                                    // order is returned.
                                    return spDb;
                                }
                            }
                        }
                    }

                    #endregion
                }

                #endregion

                Logger.Info("SPDatabase {0} was not found.", databaseName);
            }
            catch (Exception aex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(aex);
            }

            return spDb;
        }

        /// <summary>
        /// Returns all databases
        /// </summary>
        /// <returns></returns>
        public List<DatabaseMetadata> GetDatabases()
        {
            // Created before the try so the caller always gets a list. An exception mid-scan
            // returns the databases resolved before it, with nothing marking the list as
            // incomplete.
            var spDbsList = new List<DatabaseMetadata>();

            try
            {
                foreach (var service in SPFarm.Local.Services)
                {
                    #region SPDatabaseService

                    if (service is SPDatabaseService)
                    {
                        foreach (var instance in service.Instances)
                        {
                            // Every database of every instance of each database service is
                            // resolved through DatabaseHelper and added in enumeration order.
                            foreach (SPDatabase spDatabase in ((SPDatabaseServiceInstance)instance).Databases)
                            {
                                spDbsList.Add(DatabaseHelper.ResolveDatabase(spDatabase));
                            }
                        }
                    }

                    #endregion
                }

                // Logged once the loops finish, also when the farm has no database service and the
                // list is empty.
                Logger.Info("SPDatabases objects were succesfully loaded.");
            }
            catch (Exception aex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(aex);
            }

            return spDbsList;
        }

        /// <summary>
        /// Load SPFarm
        /// </summary>
        /// <returns></returns>
        public FarmMetadata GetFarm()
        {
            // Null is returned both when SPFarm.Local yields no farm and when an exception is
            // thrown; only the second case also logs exception details.
            FarmMetadata farmData = null;

            try
            {
                SPFarm farm = SPFarm.Local;

                if (farm != null)
                {
                    Logger.Info("SPFarm object was succesfully loaded.");

                    // Built from the live SPFarm object after the success message. If the
                    // FarmMetadata constructor throws, farmData stays null and the catch logs the
                    // error after the "loaded" line.
                    farmData = new FarmMetadata(farm);
                }
                else
                {
                    Logger.Error("SharePoint not installed on this machine.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return farmData;
        }

        /// <summary>
        /// Check if SharePoint is installed on the machine.
        /// </summary>
        /// <returns>True if SharePoint farm is detected, otherwise false.</returns>
        public bool IsSharePointInstalled()
        {
            // Starts false and becomes true only when SPFarm.Local returns a non-null farm without
            // throwing.
            var isSharePointInstalled = false;

            try
            {
                var spFarm = SPFarm.Local;

                // Only the presence of a farm object is tested; no service, server or database is
                // touched.
                if ((spFarm != null))
                {
                    Logger.Info("SharePoint Farm was successfully detected!");

                    isSharePointInstalled = true;
                }
                else
                {
                    Logger.Error("SharePoint not installed on this machine.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return isSharePointInstalled;
        }

        /// <summary>
        /// Load a SPFeatureDefinition
        /// </summary>
        /// <param name="id">SPFeatureDefinition ID</param>
        /// <returns></returns>
        public FeatureDefinitionMetadata GetFeatureDefinition(Guid id)
        {
            FeatureDefinitionMetadata featureDefData = null;

            try
            {
                // Looks up the farm-wide FeatureDefinitions collection by Guid; a null result
                // means no definition with that ID at farm scope.
                SPFeatureDefinition featureDef = SPFarm.Local.FeatureDefinitions[id];

                if (featureDef != null)
                {
                    // The success message comes after construction, so a throwing
                    // FeatureDefinitionMetadata constructor leaves the result null and logs only
                    // the error.
                    featureDefData = new FeatureDefinitionMetadata(featureDef);

                    Logger.Info("SPFeatureDefinition {0} was succesfully loaded.", id);
                }
                else
                {
                    Logger.Info("SPFeatureDefinition {0} was not found.", id);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return featureDefData;
        }

        /// <summary>
        /// Load a SPFeatureDefinition
        /// </summary>
        /// <param name="displayName">SPFeatureDefinition display name</param>
        /// <returns></returns>
        public FeatureDefinitionMetadata GetFeatureDefinition(string displayName)
        {
            FeatureDefinitionMetadata featureDefData = null;

            try
            {
                // Same farm collection, indexed by display name; the null check below covers a
                // name with no definition. How names are compared is left to the SharePoint
                // indexer.
                SPFeatureDefinition featureDef = SPFarm.Local.FeatureDefinitions[displayName];

                if (featureDef != null)
                {
                    featureDefData = new FeatureDefinitionMetadata(featureDef);

                    Logger.Info("SPFeatureDefinition {0} was succesfully loaded.", displayName);
                }
                else
                {
                    Logger.Info("SPFeatureDefinition {0} was not found.", displayName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return featureDefData;
        }

        /// <summary>
        /// Returns all SPFeatureDefinition
        /// </summary>
        /// <returns></returns>
        public List<FeatureDefinitionMetadata> GetFeatureDefinitions()
        {
            var list = new List<FeatureDefinitionMetadata>();

            try
            {
                // Wraps each farm feature definition in turn; an exception mid-loop returns the
                // definitions wrapped so far.
                foreach (var defFeature in SPFarm.Local.FeatureDefinitions)
                {
                    list.Add(new FeatureDefinitionMetadata(defFeature));
                }

                Logger.Info("SPFeatureDefinition objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Load a SPService
        /// </summary>
        /// <param name="id">SPService ID</param>
        /// <returns></returns>
        public ServiceMetadata GetService(Guid id)
        {
            ServiceMetadata srvData = null;

            try
            {
                // Looks up a single farm service by Guid; a null result is logged as not found.
                var serv = SPFarm.Local.Services[id];

                if (serv != null)
                {
                    // Logged before ResolveService runs, so if resolution throws, the log shows
                    // "loaded" followed by the error, and null is returned.
                    Logger.Info("SPService {0} was succesfully loaded.", id);

                    // ServiceHelper.ResolveService decides which metadata object stands for this
                    // service.
                    srvData = ServiceHelper.ResolveService(serv);
                }
                else
                {
                    Logger.Info("SPService {0} was not found.", id);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return srvData;
        }

        /// <summary>
        /// Returns all SPService instances
        /// </summary>
        /// <param name="id">SPService ID</param>
        /// <returns></returns>
        public List<ServiceInstanceMetadata> GetServiceInstances(Guid id)
        {
            // Empty, not null, when the service is missing or an exception occurs, so callers
            // cannot tell those cases from a service with no instances.
            var instances = new List<ServiceInstanceMetadata>();

            try
            {
                var serv = SPFarm.Local.Services[id];

                if (serv != null)
                {
                    // Each instance goes through ServiceHelper.ResolveServiceInstance. If one
                    // throws, the loop stops and the instances resolved before it are returned.
                    foreach (var inst in serv.Instances)
                    {
                        instances.Add(ServiceHelper.ResolveServiceInstance(inst));
                    }

                    Logger.Info("Service Instance for SPService {0} were succesfully loaded.", id);
                }
                else
                {
                    Logger.Info("SPService {0} was not found.", id);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return instances;
        }

        /// <summary>
        /// Returns all SPService instances
        /// </summary>
        /// <param name="serviceTypeName">SPService type name</param>
        /// <returns></returns>
        public List<ServiceInstanceMetadata> GetServiceInstances(string serviceTypeName)
        {
            var instances = new List<ServiceInstanceMetadata>();

            try
            {
                // Every service is tested rather than stopping at the first match, so the
                // instances of all services with a matching name are merged into one list, in farm
                // enumeration order.
                foreach (var serv in SPFarm.Local.Services)
                {
                    // Starts from the SharePoint TypeName. It is replaced below when
                    // ServiceTypes.UserFriendlyServiceNames has an entry for the service's full
                    // CLR type name.
                    var name = serv.TypeName;

                    var servTypeFullName = serv.GetType().FullName;

                    // For a mapped service only the friendly name can match, and its TypeName no
                    // longer does. For example, if a service type maps to "Search", a call with
                    // "Search" returns its instances while a call with its TypeName returns none.
                    if (ServiceTypes.UserFriendlyServiceNames.ContainsKey(servTypeFullName))
                    {
                        name = ServiceTypes.UserFriendlyServiceNames[servTypeFullName];
                    }

                    // string.Equals(string) is ordinal and case-sensitive, so the caller must pass
                    // the exact spelling; a null serviceTypeName matches nothing.
                    if (name.Equals(serviceTypeName))
                    {
                        foreach (var inst in serv.Instances)
                        {
                            instances.Add(ServiceHelper.ResolveServiceInstance(inst));
                        }
                    }
                }

                // Logged after the loop even when no service matched and the list is empty.
                Logger.Info("Service Instance for SPService {0} were succesfully loaded.", serviceTypeName);
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return instances;
        }

        /// <summary>
        /// Returns all SPService
        /// </summary>
        /// <returns></returns>
        public List<ServiceMetadata> GetServices()
        {
            var list = new List<ServiceMetadata>();

            try
            {
                // Each farm service is converted through ServiceHelper.ResolveService with no
                // filtering, in farm enumeration order.
                foreach (var serv in SPFarm.Local.Services)
                {
                    list.Add(ServiceHelper.ResolveService(serv));
                }

                Logger.Info("SPService objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Returns all services for a given type
        /// </summary>
        /// <param name="type">SPService type name</param>
        /// <returns></returns>
        public List<ServiceMetadata> GetServicesByType(string type)
        {
            var list = new List<ServiceMetadata>();

            try
            {
                foreach (var service in SPFarm.Local.Services)
                {
                    // Compares the raw TypeName with no friendly-name mapping, unlike
                    // GetServiceInstances(string), so the two methods can need different strings
                    // for the same service. The comparison is ordinal and case-sensitive.
                    if (service.TypeName.Equals(type))
                    {
                        list.Add(ServiceHelper.ResolveService(service));
                    }
                }

                Logger.Info("SPService objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Load a SPSite
        /// </summary>
        /// <param name="id">SPSite ID</param>
        /// <returns></returns>
        public SiteMetadata GetSite(Guid id)
        {
            SiteMetadata site = null;

            try
            {
                // SiteMetadata is built while the site is still open, and the using block disposes
                // the SPSite right after, including when the constructor throws.
                using (var spSite = new SPSite(id))
                {
                    site = new SiteMetadata(spSite);
                }

                // Reached only when both opening the site and building its metadata succeeded.
                Logger.Info("SPSite {0} was successfully loaded.", id);
            }
            catch (Exception ex)
            {
                // Unlike the farm lookups, this logs the site ID that could not be loaded; site
                // stays null.
                Logger.Error("Can not get SPSite {0}", id);
                Logger.Exception(ex);
            }

            return site;
        }

        /// <summary>
        /// Load a SPSite
        /// </summary>
        /// <param name="url">SPSite URL</param>
        /// <returns></returns>
        public SiteMetadata GetSite(string url)
        {
            SiteMetadata site = null;

            try
            {
                // A URL that SPSite cannot open makes the constructor throw, so no null check is
                // needed. The failure goes to the catch, and null is returned.
                using (var spSite = new SPSite(url))
                {
                    site = new SiteMetadata(spSite);
                }

                Logger.Info("SPSite {0} was successfully loaded.", url);
            }
            catch (Exception ex)
            {
                Logger.Error("Can not get SPSite {0}", url);
                Logger.Exception(ex);
            }

            return site;
        }

        /// <summary>
        /// Load the SPSite objects of a web application
        /// </summary>
        /// <param name="webAppUrl">WebApp URL</param>
        /// <returns></returns>
        public List<SiteMetadata> GetSites(Uri webAppUrl)
        {
            var sites = new List<SiteMetadata>();

            try
            {
                // Lookup maps the URL to the web application that serves it, so a site URL inside
                // that application also works as input.
                var spWebApp = SPWebApplication.Lookup(webAppUrl);

                // Lookup may return null for an unknown URL; the resulting exception is caught and
                // the list comes back empty, not partial. Each enumerated site is disposed once
                // its metadata is built, as in the name- and ID-based overloads.
                foreach (SPSite spSite in spWebApp.Sites)
                {
                    sites.Add(new SiteMetadata(spSite));

                    spSite.Dispose();
                }
            }
            catch (Exception ex)
            {
                // This overload logs no success message, unlike the name and ID overloads.
                Logger.Error("Can not get SPSite object for WebApp {0}", webAppUrl);
                Logger.Exception(ex);
            }

            return sites;
        }

        /// <summary>
        /// Load the SPSite objects of a web application
        /// </summary>
        /// <param name="webAppName">WebApp name</param>
        /// <returns></returns>
        public List<SiteMetadata> GetSites(string webAppName)
        {
            var sites = new List<SiteMetadata>();

            try
            {
                // Only content-service web applications are looked up by this name. A name with no
                // match leaves an empty list and writes no log entry at all.
                var spwebApp = SPWebService.ContentService.WebApplications[webAppName];

                if (spwebApp != null)
                {
                    // Each SPSite from the Sites collection is disposed as soon as its metadata is
                    // built, so at most one site is open at a time.
                    foreach (SPSite spSite in spwebApp.Sites)
                    {
                        sites.Add(new SiteMetadata(spSite));

                        spSite.Dispose();
                    }

                    Logger.Info("All SPSite objects for SPWebApplication {0} was succesfully loaded.", webAppName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return sites;
        }

        /// <summary>
        /// Load the SPSite objects of a web application
        /// </summary>
        /// <param name="webAppId">WebApp ID</param>
        /// <returns></returns>
        public List<SiteMetadata> GetSites(Guid webAppId)
        {
            var sites = new List<SiteMetadata>();

            try
            {
                // Same as the name overload but indexed by ID: an unknown ID gives an empty list
                // and no log entry.
                var spwebApp = SPWebService.ContentService.WebApplications[webAppId];

                if (spwebApp != null)
                {
                    foreach (SPSite spSite in spwebApp.Sites)
                    {
                        // Metadata is taken before Dispose, which releases the site right after
                        // this step.
                        sites.Add(new SiteMetadata(spSite));

                        spSite.Dispose();
                    }

                    Logger.Info("All SPSite objects for SPWebApplication {0} was succesfully loaded.", webAppId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return sites;
        }

        /// <summary>
        /// Returns all SPSite
        /// </summary>
        /// <returns></returns>
        public List<SiteMetadata> GetSites()
        {
            var sites = new List<SiteMetadata>();

            try
            {
                // Content web applications are read first, then administration ones, so every
                // content site precedes the administration sites in the result.
                foreach (SPWebApplication spWebApp in SPWebService.ContentService.WebApplications)
                {
                    foreach (SPSite spSite in spWebApp.Sites)
                    {
                        sites.Add(new SiteMetadata(spSite));

                        spSite.Dispose();
                    }
                }

                // The administration service's web applications are enumerated separately because
                // they are not in ContentService.WebApplications.
                foreach (SPWebApplication spWebApp in SPWebService.AdministrationService.WebApplications)
                {
                    foreach (SPSite spSite in spWebApp.Sites)
                    {
                        sites.Add(new SiteMetadata(spSite));

                        spSite.Dispose();
                    }
                }

                // If an exception interrupts either loop, the sites gathered up to that point are
                // still returned, without this message.
                Logger.Info("All SPSite objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return sites;
        }

        /// <summary>
        /// Load a SPSolution
        /// </summary>
        /// <param name="id">SPSolution ID</param>
        /// <returns></returns>
        public SolutionMetadata GetSolution(Guid id)
        {
            SolutionMetadata solution = null;

            try
            {
                // Looks up the farm's Solutions collection by Guid; a missing solution gives null
                // with an info-level entry, not an error.
                var spSolution = SPFarm.Local.Solutions[id];

                if (spSolution != null)
                {
                    solution = new SolutionMetadata(spSolution);

                    Logger.Info("SPSolution {0} was succesfully loaded.", id);
                }
                else
                {
                    Logger.Info("SPSolution {0} was not found.", id);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return solution;
        }

        /// <summary>
        /// Load a SPSolution
        /// </summary>
        /// <param name="solutionName">SPSolution name</param>
        /// <returns></returns>
        public SolutionMetadata GetSolution(string solutionName)
        {
            SolutionMetadata solution = null;

            try
            {
                // Same collection indexed by solution name; a missing name gives null and a "not
                // found" entry.
                var spSolution = SPFarm.Local.Solutions[solutionName];

                if (spSolution != null)
                {
                    solution = new SolutionMetadata(spSolution);

                    Logger.Info("SPSolution {0} was succesfully loaded.", solutionName);
                }
                else
                {
                    Logger.Info("SPSolution {0} was not found.", solutionName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return solution;
        }

        /// <summary>
        /// Returns all SPSolution language packages
        /// </summary>
        /// <param name="solutionId">SPSolution ID</param>
        /// <returns></returns>
        public List<SolutionLanguagePack> GetSolutionLanguagePacks(Guid solutionId)
        {
            var packages = new List<SolutionLanguagePack>();

            try
            {
                // The language packs belong to the solution found here; a missing solution returns
                // an empty list, the same as a solution with no packs.
                var solution = SPFarm.Local.Solutions[solutionId];

                if (solution != null)
                {
                    // Each language pack is wrapped in SolutionLanguagePack in collection order; a
                    // throwing constructor stops the loop and keeps the packs before it.
                    foreach (var spsp in solution.LanguagePacks)
                    {
                        packages.Add(new SolutionLanguagePack(spsp));
                    }

                    Logger.Info("Language Pack for SPSolution {0} were succesfully loaded.", solutionId);
                }
                else
                {
                    Logger.Info("SPSolution {0} was not found.", solutionId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return packages;
        }

        /// <summary>
        /// Returns all SPSolution language packages
        /// </summary>
        /// <param name="solutionName">SPSolution name</param>
        /// <returns></returns>
        public List<SolutionLanguagePack> GetSolutionLanguagePacks(string solutionName)
        {
            var packages = new List<SolutionLanguagePack>();

            try
            {
                // Same as the Guid overload, but the solution is found by name.
                var solution = SPFarm.Local.Solutions[solutionName];

                if (solution != null)
                {
                    foreach (var spsp in solution.LanguagePacks)
                    {
                        packages.Add(new SolutionLanguagePack(spsp));
                    }

                    Logger.Info("Language Pack for SPSolution {0} were succesfully loaded.", solutionName);
                }
                else
                {
                    Logger.Info("SPSolution {0} was not found.", solutionName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return packages;
        }


        /// <summary>
        /// Returns all SPSolution
        /// </summary>
        /// <returns></returns>
        public List<SolutionMetadata> GetSolutions()
        {
            var list = new List<SolutionMetadata>();

            try
            {
                // Wraps every farm solution; an exception mid-loop returns the solutions wrapped
                // before it.
                foreach (var solution in SPFarm.Local.Solutions)
                {
                    list.Add(new SolutionMetadata(solution));
                }

                Logger.Info("SPSolution objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Load a SPWeb
        /// </summary>
        /// <param name="webUrl">SPWeb URL</param>
        /// <returns></returns>
        public WebMetadata GetWeb(string webUrl)
        {
            WebMetadata web = null;

            try
            {
                // OpenWeb() without arguments opens the web that the URL given to SPSite points
                // at, so a subsite URL yields that subsite. The nested using blocks dispose the
                // web first, then the site.
                using (var spSite = new SPSite(webUrl))
                {
                    using (var spWeb = spSite.OpenWeb())
                    {
                        web = new WebMetadata(spWeb);
                    }
                }

                Logger.Info("SPWeb {0} was successfully loaded.", webUrl);
            }
            catch (Exception ex)
            {
                Logger.Error("Can not get SPWeb {0}", webUrl);
                Logger.Exception(ex);
            }

            return web;
        }

        /// <summary>
        /// Load a SPWeb
        /// </summary>
        /// <param name="siteId">SPSite ID</param>
        /// <param name="webId">SPWeb ID</param>
        /// <returns></returns>
        public WebMetadata GetWeb(Guid siteId, Guid webId)
        {
            WebMetadata web = null;

            try
            {
                using (var spSite = new SPSite(siteId))
                {
                    // OpenWeb(Guid) finds the web by ID within this site collection only; the web
                    // and then the site are disposed when the block ends.
                    using (var spWeb = spSite.OpenWeb(webId))
                    {
                        web = new WebMetadata(spWeb);
                    }
                }

                Logger.Info("SPWeb {0} inside SPSite {1} was successfully loaded.", webId, siteId);
            }
            catch (Exception ex)
            {
                Logger.Error("Can not get SPWeb {0} inside SPSite {1}", webId, siteId);
                Logger.Exception(ex);
            }

            return web;
        }

        /// <summary>
        /// Load a SPWeb
        /// </summary>
        /// <param name="siteId">SPSite ID</param>
        /// <param name="webRelativeUrl">SPWeb relative URL</param>
        /// <returns></returns>
        public WebMetadata GetWeb(Guid siteId, string webRelativeUrl)
        {
            WebMetadata web = null;

            try
            {
                using (var spSite = new SPSite(siteId))
                {
                    // The relative URL is resolved by OpenWeb against this site collection; an
                    // invalid one throws, and null is returned.
                    using (var spWeb = spSite.OpenWeb(webRelativeUrl))
                    {
                        web = new WebMetadata(spWeb);
                    }
                }

                Logger.Info("SPWeb {0} inside SPSite {1} was successfully loaded.", webRelativeUrl, siteId);
            }
            catch (Exception ex)
            {
                Logger.Error("Can not get SPWeb {0} inside SPSite {1}", webRelativeUrl, siteId);
                Logger.Exception(ex);
            }

            return web;
        }

        /// <summary>
        /// Returns all SPWebs
        /// </summary>
        /// <param name="siteUrl">SPSite url</param>
        /// <returns></returns>
        public List<WebMetadata> GetWebs(string siteUrl)
        {
            var webs = new List<WebMetadata>();

            try
            {
                using (var spSite = new SPSite(siteUrl))
                {
                    // AllWebs covers the webs of the whole site collection. Each SPWeb is disposed
                    // inside the loop right after conversion, while the site itself is disposed by
                    // the using block.
                    foreach (SPWeb spWeb in spSite.AllWebs)
                    {
                        webs.Add(new WebMetadata(spWeb));

                        spWeb.Dispose();
                    }
                }

                Logger.Info("SPWeb objects inside SpSite {0} was successfully loaded.", siteUrl);
            }
            catch (Exception ex)
            {
                Logger.Error("Can not get SPWeb objects inside SpSite {0}", siteUrl);
                Logger.Exception(ex);
            }

            return webs;
        }

        /// <summary>
        /// Returns all SPWebs
        /// </summary>
        /// <param name="siteId">SPSite ID</param>
        /// <returns></returns>
        public List<WebMetadata> GetWebs(Guid siteId)
        {
            var webs = new List<WebMetadata>();

            try
            {
                // Same as the URL overload, but the site collection is opened by ID.
                using (var spSite = new SPSite(siteId))
                {
                    foreach (SPWeb spWeb in spSite.AllWebs)
                    {
                        webs.Add(new WebMetadata(spWeb));

                        spWeb.Dispose();
                    }
                }

                Logger.Info("SPWeb objects inside SpSite {0} was successfully loaded.", siteId);
            }
            catch (Exception ex)
            {
                Logger.Error("Can not get SPWeb objects inside SpSite {0}", siteId);
                Logger.Exception(ex);
            }

            return webs;
        }

        /// <summary>
        /// Load SPWebApplication
        /// </summary>
        /// <param name="id">SPWeb application ID</param>
        /// <returns></returns>
        public WebApplicationMetadata GetWebApplication(Guid id)
        {
            WebApplicationMetadata webAppData = null;

            try
            {
                // Only web applications of the content service are searched by this ID.
                SPWebApplication webApp = SPWebService.ContentService.WebApplications[id];

                if (webApp != null)
                {
                    // An SPAdministrationWebApplication is wrapped in the derived
                    // AdministrationWebApplicationMetadata. The declared return type stays the
                    // base class, so callers can test the runtime type.
                    if (webApp is SPAdministrationWebApplication)
                    {
                        webAppData = new AdministrationWebApplicationMetadata(webApp);
                    }
                    else
                    {
                        webAppData = new WebApplicationMetadata(webApp);
                    }

                    Logger.Info("SPWebApplication {0} was succesfully loaded.", id);

                    // The early return and the final return give the same value; returning here
                    // only ends the method after the success log.
                    return webAppData;
                }
                else
                {
                    Logger.Info("SPWebApplication {0} was not found.", id);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return webAppData;
        }

        /// <summary>
        /// Load SPWebApplication
        /// </summary>
        /// <param name="webApplicationUrl">SPWeb application URL</param>
        /// <returns></returns>
        public WebApplicationMetadata GetWebApplication(Uri webApplicationUrl)
        {
            WebApplicationMetadata webAppData = null;

            try
            {
                // Lookup resolves the web application from a URL; a null result is logged as not
                // found and null is returned.
                SPWebApplication webApp = SPWebApplication.Lookup(webApplicationUrl);

                if (webApp != null)
                {
                    // The type check lets a URL that resolves to the administration web
                    // application come back as AdministrationWebApplicationMetadata.
                    if (webApp is SPAdministrationWebApplication)
                    {
                        webAppData = new AdministrationWebApplicationMetadata(webApp);
                    }
                    else
                    {
                        webAppData = new WebApplicationMetadata(webApp);
                    }

                    Logger.Info("SPWebApplication {0} was succesfully loaded.", webApplicationUrl);

                    return webAppData;
                }
                else
                {
                    Logger.Info("SPWebApplication {0} was not found.", webApplicationUrl);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return webAppData;
        }

        /// <summary>
        /// Load SPWebApplication
        /// </summary>
        /// <param name="webApplicationName">SPWeb application name</param>
        /// <returns></returns>
        public WebApplicationMetadata GetWebApplication(string webApplicationName)
        {
            WebApplicationMetadata webAppData = null;

            try
            {
                // Looked up by name in the content service's collection; a match is wrapped in the
                // base WebApplicationMetadata.
                SPWebApplication webApp = SPWebService.ContentService.WebApplications[webApplicationName];

                if (webApp != null)
                {
                    webAppData = new WebApplicationMetadata(webApp);

                    Logger.Info("SPWebApplication {0} was succesfully loaded.", webApplicationName);

                    return webAppData;
                }
                else
                {
                    Logger.Info("SPWebApplication {0} was not found.", webApplicationName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return webAppData;
        }

        /// <summary>
        /// Returns all SPWebApplication
        /// </summary>
        /// <returns></returns>
        public List<WebApplicationMetadata> GetWebApplications()
        {
            var list = new List<WebApplicationMetadata>();

            try
            {
                // Content web applications are wrapped as the base metadata type and listed before
                // any administration ones.
                foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
                {
                    list.Add(new WebApplicationMetadata(webApp));
                }

                // Every administration-service web application is wrapped as
                // AdministrationWebApplicationMetadata and stored in the same base-typed list.
                foreach (SPWebApplication webApp in SPWebService.AdministrationService.WebApplications)
                {
                    list.Add(new AdministrationWebApplicationMetadata(webApp));
                }

                Logger.Info("SPWebApplicationa were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Returns all SPWebApplication
        /// </summary>
        /// <param name="webServiceId">Web service ID</param>
        /// <returns></returns>
        public List<WebApplicationMetadata> GetWebApplications(Guid webServiceId)
        {
            var list = new List<WebApplicationMetadata>();

            try
            {
                // The given ID is compared with each web service's own ID. Matching ContentService
                // returns its applications, matching AdministrationService returns the
                // administration ones, and any other ID returns an empty list with no log entry.
                if (SPWebService.ContentService.Id == webServiceId)
                {
                    foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
                    {
                        list.Add(new WebApplicationMetadata(webApp));
                    }
                }

                if (SPWebService.AdministrationService.Id == webServiceId)
                {
                    foreach (SPWebApplication webApp in SPWebService.AdministrationService.WebApplications)
                    {
                        list.Add(new AdministrationWebApplicationMetadata(webApp));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Load SPServer
        /// </summary>
        /// <param name="id">SPServer ID</param>
        /// <returns></returns>
        public ServerMetadata GetServer(Guid id)
        {
            ServerMetadata serverData = null;

            try
            {
                // Looks up a farm server by Guid; a missing server gives null and an info-level
                // entry.
                SPServer srv = SPFarm.Local.Servers[id];

                if (srv != null)
                {
                    Logger.Info("SPServer {0} was succesfully loaded.", id);

                    serverData = new ServerMetadata(srv);
                }
                else
                {
                    Logger.Info("SPServer {0} was not found.", id);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return serverData;
        }

        /// <summary>
        /// Load SPServer
        /// </summary>
        /// <param name="serverName">SPServer name</param>
        /// <returns></returns>
        public ServerMetadata GetServer(string serverName)
        {
            ServerMetadata serverData = null;

            try
            {
                // Same server lookup by name; a missing name gives null and a "not found" entry.
                SPServer srv = SPFarm.Local.Servers[serverName];

                if (srv != null)
                {
                    Logger.Info("SPServer {0} was succesfully loaded.", serverName);

                    serverData = new ServerMetadata(srv);
                }
                else
                {
                    Logger.Info("SPServer {0} was not found.", serverName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return serverData;
        }

        /// <summary>
        /// Returns all servers in SharePoint farm
        /// </summary>
        /// <returns></returns>
        public List<ServerMetadata> GetServers()
        {
            var list = new List<ServerMetadata>();

            try
            {
                // Wraps every farm server; a throwing ServerMetadata constructor stops the loop
                // and keeps the servers wrapped before it.
                foreach (SPServer srv in SPFarm.Local.Servers)
                {
                    list.Add(new ServerMetadata(srv));
                }

                Logger.Info("SPServer objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Load SPDiagnosticsProvider
        /// </summary>
        /// <param name="id">SPDiagnosticsProvider ID</param>
        /// <returns></returns>
        public DiagnosticsProvider GetDiagnosticsProvider(Guid id)
        {
            DiagnosticsProvider diagProv = null;

            try
            {
                // Looks up the farm's DiagnosticsProviders collection by Guid; a missing provider
                // gives null.
                SPDiagnosticsProvider diagProvObj = SPFarm.Local.DiagnosticsProviders[id];

                if (diagProvObj != null)
                {
                    diagProv = new DiagnosticsProvider(diagProvObj);

                    Logger.Info("SPDiagnosticsProvider {0} was succesfully loaded.", id);
                }
                else
                {
                    Logger.Info("SPDiagnosticsProvider {0} was not found.", id);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return diagProv;
        }

        /// <summary>
        /// Returns all SPDiagnosticsProvider
        /// </summary>
        /// <returns></returns>
        public List<DiagnosticsProvider> GetDiagnosticsProviders()
        {
            var list = new List<DiagnosticsProvider>();

            try
            {
                // Every farm diagnostics provider is wrapped in collection order; an exception
                // returns those wrapped so far.
                foreach (SPDiagnosticsProvider diagProvObj in SPFarm.Local.DiagnosticsProviders)
                {
                    list.Add(new DiagnosticsProvider(diagProvObj));
                }

                Logger.Info("SPDiagnosticsProvider objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        /// <summary>
        /// Load SPJobDefinition
        /// </summary>
        /// <param name="id">SPJobDefinition ID</param>
        /// <returns></returns>
        public JobDefinition GetTimerJob(Guid id)
        {
            // The job is searched in two places, in order: the job definitions of every farm
            // service, then those of every content web application. The first match ends the
            // search.
            JobDefinition jobDef = null;

            try
            {
                foreach (SPService service in SPFarm.Local.Services)
                {
                    // The Guid indexer gives null when this service does not own the job, and the
                    // loop then tries the next service.
                    var spJobDef = service.JobDefinitions[id];

                    if (spJobDef != null)
                    {
                        // A job that is an SPDiagnosticsProvider is wrapped in
                        // DiagnosticsProvider, which the JobDefinition variable accepts.
                        if (spJobDef is SPDiagnosticsProvider)
                        {
                            jobDef = new DiagnosticsProvider(spJobDef);
                        }
                        else
                        {
                            jobDef = new JobDefinition(spJobDef);
                        }

                        // Name is overwritten after construction with the owning service's
                        // TypeName, so the returned Name identifies the owner, not the job.
                        jobDef.Name = service.TypeName;

                        Logger.Info("SPJobDefinition {0} was succesfully loaded.", id);

                        return jobDef;
                    }
                }

                // Reached only when no service owns the job; only content-service web applications
                // are searched, not administration ones.
                foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
                {
                    var spJobDef = webApp.JobDefinitions[id];

                    if (spJobDef != null)
                    {
                        if (spJobDef is SPDiagnosticsProvider)
                        {
                            jobDef = new DiagnosticsProvider(spJobDef);
                        }
                        else
                        {
                            jobDef = new JobDefinition(spJobDef);
                        }

                        // For a job found on a web application, Name becomes that web
                        // application's Name.
                        jobDef.Name = webApp.Name;

                        Logger.Info("SPJobDefinition {0} was succesfully loaded.", id);

                        return jobDef;
                    }
                }

                // Logged only after both searches find nothing; jobDef is still null here.
                Logger.Info("SPJobDefinition {0} was not found.", id);
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return jobDef;
        }

        /// <summary>
        /// Returns all SPJobDefinitions
        /// </summary>
        /// <returns></returns>
        public List<JobDefinition> GetTimerJobs()
        {
            var list = new List<JobDefinition>();

            try
            {
                foreach (SPService service in SPFarm.Local.Services)
                {
                    // The object initializers set Name after the constructor runs, so every job
                    // owned by a service carries that service's TypeName.
                    foreach (var jobDef in service.JobDefinitions)
                    {
                        if (jobDef is SPDiagnosticsProvider)
                        {
                            list.Add(new DiagnosticsProvider(jobDef) { Name = service.TypeName });
                        }
                        else
                        {
                            list.Add(new JobDefinition(jobDef) { Name = service.TypeName });
                        }
                    }
                }

                foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
                {
                    // Jobs owned by content web applications are wrapped the same way, but their
                    // Name is left as the constructor sets it.
                    foreach (var spJobDef in webApp.JobDefinitions)
                    {
                        if (spJobDef is SPDiagnosticsProvider)
                        {
                            list.Add(new DiagnosticsProvider(spJobDef));
                        }
                        else
                        {
                            list.Add(new JobDefinition(spJobDef));
                        }
                    }
                }

                // Reached only when both loops complete; an exception instead returns the jobs
                // gathered so far, without this message.
                Logger.Info("SPJobDefinitions objects were succesfully loaded.");
            }
            catch (Exception ex)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(ex);
            }

            return list;
        }

        #endregion
    }
}
