/*
 * Reads metadata from a running SQL Server database, optionally together with other databases
 * built from the current session. LoadMetadata reloads the main Scripting source and builds a
 * separate Scripting source for each selected external database. It then parses them all together
 * through ParseServer. When external databases are selected, the result is narrowed to objects of
 * the current database plus any object that one of them depends on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelsaRen.Common.Core;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.Db.MsSqlDataSets;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Scripting;
using System.Data.SqlClient;

namespace SelsaRen.Common.DependencyExplorer.DataSources
{
    public class LiveDatabase : DataSource
    {
        public LiveDatabase(string connectionString)
        {
            var sqlConnection = new SqlConnection(connectionString);
            Scripting.Init(sqlConnection);
        }

        /// <summary>
        /// Works like the string constructor, but takes the connection string from the session and
        /// records a telemetry event.
        /// </summary>
        public LiveDatabase(MsSQLConnectionInfo session)
        {
            var sqlConnection = new SqlConnection(session.ConnectionString);
            Scripting.Init(sqlConnection);
            
            //Telemetry
            Telemetry.Instance.FeatureClick("Connection.SourceType", "LiveDatabase");
        }

        public override IList<ParsedObject> LoadMetadata()
        {
            AnalyzeProject project = DeContext.Instance.CurrentProject;
            // Previous sources are dropped and the main source is freed and reloaded, so repeated
            // calls start from fresh metadata instead of adding to old entries.
            Metadatas.Clear();
            Scripting.Free();
            Scripting.Reload();
            EnforceProgressBar.CheckForCanceledOperation();
            Metadatas.Add(Scripting);

            foreach (var database in project.SelectedExternalDatabases)
            {
                var externalDatabase =
                    new MsSQLConnectionInfo();
                // Each external database reuses the current session's settings, with only the
                // database name replaced.
                externalDatabase.CopyFrom(project.CurrentSession);
                externalDatabase.DatabaseName = database;
                var sqlConnection = new SqlConnection(externalDatabase.ConnectionString);
                var scripting = new Scripting.Scripting();
                scripting.Init(sqlConnection);
                scripting.Reload();
                EnforceProgressBar.CheckForCanceledOperation();
                Metadatas.Add(scripting);
            }
            var parsedObjects = ParseServer();

            // Objects and dependencies are matched by their ToString text. For example, a view in
            // the current database that depends on an object in an external database keeps that
            // object in the result, while the external database's other objects are dropped.
            if (project.SelectedExternalDatabases.Count > 0)
            {
                var externalDatabaseObjects = new List<string>();
                
                //get current database ParsedObjects
                var externalParsedObjects = parsedObjects.Where(x => x.DatabaseName.Equals(project.CurrentSession.DatabaseName)).ToArray();

                foreach (var item in externalParsedObjects)
                {
                    //add item depedencies
                    foreach (var itemDependency in item.Dependencies)
                        externalDatabaseObjects.Add(itemDependency.ToString());
                }
                //remove duplicate items
                externalDatabaseObjects = externalDatabaseObjects.Distinct().ToList();

                //display items belonging to current database and those that
                //that current database items depend on
                parsedObjects = parsedObjects.Where(x => x.DatabaseName.Equals(project.CurrentSession.DatabaseName) 
                || externalDatabaseObjects.Contains(x.ToString())).ToList();
            }

            return parsedObjects;
        }
    }
}
