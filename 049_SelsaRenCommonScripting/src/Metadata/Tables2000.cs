/*
 * Describes the ten columns of the result set returned by the embedded tables2000.sql script and
 * supplies that script, whole or narrowed to one table id. The constants are ordinals shared by
 * the constructor's MetadataColumn array and the DataTable from CreateDataTable, whose names,
 * types and order match one for one.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Tables2000 script table definition
    /// </summary>
    public class Tables2000
    {
        /// <summary>
        /// Becomes the TableName of the DataTable from CreateDataTable.
        /// </summary>
        internal const string TABLE_NAME = "Tables2000";
        internal const string FILE_NAME = "tables2000.sql";

        /// <summary>
        /// Ordinals 0 to 9 without gaps; each is the array slot and the DataTable position of the
        /// same-named column.
        /// </summary>
        internal const int TABLE_ID = 0;
        internal const int TABLE_ROWS = 1;
        internal const int FILE_GROUP_ID = 2;
        internal const int TEXT_IMAGE_FILE_GROUP_ID = 3;
        internal const int IS_ANSI_NULLS_ON = 4;
        internal const int IS_ANSI_PADDING_ON = 5;
        internal const int IDENTITY_SEED = 6;
        internal const int IDENTITY_INCREMENT = 7;
        internal const int FILE_GROUP_NAME = 8;
        internal const int TEXT_IMAGE_FILE_GROUP_NAME = 9;

        private readonly MetadataColumn[] columns;
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                return Array.AsReadOnly(this.columns);
            }
        }

        public Tables2000()
        {
            // The size 10 is one more than TEXT_IMAGE_FILE_GROUP_NAME (9), and all ten slots are
            // assigned.
            columns = new MetadataColumn[10];
            columns[Tables2000.TABLE_ID] = new MetadataColumn(Tables2000.TABLE_ID, "table_id", typeof(System.Int32));
            columns[Tables2000.TABLE_ROWS] = new MetadataColumn(Tables2000.TABLE_ROWS, "table_rows", typeof(System.Int32));
            columns[Tables2000.FILE_GROUP_ID] = new MetadataColumn(Tables2000.FILE_GROUP_ID, "file_group_id", typeof(System.Int16));
            columns[Tables2000.TEXT_IMAGE_FILE_GROUP_ID] = new MetadataColumn(Tables2000.TEXT_IMAGE_FILE_GROUP_ID, "text_image_file_group_id", typeof(System.Int16));
            columns[Tables2000.IS_ANSI_NULLS_ON] = new MetadataColumn(Tables2000.IS_ANSI_NULLS_ON, "is_ansi_nulls_on", typeof(System.Int32));
            columns[Tables2000.IS_ANSI_PADDING_ON] = new MetadataColumn(Tables2000.IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(System.Int32));
            // Seed and increment are decimal, wider than the int row count and the short file
            // group ids.
            columns[Tables2000.IDENTITY_SEED] = new MetadataColumn(Tables2000.IDENTITY_SEED, "identity_seed", typeof(decimal));
            columns[Tables2000.IDENTITY_INCREMENT] = new MetadataColumn(Tables2000.IDENTITY_INCREMENT, "identity_increment", typeof(decimal));
            columns[Tables2000.FILE_GROUP_NAME] = new MetadataColumn(Tables2000.FILE_GROUP_NAME, "file_group_name", typeof(System.String));
            columns[Tables2000.TEXT_IMAGE_FILE_GROUP_NAME] = new MetadataColumn(Tables2000.TEXT_IMAGE_FILE_GROUP_NAME, "text_image_file_group_name", typeof(string));
        }

        /// <summary>
        /// Returns tables DataTable schema
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // An empty table with columns only, in ordinal order, so Columns[i] matches constant
            // i.
            DataTable dtTables = new DataTable(Tables2000.TABLE_NAME);
            dtTables.Columns.Add("table_id", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("table_rows", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("file_group_id", System.Type.GetType("System.Int16"));
            dtTables.Columns.Add("text_image_file_group_id", System.Type.GetType("System.Int16"));
            dtTables.Columns.Add("is_ansi_nulls_on", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("is_ansi_padding_on", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("identity_seed", System.Type.GetType("System.Decimal"));
            dtTables.Columns.Add("identity_increment", System.Type.GetType("System.Decimal"));
            dtTables.Columns.Add("file_group_name", typeof(System.String));
            dtTables.Columns.Add("text_image_file_group_name", typeof(System.String));

            return dtTables;
        }


        /// <summary>
        /// Returns tables query
        /// </summary>
        public static string GetQuery()
        {
            // Read from the Queries resource namespace of the assembly defining Scripting. A
            // missing resource makes StreamReader throw ArgumentNullException.
            StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(("SelsaRen.Common.Scripting.Queries." + Tables2000.FILE_NAME)));
            string sqlQuery = reader.ReadToEnd();
            reader.Close();
            return sqlQuery;
        }

        /// <summary>
        /// Returns tables query for table by table id
        /// </summary>
        /// <param name="id">Table id</param>
        internal static string GetQueryById(int id)
        {
            // Appends a line AND t1.[id]=<id>, e.g. id 7 gives AND t1.[id]=7. This requires the
            // script to define t1 and end where an AND can follow.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.[id]={1}", GetQuery(), id);
        }
    }
}
