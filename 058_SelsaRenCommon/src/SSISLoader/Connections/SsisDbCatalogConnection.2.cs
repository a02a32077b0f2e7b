using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using SelsaRen.Common.SsisLoader.Common;
using SelsaRen.Common.SsisLoader.Helpers;
using System;

namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// SSIS database catalog connection
    /// </summary>
    public class SsisDbCatalogConnection : SsisFileReaderConnection
    {
        /// <summary>
        /// The name of the MSDB server instance
        /// </summary>
        private string m_serverName;


        /// <summary>
        /// The path dictionary of the SSIS packages
        /// NOTE: For each key holding the path of an extracted file,
        /// there is a value holding the catalog path of the asset
        /// </summary>
        private Dictionary<string, string> m_packagePathsDict;

        /// <summary>
        /// Gets or sets the name of the MSDB server instance
        /// </summary>
        public string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        /// <summary>
        /// Gets the package path dictionary
        /// </summary>
        public Dictionary<string, string> PackagePathsDictionary
        {
            get
            {
                return m_packagePathsDict;
            }
        }

        /// <summary>
        /// Initialize SsisDbCatalogConnection class without user name and password
        /// and use SSIS version
        /// </summary>
        /// <param name="serverName">Database catalog server</param>
        /// <param name="version">Target SSIS version</param>
        public SsisDbCatalogConnection(string serverName, SsisVersion version)
        {
            m_serverName = serverName;
            SqlConnection con = SsisServerHelper.GetServerConnection(serverName, null, null);

            // The dictionary must exist before ExtractFiles runs, since that method adds to it.
            m_packagePathsDict = new Dictionary<string, string>();
            ExtractFiles(con, version);
            // Initialize runs only after extraction, so it sees the full list of extracted files.
            Initialize(version);
        }

        /// <summary>
        /// Initialize SsisDbCatalogConnection class with user name and password
        /// and use SSIS version
        /// </summary>
        /// <param name="serverName">Database catalog server</param>
        /// <param name="userName">Login username</param>
        /// <param name="password">Login password</param>
        /// <param name="version">Target SSIS version</param>
        public SsisDbCatalogConnection(string serverName, string userName, string password, SsisVersion version)
        {
            m_serverName = serverName;
            SqlConnection con = SsisServerHelper.GetServerConnection(serverName, userName, password);

            m_packagePathsDict = new Dictionary<string, string>();
            ExtractFiles(con, version);
            Initialize(version);
        }

        /// <summary>
        /// Initialize SsisDbCatalogConnection class with user name and password
        /// </summary>
        /// <param name="serverName">Database catalog server</param>
        /// <param name="userName">Login username</param>
        /// <param name="password">Login password</param>
        public SsisDbCatalogConnection(string serverName, string userName, string password)
        {
            m_serverName = serverName;
            SqlConnection con = SsisServerHelper.GetServerConnection(serverName, userName, password);

            m_packagePathsDict = new Dictionary<string, string>();
            // The SSIS version is read from the server itself, which needs the open connection
            // first.
            var sqlVersion = SsisServerHelper.GetSqlServerVersion(con);
            ExtractFiles(con, sqlVersion);
            Initialize(sqlVersion);
        }

        /// <summary>
        /// Extract the assets and gather them into a dictionary according to the SSIS version
        /// </summary>
        /// <param name="connection">SqlConnection to the database containing the packages</param>
        /// <param name="version">Target SSIS version</param>
        private void ExtractFiles(SqlConnection connection, SsisVersion version)
        {
            // The catalog library type depends on the SSIS version and is created late-bound, so
            // every member below is resolved at run time; a version whose type lacks these members
            // fails only when it is reached.
            dynamic ssisLibrary = Activator.CreateInstance(SsisLibraryManager.GetInstance(version).IntegrationServices, connection);
            // When the server has no SSISDB catalog, nothing is extracted and the file list stays
            // as it was.
            if (ssisLibrary.Catalogs.Contains(StateConstants.SSISDB))
            {
                dynamic catalog = ssisLibrary.Catalogs[StateConstants.SSISDB];
                foreach (dynamic folder in catalog.Folders)
                {
                    foreach (dynamic project in folder.Projects)
                    {
                        // Each project is keyed as catalog\folder\project, for example
                        // "SSISDB\Finance\Load" for project "Load" in folder "Finance".
                        var assetName = string.Format("{0}\\{1}\\{2}", catalog.Name, folder.Name, project.Name);
                        string[] helperPaths = new string[1];
                        // Every project archive is first saved as a local file, because extraction
                        // works on file paths rather than on bytes.
                        helperPaths[0] = FileSystemHelper.SaveIspacFile((byte[])project.GetProjectBytes());

                        // Only the files that ValidateFile accepts are returned and mapped.
                        List<string> filesList =
                            FileSystemHelper.ExtractFilesAndPopulateList(helperPaths, ValidateFile);
                        foreach (string fileName in filesList)
                        {
                            // Add throws if the same extracted path comes back twice, which stops
                            // the whole load; the value is the project key plus the file name, for
                            // example "SSISDB\Finance\Load\Main.dtsx".
                            m_packagePathsDict.Add(fileName,
                                string.Format("{0}\\{1}", assetName, Path.GetFileName(fileName)));
                        }

                        // The base file list and the dictionary keys are filled together, so each
                        // listed file has a catalog path.
                        m_fileNames.AddRange(filesList);
                    }
                }
            }
        }

        /// <summary>
        /// Get connection data source
        /// </summary>
        internal override string GetDataSource()
        {
            return m_serverName;
        }

        /// <summary>
        /// Override this method. In this connection, packages list begins empty
        /// </summary>
        /// <returns>Packages list - empty</returns>
        internal override PackagesListItemList LoadPackagesList()
        {
            // Packages come from the extracted files, not from a package list, so this list always
            // starts empty.
            return new PackagesListItemList();
        }
    }
}
