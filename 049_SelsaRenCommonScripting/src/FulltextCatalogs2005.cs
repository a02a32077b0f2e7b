/*
 * Describes a ten-column full-text catalog result set, kept twice in matching order: as
 * MetadataColumn entries behind the read-only Columns view and as an empty typed DataTable from
 * CreateDataTable. The constants give each column's ordinal in both forms. GetQuery reads its SQL
 * from an embedded resource under the Queries2005 path. GetQuery(string) narrows that SQL to one
 * catalog via ToSqlId, which emits either an integer literal or NULL.
 */
namespace SelsaRen.Common.Scripting
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    namespace Metadata
    {
        /// <summary>
        /// Instances carry only the column array; the query text and DataTable are static.
        /// </summary>
        public class FulltextCatalogs2005
        {
            #region Constants

            internal const string TABLE_NAME = "FulltextCatalogs2005";

            internal const string FILE_NAME = "fulltext_catalogs2005.sql";

            internal const int FULLTEXT_CATALOG_ID = 0;

            internal const int FULLTEXT_CATALOG_NAME = 1;

            internal const int FULLTEXT_CATALOG_PATH = 2;

            /// <summary>
            /// Ordinals 3 and 4 are Boolean in both forms, unlike the Int32 flag columns of
            /// ForeignKeysWithColumnNames2000, so read these values as bool.
            /// </summary>
            internal const int IS_DEFAULT = 3;

            internal const int IS_ACCENT_SENSITIVITY_ON = 4;

            /// <summary>
            /// Ordinals 5 to 7 are Int32 ids, and ordinals 8 and 9 are string names.
            /// </summary>
            internal const int DATA_SPACE_ID = 5;

            internal const int FULLTEXT_FILE_ID = 6;

            internal const int PRINCIPAL_ID = 7;

            internal const int DATA_SPACE_NAME = 8;

            internal const int PRINCIPAL_NAME = 9;

            #endregion

            private readonly MetadataColumn[] columns;

            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            public FulltextCatalogs2005()
            {
                // Ten slots for ordinals 0 to 9. The catalog id is Int32 here, while
                // FulltextCatalogs2000 uses Int16, so code that serves both layouts cannot unbox
                // the id with one fixed type.
                this.columns = new MetadataColumn[10];
                this.columns[0] = new MetadataColumn(0, "fulltext_catalog_id", typeof(int));
                this.columns[1] = new MetadataColumn(1, "fulltext_catalog_name", typeof(string));
                this.columns[2] = new MetadataColumn(2, "fulltext_catalog_path", typeof(string));
                this.columns[3] = new MetadataColumn(3, "is_deafult", typeof(bool));
                this.columns[4] = new MetadataColumn(4, "is_accent_sensitivity_on", typeof(bool));
                this.columns[5] = new MetadataColumn(5, "data_space_id", typeof(int));
                this.columns[6] = new MetadataColumn(6, "fulltext_file_id", typeof(int));
                this.columns[7] = new MetadataColumn(7, "principal_id", typeof(int));
                this.columns[8] = new MetadataColumn(8, "data_space_name", typeof(string));
                this.columns[9] = new MetadataColumn(9, "principal_name", typeof(string));
            }

            /// <summary>
            /// The last two columns use typeof(string) instead of Type.GetType. Both give
            /// System.String, so all ten types match the constructor.
            /// </summary>
            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "fulltext_catalog_id", System.Type.GetType("System.Int32") },
                { "fulltext_catalog_name", System.Type.GetType("System.String") },
                { "fulltext_catalog_path", System.Type.GetType("System.String") },
                { "is_deafult", System.Type.GetType("System.Boolean") },
                { "is_accent_sensitivity_on", System.Type.GetType("System.Boolean") },
                { "data_space_id", System.Type.GetType("System.Int32") },
                { "fulltext_file_id", System.Type.GetType("System.Int32") },
                { "principal_id", System.Type.GetType("System.Int32") },
                { "data_space_name", typeof(string) },
                { "principal_name", typeof(string) } } };

            public static string GetQuery()
            {
                // Same reading pattern as the other GetQuery methods, but from the Queries2005
                // folder. If that resource is missing, the StreamReader constructor throws
                // ArgumentNullException.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.fulltext_catalogs2005.sql"));
                var result = stream.ReadToEnd();
                stream.Close();

                return result;
            }

            /// <summary>
            /// Filters on t1.fulltext_catalog_id, so the script must alias its source as t1 and end
            /// where a WHERE clause may follow. Id "12" yields the script, CRLF, then "WHERE
            /// t1.fulltext_catalog_id=12".
            /// </summary>
            public static string GetQuery(string id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.fulltext_catalog_id={1}", GetQuery(), ToSqlId(id));

            /// <summary>
            /// Same conversion as in FulltextCatalogs2000. Text that parses as an Int32 is
            /// re-emitted in invariant form, and anything else, including null, becomes NULL, which
            /// matches no rows.
            /// </summary>
            private static string ToSqlId(string id)
            {
                int value;
                return int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                    ? value.ToString(CultureInfo.InvariantCulture)
                    : "NULL";
            }
        }
    }
}
