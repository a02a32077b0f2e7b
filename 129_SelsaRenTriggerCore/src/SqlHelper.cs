/*
 * Finds the connected server's SQL version and formats table names the way trigger scripts show
 * them. GetServerCompatibility opens its own connection, reads the product version and maps its
 * major number to SqlVersion. The two ParseTableName overloads turn "[schema].[name]" into the
 * shortest form, dropping dbo and brackets where they are not needed. Results go into a small
 * static cache shared by all callers unless schema qualification is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Functionality for sql and temple script
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// Maps "[schema].[name]" keys to formatted names; ParseTableName keeps it to at most 11
        /// entries.
        /// </summary>
        private static SortedList<string, string> tables = new SortedList<string, string>();

        #region Public methods

        public static SqlVersion GetServerCompatibility(CurrentSession session)
        {
            SelsaRen.Common.Db.Database db = null;

            try
            {
                db = new SelsaRen.Common.Db.Database(session);
                // Scripting is freed, initialised on this connection and reloaded, in that order,
                // before the version query.
                db.Connect();

                Scripting script = new Scripting();
                script.Free();
                script.Init(db.Connection);
                script.Reload();

                string version;
                string tempVersion = null;
                int engine = 0;

                // Azure reads SERVERPROPERTY and @@VERSION; other servers read the Character_Value
                // column of xp_msver.
                if (!SQLServer.Server.IsSqlAzure)
                {
                    version = db.ExecuteQuery("exec master..xp_msver ProductVersion").Rows[0]["Character_Value"].ToString();
                }
                else
                {
                    DataTable dt = db.ExecuteQuery("SELECT SERVERPROPERTY('ProductVersion') AS [Version], @@VERSION AS [SQLVersion], SERVERPROPERTY('EngineEdition') as [Engine]");
                    version = dt.Rows[0]["Version"].ToString();
                    tempVersion = dt.Rows[0]["SQLVersion"].ToString();
                    engine = int.Parse(dt.Rows[0]["Engine"].ToString());
                }

                // The major version is the text before the first '.': "10.50.1600.1" gives 10 and
                // Sql2008. Major 11 with "Azure" in @@VERSION and EngineEdition 5 gives SqlAzure.
                switch (int.Parse(version.Substring(0, version.IndexOf('.'))))
                {
                    case 12:
                        return SqlVersion.Sql2014;
                    case 11:
                        if (tempVersion != null && tempVersion.Contains("Azure") && engine == 5)
                        {
                            return SqlVersion.SqlAzure;
                        }

                        return SqlVersion.Sql2011;
                    case 10:
                        return SqlVersion.Sql2008;
                    case 9:
                        return SqlVersion.Sql2005;
                    case 8:
                        return SqlVersion.Sql2000;
                    case 7:
                        return SqlVersion.Sql7;
                    // Unknown majors, such as 13, leave the switch. Swallowed exceptions end the
                    // same way, at the Sql2000 return after the connection is closed.
                    default:
                        break;
                }
            }
            catch
            {
            }
            finally
            {
                if (db != null)
                {
                    db.CloseConnection();
                }
            }
            //bad choice, but is only happen when something is very wrong
            return SqlVersion.Sql2000;
        }

        public static string ParseTableName(string fullname)
        {
            // With schema qualification on, names are returned unchanged and the cache is
            // bypassed.
            if (TriggerOptions.RootOptions.SchemaQualification) return fullname;

            if (tables.ContainsKey(fullname))
            {
                return tables[fullname];
            }

            // Takes the first two bracketed parts as schema and name; if either bracket pair is
            // missing, the input is returned as is. Example: "[sales].[Order Items]" gives schema
            // "sales" and name "Order Items", which the other overload formats as "sales.[Order
            // Items]".
            int start = fullname.IndexOf('[');
            if (start == -1) return fullname;
            int end = fullname.IndexOf(']', start);
            if (end == -1) return fullname;
            string schema = fullname.Substring(start + 1, end - start - 1);
            start = fullname.IndexOf('[', end);
            if (start == -1) return fullname;
            end = fullname.IndexOf(']', start);
            if (end == -1) return fullname;
            string name = fullname.Substring(start + 1, end - start - 1);
            return ParseTableName(schema, name);
        }

        /// <summary>
        /// Parse table full name [schema].[name]
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ParseTableName(string schema, string name)
        {
            // The cache key is rebuilt in bracketed form, so both overloads share entries.
            string fullname = string.Format("[{0}].[{1}]", schema, name);
            if (TriggerOptions.RootOptions.SchemaQualification) return fullname;

            if (tables.ContainsKey(fullname))
            {
                return tables[fullname];
            }

            // The dbo schema is omitted. Other schemas and the name are bracketed only when
            // CheckNeedParenthesis finds a character other than a letter, digit or underscore.
            // Example: ("dbo", "Orders") gives "Orders".
            bool isDboSchema = schema == "dbo";
            bool needSchemaPretesisis = false;
            if (!isDboSchema)
            {
                needSchemaPretesisis = CheckNeedParenthesis(schema);
            }
            bool needNamePretesisis = CheckNeedParenthesis(name);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (!isDboSchema)
            {
                string schemaFormat = needSchemaPretesisis ? "[{0}]." : "{0}.";
                sb.AppendFormat(schemaFormat, schema);
            }
            string nameFormat = needNamePretesisis ? "[{0}]" : "{0}";
            sb.AppendFormat(nameFormat, name);

            // Once the list holds 11 entries, the first one in sorted key order, not the oldest,
            // is dropped before adding.
            if (tables.Count > 10)
            {
                tables.RemoveAt(0);
            }

            tables.Add(fullname, sb.ToString());
            return sb.ToString();
        }

        #endregion Public methods

        #region Private methods

        private static bool CheckNeedParenthesis(string name)
        {
            foreach (char chr in name.ToCharArray())
            {
                // char.IsLetterOrDigit accepts Unicode letters; an empty name needs no brackets.
                if (!char.IsLetterOrDigit(chr) && chr != '_')
                    return true;
            }
            return false;
        }

        #endregion Private methods
    }
}
