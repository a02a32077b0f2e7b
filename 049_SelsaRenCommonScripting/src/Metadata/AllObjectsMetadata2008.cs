/*
 * Describes the eleven columns returned by the SQL Server 2008 object-metadata script and loads
 * that script from the embedded resources. Columns exposes the MetadataColumn array built in the
 * constructor, and CreateDataTable produces an empty DataTable with identical names, types and
 * order. GetQueryById restricts the script to a single object by adding an AND condition at its
 * end.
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
    /// SQL server object metadata extractor;
    /// </summary>
    public class AllObjectsMetadata2008
    {
        internal const string TABLE_NAME = "ObjectsMetadata2008";
        internal const string FILE_NAME = "all_objects_metadata2008.sql";
        /// <summary>
        /// Constants name ordinals 0 to 8; the last two columns, parent_name at 9 and
        /// principal_name at 10, are indexed by literals, so any new constant must start at 11.
        /// </summary>
        internal const int ID_OF_OBJECT = 0;
        internal const int IS_ANSI_NULLS_ON = 1;
        internal const int IS_QUOTED_IDENTIFIERS_ON = 2;
        internal const int IS_PUBLISHED = 3;
        internal const int IS_SCHEMA_PUBLISHED = 4;
        internal const int PRINCIPAL_ID = 5;
        internal const int CREATE_DATE = 6;
        internal const int PARENT_ID = 7;
        internal const int IS_TRIGGER_DISABLED = 8;
        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public AllObjectsMetadata2008()
        {
            // The array length 11 has to match both the entries assigned here and the columns
            // CreateDataTable adds; an unassigned slot would remain null.
            columns = new MetadataColumn[11];
            columns[0] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(Int32));
            columns[1] = new MetadataColumn(IS_ANSI_NULLS_ON, "is_ansi_nulls_on", typeof(Int32));
            columns[2] = new MetadataColumn(IS_QUOTED_IDENTIFIERS_ON, "is_quoted_identifiers_on", typeof(Int32));
            columns[3] = new MetadataColumn(IS_PUBLISHED, "is_published", typeof(Boolean));
            columns[4] = new MetadataColumn(IS_SCHEMA_PUBLISHED, "is_schema_published", typeof(Boolean));
            columns[5] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(Int32));
            columns[6] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
            columns[7] = new MetadataColumn(PARENT_ID, "parent_id", typeof(Int32));
            columns[8] = new MetadataColumn(IS_TRIGGER_DISABLED, "is_trigger_disabled", typeof(Int32));
            columns[9] = new MetadataColumn(9, "parent_name", typeof(String));
            columns[10] = new MetadataColumn(10, "principal_name", typeof(String));
        }

        public static DataTable CreateDataTable()
        {
            DataTable table = new DataTable(TABLE_NAME);
            table.Columns.Add("id_of_object", Type.GetType("System.Int32"));
            table.Columns.Add("is_ansi_nulls_on", Type.GetType("System.Int32"));
            table.Columns.Add("is_quoted_identifiers_on", Type.GetType("System.Int32"));
            table.Columns.Add("is_published", Type.GetType("System.Boolean"));
            // The two published flags are Boolean, while is_ansi_nulls_on,
            // is_quoted_identifiers_on and is_trigger_disabled are kept as Int32.
            table.Columns.Add("is_schema_published", Type.GetType("System.Boolean"));
            table.Columns.Add("principal_id", Type.GetType("System.Int32"));
            table.Columns.Add("create_date", Type.GetType("System.DateTime"));
            table.Columns.Add("parent_id", Type.GetType("System.Int32"));
            table.Columns.Add("is_trigger_disabled", Type.GetType("System.Int32"));
            // typeof(String) and Type.GetType("System.String") give the same type, so these
            // columns match their MetadataColumn entries.
            table.Columns.Add("parent_name", typeof(String));
            table.Columns.Add("principal_name", typeof(String));
            return table;
        }

        public static string GetQuery()
        {
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.all_objects_metadata2008.sql"));
            string query = sr.ReadToEnd();
            sr.Close();
            return query;
        }

        internal static string GetQueryById(int id)
        {
            // Appending AND requires the script to end within a WHERE clause that defines the
            // alias t1; id 42 gives the script, a CRLF, then AND t1.object_id=42, with the number
            // formatted under the invariant culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.object_id={1}", GetQuery(), id);
        }
    }
}
