/*
 * Builds lists of ActionCenterObject recommendations by comparing SQL object scripts from three
 * sources: a local database-script folder, a repository folder, and scripts generated live by a
 * Scripting instance. Both comparison methods load the database folder's .sql files into a
 * dictionary of SearchInfo entries. They then walk the other side, mark each matched entry Passed,
 * and finally report every unpassed entry as present only in the database folder. FilterObjects
 * drops objects flagged as excluded in DatabaseInfo, unless the shared static CheckFilter is set.
 * GetSchemaDifferences joins both comparisons, and MergeDuplicatedObjects groups entries per
 * object, collapsing pairs, marking conflicts or deleting a stale local file.
 */
extern alias MergeDiff;

using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Options;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ChangeType = SelsaRen.Common.SourceControl.Enums.ChangeType;
using DatabaseInfo = SelsaRen.SourceControl.Domain.DatabaseLayer.DatabaseInfo;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    public static class FileHandler
    {
        /// <summary>
        /// Bookkeeping for one database-folder file during a comparison; FileName may be rewritten
        /// for object names that contain a backslash.
        /// </summary>
        public class SearchInfo
        {
            public SearchInfo(string fileName)
            {
                FileName = fileName;
            }

            public string FileName { get; set; }
            /// <summary>
            /// Starts false and is set once the file has been matched or deliberately skipped;
            /// entries still false after the main loop become the trailing "only in database
            /// folder" recommendations.
            /// </summary>
            public bool Passed { get; set; }
        }

        /// <summary>
        /// Compares repository files against database-folder files by object identity, not by
        /// relative path. A repository file with no counterpart gives AddedOnRepository, and one
        /// whose text differs gives DifferentFile, both mapped to CommitToDatabase. Database files
        /// left unmatched give AddedInDatabase, mapped to CommitToSourceControl. Nothing on disk is
        /// changed.
        /// </summary>
        public static List<ActionCenterObject> CompareDatabaseAndRepository(string databasePath, string repositoryPath,
            DatabaseInfo databaseInfo)
        {
            var completeList = new List<ActionCenterObject>();
            // Key and initial FileName are both the denormalized path, so lookups below must
            // denormalize their candidate path first.
            var dbFiles = FilterDatabaseFiles(databasePath)
                .ToDictionary(key => key, value => new SearchInfo(value));

            // Applies the same exclusions as FilterDatabaseFiles ("[Data]" anywhere, tags and
            // CustomScripts under the root), but to raw, not denormalized, paths.
            var scFiles = Directory.GetFiles(repositoryPath, "*.sql", SearchOption.AllDirectories)
                .Where(o => !o.Contains("[Data]")
                            && !o.StartsWith(Path.Combine(repositoryPath, "tags"))
                            && !o.StartsWith(Path.Combine(repositoryPath, "CustomScripts"))).ToList();

            foreach (var scFile in scFiles)
            {
                // Rebuilds where the same type, schema and name would live under databasePath,
                // which is the key used to find the matching database file.
                var dbFileName = GetPath(scFile, databasePath);
                SqlObjClass type;
                string schema;
                string name;

                IO.GetObjectFromPath(scFile, out type, out schema, out name);
                var newFile = new SQLObject(type, schema, name);
                
                //IF DB FILE DOESNT EXIST -> ADD "COMMIT TO DB" -> recommendation od SC edited files
                if (!dbFiles.TryGetValue((IO.GetDenormalizedPath(dbFileName)), out SearchInfo existingFile))
                {
                    // Excluded objects produce no entry at all.
                    if (FilterObjects(scFile, databaseInfo))
                        continue;

                    // SetColumnValue yields the name only for a path naming an existing file, so
                    // the database column is blank here and the repository column holds the name.
                    completeList.Add(new ActionCenterObject
                    {
                        ChangeType = ChangeType.AddedOnRepository,
                        EditedBy = newFile.GetEditedBy(databaseInfo),
                        LocalScriptPath = IO.GetNormalizedPath(dbFileName),
                        RemoteScriptPath = IO.GetNormalizedPath(scFile),
                        Name = name,
                        Schema = schema,
                        Type = type,
                        ActionType = GetActionType(ChangeType.AddedOnRepository),
                        DatabaseColumn = SetColumnValue(name, string.Empty),
                        SourceControlColumn = SetColumnValue(name, IO.GetNormalizedPath(scFile)),
                        MigrationScriptGuid = GetMigrationScriptGuid(newFile, databaseInfo),
                        Script = string.Empty
                    });
                }
                else
                //FILE EXISTS IN DB
                {
                    //CASE OF BACKSLASH
                    SetCorrectSearchInfoInCaseOfBackslash(databasePath, newFile, existingFile);

                    // Despite the names, scScript holds the database-folder file and dbScript the
                    // repository file; CompareScripts treats both arguments alike, so the order
                    // does not alter the result.
                    var scScript = IO.ReadFile(existingFile.FileName);
                    var dbScript = IO.ReadFile(scFile);

                    //SCRIPTS DO NOT MATCH -> ADD "COMMIT TO DB" -> recommendation SC edited files
                    if (!CompareScripts(scScript, dbScript))
                    {
                        //the initial filter is for check order, when selective scripting SC type might not be refreshed
                        if (FilterObjects(scFile, databaseInfo))
                        {
                            //no file -will not be added in list, but neither missing database object -will 
                            existingFile.Passed = true;
                            // Passed is set before skipping so the excluded object is not reported
                            // again as AddedInDatabase after the loop.
                            continue;
                        }

                        // Script carries the database-folder text; repository-only entries above
                        // carry an empty script.
                        completeList.Add(new ActionCenterObject
                        {
                            ChangeType = ChangeType.DifferentFile,
                            EditedBy = newFile.GetEditedBy(databaseInfo),
                            LocalScriptPath = IO.GetNormalizedPath(existingFile.FileName),
                            RemoteScriptPath = IO.GetNormalizedPath(scFile),
                            Name = name,
                            Schema = schema,
                            Type = type,
                            ActionType = GetActionType(ChangeType.DifferentFile),
                            DatabaseColumn =
                                SetColumnValue(name, IO.GetNormalizedPath(existingFile.FileName)),
                            SourceControlColumn = SetColumnValue(name, IO.GetNormalizedPath(scFile)),
                            MigrationScriptGuid = GetMigrationScriptGuid(newFile, databaseInfo),
                            Script = IO.ReadFile(existingFile.FileName)
                        });
                    }


                    //deleting files from iteration, remaining non used in the end
                    existingFile.Passed = true;
                }
            }

            //CASE OF BACKSLASH
            SetCorrectFileNameInCaseOfBackslash(databasePath, dbFiles);

            //COMMIT TO REPO
            completeList.AddRange(dbFiles.Values
                .Where(p => p.Passed == false
                            && !FilterObjects(p.FileName, databaseInfo))
                .Select(o =>
                {
                    // Each leftover path is parsed back into type, schema and name to build the
                    // repository path it would have.
                    var sqlObject = IO.GetObjectFromPath(o.FileName);
                    var remoteFilePath = IO.GetObjectFilePath2(repositoryPath, sqlObject.Type, sqlObject.Schema,
                        sqlObject.Name);
                    // Schema is shown denormalized here, while entries built in the loop use the
                    // schema parsed from the repository path.
                    return new ActionCenterObject
                    {
                        ChangeType = ChangeType.AddedInDatabase,
                        EditedBy = sqlObject.GetEditedBy(databaseInfo),
                        LocalScriptPath = IO.GetNormalizedPath(o.FileName),
                        RemoteScriptPath = remoteFilePath,
                        Name = sqlObject.Name,
                        Schema = IO.GetDenormalizedName(sqlObject.Schema),
                        Type = sqlObject.Type,
                        ActionType = GetActionType(ChangeType.AddedInDatabase),
                        DatabaseColumn = SetColumnValue(sqlObject.Name, IO.GetNormalizedPath(o.FileName)),
                        SourceControlColumn = SetColumnValue(sqlObject.Name, string.Empty),
                        Script = IO.ReadFile(o.FileName)
                    };
                }));

            // Loop entries come first in repository enumeration order, then leftover database
            // files in dictionary order.
            return completeList;
        }

        /// <summary>
        /// Compares scripts generated from the live objects with the database-folder files. An
        /// object with no file gives OutOfSyncDependency, and a differing file gives
        /// ChangedInDatabase. A file no longer produced by the scripter gives ChangedOnRepository.
        /// Every entry built here gets the action mapped from AddedInDatabase, which is
        /// CommitToSourceControl, whatever its ChangeType.
        /// </summary>
        public static List<ActionCenterObject> CompareScripterAndDatabase(Scripting scripter, string databasePath,
            string repositoryDirectoryPath, DatabaseInfo databaseInfo)
        {
            // True when the repository folder already holds any qualifying .sql file; with an
            // empty or missing repository, every new object is marked checked, otherwise the
            // stored per-object flag decides.
            bool checkedForProcessing = FilterDatabaseFiles(repositoryDirectoryPath).Any();
            var completeList = new List<ActionCenterObject>();
            var dbFiles = FilterDatabaseFiles(databasePath).ToDictionary(key => key, value => new SearchInfo(value));
            
            var scriptboardObjects = scripter.ExcludeSystemAndFrameworkObjects();

            foreach (var scriptableObject in scriptboardObjects)
            {
                scriptableObject.Name.Trim();
                // Procedures, triggers, views and defaults get their object names rewritten, so
                // the comparison and the stored Script use that form.
                var script = GetCorrectScriptForTexturalObjects(scriptableObject);

                // Identity used to look the object up in SqlObjectInfoCollection for EditedBy, the
                // checked flag and the migration script guid.
                var scriptableObjectAndDependency =
                    new SQLObject(scriptableObject.ObjectClass,
                        scriptableObject.GetSchemaName(),
                        scriptableObject.Name);

                //IF DB FILE DOESNT EXIST -> ADD "COMMIT TO SC" -> recommendation NON EXISTING database objects
                if (!dbFiles.TryGetValue(IO.GetDenormalizedPath(scriptableObject.GeneratePath(databasePath)),
                    out SearchInfo existingFile))
                {
                    // The generated path is excluded the same way a file would be, so excluded
                    // objects are never proposed.
                    if (FilterObjects(scriptableObject.GeneratePath(databasePath), databaseInfo))
                        continue;

                    // DatabaseColumn is the bare name with no file check, unlike other entries,
                    // since the object exists in the database even though no file does yet.
                    completeList.Add(new ActionCenterObject
                    {
                        CheckedForProcessing =
                            !checkedForProcessing || GetCheckedForProcessing(scriptableObjectAndDependency,
                                databaseInfo),
                        ChangeType = ChangeType.OutOfSyncDependency,
                        EditedBy = scriptableObjectAndDependency.GetEditedBy(databaseInfo),
                        LocalScriptPath = IO.GetNormalizedPath(scriptableObject.GeneratePath(databasePath)),
                        RemoteScriptPath = IO.GetObjectFilePath2(repositoryDirectoryPath,
                            scriptableObject.ObjectClass,
                            scriptableObject.GetSchemaName(),
                            scriptableObject.Name),
                        Name = scriptableObject.Name,
                        Schema = scriptableObject.GetSchemaName(),
                        Type = scriptableObject.ObjectClass,
                        ActionType = GetActionType(ChangeType.AddedInDatabase),
                        DatabaseColumn = scriptableObject.Name,
                        SourceControlColumn = SetColumnValue(scriptableObject.Name, string.Empty),
                        MigrationScriptGuid = GetMigrationScriptGuid(scriptableObjectAndDependency, databaseInfo),
                        Script = script
                    });
                }
                else
                //FILE EXISTS IN DB
                {
                    //CASE OF BACKSLASH
                    SetCorrectSearchInfoInCaseOfBackslash(databasePath, scriptableObjectAndDependency, existingFile);

                    // The file on disk is compared to the freshly generated script, not to the
                    // repository.
                    var dbScript = IO.ReadFile(existingFile.FileName);
                    var scScript = script;

                    //SCRIPTS DO NOT MATCH -> ADD "COMMIT TO SC" -> recommendation DB edited files
                    if (!CompareScripts(dbScript, scScript))
                    {
                        //the initial filter is for check order, when selective scripting SC type might not be refreshed
                        if (FilterObjects(existingFile.FileName, databaseInfo))
                        {
                            //no file -will not be added in list, but neither missing database object -will 
                            existingFile.Passed = true;
                            // Marked Passed so the file is not later reported as
                            // ChangedOnRepository.
                            continue;
                        }

                        // Target repository path is derived from the object identity, so it is
                        // produced whether or not that file exists; SetColumnValue then leaves the
                        // repository column blank when it does not.
                        var remoteScriptPath = IO.GetObjectFilePath2(repositoryDirectoryPath,
                            scriptableObject.ObjectClass,
                            scriptableObject.GetSchemaName(),
                            scriptableObject.Name);
                        // Script is the generated text, which is what would be committed, not the
                        // stale file content.
                        completeList.Add(new ActionCenterObject
                        {
                            ChangeType = ChangeType.ChangedInDatabase,
                            EditedBy = scriptableObjectAndDependency.GetEditedBy(databaseInfo),
                            LocalScriptPath = IO.GetNormalizedPath(existingFile.FileName),
                            RemoteScriptPath = remoteScriptPath,
                            Name = scriptableObject.Name,
                            Schema = scriptableObject.GetSchemaName(),
                            Type = scriptableObject.ObjectClass,
                            ActionType = GetActionType(ChangeType.AddedInDatabase),
                            DatabaseColumn = SetColumnValue(scriptableObject.Name,
                                IO.GetNormalizedPath(existingFile.FileName)),
                            SourceControlColumn = SetColumnValue(scriptableObject.Name, remoteScriptPath),
                            MigrationScriptGuid = GetMigrationScriptGuid(scriptableObjectAndDependency, databaseInfo),
                            Script = script
                        });
                    }

                    //deleting files from iteration, remaining non used in the end
                    existingFile.Passed = true;
                }
            }

            //CASE OF BACKSLASH
            SetCorrectFileNameInCaseOfBackslash(databasePath, dbFiles);

            //COMMIT TO REPO
            completeList.AddRange(dbFiles.Values
                .Where(p => p.Passed == false && !FilterObjects(p.FileName, databaseInfo))
                .Select(o =>
                {
                    var sqlObject = IO.GetObjectFromPath(o.FileName);
                    // Uses the overload that takes the parsed SQLObject directly.
                    var remoteFilePath =
                        IO.GetObjectFilePath2(repositoryDirectoryPath, sqlObject);
                    // Reached for files the scripter no longer produces; DatabaseColumn is blank
                    // and the repository column is filled only if the repository file exists.
                    return new ActionCenterObject
                    {
                        ChangeType = ChangeType.ChangedOnRepository,
                        EditedBy = sqlObject.GetEditedBy(databaseInfo),
                        LocalScriptPath = IO.GetNormalizedPath(o.FileName),
                        RemoteScriptPath = remoteFilePath,
                        Name = sqlObject.Name,
                        Schema = IO.GetDenormalizedName(sqlObject.Schema),
                        Type = sqlObject.Type,
                        ActionType = GetActionType(ChangeType.AddedInDatabase),
                        DatabaseColumn = SetColumnValue(sqlObject.Name, string.Empty),
                        SourceControlColumn = SetColumnValue(sqlObject.Name, remoteFilePath),
                        Script = string.Empty
                    };
                }));

            return completeList;
        }

        /// <summary>
        /// Only acts when the object name contains a backslash; it points the SearchInfo at
        /// databasePath, then the pluralised type folder, then "schema." plus the normalized name
        /// and ".sql". With an empty schema no prefix or dot is added, so the file is just the
        /// normalized name plus ".sql".
        /// </summary>
        private static void SetCorrectSearchInfoInCaseOfBackslash(string databasePath, SQLObject sqlObject,
            SearchInfo searchInfo)
        {
            if (!sqlObject.Name.Contains("\\"))
                return;

            var normalizedName = IO.GetNormalizedName(sqlObject.Name);

            var schema = string.Empty;
            if (!string.IsNullOrEmpty(sqlObject.Schema)) schema = sqlObject.Schema + ".";

            searchInfo.FileName = Path.Combine(databasePath, sqlObject.Type.ToPlural(), schema + normalizedName + ".sql");
        }

        /// <summary>
        /// For each entry, strips databasePath plus one separator, takes the first segment as the
        /// type folder and checks the rest. For example, "C:\db\Procedures\dbo.a\b.sql" splits into
        /// "Procedures" and "dbo.a\b.sql". That rest still contains a backslash, so FileName
        /// becomes the type folder joined with GetNormalizedName of the rest. Each FileName must
        /// start with databasePath followed by a type folder; otherwise IndexOf returns -1 and
        /// Substring throws.
        /// </summary>
        private static void SetCorrectFileNameInCaseOfBackslash(string databasePath,
            Dictionary<string, SearchInfo> dbFiles)
        {
            foreach (var file in dbFiles)
            {
                var fileName = file.Value.FileName.Substring(databasePath.Length + 1);
                var startIndex = fileName.IndexOf("\\", StringComparison.Ordinal);
                var sqlTypePath = fileName.Substring(0, fileName.IndexOf("\\", StringComparison.Ordinal));
                fileName = fileName.Substring(startIndex + 1);

                // A single file name with no further backslash is left untouched.
                if (fileName.Contains("\\"))
                {
                    var normalizedName = IO.GetNormalizedName(fileName);
                    var modifiedFileName = Path.Combine(databasePath, sqlTypePath, normalizedName);
                    file.Value.FileName = modifiedFileName;
                }
            }
        }
        
        /// <summary>
        /// Line-by-line equality using ReadLine, so "\r\n", "\n" and "\r" endings compare equal,
        /// and a single trailing line break is ignored. For example, "a\n" and "a" both read as "a"
        /// and then null, so they match. string.Compare here uses the current culture and is
        /// case-sensitive. A null argument makes StringReader throw.
        /// </summary>
        public static bool CompareScripts(string script1, string script2)
        {
            using (var reader1 = new StringReader(script1))
            using (var reader2 = new StringReader(script2))
            {
                string line1, line2;
                do
                {
                    line1 = reader1.ReadLine();
                    line2 = reader2.ReadLine();
                    if (line1 == null && line2 == null)
                    {
                        // Both ran out together, so every line matched.
                        return true;
                    }

                    if (line1 == null || line2 == null)
                    {
                        // One script has extra lines.
                        return false;
                    }
                } while (string.Compare(line1, line2) == 0);

                return false;
            }
        }

        /// <summary>
        /// Shared by every caller in the process; while true, FilterObjects treats nothing as
        /// excluded.
        /// </summary>
        public static bool CheckFilter { get; set; }

        /// <summary>
        /// Returns true when the file's object matches any excluded entry in either the
        /// database-side or repository-side collection. Both sides are rendered through
        /// GetObjectFilePath2 with an empty root, so the match compares type, schema and name in
        /// path form. With IsCustom, only the bare file name is compared against excluded entries
        /// of type All.
        /// </summary>
        public static bool FilterObjects(string file, DatabaseInfo databaseInfo, bool IsCustom = false)
        {
            if (CheckFilter)
                return false;

            var files = databaseInfo.SqlObjectInfoCollection.SqlObjectInfos.Where(o => o.IsExcluded).ToList();
            files.AddRange(databaseInfo.RepoSideSqlObjectsCollection.SqlObjectInfos.Where(o => o.IsExcluded));

            if (IsCustom)
            {
                var customScriptName = Path.GetFileName(file);
                return files.Any(c => c.Name == customScriptName && c.Type == SqlObjClass.All && c.IsExcluded);
            }
            
            IO.GetObjectFromPath(file, out SqlObjClass type, out string schema, out string name);

            if (type == SqlObjClass.Unknown)
            {
                if (files.Any(o => IO.GetObjectFilePath2(string.Empty, o.Type, o.Schema, o.Name)
                                   == IO.GetObjectFilePath2(string.Empty, type, schema, name)))
                    return true;
                type = SqlObjClass.Unknown;
            }

            return files.Any(o => IO.GetObjectFilePath2(string.Empty, o.Type, o.Schema, o.Name)
                                  == IO.GetObjectFilePath2(string.Empty, type, schema, name));
        }

        /// <summary>
        /// Added, dependency and database changes commit to source control; repository-side
        /// additions, changes and differing files commit to the database; conflicts and any
        /// unlisted value need resolution.
        /// </summary>
        public static ActionType GetActionType(ChangeType changeType)
        {
            switch (changeType)
            {
                case ChangeType.AddedInDatabase:
                case ChangeType.OutOfSyncDependency:
                case ChangeType.ChangedInDatabase:
                    return ActionType.CommitToSourceControl;
                case ChangeType.AddedOnRepository:
                case ChangeType.ChangedOnRepository:
                case ChangeType.DifferentFile:
                    return ActionType.CommitToDatabase;
                case ChangeType.Conflict:
                case ChangeType.StaticScriptConflict:
                    return ActionType.PendingResolution;
                case ChangeType.UpdatableSourceControlConflict:
                    // Only this change type maps to CommitBoth.
                    return ActionType.CommitBoth;
                default:
                    return ActionType.PendingResolution;
            }
        }

        /// <summary>
        /// Returns an empty string for null; otherwise returns the create script. For procedures,
        /// triggers, views and defaults, the object name is rewritten to include the schema and be
        /// delimited with double quotes as perforce. Other classes get the script unchanged.
        /// </summary>
        public static string GetCorrectScriptForTexturalObjects(this ISqlObject sqlObject)
        {
            if (sqlObject == null)
                return string.Empty;

            var rule = sqlObject.ObjectClass == SqlObjClass.Procedure ||
                       sqlObject.ObjectClass == SqlObjClass.Trigger ||
                       sqlObject.ObjectClass == SqlObjClass.View ||
                       sqlObject.ObjectClass == SqlObjClass.Default;

            sqlObject.ScriptCreate(out var objectScript);

            // Starts from the type's default value; only the fields set below differ from it.
            var objectNameHandlingOptions = default(ObjectNameHandlingParameters);
            objectNameHandlingOptions.Including = IncludingType.Include;
            objectNameHandlingOptions.Delimiter = QuoteType.DoubleQuote;
            objectNameHandlingOptions.Rule = DelimitingRule.DelimitByPerforce;
            objectNameHandlingOptions.ObjectOwnerSchema = sqlObject.GetSchemaName();
            objectNameHandlingOptions.ObjectName = sqlObject.Name;

            objectScript = rule
                ? MergeDiff::SelsaRen.Common.Dependency.ServerParser.ScriptTools.HandleObjectNames(
                    objectScript, objectNameHandlingOptions, false)
                : objectScript;

            return objectScript;
        }

        /// <summary>
        /// Expects a full, non-denormalized path; maps a file from any tree to the path the same
        /// object has under databasePath.
        /// </summary>
        public static string GetPath(string file, string databasePath)
        {
            //file should be full path, non denormalized
            IO.GetObjectFromPath(file, out SqlObjClass type, out string schema, out string name);

            return IO.GetObjectFilePath2(databasePath, type, schema, name);
        }

        /// <summary>
        /// Runs the scripter comparison first and the repository comparison second and concatenates
        /// them unmerged; one object can appear in both parts, which MergeDuplicatedObjects groups.
        /// </summary>
        public static List<ActionCenterObject> GetSchemaDifferences(LinkDatabaseInfo linkDatabaseInfo,
            Scripting scripter)
        {
            var databasePath = linkDatabaseInfo.DatabaseInfo.LocalPath;
            var repositoryDirectoryPath = linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath;
            var completeList = new List<ActionCenterObject>();
            completeList.AddRange(CompareScripterAndDatabase(scripter,
                databasePath,
                repositoryDirectoryPath,
                linkDatabaseInfo.DatabaseInfo));
            completeList.AddRange(CompareDatabaseAndRepository(databasePath,
                repositoryDirectoryPath,
                linkDatabaseInfo.DatabaseInfo));

            return completeList;
        }

        /// <summary>
        /// Groups of one are kept. Otherwise only the first and last change types are inspected. If
        /// they are ChangedOnRepository and AddedInDatabase in either order, the file sits in the
        /// database folder while the scripter no longer produces it and the repository lacks it. In
        /// that case the local file is deleted and the whole group is dropped.
        /// </summary>
        private static bool ShouldBeRemoved(IGrouping<string, ActionCenterObject> @group)
        {
            if (@group.ToList().Count == 1)
            {
                return false;
            }

            var first = @group.First().ChangeType;
            var last = @group.Last().ChangeType;

            if (first == ChangeType.ChangedOnRepository && last == ChangeType.AddedInDatabase ||
                first == ChangeType.AddedInDatabase && last == ChangeType.ChangedOnRepository)
            {
                // This deletion runs while the Where clause is enumerated, so the file is removed
                // only when MergeDuplicatedObjects builds its list.
                Utils.SafeExecute(() => IOHelper.DeleteFile(@group.First().LocalScriptPath));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Groups entries by type, schema and normalized name. If every entry is AddedInDatabase or
        /// ChangedOnRepository, or every entry is ChangedInDatabase or AddedInDatabase, the first
        /// entry is kept as is. Any other mix, for example ChangedInDatabase with DifferentFile,
        /// becomes one Conflict entry with PendingResolution. The first entry object is modified in
        /// place, so the input list sees the change.
        /// </summary>
        public static List<ActionCenterObject> MergeDuplicatedObjects(List<ActionCenterObject> completeList)
        {
            var newList = completeList.GroupBy(x =>
                    Path.Combine(x.Type.ToString(), x.Schema, IO.GetNormalizedName(x.Name)))
                .Where(g =>
                {
                    return !ShouldBeRemoved(g);
                })
                .Select(y =>
                {
                    var first = y.First();
                    if (y.Count() > 1)
                    {
                        if (!(y.Any(o =>
                            o.ChangeType != ChangeType.AddedInDatabase &&
                            o.ChangeType != ChangeType.ChangedOnRepository)))
                        {
                            return first;
                        }

                        if (!(y.Any(o =>
                            o.ChangeType != ChangeType.ChangedInDatabase &&
                            o.ChangeType != ChangeType.AddedInDatabase)))
                        {
                            return first;
                        }

                        // The conflict keeps the first entry's local path but takes the repository
                        // path from the last entry, which under GetSchemaDifferences' order comes
                        // from the repository comparison.
                        first.ChangeType = ChangeType.Conflict;
                        first.EditedBy = y.FirstOrDefault()?.EditedBy;
                        first.RemoteScriptPath = y.Last().RemoteScriptPath;
                        first.ActionType = GetActionType(first.ChangeType);
                        first.SourceControlColumn =
                        SetColumnValue(first.Name, y.Last().RemoteScriptPath);
                        return first;
                    }

                    return first;
                })
                .ToList();

            return newList;
        }

        /// <summary>
        /// Returns the name only when the given path names a file existing at call time, so column
        /// values reflect disk state when the list is built.
        /// </summary>
        public static string SetColumnValue(string name, string localScriptPath)
        {
            if (File.Exists(localScriptPath))
                return name;
            return string.Empty;
        }

        /// <summary>
        /// Untracked objects count as not checked.
        /// </summary>
        private static bool GetCheckedForProcessing(SQLObject sqlObject, DatabaseInfo databaseInfo)
        {
            return databaseInfo.SqlObjectInfoCollection[sqlObject] != null
                   && databaseInfo.SqlObjectInfoCollection[sqlObject].CheckedForProcessing;
        }

        /// <summary>
        /// Untracked objects get Guid.Empty.
        /// </summary>
        private static Guid GetMigrationScriptGuid(SQLObject sqlObject, DatabaseInfo databaseInfo)
        {
            if (databaseInfo.SqlObjectInfoCollection[sqlObject] == null)
                return Guid.Empty;

            return databaseInfo.SqlObjectInfoCollection[sqlObject].MigrationScriptGuid;
        }

        /// <summary>
        /// A missing directory gives an empty list; otherwise every .sql file below path is
        /// denormalized and then filtered, dropping paths containing "[Data]" and those under tags
        /// or CustomScripts at the root.
        /// </summary>
        private static List<string> FilterDatabaseFiles(string path)
        {
            if (!Directory.Exists(path))
                return new List<string>();

            return IO.GetDenormalizedPaths(Directory.GetFiles(path, "*.sql", SearchOption.AllDirectories))
                .Where(o => !o.Contains("[Data]")
                            && !o.StartsWith(Path.Combine(path, "tags"))
                            && !o.StartsWith(Path.Combine(path, "CustomScripts"))).ToList();
        }

    }
}
