/*
 * Keeps a process-wide table of source-controlled database mappings and resolves Object Explorer
 * nodes and object descriptions against it. The table is keyed by a normalized server and database
 * string, seeded once from the saved connections when the class is first used, and edited through
 * the add and remove methods. Lookups find the mapping first and then ask it for a folder, an
 * object mapping or an SMO-backed object whose create script is returned. Static table data is
 * read straight from the server, either as a data script via SMO or as a DataTable written to an
 * XML file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    internal static class WrapperContainer
    {
        #region ctor

        /// <summary>
        /// Case-insensitive, so server and database names that differ only in letter case share one
        /// entry.
        /// </summary>
        static readonly Dictionary<string, DatabaseMappingInfo> s_mappedDatabases = new Dictionary<string, DatabaseMappingInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Runs once before first use; connections with a missing server or database are skipped,
        /// and for duplicate keys the first connection wins.
        /// </summary>
        static WrapperContainer()
        {
            foreach (ScInfoWrapper wrp in SourceControlExtHelper.ScConnections)
            {
                string key = GetDatabaseMappingKey(wrp.Server, wrp.Database);
                if (!string.IsNullOrEmpty(key) && !s_mappedDatabases.ContainsKey(key))
                    s_mappedDatabases.Add(key, new DatabaseMappingInfo(wrp.Server, wrp.Database, wrp.SCInfo));
            }
        }
        #endregion

        #region public

        /// <summary>
        /// Hands out the live dictionary, so changes made by callers affect every lookup here.
        /// </summary>
        public static Dictionary<string, DatabaseMappingInfo> MappedDatabases
        {
            get { return s_mappedDatabases; }
        }

        /// <summary>
        /// An empty server or database returns null before any key is built.
        /// </summary>
        public static DatabaseMappingInfo GetDatabaseMapping(SsmsLibrary.SsmsNodeContext context)
        {
            if (string.IsNullOrEmpty(context.Server) || string.IsNullOrEmpty(context.Database))
                return null;

            DatabaseMappingInfo dmi;
            string key = GetDatabaseMappingKey(context.Server, context.Database);
            if (!s_mappedDatabases.TryGetValue(key, out dmi))
                return null;

            return dmi;
        }

        public static DatabaseMappingInfo GetDatabaseMapping(string serverName, string databaseName)
        {
            string key = GetDatabaseMappingKey(serverName, databaseName);
            if (string.IsNullOrEmpty(key))
                return null;
            DatabaseMappingInfo dmi;
            if (!s_mappedDatabases.TryGetValue(key, out dmi))
                return null;
            return dmi;
        }

        /// <summary>
        /// An existing entry with the same key is kept and the new one is dropped, with no
        /// unmapping.
        /// </summary>
        public static void AddDatabaseMappingInfo(DatabaseMappingInfo dmi)
        {
            string key = GetDatabaseMappingKey(dmi.ServerName, dmi.DatabaseName);
            if (string.IsNullOrEmpty(key))
                return;
            if (!s_mappedDatabases.ContainsKey(key))
                s_mappedDatabases.Add(key, dmi);
        }

        /// <summary>
        /// The mapping found under the key is unmapped and removed, which may be a different
        /// instance from dmi if another with the same names was registered first.
        /// </summary>
        public static void RemoveDatabaseMappingInfo(DatabaseMappingInfo dmi)
        {
            string key = GetDatabaseMappingKey(dmi.ServerName, dmi.DatabaseName);
            if (!string.IsNullOrEmpty(key))
                RemoveDatabaseMappingInfo(key);
        }

        public static void RemoveDatabaseMappingInfo(string serverName, string databaseName)
        {
            string key = GetDatabaseMappingKey(serverName, databaseName);
            RemoveDatabaseMappingInfo(key);
        }

        /// <summary>
        /// Database nodes resolve to the mapping's root item and folder nodes to the per-class
        /// folder named by the node; whatever is found must still be of type Folder, otherwise null
        /// is returned.
        /// </summary>
        public static ISCItem GetSourceControlFolder(SsmsLibrary.SsmsNodeContext context)
        {
            ISCItem scItemFolder = null;
            switch (context.NodeType)
            {
                case SsmsLibrary.SsmsNodeContext.NODETYPE_DATABASE:
                    var dmiDatabase = GetDatabaseMapping(context);
                    if (dmiDatabase != null)
                        scItemFolder = dmiDatabase.SourceControlItem;
                    break;
                case SsmsLibrary.SsmsNodeContext.NODETYPE_FOLDER:
                    SqlObjClass objClass = context.GetObjectClassFromFolderName();
                    // A folder name that does not map to a known object class has no
                    // source-control folder.
                    if (objClass == SqlObjClass.Unknown)
                        return null;
                    var dmiFolder = GetDatabaseMapping(context);
                    if(dmiFolder!= null)
                        scItemFolder = dmiFolder.GetScFolder(objClass);
                    break;
                default:
                    return null;
            }
            if (scItemFolder != null && scItemFolder.Type == SourceControlItemType.Folder)
                return scItemFolder;
            return null;
        }

        public static ObjectMappingInfo GetObject(SsmsLibrary.SsmsNodeContext context)
        {
            var dmo = GetDatabaseMapping(context.Server, context.Database);
            if (dmo != null)
            {
                ObjectMappingInfo om = dmo.GetObjectMapping(context);
                return om;
            }
            return null;
        }
        public static ObjectMappingInfo GetObject(SqlObjectInfo objInfo)
        {
            var dmo = GetDatabaseMapping(objInfo.Server, objInfo.Database);
            if (dmo != null)
            {
                ObjectMappingInfo om = dmo.GetObjectMapping(objInfo.Type, objInfo.Schema, objInfo.Name);
                return om;
            }
            return null;
        }

        public static ObjectMappingInfo GetObject(string server, string database, SqlObjClass type, string schema, string name)
        {
            var dmi = GetDatabaseMapping(server, database);
            if (dmi != null)
            {
                ObjectMappingInfo om = dmi.GetObjectMapping(type, schema, name);
                return om;
            }
            return null;
        }

        public static ISqlObject GetSqlObjectScript(SqlObjectInfo info)
        {
            var dmi = GetDatabaseMapping(info.Server, info.Database);
            if (dmi != null)
            {
                var sqlObject = dmi.GetSqlObject(info.Type, info.Schema, info.Name, OptionalAction.None);
                return sqlObject;
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string, not null, when the database is unmapped or the object is not
        /// found; GetObjectScriptDedicated returns null in those cases.
        /// </summary>
        public static string GetObjectScript(SqlObjectInfo info, OptionalAction action = OptionalAction.None)
        {
            var dmi = GetDatabaseMapping(info.Server, info.Database);
            if (dmi != null)
            {
                var sqlObject = dmi.GetSqlObject(info.Type, info.Schema, info.Name, action);
                if (sqlObject != null)
                {
                    string query;
                    sqlObject.ScriptCreate(out query);
                    return query;
                }
            }
            return string.Empty;
        }

        public static string GetObjectScriptDedicated(CommitPageObject cpo, DatabaseMappingInfo dmi)
        {
            if (dmi == null)
                return null;
            var sqlObject = dmi.GetSqlObject(cpo.ObjectType, cpo.Schema, cpo.Name, OptionalAction.None);
            if (sqlObject == null) 
                return null;
            string query;
            sqlObject.ScriptCreate(out query);
            return query;
        }

        /// <summary>
        /// Reads the table over a new Windows-authenticated SMO connection and scripts its rows
        /// only. The name must contain " [Data]" and the table is the text before it, e.g. "Orders
        /// [Data]" gives "Orders"; without that suffix Substring throws.
        /// </summary>
        public static string GetStaticDataScript(string schema, string name, DatabaseMappingInfo dmi, out bool oom)
        {
            oom = false;
            string staticData = string.Empty;
            string tableName = name.Substring(0, name.IndexOf(" [Data]", StringComparison.Ordinal));

            var server = new Server(dmi.ServerName);
            server.ConnectionContext.LoginSecure = true;
            server.ConnectionContext.Connect();

            var db = server.Databases[dmi.DatabaseName];
            var script = new StringBuilder();
            var scripter = new Scripter(server)
            {
                Options = { ScriptData = true }
            };
            
            // With schema scripting off and data scripting on, the output holds the table's rows
            // without its CREATE statement.
            scripter.Options.ScriptSchema = false;

            var insert = scripter.EnumScript(new SqlSmoObject[] { db.Tables[tableName, schema] });

            foreach (string s in insert)
                script.AppendLine(s);

            // Only building the final string is guarded: an OutOfMemoryException there is logged,
            // sets oom and leaves an empty string to return, while connection or scripting errors
            // before this point reach the caller.
            try
            {
                staticData = script.ToString();

                return staticData;
            }
            catch (OutOfMemoryException oomEx)
            {
                SelsaRen.SourceControl.SC.LogHelper.LogException(string.Format("Error in WrapperContainer :: GSDS: {0}", name), oomEx);
                oom = true;
            }
            catch (Exception exc)
            {
                SelsaRen.SourceControl.SC.LogHelper.LogException("Error in WrapperContainer :: GSDS", exc);
            }

            return staticData;
        }

        /// <summary>
        /// Compares "schema.name" with ordinal, case-sensitive equality. All is true on an empty
        /// sequence, so a table that is not found also yields true; otherwise it is true only when
        /// some column of the matching table is in the primary key.
        /// </summary>
        public static bool CheckForPk(string schema, string name, DatabaseMappingInfo dmi)
        {
            var server = new Server(dmi.ServerName);
            server.ConnectionContext.LoginSecure = true;
            server.ConnectionContext.Connect();

            var db = server.Databases[dmi.DatabaseName];

            return db.Tables.Cast<Table>().Where(table => table.Schema + "." + table.Name == schema + "." + name)
                .All(table => table.Columns.Cast<Column>().Any(col => col.InPrimaryKey));
        }

        /// <summary>
        /// Access database directly and get sql object script - object is given as parameter
        /// </summary>
        /// <param name="info">Given object</param>
        /// <param name="oom">True if OutOfMemoryException occured</param>
        /// <returns>Return query with object script</returns>
        public static string GetObjectScriptRefreshed(SqlObjectInfo info, out bool oom)
        {
            // Unlike GetObjectScript this asks the mapping for a refreshed object; oom can only
            // become true on the static data path.
            var dmi = GetDatabaseMapping(info.Server, info.Database);
            oom = false;
            if (dmi == null)
                return string.Empty;

            string query;

            // Static data entries are scripted as rows from the live table instead of through the
            // mapping.
            if (SqlObjClass.StaticData == info.Type)
                query = GetStaticDataScript(info.Schema, info.Name, dmi, out oom);
            else
            {
                var sqlObject = dmi.GetSqlObjectRefreshed(info.Type, info.Schema, info.Name);
                if (sqlObject == null)
                    return string.Empty;
                sqlObject.ScriptCreate(out query);
            }

            return query;
        }
        
        /// <summary>
        /// GetStaticData runs before the try, so its logged and rethrown errors reach the caller;
        /// only write failures are logged here, and the table is disposed only after a successful
        /// write.
        /// </summary>
        public static void CreateXmlFileForStaticData(string schema, string name, string filePath, DatabaseMappingInfo dmi)
        {
            var ds = new DataSet();
            var dt = GetStaticData(schema, name, dmi);
            ds.Tables.Add(dt);
            try
            {
                dt.WriteXml(filePath,XmlWriteMode.WriteSchema, false);
                dt.Dispose();
            }
            catch(Exception ex)
            {
                SelsaRen.SourceControl.SC.LogHelper.LogException("Error occured while creating xml with static data.", ex);
            }
        }
        #endregion

        #region impl

        /// <summary>
        /// The mapping is unmapped before its entry is removed; a key that is absent does nothing.
        /// </summary>
        static void RemoveDatabaseMappingInfo(string key)
        {
            if (s_mappedDatabases.ContainsKey(key))
            {
                DatabaseMappingInfo dmi = s_mappedDatabases[key];
                dmi.UnmapObject();
                s_mappedDatabases.Remove(key);
            }
        }

        static string GetDatabaseMappingKey(string serverName, string databaseName)
        {
            if (string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(databaseName))
                return null;
            if (serverName.StartsWith("."))
            {
                string realSN = serverName.Remove(0, 1);
                serverName = string.Format("{0}{1}", (Environment.MachineName), realSN);
            }
            return string.Format("Server[@Name='{0}']/Database[@Name='{1}']", serverName.Replace("'","''"), databaseName.Replace("'", "''"));
        }

        /// <summary>
        /// Returns datatable with static data for given table
        /// </summary>
        /// <param name="schema">Schema name of given table</param>
        /// <param name="table">Table name</param>
        /// <param name="dmi">Current database mapping information</param>
        /// <returns>Return datatable with static data for given table</returns>
        private static DataTable GetStaticData(string schema, string table, DatabaseMappingInfo dmi)
        {
            DataTable dt = new DataTable();

            // Both handlers below log and rethrow, so callers still see the original exception.
            try
            {
                // Names are bracket-quoted with ']' doubled, e.g. table a]b becomes [a]]b]; a null
                // name becomes empty brackets.
                string query = string.Format("SELECT * FROM [{0}].[{1}]", (schema ?? string.Empty).Replace("]", "]]"), (table ?? string.Empty).Replace("]", "]]"));
                // Uses the mapping's connection string rather than the Windows-authenticated SMO
                // connection used by the scripting methods.
                using (SqlConnection conn = new SqlConnection(dmi.ConnectionString))
                {
                    using (SqlCommand com = new SqlCommand(query, conn))
                    {
                        conn.Open();
                        // Load reads the reader to its end; the table is returned before the using
                        // blocks close the connection.
                        dt.Load(com.ExecuteReader());
                        return dt;
                    }
                }
            }
            catch (SqlException ex)
            {
                SelsaRen.SourceControl.SC.LogHelper.LogException("Error while retrieving static data.", ex);
                throw;
            }
            catch (Exception ex)
            {
                SelsaRen.SourceControl.SC.LogHelper.LogException("Unexpected error occured while retrieving static data.", ex);
                throw;
            }
        }
        #endregion
    }
}
