/*
 * Builds, compares and links static table data for a source-controlled database. GenerateScript
 * drives a data comparison between the live database and a script folder, and either keeps the
 * resulting sync script or writes the compared rows back into the folder as "[Data].sql" files.
 * GetStaticDataDifferences regenerates those files, then calls CompareStaticDataFiles twice
 * (database folder against staged folder, repository against staged folder) and passes the
 * combined result through FilterStaticDataChanges. Linking state lives in the database info's
 * object collection, and SetStaticDataLinkedStatus saves the application options after toggling
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Data.DataStores;
using SelsaRen.DataDiff.Engine.ScriptFolder;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using Microsoft.Data.SqlClient;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    /// <summary>
    /// Stateless helpers; the only shared state they touch is the linked database info, the active
    /// project and the application options passed in or reached through singletons.
    /// </summary>
    public static class StaticDataHandler
    {
        /// <summary>
        /// Suffix (with its leading space) that separates a table name from its static data script
        /// name, e.g. "Country [Data]" becomes "Country" after Replace.
        /// </summary>
        private const string STATIC_DATA_FILENAME_EXTENSION = " [Data]";
        /// <summary>
        /// Search pattern for Directory.GetFiles, so it matches any file name ending in
        /// "[Data].sql" in every subfolder scanned.
        /// </summary>
        private const string STATIC_DATA_FILENAME_FILTER = "*[Data].sql";

        /// <summary>
        /// Runs a full data comparison for the given tables and returns the temporary script path.
        /// An alternative path takes precedence over IsSyncScript when choosing the script folder
        /// used as the second data source.
        /// </summary>
        public static string GenerateScript(LinkDatabaseInfo linkDatabaseInfo, List<SQLObject> sqlObjects,
            bool IsSyncScript = false, bool useAlternativePath = false, string alternativePath = null)
        {
            // With no objects there is nothing to compare, so callers get null instead of a path.
            if (!sqlObjects.Any())
            {
                return null;
            }

            // The data store cache is reset before the new comparison project is created.
            DataStoreCache.Reset();

            string syncPath = string.Empty;
            if (useAlternativePath)
            {
                syncPath = alternativePath;
            }
            else if (IsSyncScript)
            {
                syncPath = linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath;
            }
            else
            {
                syncPath = linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath;
            }

            string scriptPath = Path.Combine(IO.GetTempFolderSafe(), "SyncScript.sql");

            DataDiffProject dataDiff = new DataDiffProject();
            // This sets the source type on the globally active project, not on the local dataDiff
            // instance configured below.
            ProjectCoordinator.ActiveProject.Database2.DatabaseInfo.DataDiffSourceType =
                SelsaRen.DataDiff.Engine.DataDiffSourceType.SourceControl;

            // The live database side copies the current session, so the comparison reads whatever
            // connection that session points at.
            dataDiff.Database1.DatabaseInfo.CopyFrom(linkDatabaseInfo.DatabaseInfo.CurrentSession);
            dataDiff.Database2.DatabaseInfo.DataDiffSourceType =
                SelsaRen.DataDiff.Engine.DataDiffSourceType.SourceControl; dataDiff.Database2.DatabaseInfo.LocalScriptPath = syncPath;
            // The script folder info is initialised only after LocalScriptPath is set, because it
            // is built from that database info.
            dataDiff.Database2.ScriptFolderInfo.Init(dataDiff.Database2.DatabaseInfo);

            dataDiff.SynchronizationWizardOptions.SaveScript = true;
            dataDiff.Options.Batching = SelsaRen.DataDiff.Engine.Model.BatchingType.NoBatches;
            dataDiff.Options.DataComparison.CompareEqualRecords = true;
            dataDiff.Options.DataComparison.IgnoreBlob = false;
            dataDiff.Options.DataSynchronization.DisableChecks = false;
            dataDiff.Options.DataSynchronization.DisableFKs = false;
            dataDiff.Options.CommonOutputScript.SuppressComments = true;
            dataDiff.Options.CommonOutputScript.SuppressPrintStatements = true;
            dataDiff.Options.DataComparison.IgnoreGuid = false;
            dataDiff.Options.ScriptUseForDatabase = false;
            dataDiff.Options.DataSynchronization.DisableDDLTriggers = false;
            // A sync script compares from the folder toward the database; otherwise the database
            // is master and the folder is the target that receives the data.
            dataDiff.ComparisonDirection = IsSyncScript ? SelsaRen.DataDiff.Engine.Model.ComparisonDirection.FromTargetToMaster :
                SelsaRen.DataDiff.Engine.Model.ComparisonDirection.FromMasterToTarget;
            DataCatalog dc = dataDiff.Data as DataCatalog;
            dataDiff.RebuildCatalog();

            dataDiff.SynchronizationWizardOptions.ScriptPath = scriptPath;

            // Everything is unchecked first so that only tables matching the requested objects
            // take part in the comparison.
            dataDiff.Data.SetCheck(false);
            // A table matches when its schema equals the object's schema and its name equals the
            // table name the helper extracts from the object's static data file name.
            foreach (var o in dc.Tables.OfType<CatalogDataObject>().Where(o => sqlObjects.Any(a => a.Schema == o.Schema && SelsaRen.DataDiff.Engine.SourceControls.StaticDataHelper.GetTableNameFromStaticDataFileName(a.Name) == o.Name)))
            {
                o.CheckedForComparison = true;
            }

            dataDiff.Compare();

            // The synchronization script is written to the temp path in both modes.
            dc.Synchronize(scriptPath);

            // Outside sync mode the folder itself is updated: the project path is pointed at the
            // script folder, the folder is synchronized, and the temporary script is removed.
            if (!IsSyncScript)
            {
                dataDiff.DestinationDatabase.DatabaseInfo.ProjectPath =
                    dataDiff.DestinationDatabase.DatabaseInfo.LocalScriptPath;

                new ScriptFolderHelper(dataDiff.BuildScriptFolderAction(dataDiff.DestinationDatabase.DatabaseInfo,
                    dataDiff.MapDbTypeToFileName2), true, dataDiff).SynchronizeFolder(dataDiff.SynchronizeCompatibilityLevel);

                IOHelper.DeleteFile(scriptPath);
            }

            return scriptPath;
        }

        /// <summary>
        /// Returns the first key column of the table from information_schema.key_column_usage, or
        /// an empty string when the query yields no row or a null value.
        /// </summary>
        public static string GetPrimaryKey(string schema, string name, LinkDatabaseInfo linkDatabaseInfo)
        {
            string sql = "SELECT column_name FROM information_schema.key_column_usage WHERE TABLE_NAME = @name AND TABLE_SCHEMA = @schema";
            object result = null;
            using (SqlConnection conn = new SqlConnection(linkDatabaseInfo.DatabaseInfo.CurrentSession.ConnectionString))
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sql, conn))
                {
                    // Null schema or name are sent as empty strings, which simply match no table.
                    command.Parameters.AddWithValue("@name", name ?? string.Empty);
                    command.Parameters.AddWithValue("@schema", schema ?? string.Empty);
                    result = command.ExecuteScalar();
                }
            }
            // ExecuteScalar returns null for an empty result set, which the expression turns into
            // an empty string.
            return ((result == null) ? null : result.ToString()) ?? string.Empty;
        }

        /// <summary>
        /// Any exception during generation or comparison is swallowed and reported as no
        /// differences.
        /// </summary>
        public static List<ActionCenterObject> GetStaticDataDifferences(LinkDatabaseInfo linkDatabaseInfo)
        {
            try
            {
                // Regenerates the database-side static data files first so the comparisons below
                // see current table contents.
                GenerateScript(linkDatabaseInfo, linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection.GetStatic());

                List<string> databaseStaticDataFiles = GetStaticDataFiles(linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath);
                // The staged files under LocalPath are the common target for both comparisons.
                List<string> stagedTablesFiles = GetStaticDataFiles(linkDatabaseInfo.DatabaseInfo.LocalPath);
                List<string> sourceControlStaticDataFiles = GetStaticDataFiles(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath);

                // Local pass: database static data files against staged files, producing
                // AddedInDatabase, ChangedInDatabase and RemovedFromDatabase entries.
                List<ActionCenterObject> localDifferences = CompareStaticDataFiles(linkDatabaseInfo,
                    databaseStaticDataFiles, stagedTablesFiles, false);

                // Remote pass: repository files against staged files, producing the repository
                // variants of the same change types.
                List<ActionCenterObject> remoteDifferences = CompareStaticDataFiles(linkDatabaseInfo,
                    sourceControlStaticDataFiles, stagedTablesFiles, true);

                List<ActionCenterObject> differences = new List<ActionCenterObject>();

                // Remote differences are listed before local ones in the returned list.
                differences.AddRange(remoteDifferences);
                differences.AddRange(localDifferences);

                return FilterStaticDataChanges(differences, linkDatabaseInfo);
            }
            catch
            {
                return new List<ActionCenterObject>();
            }

        }

        /// <summary>
        /// True when the object has an entry in the database info's collection, regardless of its
        /// linked flag.
        /// </summary>
        public static bool IsTableForStaticDataAvailable(SQLObject sqlObject, LinkDatabaseInfo linkDatabaseInfo)
        {
            return linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject] != null;
        }

        /// <summary>
        /// Toggles each object: unlinked ones are linked and linked ones unlinked, so an object
        /// listed twice ends in its original state. Options are saved once after the loop.
        /// </summary>
        public static void SetStaticDataLinkedStatus(LinkDatabaseInfo linkDatabaseInfo, List<SQLObject> sqlObjects)
        {
            foreach (var sqlObject in sqlObjects)
            {
                if (!StaticDataLinked(linkDatabaseInfo, sqlObject))
                {
                    LinkStaticData(linkDatabaseInfo, sqlObject);
                }
                else
                {
                    UnlinkStaticData(linkDatabaseInfo, sqlObject);
                }
            }
            NewApplicationOptions.Instance.Save();
        }

        public static bool StaticDataLinked(LinkDatabaseInfo linkDatabaseInfo, SQLObject sqlObject)
        {
            // Checks for the entry before reading IsStaticDataLinked, so objects missing from the
            // collection count as not linked.
            return (linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject] != null && linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject].IsStaticDataLinked);
        }

        /// <summary>
        /// Expects the object to already have an entry in the collection, since the indexer result
        /// is used directly.
        /// </summary>
        public static void UnlinkStaticData(LinkDatabaseInfo linkDatabaseInfo, SQLObject sqlObject)
        {
            linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject].SetStaticData(false);
        }

        /// <summary>
        /// Two-way file comparison. Source files are matched to their expected staged path;
        /// unmatched ones are additions, matched ones with different content are changes, and
        /// staged files never matched are removals.
        /// </summary>
        private static List<ActionCenterObject> CompareStaticDataFiles(LinkDatabaseInfo linkDatabaseInfo,
            List<string> sourcePath, List<string> targetPath, bool isRemote)
        {
            List<ActionCenterObject> differencesData = new List<ActionCenterObject>();

            // Each target path maps to a SearchInfo whose Passed flag records that a source file
            // reached it; the keys come from directory listings, so they are unique.
            Dictionary<string, FileHandler.SearchInfo> expectedTargetWithSearchInfoValue = targetPath.ToDictionary(key => key,
                value => new FileHandler.SearchInfo(value));

            // Initial, look for new files or changed files (Source -> target direction)
            foreach (var path in sourcePath)
            {
                IO.GetObjectFromPath(path, out var type, out var schema, out var name);

                string filename = Path.GetFileName(path);
                // Maps the source file to where it should appear under the staged Tables folder,
                // which is the lookup key in the dictionary.
                var expectedTargetPath = FileHandler.GetPath(path, Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalPath, @"Tables"));

                //if file doesn't exist, we can assume it has been added or removed
                if (!expectedTargetWithSearchInfoValue.TryGetValue(expectedTargetPath, out var differentFileSearchInfo))
                {
                    // Files accepted by FilterObjects are excluded from the report.
                    if (!FileHandler.FilterObjects(path, linkDatabaseInfo.DatabaseInfo))
                    {
                        var action = FileHandler.GetActionType(isRemote ? SelsaRen.Common.SourceControl.Enums.ChangeType.AddedOnRepository : SelsaRen.Common.SourceControl.Enums.ChangeType.AddedInDatabase);

                        differencesData.Add(new ActionCenterObject
                        {
                            ChangeType = isRemote ? SelsaRen.Common.SourceControl.Enums.ChangeType.AddedOnRepository : SelsaRen.Common.SourceControl.Enums.ChangeType.AddedInDatabase,
                            EditedBy = "",
                            LocalScriptPath = expectedTargetPath,
                            RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, @"Tables\StaticData",
                                IO.GetNormalizedPath(filename)),
                            Name = name,
                            Schema = schema,
                            Type = type,
                            ActionType = action,
                            DatabaseColumn = SetStaticDataColumnValue(!isRemote, schema, name, path, linkDatabaseInfo, action),
                            SourceControlColumn = FileHandler.SetColumnValue(name, isRemote ? path : string.Empty)
                        });
                    }
                }
                else
                {
                    // Content differs: the staged file is read as the database side and the source
                    // file as the source control side.
                    if (!FileHandler.CompareScripts(IO.ReadFile(differentFileSearchInfo.FileName), IO.ReadFile(path)))
                    {

                        // A filtered file is marked as visited before skipping, otherwise the
                        // second pass would report it as removed.
                        if (FileHandler.FilterObjects(path, linkDatabaseInfo.DatabaseInfo))
                        {
                            differentFileSearchInfo.Passed = true;
                            continue;
                        }

                        differencesData.Add(new ActionCenterObject
                        {
                            ChangeType = isRemote ? SelsaRen.Common.SourceControl.Enums.ChangeType.ChangedOnRepository : SelsaRen.Common.SourceControl.Enums.ChangeType.ChangedInDatabase,
                            EditedBy = "",
                            LocalScriptPath = expectedTargetPath,
                            RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, @"Tables\StaticData",
                                IO.GetNormalizedPath(filename)),
                            Name = name,
                            Schema = schema,
                            Type = type,
                            ActionType = FileHandler.GetActionType(isRemote ? SelsaRen.Common.SourceControl.Enums.ChangeType.ChangedOnRepository : SelsaRen.Common.SourceControl.Enums.ChangeType.ChangedInDatabase),
                            DatabaseColumn = FileHandler.SetColumnValue(name, differentFileSearchInfo.FileName),
                            SourceControlColumn = FileHandler.SetColumnValue(name, path)
                        });
                    }

                    // Equal files are also marked as visited so they do not count as removals.
                    differentFileSearchInfo.Passed = true;
                }
            }

            // Other side, look for new or deleted files (target -> source direction) - what was deleted in the 1st search becomes added here and s.o.m
            differencesData.AddRange(expectedTargetWithSearchInfoValue.Values
                .Where(p => !p.Passed &&
                            !FileHandler.FilterObjects(p.FileName, linkDatabaseInfo.DatabaseInfo))
                .Select(o =>
            {
                IO.GetObjectFromPath(o.FileName, out var type, out var schema, out var name);

                string filename = Path.GetFileName(o.FileName);
                var action = FileHandler.GetActionType(isRemote ? SelsaRen.Common.SourceControl.Enums.ChangeType.RemovedFromDatabase : SelsaRen.Common.SourceControl.Enums.ChangeType.RemovedFromRepository);

                // Here LocalScriptPath is the staged file itself, since no source file exists for
                // it.
                return new ActionCenterObject
                {
                    ChangeType = isRemote ? SelsaRen.Common.SourceControl.Enums.ChangeType.RemovedFromRepository : SelsaRen.Common.SourceControl.Enums.ChangeType.RemovedFromDatabase,
                    EditedBy = "",
                    LocalScriptPath = o.FileName,
                    RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, @"Tables\StaticData", IO.GetNormalizedPath(filename)),
                    Name = name,
                    Schema = schema,
                    Type = type,
                    ActionType = action,
                    DatabaseColumn = SetStaticDataColumnValue(isRemote, schema, name, o.FileName, linkDatabaseInfo, action),
                    SourceControlColumn = FileHandler.SetColumnValue(name, isRemote ? string.Empty : o.FileName)
                };
            }));

            return differencesData;
        }

        /// <summary>
        /// Keeps an entry unless its table is both absent from the object collection and has no
        /// table script in the repository's Tables folder.
        /// </summary>
        private static List<ActionCenterObject> FilterStaticDataChanges(List<ActionCenterObject> differences, LinkDatabaseInfo linkDatabaseInfo)
        {
            bool databaseFileMissing = false;
            bool stagedFileMissing = false;

            List<ActionCenterObject> actionCenterObjects = new List<ActionCenterObject>();

            foreach (ActionCenterObject item in differences)
            {
                // The table object is rebuilt from the entry's name with the static data suffix
                // removed, e.g. "Country [Data]" becomes table "Country".
                SQLObject sqlObject = new SQLObject(SelsaRen.Common.Scripting.SqlObjClass.Table, item.Schema, item.Name.Replace(STATIC_DATA_FILENAME_EXTENSION, ""));
                string filename = Path.GetFileName(item.RemoteScriptPath);

                if (linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject] == null)
                {
                    databaseFileMissing = true;
                }

                // For a remote file "dbo.Country [Data].sql" this checks for
                // "Tables\dbo.Country.sql" under the repository project path.
                if (!File.Exists(Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, "Tables", IO.GetNormalizedPath(filename?.Replace(STATIC_DATA_FILENAME_EXTENSION, "")))))
                {
                    stagedFileMissing = true;
                }

                // Only when both checks fail is the entry dropped; either one existing keeps it.
                if (!databaseFileMissing || !stagedFileMissing)
                {
                    actionCenterObjects.Add(item);
                }

                // Flags are reset so each entry is judged on its own.
                databaseFileMissing = false;
                stagedFileMissing = false;
            }

            return actionCenterObjects;
        }

        /// <summary>
        ///     Get all static data files in chosen project path
        /// </summary>
        /// <returns>List of static data file path's</returns>
        public static List<string> GetStaticDataFiles(string localPath)
        {
            // A missing folder yields an empty list instead of an exception.
            if (!Directory.Exists(localPath))
            {
                return new List<string>();
            }

            return Directory.GetFiles(localPath, STATIC_DATA_FILENAME_FILTER, SearchOption.AllDirectories).ToList();
        }

        /// <summary>
        /// Writes the sync script for the objects into changesetFolder and returns its text, or an
        /// empty string when nothing was generated.
        /// </summary>
        public static string GetStaticSyncScript(List<SQLObject> sqlObjects, LinkDatabaseInfo linkDatabaseInfo,
            string changesetFolder)
        {
            // The Any() result only matters for a non-empty list, since GenerateScript returns
            // null for an empty one; so the script is always built in sync direction.
            string scriptPath = GenerateScript(linkDatabaseInfo, sqlObjects, sqlObjects.Any(), true, changesetFolder);

            string sqlScript = string.Empty;

            if (!string.IsNullOrEmpty(scriptPath))
            {
                sqlScript = IO.ReadFile(scriptPath);
            }

            return sqlScript;
        }

        public static List<SQLObject> GetStaticDataObjects(IReadOnlyCollection<string> scripts)
        {
            List<SQLObject> staticDataObjects = new List<SQLObject>();

            // Only scripts whose path contains " [Data]", including the leading space, are treated
            // as static data scripts.
            var staticScripts = scripts.Where((s) => s.Contains(STATIC_DATA_FILENAME_EXTENSION)).ToList();

            foreach (string staticFile in staticScripts)
            {
                // Type, schema and name are parsed from the path itself.
                SelsaRen.Common.Scripting.SqlObjNameHelper.ReturnSchemaTypeAndNameFromPath(staticFile,
                    out var type, out var schema, out var name);

                SQLObject sqlObject = new SQLObject(type, schema, name);

                staticDataObjects.Add(sqlObject);
            }

            return staticDataObjects;
        }

        /// <summary>
        /// The name is used as a Directory.GetFiles search pattern, so wildcards in it are
        /// honoured; the search is recursive.
        /// </summary>
        public static List<string> GetStaticDataFile(string localPath, string name)
        {
            if (!Directory.Exists(localPath))
            {
                return new List<string>();
            }

            return Directory.GetFiles(localPath, name, SearchOption.AllDirectories).ToList();
        }

        private static void LinkStaticData(LinkDatabaseInfo linkDatabaseInfo, SQLObject sqlObject)
        {
            //Telemetry
            const string FEATURE_USED = "Link_static_data";
            // The feature sensor is created and disposed immediately, recording one use of
            // linking.
            new SelsaRen.Common.ReactiveTelemetry.FeatureSensor("Functionality.LinkStaticData", FEATURE_USED, null).Dispose();

            // Both paths follow the "Schema.Name [Data].sql" convention under Tables\StaticData,
            // e.g. "dbo.Country [Data].sql".
            string localPath = IO.GetNormalizedPath(Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalPath,
                @"Tables\StaticData\" + sqlObject.Schema + "." + sqlObject.Name +
                " [Data].sql"));
            string remotePath = IO.GetNormalizedPath(Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath,
                @"Tables\StaticData\" + sqlObject.Schema + "." + sqlObject.Name +
                " [Data].sql"));

            List<SQLObject> sqlObjects = new List<SQLObject>();

            sqlObjects.Add(sqlObject);

            // When the local file is missing but the repository already has it, the local folder
            // is regenerated from the database before linking.
            if (!File.Exists(localPath))
            {
                //Data.sql file is already committed to repository 
                if (IsStaticDataCommittedToRepository(remotePath))
                {
                    // Uses LocalPath as the alternative folder in non-sync mode, so the data is
                    // written into the folder rather than kept as a script.
                    GenerateScript(linkDatabaseInfo, sqlObjects, false, true, linkDatabaseInfo.DatabaseInfo.LocalPath);

                    // Removes the zip variant and the settings file from the local folder after
                    // regeneration.
                    IOHelper.DeleteFile(IO.GetNormalizedPath(Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalPath,
                        @"Tables\StaticData\" + sqlObject.Schema + "." + sqlObject.Name +
                        " [Data].zip")));

                    IOHelper.DeleteFile(Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalPath, "DatabaseSettings.xml"));
                }
            }

            // Like unlinking, this expects the object to exist in the collection.
            linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject].SetStaticData(true);
        }

        /// <summary>
        /// Decides the text shown in the database column: the file for remote entries or linked
        /// tables, otherwise a link prompt only when the action is CommitToDatabase.
        /// </summary>
        private static string SetStaticDataColumnValue(bool isRemote, string schema, string name, string fileName, LinkDatabaseInfo linkDatabaseInfo, ActionType actionType)
        {
            string columnValue;
            // The linked check uses the table name with the static data suffix stripped, matching
            // how tables are keyed in the collection.
            var isLinked = StaticDataLinked(linkDatabaseInfo, new SQLObject(SelsaRen.Common.Scripting.SqlObjClass.Table, schema, name.Replace(STATIC_DATA_FILENAME_EXTENSION, "")));

            if (isRemote)
            {
                columnValue = FileHandler.SetColumnValue(name, fileName);
            }
            else if (isLinked)
            {
                columnValue = FileHandler.SetColumnValue(name, fileName);
            }
            else
            {
                columnValue = actionType == ActionType.CommitToDatabase ? "Click to link static data" : string.Empty;
            }

            return columnValue;
        }

        /// <summary>
        /// A script counts as valid when its lower-cased text contains "update", "insert" or
        /// "delete" anywhere, including inside identifiers or text, e.g. "UPDATE dbo.T" matches.
        /// </summary>
        public static bool IsScriptForStaticDataValid(string staticSyncScript)
        {
            var insertMatch = staticSyncScript.ToLower().Contains("update");
            if (insertMatch)
            {
                return true;
            }

            var updateMatch = staticSyncScript.ToLower().Contains("insert");
            if (updateMatch)
            {

                return true;
            }

            var deleteMatch = staticSyncScript.ToLower().Contains("delete");
            if (deleteMatch)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Treats the presence of the file in the local repository copy as proof it is committed.
        /// </summary>
        public static bool IsStaticDataCommittedToRepository(string remoteStaticDataPath)
        {
            return File.Exists(remoteStaticDataPath);
        }
    }
}
