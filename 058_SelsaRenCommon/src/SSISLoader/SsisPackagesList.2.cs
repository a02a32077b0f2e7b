/*
 * Lists the packages stored on an SSIS service by walking its folders recursively. Every SSIS call
 * is made through reflection on an application object created for the connection's version. Folder
 * entries recurse with the combined path, and every other entry becomes an SsisPackagesListItem
 * added to a list shared across the whole recursion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.SsisLoader
{
	internal class SsisPackagesList : PackagesList
	{
		public SsisPackagesList(ServerConnection connection) : base(connection)
		{
		}

		public override PackagesListItemList GetPackagesFromServer()
		{
			object app = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(Connection.Version).ApplicationType);

			var result = new PackagesListItemList();
			GetPackagesFromSpecifiedSsisServer(app, result, String.Empty);
			return result;
		}

		private void GetPackagesFromSpecifiedSsisServer(object app, ICollection<PackagesListItem> list, string folder)
		{
			// Connections of any other type add nothing, so GetPackagesFromServer returns an empty
			// list.
			SsisServerConnection ssis = Connection as SsisServerConnection;
			if (ssis == null)
				return;

			try
			{
				ICollection packageInfos = (ICollection)SsisLibraryManager.CallMethod(
					SsisLibraryManager.GetInstance(Connection.Version).ApplicationType,
					app,
					"GetDtsServerPackageInfos",
					new object[]{ folder, ssis.ServerName },
					true
				);
				object folderConstant = SsisLibraryManager.GetFieldValue(SsisLibraryManager.GetInstance(ssis.Version).DtsPackageInfoFlagsType, null, "Folder");
				foreach (object packageInfo in packageInfos)
				{
					object flags = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssis.Version).PackageInfoType, packageInfo, "Flags");
					object name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssis.Version).PackageInfoType, packageInfo, "Name");
					// Builds the child path, for example folder "" and name "MSDB" give "MSDB",
					// and a package "Pkg" inside it gives "MSDB\Pkg" on Windows.
					string currentFolder = Path.Combine(folder, name.ToString());
					// Flags and the Folder constant are compared by their ToString text, not by
					// value.
					if (flags.ToString() == folderConstant.ToString())
					{
						GetPackagesFromSpecifiedSsisServer(app, list, currentFolder);
					}
					else
					{
						// Storage type is MsSql when the parent folder starts with the
						// connection's MsSqlRootFolder, otherwise File.
						int storageType = folder.StartsWith(ssis.MsSqlRootFolder) ? (int)StorageType.MsSql : (int)StorageType.File;
						object packageGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssis.Version).PackageInfoType, packageInfo, "PackageGuid");
						object versionGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssis.Version).PackageInfoType, packageInfo, "VersionGUID");

						var pli = new SsisPackagesListItem((StorageType)storageType, currentFolder)
						{
							ServerName = ssis.ServerName,
							Name = name.ToString(),
							PackageGUID = packageGuid != null ? packageGuid.ToString() : null,
							VersionGUID = versionGuid != null ? versionGuid.ToString() : null,
							PackageFormatVersion = PackagesListItem.GetPackageFormatVersion(ssis.Version)
						};

						list.Add(pli);
					}
				}
			}
			catch
			{
				// An error in any folder is swallowed once the shared list holds at least one
				// item, and the parent keeps reading its remaining entries. If nothing has been
				// collected yet it is rethrown at every level up to the caller.
				if (list.Count == 0) throw;
			}
		}
	}
}
