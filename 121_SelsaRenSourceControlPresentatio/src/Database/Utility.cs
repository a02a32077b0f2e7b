/*
 * Builds per-server, per-database working folder paths under the configured working repository
 * copy, and deletes folder trees there. Server and database names are first cleaned so they can be
 * used as path segments. A host\instance server name becomes host_instance, with a leading numeric
 * IP resolved to a host name where possible. A bare local machine name is matched against the SQL
 * Server instances found on the network. GetDatabaseInfo joins these folders with fixed subfolder
 * names and packs them with the session settings into a LinkDatabaseInfo.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SourceControl.UI.NewImplementation;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using System;
using System.Data;
using System.Data.Sql;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace SelsaRen.SourceControl.Presentation.Database
{
    public static class Utility
    {
        /// <summary>
        /// Goes over the file system info recursively to delete the directories and files
        /// </summary>
        /// <param name="fileSystemInfo">File system info of directory or file</param>
        public static void DeleteDirectoryWithReadOnlyFiles(FileSystemInfo fileSystemInfo)
        {
            // Each call handles one entry, and a failure is logged rather than thrown. A child
            // that could not be removed leaves its parent non-empty, so the parent's own Delete
            // then fails and is logged too.
            try
            {
                #region Since attributes are assigned recursively, first assign to all files and sub directories

                // Children are removed first because deleting a directory this way needs it to be
                // empty.
                if (fileSystemInfo is DirectoryInfo info)
                {
                    var fileSystemDirectories = info.GetFileSystemInfos();

                    foreach (var fileSystemDirectory in fileSystemDirectories)
                    {
                        DeleteDirectoryWithReadOnlyFiles(fileSystemDirectory);
                    }
                }
                #endregion

                #region Assign the attributes to the parameter (file/directory) 

                // Setting Normal clears ReadOnly, which would otherwise make Delete throw.
                fileSystemInfo.Attributes = FileAttributes.Normal;

                #endregion

                #region Delete the directory or file

                fileSystemInfo.Delete();

                #endregion
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Error("Problem deleting file '" + fileSystemInfo.FullName + "'.");
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// For example, server "srv:1433" and database "Sales.Db" give
        /// WorkingRepositoryCopy\Data\srv1433\SalesDb, assuming "srv1433" is not this machine's
        /// name.
        /// </summary>
        public static string GetDataDirectory(string serverName, string databaseName)
        {
            string server = GetServerName(serverName);
            string database = GetDatabaseName(databaseName);

            string workingSubDirectory = Path.Combine("Data", server, database);

            return Path.Combine(NewApplicationOptions.Instance.General.WorkingRepositoryCopy, workingSubDirectory);
        }

        internal static LinkDatabaseInfo GetDatabaseInfo(SetupParameters setupParameters)
        {
            // The session's ServerName and DatabaseName feed both the three local folders and
            // ServerAndDb.
            var session = setupParameters.DatabaseSetupInfo.CurrentSession;

            // GetDataDirectory is called separately for each of the three paths, so name cleaning,
            // DNS lookup or instance enumeration runs three times.
            LinkDatabaseInfo linkDatabaseInfo = new LinkDatabaseInfo
            {
                DatabaseInfo = new DatabaseInfo
                {
                    LocalMigrationScriptsPath = Path.Combine(Utility.GetDataDirectory(setupParameters.DatabaseSetupInfo.CurrentSession.ServerName,
                        setupParameters.DatabaseSetupInfo.CurrentSession.DatabaseName), "MigrationScripts"),
                    LocalStaticDataPath = Path.Combine(Utility.GetDataDirectory(setupParameters.DatabaseSetupInfo.CurrentSession.ServerName,
                    setupParameters.DatabaseSetupInfo.CurrentSession.DatabaseName), "StaticDataScriptLocation"),
                    LocalPath = Path.Combine(Utility.GetDataDirectory(setupParameters.DatabaseSetupInfo.CurrentSession.ServerName,
                    setupParameters.DatabaseSetupInfo.CurrentSession.DatabaseName), "DatabaseScripts"),
                    FrameworkDatabaseName = setupParameters.DatabaseSetupInfo.FrameworkDatabase,
                    DatabaseModel = setupParameters.DatabaseSetupInfo.DatabaseModel,
                    CurrentSession = session,
                    ServerAndDb=new ServerAndDb(session.ServerName,session.DatabaseName)
                },
                SourceControlConnectionInfo = setupParameters.SourceControlConnectionInfo

            };
            return linkDatabaseInfo;
        }

        /// <summary>
        /// Returns database name without invalid symbols in path
        /// </summary>
        /// <param name="sessionDatabaseName">Database name from current session</param>
        private static string GetDatabaseName(string sessionDatabaseName)
        {
            // Removes comma, dot, double quote, semicolon, single quote, backslash and pipe, so
            // "My.Db;1" becomes "MyDb1".
            return Regex.Replace(sessionDatabaseName, @"[,\.\"";'\\\\|]", string.Empty);
        }

        /// <summary>
        /// Returns server name without invalid symbols in path
        /// </summary>
        /// <param name="server">Server name which we want to format</param>
        private static string GetServerName(string server)
        {
            // Colons are removed before the backslash check, so the result can never contain a
            // colon.
            server = RemoveSpecialCharactersFromServerName(server);

            // Only the first backslash splits the name into host and instance, and the instance
            // keeps anything after it.
            if (server.Contains(@"\"))
            {
                int indexOfSlash = server.IndexOf(@"\", StringComparison.Ordinal);
                string ipServer = server.Substring(0, indexOfSlash);
                if (Regex.IsMatch(ipServer, @"^\d"))
                {
                    try
                    {
                        if (IPAddress.TryParse(ipServer, out _))
                        {
                            IPHostEntry hostEntry = Dns.GetHostEntry(ipServer);
                            if (hostEntry != null)
                            {
                                ipServer = hostEntry.HostName;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinLogger.Instance.Error("Error while trying to convert IP to server name " + server);
                        AddinLogger.Instance.Exception(ex);
                    }
                }

                string instance = server.Substring(indexOfSlash + 1);
                server = ipServer + "_" + instance;
            }
            else
            {
                // The comparison is exact and case-sensitive, so only a name written the same way
                // as Environment.MachineName triggers enumeration.
                if (server == Environment.MachineName)
                {
                    // Lists SQL Server instances visible on the network and keeps the rows whose
                    // ServerName equals this machine's name. InstanceName is not a string for
                    // default instances, which are then kept as the bare server name.
                    DataTable dataTable = SqlDataSourceEnumerator.Instance.GetDataSources();
                    System.Collections.Generic.List<string> serverNames = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < dataTable.Rows.Count; ++i)
                    {
                        if (server == dataTable.Rows[i]["ServerName"].ToString())
                        {
                            if (dataTable.Rows[i]["InstanceName"] is string)
                            {
                                serverNames.Add(dataTable.Rows[i]["ServerName"] + "\\" + dataTable.Rows[i]["InstanceName"]);
                            }
                            else
                            {
                                serverNames.Add(dataTable.Rows[i]["ServerName"].ToString());
                            }
                        }
                    }

                    // Only a single match replaces the name; zero or several matches leave the
                    // machine name as given. For example, "PC1" with the one instance
                    // "PC1\SQLEXPRESS" becomes "PC1_SQLEXPRESS".
                    if (serverNames.Count == 1)
                    {
                        server = serverNames[0];
                        if (!server.Contains(@"\"))
                        {
                            // A single default instance yields just the server name, with no
                            // instance suffix.
                            return server;
                        }

                        int indexOfSlash = server.IndexOf(@"\", StringComparison.Ordinal);
                        string ipServer = server.Substring(0, indexOfSlash);
                        string instance = server.Substring(indexOfSlash + 1);
                        server = ipServer + "_" + instance;

                    }
                }
            }

            return server;
        }

        /// <summary>
        /// Removes ':' from server name to avoid problem creating directory path
        /// </summary>
        /// <param name="server">Original server name</param>
        private static string RemoveSpecialCharactersFromServerName(string server)
        {
            // The Contains check only skips the regex when there is no colon; the result is the
            // same either way.
            return server.Contains(":") ? Regex.Replace(server, @"[:]", string.Empty) : server;
        }
    }
}
