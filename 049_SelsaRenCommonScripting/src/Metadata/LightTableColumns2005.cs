/*
 * Loads the SQL for the 2005 table-column result set and derives a variant that reads
 * sys.all_columns instead of sys.columns. The constants give the twelve read ordinals, ending with
 * the identity and computed flags.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System.Reflection;
    using System.IO;

    internal class LightTableColumns2005
    {
        internal const string TABLE_NAME = "LightTableColumns2005";
        internal const string FILE_NAME = "light_table_columns2005.sql";
        internal const int TABLE_ID = 0;
        internal const int COLUMN_ID = 1;
        internal const int COLUMN_NAME = 2;
        internal const int USER_TYPE_ID = 3;
        internal const int USER_TYPE_NAME = 4;
        internal const int NATIVE_TYPE_ID = 5;
        internal const int NATIVE_TYPE_NAME = 6;
        internal const int COLUMN_PRECISION = 7;
        internal const int COLUMN_SCALE = 8;
        internal const int MAX_LENGTH = 9;
        internal const int IS_IDENTITY = 10;
        internal const int IS_COMPUTED = 11;

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2005.light_table_columns2005.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        internal static string GetSystemQuery()
        {
            // Every "sys.columns" in the text becomes "sys.all_columns"; the match is ordinal and
            // case-sensitive, so a reference with different casing stays unchanged.
            return GetQuery().Replace("sys.columns", "sys.all_columns");
        }
    }
}
