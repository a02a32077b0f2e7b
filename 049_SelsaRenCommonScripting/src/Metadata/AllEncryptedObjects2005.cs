using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// SQL server encrypted objects extractor; Gets encrypted objects 
    /// definition and object ids
    /// </summary>
    public class AllEncryptedObjects2005
    {
        /// <summary>
        /// Name for this extractor's result table; no table builder is defined in this class.
        /// </summary>
        internal const string TABLE_NAME = "EncryptedObjects2005";
        internal const string FILE_NAME = "encrypted_objects2005.sql";
        internal const int OBJECT_ID = 0;

        public static string GetQuery()
        {
            // Loads the bundled script and widens sql_modules to all_sql_modules, the same way the
            // bodies query does.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.encrypted_objects2005.sql"));
            string query = sr.ReadToEnd();
            query = query.Replace("sql_modules", "all_sql_modules");
            sr.Close();
            return query;
        }

        public static string GetQuery(string id)
        {
            // The id string is parsed as an integer before it goes into the SQL text, so it must be a numeric object
            // id, and the script must not already end in a WHERE clause.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }
    }
}
