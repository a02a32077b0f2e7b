/*
 * Wraps the shared telemetry singleton so that each call does something only while the app's
 * TelemetryOn option is set. The option is read again on every call. StartTelemetry initializes
 * the singleton and then starts it. FeatureEnter stores the id it gets back so that a later
 * FeatureExit can close that feature. SendData turns a documentation project into string
 * dictionaries: engine counts, plus database option and object-type selections when any live
 * database is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Objects;

namespace SelsaRen.Common.Documenter.Classes
{
    public static class DocAppTelemetry
    {
        /// <summary>
        /// Holds the id from the most recent FeatureEnter. Only one id is kept, so overlapping
        /// features overwrite it, and FeatureExit always closes the feature entered last.
        /// </summary>
        private static Guid s_guid;

        /// <summary>
        /// The engine counts are sent under "EnginesData". Building them may first send the
        /// database option and object configs as a side effect.
        /// </summary>
        public static void SendData(DocProject project)
        {
            if (DocAppOptions.Instance.TelemetryOn)
                Telemetry.Instance.Config("EnginesData", "SelectedEnginesData",
                    GetAdditionalEnginesData(project));
        }

        public static void FeatureClick(string categoryName, string featureName,
            Dictionary<string, string> additionalData = null)
        {
            if (DocAppOptions.Instance.TelemetryOn)
                Telemetry.Instance.FeatureClick(categoryName, featureName, additionalData);
        }

        public static void FeatureEnter(string categoryName, string featureName,
            Dictionary<string, string> additionalData = null)
        {
            if (DocAppOptions.Instance.TelemetryOn)
                s_guid = Telemetry.Instance.FeatureEnter(categoryName, featureName, additionalData);
        }

        /// <summary>
        /// categoryName and featureName are not passed on, so the exit is matched only by the
        /// stored id.
        /// </summary>
        public static void FeatureExit(string categoryName, string featureName,
            Dictionary<string, string> additionalData = null)
        {
            if (DocAppOptions.Instance.TelemetryOn)
                Telemetry.Instance.FeatureExit(s_guid, additionalData);
        }

        public static void StartTelemetry(bool isGui, string tier)
        {
            if (DocAppOptions.Instance.TelemetryOn)
            {
                // Initialize runs before Start, and both receive the app options instance.
                Telemetry.Instance.Initialize(tier, DocAppOptions.Instance);
                // Start receives the inverse of isGui, so a non-GUI run passes true.
                Telemetry.Instance.Start(!isGui);
            }
        }

        public static void StopTelemetry()
        {
            if (DocAppOptions.Instance.TelemetryOn)
                Telemetry.Instance.Stop();
        }

        private static Dictionary<string, string> GetAdditionalEnginesData(DocProject project)
        {
            // Two servers holding 3 and 4 databases give NumberOfDatabases "7".
            int numberOfLiveDatabases = 0;
            int checkedDatabasesInSsisDbCatalog = 0;
            foreach (var instance in project.Servers)
            {
                numberOfLiveDatabases += instance.Databases.Count();
            }
            // This sums the checked databases in each SSIS catalog package container rather than
            // counting the containers, so its key reports that total.
            foreach (var packageContainer in project.SsisDbCatalogPackages)
            {
                checkedDatabasesInSsisDbCatalog += packageContainer.Packages.CheckedDatabases.Count;
            }
            
            var enginesData = new Dictionary<string, string>
            {
                {"NumberOfDatabaseEngineServers", project.Servers.Count().ToString()},
                {"NumberOfServerEngineServers", project.SqlServers.Count().ToString()},
                {"NumberOfDatabases", numberOfLiveDatabases.ToString()},
                {"NumberOfSsasServers", project.SsasServers.Count().ToString()},
                {"NumberOfSsisServices", project.SsisServices.Count().ToString()},
                {"NumberOfSsisProjects", project.SsisProjects.Count().ToString()},
                {"NumberOfSsisPackagesFromSqlServer", project.SqlServerForPackages.Count().ToString()},
                {"NumberOfSsisDbCatalogPackages", checkedDatabasesInSsisDbCatalog.ToString()},
                {"NumberOfSsrsInstances", project.SsrsInstances.Count().ToString()},
                {"NumberOfTableauServerss", project.TableauServers.Count().ToString()},
                {"NumberOfSharePoint", project.SharePoint.Count().ToString()},
                {"SelectedOutputType", project.Options.OutputOptions.GetOutputFormat()}
            };

            // A nonzero database count means at least one server exists. That keeps the
            // Servers.First() calls in the option reader from throwing on an empty sequence. Both
            // configs are sent before the engine dictionary is returned and sent.
            if (numberOfLiveDatabases != 0)
            {
                Telemetry.Instance.Config("DatabaseOptions", "SelectedDatabaseOptions",
                    GetAdditionalDatabaseOptionsData(project));
                Telemetry.Instance.Config("DatabaseObjects", "SelectedDatabaseObjects",
                    GetAdditionalDatabaseObjectsData(project));
            }

            return enginesData;
        }
        
        /// <summary>
        /// Reads every option from the first server only, so settings on other servers are not
        /// reported. Values are the ToString text of each flag or number.
        /// </summary>
        private static Dictionary<string, string> GetAdditionalDatabaseOptionsData(DocProject project)
        {
            return new Dictionary<string, string>
            {
                {
                    "IncludeDatabaseSummaryInfo", project.Servers.First().CommonOptions.DbOptions.DbDetails.DatabaseSummaryInfo.ToString()
                },
                {
                    "IncludeSyntaxHighlighting", project.Servers.First().CommonOptions.DbOptions.PerformanceIntensive.SyntaxHighlighting.ToString()
                },
                {
                    "IncludeDDLScript", project.Servers.First().CommonOptions.DbOptions.PerformanceIntensive.Ddl.ToString()
                },
                {
                    "IncludeWordToc", project.Servers.First().CommonOptions.DbOptions.ShowWordToc.ToString()
                },
                {
                    "IncludeShowEmptySections", project.Servers.First().CommonOptions.ShowEmptySections.ToString()
                },
                {
                    "IncludeShowEmptyNodes", project.Servers.First().CommonOptions.ShowEmptyNodes.ToString()
                },
                {
                    "IncludeShowSrvNode", project.Servers.First().CommonOptions.ShowSrvNode.ToString()
                },
                {
                    "IncludeBookmarks", project.Servers.First().CommonOptions.DbOptions.PerformanceIntensive.Bookmarks.ToString()
                },
                {
                    "IncludeDependencies", project.Servers.First().CommonOptions.DbOptions.PerformanceIntensive.Dependencies.ToString()
                },
                {
                    "MaxChildrenDepthLevel", project.Servers.First().CommonOptions.DbOptions.MaxChildrenDepthLevel.ToString()
                }
            };
        }
        
        private static Dictionary<string, string> GetAdditionalDatabaseObjectsData(DocProject project)
        {
            var additionalData = new Dictionary<string, string>();
            // Dictionary.Add throws on a duplicate key, so each ObjectType may appear only once in
            // TypesForSelect. Each selection is reported as its Selected value's text.
            project.Options.DbObjectTypeSelection.IsAnalyzableType.TypesForSelect.ForEach(o =>
                additionalData.Add(o.ObjectType.ToString(), o.Selected.ToString()));
            
            return additionalData;
        }
    }
}
