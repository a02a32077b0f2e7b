/*
 * Finds and applies differences between custom script files in three folders: a user-linked
 * folder, the database's local working folder and the source control project folder.
 * GetCustomScriptsDifferences lists each folder and runs CompareCustomScripts twice, each time
 * against the local folder, which yields ActionCenterObject entries tagged with a ChangeType.
 * UpdateCustomScriptsLinkedFolder then copies or deletes files in the linked folder for the
 * entries a caller passes in. Linking and unlinking both go through UpdateOptions, which stores
 * the folder path on the session's link info and adds each current difference as a SQLObject to
 * that info's collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Properties;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.Common.ReactiveTelemetry;
using Db = SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    public static class CustomScriptsHandler
    {
        public static List<ActionCenterObject> GetCustomScriptsDifferences(LinkDatabaseInfo linkDatabaseInfo)
        {
            var customScripts = new List<ActionCenterObject>();
            // Any of the three folders may be missing; GetCustomScripts then returns an empty
            // list, and the comparison reports every eligible local file as removed.
            var linkedScripts = GetCustomScripts(linkDatabaseInfo.CustomScriptsPath);
            var localScripts = GetCustomScripts(Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalPath, Resources.CUSTOM_SCRIPTS));
            var remoteScripts = GetCustomScripts(Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, Resources.CUSTOM_SCRIPTS));

            // Linked-versus-local results use the database-side change types and
            // remote-versus-local results the repository-side ones; repository entries come first
            // in the returned list.
            var diffCS = CompareCustomScripts(linkDatabaseInfo, linkedScripts, localScripts);
            var diffRemoteCS = CompareCustomScripts(linkDatabaseInfo, remoteScripts, localScripts, true);
            customScripts.AddRange(diffRemoteCS);
            customScripts.AddRange(diffCS);

            return customScripts;
        }

        public static void LinkCustomScripts(string path, Db.MsSQLConnectionInfo currentSession)
        {
            // The telemetry property counts every file found at any depth under the new path, or 0
            // if the folder is missing.
            Guid newGuid = SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.FeatureEnter(
                "Forms_Options_Custom_scripts",
                "Link_Custom_script",
                new Dictionary<string, string>() {
                    { "Number_of_linked_custom_script", GetCustomScripts(path).Count.ToString() }});

            UpdateOptions(path, currentSession);
            SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.FeatureExit(newGuid);
        }

        public static void UnlinkCustomScripts(Db.MsSQLConnectionInfo currentSession)
        {
            // Clearing the stored path goes through the same route as linking, so the difference
            // scan and collection update also run for the unlinked state.
            UpdateOptions(string.Empty, currentSession);
        }

        public static bool UpdateCustomScriptsLinkedFolder(IEnumerable<ActionCenterObject> checkedCustomScripts, LinkDatabaseInfo linkDatabaseInfo)
        {
            // Set by any write or delete; entries whose change type has no case below are skipped
            // and leave it unchanged.
            bool anyFileWritten = false;
            foreach (var co in checkedCustomScripts)
            {
                // The name comes from the local path unless that is empty, else from the remote
                // path; only the file name is kept, so every script lands directly in the linked
                // folder's root.
                string fileName = Path.GetFileName(co.LocalScriptPath != string.Empty ? co.LocalScriptPath : co.RemoteScriptPath);
                string linkedPath = Path.Combine(linkDatabaseInfo.CustomScriptsPath, fileName);

                if (File.Exists(co.LocalScriptPath))
                {
                    // remove inherited read only file attribute
                    File.SetAttributes(co.LocalScriptPath, FileAttributes.Normal);
                }

                // All copy cases read the source control copy at RemoteScriptPath, including
                // ChangedInDatabase and RemovedFromDatabase; AddedInDatabase and
                // RemovedFromRepository delete the linked file instead.
                switch (co.ChangeType)
                {
                    case ChangeType.AddedOnRepository:
                    case ChangeType.ChangedInDatabase:
                    case ChangeType.DifferentFile:
                    case ChangeType.ChangedOnRepository:
                    case ChangeType.RemovedFromDatabase:
                        IO.WriteToFile(linkedPath, IO.ReadFile(co.RemoteScriptPath));
                        anyFileWritten = true;
                        break;
                    case ChangeType.RemovedFromRepository:
                    case ChangeType.AddedInDatabase:
                        IOHelper.DeleteFile(linkedPath);
                        anyFileWritten = true;
                        break;
                }
            }
            return anyFileWritten;
        }

        /// <summary>
        /// Matches each source file to the target list by a key built from its file name under the
        /// local custom scripts folder, and sorts it into an added or changed entry; unmatched
        /// targets become removed entries. isRemote picks repository-side or database-side change
        /// types and which display column gets the file. Example with isRemote false and nothing
        /// filtered: linked a.sql and c.sql, local keys for a.sql (different text) and b.sql give
        /// a.sql ChangedInDatabase, c.sql AddedInDatabase, then b.sql RemovedFromDatabase.
        /// </summary>
        private static List<ActionCenterObject> CompareCustomScripts(LinkDatabaseInfo linkDatabaseInfo, List<string> sourcePath, List<string> targetPath, bool isRemote = false)
        {
            var result = new List<ActionCenterObject>();
            // ToDictionary throws if the target list holds the same path twice; Passed is set on
            // matched targets, and the removal pass reads it.
            var targetDic = targetPath.ToDictionary(key => key, value => new FileHandler.SearchInfo(value));
            foreach (string file in sourcePath)
            {
                // Only the third out value is kept; it labels both display columns.
                IO.GetObjectFromPath(file, out _, out _, out string parentFolder);

                string fileName = Path.GetFileName(file);

                // The lookup uses this exact string, and the dictionary's default comparer is
                // case-sensitive, so a target matches only when its listed path equals it
                // character for character.
                string path = GetPath(fileName, linkDatabaseInfo.DatabaseInfo.LocalPath);

                if (!targetDic.TryGetValue(path, out FileHandler.SearchInfo info))
                {
                    if (!FileHandler.FilterObjects(file, linkDatabaseInfo.DatabaseInfo, true))
                    {
                        result.Add(new ActionCenterObject()
                        {
                            ChangeType = isRemote ? ChangeType.AddedOnRepository : ChangeType.AddedInDatabase,
                            LocalScriptPath = path,
                            RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, Resources.CUSTOM_SCRIPTS, IO.GetNormalizedPath(fileName)),
                            Name = fileName,
                            Schema = String.Empty,
                            Type = 0,
                            ActionType = FileHandler.GetActionType(isRemote ? ChangeType.AddedOnRepository : ChangeType.AddedInDatabase),
                            DatabaseColumn = FileHandler.SetColumnValue(parentFolder, isRemote ? "" : file),
                            SourceControlColumn = FileHandler.SetColumnValue(parentFolder, isRemote ? file : ""),
                            Script = IO.ReadFile(file)
                        });
                    }
                }
                else
                {
                    // Equal files produce no entry but are still marked as matched below.
                    if (!FileHandler.CompareScripts(IO.ReadFile(info.FileName), IO.ReadFile(file)))
                    {
                        // A changed file that the filter hides is still marked as matched, so it
                        // is not reported as removed later.
                        if (FileHandler.FilterObjects(file, linkDatabaseInfo.DatabaseInfo, true))
                        {
                            info.Passed = true;
                            continue;
                        }
                        result.Add(new ActionCenterObject()
                        {
                            ChangeType = !isRemote ? ChangeType.ChangedInDatabase : ChangeType.ChangedOnRepository,
                            LocalScriptPath = path,
                            RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, Resources.CUSTOM_SCRIPTS, IO.GetNormalizedPath(fileName)),
                            Name = fileName,
                            Schema = String.Empty,
                            Type = 0,
                            ActionType = FileHandler.GetActionType(isRemote ? ChangeType.ChangedOnRepository : ChangeType.ChangedInDatabase),
                            DatabaseColumn = FileHandler.SetColumnValue(parentFolder, file),
                            SourceControlColumn = FileHandler.SetColumnValue(parentFolder, file),
                            Script = IO.ReadFile(file)
                        });
                    }
                    info.Passed = true;
                }
            }

            // Targets never matched and not filtered out become removal entries with empty script
            // text.
            result.AddRange(targetDic.Values
                .Where(p => !p.Passed && !FileHandler.FilterObjects(p.FileName, linkDatabaseInfo.DatabaseInfo, true))
                .Select(o =>
                {
                    IO.GetObjectFromPath(o.FileName, out _, out _, out string parentFolder);

                    string fileName = Path.GetFileName(o.FileName);

                    return new ActionCenterObject()
                    {
                        ChangeType = isRemote ? ChangeType.RemovedFromRepository : ChangeType.RemovedFromDatabase,
                        LocalScriptPath = o.FileName,
                        RemoteScriptPath = Path.Combine(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath, Resources.CUSTOM_SCRIPTS, IO.GetNormalizedPath(fileName)),
                        Name = fileName,
                        Schema = String.Empty,
                        Type = 0,
                        ActionType = FileHandler.GetActionType(isRemote ? ChangeType.RemovedFromRepository : ChangeType.RemovedFromDatabase),
                        DatabaseColumn = FileHandler.SetColumnValue(parentFolder, isRemote ? o.FileName : ""),
                        SourceControlColumn = FileHandler.SetColumnValue(parentFolder, isRemote ? "" : o.FileName),
                        Script = String.Empty
                    };
                }));

            return result;
        }

        /// <summary>
        /// path is dynamically constructed path to user selected folder wwhich should maintain database structure
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetCustomScripts(string path)
        {
            // Lists every file at any depth, whatever its extension; a missing folder yields an
            // empty list rather than an exception.
            return !Directory.Exists(path) ? new List<string>() : IO.GetDenormalizedPaths(Directory.GetFiles(path, "*", SearchOption.AllDirectories)).ToList();
        }

        private static string GetPath(string fileName, string localPath)
        {
            // Unlike GetPath in the migration scripts handler, the file name passes through
            // IO.GetNormalizedPath before it is joined.
            return Path.Combine(localPath, Resources.CUSTOM_SCRIPTS, IO.GetNormalizedPath(fileName));
        }

        private static void UpdateOptions(string path, Db.MsSQLConnectionInfo currentSession)
        {
            // The path is written to this link info before the scan, so
            // GetCustomScriptsDifferences reads the new linked folder.
            var linkedDatabaseInfo = currentSession.GetLinkInfo();
            linkedDatabaseInfo.CustomScriptsPath = path;

            // Each difference becomes a SQLObject from its Type (0), empty Schema and file name.
            var linkedSQLObjects = GetCustomScriptsDifferences(linkedDatabaseInfo).Select(cs => new SQLObject(cs.Type, cs.Schema, cs.Name)).ToList();
            linkedDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection.AddToCollection(linkedSQLObjects);
        }
    }
}
