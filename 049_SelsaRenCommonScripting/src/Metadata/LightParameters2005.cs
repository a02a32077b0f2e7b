/*
 * Loads the SQL for a nine-column parameter result set from the 2005 query resources and derives a
 * variant of it for system objects. The constants give the ordinal of each column when reading
 * rows.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System.Reflection;
    using System.IO;

    internal class LightParameters2005
    {
        internal const string TABLE_NAME = "LightParameters2005";
        internal const string FILE_NAME = "light_parameters2005.sql";
        internal const int PARENT_ID = 0;
        internal const int PARAMETER_ID = 1;
        internal const int PARAMETER_NAME = 2;
        internal const int SYSTEM_TYPE_ID = 3;
        internal const int PARAMETER_PRECISION = 4;
        internal const int PARAMETER_SCALE = 5;
        internal const int USER_TYPE_ID = 6;
        internal const int MAX_LENGTH = 7;
        internal const int IS_OUTPUT = 8;

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2005.light_parameters2005.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        internal static string GetSystemQuery()
        {
            // String.Replace swaps every occurrence of "parameters", so any such text in the
            // query, e.g. sys.parameters, becomes all_parameters.
            return GetQuery().Replace("parameters", "all_parameters");
        }
    }
}
