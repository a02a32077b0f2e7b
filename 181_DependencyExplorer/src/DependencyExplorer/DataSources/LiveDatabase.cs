/*
 * Loads metadata from a live SQL Server database and from any external databases selected in the
 * current project, then parses them all together. When external databases are selected, the result
 * keeps every object of the main database and only those external objects that the main database's
 * objects depend on.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.Db;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using DependencyExplorer.Model;

namespace DependencyExplorer.DataSources
{
    public class LiveDatabase : DataSource
    {
        
        /// <summary>
        /// The connection only initialises the inherited Scripting. Constructing a SqlConnection
        /// does not open it.
        /// </summary>
        public LiveDatabase(string connectionString)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            Scripting.Init(connection);
        }
        public LiveDatabase(IDatabaseInfo session)
        {
            SqlConnection connection = new SqlConnection(session.ConnectionString);
            Scripting.Init(connection);
        }

        public override IList<ParsedObject> LoadMetadata()
        {
            
            AnalyzeProject currentProject = DeContext.Instance.CurrentProject;
            // Metadatas is cleared first so that repeated loads do not add sources a second time.
            // Also, the main Scripting is freed and reloaded to refresh its metadata.
            Metadatas.Clear();
            Scripting.Free();
            Scripting.Reload();
            UI.Dialogs.EnforceProgressBar.CheckForCanceledOperation();
            Metadatas.Add(Scripting);
            foreach (string item in currentProject.SelectedExternalDatabases)
            {
                // Each external database gets a copy of the current session with only DatabaseName
                // changed, and its own Scripting.
                CurrentSession externalSession = new CurrentSession(currentProject.CurrentSession) { DatabaseName = item };
                SqlConnection sqlCnctn = new SqlConnection(externalSession.ConnectionString);
                Scripting externalScripting = new Scripting();
                externalScripting.Init(sqlCnctn);                
                externalScripting.Reload();
                UI.Dialogs.EnforceProgressBar.CheckForCanceledOperation();
                Metadatas.Add(externalScripting);
            }
            // All sources are parsed together so that dependencies can cross database boundaries.
            IList<ParsedObject> parsedObjects = ParseServer();

            if (currentProject.SelectedExternalDatabases.Count > 0)
            {
                List<string> externalDatabaseObjects = new List<string>();

               
                // Example: the main database is A and A.View depends on B.Table. The text of that
                // dependency is collected, and B.Table is kept because its ToString text matches.
                // Other objects in B are dropped. Names are compared with case-sensitive Equals.
                foreach (ParsedObject parsedObject in parsedObjects.Where(x => x.DatabaseName.Equals(currentProject.CurrentSession.DatabaseName)).ToArray())
                {
                    foreach (Dependency dependency in parsedObject.Dependencies)
                    {
                        externalDatabaseObjects.Add(dependency.ToString());
                    }
                }
                externalDatabaseObjects = externalDatabaseObjects.Distinct().ToList();
                parsedObjects = parsedObjects.Where(x => x.DatabaseName.Equals(currentProject.CurrentSession.DatabaseName) || externalDatabaseObjects.Contains(x.ToString())).ToList();
            }


            return parsedObjects;
        }

    }
}
