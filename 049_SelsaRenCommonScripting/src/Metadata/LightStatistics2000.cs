/*
 * Loads the SQL for a four-column statistics result set from the 2000 query resources. The
 * constants give each column's ordinal, with the object id and name placed before the statistic's
 * id and name.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System.Reflection;
    using System.IO;

    internal class LightStatistics2000
    {
        internal const string TABLE_NAME = "LightStatistics2000";
        internal const string FILE_NAME = "light_statistics2000.sql";
        internal const int OBJECT_ID = 0;
        internal const int OBJECT_NAME = 1;
        internal const int STAT_ID = 2;
        internal const int STAT_NAME = 3;

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries.light_statistics2000.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }
    }
}
