/*
 * Tracks migration scripts, stored as JSON files, across the linked migration folder, the
 * database's local folder and the source control project folder, and ties them to database objects
 * by guid. GetMigrationScriptsDifferences lists the .json files in each folder and runs
 * CompareMigrationScripts twice against the local folder. UpdateMigrationScriptsFolder then copies
 * or deletes files in the linked folder for chosen entries and detaches the guids of deleted ones.
 * AttachMigrationScript and DetachMigrationScript set or clear MigrationScriptGuid on entries of
 * the link info's SqlObjectInfoCollection, and GetMigScriptGuid reads a guid and script text back
 * out of a JSON file.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    public static class MigrationScriptsHandler
    {
        public static void AttachMigrationScript(SQLObject databaseObject,
            LinkDatabaseInfo linkDatabaseInfo,
            Guid guid)
        {
            // Overwrites whatever guid the object's entry already held.
            linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[databaseObject].MigrationScriptGuid = guid;
        }

        /// <summary>
        /// Matches like CompareCustomScripts in the custom scripts handler, with three differences:
        /// the key joins the file name unchanged, FilterObjects gets false, and added or changed
        /// entries carry the guid and embedded script text from the matching JSON file instead of
        /// raw file text. Example with isRemote true and nothing filtered: a remote x.json with no
        /// local key becomes AddedOnRepository, and a local y.json never matched becomes
        /// RemovedFromRepository with no guid assigned and an empty script.
        /// </summary>
        public static List<ActionCenterObject> CompareMigrationScripts(List<string> sourcePath, List<string> targetPath,
            bool isRemote, LinkDatabaseInfo linkDatabaseInfo)
        {
            var result = new List<ActionCenterObject>();
            // ToDictionary throws on a repeated target path; Passed is set on matched targets, and
            // the removal pass reads it.
            var targetDic = targetPath.ToDictionary(key => key, value => new FileHandler.SearchInfo(value));
            foreach (string file in sourcePath)
            {
                string fileName = Path.GetFileName(file);

                // The third out value names the entry, labels both display columns and picks which
                // JSON file GetMigScriptGuid reads.
                IO.GetObjectFromPath(file, out _, out _, out string objectName);

                string path = GetPath(fileName, linkDatabaseInfo.DatabaseInfo.LocalPath);

                // The lookup is by exact, case-sensitive path string.
                if (!targetDic.TryGetValue(path, out FileHandler.SearchInfo info))
                {
                    if (!FileHandler.FilterObjects(file, linkDatabaseInfo.DatabaseInfo, false))
                    {
                        // Object initializer assignments run in order, so GetMigScriptGuid fills
                        // migScript before Script reads it.
                        result.Add(new ActionCenterObject()
                        {
                            ChangeType = isRemote ? ChangeType.AddedOnRepository : ChangeType.AddedInDatabase,
                            LocalScriptPath = path,
                            RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath,
                                "MigrationScripts", IO.GetNormalizedPath(fileName)),
                            Name = objectName,
                            Schema = String.Empty,
                            Type = SqlObjClass.Unknown,
                            ActionType = FileHandler.GetActionType(isRemote ? ChangeType.AddedOnRepository : ChangeType.AddedInDatabase),
                            DatabaseColumn = FileHandler.SetColumnValue(objectName, isRemote ? "" : file),
                            SourceControlColumn = FileHandler.SetColumnValue(objectName, isRemote ? file : ""),
                            MigrationScriptGuid = GetMigScriptGuid(
                                linkDatabaseInfo, objectName,
                                isRemote, out string migScript),
                            Script = migScript
                        });
                    }
                }
                else
                {
                    if (!FileHandler.CompareScripts(IO.ReadFile(info.FileName), IO.ReadFile(file)))
                    {
                        // A changed file hidden by the filter still counts as matched, so it is
                        // not reported as removed later.
                        if (FileHandler.FilterObjects(file, linkDatabaseInfo.DatabaseInfo, false))
                        {
                            info.Passed = true;
                            continue;
                        }
                        result.Add(new ActionCenterObject()
                        {
                            ChangeType = !isRemote ? ChangeType.ChangedInDatabase : ChangeType.ChangedOnRepository,
                            LocalScriptPath = path,
                            RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath,
                                "MigrationScripts", IO.GetNormalizedPath(fileName)),
                            Name = objectName,
                            Schema = String.Empty,
                            Type = SqlObjClass.Unknown,
                            ActionType = FileHandler.GetActionType(isRemote ? ChangeType.ChangedOnRepository : ChangeType.ChangedInDatabase),
                            DatabaseColumn = FileHandler.SetColumnValue(objectName, file),
                            SourceControlColumn = FileHandler.SetColumnValue(objectName, file),
                            MigrationScriptGuid = GetMigScriptGuid(
                                linkDatabaseInfo, objectName,
                                isRemote, out string secondMigScript),
                            Script = secondMigScript
                        });
                    }
                    info.Passed = true;
                }
            }

            // Unmatched, unfiltered targets become removal entries; no guid is looked up for them
            // and Script stays empty.
            result.AddRange(targetDic.Values
                .Where(p => !p.Passed && !FileHandler.FilterObjects(p.FileName, linkDatabaseInfo.DatabaseInfo, false))
                .Select(o =>
                {
                    IO.GetObjectFromPath(o.FileName, out _, out _, out string objectName);

                    string fileName = Path.GetFileName(o.FileName);

                    return new ActionCenterObject()
                    {
                        ChangeType = isRemote ? ChangeType.RemovedFromRepository : ChangeType.RemovedFromDatabase,
                        LocalScriptPath = o.FileName,
                        RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath,
                            "MigrationScripts", IO.GetNormalizedPath(fileName)),
                        Name = objectName,
                        Schema = String.Empty,
                        Type = SqlObjClass.Unknown,
                        ActionType = FileHandler.GetActionType(isRemote ? ChangeType.RemovedFromRepository : ChangeType.RemovedFromDatabase),
                        DatabaseColumn = FileHandler.SetColumnValue(objectName, isRemote ? o.FileName : ""),
                        SourceControlColumn = FileHandler.SetColumnValue(objectName, isRemote ? "" : o.FileName),
                        Script = String.Empty
                    };
                }));

            return result;
        }

        public static void DetachMigrationScript(Guid mGuid, LinkDatabaseInfo linkDatabaseInfo)
        {
            // Only the first entry holding this guid is cleared; if no entry holds it, the
            // collection is left untouched.
            var sqlObjectInfo =
                linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection.SqlObjectInfos.FirstOrDefault(o =>
                    o.MigrationScriptGuid == mGuid);
            if (sqlObjectInfo != null)
            {
                linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObjectInfo].MigrationScriptGuid =
                    Guid.Empty;
            }
        }

        /// <summary>
        /// path is dynamically constructed path to user selected folder which should keep database structure
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetMigrationScripts(string path)
        {
            // Unlike the custom script listing, only .json files count, and paths are returned as
            // found.
            return Directory.Exists(path)
                ? Directory.GetFiles(path, "*.json", SearchOption.AllDirectories).ToList()
                : new List<string>();
        }

        public static List<ActionCenterObject> GetMigrationScriptsDifferences(LinkDatabaseInfo linkDatabaseInfo)
        {
            // The linked folder here is DatabaseInfo.LocalMigrationScriptsPath.
            var migrationScripts = GetMigrationScripts(linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath);
            var localScripts = GetMigrationScripts(Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalPath, "MigrationScripts"));
            var remoteScripts = GetMigrationScripts(Path.Combine(
                linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, "MigrationScripts"));

            var diffMigScripts = CompareMigrationScripts(migrationScripts, localScripts, false, linkDatabaseInfo);
            var diffRemoteMigS = CompareMigrationScripts(remoteScripts, localScripts, true, linkDatabaseInfo);

            var migScripts = new List<ActionCenterObject>();
            // Repository entries come first, followed by linked-folder entries.
            migScripts.AddRange(diffRemoteMigS);
            migScripts.AddRange(diffMigScripts);
            return migScripts;
        }

        /// <summary>
        /// Updates Migration Scripts linked folder with newly detected action center differences
        /// </summary>
        /// <param name="checkedMigrationScripts"></param>
        /// <param name="linkDatabaseInfo"></param>
        /// <param name="shouldCopy"></param>
        /// <returns></returns>
        public static bool UpdateMigrationScriptsFolder(IEnumerable<ActionCenterObject> checkedMigrationScripts,
            LinkDatabaseInfo linkDatabaseInfo, bool shouldCopy)
        {
            bool anyFileWritten = false;
            foreach (var co in checkedMigrationScripts)
            {
                // The name comes from the local path unless that is empty, else from the remote
                // path; it is normalized and placed in the linked folder's root.
                string fileName = Path.GetFileName(co.LocalScriptPath != string.Empty ? co.LocalScriptPath : co.RemoteScriptPath);

                string migrationScriptsPath = Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath, IO.GetNormalizedPath(fileName));

                if (File.Exists(co.LocalScriptPath))
                {
                    // remove inherited read only file attribute
                    File.SetAttributes(co.LocalScriptPath, FileAttributes.Normal);
                }

                switch (co.ChangeType)
                {
                    case ChangeType.AddedOnRepository:
                    case ChangeType.ChangedInDatabase:
                    case ChangeType.DifferentFile:
                    case ChangeType.ChangedOnRepository:
                    case ChangeType.RemovedFromDatabase:
                        // Copy cases write the repository version only when shouldCopy is true;
                        // otherwise they neither write nor set the flag.
                        if (shouldCopy)
                        {
                            anyFileWritten = true;
                            IO.WriteToFile(migrationScriptsPath, IO.ReadFile(co.RemoteScriptPath));
                        }
                        break;
                    case ChangeType.RemovedFromRepository:
                    case ChangeType.AddedInDatabase:
                        // The flag is set before the delete is attempted; the delete runs through
                        // Utils.SafeExecute, then the entry's guid is detached from whichever
                        // database object holds it.
                        anyFileWritten = true;
                        Utils.SafeExecute(() => IOHelper.DeleteFile(migrationScriptsPath));
                        DetachMigrationScript(co.MigrationScriptGuid, linkDatabaseInfo);
                        break;
                }
            }
            return anyFileWritten;
        }

        /// <summary>
        /// Looks up the name, after IO.GetNormalizedName, plus .json in the linked folder, or for
        /// isRemote in the repository's MigrationScripts folder. If the file exists, it is
        /// deserialized and its Script and UniqueId are returned; a file with no stored id gets a
        /// new random guid from the UniqueId getter on every call, since nothing is written back.
        /// If it is missing, script is empty and Guid.Empty is returned.
        /// </summary>
        private static Guid GetMigScriptGuid(LinkDatabaseInfo linkDatabaseInfo, string name, bool isRemote, out string script)
        {
            string p = !isRemote
                 ? Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath,
                     IO.GetNormalizedName(name) + ".json")
                 : Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath,
                     "MigrationScripts", IO.GetNormalizedName(name) + ".json");

            if (File.Exists(p))
            {
                var migScriptContent = JsonConvert.DeserializeObject<MigrationScriptContent>(IO.ReadFile(p));
                script = migScriptContent.Script;
                return migScriptContent.UniqueId;
            }

            script = string.Empty;
            return Guid.Empty;
        }

        private static string GetPath(string fileName, string localPath)
        {
            // The file name is joined unchanged, unlike GetPath in the custom scripts handler,
            // which normalizes it.
            return Path.Combine(localPath, "MigrationScripts", fileName);
        }
    }
}
