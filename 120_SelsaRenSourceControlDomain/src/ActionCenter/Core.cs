using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using System.Collections.Generic;
using SelsaRen.Common.ISourceControl;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.SourceControlCore;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Enums;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    /// <summary>
    /// Provides functionality for getting differences and displaying them in Action Center
    /// </summary>
    public static class Core
    {
        /// <summary>
        /// Compares linked database with repository and return list of differences
        /// </summary>
        /// <param name="progress">Progress bar</param>
        /// <param name="linkDatabaseInfo">Information about source control and database connection and comparison options</param>
        /// <param name="isApplyAllFromOE">Determent state of the apply function</param>
        /// <returns>List of difference</returns>
        public static List<ActionCenterObject> GetDifferences(IProgressUpdate progress, LinkDatabaseInfo linkDatabaseInfo, bool isApplyAllFromOE = false)
        {
            progress.StartStep(0);
            Scripting databaseScripter = new Scripting();
            databaseScripter.FullReload(linkDatabaseInfo.DatabaseInfo.CurrentSession.ConnectionString);

            ScriptTablesIfStaticDataLinked(databaseScripter, linkDatabaseInfo);

            // The latest version is fetched after the database is scripted and before any handler
            // reads the repository, so the difference lists reflect the current remote state.
            GetLatest(linkDatabaseInfo);
            progress.StartStep(0);

            List<ActionCenterObject> localDifferences = FileHandler.GetSchemaDifferences(linkDatabaseInfo, databaseScripter);
            List<ActionCenterObject> staticDataDifferences = StaticDataHandler.GetStaticDataDifferences(linkDatabaseInfo);
            List<ActionCenterObject> customScriptsDifferences = CustomScriptsHandler.GetCustomScriptsDifferences(linkDatabaseInfo);
            List<ActionCenterObject> migrationScriptsDifferences = MigrationScriptsHandler.GetMigrationScriptsDifferences(linkDatabaseInfo);

            // The repository scripter is built only from the remote script files of the schema
            // differences that exist on disk, so the comparison covers just those objects and not
            // the whole repository.
            IScripting repositoryScripter = PartialScripting.GetScripter(GetPaths(localDifferences).AsReadOnly(), out _, linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath);

            List<ActionCenterObject> diffence_list = new List<ActionCenterObject>();
            diffence_list.AddRange(localDifferences);
            diffence_list.AddRange(staticDataDifferences);
            diffence_list.AddRange(customScriptsDifferences);
            diffence_list.AddRange(migrationScriptsDifferences);

            // When isApplyAllFromOE is set, every difference is marked for processing as a commit
            // to the database before duplicates are merged, so the merge sees the forced flags and
            // action type rather than the ones the handlers set.
            diffence_list = isApplyAllFromOE ? diffence_list.Select(o => { o.CheckedForProcessing = true; o.ActionType = ActionType.CommitToDatabase; return o; }).ToList() : diffence_list;

            diffence_list = FileHandler.MergeDuplicatedObjects(diffence_list);

            List<CatalogObject> compareResult = CompareDatabaseWithRepository(linkDatabaseInfo, databaseScripter, repositoryScripter);

            diffence_list = GetFilteredListOfDifferences(diffence_list, compareResult);

            return diffence_list;
        }
        /// <summary>
        /// Compare database with repository files
        /// </summary>
        /// <param name="linkDatabaseInfo">LinkDatabaseInfo</param>
        /// <param name="databaseScripter">Scripter for gathering schema in database</param>
        /// <param name="repositoryScripter">Scripter for gathering schema in repository</param>
        /// <returns>List of different objects based on comparison done for comparing database with repository</returns>
        static List<CatalogObject> CompareDatabaseWithRepository(LinkDatabaseInfo linkDatabaseInfo, IScripting databaseScripter, IScripting repositoryScripter)
        {
            // Objects that are identical on both sides are dropped; anything present on one side
            // only or differing is kept for filtering.
            return CoreProject.Compare(
                     databaseScripter,
                     repositoryScripter,
                     linkDatabaseInfo.ComparisonOptions).Where(catalogObject => catalogObject.Different
                || catalogObject.InTargetOnly
                || catalogObject.InSourceOnly).ToList();
        }

        /// <summary>
        /// Get list of filtered list of differences based on comparison done for comparing database with repository
        /// </summary>
        /// <param name="differences">List of differences</param>
        /// <param name="compareResult">List of different objects based on comparison done for comparing repository with database</param>
        /// <returns>List of filtered differences</returns>
        private static List<ActionCenterObject> GetFilteredListOfDifferences(List<ActionCenterObject> differences, List<CatalogObject> compareResult)
        {
            List<ActionCenterObject> list = new List<ActionCenterObject>();
            foreach (var aco in differences)
            {
                // Database, login and type-zero entries are always kept, because nothing in the
                // catalog comparison would match them.
                if (aco.Type == SqlObjClass.All || aco.Type == SqlObjClass.Login || aco.Type == 0)
                {
                    list.Add(aco);
                    continue;
                }
                string denormalizedSchemaName = Common.IO.GetDenormalizedName(aco.Schema);
                // Only added, renamed and changed objects must be confirmed by the real
                // comparison; any other change type passes through. A match needs the same object
                // class, the denormalized schema name and the exact object name, so a name that
                // differs only in normalization drops the entry.
                if ((aco.ChangeType != ChangeType.AddedOnRepository && aco.ChangeType != ChangeType.DifferentFile && 
                     aco.ChangeType != ChangeType.ChangedOnRepository) 
                    || compareResult.Any(o => o.ObjectClass == aco.Type && o.Schema == denormalizedSchemaName && o.Name == aco.Name))
                {
                    list.Add(aco);
                }
            }
            return list;
        }
        /// <summary>
        /// Do get latest from local repository and pc
        /// If local repository is not synced with remote repository get the latest schema from remote repository and handle offline check-in
        /// </summary>
        /// <param name="linkDatabaseInfo">LinkDatabaseInfo</param>
        static void GetLatest(LinkDatabaseInfo linkDatabaseInfo)
        {
            // In offline mode no fetch is attempted and the local repository is used as it stands.
            if (linkDatabaseInfo.IsLinkedInOffline)
                return;
            try
            {
                SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo)
                    .InvokeSafe(sc => sc.GetLatest(true));

                if (linkDatabaseInfo.DatabaseInfo.DatabaseModel == SelsaRen.Common.SC.Enums.DatabaseModel.Offline)
                {
                    // For the offline database model the local copy is emptied and refilled from
                    // the project path, so files deleted in the repository do not linger.
                    IOHelper.CleanDirectory(linkDatabaseInfo.DatabaseInfo.LocalPath, true);
                    IOHelper.CopyDirectory(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, linkDatabaseInfo.DatabaseInfo.LocalPath, true, true);
                }
            }
            catch (System.Exception exception)
            {
                AddinLogger.Instance.Exception(exception);

                // If fetching fails, the link falls back to offline mode only when the driver
                // supports it; otherwise IsLinkedInOffline is set to false and the next call tries
                // again.
                bool offlineMode = SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).IsOfflineModeSupported;
                linkDatabaseInfo.IsLinkedInOffline = offlineMode;
            }
        }
        
        private static List<string> GetPaths(List<ActionCenterObject> remoteDifferences)
        {
            List<string> paths = new List<string>();
            foreach (ActionCenterObject o in remoteDifferences)
            {
                // Paths with no file on disk are skipped, so an empty list gives a scripter with
                // no objects.
                if (File.Exists(o.RemoteScriptPath))
                    paths.Add(o.RemoteScriptPath);
            }
            return paths;
        }
        /// <summary>
        /// Do scripting if tables ini linked
        /// This action is necessary to compare changes in column default database values since check source control cannot trigger SqlStaticDataScripter event
        /// Columns are comparing only after leaving link dialog or after check in/out action is performed
        /// </summary>
        /// <param name="scripter">SelsaRen Source control scripter</param>
        /// <param name="linkDatabaseInfo">LinkDatabaseInfo</param>
        static void ScriptTablesIfStaticDataLinked(Scripting scripter, LinkDatabaseInfo linkDatabaseInfo)
        {

            // The directory is created first so cleaning it never fails on a first run, and
            // cleaning removes scripts left from an earlier call.
            Directory.CreateDirectory(linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath);
            IOHelper.CleanDirectory(linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath, true);
            
            foreach (var sqlObject in scripter.ExcludeSystemAndFrameworkObjects())
            {
                try
                {
                    // Tables and views are always scripted, whether or not static data is linked
                    // for them, so column defaults can be compared.
                    if (StaticDataHandler.StaticDataLinked(linkDatabaseInfo,
                        new SQLObject(sqlObject.ObjectClass,
                            sqlObject.GetSchemaName(), sqlObject.Name)) || sqlObject.ObjectClass == SqlObjClass.Table || sqlObject.ObjectClass == SqlObjClass.View)
                    {
                        scripter.MakeObjectScriptToFile(sqlObject.ObjectClass, sqlObject.GetSchemaName(), SelsaRen.SourceControl.Domain.Common.IO.GetNormalizedName(sqlObject.Name), linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath, false);
                    }
                }
                catch (System.Exception exception)
                {
                    // A failure to script one object is logged and the loop goes on, so one bad
                    // object does not stop the rest.
                    AddinLogger.Instance.Exception(exception);
                }
            }
        }
    }
}
