using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework;

namespace SelsaRen.SourceControl.Domain.Common
{
    /// <summary>
    /// The scripter settings the add-in compares with, and the list of a database's own objects.
    /// </summary>
    public static class ScripterUtility
    {
        /// <summary>
        /// The schemas every database has (the ones 049's schema class counts as system schemas).
        /// </summary>
        public static List<string> GetSystemSchemas()
        {
            return new List<string>
            {
                "dbo", "guest", "INFORMATION_SCHEMA", "sys", "db_owner", "db_accessadmin", "db_securityadmin", "db_ddladmin",
                "db_backupoperator", "db_datareader", "db_datawriter", "db_denydatareader", "db_denydatawriter"
            };
        }

        /// <summary>
        /// Compared scripts carry no error text, comments, PRINT statements or existence checks.
        /// </summary>
        public static void SetScripterOptions(IScriptingOptions options)
        {
            options.IncludeError = false;
            options.SuppressComments = true;
            options.SuppressPrintStatements = true;
            options.CheckForExistence = false;
        }

        /// <summary>
        /// The database's user objects, without system and framework objects.
        /// </summary>
        public static List<SQLObject> GetScripterObjectsList(MsSQLConnectionInfo session)
        {
            var scripter = new Scripting();
            using (var connection = new SqlConnection(ToScripterConnectionString(session.ConnectionString)))
            {
                scripter.Init(connection);
                scripter.ReloadObjectsListLight();
            }

            return scripter.Objects.OfType<ISqlObject>()
                .Where(o => !o.IsSystemObject && !Framework.IsFrameworkObject(o.Owner, o.Name))
                .Select(o => new SQLObject(o.ObjectClass, o.Owner ?? string.Empty, o.Name))
                .ToList();
        }

        /// <summary>
        /// The scripter reads over System.Data.SqlClient, which refuses the spaced keywords that 036's
        /// Microsoft.Data.SqlClient builder writes (e.g. "Trust Server Certificate"); they go by the unspaced
        /// names both clients read.
        /// </summary>
        public static string ToScripterConnectionString(string connectionString)
        {
            var built = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var builder = new SqlConnectionStringBuilder();
            foreach (string key in built.Keys)
            {
                builder[builder.ContainsKey(key) ? key : key.Replace(" ", string.Empty)] = built[key];
            }

            return builder.ConnectionString;
        }
    }
}
