/*
 * Builds a SchemaItemCollection of database objects and links them with dependency entries. Each
 * static LoadDependencies overload creates a loader for one server and database. Two overloads
 * script the database through Scripting and parse it with ServerParser; the other two take objects
 * that are already parsed. All four then call ProcessDependencies. That method reads the server
 * version banner, runs an embedded LoadObjects script chosen by version, creates one SchemaItem
 * per parsed object, and then wires every parsed reference into Parents and Children lists, adding
 * placeholder items for references it cannot match.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.DAL
{
    /// <summary>
    /// Only the internal constructors create instances. An instance holds nothing but the
    /// connection details, so each static call works on a fresh loader.
    /// </summary>
    public class SqlLoader
    {
        #region Private Members
        private string _server;
        private string _database;
        private string _user;
        private string _password;
        /// <summary>
        /// This connection string is used for every SqlConnection the loader opens. _server and
        /// _database only label the created items and fill in empty server or database names.
        /// </summary>
        private string _sqlConnection;
        private const string SELECT_FOR_VERSION = "select @@version";
        /// <summary>
        /// \s* allows any whitespace, or none, between the words, so "Microsoft SQL Server 2005"
        /// and "MicrosoftSQLServer2005" both match. ProcessDependencies applies these patterns
        /// case-insensitively.
        /// </summary>
        private const string MICROSOFT_SQL_SERVER_2005 = "Microsoft\\s*SQL\\s*Server\\s*2005";
        private const string MICROSOFT_SQL_SERVER_2008 = "Microsoft\\s*SQL\\s*Server\\s*2008";
        private const string MICROSOFT_SQL_SERVER_2014 = "Microsoft\\s*SQL\\s*Server\\s*2014";
        private const string MICROSOFT_SQL_SERVER_2016 = "Microsoft\\s*SQL\\s*Server\\s*2016";
        private const string LOAD_OBJECTS = "LoadObjects.sql";
        private const string DEPENDS_PARSER_ERROR_LOG = "depends_parser_error.log";
        /// <summary>
        /// The full resource name is one of these prefixes followed by the script file name, for
        /// example the Sql2005 prefix plus "LoadObjects.sql".
        /// </summary>
        private const string SELSAREN_COMMON_DEPENDENCYVIEWER_SCRIPTS_SQL2005 = "SelsaRen.Common.DependencyViewer.DAL.Scripts.Sql2005.";
        private const string SELSAREN_COMMON_DEPENDENCYVIEWER_SCRIPTS_SQL2000 = "SelsaRen.Common.DependencyViewer.DAL.Scripts.Sql2000.";
        /// <summary>
        /// These are the column names that ProcessReader reads from each row to name both ends of a
        /// dependency.
        /// </summary>
        private const string PARENT_SCHEMA = "parentSchema";
        private const string PARENT_OBJECT = "parentObj";
        private const string CHILD_SCHEMA = "childSchema";
        private const string CHILD_OBJECT = "childObj";
        private const string DENALI = "denali";

        #endregion

        #region Methods
        #region Public

        /// <summary>
        /// Load dependencies
        /// </summary>
        /// <param name="maxDepthLevel">Max children hierarchy depth level</param>
        /// <returns>SchemaItemCollection</returns>
        public static SchemaItemCollection LoadDependencies(string server, string database, string sqlConnection, string user, string password, int maxDepthLevel = 0, bool ignoreUnknownItems = false)
        {
            // maxDepthLevel becomes maxChildrenDepthLevel. The default of 0 leaves the parser's
            // depth setting unchanged.
            SqlLoader loader = new SqlLoader(server, database, sqlConnection, user, password);
            return loader.LoadDependencies(ignoreUnknownItems: ignoreUnknownItems, maxChildrenDepthLevel: maxDepthLevel);
        }

        /// <summary>
        /// Load dependencies
        /// </summary>
        /// <param name="maxDepthLevel">Max children hierarchy depth level</param>
        /// <returns>SchemaItemCollection</returns>
        public static SchemaItemCollection LoadDependencies(string server, string database, string sqlConnection, int maxDepthLevel = 0, bool ignoreUnknownItems = false)
        {
            SqlLoader loader = new SqlLoader(server, database, sqlConnection);
            return loader.LoadDependencies(ignoreUnknownItems: ignoreUnknownItems, maxChildrenDepthLevel: maxDepthLevel);
        }

        /// <summary>
        /// Loads dependencies based on specified server parser
        /// </summary>
        public static SchemaItemCollection LoadDependencies(string server, string database, string sqlConnection, ServerParser parser, bool ignoreUnknownItems = false)
        {
            SqlLoader loader = new SqlLoader(server, database, sqlConnection);
            // The parser is used as given, with no scripting or connection step, so it must
            // already hold parsed objects.
            List<ParsedObject> objs = parser.GetAllParsedObjects();
            return loader.ProcessDependencies(objs, ignoreUnknownItems);
        }

        /// <summary>
        /// Loads dependencies based on specified parsed objects
        /// </summary>
        public static SchemaItemCollection LoadDependencies(string server, string database, string sqlConnection, List<ParsedObject> objs, bool ignoreUnknownItems = false)
        {
            SqlLoader loader = new SqlLoader(server, database, sqlConnection);
            return loader.ProcessDependencies(objs, ignoreUnknownItems);
        }
        #endregion

        #region constructors

        internal SqlLoader(string server, string database, string sqlConnection)
        {
            this._server = server;
            this._database = database;
            this._sqlConnection = sqlConnection;
        }

        internal SqlLoader(string server, string database, string sqlConnection, string user, string password)
        {
            this._server = server;
            this._database = database;
            this._sqlConnection = sqlConnection;
            this._user = user;
            this._password = password;
        }
        #endregion
               

        private SchemaItemCollection ProcessDependencies(List<ParsedObject> objs, bool ignoreUnknownItems)
        {
            bool isSql2005 = false;
            bool isSql2008 = false;
            bool isSql2011 = false;
            bool isSql2014 = false;
            bool isSql2016 = false;

            // This connection serves only the version query and the LoadObjects script. It is
            // closed before the dependency graph is built.
            SqlConnection cnn = new SqlConnection(_sqlConnection);
            SqlCommand cmd = null;
            SqlDataAdapter da = null;
            DataSet ds = null;

            try
            {

                cnn.Open();
                cmd = new SqlCommand(SELECT_FOR_VERSION, cnn);
                string schemaVersion = cmd.ExecuteScalar().ToString();
                // A non-empty match value means the pattern was found. Each flag is set
                // independently, and any one of them being true selects the Sql2005 script folder
                // in GetManifestSql.
                isSql2005 = Regex.Match(schemaVersion, MICROSOFT_SQL_SERVER_2005, RegexOptions.IgnoreCase).Value.Length > 0;
                isSql2008 = Regex.Match(schemaVersion, MICROSOFT_SQL_SERVER_2008, RegexOptions.IgnoreCase).Value.Length > 0;
                // This is a case-insensitive substring test done through ToLower, not a regex
                // match.
                if (schemaVersion.ToLower().Contains(DENALI) == true)
                {
                    isSql2011 = true;
                }
                else
                {
                    isSql2011 = false;
                }
                isSql2014 = Regex.Match(schemaVersion, MICROSOFT_SQL_SERVER_2014, RegexOptions.IgnoreCase).Value.Length > 0;
                isSql2016 = Regex.Match(schemaVersion, MICROSOFT_SQL_SERVER_2016, RegexOptions.IgnoreCase).Value.Length > 0;
                // The same command object is reused, so the LoadObjects script runs on the
                // connection opened above.
                cmd.CommandText = GetManifestSql(LOAD_OBJECTS, isSql2005, isSql2008, isSql2011, isSql2014, isSql2016);

                da = new SqlDataAdapter(cmd);
                ds = new DataSet();
                // Fill executes the script and loads each result set it returns into ds.
                da.Fill(ds);
            }
            finally
            {
                // The null checks cover failure part way through. For example, if Open throws, cmd
                // and da are still null and only the connection is closed and disposed.
                if (da != null)
                {
                    da.Dispose();
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }

            // The first pass registers every parsed object, so the second pass can find both ends
            // of a reference. An empty database name becomes the loader's database, and every item
            // gets the loader's server.
            SchemaItemCollection existingObjects = new SchemaItemCollection(this._server, this._database);
            foreach (ParsedObject po in objs)
            {
                SchemaItem item = null;
                item = new SchemaItem(this._server, ((ObjectRef)po).DatabaseName.Length == 0 ? this._database : ((ObjectRef)po).DatabaseName, ((ObjectRef)po).SchemaName, ((ObjectRef)po).ObjectName, ((Dependency.Dependency)po).ObjectType, "", false, ((Dependency.Dependency)po).ObjectId);
                existingObjects.Add(item);
            }

            foreach (ParsedObject po in objs)
            {
                // The lookup can return null when no item matches. Every use of parent below
                // checks for null before adding to parent.Parents, but the Children entries are
                // still created with a null parent.
                SchemaItem parent = existingObjects[((ObjectRef)po).DatabaseName, ((ObjectRef)po).SchemaName, ((ObjectRef)po).ObjectName, ((Dependency.Dependency)po).ObjectType];

                foreach (Dependency.Dependency child in po.Dependencies)
                {
                    string schema = ((ObjectRef)child).SchemaName;
                    // For the classes listed here, the lookup uses schema "*" instead of the
                    // referenced schema. Classes not listed keep the child's own schema.
                    switch (child.ObjectType)
                    {
                        case (ItemClass.Function):
                        case (ItemClass.Synonym):
                        case ItemClass.Table:
                        case ItemClass.View:
                        case ItemClass.Program:
                        case ItemClass.Aggregate:
                        case ItemClass.Assembly:
                        case ItemClass.Rule:
                        case ItemClass.Udt:
                        case ItemClass.Default:
                        case ItemClass.Sequence:
                        case ItemClass.Type:
                        case ItemClass.Xml_Schema_Collection:
                        case ItemClass.Xml_Schema_Collection1:
                        case ItemClass.Xml_Schema_Collection2:
                        case ItemClass.FileTable:
                            schema = "*"; break;
                    }

                    SchemaItem exObj = existingObjects[((ObjectRef)child).DatabaseName, schema, ((ObjectRef)child).ObjectName, child.ObjectType];

                    // Both directions are recorded. The referencing object's Parents list gets an
                    // entry for the referenced item, and the referenced item's Children list gets
                    // an entry for the referencing object. Each match also overwrites exObj.System
                    // with this reference's IsSystemObject.
                    if (exObj != null)
                    {
                        DependencyItem pent = new DependencyItem(exObj, child.DependencyType);
                        exObj.System = child.IsSystemObject;

                        if (parent != null)
                        {
                            parent.Parents.Add(pent);
                        }
                        DependencyItem cent = new DependencyItem(parent, child.DependencyType);
                        exObj.Children.Add(cent);
                    }
                    else
                    {
                        // When ignoreUnknownItems is true, references with no matching item are
                        // dropped, and no placeholder is added.
                        if (ignoreUnknownItems == false)
                        {
                            // A reference of a known class that was not found gets a new item
                            // typed "Unknown Type". Empty server and database names default to the
                            // loader's. The item is added to existingObjects, so it is part of the
                            // returned collection.
                            if (child.ObjectType != ItemClass.Unknown)
                            {
                                SchemaItem unknownObj = new SchemaItem(((ObjectRef)child).ServerName.Length == 0 ? this._server : ((ObjectRef)child).ServerName, ((ObjectRef)child).DatabaseName.Length == 0 ? this._database : ((ObjectRef)child).DatabaseName, ((ObjectRef)child).SchemaName, ((ObjectRef)child).ObjectName, child.ObjectType, "Unknown Type", child.IsSystemObject, child.ObjectId);

                                DependencyItem pent = new DependencyItem(unknownObj, child.DependencyType);
                                if (parent != null)
                                {
                                    parent.Parents.Add(pent);
                                }
                                existingObjects.Add(unknownObj);
                                DependencyItem cent = new DependencyItem(parent, child.DependencyType);
                                unknownObj.Children.Add(cent);
                            }
                            else
                            {
                                // This branch is reached only for ItemClass.Unknown, so the last
                                // clause always holds. Every such reference becomes an "OD" item
                                // labelled "Other Database Object", linked the same way as above.
                                if ((((ObjectRef)child).DatabaseName != this._database) ||
                                    ((((ObjectRef)child).ServerName.Length > 0 && ((ObjectRef)child).ServerName != this._server) ||
                                    (child.ObjectType == ItemClass.Unknown)))
                                {
                                    SchemaItem unknownObj = new SchemaItem(((ObjectRef)child).ServerName.Length == 0 ? this._server : ((ObjectRef)child).ServerName, ((ObjectRef)child).DatabaseName.Length == 0 ? this._database : ((ObjectRef)child).DatabaseName, ((ObjectRef)child).SchemaName, ((ObjectRef)child).ObjectName, "OD", "Other Database Object", child.IsSystemObject, child.ObjectId);

                                    DependencyItem pent = new DependencyItem(unknownObj, child.DependencyType);
                                    if (parent != null)
                                    {
                                        parent.Parents.Add(pent);
                                    }
                                    existingObjects.Add(unknownObj);
                                    DependencyItem cent = new DependencyItem(parent, child.DependencyType);
                                    unknownObj.Children.Add(cent);
                                }
                            }
                        }
                    }
                }
            }

            return existingObjects;
        }

        /// <summary>
        /// Null name parts are replaced with the text "null", so the message always formats, for
        /// example "error in item : db - null - obj". File.OpenWrite opens or creates the log in
        /// the working directory and writes from its start without truncating it.
        /// </summary>
        private void HandleParseIssues(ServerParser parser, string database, string schema, string obj, ItemClass cls)
        {
            if (database == null) database = "null";
            if (schema == null) schema = "null";
            if (obj == null) obj = "null";
            StreamWriter wr = new StreamWriter(File.OpenWrite(DEPENDS_PARSER_ERROR_LOG));
            wr.Write(String.Format("error in item : {0} - {1} - {2}", database, schema, obj));
            wr.Close();
        }

        /// <summary>
        /// MaxDepLevel is static, so a non-zero value changes the depth for every ServerParser, not
        /// only for p. A value of 0 keeps whatever value it already has.
        /// </summary>
        internal SchemaItemCollection LoadDependencies(bool ignoreUnknownItems, int maxChildrenDepthLevel)
        {
            ServerParser p = new ServerParser();
            if (maxChildrenDepthLevel != 0)
            {
                ServerParser.MaxDepLevel = maxChildrenDepthLevel;
            }

            Scripting.Scripting scr = new Scripting.Scripting();
            scr.UseDecry = true;
            scr.UseDecry2005 = true;
            scr.FormatProvider.Options.AddOwnerCommentForParser = true;
            // These flags enable loading of the object classes that ProcessDependencies maps to
            // "*" lookups or to known classes.
            scr.FormatProvider.Options.Load[SqlObjClass.Rule] = true;
            scr.FormatProvider.Options.Load[SqlObjClass.Synonym] = true;
            scr.FormatProvider.Options.Load[SqlObjClass.Default] = true;
            scr.FormatProvider.Options.Load[SqlObjClass.Sequence] = true;
            scr.FormatProvider.Options.Load[SqlObjClass.Type] = true;
            scr.FormatProvider.Options.Load[SqlObjClass.XmlSchemaCollection] = true;
            scr.FormatProvider.Options.Load[SqlObjClass.FileTable] = true;
            scr.FormatProvider.Options.ScriptType = ObjectScriptType.All;

            // Init and Reload are the only calls made while cnn is live. The finally block
            // disposes it even if either call throws, and parsing follows afterwards.
            SqlConnection cnn = new SqlConnection(_sqlConnection);
            try
            {
                scr.Init(cnn);
                scr.Reload();
            }
            finally
            {                
                cnn.Dispose();
            }

            p.ConnectToDatabases(new IScripting[] { scr });
            // Only the loader's own database is parsed. References to other databases reach
            // ProcessDependencies as unmatched children.
            p.ParseDatabase(_database);
            List<ParsedObject> objs = p.GetAllParsedObjects();

            return ProcessDependencies(objs, ignoreUnknownItems);
        }

        /// <summary>
        /// If any version flag is true, the Sql2005 folder is used; if all are false, the Sql2000
        /// folder is used. For example, a banner containing "Microsoft SQL Server 2008 R2" sets
        /// isSql2008, which yields the Sql2005 prefix plus "LoadObjects.sql".
        /// </summary>
        private string GetManifestSql(string name, bool isSql2005, bool isSql2008, bool isSql2011, bool isSql2014, bool isSql2016)
        {
            string sql;
            string manifestName = string.Empty;
            if (isSql2005 || isSql2008 || isSql2011 || isSql2014 || isSql2016)
            {
                manifestName = SELSAREN_COMMON_DEPENDENCYVIEWER_SCRIPTS_SQL2005 + name;
            }
            else
            {
                manifestName = SELSAREN_COMMON_DEPENDENCYVIEWER_SCRIPTS_SQL2000 + name;
            }
            // If no embedded resource has this name, GetManifestResourceStream returns null and
            // the StreamReader constructor throws.
            StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestName));
            sql = sr.ReadToEnd();
            sr.Close();
            return sql;
        }

        /// <summary>
        /// Each row names one parent and one child by schema and object name. Both must already be
        /// in the collection, because they are dereferenced without a null check.
        /// </summary>
        private void ProcessReader(SqlDataReader rdr, DependencyType type, SchemaItemCollection collection)
        {
            while (rdr.Read())
            {
                //Get specific fields
                string parSchema = rdr[PARENT_SCHEMA].ToString();
                string parObj = rdr[PARENT_OBJECT].ToString();
                string chShema = rdr[CHILD_SCHEMA].ToString();
                string chObj = rdr[CHILD_OBJECT].ToString();

                SchemaItem parent = collection[parSchema, parObj];
                SchemaItem child = collection[chShema, chObj];
                DependencyItem ch = parent.Children[chShema, chObj];
                DependencyItem par = child.Parents[parSchema, parObj];
                // When an entry for this pair already exists, no duplicate is added. Instead, its
                // dependency type gains the new flag, so a Children entry holding type A that
                // meets a row of type B becomes A | B.
                if (ch == null)
                {
                    DependencyItem item = new DependencyItem(child, type);
                    parent.Children.Add(item);
                }
                else
                {
                    ch.AddDependencyType(ch.DependencyType | type);
                }

                // The reverse link is kept in step with the forward one. A new Parents entry is
                // added, or the existing entry's flags are combined with this row's type.
                if (par == null)
                {
                    DependencyItem item = new DependencyItem(parent, type);
                    child.Parents.Add(item);
                }
                else
                {
                    par.AddDependencyType(par.DependencyType | type);
                }
            }
        }
        #endregion

    }
}
