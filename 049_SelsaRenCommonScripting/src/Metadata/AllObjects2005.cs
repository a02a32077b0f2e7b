/*
 * Supplies the SQL Server 2005 object-list query and describes its six result columns in two
 * forms: MetadataColumn entries read through Columns, and an empty DataTable from CreateDataTable,
 * both in the same order. GetQuery returns the embedded script unchanged, and GetQuery(string)
 * appends a filter for a single object id.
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
    /// Gets all objects (sp, vw, trg, tr, ud, pk, rls, syn, ...)
    /// </summary>
    public class AllObjects2005
    {
        internal const string TABLE_NAME = "Objects2005";
        internal const string FILE_NAME = "objects2005.sql";
        /// <summary>
        /// Ordinals 0 to 5 index both the columns array and the DataTable columns; the array is
        /// sized 6 to hold exactly these.
        /// </summary>
        internal const int ID_OF_OBJECT = 0;
        internal const int NAME_OF_OBJECT = 1;
        internal const int SCHEMA_ID = 2;
        internal const int SCHEMA_NAME = 3;
        internal const int OBJECT_TYPE = 4;
        internal const int IS_SYSTEM_OBJECT = 5;
        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            // Array.AsReadOnly wraps the private array without copying it, so callers see the same
            // six columns but cannot replace entries.
            get { return Array.AsReadOnly(columns); }
        }

        public AllObjects2005()
        {
            columns = new MetadataColumn[6];
            columns[0] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(Int32));
            columns[1] = new MetadataColumn(NAME_OF_OBJECT, "name_of_object", typeof(String));
            columns[2] = new MetadataColumn(SCHEMA_ID, "schema_id", typeof(Int32));
            columns[3] = new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(String));
            columns[4] = new MetadataColumn(OBJECT_TYPE, "object_type", typeof(String));
            columns[5] = new MetadataColumn(IS_SYSTEM_OBJECT, "is_system_object", typeof(Int32));
        }

        public static DataTable CreateDataTable()
        {
            // Columns are added in ordinal order, and DataTable positions follow insertion order,
            // so table.Columns[OBJECT_TYPE] is object_type.
            DataTable table = new DataTable(TABLE_NAME);
            table.Columns.Add("id_of_object", Type.GetType("System.Int32"));
            table.Columns.Add("name_of_object", Type.GetType("System.String"));
            table.Columns.Add("schema_id", Type.GetType("System.Int32"));
            table.Columns.Add("schema_name", Type.GetType("System.String"));
            table.Columns.Add("object_type", Type.GetType("System.String"));
            table.Columns.Add("is_system_object", Type.GetType("System.Int32"));
            return table;
        }

        public static string GetQuery()
        {
            // The resource is found by its manifest name; if no embedded resource has that name,
            // GetManifestResourceStream returns null and the StreamReader constructor throws
            // ArgumentNullException.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.all_objects2005.sql"));
            string query = sr.ReadToEnd();
            sr.Close();
            return query;
        }

        public static string GetQuery(string id)
        {
            // Adds an "and" condition, so the script must already end inside a WHERE clause. The
            // id string is parsed as an integer and must be a bare numeric object id.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\n and t1.object_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }
    }
}
