/*
 * Connects to a SQL Server, walks every folder and project of the SSISDB catalog, writes each
 * project's bytes to an ispac file and extracts its packages to disk. Each extracted path is
 * mapped to a catalog-style path and added to the inherited file list. Each project's parameters
 * are kept under its folder and project name. The constructors fill both dictionaries before
 * calling Initialize, so extraction finishes before initialization starts.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using SelsaRen.Common.SsisLoader.Common;
using SelsaRen.Common.SsisLoader.Extensions;
using SelsaRen.Common.SsisLoader.Helpers;

namespace SelsaRen.Common.SsisLoader.Connections
{
	public class SsisDbCatalogConnection : SsisFileReaderConnection
	{
		#region Properties
		public string ServerName { get; set; }
		/// <summary>
		/// Keys are local paths of extracted packages. Values are catalog paths, such as
		/// &lt;catalog&gt;\Sales\Load\Daily.dtsx for package Daily.dtsx in project Load of folder
		/// Sales.
		/// </summary>
		public Dictionary<string, string> PackagePathsDictionary { get; }
		public Dictionary<string, object> ProjectParameters { get; set; }
		#endregion

		#region Constructors
		public SsisDbCatalogConnection(string serverName, SsisVersion version)
		{
			ServerName = serverName;

			SqlConnection connection = SsisServerHelper.GetServerConnection(serverName, null, null);

			PackagePathsDictionary = new Dictionary<string, string>();
			ProjectParameters = new Dictionary<string, object>();
			ExtractFiles(connection, version);
			Initialize(version);
		}

		public SsisDbCatalogConnection(string serverName, string userName, string password, SsisVersion version)
		{
			ServerName = serverName;

			SqlConnection connection = SsisServerHelper.GetServerConnection(serverName, userName, password);

			PackagePathsDictionary = new Dictionary<string, string>();
			ProjectParameters = new Dictionary<string, object>();
			ExtractFiles(connection, version);
			Initialize(version);
		}

		/// <summary>
		/// With no version given, the version is read from the server over the same connection
		/// before extraction.
		/// </summary>
		public SsisDbCatalogConnection(string serverName, string userName, string password)
		{
			ServerName = serverName;

			SqlConnection connection = SsisServerHelper.GetServerConnection(serverName, userName, password);

			PackagePathsDictionary = new Dictionary<string, string>();
			ProjectParameters = new Dictionary<string, object>();
			SsisVersion sqlVersion = SsisServerHelper.GetSqlServerVersion(connection);
			ExtractFiles(connection, sqlVersion);
			Initialize(sqlVersion);
		}
		#endregion

		#region Methods

		#region Public methods
		internal override string GetDataSource()
		{
			return ServerName;
		}

		/// <summary>
		/// Always returns an empty list.
		/// </summary>
		internal override PackagesListItemList LoadPackagesList()
		{
			return new PackagesListItemList();
		}
		#endregion

		#region Private Methods
		private void ExtractFiles(SqlConnection connection, SsisVersion version)
		{
			// The catalog object model is created by reflection from the library for the given
			// version, so its members are resolved at run time through dynamic.
			dynamic integrationServices = Activator.CreateInstance(SsisLibraryManager.GetInstance(version).IntegrationServices, 
				connection);
			// Without an SSISDB catalog nothing is extracted and both dictionaries stay empty.
			if (integrationServices.Catalogs.Contains(StateConstants.SSISDB))
			{
				dynamic catalog = integrationServices.Catalogs[StateConstants.SSISDB];
				foreach (dynamic folder in catalog.Folders)
				{
					foreach (dynamic prj in folder.Projects)
					{
						// Keyed as folder\project, so for folder Sales and project Load the key is
						// Sales\Load; Dictionary.Add throws if the same key comes up twice.
						ProjectParameters.Add(string.Concat(folder.Name, "\\", prj.Name), prj.Parameters);

						dynamic packagePathPrefix = string.Format("{0}\\{1}\\{2}", catalog.Name, folder.Name, prj.Name);

						//this will return byte array that contains packages
						string[] fileNames = { FileSystemHelper.SaveIspacFile((byte[])prj.GetProjectBytes()) };

						// ValidateFile decides which extracted files are kept.
						List<string> allFiles = FileSystemHelper.ExtractFilesAndPopulateList(fileNames, ValidateFile);
						foreach (string packagePath in allFiles)
						{
							PackagePathsDictionary.Add(packagePath, string.Format("{0}\\{1}", packagePathPrefix, Path.GetFileName(packagePath)));
						}
						// Extracted paths are appended to the inherited m_fileNames list.
						m_fileNames.AddRange(allFiles);
					}
				}
			}
		}
		#endregion
		#endregion
	}
}
