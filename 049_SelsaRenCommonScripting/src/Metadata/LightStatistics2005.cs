/*
 * Loads the SQL for the 2005 statistics result set from the Queries2005 resources and names the
 * ordinals of its four columns.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System.Reflection;
    using System.IO;

    internal class LightStatistics2005
    {
        internal const string TABLE_NAME = "LightStatistics2005";
        internal const string FILE_NAME = "light_statistics2005.sql";
        internal const int ID_OF_OBJECT = 0;
        internal const int NAME_OF_OBJECT = 1;
        internal const int STATISTICS_NAME = 2;
        /// <summary>
        /// Here the statistics name comes before its id, the reverse of LightStatistics2000, so
        /// ordinals cannot be shared between the two classes.
        /// </summary>
        internal const int STATISTICS_ID = 3;

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2005.light_statistics2005.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }
    }
}
