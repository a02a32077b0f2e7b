/*
 * Loads the SQL for a twelve-column table-column result set from the 2000 query resources. The
 * constants are the ordinals used to read each row, covering column identity and order, user and
 * native type, precision, scale and length.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System.Reflection;
    using System.IO;

    internal class LightTableColumns2000
    {
        internal const string TABLE_NAME = "LightTableColumns2000";
        internal const string FILE_NAME = "light_table_columns2000.sql";

        internal const int TABLE_ID = 0;
        internal const int COLUMN_ID = 1;
        internal const int COLUMN_ORDER = 2;
        internal const int COLUMN_NAME = 3;
        internal const int TYPE_ID = 4;
        internal const int USER_TYPE_NAME = 5;
        /// <summary>
        /// HAS_UDDT sits between the user type name and the native type id; inserting a column
        /// shifts every later ordinal.
        /// </summary>
        internal const int HAS_UDDT = 6;
        internal const int NATIVE_TYPE_ID = 7;
        internal const int NATIVE_TYPE_NAME = 8;
        internal const int COLUMN_PRECISION = 9;
        internal const int COLUMN_SCALE = 10;
        internal const int COLUMN_LENGTH = 11;

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries.light_table_columns2000.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }
    }
}
