/*
 * Fills placeholders in a command-line template with connection details and a quoted file path,
 * and offers two small string tests.
 */
using System.Text;
using SelsaRen.Common.Db;

namespace SelsaRen.DataDiff.Common
{
    static class StrUtilsEx
    {
        public static string EncloseInQuotes(string text)
        {
            return "\"" + text + "\"";
        }

        const string serverDelimiter = "%Server%";

        const string dbDelimiter = "%Database%";

        const string userDelimiter = "{username}";

        const string passwordDelimiter = "{password}";

        const string fileDelimiter = "{filepath}";

        /// <summary>
        /// Every occurrence of each placeholder is replaced. With null dbInfo only {filepath} is
        /// filled in, and the server, database, user and password placeholders stay literal.
        /// Example: "tool %Server% {filepath}" with server S and path C:\a b.csv becomes tool S
        /// "C:\a b.csv".
        /// </summary>
        public static string GetInstantiatedCmdLine(string cmdLine, BaseConnectionInfo dbInfo, string filepath)
        {
            StringBuilder cmd = new StringBuilder(cmdLine);
            if (dbInfo != null)
            {
                cmd.Replace(serverDelimiter, dbInfo.ServerName);
                cmd.Replace(dbDelimiter, dbInfo.DatabaseName);
                cmd.Replace(userDelimiter, !string.IsNullOrEmpty(dbInfo.Login) ? dbInfo.Login : "");
                cmd.Replace(passwordDelimiter, !string.IsNullOrEmpty(dbInfo.Password) ? dbInfo.Password : "");
            }
            cmd.Replace(fileDelimiter, EncloseInQuotes(filepath));
            return cmd.ToString();
        }

        /// <summary>
        /// Ignores case and uses the current culture. Two null strings count as equal, while null
        /// and an empty string do not.
        /// </summary>
        internal static bool AreEqual(string s1, string s2)
        {
            return string.Compare(s1, s2, true) == 0;
        }
        internal static bool HasLength(string value)
        {
            return value != null && value.Length > 0;
        }
    }
}
