/*
 * Loads the SQL object scripts found in a folder into the scripting catalog and keeps the objects
 * and the errors from the latest load. SetFolderPath fixes the folder and resets state when the
 * path changes. ReloadFolder reloads only when no load has finished, a refresh is forced, or the
 * last load threw. ReloadInternal builds database settings from the datasource, collects files
 * through the type-to-file map, parses them through MetadataSource into Catalog, and keeps the
 * objects that have a script index. Init and the Catalog property must be set before a reload,
 * because both are read during it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.DataDiff.Engine.Db;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Engine.ScriptFolder;
using SelsaRen.DataDiff.Properties;
using InvalidOperationException = System.InvalidOperationException;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    public class ScriptFolderInfo : SelsaRen.DataDiff.Common.ProgressHelper
    {
        private IScriptFolderDatasource datasource;
        public IScripting Catalog { get; set; }
        private DatabaseInfo dbInfo;
        /// <summary>
        /// Exceptions from parsing and from missing files during a reload; Clear empties it, and
        /// its messages are copied into lastErrors.
        /// </summary>
        private readonly List<Exception> errors = new List<Exception>();
        public IList<String> FilesToParse { get; private set; }
        public String FolderPath { get; private set; }
        /// <summary>
        /// needReload only becomes false at the end of ReloadInternal; Clear and the NeedReload
        /// setter set it back to true.
        /// </summary>
        internal Boolean IsLoaded { get { return !needReload; } }

        /// <summary>
        /// Set when ReloadInternal throws anything but a cancel, so the next ReloadFolder call
        /// reloads even if asked not to.
        /// </summary>
        private Boolean isParsingErrorDetected;
        private MetadataSource metadataSource;
        /// <summary>
        /// Keyed by object key with case kept, so script objects whose keys differ only in case
        /// are held apart.
        /// </summary>
        private readonly Dictionary<String, SqlObject> scriptObjects = new Dictionary<string, SqlObject>(StringComparer.Ordinal);
        /// <summary>
        /// Error text from the latest reload; Clear replaces it, and every ReloadFolder call
        /// appends it to the caller's builder.
        /// </summary>
        private StringBuilder lastErrors = new StringBuilder();
        private Boolean needReload = true;
        public Boolean NeedReload { set { needReload = value; } }
        public ICoreProject Project { get; set; }

        /// <summary>
        /// Clear informations about an opened source
        /// </summary>
        public void Clear()
        {
            dbInfo = null;
            // FolderPath and FilesToParse survive Clear, so the next ReloadFolder reloads the same
            // folder.
            scriptObjects.Clear();
            errors.Clear();
            lastErrors = new StringBuilder();
            needReload = true;
        }

        /// <summary>
        /// Clear the cache of name of parsed files
        /// </summary>
        public void ClearParsedFiles()
        {
            FilesToParse = null;
        }

        /// <summary>
        /// Init metadata source
        /// </summary>
        /// <param name="connectionInfo">A DataDiffSession object</param>
        public virtual void Init(DataDiffDatabaseInfo connectionInfo)
        {
            // After these two steps FilesToParse is null until ReloadInternal fills it.
            FilesToParse = new List<String>();
            ClearParsedFiles();
            // Collation and compatibility level are read from this datasource by InitDbInfo and
            // ReloadInternal.
            datasource = connectionInfo;
        }

        protected IList<string> GetFilesFromFolder(SqlObjClass type, DbTypeToFileNameMap map)
        {
            // Paths are compared ignoring case, so a file matched by two map items is listed once.
            Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DbTypeToFileNameMapItem item in map.Items)
            {
                string folder = FolderPath;
                if (item.IsIncluded)
                {
                    // The subfolder name comes from dbInfo's server and database names, so dbInfo
                    // must be set first, which ReloadInternal does.
                    if (item.WriteToSubfolder)
                        folder += "\\" + item.BuildFileName(dbInfo.ServerName, dbInfo.DatabaseName, null, null);

                    if (Directory.Exists(folder))
                    {
                        // Only files directly in the folder whose names end with the item's
                        // extension are picked up; subfolders are not searched.
                        string[] files = Directory.GetFiles(folder, "*" + item.Extension);
                        foreach (string file in files)
                        {
                            if (!names.ContainsKey(file))
                                names.Add(file, file);
                        }
                    }
                }
            }
            return new List<string>(names.Keys);
        }

        /// <summary>
        /// Derived classes can override this to supply their own file list; ReloadInternal treats a
        /// null result as an empty list.
        /// </summary>
        protected virtual IList<string> GetFilesInternal(SqlObjClass type, DbTypeToFileNameMap map)
        {
            return GetFilesFromFolder(type, map);
        }

        internal void ReloadFolder(bool forceRefresh, DbTypeToFileNameMap map, StringBuilder sbErrors)
        {
            if (FolderPath == null)
                throw new InvalidOperationException();

            // Reload when nothing is loaded, a refresh is forced, or the last reload threw.
            if (!IsLoaded | forceRefresh || isParsingErrorDetected)
            {
                Clear();
                try
                {
                    // The Boolean result is not used; errors reach the caller through lastErrors.
                    ReloadInternal(map, lastErrors);
                    isParsingErrorDetected = false;
                }
                catch (ECancelException)
                {
                    // A cancel leaves the error flag as it was; Clear has already set needReload,
                    // so the next call reloads anyway.
                    throw;
                }
                catch (Exception)
                {
                    isParsingErrorDetected = true;
                    throw;
                }
            }

            // lastErrors is appended even when no reload ran, so repeated calls add the same
            // messages again.
            if (sbErrors != null)
                sbErrors.Append(lastErrors);
        }

        internal void SetFolderPath(String newPath, bool forceRefresh)
        {
            if (newPath != null)
            {
                DirectoryInfo fullFolder = null;

                try
                {
                    // DirectoryInfo turns a relative path into a full one, so the comparison below
                    // works on full paths.
                    fullFolder = new DirectoryInfo(newPath);
                }
                catch(Exception)
                {
                }
                // Case is ignored, so changing "C:\Scripts" to "c:\scripts" forces no refresh
                // unless the caller asked for one.
                if (string.Compare(FolderPath, fullFolder.FullName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    forceRefresh = true;
                    FolderPath = fullFolder.FullName;
                    FilesToParse = null;
                }
            }
            else
            {
                // With no path, ReloadFolder throws until a new path is set.
                FolderPath = null;
                forceRefresh = true;
            }
            if (forceRefresh)
                Clear();
        }

        private DatabaseInfo InitDbInfo()
        {
            // The server and database names come from the datasource when it is a
            // BaseConnectionInfo, otherwise fixed defaults are used.
            DatabaseInfo result = new DatabaseInfo();
            //get default name
            BaseConnectionInfo conInfo = datasource as BaseConnectionInfo;
            result.ServerName = (conInfo == null) ? "s1" : conInfo.ServerName;
            result.DatabaseName = (conInfo == null) ? "d1" : conInfo.DatabaseName;
            result.DefaultSchema = "dbo";
            // A missing collation is written back to the datasource, so ReloadInternal later reads
            // the same value.
            if (datasource.DefaultCollation == null)
                datasource.DefaultCollation = Collations.DefaultCollation;
            // Case sensitivity follows the collation and later sets the parser's IsCaseInsensitive
            // flag.
            result.IsCaseSensitive = Collations.IsCaseSensitive(datasource.DefaultCollation);
            switch (datasource.CompatibilityLevel)
            {
                case ScriptCompatibilityLevel.Sql2000:
                    result.ServerVersion = ServerVersions.Sql2000;
                    break;
                case ScriptCompatibilityLevel.Sql2005:
                    result.ServerVersion = ServerVersions.Sql2005;
                    break;
                case ScriptCompatibilityLevel.Sql2008:
                    result.ServerVersion = ServerVersions.Sql2008;
                    break;
                case ScriptCompatibilityLevel.Sql2012:
                    result.ServerVersion = ServerVersions.Sql2012;
                    break;
                case ScriptCompatibilityLevel.Sql2014:
                    result.ServerVersion = ServerVersions.Sql2014;
                    break;
                case ScriptCompatibilityLevel.Sql2016:
                    result.ServerVersion = ServerVersions.Sql2016;
                    break;
                case ScriptCompatibilityLevel.Sql2017:
                    result.ServerVersion = ServerVersions.Sql2017;
                    break;
                case ScriptCompatibilityLevel.Sql2019:
                    result.ServerVersion = ServerVersions.Sql2019;
                    break;
                // Levels not listed above fall back to Sql2000.
                default:
                    result.ServerVersion = ServerVersions.Sql2000;
                    break;
            }
            return result;
        }

        /// <summary>
        /// MetadataSource calls this for each parse message. The text is reworded, known harmless
        /// notices are dropped, and the rest are kept as FileParsingException. For example, a
        /// message with both "DROP statement is ignored for" and "Object does not exist" is
        /// dropped, but one with only the first phrase is kept.
        /// </summary>
        private void ProcessParseErrors(string error)
        {
            if (!string.IsNullOrEmpty(error))
            {
                // dirty fix, forgot to make tool line independent
                error = error.Replace("errors:\\n", "errors:\n");
                // The rewording runs before the filters, so the phrases below must match the
                // reworded text.
                error = error.Replace("is duplicate. It ignored.", "is duplicated. It's ignored.");
                error = error.Replace(": Parsing errors: Error :", ": Parsing errors:");
                if (error.Contains("DROP statement is ignored for") && error.Contains("Object does not exist"))
                    return;
                if (error.Contains("is ignored: object already exists."))
                    return;
                if (error.Contains("Alter operation ignored for the object") || error.Contains("Alter operation was ignored for object"))
                    return;
                if (error.Contains("ForeignKey") && error.Contains("ignored. Table"))
                    return;
                if (error.Contains("Trigger") && error.Contains("ignored. Table or view"))
                    return;
                if (error.Contains("Ignored index column of index"))
                    return;
                if (error.Contains("Extended property ignored") || error.Contains("Ignore extended property"))
                    return;
                
                if (error.Contains("Unknown type CREATE SEQUENCE in PermissionType expression"))
                    return;

                // Any message that no filter above matched counts as a load error.
                errors.Add(new FileParsingException(error));
            }
        }

        private Boolean ReloadInternal(DbTypeToFileNameMap map, StringBuilder sbErrors)
        {
            // dbInfo is set first because GetFilesFromFolder uses its names for subfolders.
            dbInfo = InitDbInfo();

            FilesToParse = GetFilesInternal(
                SqlObjClass.Table |
                SqlObjClass.View |
                SqlObjClass.Procedure |
                SqlObjClass.User |
                SqlObjClass.Schema |
                SqlObjClass.Function |
                SqlObjClass.Trigger |
                SqlObjClass.Synonym |
                SqlObjClass.Assembly
                , map);

            if (FilesToParse == null)
                FilesToParse = new List<String>();

            if (FilesToParse.Count == 0)
            {
                try
                {
                    //if there is no files MetadataSource will throw an exception, so an empty file is created
                    string fileName = System.IO.Path.GetTempFileName();
                    System.IO.File.WriteAllBytes(fileName, new byte[0]);
                    // If the temp file cannot be created, the IOException is ignored and the list
                    // stays empty.
                    FilesToParse.Add(fileName);
                }
                catch (System.IO.IOException)
                {
                    //just ignore this exception 
                }
            }

            // Progress runs from zero to the file count, which includes the empty temp file.
            InitProgress(string.Format(strings.ReloadingFolder, FolderPath), 0, FilesToParse.Count);
            try
            {
                metadataSource = new MetadataSource(FilesToParse);
                metadataSource.Description.Collation = datasource.DefaultCollation;
                metadataSource.Description.IsCaseInsensitive = !dbInfo.IsCaseSensitive;
                metadataSource.Description.Name = dbInfo.DatabaseName;
                // Version and ServerVersion both take the integer value of the compatibility
                // level.
                metadataSource.Description.Version = (int)datasource.CompatibilityLevel;
                metadataSource.Description.ServerVersion = (int)datasource.CompatibilityLevel;

                //parsing errors..
                metadataSource.OnParseError = ProcessParseErrors;
                // The compatibility level is set before Free and Init, so the catalog is loaded
                // and formatted at the same level.
                this.Catalog.FormatProvider.Options.ScriptCompatibility = datasource.CompatibilityLevel;
                this.Catalog.Free();
                this.Catalog.Init(metadataSource);
            }
            catch (DirectoryNotFoundException exception)
            {
                // A missing folder or file is recorded as an error instead of thrown; any other
                // exception goes up to ReloadFolder.
                errors.Add(exception);
            }
            catch (FileNotFoundException exception)
            {
                errors.Add(exception);
            }

            foreach (SqlObject sqlObj in this.Catalog.Objects)
            {
                // Objects whose ScriptIndex is below zero are not kept.
                if (sqlObj.ScriptIndex >= 0)
                {
                    // Keys are compared by exact case, so two objects with the same key throw
                    // here; the exception reaches ReloadFolder and sets the error flag.
                    scriptObjects.Add(sqlObj.Key, sqlObj);
                }
            }

            if (sbErrors != null)
                foreach (Exception ex in errors)
                    sbErrors.AppendFormat("{0}\n", ex.Message);

            // The folder counts as loaded even when errors were found; the result is true only if
            // there were none.
            needReload = false;
            return errors.Count == 0;
        }
    }
}
