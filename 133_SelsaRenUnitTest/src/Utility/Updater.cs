/*
 * Finds saved databases whose installed framework version is older than the newest version
 * available online. It loads the saved server layout, asks the controller for the testable
 * databases on each server, fetches the available versions, and keeps only databases older than
 * the first version listed. Any step that yields nothing logs a message and returns null, so a
 * caller gets null both on failure and when nothing needs updating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Utility
{
    public static class Updater
    {
        /// <summary>
        /// Supplied where a listener is required; it drops every debug message.
        /// </summary>
        private class EmptyListener : IMessagesListener
        {
            public void Debug(string message)
            {
            }
        }

        public static List<DatabaseObjectWithVersion> GetUpdatableDatabases(IUnitTestExplorerLayout unitTestExplorerLayout,
            ITestsController controller, IWebDataProvider webData, IOptionsProvider provider, out string[] frameworkVersions)
        {
            var listener = new EmptyListener();
            // frameworkVersions stays null if loading or database discovery fails. Otherwise it is
            // set from the web provider, even when no database then needs updating.
            frameworkVersions = null;

            if (!unitTestExplorerLayout.Load(provider, listener))
            {
                LogHelper.LogWarning("Unable to load saved servers");
                return null;
            }

            var databases = SelectTestableDatabases(controller, unitTestExplorerLayout.Servers, listener);
            if (!databases.Any())
            {
                LogHelper.LogWarning("Saved tSQLt databases not found");
                return null;
            }

            frameworkVersions = webData.GetAvailableVersions();
            if (frameworkVersions == null || frameworkVersions.Length == 0)
            {
                LogHelper.LogWarning("Available framework versions is empty");
                return null;
            }

            // The versions come newest first.
            var updatableDatabases = SelectUpdatableDatabases(databases, frameworkVersions.First());
            if (!updatableDatabases.Any())
            {
                LogHelper.LogInformation("Updatable saved databases not found");
                return null;
            }

            return updatableDatabases;

        }

        private static List<DatabaseObjectWithVersion> SelectTestableDatabases(ITestsController controller,
            List<ServerRecord> servers, IMessagesListener listener)
        {
            var databases = new List<DatabaseObjectWithVersion>();

            // If no servers load, the empty list comes back at once.
            var serversObjects = controller.LoadServers(servers, listener);
            if (!serversObjects.Any())
            {
                return databases;
            }

            foreach (var serverObject in serversObjects)
            {
                // Databases from all servers are combined into one list in server order.
                databases.AddRange(controller.GetAllTestableDatabases(serverObject));
            }

            return databases;
        }

        /// <summary>
        /// A database is kept only when the newest version is strictly greater; for example, 2.1
        /// against 2.0.5 keeps it and 2.1 against 2.1 drops it. An unparsable newest version
        /// returns an empty list. An unparsable database version stops the scan and returns only
        /// the databases found before it.
        /// </summary>
        private static List<DatabaseObjectWithVersion> SelectUpdatableDatabases(List<DatabaseObjectWithVersion> databases, string frameworkVersion)
        {
            var updatableDatabases = new List<DatabaseObjectWithVersion>();
            Version frameworkVerObj;
            try
            {
                frameworkVerObj = new Version(frameworkVersion);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unable to parse new version", ex);
                return updatableDatabases;
            }

            foreach (var db in databases)
            {
                try
                {
                    var currentVersion = new Version(db.Version);
                    if (frameworkVerObj > currentVersion)
                    {
                        updatableDatabases.Add(db);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Unable to parse old version", ex);
                    return updatableDatabases;
                }
            }

            return updatableDatabases;
        }
    }
}
