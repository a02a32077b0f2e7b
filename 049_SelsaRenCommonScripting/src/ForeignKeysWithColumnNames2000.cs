/*
 * Describes one foreign-key result set in two parallel forms. One is an array of MetadataColumn
 * entries built by the constructor and exposed read-only through Columns. The other is an empty
 * typed DataTable built by CreateDataTable. Both list the same 42 columns in the same order, and
 * the integer constants give each column's position in either form, so a reader can fetch a row
 * value by constant instead of by name. GetQuery supplies the SQL text from a resource embedded in
 * the assembly that defines Scripting, and GetQueryById narrows it to one key by appending a WHERE
 * clause. A column added or moved has to change the constants, the constructor and CreateDataTable
 * together.
 */
namespace SelsaRen.Common.Scripting
{
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    namespace Metadata
    {
        /// <summary>
        /// The only instance data is the column array. The SQL text and the DataTable come from
        /// static members, so callers can get them without creating an instance.
        /// </summary>
        public class ForeignKeysWithColumnNames2000
        {
            #region Constants

            /// <summary>
            /// Name given to every DataTable from CreateDataTable. A DataSet refuses two tables
            /// with the same name and namespace, so two tables from this class cannot sit in one
            /// DataSet unless one is renamed.
            /// </summary>
            internal const string TABLE_NAME = "ForeignKeysWithColumnNames2000";

            /// <summary>
            /// GetQuery spells out its full resource name as its own literal instead of building it
            /// from this constant, so renaming the script means updating both places.
            /// </summary>
            internal const string FILE_NAME = "foreign_keys_with_column_names2000.sql";

            /// <summary>
            /// Ordinals 0 to 9 describe the key itself: its id and name, the ids of the two tables
            /// and the key it points at, and five flag columns.
            /// </summary>
            internal const int FOREIGN_KEY_ID = 0;

            internal const int FOREIGN_KEY_NAME = 1;

            internal const int REFERENCING_TABLE_ID = 2;

            internal const int REFERENCED_TABLE_ID = 3;

            /// <summary>
            /// The only Int16 column in this layout. Unboxing its value as int throws
            /// InvalidCastException, so read it as short.
            /// </summary>
            internal const int REFERENCED_KEY_ID = 4;

            /// <summary>
            /// Ordinals 5 to 9 are flag columns typed Int32, not Boolean, in both forms. A reader
            /// must unbox them as int, because casting the boxed value straight to bool throws
            /// InvalidCastException.
            /// </summary>
            internal const int IS_NOT_FOR_REPLICATION = 5;

            internal const int IS_NOT_TRUSTED = 6;

            internal const int IS_DELETE_CASCADE = 7;

            internal const int IS_UPDATE_CASCADE = 8;

            internal const int IS_DISABLED = 9;

            /// <summary>
            /// Ordinals 10 to 25 hold the referencing column names, one slot per position, up to
            /// 16. The n-th name sits at 9 + n, so column 1 is at 10 and column 16 at 25.
            /// </summary>
            internal const int REFERENCING_COLUMN_1_NAME = 10;

            internal const int REFERENCING_COLUMN_2_NAME = 11;

            internal const int REFERENCING_COLUMN_3_NAME = 12;

            internal const int REFERENCING_COLUMN_4_NAME = 13;

            internal const int REFERENCING_COLUMN_5_NAME = 14;

            internal const int REFERENCING_COLUMN_6_NAME = 15;

            internal const int REFERENCING_COLUMN_7_NAME = 16;

            internal const int REFERENCING_COLUMN_8_NAME = 17;

            internal const int REFERENCING_COLUMN_9_NAME = 18;

            internal const int REFERENCING_COLUMN_10_NAME = 19;

            internal const int REFERENCING_COLUMN_11_NAME = 20;

            internal const int REFERENCING_COLUMN_12_NAME = 21;

            internal const int REFERENCING_COLUMN_13_NAME = 22;

            internal const int REFERENCING_COLUMN_14_NAME = 23;

            internal const int REFERENCING_COLUMN_15_NAME = 24;

            internal const int REFERENCING_COLUMN_16_NAME = 25;

            /// <summary>
            /// Ordinals 26 to 41 mirror the referencing block for the referenced side, at 25 + n.
            /// For example, REFERENCED_COLUMN_3_NAME is 28 and pairs with REFERENCING_COLUMN_3_NAME
            /// at 12, since the two blocks are exactly 16 apart.
            /// </summary>
            internal const int REFERENCED_COLUMN_1_NAME = 26;

            internal const int REFERENCED_COLUMN_2_NAME = 27;

            internal const int REFERENCED_COLUMN_3_NAME = 28;

            internal const int REFERENCED_COLUMN_4_NAME = 29;

            internal const int REFERENCED_COLUMN_5_NAME = 30;

            internal const int REFERENCED_COLUMN_6_NAME = 31;

            internal const int REFERENCED_COLUMN_7_NAME = 32;

            internal const int REFERENCED_COLUMN_8_NAME = 33;

            internal const int REFERENCED_COLUMN_9_NAME = 34;

            internal const int REFERENCED_COLUMN_10_NAME = 35;

            internal const int REFERENCED_COLUMN_11_NAME = 36;

            internal const int REFERENCED_COLUMN_12_NAME = 37;

            internal const int REFERENCED_COLUMN_13_NAME = 38;

            internal const int REFERENCED_COLUMN_14_NAME = 39;

            internal const int REFERENCED_COLUMN_15_NAME = 40;

            /// <summary>
            /// Highest ordinal, 41, which is why the constructor allocates 42 slots.
            /// </summary>
            internal const int REFERENCED_COLUMN_16_NAME = 41;

            #endregion

            /// <summary>
            /// Filled once by the constructor. readonly fixes the array reference, not the contents
            /// of its slots.
            /// </summary>
            private readonly MetadataColumn[] columns;

            /// <summary>
            /// Each read wraps the same array in a new ReadOnlyCollection. That is a view rather
            /// than a copy, so callers cannot replace slots but do see the same MetadataColumn
            /// objects.
            /// </summary>
            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            /// <summary>
            /// Fills every slot with a MetadataColumn whose first argument equals its slot index,
            /// so an entry's ordinal and its array position always agree.
            /// </summary>
            public ForeignKeysWithColumnNames2000()
            {
                // 42 slots: 10 key columns plus 16 referencing and 16 referenced name columns. An
                // index above 41 throws IndexOutOfRangeException.
                this.columns = new MetadataColumn[42];
                // The first ten slots use literal ordinals that equal FOREIGN_KEY_ID through
                // IS_DISABLED. The CLR types given here must match those in CreateDataTable, entry
                // by entry.
                this.columns[0] = new MetadataColumn(0, "foreign_key_id", typeof(int));
                this.columns[1] = new MetadataColumn(1, "foreign_key_name", typeof(string));
                this.columns[2] = new MetadataColumn(2, "referencing_table_id", typeof(int));
                this.columns[3] = new MetadataColumn(3, "referenced_table_id", typeof(int));
                this.columns[4] = new MetadataColumn(4, "referenced_key_id", typeof(short));
                this.columns[5] = new MetadataColumn(5, "is_not_for_replication", typeof(int));
                this.columns[6] = new MetadataColumn(6, "is_not_trusted", typeof(int));
                this.columns[7] = new MetadataColumn(7, "is_delete_cascade", typeof(int));
                this.columns[8] = new MetadataColumn(8, "is_update_cascade", typeof(int));
                // Slot 9 closes the key block. Slot 10 below is the first slot indexed by a named
                // constant.
                this.columns[9] = new MetadataColumn(9, "is_disabled", typeof(int));

                // From here on each constant serves as both array index and ordinal argument,
                // which keeps the two from drifting apart.
                this.columns[REFERENCING_COLUMN_1_NAME] = new MetadataColumn(REFERENCING_COLUMN_1_NAME, "referencing_column_1_name", typeof(string));
                this.columns[REFERENCING_COLUMN_2_NAME] = new MetadataColumn(REFERENCING_COLUMN_2_NAME, "referencing_column_2_name", typeof(string));
                this.columns[REFERENCING_COLUMN_3_NAME] = new MetadataColumn(REFERENCING_COLUMN_3_NAME, "referencing_column_3_name", typeof(string));
                this.columns[REFERENCING_COLUMN_4_NAME] = new MetadataColumn(REFERENCING_COLUMN_4_NAME, "referencing_column_4_name", typeof(string));
                this.columns[REFERENCING_COLUMN_5_NAME] = new MetadataColumn(REFERENCING_COLUMN_5_NAME, "referencing_column_5_name", typeof(string));
                this.columns[REFERENCING_COLUMN_6_NAME] = new MetadataColumn(REFERENCING_COLUMN_6_NAME, "referencing_column_6_name", typeof(string));
                this.columns[REFERENCING_COLUMN_7_NAME] = new MetadataColumn(REFERENCING_COLUMN_7_NAME, "referencing_column_7_name", typeof(string));
                this.columns[REFERENCING_COLUMN_8_NAME] = new MetadataColumn(REFERENCING_COLUMN_8_NAME, "referencing_column_8_name", typeof(string));
                this.columns[REFERENCING_COLUMN_9_NAME] = new MetadataColumn(REFERENCING_COLUMN_9_NAME, "referencing_column_9_name", typeof(string));
                this.columns[REFERENCING_COLUMN_10_NAME] = new MetadataColumn(REFERENCING_COLUMN_10_NAME, "referencing_column_10_name", typeof(string));
                this.columns[REFERENCING_COLUMN_11_NAME] = new MetadataColumn(REFERENCING_COLUMN_11_NAME, "referencing_column_11_name", typeof(string));
                this.columns[REFERENCING_COLUMN_12_NAME] = new MetadataColumn(REFERENCING_COLUMN_12_NAME, "referencing_column_12_name", typeof(string));
                this.columns[REFERENCING_COLUMN_13_NAME] = new MetadataColumn(REFERENCING_COLUMN_13_NAME, "referencing_column_13_name", typeof(string));
                this.columns[REFERENCING_COLUMN_14_NAME] = new MetadataColumn(REFERENCING_COLUMN_14_NAME, "referencing_column_14_name", typeof(string));
                this.columns[REFERENCING_COLUMN_15_NAME] = new MetadataColumn(REFERENCING_COLUMN_15_NAME, "referencing_column_15_name", typeof(string));
                this.columns[REFERENCING_COLUMN_16_NAME] = new MetadataColumn(REFERENCING_COLUMN_16_NAME, "referencing_column_16_name", typeof(string));
                // Referenced names start at slot 26, directly after the last referencing slot, 25.
                this.columns[REFERENCED_COLUMN_1_NAME] = new MetadataColumn(REFERENCED_COLUMN_1_NAME, "referenced_column_1_name", typeof(string));
                this.columns[REFERENCED_COLUMN_2_NAME] = new MetadataColumn(REFERENCED_COLUMN_2_NAME, "referenced_column_2_name", typeof(string));
                this.columns[REFERENCED_COLUMN_3_NAME] = new MetadataColumn(REFERENCED_COLUMN_3_NAME, "referenced_column_3_name", typeof(string));
                this.columns[REFERENCED_COLUMN_4_NAME] = new MetadataColumn(REFERENCED_COLUMN_4_NAME, "referenced_column_4_name", typeof(string));
                this.columns[REFERENCED_COLUMN_5_NAME] = new MetadataColumn(REFERENCED_COLUMN_5_NAME, "referenced_column_5_name", typeof(string));
                this.columns[REFERENCED_COLUMN_6_NAME] = new MetadataColumn(REFERENCED_COLUMN_6_NAME, "referenced_column_6_name", typeof(string));
                this.columns[REFERENCED_COLUMN_7_NAME] = new MetadataColumn(REFERENCED_COLUMN_7_NAME, "referenced_column_7_name", typeof(string));
                this.columns[REFERENCED_COLUMN_8_NAME] = new MetadataColumn(REFERENCED_COLUMN_8_NAME, "referenced_column_8_name", typeof(string));
                this.columns[REFERENCED_COLUMN_9_NAME] = new MetadataColumn(REFERENCED_COLUMN_9_NAME, "referenced_column_9_name", typeof(string));
                this.columns[REFERENCED_COLUMN_10_NAME] = new MetadataColumn(REFERENCED_COLUMN_10_NAME, "referenced_column_10_name", typeof(string));
                this.columns[REFERENCED_COLUMN_11_NAME] = new MetadataColumn(REFERENCED_COLUMN_11_NAME, "referenced_column_11_name", typeof(string));
                this.columns[REFERENCED_COLUMN_12_NAME] = new MetadataColumn(REFERENCED_COLUMN_12_NAME, "referenced_column_12_name", typeof(string));
                this.columns[REFERENCED_COLUMN_13_NAME] = new MetadataColumn(REFERENCED_COLUMN_13_NAME, "referenced_column_13_name", typeof(string));
                this.columns[REFERENCED_COLUMN_14_NAME] = new MetadataColumn(REFERENCED_COLUMN_14_NAME, "referenced_column_14_name", typeof(string));
                this.columns[REFERENCED_COLUMN_15_NAME] = new MetadataColumn(REFERENCED_COLUMN_15_NAME, "referenced_column_15_name", typeof(string));
                // Slot 41 is the last one, so after this line every slot of the array is set.
                this.columns[REFERENCED_COLUMN_16_NAME] = new MetadataColumn(REFERENCED_COLUMN_16_NAME, "referenced_column_16_name", typeof(string));
            }

            /// <summary>
            /// Returns a new, empty DataTable on each call, with the same 42 columns in constructor
            /// order, so the ordinal constants index its columns too. Type.GetType with a System
            /// type name resolves the same Type as typeof; for example "System.Int16" gives
            /// typeof(short) and "System.String" gives typeof(string).
            /// </summary>
            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "foreign_key_id", System.Type.GetType("System.Int32") },
                { "foreign_key_name", System.Type.GetType("System.String") },
                { "referencing_table_id", System.Type.GetType("System.Int32") },
                { "referenced_table_id", System.Type.GetType("System.Int32") },
                { "referenced_key_id", System.Type.GetType("System.Int16") },
                { "is_not_for_replication", System.Type.GetType("System.Int32") },
                { "is_not_trusted", System.Type.GetType("System.Int32") },
                { "is_delete_cascade", System.Type.GetType("System.Int32") },
                { "is_update_cascade", System.Type.GetType("System.Int32") },
                { "is_disabled", System.Type.GetType("System.Int32") },
                { "referencing_column_1_name", System.Type.GetType("System.String") },
                { "referencing_column_2_name", System.Type.GetType("System.String") },
                { "referencing_column_3_name", System.Type.GetType("System.String") },
                { "referencing_column_4_name", System.Type.GetType("System.String") },
                { "referencing_column_5_name", System.Type.GetType("System.String") },
                { "referencing_column_6_name", System.Type.GetType("System.String") },
                { "referencing_column_7_name", System.Type.GetType("System.String") },
                { "referencing_column_8_name", System.Type.GetType("System.String") },
                { "referencing_column_9_name", System.Type.GetType("System.String") },
                { "referencing_column_10_name", System.Type.GetType("System.String") },
                { "referencing_column_11_name", System.Type.GetType("System.String") },
                { "referencing_column_12_name", System.Type.GetType("System.String") },
                { "referencing_column_13_name", System.Type.GetType("System.String") },
                { "referencing_column_14_name", System.Type.GetType("System.String") },
                { "referencing_column_15_name", System.Type.GetType("System.String") },
                { "referencing_column_16_name", System.Type.GetType("System.String") },
                { "referenced_column_1_name", System.Type.GetType("System.String") },
                { "referenced_column_2_name", System.Type.GetType("System.String") },
                { "referenced_column_3_name", System.Type.GetType("System.String") },
                { "referenced_column_4_name", System.Type.GetType("System.String") },
                { "referenced_column_5_name", System.Type.GetType("System.String") },
                { "referenced_column_6_name", System.Type.GetType("System.String") },
                { "referenced_column_7_name", System.Type.GetType("System.String") },
                { "referenced_column_8_name", System.Type.GetType("System.String") },
                { "referenced_column_9_name", System.Type.GetType("System.String") },
                { "referenced_column_10_name", System.Type.GetType("System.String") },
                { "referenced_column_11_name", System.Type.GetType("System.String") },
                { "referenced_column_12_name", System.Type.GetType("System.String") },
                { "referenced_column_13_name", System.Type.GetType("System.String") },
                { "referenced_column_14_name", System.Type.GetType("System.String") },
                { "referenced_column_15_name", System.Type.GetType("System.String") },
                { "referenced_column_16_name", System.Type.GetType("System.String") } } };

            /// <summary>
            /// Reads the whole query script from an embedded resource on every call. Nothing is
            /// cached, so repeated calls repeat the read and return equal but separate strings.
            /// </summary>
            public static string GetQuery()
            {
                // Looks up the resource by its full manifest name in the assembly that defines
                // Scripting. If no resource has that name, GetManifestResourceStream returns null
                // and the StreamReader constructor throws ArgumentNullException.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.foreign_keys_with_column_names2000.sql"));
                // ReadToEnd returns the whole script as one string, decoded as UTF-8 unless a byte
                // order mark names another encoding.
                var result = stream.ReadToEnd();
                // Closing the reader also closes the resource stream underneath it.
                stream.Close();

                // The script text goes back unchanged; GetQueryById builds on it.
                return result;
            }

            /// <summary>
            /// Appends a line break and a WHERE clause on t1.fkeyid, so the script must alias a
            /// table as t1 and must end at a point where a WHERE clause may follow. For id 42 the
            /// result is the script, CRLF, then "WHERE t1.fkeyid=42". The invariant culture writes
            /// a negative id as "-42" whatever the current culture.
            /// </summary>
            internal static string GetQueryById(int id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.fkeyid={1}", GetQuery(), id);
        }
    }
}
