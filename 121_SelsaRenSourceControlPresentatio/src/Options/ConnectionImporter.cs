/*
 * Imports shared database links from another options file and links the chosen ones in the current
 * session. LoadConnections reads the file and narrows its links in three stages: shared links,
 * links not yet linked locally, and links whose database a connected server lists. If a stage
 * leaves nothing, it stops the initializer, shows a message and returns an empty list.
 * LinkDatabases then handles a chosen list one link at a time: clone the repository, verify the
 * database, create framework objects, copy scripts, then save the link, removing the mapping when
 * linking fails after a clone. ParentForm is static and is replaced by each constructor call, so
 * every message uses the most recently passed form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.UI.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation.Options
{
    public class ConnectionImporter
    {
        /// <summary>
        /// Set only when all three filters leave at least one link. The early-exit paths return a
        /// new empty list and leave this property untouched, so it stays null or keeps a value from
        /// an earlier call.
        /// </summary>
        public LinkDatabaseInfoCollection Connections { get; private set; }

        private string OptionsFilePath { get; }

        public ConnectionImporter(string path, Form parentForm)
        {
            OptionsFilePath = path;
            ParentForm = parentForm;
        }

        /// <summary>
        /// Static and shared by all instances, so the static linking methods show their messages
        /// over whichever form the last constructed importer received.
        /// </summary>
        private static Form ParentForm { get; set; }
        /// <summary>
        /// Called after every successful link with no null check, so it must be assigned before
        /// LinkDatabases runs.
        /// </summary>
        public static Action UpdateDatabaseIcons { get; set; }

        public IEnumerable<LinkDatabaseInfo> LoadConnections()
        {
            try
            {
                // Only the LinksCollection of the deserialized file is used. It is kept apart from
                // NewApplicationOptions.Instance, which holds the links already present in this
                // session.
                var sharedOnly = GetSharedOnly(JsonExtensions.Deserialize<NewApplicationOptions>(StringExtensions.Read(OptionsFilePath)).Unsafe().LinksCollection);

                // The "?.Any() != true" form treats a null collection, null Links and an empty
                // list the same way, so each gets the same message and the same empty result.
                if (sharedOnly?.Links?.Any() != true)
                {
                    Initializer.Stop();
                    MetroMessage.Info(ParentForm, GUIStrings.IMPORT_CONNECTIONS_NO_SHARED);
                    return new List<LinkDatabaseInfo>();
                }

                var nonExistingOnly = GetNonExistingOnly(sharedOnly);

                if (nonExistingOnly?.Links?.Any() != true)
                {
                    Initializer.Stop();
                    MetroMessage.Info(ParentForm, GUIStrings.NO_NEW_SHARED_DATABASES_FOR_IMPORT);
                    return new List<LinkDatabaseInfo>();
                }

                var existingOnServerOnly = GetExistingOnServerOnly(nonExistingOnly);

                if (existingOnServerOnly?.Links?.Any() != true)
                {
                    Initializer.Stop();
                    MetroMessage.Info(ParentForm, GUIStrings.IMPORT_CONNECTION_NO_EXISTING_DB);
                    return new List<LinkDatabaseInfo>();
                }

                Connections = existingOnServerOnly;
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown, so the caller still receives it.
                AddinLogger.Instance.Exception(e);
                throw;
            }

            return Connections?.Links;
        }

        private static LinkDatabaseInfoCollection GetExistingOnServerOnly(LinkDatabaseInfoCollection nonExistingOnly)
        {
            // Each link is checked inside its own try, so one link that fails is logged and
            // skipped without losing the links after it.
            var existingOnServerOnly = new LinkDatabaseInfoCollection();

            foreach (var item in nonExistingOnly.Links)
            {
                try
                {
                    // A database counts as present if any connected server that has a framework
                    // database or is a cloud server lists it by name. If listing throws for a
                    // server, the error is logged and that server is skipped, so another server
                    // can still match.
                    if (CurrentSessionHelper.Instance.ConnectedSqlServers
                        .Where(con =>
                            con.HasFrameworkDatabase() || con.IsCloudServer())
                        .Select(c =>
                        {
                            try
                            {
                                return GetDatabases(c, item.DatabaseInfo.ServerAndDb.Database);
                            }
                            catch (Exception e)
                            {
                                AddinLogger.Instance.Exception(e);
                                return Enumerable.Empty<string>();
                            }
                        })
                        .Any(databases => databases.Contains(item.DatabaseInfo.ServerAndDb.Database)))
                    {
                        existingOnServerOnly.Add(item);
                    }
                }
                catch (Exception e)
                {
                    AddinLogger.Instance.Exception(e);
                }
            }

            return existingOnServerOnly;
        }

        /// <summary>
        /// Works on a copy so the caller's connection keeps its settings. Only for a cloud server
        /// does the copy target the requested database before the database list is fetched.
        /// </summary>
        public static IEnumerable<string> GetDatabases(MsSQLConnectionInfo connection, string databaseName)
        {
            var conInfo = new MsSQLConnectionInfo();

            conInfo.CopyFrom(connection);
            
            if(connection.IsCloudServer())
                conInfo.DatabaseName = databaseName;

            return DatabaseLayer.GetDatabaseList(conInfo.ConnectionString);
        }

        private static LinkDatabaseInfoCollection GetSharedOnly(LinkDatabaseInfoCollection links)
        {
            var shared = new LinkDatabaseInfoCollection();

            // A link counts as shared when it uses the default database model and has a
            // source-control protocol other than None. Either condition alone excludes it.
            foreach (var linkDatabaseInfo in links.Links
                .Where(i => i.DatabaseInfo.DatabaseModel == DatabaseModel.Default)
                .Where(s => s.SourceControlConnectionInfo.Protocol != SourceControlConnectionProtocol.None))
            {
                shared.Add(linkDatabaseInfo);
            }

            return shared;
        }

        private static LinkDatabaseInfoCollection GetNonExistingOnly(LinkDatabaseInfoCollection links)
        {
            var nonExisting = new LinkDatabaseInfoCollection();

            // A link is kept if at least one connected server has no local link for that database
            // under its name and passes FrameworkShared.IsAlreadyLinked for the database. The
            // check runs per server, so a database linked on one server can still qualify through
            // another.
            foreach (var item in links.Links
                .Where(item => CurrentSessionHelper.Instance.ConnectedSqlServers
                    .Any(server => !IsLinked(item, server.ServerName) &&
                        FrameworkShared.IsAlreadyLinked(server, item.DatabaseInfo.ServerAndDb.Database))))
            {
                nonExisting.Add(item);
            }

            return nonExisting;
        }

        private static bool IsLinked(LinkDatabaseInfo item, string server)
        {
            var database = item.DatabaseInfo.ServerAndDb.Database;

            // Server and database names are compared with string.Equals, which is ordinal and
            // case-sensitive, so "DB1" and "db1" count as different links.
            return NewApplicationOptions.Instance.LinksCollection.Links.Any(i =>
                i.DatabaseInfo.ServerAndDb.Server.Equals(server) &&
                i.DatabaseInfo.ServerAndDb.Database.Equals(database));
        }

        /// <summary>
        /// Uses the same matching rule as the private overload, but takes plain names instead of a
        /// link.
        /// </summary>
        public static bool IsLinked(string database, string server)
        {
            return NewApplicationOptions.Instance.LinksCollection.Links.Any(i =>
                i.DatabaseInfo.ServerAndDb.Server.Equals(server) &&
                i.DatabaseInfo.ServerAndDb.Database.Equals(database));
        }

        private static bool CloneRepository(SourceControlConnectionInfo connectionInfo)
        {
            try
            {
                // The local root is deleted first so the mapping and get-latest start from an
                // empty directory.
                IOHelper.DeleteDirectory(connectionInfo.LocalRootPath);

                // The && short-circuits, so GetLatest runs only after MapRepository succeeds. A
                // separate driver is obtained for each call.
                return SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.MapRepository()) &&
                       SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.GetLatest(true));
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
            }

            return false;
        }

        private static List<string> GetAllDatabases(string connectionString)
        {
            return DatabaseLayer.GetDatabaseList(connectionString);
        }

        public static bool LinkDatabases(List<LinkDatabaseInfo> databaseInfos, IProgressUpdate progress)
        {
            var linkedCount = 0;
            var failedDbNames = new List<string>();

            var featureSensor = new FeatureSensor("Forms.OptionsForm", "ImportConnections",
                    new Dictionary<string, string> { { "TotalDbNumber", databaseInfos.Count.ToString() } });

            // Links are processed one after another, and a failure on one link does not stop the
            // loop.
            foreach (var linkInfo in databaseInfos)
            {
                progress.StartStep(0);

                var connectionInfo = linkInfo.SourceControlConnectionInfo;

                var isCloned = CloneRepository(connectionInfo);

                var dbName = linkInfo.DatabaseInfo.ServerAndDb.Database;
                // When cloning fails, no mapping is undone here; the database is just recorded as
                // failed.
                if (!isCloned)
                {
                    AddinLogger.Instance.Warning("Linking failed for database " + dbName + " while mapping repository");
                    failedDbNames.Add(dbName);
                    continue;
                }
                if (!TryToLink(linkInfo))
                {
                    AddinLogger.Instance.Warning("Linking failed for database " + dbName + " while creating framework objects");
                    // The clone succeeded but linking did not, so the repository mapping is
                    // removed before the database is recorded as failed.
                    UndoMappingRepository(connectionInfo);
                    failedDbNames.Add(dbName);
                    continue;
                }
                UpdateDatabaseIcons();
                linkedCount++;
            }

            ShowLinkingResultMessage(linkedCount > 0, failedDbNames);

            // Failures are counted as total minus successes. For example, 5 links with 3 linked
            // gives 2 failed and a false result, and an empty list gives 0 failed and true.
            var faildLinksNumber = databaseInfos.Count - linkedCount;
            featureSensor.AddData(new Dictionary<string, string> 
                { { "SucceedLinksCount", linkedCount.ToString() }, 
                  { "FailedLinksCount", faildLinksNumber.ToString() } });

            return faildLinksNumber == 0;
        }

        private static bool ServerAndDatabaseExist(LinkDatabaseInfo linkInfo)
        {
            // Checks against the link's own CurrentSession copy rather than the connected servers.
            // As in GetDatabases, a cloud connection is pointed at the target database first.
            var currentSession = new MsSQLConnectionInfo();
            currentSession.CopyFrom(linkInfo.DatabaseInfo.CurrentSession);

            var databaseName = linkInfo.DatabaseInfo.ServerAndDb.Database;

            if(currentSession.IsCloudServer())
                currentSession.DatabaseName = databaseName;

            var allDatabases = GetAllDatabases(currentSession.BuildConnectionString());
            return (allDatabases.Contains(databaseName));
        }

        private static void ShowLinkingResultMessage(bool hasLinkedDatabases, IReadOnlyCollection<string> failed)
        {
            // Three outcomes: nothing failed and something was linked; some failed and some were
            // linked; nothing was linked. The last case also covers an empty input list, which
            // ends in the warning branch.
            var allLinkedOk = !failed.Any() && hasLinkedDatabases;
            var someDBsHasNotFramwork = failed.Any() && hasLinkedDatabases;

            if (allLinkedOk)
            {
                MetroMessage.Info(ParentForm, GUIStrings.CONNECTIONS_IMPORTED_SUCCESSFULLY);
            }
            else if (someDBsHasNotFramwork)
            {
                // The failed names are joined with ", ", e.g. "Sales, Hr", and inserted into the
                // resource format string.
                var failedDatabase = failed.ToDelimitedString(", ");
                MetroMessage.Info(ParentForm, string.Format(GUIStrings.CONNECTIONS_NOT_IMPORTED, failedDatabase));
            }
            else
            {
                MetroMessage.Warning(ParentForm, GUIStrings.CONNECTIONS_FOR_ALL_DBS_IMPORTED);
            }
        }

        private static bool TryToLink(LinkDatabaseInfo linkDatabaseInfo)
        {
            if (linkDatabaseInfo == null) return false;

            // Steps run in order and the first false return stops the rest. The link is added and
            // saved only after framework creation and script copying both succeed, so a failure
            // never persists a partial link.
            if (!ServerAndDatabaseExist(linkDatabaseInfo)) return false;

            if (!PresentationLayer.CreateSQLFramework(linkDatabaseInfo, ParentForm)) return false;

            if (!PresentationLayer.CopyFilesToDatabaseScripts(linkDatabaseInfo)) return false;
            
            NewApplicationOptions.Instance.LinksCollection.AddLink(linkDatabaseInfo);

            NewApplicationOptions.Instance.Save();
            
            return true;
        }

        private static void UndoMappingRepository(SourceControlConnectionInfo connectionInfo)
        {
            try
            {
                // Removes the mapping first and then unmaps the repository. An exception from
                // either step is logged as a warning message only and is not rethrown.
                SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.RemoveMapping());
                SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.UnmapRepository());
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Warning(e.Message);
            }
        }
    }
}
