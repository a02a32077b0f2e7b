/*
 * Describes the forty-four columns of a table-column metadata result set: ids, type, identity,
 * bound default and rule, replication, XML collection, masking and generated-always details. The
 * constructor fills an array in which each MetadataColumn sits at the slot equal to its position
 * constant, and Columns exposes that array read-only. CreateDataTable builds an empty DataTable
 * whose column names follow the same order, so a position constant also picks the DataTable column
 * with the same name. GetQuery loads the query for all columns, while GetQueryById loads a
 * separate resource and formats a table id into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data;
using System.Collections.ObjectModel;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// TableColumns2016 table metadata.    
    /// </summary>
    public class TableColumns2016
    {
        /// <summary>
        /// Neither TABLE_NAME nor FILE_NAME is used by the resource lookups below, which spell out
        /// the resource names in full.
        /// </summary>
        internal const string TABLE_NAME = "TableColumns2016";
        internal const string FILE_NAME = "table_columns2016.sql";

        /// <summary>
        /// Positions run from 0 to 43 and each is used once. The array length of 44 in the
        /// constructor depends on the largest one, so a new column would take 44 and need a larger
        /// array.
        /// </summary>
        internal const int TABLE_ID = 0;
        internal const int COLUMN_ID = 1;
        internal const int COLUMN_NAME = 2;
        internal const int USER_TYPE_ID = 3;
        internal const int USER_TYPE_NAME = 4;
        internal const int NATIVE_TYPE_ID = 5;
        internal const int NATIVE_TYPE_NAME = 6;
        internal const int COLLATION_NAME = 7;
        internal const int COLUMN_PRECISION = 8;
        internal const int COLUMN_SCALE = 9;
        /// <summary>
        /// IS_NULLABLE is a bool, while the three identity markers after it are Int32 in the
        /// metadata list.
        /// </summary>
        internal const int IS_NULLABLE = 10;
        internal const int IS_IDENTITY = 11;
        internal const int IS_IDENTITY_COLUMN = 12;
        internal const int IS_IDENTITY_NOT_FOR_REPLICATION = 13;
        /// <summary>
        /// The identity seed and increment are typed decimal, so values beyond the Int32 range
        /// still fit.
        /// </summary>
        internal const int IDENTITY_SEED = 14;
        internal const int IDENTITY_INCREMENT = 15;
        /// <summary>
        /// Bound default and bound rule each take three positions: an int id, then a name, then an
        /// owner name.
        /// </summary>
        internal const int BOUND_DEFAULT_ID = 16;
        internal const int BOUND_DEFAULT_NAME = 17;
        internal const int BOUND_DEFAULT_OWNER_NAME = 18;
        internal const int BOUND_RULE_ID = 19;
        internal const int BOUND_RULE_NAME = 20;
        internal const int BOUND_RULE_OWNER_NAME = 21;
        /// <summary>
        /// MAX_LENGTH sits at 22, after the bound rule block, not beside the other type details at
        /// 3 to 9.
        /// </summary>
        internal const int MAX_LENGTH = 22;
        internal const int IS_ROWGUIDCOL = 23;
        internal const int IS_FILESTREAM = 24;
        /// <summary>
        /// Positions 25 to 28 are four replication and publishing flags, all typed bool.
        /// </summary>
        internal const int IS_REPLICATED = 25;
        internal const int IS_NON_SQL_SUBSCRIBED = 26;
        internal const int IS_MERGE_PUBLISHED = 27;
        internal const int IS_DTS_REPLICATED = 28;
        internal const int IS_XML_DOCUMENT = 29;
        /// <summary>
        /// The XML collection is described by an id here and, much later, by its schema and name at
        /// positions 38 and 39.
        /// </summary>
        internal const int XML_COLLECTION_ID = 30;
        internal const int COMPUTED_DEFINITION = 31;
        internal const int USES_DATABASE_COLLATION = 32;
        internal const int IS_PERSISTED = 33;
        internal const int IS_ANSI_PADDING_ON = 34;
        internal const int IS_SPARSE = 35;
        internal const int IS_COLUMN_SET = 36;
        /// <summary>
        /// Positions 37 to 43 follow the earlier block, and they appear in the same relative order
        /// in the constructor and in CreateDataTable.
        /// </summary>
        internal const int USER_TYPE_SCHEMA_NAME = 37;
        internal const int XML_COLLECTION_SCHEMA_NAME = 38;
        internal const int XML_COLLECTION_NAME = 39;
        /// <summary>
        /// Masking uses a bool flag plus the function text, and generated-always uses a byte code
        /// plus its description string.
        /// </summary>
        internal const int IS_MASKED = 40;
        internal const int MASKING_FUNCTION = 41;
        internal const int GENERATED_ALWAYS_TYPE = 42;
        internal const int GENERATED_ALWAYS_TYPE_DESC = 43;

        /// <summary>
        /// Every slot from 0 to 43 is assigned in the constructor, so Columns holds no null
        /// entries.
        /// </summary>
        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Array.AsReadOnly wraps the array without copying it, so the collection always
                // shows these 44 objects and callers cannot swap entries.
                return Array.AsReadOnly(columns);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumns2016"/> class.
        /// </summary>
        public TableColumns2016()
        {
            // The length of 44 equals GENERATED_ALWAYS_TYPE_DESC plus one; writing to a position
            // of 44 or more here would throw IndexOutOfRangeException.
            this.columns = new MetadataColumn[44];

            // Each column is stored at the slot named by its own index, so the order of the
            // assignments below does not change the array contents.
            this.columns[TABLE_ID] = new MetadataColumn(TABLE_ID, "table_id", typeof(Int32));
            this.columns[COLUMN_ID] = new MetadataColumn(COLUMN_ID, "column_id", typeof(Int32));
            this.columns[COLUMN_NAME] = new MetadataColumn(COLUMN_NAME, "column_name", typeof(string));
            this.columns[USER_TYPE_ID] = new MetadataColumn(USER_TYPE_ID, "user_type_id", typeof(Int32));
            this.columns[USER_TYPE_NAME] = new MetadataColumn(USER_TYPE_NAME, "user_type_name", typeof(string));
            // Native type id, precision and scale use Byte, which is narrower than the Int32 ids
            // above.
            this.columns[NATIVE_TYPE_ID] = new MetadataColumn(NATIVE_TYPE_ID, "native_type_id", typeof(Byte));
            this.columns[NATIVE_TYPE_NAME] = new MetadataColumn(NATIVE_TYPE_NAME, "native_type_name", typeof(string));
            this.columns[COLLATION_NAME] = new MetadataColumn(COLLATION_NAME, "collation_name", typeof(string));
            this.columns[COLUMN_PRECISION] = new MetadataColumn(COLUMN_PRECISION, "column_precision", typeof(Byte));
            this.columns[COLUMN_SCALE] = new MetadataColumn(COLUMN_SCALE, "column_scale", typeof(Byte));
            this.columns[IS_NULLABLE] = new MetadataColumn(IS_NULLABLE, "is_nullable", typeof(bool));
            this.columns[IS_IDENTITY] = new MetadataColumn(IS_IDENTITY, "is_identity", typeof(Int32));
            this.columns[IS_IDENTITY_COLUMN] = new MetadataColumn(IS_IDENTITY_COLUMN, "is_identity_column", typeof(Int32));
            this.columns[IS_IDENTITY_NOT_FOR_REPLICATION] = new MetadataColumn(IS_IDENTITY_NOT_FOR_REPLICATION, "is_identity_not_for_replication", typeof(Int32));
            this.columns[IDENTITY_SEED] = new MetadataColumn(IDENTITY_SEED, "identity_seed", typeof(decimal));
            this.columns[IDENTITY_INCREMENT] = new MetadataColumn(IDENTITY_INCREMENT, "identity_increment", typeof(decimal));
            this.columns[BOUND_DEFAULT_ID] = new MetadataColumn(BOUND_DEFAULT_ID, "bound_default_id", typeof(int));
            this.columns[BOUND_DEFAULT_NAME] = new MetadataColumn(BOUND_DEFAULT_NAME, "bound_default_name", typeof(string));
            this.columns[BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(string));
            this.columns[BOUND_RULE_ID] = new MetadataColumn(BOUND_RULE_ID, "bound_rule_id", typeof(int));
            this.columns[BOUND_RULE_NAME] = new MetadataColumn(BOUND_RULE_NAME, "bound_rule_name", typeof(string));
            this.columns[BOUND_RULE_OWNER_NAME] = new MetadataColumn(BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(string));
            // max_length is stored as Int16, the only 16-bit column in the list.
            this.columns[MAX_LENGTH] = new MetadataColumn(MAX_LENGTH, "max_length", typeof(Int16));
            this.columns[IS_ROWGUIDCOL] = new MetadataColumn(IS_ROWGUIDCOL, "is_rowguidcol", typeof(bool));
            this.columns[IS_FILESTREAM] = new MetadataColumn(IS_FILESTREAM, "is_filestream", typeof(bool));
            this.columns[IS_REPLICATED] = new MetadataColumn(IS_REPLICATED, "is_replicated", typeof(bool));
            this.columns[IS_NON_SQL_SUBSCRIBED] = new MetadataColumn(IS_NON_SQL_SUBSCRIBED, "is_non_sql_subscribed", typeof(bool));
            this.columns[IS_MERGE_PUBLISHED] = new MetadataColumn(IS_MERGE_PUBLISHED, "is_merge_published", typeof(bool));
            this.columns[IS_DTS_REPLICATED] = new MetadataColumn(IS_DTS_REPLICATED, "is_dts_replicated", typeof(bool));
            this.columns[IS_XML_DOCUMENT] = new MetadataColumn(IS_XML_DOCUMENT, "is_xml_document", typeof(bool));
            this.columns[XML_COLLECTION_ID] = new MetadataColumn(XML_COLLECTION_ID, "xml_collection_id", typeof(Int32));
            this.columns[COMPUTED_DEFINITION] = new MetadataColumn(COMPUTED_DEFINITION, "computed_definition", typeof(string));
            this.columns[USES_DATABASE_COLLATION] = new MetadataColumn(USES_DATABASE_COLLATION, "uses_database_collation", typeof(bool));
            this.columns[IS_PERSISTED] = new MetadataColumn(IS_PERSISTED, "is_persisted", typeof(bool));
            // is_ansi_padding_on is an Int32, unlike the bool flags around it.
            this.columns[IS_ANSI_PADDING_ON] = new MetadataColumn(IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(Int32));
            this.columns[IS_SPARSE] = new MetadataColumn(IS_SPARSE, "is_sparse", typeof(bool));
            this.columns[IS_COLUMN_SET] = new MetadataColumn(IS_COLUMN_SET, "is_column_set", typeof(bool));
            this.columns[USER_TYPE_SCHEMA_NAME] = new MetadataColumn(USER_TYPE_SCHEMA_NAME, "user_type_schema_name", typeof(string));
            this.columns[XML_COLLECTION_SCHEMA_NAME] = new MetadataColumn(XML_COLLECTION_SCHEMA_NAME, "xml_collection_schema_name", typeof(string));
            this.columns[XML_COLLECTION_NAME] = new MetadataColumn(XML_COLLECTION_NAME, "xml_collection_name", typeof(string));
            this.columns[IS_MASKED] = new MetadataColumn(IS_MASKED, "is_masked", typeof(bool));
            this.columns[MASKING_FUNCTION] = new MetadataColumn(MASKING_FUNCTION, "masking_function", typeof(string));
            // generated_always_type is a Byte code, and its text form follows at position 43.
            this.columns[GENERATED_ALWAYS_TYPE] = new MetadataColumn(GENERATED_ALWAYS_TYPE, "generated_always_type", typeof(Byte));
            this.columns[GENERATED_ALWAYS_TYPE_DESC] = new MetadataColumn(GENERATED_ALWAYS_TYPE_DESC, "generated_always_type_desc", typeof(string));
        }

        /// <summary>
        /// Creates the data table.
        /// </summary>        
        public static DataTable CreateDataTable()
        {
            // The DataTable is named "TableColumns2008".
            DataTable table = new DataTable("TableColumns2008");
            // Columns are added in position order, so the index of each DataTable column equals
            // the position constant with the same name.
            table.Columns.Add("table_id", System.Type.GetType("System.Int32"));
            table.Columns.Add("column_id", System.Type.GetType("System.Int32"));
            table.Columns.Add("column_name", System.Type.GetType("System.String"));
            table.Columns.Add("user_type_id", System.Type.GetType("System.Int32"));
            table.Columns.Add("user_type_name", System.Type.GetType("System.String"));
            table.Columns.Add("native_type_id", System.Type.GetType("System.Byte"));
            table.Columns.Add("native_type_name", System.Type.GetType("System.String"));
            table.Columns.Add("collation_name", System.Type.GetType("System.String"));
            table.Columns.Add("column_precision", System.Type.GetType("System.Byte"));
            table.Columns.Add("column_scale", System.Type.GetType("System.Byte"));
            table.Columns.Add("is_nullable", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_identity", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_identity_column", System.Type.GetType("System.Int32"));
            table.Columns.Add("is_identity_not_for_replication", System.Type.GetType("System.Int32"));
            table.Columns.Add("identity_seed", System.Type.GetType("System.Decimal"));
            table.Columns.Add("identity_increment", System.Type.GetType("System.Decimal"));
            table.Columns.Add("bound_default_id", System.Type.GetType("System.Int32"));
            table.Columns.Add("bound_default_name", System.Type.GetType("System.String"));
            table.Columns.Add("bound_default_owner_name", System.Type.GetType("System.String"));
            table.Columns.Add("bound_rule_id", System.Type.GetType("System.Int32"));
            table.Columns.Add("bound_rule_name", System.Type.GetType("System.String"));
            table.Columns.Add("bound_rule_owner_name", System.Type.GetType("System.String"));
            table.Columns.Add("max_length", System.Type.GetType("System.Int16"));
            table.Columns.Add("is_rowguidcol", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_filestream", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_replicated", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_non_sql_subscribed", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_merge_published", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_dts_replicated", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_xml_document", System.Type.GetType("System.Boolean"));
            table.Columns.Add("xml_collection_id", System.Type.GetType("System.Int32"));
            table.Columns.Add("computed_definition", System.Type.GetType("System.String"));
            table.Columns.Add("uses_database_collation", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_persisted", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_ansi_padding_on", System.Type.GetType("System.Int32"));
            table.Columns.Add("is_sparse", System.Type.GetType("System.Boolean"));
            table.Columns.Add("is_column_set", System.Type.GetType("System.Boolean"));
            // From here on the types are given with typeof instead of Type.GetType by name.
            table.Columns.Add("user_type_schema_name", typeof(string));
            table.Columns.Add("xml_collection_schema_name", typeof(string));
            table.Columns.Add("xml_collection_name", typeof(string));
            table.Columns.Add("is_masked", typeof(bool));
            table.Columns.Add("masking_function", typeof(string));
            // generated_always_type_desc is the last column, so this table holds 44 columns
            // matching 44 metadata columns.
            table.Columns.Add("generated_always_type", typeof(byte));
            table.Columns.Add("generated_always_type_desc", typeof(string));

            // The table comes back with its columns defined but no rows added.
            return table;
        }

        /// <summary>
        /// Returns the SQL query which is used to retrieve
        /// metadata for the table columns.
        /// </summary>
        public static string GetQuery()
        {
            // Returns the resource text unchanged. A missing resource makes
            // GetManifestResourceStream return null and the StreamReader constructor throw
            // ArgumentNullException.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.table_columns2016.sql"));
            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        /// <param name="id">The table identifier.</param>
        internal static string GetQueryById(int id)
        {
            // This by-id variant reads a different resource from GetQuery instead of appending a
            // filter to the full query.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.table_columns_by_id2016.sql"));
            string query = sr.ReadToEnd();
            sr.Close();

            // The resource text is used as a composite format string: every {0} becomes the id,
            // for example 42. Any literal brace in the SQL must be doubled, or string.Format
            // throws FormatException.
            return string.Format(CultureInfo.InvariantCulture, query, id);
        }
    }
}
