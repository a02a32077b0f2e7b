/*
 * Describes the 15-column result of a type-metadata query as ordinal constants, a MetadataColumn
 * array and an empty DataTable schema, and loads its SQL from the unsuffixed Queries resource
 * namespace. The constants index both the array and the DataTable columns, whose types mix Int16,
 * Byte, Int32, Boolean and String. There are two GetQuery overloads. The parameterless one returns
 * the resource text, and the string overload parses a user type id and appends a WHERE filter on
 * t1.xusertype.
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
    /// Defines Types2000 metadata
    /// </summary>
    public class Types2000
    {
        /// <summary>
        /// TABLE_NAME names the DataTable; FILE_NAME completes the resource name
        /// Queries.types2000.sql.
        /// </summary>
        internal const string TABLE_NAME = "Types2000";
        internal const string FILE_NAME = "types2000.sql";
        /// <summary>
        /// Ordinals 0 to 14, shared by the array slots, the MetadataColumn ordinals and the
        /// DataTable column positions.
        /// </summary>
        internal const int TYPE_ID = 0;
        internal const int NAME_OF_TYPE = 1;
        internal const int IS_USER_DEFINED = 2;
        internal const int NATIVE_TYPE_ID = 3;
        internal const int OWNER_NAME = 4;
        internal const int NATIVE_TYPE_NAME = 5;
        internal const int TYPE_PRECISION = 6;
        internal const int TYPE_SCALE = 7;
        internal const int IS_NULLABLE = 8;
        internal const int BOUND_DEFAULT_ID = 9;
        internal const int BOUND_RULE_ID = 10;
        internal const int BOUND_DEFAULT_NAME = 11;
        internal const int BOUND_DEFAULT_OWNER_NAME = 12;
        internal const int BOUND_RULE_NAME = 13;
        internal const int BOUND_RULE_OWNER_NAME = 14;
        private readonly MetadataColumn[] columns;

        /// <summary>
        /// Gets read-only list of Types2000 metadata columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);

        /// <summary>
        /// Initializes a new instance of the <see cref="Types2000"/> class
        /// </summary>
        public Types2000()
        {
            // The length is 15, the highest ordinal (14) plus one.
            columns = new MetadataColumn[15];
            // type_id and type_precision use short, while native_type_id and type_scale use byte.
            // CreateDataTable declares the same narrow types, so the two descriptions stay
            // aligned.
            columns[TYPE_ID] = new MetadataColumn(TYPE_ID, "type_id", typeof(short));
            columns[NAME_OF_TYPE] = new MetadataColumn(NAME_OF_TYPE, "name_of_type", typeof(string));
            columns[IS_USER_DEFINED] = new MetadataColumn(IS_USER_DEFINED, "is_user_defined", typeof(int));
            columns[NATIVE_TYPE_ID] = new MetadataColumn(NATIVE_TYPE_ID, "native_type_id", typeof(byte));
            columns[OWNER_NAME] = new MetadataColumn(OWNER_NAME, "owner_name", typeof(string));
            columns[NATIVE_TYPE_NAME] = new MetadataColumn(NATIVE_TYPE_NAME, "native_type_name", typeof(string));
            columns[TYPE_PRECISION] = new MetadataColumn(TYPE_PRECISION, "type_precision", typeof(short));
            columns[TYPE_SCALE] = new MetadataColumn(TYPE_SCALE, "type_scale", typeof(byte));
            columns[IS_NULLABLE] = new MetadataColumn(IS_NULLABLE, "is_nullable", typeof(bool));
            columns[BOUND_DEFAULT_ID] = new MetadataColumn(BOUND_DEFAULT_ID, "bound_default_id", typeof(int));
            columns[BOUND_RULE_ID] = new MetadataColumn(BOUND_RULE_ID, "bound_rule_id", typeof(int));
            columns[BOUND_DEFAULT_NAME] = new MetadataColumn(BOUND_DEFAULT_NAME, "bound_default_name", typeof(string));
            columns[BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(string));
            columns[BOUND_RULE_NAME] = new MetadataColumn(BOUND_RULE_NAME, "bound_rule_name", typeof(string));
            columns[BOUND_RULE_OWNER_NAME] = new MetadataColumn(BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(string));
        }

        /// <summary>
        /// Creates data table for Types2000 metadata
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // Columns are added in ordinal order with the constructor's types. For example,
            // table.Columns[TYPE_SCALE] is type_scale as Byte.
            DataTable table = new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"type_id", Type.GetType("System.Int16")},
                    {"name_of_type", Type.GetType("System.String")},
                    {"is_user_defined", Type.GetType("System.Int32")},
                    {"native_type_id", Type.GetType("System.Byte")},
                    {"owner_name", Type.GetType("System.String")},
                    {"native_type_name", Type.GetType("System.String")},
                    {"type_precision", Type.GetType("System.Int16")},
                    {"type_scale", Type.GetType("System.Byte")},
                    {"is_nullable", Type.GetType("System.Boolean")},
                    {"bound_default_id", Type.GetType("System.Int32")},
                    {"bound_rule_id", Type.GetType("System.Int32")},
                    {"bound_default_name", Type.GetType("System.String")},
                    {"bound_default_owner_name", Type.GetType("System.String")},
                    {"bound_rule_name", Type.GetType("System.String")},
                    {"bound_rule_owner_name", Type.GetType("System.String")}
                }
            };

            return table;
        }

        /// <summary>
        /// Gets Types2000 query
        /// </summary>
        public static string GetQuery()
        {
            // An unknown resource name makes GetManifestResourceStream return null, and the
            // StreamReader constructor then throws ArgumentNullException.
            const string RESOURCE_NAME = "SelsaRen.Common.Scripting.Queries." + FILE_NAME;
            
            Assembly extractingAssembly = Assembly.GetAssembly(typeof(Scripting));
            Stream resourceStream = extractingAssembly.GetManifestResourceStream(RESOURCE_NAME);
            StreamReader streamReader = new StreamReader(resourceStream);

            // Reads the whole script; Close also closes the resource stream.
            string query = streamReader.ReadToEnd();
            streamReader.Close();

            return query;
        }

        /// <summary>
        /// Gets Types2000 query by user type id
        /// </summary>
        public static string GetQuery(string id)
        {
            // The TryParse return value is ignored, so null, empty or non-numeric input such as
            // "abc" leaves userTypeId at 0, as does a value outside the Int32 range.
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, so " 42 "
            // parses to 42 and "-3" to -3.
            int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out int userTypeId);

            // The number is formatted from the parsed int rather than copied from the input
            // string, so only digits and an optional minus sign reach the SQL text. For input "42"
            // the result is the resource text, then CRLF and WHERE t1.xusertype=42.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.xusertype={1}", GetQuery(), userTypeId);
        }
    }
}
