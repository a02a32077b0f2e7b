/*
 * Describes the 25 columns of the result set returned by the embedded table_columns70.sql script
 * and supplies that script. The ordinal constants index both the MetadataColumn array built in the
 * constructor and the empty DataTable from CreateDataTable, whose columns are added with the same
 * names, the same CLR types and the same order. GetQuery reads the script from the Queries
 * resource namespace. GetQueryById narrows it to one table by appending an extra condition to that
 * text, rather than loading a second script.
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
    /// Table columns70 script table definition
    /// </summary>   
    public class TableColumns70
    {
        /// <summary>
        /// Becomes the TableName of the DataTable returned by CreateDataTable, distinct from the
        /// names used by the other metadata classes.
        /// </summary>
        internal const string TABLE_NAME = "TableColumns70";
        /// <summary>
        /// Resolved under the Queries namespace (not Queries2008), giving
        /// SelsaRen.Common.Scripting.Queries.table_columns70.sql as the manifest resource name.
        /// </summary>
        internal const string FILE_NAME = "table_columns70.sql";

        /// <summary>
        /// Ordinals 0 to 24 without gaps, matching the array slots and the order of columns in
        /// CreateDataTable. These values differ from the same-named constants in TableColumns2008,
        /// e.g. COLUMN_NAME is 3 here but 2 there, so constants from one class cannot be used on
        /// the other's table.
        /// </summary>
        internal const int TABLE_ID = 0;
        internal const int COLUMN_ID = 1;
        internal const int COLUMN_ORDER = 2;
        internal const int COLUMN_NAME = 3;
        internal const int TYPE_ID = 4;
        internal const int USER_TYPE_NAME = 5;
        internal const int HAS_UDDT = 6;
        internal const int NATIVE_TYPE_ID = 7;
        internal const int NATIVE_TYPE_NAME = 8;
        internal const int COLUMN_COLLATION = 9;
        internal const int COLUMN_PRECISION = 10;
        internal const int COLUMN_SCALE = 11;
        internal const int COLUMN_LENGTH = 12;
        internal const int IS_NULLABLE = 13;
        internal const int COMPUTED_TEXT_PART = 14;
        internal const int IS_IDENTITY = 15;
        internal const int IS_IDENTITY_NOT_FOR_REPLICATION = 16;
        internal const int IS_ROWGUID_COLUMN = 17;
        /// <summary>
        /// The two bound ids come at 18 and 19, before all four bound name columns at 20 to 23,
        /// rather than each id beside its own names.
        /// </summary>
        internal const int BOUND_DEFAULT_ID = 18;
        internal const int BOUND_RULE_ID = 19;
        internal const int BOUND_DEFAULT_NAME = 20;
        internal const int BOUND_DEFAULT_OWNER_NAME = 21;
        internal const int BOUND_RULE_NAME = 22;
        internal const int BOUND_RULE_OWNER_NAME = 23;
        internal const int IS_ANSI_PADDING_ON = 24;

        /// <summary>
        /// Assigned once in the constructor; each slot holds the MetadataColumn whose ordinal
        /// equals that slot.
        /// </summary>
        private readonly MetadataColumn[] columns;
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Returns a non-copying read-only view over the array, so callers cannot swap
                // entries but do share the MetadataColumn objects.
                return Array.AsReadOnly(this.columns);
            }
        }

        public TableColumns70()
        {
            // The size 25 is IS_ANSI_PADDING_ON (24) plus one, and every slot is filled below. A
            // new column needs a new constant, a larger array and a matching Add in
            // CreateDataTable.
            columns = new MetadataColumn[25];
            columns[TableColumns70.TABLE_ID] = new MetadataColumn(TableColumns70.TABLE_ID, "table_id", typeof(System.Int32));
            // column_id, column_order, type_id, column_precision and column_length are typed Int16
            // here. A boxed short cannot be unboxed straight to int, so readers have to convert
            // rather than cast.
            columns[TableColumns70.COLUMN_ID] = new MetadataColumn(TableColumns70.COLUMN_ID, "column_id", typeof(System.Int16));
            columns[TableColumns70.COLUMN_ORDER] = new MetadataColumn(TableColumns70.COLUMN_ORDER, "column_order", typeof(System.Int16));
            columns[TableColumns70.COLUMN_NAME] = new MetadataColumn(TableColumns70.COLUMN_NAME, "column_name", typeof(System.String));
            columns[TableColumns70.TYPE_ID] = new MetadataColumn(TableColumns70.TYPE_ID, "type_id", typeof(System.Int16));
            columns[TableColumns70.USER_TYPE_NAME] = new MetadataColumn(TableColumns70.USER_TYPE_NAME, "user_type_name", typeof(System.String));
            // has_uddt is an Int32 rather than a bool, as are is_nullable,
            // is_identity_not_for_replication, is_rowguid_column and is_ansi_padding_on. Tests on
            // these have to compare numbers.
            columns[TableColumns70.HAS_UDDT] = new MetadataColumn(TableColumns70.HAS_UDDT, "has_uddt", typeof(System.Int32));
            columns[TableColumns70.NATIVE_TYPE_ID] = new MetadataColumn(TableColumns70.NATIVE_TYPE_ID, "native_type_id", typeof(System.Byte));
            columns[TableColumns70.NATIVE_TYPE_NAME] = new MetadataColumn(TableColumns70.NATIVE_TYPE_NAME, "native_type_name", typeof(System.String));
            columns[TableColumns70.COLUMN_COLLATION] = new MetadataColumn(TableColumns70.COLUMN_COLLATION, "column_collation", typeof(System.String));
            columns[TableColumns70.COLUMN_PRECISION] = new MetadataColumn(TableColumns70.COLUMN_PRECISION, "column_precision", typeof(System.Int16));
            columns[TableColumns70.COLUMN_SCALE] = new MetadataColumn(TableColumns70.COLUMN_SCALE, "column_scale", typeof(System.Int32));
            columns[TableColumns70.COLUMN_LENGTH] = new MetadataColumn(TableColumns70.COLUMN_LENGTH, "column_length", typeof(System.Int16));
            columns[TableColumns70.IS_NULLABLE] = new MetadataColumn(TableColumns70.IS_NULLABLE, "is_nullable", typeof(System.Int32));
            columns[TableColumns70.COMPUTED_TEXT_PART] = new MetadataColumn(TableColumns70.COMPUTED_TEXT_PART, "computed_text_part", typeof(System.String));
            // is_identity is the only Byte flag in this class, so it unboxes to byte and neither
            // to int nor to bool.
            columns[TableColumns70.IS_IDENTITY] = new MetadataColumn(TableColumns70.IS_IDENTITY, "is_identity", typeof(System.Byte));
            columns[TableColumns70.IS_IDENTITY_NOT_FOR_REPLICATION] = new MetadataColumn(TableColumns70.IS_IDENTITY_NOT_FOR_REPLICATION, "is_identity_not_for_replication", typeof(System.Int32));
            columns[TableColumns70.IS_ROWGUID_COLUMN] = new MetadataColumn(TableColumns70.IS_ROWGUID_COLUMN, "is_rowguid_column", typeof(System.Int32));
            columns[TableColumns70.BOUND_DEFAULT_ID] = new MetadataColumn(TableColumns70.BOUND_DEFAULT_ID, "bound_default_id", typeof(System.Int32));
            columns[TableColumns70.BOUND_RULE_ID] = new MetadataColumn(TableColumns70.BOUND_RULE_ID, "bound_rule_id", typeof(System.Int32));
            columns[TableColumns70.BOUND_DEFAULT_NAME] = new MetadataColumn(TableColumns70.BOUND_DEFAULT_NAME, "bound_default_name", typeof(System.String));
            columns[TableColumns70.BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(TableColumns70.BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(System.String));
            columns[TableColumns70.BOUND_RULE_NAME] = new MetadataColumn(TableColumns70.BOUND_RULE_NAME, "bound_rule_name", typeof(System.String));
            columns[TableColumns70.BOUND_RULE_OWNER_NAME] = new MetadataColumn(TableColumns70.BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(System.String));
            columns[TableColumns70.IS_ANSI_PADDING_ON] = new MetadataColumn(TableColumns70.IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(System.Int32));            
        }

        /// <summary>
        /// Returns table columns DataTable schema
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // Builds an empty, unconstrained table whose column names, types and order mirror the
            // constructor's array. Columns[i] is therefore the column for ordinal i.
            DataTable dtTableColumns = new DataTable(TableColumns70.TABLE_NAME);
            dtTableColumns.Columns.Add("table_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("column_id", System.Type.GetType("System.Int16"));
            dtTableColumns.Columns.Add("column_order", System.Type.GetType("System.Int16"));
            dtTableColumns.Columns.Add("column_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("type_id", System.Type.GetType("System.Int16"));
            dtTableColumns.Columns.Add("user_type_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("has_uddt", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("native_type_id", System.Type.GetType("System.Byte"));
            dtTableColumns.Columns.Add("native_type_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("column_collation", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("column_precision", System.Type.GetType("System.Int16"));
            dtTableColumns.Columns.Add("column_scale", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("column_length", System.Type.GetType("System.Int16"));

            // The blank line above is only spacing. The column order continues unbroken from
            // column_length at 12 to is_nullable at 13.
            dtTableColumns.Columns.Add("is_nullable", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("computed_text_part", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("is_identity", System.Type.GetType("System.Byte"));
            dtTableColumns.Columns.Add("is_identity_not_for_replication", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("is_rowguid_column", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("bound_default_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("bound_rule_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("bound_default_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("bound_default_owner_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("bound_rule_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("bound_rule_owner_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("is_ansi_padding_on", System.Type.GetType("System.Int32"));
            return dtTableColumns;
        }

        /// <summary>
        /// Returns table columns query
        /// </summary>
        public static string GetQuery()
        {
            // Opens the embedded script from the assembly defining Scripting. A missing resource
            // yields a null stream and an ArgumentNullException from StreamReader. The reader
            // decodes UTF-8 unless a byte-order mark says otherwise.
            StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(("SelsaRen.Common.Scripting.Queries." + TableColumns70.FILE_NAME)));
            string sqlQuery = reader.ReadToEnd();
            reader.Close();
            return sqlQuery;
        }

        /// <summary>
        /// Returns table columns query for table by table id
        /// </summary>
        /// <param name="id">Table id</param>
        internal static string GetQueryById(int id)
        {
            // Appends a CR-LF and AND t1.id=<id> to the full script, e.g. id 42 adds the line AND
            // t1.id=42. The result is only a valid query if the script defines the alias t1 and
            // ends where an AND condition can follow. Invariant culture keeps the number in plain
            // digits with a leading minus for negatives. The script is reread from resources on
            // every call.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.id={1}", GetQuery(), id);
        }
    }
}
