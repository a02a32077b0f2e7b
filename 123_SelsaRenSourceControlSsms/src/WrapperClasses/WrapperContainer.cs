/*
 * Keeps a static, case-insensitive map from a server-and-database key to its DatabaseMappingInfo.
 * The map is filled from the known source-control connections when the type loads and is then
 * changed through the add and remove methods. The map is used to turn Object Explorer node
 * contexts or object descriptors into source-control project folders, object mappings, SQL objects
 * and scripts. Scripting runs through SetDifferentScriptOptions, then ScriptCreate, then
 * GetObjectNameHandlingParamsForSync, which change formatter options for one call and then set
 * them back. Most script methods write to a fixed file name, delete any earlier file first and
 * return its path, so each call replaces the last result of that kind. Static table data is
 * scripted as INSERTs with an SMO Scripter, or read into a DataTable and serialised to a file.
 */
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.SourceControl.SC.Wrapper;
using Settings = SelsaRen.SourceControlUI.UI.Settings;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    internal static class WrapperContainer
    {
        /// <summary>
        /// Compared with info.Type cast to long in GetObjectScriptRefreshed, where a match sends
        /// the request down the static-data scripting path instead of normal object scripting.
        /// </summary>
        private const long StaticDataObjectClass = 4611686018427387904L;

        /// <summary>
        /// Written by the StatementCompleted handler in GetStaticDataScript and read right after
        /// ExecuteNonQuery. Being static, it is shared by all calls, and it is reset to 0 only when
        /// the count exceeds 50000.
        /// </summary>
        private static int s_recordCount;

        /// <summary>
        /// Seeds the map from the connections known at type load. The list is copied before
        /// iterating. Entries with an empty server or database produce a null key and are skipped.
        /// If two connections give the same key, for example names that differ only by case, the
        /// first is kept.
        /// </summary>
        static WrapperContainer()
        {
            MappedDatabases = new Dictionary<string, DatabaseMappingInfo>(StringComparer.OrdinalIgnoreCase);
            var connections = new List<IScInfoWrapper>(SourceControlExtHelper.ScConnections);
            foreach (var info in connections)
            {
                string dbKey = GetDatabaseMappingKey(info.Server, info.Database);
                if (!string.IsNullOrEmpty(dbKey) && !MappedDatabases.ContainsKey(dbKey))
                {
                    var dmi = new DatabaseMappingInfo(info.Server, info.Database, info.SCInfo);
                    MappedDatabases.Add(dbKey, dmi);
                }
            }
        }

        /// <summary>
        /// Only the property is read-only. The dictionary itself can still be changed by any caller
        /// in the assembly, not only through the add and remove methods.
        /// </summary>
        public static Dictionary<string, DatabaseMappingInfo> MappedDatabases { get; }

        /// <summary>
        /// Lookup uses the same key builder as adding, so server-name formatting and quote doubling
        /// are the same on both sides. Returns null when either name is empty or the pair is not
        /// mapped.
        /// </summary>
        public static DatabaseMappingInfo GetDatabaseMapping(string serverName, string databaseName)
        {
            string dbKey = GetDatabaseMappingKey(serverName, databaseName);
            if (string.IsNullOrEmpty(dbKey))
                return null;

            DatabaseMappingInfo dmi;
            if (!MappedDatabases.TryGetValue(dbKey, out dmi))
                return null;

            return dmi;
        }

        /// <summary>
        /// The first mapping for a key wins. A later add for a key that already exists is ignored
        /// and does not replace the stored entry. A mapping whose server or database name is empty
        /// is not stored.
        /// </summary>
        public static void AddDatabaseMappingInfo(DatabaseMappingInfo dmi)
        {
            string dbKey = GetDatabaseMappingKey(dmi.DatabaseInfo.ServerName, dmi.DatabaseInfo.DatabaseName);
            if (string.IsNullOrEmpty(dbKey))
                return;

            if (!MappedDatabases.ContainsKey(dbKey))
            {
                MappedDatabases.Add(dbKey, dmi);
            }
        }

        /// <summary>
        /// Builds the key and delegates to the private overload, which calls UnmapObject on the
        /// entry before taking it out of the map.
        /// </summary>
        public static void RemoveDatabaseMappingInfo(string serverName, string databaseName)
        {
            RemoveDatabaseMappingInfo(GetDatabaseMappingKey(serverName, databaseName));
        }

        /// <summary>
        /// Only Database and Folder nodes can resolve. A Database node gives the mapping's root
        /// SourceControlItem. A Folder node first turns its folder name into an object class;
        /// SqlObjClass.All means no specific class, so it returns null. The class then picks the
        /// matching folder of the mapping. Any other node type gives null.
        /// </summary>
        public static ISCItem GetSourceControlFolder(SsmsNodeContext context)
        {
            ISCItem scItem = null;
            DatabaseMappingInfo dmi;

            switch (context.NodeType)
            {
                case "Database":
                    dmi = GetDatabaseMapping(context.Server, context.Database);

                    if (dmi != null)
                        scItem = dmi.SourceControlItem;
                    break;

                case "Folder":
                    SqlObjClass type = context.GetObjectClassFromFolderName();

                    if (type == SqlObjClass.All)
                        return null;

                    dmi = GetDatabaseMapping(context.Server, context.Database);

                    if (dmi != null)
                    {
                        scItem = dmi.GetScFolder(type);
                    }

                    break;

                default:
                    return null;
            }

            // Items that are not of Project type are dropped, so callers get either a project
            // folder or null, never some other kind of item.
            if (scItem != null && scItem.Type == SourceControlItemType.Project)
                return scItem;
            else return null;
        }

        /// <summary>
        /// Works like the Folder branch above, except that the object class is taken from the
        /// node's object name rather than from a folder name.
        /// </summary>
        public static ISCItem GetSourceControlFolderFromObject(SsmsNodeContext context)
        {
            ISCItem scItem = null;
            DatabaseMappingInfo dmi;


            SqlObjClass type = context.GetObjectClassFromObjectName();

            if (type == SqlObjClass.All)
                return null;

            dmi = GetDatabaseMapping(context.Server, context.Database);

            if (dmi != null)
            {
                scItem = dmi.GetScFolder(type);
            }


            if (scItem != null && scItem.Type == SourceControlItemType.Project)
                return scItem;
            else return null;
        }

        /// <summary>
        /// Unlike the other overloads, this builds a new MappedObjects from dmi.InvalidateDatabase
        /// on every call instead of reading dmi.MappedObjects. The mapping found there, together
        /// with the context's type, schema and name, is passed to dmi.NewName, and that result is
        /// returned.
        /// </summary>
        public static IObjectMappingInfo GetObject(SsmsNodeContext context)
        {
            DatabaseMappingInfo dmi = GetDatabaseMapping(context.Server,
                context.Database);

            if (dmi != null)
            {
                // A new MappedObjects is made on each call, so nothing looked up here is kept
                // between calls.
                MappedObjects mo = new MappedObjects(dmi.InvalidateDatabase);

                IObjectMappingInfo miOld = mo.GetObjectMapping(context);
                IObjectMappingInfo result = dmi.NewName(miOld,
                    context.ObjectType, context.Schema, context.Name);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Same lookup as the context overload, but it reads the cached dmi.MappedObjects and takes
        /// the type, schema and name from the SqlObjectInfo.
        /// </summary>
        public static IObjectMappingInfo GetObject(SqlObjectInfo objInfo)
        {
            DatabaseMappingInfo dmi = GetDatabaseMapping(objInfo.Server,
                objInfo.Database);

            if (dmi != null)
            {
                IObjectMappingInfo miOld = dmi.MappedObjects.GetObjectMapping(
                    objInfo.Type, objInfo.Schema, objInfo.Name);
                IObjectMappingInfo result = dmi.NewName(miOld,
                    objInfo.Type, objInfo.Schema, objInfo.Name);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Takes the server, database and object identity as separate values. Returns null when the
        /// database is not mapped.
        /// </summary>
        public static IObjectMappingInfo GetObject(string server, string database, SqlObjClass type, string schema, string name)
        {
            DatabaseMappingInfo dmi = GetDatabaseMapping(server, database);

            if (dmi != null)
            {
                IObjectMappingInfo miOld = dmi.MappedObjects.GetObjectMapping(type, schema, name);
                IObjectMappingInfo result = dmi.NewName(miOld, type, schema, name);
                return result;
            }

            return null;
        }

        /// <summary>
        /// The null-conditional gives null when the database is not mapped. It does not guard
        /// against GetSqlObject itself returning null.
        /// </summary>
        public static ISqlObject GetSqlObject(SqlObjectInfo info)
        {
            DatabaseMappingInfo dmi = GetDatabaseMapping(info.Server,
                info.Database);
            return dmi?.DatabaseInfo.GetSqlObject(info.Type, 
                info.Schema, info.Name, OptionalAction.None);
        }

        /// <summary>
        /// Gives an empty string both when the database is not mapped and when the object cannot be
        /// found. The optional action is passed on to GetSqlObject unchanged.
        /// </summary>
        public static string GetObjectScript(SqlObjectInfo info, OptionalAction action = OptionalAction.None)
        {
            DatabaseMappingInfo dmi = GetDatabaseMapping(info.Server,
                info.Database);

            ISqlObject obj = dmi?.DatabaseInfo.GetSqlObject(info.Type, 
                info.Schema, info.Name, action);
            return obj == null ? string.Empty : SetDifferentScriptOptions(obj);
        }

        /// <summary>
        /// Copies the mapping's comparison options onto the formatter options of the scripting
        /// instance. Some source flags feed two targets: IgnoreBoundDefaultsAndRules sets both
        /// IgnoreBoundDefaults and IgnoreBoundRules, and IgnoreChecksAndDefaults sets both
        /// IgnoreChecks and IgnoreDefaults.
        /// </summary>
        public static void SetComparisonOptions(IScripting scripting, IDatabaseMappingInfo dmi)
        {
            scripting.FormatProvider.Options.IgnoreCase = dmi.ComparisonOptions.IgnoreCase;
            scripting.FormatProvider.Options.IgnoreComments = dmi.ComparisonOptions.IgnoreComments;
            scripting.FormatProvider.Options.IgnoreSpace = dmi.ComparisonOptions.IgnoreSpace;
            scripting.FormatProvider.Options.IgnoreWithEncryption = dmi.ComparisonOptions.IgnoreWithEncryption;
            scripting.FormatProvider.Options.IgnoreANSIOptions = dmi.ComparisonOptions.IgnoreANSIOptions;
            scripting.FormatProvider.Options.IgnoreAuthorization = dmi.ComparisonOptions.IgnoreAuthorization;
            scripting.FormatProvider.Options.IgnoreBoundDefaults = dmi.ComparisonOptions.IgnoreBoundDefaultsAndRules;
            scripting.FormatProvider.Options.IgnoreBoundRules = dmi.ComparisonOptions.IgnoreBoundDefaultsAndRules;
            scripting.FormatProvider.Options.IgnoreCaseInNames = dmi.ComparisonOptions.IgnoreCaseInNames;
            scripting.FormatProvider.Options.IgnoreExtendedProperties = dmi.ComparisonOptions.IgnoreExtendedProperties;
            scripting.FormatProvider.Options.IgnorePermissions = dmi.ComparisonOptions.IgnorePermissions;
            scripting.FormatProvider.Options.IgnoreReplicationTriggers = dmi.ComparisonOptions.IgnoreReplicationTriggers;
            // Inverted: ignoring system objects in the comparison options means they are not
            // loaded.
            scripting.FormatProvider.Options.LoadSystemObjects = !dmi.ComparisonOptions.IgnoreSystemObjects;
            scripting.FormatProvider.Options.IgnoreDmlTriggersOrder = dmi.ComparisonOptions.IgnoreDmlTriggersOrder;
            scripting.FormatProvider.Options.IgnoreAnsiPadding = dmi.ComparisonOptions.IgnoreAnsiPadding;
            scripting.FormatProvider.Options.IgnoreIndexSortOrder = dmi.ComparisonOptions.IgnoreIndexSortOrder;
            scripting.FormatProvider.Options.IgnoreChecks = dmi.ComparisonOptions.IgnoreChecksAndDefaults;
            scripting.FormatProvider.Options.IgnoreDefaults = dmi.ComparisonOptions.IgnoreChecksAndDefaults;
            scripting.FormatProvider.Options.IgnoreChangeTracking = dmi.ComparisonOptions.IgnoreChangeTracking;
            scripting.FormatProvider.Options.IgnoreCollations = dmi.ComparisonOptions.IgnoreCollations;
            scripting.FormatProvider.Options.IgnoreConstraintNames = dmi.ComparisonOptions.IgnoreConstraintNames;
            scripting.FormatProvider.Options.IgnoreFileGroups = dmi.ComparisonOptions.IgnoreFileGroups;
            scripting.FormatProvider.Options.IgnoreDataCompression = dmi.ComparisonOptions.IgnoreDataCompression;
            scripting.FormatProvider.Options.IgnoreFillfactor = dmi.ComparisonOptions.IgnoreFillfactor;
            scripting.FormatProvider.Options.IgnoreForeignKeysActions = dmi.ComparisonOptions.IgnoreForeignKeysActions;
            scripting.FormatProvider.Options.IgnoreForeignKeys = dmi.ComparisonOptions.IgnoreForeignKeys;
            scripting.FormatProvider.Options.IgnoreFullTextIndexes = dmi.ComparisonOptions.IgnoreFullTextIndexes;
            scripting.FormatProvider.Options.IgnoreIdentity = dmi.ComparisonOptions.IgnoreIdentity;
            scripting.FormatProvider.Options.IgnoreIdentitySeedAndIncrement = dmi.ComparisonOptions.IgnoreIdentitySeedAndIncrement;
            scripting.FormatProvider.Options.IgnoreIndexes = dmi.ComparisonOptions.IgnoreIndexes;
            scripting.FormatProvider.Options.IgnoreIndexesName = dmi.ComparisonOptions.IgnoreIndexesName;
            scripting.FormatProvider.Options.IgnoreNotForReplication = dmi.ComparisonOptions.IgnoreNotForReplication;
            scripting.FormatProvider.Options.IgnoreIndexLock = dmi.ComparisonOptions.IgnoreIndexLock;
            scripting.FormatProvider.Options.IgnorePrimaryKeys = dmi.ComparisonOptions.IgnorePrimaryKeys;
            scripting.FormatProvider.Options.IgnoreSecondaryAttributes = dmi.ComparisonOptions.IgnoreSecondaryAttributes;
            scripting.FormatProvider.Options.IgnoreStatistics = dmi.ComparisonOptions.IgnoreStatistics;
            scripting.FormatProvider.Options.IgnoreUniques = dmi.ComparisonOptions.IgnoreUniques;
            scripting.FormatProvider.Options.IgnoreUserDefinedDataTypes = dmi.ComparisonOptions.IgnoreUserDefinedDataTypes;
            scripting.FormatProvider.Options.IgnoreWithNoCheck = dmi.ComparisonOptions.IgnoreWithNoCheck;
            scripting.FormatProvider.Options.IgnoreLockEscalation = dmi.ComparisonOptions.IgnoreLockEscalation;
            // These last four settings are fixed and do not depend on the mapping: no error
            // blocks, no comments, no PRINT statements and no existence checks.
            scripting.FormatProvider.Options.IncludeError = false;
            scripting.FormatProvider.Options.SuppressComments = true;
            scripting.FormatProvider.Options.SuppressPrintStatements = true;
            scripting.FormatProvider.Options.CheckForExistence = false;
        }

        /// <summary>
        /// Turns IgnoreAnsiPadding on unconditionally. It must run after SetComparisonOptions,
        /// because that method would otherwise overwrite this value with the mapping's own setting.
        /// </summary>
        public static void IgnoreAnsiPaddingWhenApplyingToDatabase(IScripting scripting, IDatabaseMappingInfo dmi)
        {
            scripting.FormatProvider.Options.IgnoreAnsiPadding = true;
        }

        /// <summary>
        /// The earlier dbScript.sql is deleted before the null check on dmi, so even a call that
        /// returns null removes the previous file. Returns the file path on success and null when
        /// the object cannot be found.
        /// </summary>
        public static string GetObjectScriptFromCommitPageObject(ICommitPageObject cpo, 
            IDatabaseMappingInfo dmi)
        {
            string temporaryScriptPath = Path.Combine(Settings.TemporaryFolderPath, "dbScript.sql");

            if (File.Exists(temporaryScriptPath))
                File.Delete(temporaryScriptPath);

            if (dmi == null)
                return null;

            ISqlObject obj = dmi.DatabaseInfo.GetSqlObject(cpo.ObjectType,
                cpo.Schema, cpo.Name, OptionalAction.None);

            if (obj == null)
            {
                if (cpo.Schema.Contains("@"))
                {
                    string changedSchema = cpo.Schema.Replace("@", "\\");
                    obj = dmi.DatabaseInfo.GetSqlObject(cpo.ObjectType,
                        changedSchema, cpo.Name, OptionalAction.None);

                    if (obj == null)
                        return null;
                }
                else
                    return null;
            }

            string scriptText = SetDifferentScriptOptions(obj);
            File.WriteAllText(temporaryScriptPath, scriptText);
            return temporaryScriptPath;
        }


        /// <summary>
        /// When resolvedScript.sql already exists and clear is false, its path is returned as is
        /// and cpo.ResolveScript is not written. The ResolveConflictObject overload below behaves
        /// the same way on the same file.
        /// </summary>
        public static string WriteResolvedConflictScript(CommitPageObject cpo, bool clear)
        {
            string temporaryScriptPath = Path.GetTempPath() + "resolvedScript.sql";

            if (File.Exists(temporaryScriptPath))
            {
                if (clear)
                    File.Delete(temporaryScriptPath);
                else return temporaryScriptPath;
            }

            File.WriteAllText(temporaryScriptPath,
                cpo.ResolveScript);
            return temporaryScriptPath;
        }

        public static string WriteResolvedConflictScript(ResolveConflictObject rco, bool clear)
        {
            string temporaryScriptPath = Path.GetTempPath() + "resolvedScript.sql";

            if (File.Exists(temporaryScriptPath))
            {
                if (clear)
                    File.Delete(temporaryScriptPath);
                else return temporaryScriptPath;
            }

            File.WriteAllText(temporaryScriptPath,
                rco.ResolveScript);
            return temporaryScriptPath;
        }

        /// <summary>
        /// name must contain " [Data]", which is cut off to get the table name. For example,
        /// "Orders [Data]" becomes "Orders". Without that marker IndexOf returns -1 and Substring
        /// throws.
        /// </summary>
        public static IEnumerable<string> GetStaticDataScriptArray(string schema, string name, IDatabaseMappingInfo dmi)
        {
            string nameWithoutStaticExtension = name.Substring(0, name.IndexOf(" [Data]", StringComparison.Ordinal));

            Server server = new Server(((DatabaseMappingInfo)dmi).ServerConnection);
            Scripter scripter = GetDatabase(server);
            Database currentDatabase = server.Databases[dmi.DatabaseInfo.DatabaseName];
            try
            {
                Table table = currentDatabase.Tables[nameWithoutStaticExtension, schema];
                table.Refresh();

                return scripter.EnumScript(new SqlSmoObject[] { table });
            }
            catch (NullReferenceException)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Builds a Scripter that emits data only, with no schema and no dependent objects, so the
        /// output is INSERT statements for one table.
        /// </summary>
        private static Scripter GetDatabase(Server server)
        {
            return new Scripter(server)
            {
                Options = {ScriptData = true, ScriptSchema = false, WithDependencies = false}
            };
        }

        /// <summary>
        /// Writes the data script of one table to staticDataScript.sql and returns its path, or
        /// null if the table cannot be found. isTooLarge becomes true above 50000 rows, so exactly
        /// 50000 is not too large. The script is still written either way, and the flag is left for
        /// the caller to act on.
        /// </summary>
        public static string GetStaticDataScript(string schema, string name, DatabaseMappingInfo dmi, out bool isTooLarge)
        {
            isTooLarge = false;
            string temporaryScriptPath = Path.Combine(Settings.TemporaryFolderPath, "staticDataScript.sql");

            if (File.Exists(temporaryScriptPath))
                File.Delete(temporaryScriptPath);

            string nameWithoutStaticExtension = name.Substring(0, name.IndexOf(" [Data]", StringComparison.Ordinal));

            Server server = new Server(dmi.ServerConnection);
            Scripter scripter = GetDatabase(server);
            Database currentDatabase = server.Databases[dmi.DatabaseInfo.DatabaseName];
            Table table = currentDatabase.Tables[nameWithoutStaticExtension, schema];

            if (table == null)
            {
                // Here the '@'-to-backslash retry is applied to the table name, not the schema,
                // and the changed name is used as the table name.
                if (nameWithoutStaticExtension.Contains("@"))
                {
                    string changedSchema = nameWithoutStaticExtension.Replace("@", "\\");
                    table = currentDatabase.Tables[changedSchema, schema];

                    if (table == null)
                        return null;
                }
                else
                    return null;
            }

            // RowCount comes from SMO table properties. When that property is not available, the
            // catch counts the rows by running the query directly.
            try
            {
                if (table.RowCount > 50000)
                    isTooLarge = true;
            }
            catch (UnknownPropertyException)
            {
                SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(dmi.DatabaseInfo.ConnectionString);
                // The catalog is the text between '[' and ']' in DatabaseForSysObjects. For
                // example, "[ShadowDb]" gives "ShadowDb".
                Match match = Regex.Match(dmi.ScConnectionInfo.ScConnectionInfo.DatabaseForSysObjects, @"(?<=\[)[^}]*(?=\])");
                scsb.InitialCatalog = match.Value;

                using (SqlConnection connection = new SqlConnection(scsb.ConnectionString))
                {
                    // Closing brackets are doubled so that names stay inside their delimiters. For
                    // example, schema "a]b" becomes "[a]]b]".
                    using (SqlCommand command = new SqlCommand(string.Format("select * from [{0}].[{1}]", schema.Replace("]", "]]"), nameWithoutStaticExtension.Replace("]", "]]")), connection))
                    {
                        if (connection.State == ConnectionState.Closed)
                            connection.Open();

                        // StatementCompleted reports the number of rows the SELECT affected. That
                        // count goes through the shared static field so it can be read after
                        // ExecuteNonQuery returns.
                        command.StatementCompleted += (s, e) =>
                        {
                            s_recordCount = e.RecordCount;
                        };
                        command.ExecuteNonQuery();

                        if (s_recordCount > 50000)
                        {
                            s_recordCount = 0;
                            isTooLarge = true;
                        }
                    }
                }
            }

            try
            {
                IEnumerable<string> scriptArray = scripter.EnumScript(new SqlSmoObject[] { table });

                // The file was deleted at the start, so appending starts from an empty file. If
                // scripting fails, the error is only logged and the path is still returned, even
                // though the file may be missing or incomplete.
                using (StreamWriter sw = File.AppendText(temporaryScriptPath))
                {
                    foreach (string line in scriptArray)
                    {
                        sw.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in WrapperContainer:: GSDS", ex);
            }
            return temporaryScriptPath;
        }

        /// <summary>
        /// Matches Owner and Name with case-sensitive, ordinal Equals and returns true for the
        /// first matching table that has a primary key. An empty list, or a match with no key,
        /// gives false.
        /// </summary>
        public static bool CheckForPk(string schema, 
            string name, List<SqlTable> tablesWithPk)
        {
            foreach (var table in tablesWithPk)
            {
                if (table.Owner.Equals(schema) && table.Name.Equals(name) && 
                    table.HasPrimaryKey)
                    return true;
            }

            return false;
        }


        public static string GetObjectScriptRefreshed(SqlObjectInfo info)
        {
            DatabaseMappingInfo dmi = GetDatabaseMapping(info.Server,
                info.Database);

            if (dmi == null)
                return string.Empty;
            // The mapping's comparison options are applied to the scripter from
            // dmi.DatabaseInfo.GetScripter() before the object is refreshed and scripted.
            SetComparisonOptions(dmi.DatabaseInfo.GetScripter(), dmi);
            string temporaryScriptPath = Path.Combine(Settings.TemporaryFolderPath, "dbScriptHistory.sql");

            // dbScriptHistory.sql is deleted on both paths. The static-data path returns the path
            // from GetStaticDataScript instead, which may be null if the table is not found.
            if (File.Exists(temporaryScriptPath))
                File.Delete(temporaryScriptPath);

            if ((long)info.Type == StaticDataObjectClass)
            {
                bool isTooLarge;
                temporaryScriptPath = GetStaticDataScript(info.Schema, info.Name, dmi, out isTooLarge);
            }
            else
            {
                // The refreshed lookup is used so the script reflects the object as it is now in
                // the database. A missing object gives an empty string rather than a path.
                ISqlObject obj = dmi.DatabaseInfo.GetSqlObjectRefreshed(info.Type, info.Schema, info.Name);
                if (obj == null)
                {
                    return string.Empty;
                }
                string scriptText = SetDifferentScriptOptions(obj);
                File.WriteAllText(temporaryScriptPath, scriptText);
            }

            return temporaryScriptPath;
        }

        /// <summary>
        /// Saves DontScriptFulltextIndexesInsideTable, sets it to false so full-text indexes are
        /// scripted inside the table, and restores it after either branch has scripted.
        /// </summary>
        public static string SetDifferentScriptOptions(ISqlObject sqlObject)
        {
            string script;
            bool dontScriptFullTextInside = sqlObject.Formater.Options.DontScriptFulltextIndexesInsideTable;
            sqlObject.Formater.Options.DontScriptFulltextIndexesInsideTable = false;

            // Objects named dbo or guest are scripted as sync statements with errors,
            // PRINTs and comments suppressed.
            if (sqlObject.Name == "dbo" || sqlObject.Name == "guest")
            {
                bool tempIncludeError = sqlObject.Formater.Options.IncludeError;
                bool isSuppressPrintStatements = sqlObject.Formater.Options.SuppressPrintStatements;
                bool isSuppressComments = sqlObject.Formater.Options.SuppressComments;
                sqlObject.Formater.Options.IncludeError = false;
                sqlObject.Formater.Options.SuppressPrintStatements = true;
                sqlObject.Formater.Options.SuppressComments = true;
                sqlObject.Formater.Options.ScriptType = ObjectScriptType.Sync;
                ScriptCreate(sqlObject, out script);
                // The script type is set back to Show, not to the value it held
                // before, unlike the other options here.
                sqlObject.Formater.Options.ScriptType = ObjectScriptType.Show;
                sqlObject.Formater.Options.IncludeError = tempIncludeError;
                sqlObject.Formater.Options.SuppressPrintStatements = isSuppressPrintStatements;
                sqlObject.Formater.Options.SuppressComments = isSuppressComments;
            }
            else
            {
                ScriptCreate(sqlObject, out script);
            }

            sqlObject.Formater.Options.DontScriptFulltextIndexesInsideTable = dontScriptFullTextInside;
            return script;
        }

        /// <summary>
        /// Commented objects are named through HandleObjectNames with owner-handling parameters. If
        /// that throws, the object's own ScriptCreate is used instead, and this branch returns true
        /// whatever that call reports. Other objects return ScriptCreate's own result.
        /// </summary>
        public static bool ScriptCreate(ISqlObject obj, out string script)
        {
            if (obj is SqlCommentedObject)
            {
                var defParams = new ObjectNameHandlingParameters()
                {
                    Including = IncludingType.Exclude,
                    Delimiter = QuoteType.SquareBracket,
                    Rule = DelimitingRule.DelimitByPerforce,
                    ObjectOwnerSchema = obj.Owner,
                    ObjectName = obj.Name
                };
                // Always including the owner overrides the Exclude set in the initialiser
                // just above.
                defParams.Including = IncludingType.Include;

                // When the formatter options call for no special owner handling, the defParams
                // built above come back unchanged, which include the owner and use the object's
                // real owner.
                ObjectNameHandlingParameters param = GetObjectNameHandlingParamsForSync(obj, defParams);
                try
                {
                    script = ServerParser.ScriptTools.HandleObjectNames(obj, param, false);
                }
                catch (Exception)
                {
                    obj.ScriptCreate(out script);
                }
            }
            else
            {
                bool ignore = obj.Formater.Options.IgnoreFileGroups;
                // For indexes, file groups are scripted during this one call, and the caller's
                // IgnoreFileGroups value is put back afterwards.
                if (obj is SqlIndex)
                    obj.Formater.Options.IgnoreFileGroups = false;
                bool result = obj.ScriptCreate(out script);
                obj.Formater.Options.IgnoreFileGroups = ignore;
                return result;
            }

            return true;
        }

        /// <summary>
        /// Owner handling applies only when owners are managed and the script type is
        /// Sync. Otherwise defaultParam is returned unchanged.
        /// </summary>
        internal static ObjectNameHandlingParameters GetObjectNameHandlingParamsForSync(ISqlObject obj, ObjectNameHandlingParameters defaultParam)
        {
            ObjectNameHandlingParameters parameters;
            // 0 means fall back to defaultParam, 1 means exclude the owner and 2 means include it.
            // For example, ExcludeIfDifferentFromDbo with owner "sales" gives 1, while owner "dbo"
            // leaves 0. The owner comparisons are case-sensitive.
            int option = 0;
            if (obj.Formater.Options.ManageOwners == true && obj.Formater.Options.ScriptType == ObjectScriptType.Sync)
                switch (obj.Formater.Options.IncludingOwnersType)
                {
                    case IncludingOwners.ExcludeAlways:
                        option = 1;
                        break;
                    case IncludingOwners.ExcludeIfDifferentFromConnected:
                        if (obj.Owner != obj.Formater.CurrentUser)
                            option = 1;
                        break;
                    case IncludingOwners.ExcludeIfDifferentFromDbo:
                        if (obj.Owner != "dbo")
                            option = 1;
                        break;
                    case IncludingOwners.Include:
                        option = 2;
                        break;

                }
            switch (option)
            {
                case 1:
                    parameters = new ObjectNameHandlingParameters()
                    {
                        Including = IncludingType.Exclude,
                        Delimiter = QuoteType.SquareBracket,
                        Rule = DelimitingRule.DelimitByPerforce,
                        ObjectOwnerSchema = string.IsNullOrEmpty(obj.MappedOwner) ? obj.Owner : obj.MappedOwner,
                        ObjectName = obj.Name
                    };
                    break;
                case 2:
                    parameters = new ObjectNameHandlingParameters()
                    {
                        Including = IncludingType.Include,
                        Delimiter = QuoteType.SquareBracket,
                        Rule = DelimitingRule.DelimitByPerforce,
                        ObjectOwnerSchema = string.IsNullOrEmpty(obj.MappedOwner) ? obj.Owner : obj.MappedOwner,
                        ObjectName = obj.Name
                    };
                    break;
                default:
                    parameters = defaultParam;
                    break;
            }
            return parameters;
        }

        /// <summary>
        /// Errors reading the table or serialising it are logged and rethrown.
        /// </summary>
        public static void CreateXmlFileForStaticData(string schema, string name, string filePath, IDatabaseMappingInfo dmi)
        {
            var dataSet = new DataSet();
            var table = GetStaticData(schema, name, dmi);
            dataSet.Tables.Add(table);
            try
            {
                // The serializer is built with ZipOperations, and its Logging events are sent to
                // LogHelper through StaticDataSerializerLogging.
                StaticDataSerialization staticDataSerialization = new StaticDataSerialization(new ZipOperations());
                staticDataSerialization.Logging += StaticDataSerializerLogging;
                staticDataSerialization.SerializeDataTableWithStaticData(table, filePath);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error occurred while creating xml with static data.", ex);
                throw;
            }
        }

        private static void StaticDataSerializerLogging(string message, Exception ex)
        {
            LogHelper.LogException(message, ex);
        }

        /// <summary>
        /// Reads the file line by line and adds the platform newline after every line, including
        /// the last. For example, "a\nb" comes back as "a", newline, "b", newline. Any error is
        /// logged and null is returned.
        /// </summary>
        public static string GetTextFromFile(string objectPath, IDatabaseMappingInfo dmi)
        {
            try
            {
                using (Stream file = new FileStream(objectPath, FileMode.Open, FileAccess.Read))
                {
                    using (var srFile = new StreamReader(file))
                    {
                        var fileText = new StringBuilder();
                        while (srFile.Peek() >= 0)
                        {
                            fileText.AppendLine(srFile.ReadLine());
                        }
                        srFile.Dispose();
                        return fileText.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in GTfF", ex);
            }
            return null;
        }

        private static void RemoveDatabaseMappingInfo(string key)
        {
            // UnmapObject is called on the entry before it is removed, so the mapping is released
            // while it is still reachable through the key.
            if (MappedDatabases.ContainsKey(key))
            {
                MappedDatabases[key].UnmapObject();
                MappedDatabases.Remove(key);
            }
        }

        private static string GetDatabaseMappingKey(string serverName, string databaseName)
        {
            if (string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(databaseName))
                return null;

            serverName = Utility.FormatServerName(serverName, true);

            return string.Format(@"Server[@Name='{0}']/Database[@Name='{1}']",
                    serverName.Replace("'", "''"), databaseName.Replace("'", "''"));
        }

        /// <summary>
        /// Loads every row of the table into a DataTable, using the mapping's connection string as
        /// it is. SQL errors and other errors are logged with different messages and then rethrown.
        /// </summary>
        private static DataTable GetStaticData(string schema, string table, IDatabaseMappingInfo dmi)
        {
            var dt = new DataTable();
            try
            {
                string sqlQuery = string.Format("SELECT * FROM [{0}].[{1}]", schema.Replace("]", "]]"), table.Replace("]", "]]"));
                using (var connection = new SqlConnection(dmi.DatabaseInfo.ConnectionString))
                {
                    using (var command = new SqlCommand(sqlQuery, connection))
                    {
                        if (connection.State == ConnectionState.Closed)
                            connection.Open();

                        dt.Load(command.ExecuteReader());
                        return dt;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                LogHelper.LogException("Error while retrieving static data.", sqlException);
                throw;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unexpected error occurred while retrieving static data.", ex);
                throw;
            }
        }
    }
}
