/*
 * Describes the ten columns returned by the SQL Server 2005 module-definition script and supplies
 * that script. The constructor fills the MetadataColumn list behind Columns, and CreateDataTable
 * builds an empty DataTable with the same names and types in the same order. GetQuery loads the
 * embedded script and redirects it to all_sql_modules. GetQueryById narrows it to one object, so a
 * column or script change has to be made in all of these together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// SQL server object bodies (definitions) extractor;
    /// </summary>
    public class AllBodies2005
    {
        internal const string TABLE_NAME = "Bodies2005";
        internal const string FILE_NAME = "bodies2005.sql";
        /// <summary>
        /// Each ordinal is both the index handed to its MetadataColumn and the position of the
        /// same-named column in CreateDataTable, so the values 0 to 9 must stay contiguous and in
        /// the same order in both places.
        /// </summary>
        internal const int ID_OF_OBJECT = 0;
        internal const int IS_ENCRYPTED = 1;
        internal const int DEFINITION = 2;
        internal const int USES_ANSI_NULLS = 3;
        internal const int USES_QUOTED_IDENTIFIER = 4;
        internal const int IS_SCHEMA_BOUND = 5;
        internal const int USES_DATABASE_COLLATION = 6;
        internal const int IS_RECOMPILED = 7;
        internal const int NULL_ON_NULL_INPUT = 8;
        internal const int EXECUTE_AS_PRINCIPAL_ID = 9;

        /// <summary>
        /// Protected and mutable, so a derived class can add columns after this constructor runs;
        /// Columns shows whatever the list holds when it is read.
        /// </summary>
        protected readonly List<MetadataColumn> columns;
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            // ReadOnlyCollection wraps the list rather than copying it, so each read makes a new
            // wrapper through which callers can enumerate but not add or remove columns.
            get { return new ReadOnlyCollection<MetadataColumn>(columns); }
        }

        public AllBodies2005()
        {
            columns = new List<MetadataColumn>();
            columns.Add(new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(Int32)));
            columns.Add(new MetadataColumn(IS_ENCRYPTED, "is_encrypted", typeof(Int32)));
            columns.Add(new MetadataColumn(DEFINITION, "definition", typeof(String)));
            columns.Add(new MetadataColumn(USES_ANSI_NULLS, "uses_ansi_nulls", typeof(Boolean)));
            columns.Add(new MetadataColumn(USES_QUOTED_IDENTIFIER, "uses_quoted_identifier", typeof(Boolean)));
            columns.Add(new MetadataColumn(IS_SCHEMA_BOUND, "is_schema_bound", typeof(Boolean)));
            columns.Add(new MetadataColumn(USES_DATABASE_COLLATION, "uses_database_collation", typeof(Boolean)));
            columns.Add(new MetadataColumn(IS_RECOMPILED, "is_recompiled", typeof(Boolean)));
            columns.Add(new MetadataColumn(NULL_ON_NULL_INPUT, "null_on_null_input", typeof(Boolean)));
            columns.Add(new MetadataColumn(EXECUTE_AS_PRINCIPAL_ID, "execute_as_principal_id", typeof(Int32)));
        }

        public static DataTable CreateDataTable()
        {
            DataTable table = new DataTable(TABLE_NAME);
            table.Columns.Add("id_of_object", Type.GetType("System.Int32"));
            table.Columns.Add("is_encrypted", Type.GetType("System.Int32"));
            table.Columns.Add("definition", Type.GetType("System.String"));
            table.Columns.Add("uses_ansi_nulls", Type.GetType("System.Boolean"));
            table.Columns.Add("uses_quoted_identifier", Type.GetType("System.Boolean"));
            table.Columns.Add("is_schema_bound", Type.GetType("System.Boolean"));
            table.Columns.Add("uses_database_collation", Type.GetType("System.Boolean"));
            table.Columns.Add("is_recompiled", Type.GetType("System.Boolean"));
            table.Columns.Add("null_on_null_input", Type.GetType("System.Boolean"));
            table.Columns.Add("execute_as_principal_id", Type.GetType("System.Int32"));
            return table;
        }

        public static string GetQuery()
        {
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.bodies2005.sql"));
            string query = sr.ReadToEnd();
            // Every occurrence is replaced, so sys.sql_modules becomes sys.all_sql_modules.
            query = query.Replace("sql_modules", "all_sql_modules");
            sr.Close();
            return query;
        }

        internal static string GetQueryById(int id)
        {
            // Appends a WHERE clause, so the script must end without one and must define the alias
            // t1; for id 1234 the result is the script, a CRLF, then WHERE t1.object_id=1234.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
