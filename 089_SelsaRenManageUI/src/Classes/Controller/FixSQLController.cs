using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Classes;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Properties;
using System.Windows.Forms;

namespace SelsaRen.Manage.UI.Classes.Controller
{
    /// <summary>
    /// Controller class for using Fix SQL
    /// </summary>
    internal class FixSQLController
    {
        static readonly Lazy<FixSQLController> m_instance = new Lazy<FixSQLController>(() => new FixSQLController());

        /// <summary>
        /// Returns the current instance of Fix SQL controller
        /// </summary>
        public static FixSQLController Instance
        {
            get { return m_instance.Value; }
        }

        #region Fix SQL

        /// <summary>
        /// Method perform opening fix SQL script. Returns error message if something goes wrong, otherwise return empty
        /// </summary>
        /// <param name="serversList"> Servers list where the comparison has been made </param>
        /// <param name="serverName"> Server name where script should be executed </param>
        /// <param name="fixSql"> Fix SQL script </param>
        /// <returns> Returns tuple that represents error message in first value and bool that determines if script is executed </returns>
        public Tuple<string, bool> PerformFixSql(List<SqlServerInfo> serversList, string serverName, string fixSql)
        {
            // A fresh instance with null DiscoveryParams stands for "no match found"; the null
            // check further down relies on this.
            SqlServerInfo sqlServer = new SqlServerInfo();
            // The loop does not stop at the first hit, so if several servers match, the last one
            // in the list wins.
            foreach (SqlServerInfo server in serversList)
            {
                string serverNameWithInstance = string.IsNullOrEmpty(server.DiscoveryParams.ServerInstance.Instance) ? server.DiscoveryParams.ServerInstance.IP
                     : string.Format("{0}\\{1}", server.DiscoveryParams.ServerInstance.IP, server.DiscoveryParams.ServerInstance.Instance);

                if (server.Address.FullAddress == serverName || serverNameWithInstance == serverName)
                {
                    sqlServer = server;
                }
            }

            //prepare fix sql script into the file on disk
            string fileName = Directory.GetCurrentDirectory() + "\\FixSQL.txt";

            try
            {
                // An empty script ends here with a message, before any file is written; a null
                // script is not caught by this check and goes on to the write.
                if (fixSql == string.Empty) { return Tuple.Create(Properties.Resources.NoFixSQLScript, false); }
                //Create temp file for the FIX SQL script
                using (FileStream fs = File.Create(fileName))
                {
                    // UTF8Encoding(true) only sets whether a byte order mark is emitted; GetBytes
                    // returns the text bytes alone, so none is written to the file.
                    byte[] info = new UTF8Encoding(true).GetBytes(fixSql);
                    // Add some text to file
                    fs.Write(info, 0, info.Length);
                }

            }
            catch (Exception oEx)
            {
                // A failed write is logged and reported, and the editor is not opened.
                Telemetry.Instance.Exception(oEx);
                Logger.Exception(oEx);
                return Tuple.Create(oEx.Message, false);
            }

            // Checked only after the file is written, so an unmatched server still overwrites
            // FixSQL.txt.
            if (sqlServer.DiscoveryParams == null)
            {
                return Tuple.Create(Properties.Resources.CantConnectToServer, false);
            }

            string userName = sqlServer.DiscoveryParams.ServerInstance.Login;
            string userPass = sqlServer.DiscoveryParams.ServerInstance.Password;
            bool isWindowsAuthentication = sqlServer.DiscoveryParams.ServerInstance.Authentication == Common.Discovery.Enums.AuthenticationType.Windows;

            // The connection uses the serverName that was passed in, not the address of the
            // matched server, and always targets master.
            MsSQLConnectionInfo connectionInfo = new MsSQLConnectionInfo(serverName, "master", isWindowsAuthentication, userName, userPass);
            bool result = TextEditorForm.ShowFile(null, "FixSQL.txt", new MsSQLEditorConnection(connectionInfo, true),
                "Fix SQL", null, SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage.SQL, null);

            //log activity
            if (result)
            {
                // Logged only when the editor returns true, so an editor that is closed without
                // running the script leaves no activity entry.
                LogActivity(serverName, fixSql);
            }

            return Tuple.Create(string.Empty, result);
        }

        private void LogActivity(string server, string fixSqlScript)
        {
            // Line breaks become spaces so the whole script is stored as one argument line.
            List<string> arguments = new List<string> { fixSqlScript.Replace(Environment.NewLine, " ") };

            List<string> instances = new List<string> { server };

            Activity activity = new Activity
            {
                Action = ActionType.FixSql,
                Instances = instances,
                Status = StatusType.Success,
                DateStarted = DateTime.Now,
                Arguments = arguments,
                Initialization = InitializationType.Manual,
                Message = string.Empty
            };

            XController.Instance.LogActivity(activity);
        }

        #endregion
    }
}
