/*
 * Gathers the static helpers the documenter uses to query SQL Server catalogs and to search its
 * in-memory object model. Database work takes three paths. ExecuteQuery keeps one SqlDataAdapter
 * and connection string per managed thread in two static dictionaries, and reuses the adapter
 * while the connection string stays the same. The parameter-length helpers open a short-lived
 * SqlConnection, and the count and connection-test helpers use MsSQLConnection with Connect,
 * ExecuteScalar and CloseConnection wrapped in a lock on DbMutex.Mutex. The name- and id-based
 * GetObject overloads honour an ObjectSelection, and further helpers map SQL type names to maximum
 * sizes and object-type names to ObjectType values or sys.objects type codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.HtmlToMarkdownConverter;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Contains methods that are used frequently in documenter.
    /// </summary>
    public sealed class Utilities
    {
        /// <summary>
        /// Keyed by ManagedThreadId, this holds the connection string that thread's cached adapter
        /// was built with. ExecuteQuery compares the incoming string against it to decide whether
        /// to reuse the adapter. It shares its keys with s_objDataAdapter, so both must be changed
        /// together.
        /// </summary>
        private static readonly Dictionary<int, string> s_lastUsedConnectionString = new Dictionary<int, string>();
        /// <summary>
        /// Keyed by ManagedThreadId, this holds the adapter whose SelectCommand connection
        /// ExecuteQuery opened for that thread. An entry is only read when
        /// s_lastUsedConnectionString has the same key, so both dictionaries are added to and
        /// removed from as a pair.
        /// </summary>
        private static readonly Dictionary<int, SqlDataAdapter> s_objDataAdapter = new Dictionary<int, SqlDataAdapter>();

        /// <summary>
        /// The class exposes only static members, and this private constructor means no instance
        /// can be created.
        /// </summary>
        private Utilities()
        {
        }

        /// <summary>
        /// Clear data adapters.
        /// </summary>
        public static void ClearDataAdapters()
        {
            // Both caches are cleared together so their keys stay matched. Afterwards every
            // thread's next ExecuteQuery finds no entry, sees an empty last connection string and
            // builds a new adapter.
            s_lastUsedConnectionString.Clear();
            s_objDataAdapter.Clear();
        }

        /// <summary>
        /// Compares databases owners.
        /// </summary>
        /// <param name="owner1">First owner to compare.</param>
        /// <param name="owner2">Second owner to compare.</param>
        /// <returns>True if the owners are same, false if not.</returns>
        public static bool CompareOwners(string owner1, string owner2)
        {
            // Both '*' and an empty owner are treated as dbo, in either argument order. For
            // example, ('*', 'DBO') and ('', 'dbo') return true. ('*', 'sales') and ('*', '') fall
            // through to the plain comparison and return false.
            if (string.Compare(owner1, "*",
                StringComparison.OrdinalIgnoreCase) == 0
                && string.Compare(owner2, "dbo",
                StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            if (string.Compare(owner1, "dbo",
                StringComparison.OrdinalIgnoreCase) == 0
                && string.Compare(owner2, "*",
                StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            if (string.Compare(owner1, "dbo",
                StringComparison.OrdinalIgnoreCase) == 0
                && string.Compare(owner2, string.Empty,
                StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            if (string.Compare(owner1, string.Empty,
                StringComparison.OrdinalIgnoreCase) == 0
                && string.Compare(owner2, "dbo",
                StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            
            // The remaining cases compare ordinally without case, so 'Sales' equals 'SALES'.
            // string.Compare ranks null below any string, so a null owner equals only another null
            // and is not treated like the empty owner.
            return string.Compare(owner1, owner2,
                StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Execute query connected to specified database.
        /// </summary>
        /// <param name="dbInfo">Database info.</param>
        /// <param name="commandText">Query to execute.</param>
        /// <returns>Query result dataset.</returns>
        public static DataSet ExecuteQuery(MsSQLConnectionInfo dbInfo, string commandText)
        {
            // A null dbInfo skips all database work and returns this empty DataSet. Like every
            // result, its Locale is set to the current culture.
            DataSet result = new DataSet();
            result.Locale = CultureInfo.CurrentCulture;
            if (dbInfo != null)
            {
                string cs = string.Empty;
                SqlDataAdapter adapter = null;
                // This looks up the thread's cached connection string and adapter. With no entry,
                // cs stays empty and adapter stays null, which forces the rebuild branch below for
                // any non-empty connection string.
                if (s_lastUsedConnectionString.ContainsKey(
                    Thread.CurrentThread.ManagedThreadId))
                {
                    cs = s_lastUsedConnectionString[
                        Thread.CurrentThread.ManagedThreadId];
                    adapter = s_objDataAdapter[Thread.CurrentThread.ManagedThreadId];
                }

                // The adapter is rebuilt only when the connection string differs, ignoring case,
                // from the one it was built with. Example: a thread queries database A, then A
                // again, and the adapter is reused with new command text. It then queries database
                // B, so A's connection is closed and a new adapter is opened for B.
                if (!dbInfo.ConnectionString.Equals(cs,
                    StringComparison.OrdinalIgnoreCase))
                {
                    if (adapter != null && adapter.SelectCommand != null &&
                        adapter.SelectCommand.Connection != null)
                    {
                        // This closes the connection of the adapter being replaced before its
                        // reference is dropped from the cache.
                        adapter.SelectCommand.Connection.Close();
                    }

                    adapter = new SqlDataAdapter(commandText,
                        dbInfo.ConnectionString);
                    // The connection is opened explicitly because Fill leaves an already open
                    // connection open. That keeps it available for the next query on this thread.
                    adapter.SelectCommand.Connection.Open();
                    cs = dbInfo.ConnectionString;
                    // Remove then Add replaces any previous entry for this thread. Remove does
                    // nothing when there is no entry, and without it Add would throw on a
                    // duplicate key.
                    s_objDataAdapter.Remove(Thread.CurrentThread.ManagedThreadId);
                    s_lastUsedConnectionString.Remove(
                        Thread.CurrentThread.ManagedThreadId);
                    s_objDataAdapter.Add(Thread.CurrentThread.ManagedThreadId,
                        adapter);
                    s_lastUsedConnectionString.Add(Thread.CurrentThread.ManagedThreadId,
                        cs);
                }
                else
                {
                    // When the connection string is the same, only the command text changes and
                    // the open connection is reused.
                    adapter.SelectCommand.CommandText = commandText;
                }

                // Fill adds the result sets of commandText as tables in the new DataSet. This
                // method has no catch, so SQL and connection errors reach the caller.
                adapter.Fill(result);
            }

            return result;
        }

        /// <summary>
        /// Gets script and without first section before 'AS'
        /// </summary>
        /// <param name="script">Script text</param>
        /// <param name="removeNewLineSeparators">Whether to remove new line separators or not</param>
        /// <returns>Returns script without first section before 'AS'</returns>
        public static string GetBodyAsScript(string script, bool removeNewLineSeparators)
        {
            // This stays empty when no standalone AS is found, or when any step throws, because
            // the catch below resets it.
            string returnScript = string.Empty;
            try
            {
                // The upper-case copy is used only to find positions; the returned text is cut
                // from the original script, so its casing is kept. ToUpperInvariant maps each
                // character to exactly one character, so indexes in both strings line up.
                string tmpScript = script.ToUpperInvariant();
                int startIndex = 0;
                bool found = false;
                do
                {
                    // Each pass finds the next 'AS' at or after startIndex. The match must have a
                    // whitespace or separator character on both sides, so the AS inside words such
                    // as 'CAST' or 'ALIAS' is rejected and the search moves on.
                    startIndex = tmpScript.IndexOf("AS", startIndex, StringComparison.OrdinalIgnoreCase);

                    if (startIndex == -1)
                    {
                        break;
                    }

                    // Both neighbours are tested with char.IsSeparator and char.IsWhiteSpace, so a
                    // line break or tab next to AS counts as a boundary just like a space.
                    bool isSeparatorChar = char.IsSeparator(tmpScript[startIndex - 1]) || char.IsWhiteSpace(tmpScript[startIndex - 1]);
                    bool isEndOk = char.IsSeparator(tmpScript[startIndex + 2]) || char.IsWhiteSpace(tmpScript[startIndex + 2]);
                    
                    // Example: in 'CREATE VIEW V AS SELECT 1', the first AS with whitespace on
                    // both sides is at index 14. The result is ' SELECT 1', the original text
                    // after AS including its leading space.
                    if (((startIndex == 0) || isSeparatorChar)
                        && ((startIndex == (tmpScript.Length - 3)) || isEndOk))
                    {
                        found = true;
                        returnScript = script.Substring(startIndex + 2);
                    }

                    // After a match, found ends the loop, so only the first standalone AS counts.
                    // Otherwise the increment moves the search one character past the rejected
                    // match.
                    startIndex++;
                }
                while (!found);

                if (removeNewLineSeparators)
                {
                    // Line breaks are replaced by single spaces and the ends are trimmed, giving
                    // one-line text such as 'SELECT 1 FROM T' with no leading space.
                    returnScript = returnScript.Replace(Environment.NewLine, " ").Trim();
                }

                // This removes a space followed by the word GO in any case, so 'SELECT 1 GO'
                // becomes 'SELECT 1'. The \b keeps words that merely start with 'go', such as '
                // good', untouched.
                returnScript = Regex.Replace(returnScript, @" go\b", string.Empty,
                    RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                // One trailing semicolon is dropped, but only if it is the very last character.
                // When newlines are not removed, the text is not trimmed, so trailing whitespace
                // after the semicolon keeps it in place.
                if (returnScript.Length > 0 && returnScript[returnScript.Length - 1] == ';')
                {
                    returnScript = returnScript.Substring(0, returnScript.Length - 1);
                }
            }
            catch (Exception)
            {
                // Any exception, including one from a null script, yields an empty body instead of
                // propagating.
                returnScript = string.Empty;
            }

            return returnScript;
        }

        /// <summary>
        /// Gets the file name
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="extPart">Object extension</param>
        /// <param name="extPartPrefix">Object extension prefix</param>
        /// <returns>File name</returns>
        public static string GetFileName(string fileName, string extPart, string extPartPrefix)
        {
            // The name is split at the first dot, so 'page.htm' with prefix 'obj' and part 'T'
            // gives 'page_obj_T.htm'. For 'a.b.htm', '.b.htm' is kept as the extension. A name
            // without a dot makes Substring throw, because IndexOf returns -1.
            int index = fileName.IndexOf(".", StringComparison.Ordinal);
            string baseName = fileName.Substring(0, index);
            string extension = fileName.Substring(index);
            return DocFiles.EncodeFileName(string.Format(CultureInfo.InvariantCulture, 
                "{0}_{1}_{2}{3}", baseName, extPartPrefix, extPart, extension));
        }

        /// <summary>
        /// Gets full text index name.
        /// </summary>
        /// <param name="fullIndex">Full text index.</param>
        /// <returns>Full text index name.</returns>
        public static string GetFullTextIndexName(SqlSubObject fullIndex)
        {
            // The name is built from the parent object's name alone, so every full-text index of
            // one parent gets the same name.
            return "FULLTEXT_INDEX_" + fullIndex.Parent.Name;
        }

        /// <summary>
        /// Gets the max length.
        /// </summary>
        /// <param name="baseType">Base SqlDataType type.</param>
        /// <param name="length">Max length.</param>
        /// <param name="db">Db</param>
        /// <param name="useHalfSize">Use half size for nchar/nvarchar/sysname</param>
        /// <param name="forceHalfSize">Force half size</param>
        /// <returns>Max length.</returns>
        public static uint GetMaxLength(string baseType, int length, BaseDocDatabase db, bool useHalfSize, bool forceHalfSize)
        {
            //check Default System types
            if (!IsSystemDataType(baseType))
            {
                // A type that IsSystemDataType does not know is looked up among the database's
                // scripted data types by exact, case-sensitive name. If it is found, its
                // NativeType replaces baseType for every step below; if not, the original name is
                // kept.
                SqlDataType sqlBaseType = null;

                foreach (SqlDataType userType in db.DbScripting.DataTypes)
                {
                    if (userType.Name == baseType)
                    {
                        sqlBaseType = userType;
                        break;
                    }
                }

                if (sqlBaseType != null)
                {
                    baseType = sqlBaseType.NativeType;
                }
            }

            //Special cases found
            switch (baseType.ToUpperInvariant())
            {
                // These large-object types return a fixed maximum whatever length holds, and they
                // are never halved.
                case "XML":
                    return 2147483647;//XML Max
                case "IMAGE":
                    return 2147483647; //Image Max 
                case "NTEXT":
                    return 1073741823;// nText text Total 2^30 – 1 (1,073,741,823 bytes of storage)
                case "TEXT":
                    return 2147483647; // Text Max = 2147483647 = 2^31 max.All the same as VarBinary
                // With length -1 the size comes from GetMaxSizeSystemType, and an unknown type
                // gives 0. For example, 'varchar' with -1 returns 2147483647 and never reaches the
                // halving step.
                default:
                    //get max for not existing string size
                    if (length == -1)
                    {
                        uint maxLength = GetMaxSizeSystemType(baseType);
                        if (maxLength != 0)
                        {
                            return maxLength;
                        }

                        return 0;
                    }
                    break;
            }
           
            // Either flag halves the length for nchar, nvarchar and sysname, using integer
            // division: 100 becomes 50 and 101 also becomes 50. Other types keep length as given.
            if (useHalfSize | forceHalfSize)
            {
                switch (baseType.ToUpperInvariant())
                {
                    case "NCHAR":
                    case "NVARCHAR":
                    case "SYSNAME":
                        length /= 2;
                        break;
                }
            }

            // Convert.ToUInt32 throws OverflowException for a negative length. A length of -1
            // never gets here because it returns above.
            return Convert.ToUInt32(length);
        }

        /// <summary>
        /// Gets the max length of the parameter.
        /// </summary>
        /// <param name="db">Connection.</param>
        /// <param name="compatibility">SqlVersion.</param>
        /// <param name="serverCollation">Collation.</param>
        /// <param name="procName">Procedure name.</param>
        /// <param name="procOwner">Procedure owner.</param>
        /// <param name="parameterName">Parameter name.</param>
        /// <returns>The max length of the parameter.</returns>
        public static string GetMaxLengthParameter(MsSQLConnection db, SqlVersion compatibility, string serverCollation, string procName, string procOwner, string parameterName)
        {
            string sql;
            // The query depends on compatibility. Sql7 and Sql2000 read
            // INFORMATION_SCHEMA.PARAMETERS together with dbo.systypes, taking
            // CHARACTER_MAXIMUM_LENGTH when present and otherwise the type's length. Every newer
            // version reads max_length from sys.parameters of the connection's database.
            if (compatibility == SqlVersion.Sql7)
            {
                sql = "select 'length' = (case when CHARACTER_MAXIMUM_LENGTH is not null then CHARACTER_MAXIMUM_LENGTH else t.length end)" +
                    " from INFORMATION_SCHEMA.PARAMETERS, dbo.systypes t" +
                    " Where SPECIFIC_NAME = @procName and SPECIFIC_SCHEMA = @procOwner " +
                    " and PARAMETER_NAME = @parameterName";
            }
            else if (compatibility == SqlVersion.Sql2000)
            {
                sql = "select 'length' = (case when CHARACTER_MAXIMUM_LENGTH is not null then CHARACTER_MAXIMUM_LENGTH else t.length end)" +
                     " from INFORMATION_SCHEMA.PARAMETERS, dbo.systypes t" +
                     " Where SPECIFIC_NAME = @procName and SPECIFIC_SCHEMA = @procOwner" +
                     " and t.name = (DATA_TYPE collate %C_NAME%)" +
                     " and PARAMETER_NAME = @parameterName";
                // The Sql2000 text joins on type name, with the server collation inserted by plain
                // text replacement, because a COLLATE clause cannot take a query parameter.
                sql = sql.Replace("%C_NAME%", serverCollation);
            }
            else
            {
                sql = "SELECT max_length FROM [{0}].sys.parameters where object_id = OBJECT_ID(@objectName) and name=@parameterName";
                // The database name goes inside square brackets with each ']' doubled, so 'my]db'
                // becomes [my]]db]. A null name gives empty brackets.
                sql = string.Format(CultureInfo.InvariantCulture, sql, (db.DatabaseInfo.DatabaseName ?? string.Empty).Replace("]", "]]"));
            }

            string result = string.Empty;
            try
            {
                SqlConnection con = new SqlConnection(db.DatabaseInfo.ConnectionString);
                con.Open();
                SqlCommand command = new SqlCommand(sql, con);
                // All four parameters are added whichever text was chosen, and each query uses
                // only the ones it names. @objectName is owner and name joined by a dot, for
                // example 'dbo.GetOrders', which OBJECT_ID resolves.
                command.Parameters.AddWithValue("@procName", procName ?? string.Empty);
                command.Parameters.AddWithValue("@procOwner", procOwner ?? string.Empty);
                command.Parameters.AddWithValue("@parameterName", parameterName ?? string.Empty);
                command.Parameters.AddWithValue("@objectName", procOwner + "." + procName);
                object execScalar;
                // ExecuteScalar runs under DbMutex.Mutex, which serialises it with the other
                // database calls in this class that lock the same object.
                lock (DbMutex.Mutex)
                    execScalar = command.ExecuteScalar();

                // ExecuteScalar returns null when no row matches, and the result then stays empty.
                // Otherwise the first column of the first row is returned as text.
                if (execScalar != null)
                {
                    result = execScalar.ToString();
                }

                con.Close();
            }
            catch (Exception x)
            {
                // Connection and query failures are logged, and the caller gets an empty string.
                // An empty result can therefore mean either no match or an error.
                Logger.Exception(x);
            }

            return result;
        }

        /// <summary>
        /// Gets the max length of the sys parameter.
        /// </summary>
        /// <param name="db">Connection</param>
        /// <param name="objectId">Procedure id.</param>
        /// <param name="procOwner">Procedure owner.</param>
        /// <param name="parameterName">Parameter name.</param>
        /// <returns>Max length of the sys parameter.</returns>
        public static string GetMaxLengthSysParameter(MsSQLConnection db, int objectId, string procOwner, string parameterName)
        {
            string returnValue = string.Empty;

            // Only the owner 'sys', ignoring case, is looked up, in sys.system_parameters. Any
            // other owner returns an empty string without touching the database.
            if (string.Compare(procOwner, "sys", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // objectId is an int, so formatting it with the invariant culture writes only
                // digits and a possible minus sign into the text. The parameter name is bound
                // separately as @parameterName.
                string sql = string.Format(CultureInfo.InvariantCulture, "select 'length' = max_length from sys.system_parameters where object_id = {0} and name = @parameterName", objectId);

                try
                {
                    SqlConnection con = new SqlConnection(db.DatabaseInfo.ConnectionString);
                    con.Open();
                    SqlCommand command = new SqlCommand(sql, con);
                    command.Parameters.AddWithValue("@parameterName", parameterName ?? string.Empty);
                    object execScalar;
                    lock (DbMutex.Mutex)
                        execScalar = command.ExecuteScalar();
                    if (execScalar != null)
                    {
                        returnValue = execScalar.ToString();
                    }

                    con.Close();
                }
                catch (Exception x)
                {
                    // As in GetMaxLengthParameter, failures are logged and an empty string is
                    // returned.
                    Logger.Exception(x);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets max size for not string types
        /// </summary>
        /// <param name="dataType">SqlDataType type</param>
        /// <returns>Max size for SqlDataType type</returns>
        public static uint GetMaxSizeSystemType(string dataType)
        {
            // Matching ignores case through ToUpperInvariant, and a null dataType throws
            // NullReferenceException. Unlisted names, including user-defined types and types such
            // as date, return 0, and GetMaxLength passes that on as its own result.
            switch (dataType.ToUpperInvariant())
            {
                case "XML":
                    return 2147483647;//XML Max

                case "IMAGE":
                    return 2147483647; //Image Max 
                case "NTEXT":
                    return 1073741823;// nText text Total 2^30 – 1 (1,073,741,823 bytes of storage)
                case "TEXT":
                    return 2147483647; // Text Max = 2147483647 = 2^31 max.All the same as VarBinary

                //system not string types
                case "UNIQUEIDENTIFIER":
                    return 16;
                case "TINYINT":
                    return 1;
                case "SMALLINT":
                    return 2;
                case "INT":
                    return 4;
                case "SMALLDATETIME":
                    return 4;
                case "REAL":
                    return 4;
                case "MONEY":
                    return 8;
                case "DATETIME":
                    return 8;
                case "FLOAT":
                    return 8;
                case "SQL_VARIANT":
                    // This evaluates to 7184.
                    return (1024) * 7 + 16;
                case "BIT":
                    return 1;
                case "DECIMAL":
                    return 9;
                case "NUMERIC":
                    return 9;
                case "SMALLMONEY":
                    return 4;
                case "BIGINT":
                    return 8;
                case "BINARY":
                    return 2147483647;
                case "VARCHAR":
                    return 2147483647;
                case "VARBINARY":
                    return 2147483647;
                case "CHAR":
                    return 8000;
                case "TIMESTAMP":
                    return 8;
                case "NVARCHAR":
                    return 1073741823;
                case "NCHAR":
                    return 4000;
                case "SYSNAME":
                    return 4000;
            }

            return 0;
        }

        /// <summary>
        /// Gets object from the database
        /// </summary>
        /// <param name="db">Snapshot/Database</param>
        /// <param name="obj">Object holder</param>
        /// <returns>Returns object holders</returns>
        public static SqlObject GetObject(LiveDatabase db, ISqlObject obj)
        {
            // Every type's collection is scanned in the order of ObjectCollections.Keys. The first
            // wrapper whose Obj is obj by the == operator is returned, and the selection is not
            // consulted here.
            if (db == null || obj == null)
            {
                return null;
            }

            foreach (ObjectType type in db.ObjectCollections.Keys)
            {
                foreach (SqlDatabaseObject objRoot in db.ObjectCollections[type])
                {
                    if (objRoot.Obj == obj)
                    {
                        return objRoot;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="db">Snapshot/Database.</param>
        /// <returns>The snapshot/database object.</returns>
        public static SqlObject GetObject(int id, ObjectType objectType, BaseDocDatabase db)
        {
            SqlObject obj = null;

            // Nothing is returned unless the type has an entry in ObjectsByType and is flagged
            // analyzable.
            if (db.Objects.ObjectsByType.ContainsKey(objectType) && db.Objects.IsAnalyzableType[objectType])
            {
                foreach (SqlDatabaseObject o in db.ObjectCollections[objectType])
                {
                    if (o.Id == id)
                    {
                        ObjectIdent ident = new ObjectIdent(o.Key, o.Name, o.Owner);
                        // The first object with a matching Id decides the result. If its type is
                        // not select-all and its ident is absent or mapped to false, the loop
                        // breaks and null is returned, without checking later objects that share
                        // the Id.
                        if (!db.Objects.IsSelectAllType[objectType] && (!db.Objects.ObjectsByType[objectType].Objects.ContainsKey(ident) || !db.Objects.ObjectsByType[objectType].Objects[ident]))
                        {
                            break;
                        }

                        obj = o;
                        break;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="selection">Selection.</param>
        /// <param name="collection">Collection.</param>
        /// <returns>The SQL object fulfilling the passed condition.</returns>
        public static SqlObject GetObject(string name, ObjectType objectType, ObjectSelection selection, IBaseCollection collection)
        {
            SqlObject obj = null;

            // The selection rules match the id overload, but the match is on name over the
            // caller's collection, ordinal and case-insensitive. The first object with that name
            // decides the result, whatever its owner.
            if (selection.ObjectsByType.ContainsKey(objectType) && selection.IsAnalyzableType[objectType])
            {
                foreach (SqlObject o in collection)
                {
                    if (string.Compare(o.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        ObjectIdent ident = new ObjectIdent(o.Key, o.Name, o.Owner);
                        if (!selection.IsSelectAllType[objectType] && (!selection.ObjectsByType[objectType].Objects.ContainsKey(ident) || !selection.ObjectsByType[objectType].Objects[ident]))
                        {
                            break;
                        }

                        obj = o;
                        break;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="owner">Owner.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="selection">Selection.</param>
        /// <param name="collection">Collection.</param>
        /// <returns>The SQL object fulfilling the passed condition.</returns>
        public static SqlObject GetObject(string name, string owner, ObjectType objectType, ObjectSelection selection, IBaseCollection collection)
        {
            SqlObject obj = null;

            if (selection.ObjectsByType.ContainsKey(objectType) && selection.IsAnalyzableType[objectType])
            {
                foreach (SqlObject o in collection)
                {
                    // Name and owner must both match, ordinally and ignoring case. Unlike the
                    // SortedList overload, owner is compared directly, so '*' or an empty owner
                    // does not match dbo here.
                    if (string.Compare(o.Name, name, StringComparison.OrdinalIgnoreCase) == 0 &&
                        string.Compare(o.Owner, owner, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        ObjectIdent ident = new ObjectIdent(o.Key, o.Name, o.Owner);

                        // As in the other overloads, a first match that is not selected ends the
                        // search with null.
                        if (!selection.IsSelectAllType[objectType] &&
                            (!selection.ObjectsByType[objectType].Objects.ContainsKey(ident) || !selection.ObjectsByType[objectType].Objects[ident]))
                        {
                            break;
                        }

                        obj = o;
                        break;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Gets SQL object.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="owner">Owner.</param>
        /// <param name="selection">Selection.</param>
        /// <param name="collection">Collection.</param>
        /// <returns>SQL object.</returns>
        public static SqlObject GetObject(string name, string owner, ObjectSelection selection, SortedList<ObjectType, IBaseCollection> collection)
        {
            SqlObject obj = null;

            //check collection
            foreach (ObjectType type in collection.Keys)
            {
                IBaseCollection objType = collection[type];

                if (selection.ObjectsByType.ContainsKey(type) && selection.IsAnalyzableType[type])
                {

                    // Null name and owner become empty strings, so the comparisons below see ''.
                    // An empty owner then matches 'dbo' through CompareOwners.
                    if (name == null)
                    {
                        name = string.Empty;
                    }

                    if (owner == null)
                    {
                        owner = string.Empty;
                    }

                    foreach (SqlObject o in objType)
                    {
                        // Unlike the other overloads, a match that is not selected is skipped and
                        // the search continues. The first selected object across all types is
                        // returned, or null if there is none. For example, name 'Orders' with
                        // owner '*' finds a dbo.Orders table.
                        if (string.Compare(o.Name, name, StringComparison.OrdinalIgnoreCase) == 0 &&
                            CompareOwners(o.Owner, owner))
                        {
                            ObjectIdent ident = new ObjectIdent(o.Key, o.Name, o.Owner);

                            if (selection.IsSelectAllType[type] || (selection.ObjectsByType[type].Objects.ContainsKey(ident) && selection.ObjectsByType[type].Objects[ident]))
                            {
                                return o;
                            }
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Gets object by specified id and key.
        /// </summary>
        /// <param name="db">Db snapshot.</param>
        /// <param name="sqlObjectId">Object Id.</param>
        /// <param name="sqlObjectKey">Object key.</param>
        /// <returns>Object by specified id and key.</returns>
        public static SqlObject GetObjectByKeyId(BaseDocDatabase db, int sqlObjectId, string sqlObjectKey)
        {
            if (db == null)
            {
                return null;
            }

            // Database objects must match on Obj.Id and on Key. The key uses string.Compare's
            // ignore-case flag, which compares in the current culture.
            foreach (ObjectType type in db.ObjectCollections.Keys)
            {
                foreach (SqlDatabaseObject objRoot in db.ObjectCollections[type])
                {
                    if (objRoot.Obj.Id == sqlObjectId && string.Compare(sqlObjectKey, objRoot.Key, true) == 0)
                    {
                        return objRoot;
                    }
                }
            }

            // Only a LiveDatabase has a server to search, so any other database stops here with
            // null.
            LiveDatabase ldb = db as LiveDatabase;
            if (ldb == null)
            {
                return null;
            }

            foreach (ObjectType type in ldb.Server.ServerObjectCollections.Keys)
            {
                foreach (object obj in ldb.Server.ServerObjectCollections[type])
                {
                    // Among server objects only Credential entries are checked. Their Key must
                    // match exactly, case included, unlike the database-object key above.
                    if (obj is Credential)
                    {
                        Credential credential = obj as Credential;

                        if (credential.Id == sqlObjectId && credential.Key == sqlObjectKey)
                        {
                            return credential;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the object type.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>The object type.</returns>
        public static ObjectType GetObjectType(string value)
        {
            ObjectType objectType;

            // Names match ignoring case, so 'view' or 'View' gives ObjectType.View. Multi-word
            // kinds are single tokens without spaces, such as 'PARTITIONFUNCTION'. A null value
            // throws NullReferenceException here.
            switch (value.ToUpperInvariant())
            {
                case "DEFAULT":
                    objectType = ObjectType.Default;
                    break;

                case "TRIGGER":
                    objectType = ObjectType.Trigger;
                    break;

                case "FUNCTION":
                    objectType = ObjectType.Function;
                    break;

                case "PROCEDURE":
                    objectType = ObjectType.Procedure;
                    break;

                case "ROLE":
                    objectType = ObjectType.Role;
                    break;

                case "RULE":
                    objectType = ObjectType.Rule;
                    break;

                case "TABLE":
                    objectType = ObjectType.Table;
                    break;

                case "USER":
                    objectType = ObjectType.User;
                    break;

                case "VIEW":
                    objectType = ObjectType.View;
                    break;

                case "ASSEMBLY":
                    objectType = ObjectType.Assembly;
                    break;

                case "PARTITIONFUNCTION":
                    objectType = ObjectType.PartitionFunction;
                    break;

                case "PARTITIONSCHEME":
                    objectType = ObjectType.PartitionScheme;
                    break;

                case "SYNONYM":
                    objectType = ObjectType.Synonym;
                    break;

                case "FULLTEXTCATALOG":
                    objectType = ObjectType.FullTextCatalog;
                    break;

                case "FULLTEXTSTOPLIST":
                    objectType = ObjectType.FullTextStopList;
                    break;

                case "SCHEMA":
                    objectType = ObjectType.Schema;
                    break;

                case "XMLSCHEMACOLLECTION":
                    objectType = ObjectType.XMLSchemaCollection;
                    break;

                case "MESSAGETYPE":
                    objectType = ObjectType.MessageType;
                    break;

                case "QUEUE":
                    objectType = ObjectType.Queue;
                    break;

                case "CONTRACT":
                    objectType = ObjectType.Contract;
                    break;

                case "SERVICE":
                    objectType = ObjectType.Service;
                    break;

                case "ROUTE":
                    objectType = ObjectType.Route;
                    break;

                case "EVENTNOTIFICATION":
                    objectType = ObjectType.EventNotification;
                    break;

                case "REMOTESERVICEBINDING":
                    objectType = ObjectType.RemoteServiceBinding;
                    break;

                case "ASYMMETRICKEY":
                    objectType = ObjectType.AsymmetricKey;
                    break;

                case "SYMMETRICKEY":
                    objectType = ObjectType.SymmetricKey;
                    break;

                case "CERTIFICATE":
                    objectType = ObjectType.Certificate;
                    break;

                // Any other name throws ArgumentException carrying the value, so no value outside
                // the listed cases is ever returned.
                default:
                    objectType = ObjectType.Unknown;
                    throw new ArgumentException("Type '" + value.ToString(CultureInfo.CurrentCulture) + "' was not found.");
            }

            return objectType;
        }

        /// <summary>
        /// Gets number of objects in database
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="includeSystemTables">Whether to include system tables or not</param>
        /// <returns>Returns total objects count</returns>
        public static int GetTotalObjectsCount(MsSQLConnectionInfo session, bool includeSystemTables)
        {
            int returnValue = 0;

            // Each call opens its own MsSQLConnection. Connect, each ExecuteScalar and
            // CloseConnection are serialised on DbMutex.Mutex.
            MsSQLConnection db = new MsSQLConnection(session);
            try
            {
                lock (DbMutex.Mutex)
                    db.Connect();
                // A ServerVersion above 80 selects the sys.objects catalog view; 80 or lower uses
                // the older sysobjects table. In both cases, rows of type 'S' are excluded when
                // includeSystemTables is false.
                if (db.ServerVersion > 80)
                {
                    string sql;
                    if (includeSystemTables)
                    {
                        // COUNT yields an int, which the cast unboxes.
                        sql = "SELECT COUNT(object_id) FROM sys.objects";
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar(sql);
                    }
                    else
                    {
                        // system objects are types: S = system table
                        sql = "SELECT COUNT(object_id) FROM sys.objects WHERE type <> 'S'";
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar(sql);
                    }
                }
                else
                {
                    // for compatibility with sql2000 and sql7
                    string sql;

                    if (includeSystemTables)
                    {
                        sql = "SELECT COUNT(Id) FROM sysobjects";
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar(sql);
                    }
                    else
                    {
                        // system objects are types: S = system table
                        sql = "SELECT COUNT(Id) FROM sysobjects WHERE type <> 'S'";
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar(sql);
                    }
                }
            }
            catch (Exception x)
            {
                // Any failure, including one during Connect, is logged, and the method returns 0.
                // The finally block still closes the connection.
                Logger.Exception(x);
            }
            finally
            {
                lock (DbMutex.Mutex)
                    db.CloseConnection();
            }

            return returnValue;
        }

        /// <summary>
        /// Gets number of objects in database with own type
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="type">Object type</param>
        /// <param name="includeSystemTables">Whether to include system tables or not</param>
        /// <returns>Returns total objects count with own object type</returns>
        public static int GetTotalObjectsCount(MsSQLConnectionInfo session, ObjectType type, bool includeSystemTables)
        {
            int returnValue = 0;

            MsSQLConnection db = new MsSQLConnection(session);
            try
            {
                lock (DbMutex.Mutex)
                    db.Connect();
                // need to convert collection of ObjectType to sql types
                List<string> types = GetObjectTypeLetter(type, db.ServerVersion);
                // The codes from GetObjectTypeLetter are joined into an OR list, with the last
                // code written without OR. For P and PC the text is type = 'P' OR type = 'PC'
                // followed by a space.
                StringBuilder types_sql = new StringBuilder();
                // An empty list, as for roles, rules and unmapped types, returns 0 at once. The
                // return sits inside try, so finally still closes the connection.
                if (types.Count > 0)
                {
                    for (int i = 0; i < types.Count - 1; i++)
                    {
                        types_sql.AppendFormat(
                            CultureInfo.InvariantCulture, "type = '{0}' OR ", types[i]);
                    }

                    types_sql.AppendFormat(
                        CultureInfo.InvariantCulture, "type = '{0}' ", types[types.Count - 1]);
                }
                else
                {
                    // no supported objects
                    return 0;
                }

                // When system tables are excluded, type <> 'S' is appended with AND.
                if (!includeSystemTables)
                {
                    // the 'S' type is system table
                    if (types_sql.Length > 0)
                    {
                        types_sql.AppendFormat(
                            CultureInfo.InvariantCulture, " AND type <> 'S'");
                    }
                    else
                    {
                        types_sql.AppendFormat(CultureInfo.InvariantCulture, " type <> 'S'");
                    }
                }

                // This uses the same version split as the untyped overload: sys.objects above 80
                // and sysobjects otherwise, with the built condition after WHERE. Example:
                // ObjectType.Procedure on a version above 80 counts rows whose type is P or PC.
                if (db.ServerVersion > 80)
                {
                    // use new system tables
                    if (types_sql.Length > 0)
                    {
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar("SELECT COUNT(object_id) " + "FROM sys.objects WHERE " + types_sql);
                    }
                    else
                    {
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar("SELECT COUNT(object_id) " + "FROM sys.objects");
                    }
                }
                else
                {
                    // compatible with sql 2000 or sql 7
                    if (types_sql.Length > 0)
                    {
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar("SELECT COUNT(Id) " +
                            "FROM sysobjects WHERE " + types_sql);
                    }
                    else
                    {
                        lock (DbMutex.Mutex)
                            returnValue = (int)db.ExecuteScalar("SELECT COUNT(Id) " +
                            "FROM sysobjects");
                    }
                }
            }
            catch (Exception x)
            {
                // Errors are logged and 0 is returned, as in the untyped overload.
                Logger.Exception(x);
            }
            finally
            {
                lock (DbMutex.Mutex)
                    db.CloseConnection();
            }

            return returnValue;
        }

        /// <summary>
        /// Gets number of objects in server with type.
        /// </summary>
        /// <param name="session">Session.</param>
        /// <param name="ot">Type.</param>
        /// <returns>The number of objects in server with type.</returns>
        public static int GetTotalServerObjectsCount(MsSQLConnectionInfo session, ObjectType ot)
        {
            int returnValue = 0;

            MsSQLConnection db = new MsSQLConnection(session);
            try
            {
                lock (DbMutex.Mutex)
                    db.Connect();
                // Each supported type fills the {0} placeholder with its catalog source, some with
                // a WHERE filter. Linked servers come from SYS.SERVERS where IS_LINKED is 1, and
                // server roles come from SYS.SERVER_PRINCIPALS where TYPE is 'R'. Alerts, jobs and
                // operators are read from msdb.
                string sql = "SELECT COUNT(*) FROM {0}";
                // For an unlisted ObjectType the placeholder stays in the text. The server rejects
                // it, the exception is logged and 0 is returned.
                switch (ot)
                {
                    case ObjectType.Alert:
                        sql = string.Format(sql, "MSDB.DBO.SYSALERTS");
                        break;
                    case ObjectType.BackupDevice:
                        sql = string.Format(sql, "SYS.BACKUP_DEVICES");
                        break;
                    case ObjectType.Credential: //sql 2008+
                        sql = string.Format(sql, "SYS.CREDENTIALS");
                        break;
                    case ObjectType.Job:
                        sql = string.Format(sql, "MSDB.DBO.SYSJOBS");
                        break;
                    case ObjectType.LinkedServer:
                        sql = string.Format(sql, "SYS.SERVERS WHERE IS_LINKED = 1");
                        break;
                    case ObjectType.Login:
                        sql = string.Format(sql, "SYS.SYSLOGINS");
                        break;
                    case ObjectType.Operator:
                        sql = string.Format(sql, "MSDB.DBO.SYSOPERATORS");
                        break;
                    case ObjectType.ServerRole:
                        sql = string.Format(sql, "SYS.SERVER_PRINCIPALS WHERE TYPE = 'R'");
                        break;
                }

                // The count runs under DbMutex.Mutex. The connection is closed in finally whether
                // the count succeeded or not.
                lock (DbMutex.Mutex)
                    returnValue = (int)db.ExecuteScalar(sql);
            }
            catch (Exception x)
            {
                Logger.Exception(x);
            }
            finally
            {
                lock (DbMutex.Mutex)
                    db.CloseConnection();
            }

            return returnValue;
        }

        /// <summary>
        /// Gets user and role permissions.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="database">Database.</param>
        /// <param name="files">Files.</param>
        /// <param name="options">Options.</param>
        /// <returns>User and role permissions.</returns>
        public static string GetUserRolePermissions(int id,
            BaseDocDatabase database, DocFiles files, DocOptions options)
        {
            StringBuilder sb = new StringBuilder();

            // This walks every object in every collection and appends whatever each object's
            // GetObjectPermissions returns for the given id. All permission kinds are checked
            // through SetCheckAll, and the object's link comes from HtmlHelper.MakeObjectHref
            // under the ShowDefaultOwner option. The result joins the fragments in collection
            // order, or is empty when there are no objects.
            foreach (IBaseCollection objectsContainer in database.ObjectCollections.Values)
            {
                foreach (SqlDatabaseObject liveObject in objectsContainer)
                {
                    sb = sb.Append(liveObject.GetObjectPermissions(PermissionObjectSet.SetCheckAll(),
                        id, HtmlHelper.MakeObjectHref(liveObject, options.DbOptions.OptionalItems.ShowDefaultOwner), files, options));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Check if it is a system type
        /// </summary>
        /// <param name="dataType">SqlDataType type</param>
        /// <returns>Returns true if is a system type false if not.</returns>
        public static bool IsSystemDataType(string dataType)
        {
            bool res;
            // Matching ignores case over a list of built-in type names. The list is the same set
            // of names that GetMaxSizeSystemType sizes, so any name that returns true here has a
            // size there. GetMaxLength treats a false result as a cue to look the name up among
            // user-defined types; 'date', for example, returns false.
            switch (dataType.ToUpper(CultureInfo.InvariantCulture))
            {
                //system not string types
                case "IMAGE":
                    res = true;
                    break;
                case "TEXT":
                    res = true;
                    break;
                case "UNIQUEIDENTIFIER":
                    res = true;
                    break;
                case "TINYINT":
                    res = true;
                    break;
                case "SMALLINT":
                    res = true;
                    break;
                case "INT":
                    res = true;
                    break;
                case "SMALLDATETIME":
                    res = true;
                    break;
                case "REAL":
                    res = true;
                    break;
                case "MONEY":
                    res = true;
                    break;
                case "DATETIME":
                    res = true;
                    break;
                case "FLOAT":
                    res = true;
                    break;
                case "SQL_VARIANT":
                    res = true;
                    break;
                case "NTEXT":
                    res = true;
                    break;
                case "BIT":
                    res = true;
                    break;
                case "DECIMAL":
                    res = true;
                    break;
                case "NUMERIC":
                    res = true;
                    break;
                case "SMALLMONEY":
                    res = true;
                    break;
                case "BIGINT":
                    res = true;
                    break;
                case "VARBINARY":
                    res = true;
                    break;
                case "VARCHAR":
                    res = true;
                    break;
                case "BINARY":
                    res = true;
                    break;
                case "CHAR":
                    res = true;
                    break;
                case "TIMESTAMP":
                    res = true;
                    break;
                case "NVARCHAR":
                    res = true;
                    break;
                case "NCHAR":
                    res = true;
                    break;
                case "SYSNAME":
                    res = true;
                    break;
                case "XML":
                    res = true;
                    break;
                default:
                    res = false;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Make content table.
        /// </summary>
        /// <param name="content">Content of the page.</param>
        /// <param name="tree">Contents tree.</param>
        /// <param name="name">Name.</param>
        public static void MakeContentTable(StringBuilder content, ChmTocNode tree, string name)
        {
            StringBuilder list = new StringBuilder();

            // The rows of the child nodes are joined in the order the Childs enumerator yields
            // them.
            IDictionaryEnumerator en = tree.Childs.GetEnumerator();
            while (en.MoveNext())
            {
                ChmTocNode node = en.Value as ChmTocNode;
                list.Append(node.Row);
            }

            // This fills the ROW_LIST and TOTAL_ROWS comment markers in the page text in place.
            // Three children, for example, give their three rows and the text 3.
            content.Replace("<!--ROW_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_ROWS-->", tree.Childs.Count.ToString(CultureInfo.CurrentCulture));

            // The named block is passed to HtmlHelper.SelectBlock with a flag that is true when
            // the tree has no children.
            HtmlHelper.SelectBlock(content, name, tree.Childs.Count == 0);
        }

        /// <summary>
        /// Tests the connection and returns the error message
        /// that tells the end user what might be wrong
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="errorMessage">errorMessage</param>
        /// <returns>True if the connection succeeded, false if not</returns>
        public static bool TestConnection(MsSQLConnectionInfo session, out string errorMessage)
        {
            // Success means only that Connect did not throw. On failure, the exception's Message
            // is handed back unchanged in errorMessage. The finally block closes the connection in
            // both cases, under the same DbMutex lock.
            MsSQLConnection db = new MsSQLConnection(session);
            try
            {
                lock (DbMutex.Mutex)
                    db.Connect();
                // On success errorMessage is null, not an empty string.
                errorMessage = null;
                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            finally
            {
                lock (DbMutex.Mutex)
                    db.CloseConnection();
            }
        }

        /// <summary>
        /// Gets the object type letter.
        /// </summary>
        /// <param name="type">Object type.</param>
        /// <param name="compatibilityLevel">Compatibility level.</param>
        /// <returns>The object type letter.</returns>
        private static List<string> GetObjectTypeLetter(ObjectType type, int compatibilityLevel)
        {
            // This returns sys.objects and sysobjects type codes for the given ObjectType, which
            // the typed GetTotalObjectsCount uses in its WHERE clause. compatibilityLevel is the
            // server version passed from there.
            List<string> result = new List<string>();
            if (compatibilityLevel > 80)
            {
                // 2005 or upper
                switch (type)
                {
                    // Roles, rules and every unlisted type map to no codes, which makes the caller
                    // return 0.
                    case ObjectType.Role: // database roles
                        break;
                    case ObjectType.Rule:
                        break;
                    case ObjectType.Function:
                        // Above version 80, functions also include FS and FT, and procedures also
                        // include PC, the CLR variants. The older branch lists only FN, IF, TF and
                        // P.
                        result.Add("FN");
                        result.Add("FS");
                        result.Add("FT");
                        result.Add("IF");
                        result.Add("TF");
                        break;
                    case ObjectType.Procedure:
                        result.Add("P");
                        result.Add("PC");
                        break;
                    case ObjectType.Table:
                        // user tables
                        result.Add("U");
                        break;
                    case ObjectType.View:
                        result.Add("V");
                        break;
                    default:
                        // not supported
                        break;
                }
            }
            else
            {
                // compatibile with 2000 and 7
                switch (type)
                {
                    case ObjectType.Role:
                        break;
                    case ObjectType.Rule:
                        break;
                    case ObjectType.Function:
                        result.Add("FN");
                        result.Add("IF");
                        result.Add("TF");
                        break;
                    case ObjectType.Procedure:
                        result.Add("P");
                        break;
                    case ObjectType.Table:
                        result.Add("U");
                        break;
                    case ObjectType.View:
                        result.Add("V");
                        break;
                }
            }

            return result;
        }
    }
}
