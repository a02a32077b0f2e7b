/*
 * Lists the packages stored in SQL Server by walking its folders recursively, calling
 * GetPackageInfos with the server name and SQL credentials through reflection. Folder entries
 * recurse with the combined path, and every other entry becomes an SsisPackagesListItem with MsSql
 * storage, added to a shared list. There is no catch here, so a failure in any folder ends the
 * whole listing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.SsisLoader
{
	internal class SsisSqlPackagesList : PackagesList
	{
		public SsisSqlPackagesList(ServerConnection connection)	: base(connection)
		{
		}

		public override PackagesListItemList GetPackagesFromServer()
		{
			object app = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(this.Connection.Version).ApplicationType);

			var result = new PackagesListItemList();
			GetPackagesFromSpecifiedSqlServer(app, result, String.Empty);
			return result;
		}

		private void GetPackagesFromSpecifiedSqlServer(object app, ICollection<PackagesListItem> list, string folder)
		{
			// Connections of any other type add nothing and leave the result empty.
			var sql = Connection as SsisSqlServerConnection;
			if (sql == null)
				return;

			ICollection packageInfos = (ICollection)SsisLibraryManager.CallMethod(
				SsisLibraryManager.GetInstance(this.Connection.Version).ApplicationType,
				app, 
				"GetPackageInfos", 
				new object[]{ folder, sql.ServerName, sql.SqlServerUserName, sql.SqlServerPassword},
				true
			);

			// The package format version depends only on the connection's version, so each folder
			// level computes it once and reuses it for all of that folder's packages.
			var pfv = PackagesListItem.GetPackageFormatVersion(sql.Version);
			object folderConstant = SsisLibraryManager.GetFieldValue(SsisLibraryManager.GetInstance(sql.Version).DtsPackageInfoFlagsType, null, "Folder");

			foreach(object packageInfo in packageInfos)
			{
				object flags = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(sql.Version).PackageInfoType, packageInfo, "Flags", new object[] { });
				object name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(sql.Version).PackageInfoType, packageInfo, "Name", new object[] { });
				string currentFolder = Path.Combine(folder, name.ToString());
				// Flags and the Folder constant are compared by their ToString text; a match means
				// the entry is a folder and is descended into.
				if (flags.ToString() == folderConstant.ToString())
				{
					GetPackagesFromSpecifiedSqlServer(app, list, currentFolder);
				}
				else
				{
					object packageGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(sql.Version).PackageInfoType, packageInfo, "PackageGuid");
					object versionGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(sql.Version).PackageInfoType, packageInfo, "VersionGUID");

					// PackagePath is set again in the initializer to the same value passed to the
					// constructor.
					var pli = new SsisPackagesListItem(StorageType.MsSql, currentFolder) 
					{
						ServerName = sql.ServerName,
						PackagePath = currentFolder,
						Name = name.ToString(), 
						PackageGUID = packageGuid != null ? packageGuid.ToString() : null, 
						VersionGUID = versionGuid != null ? versionGuid.ToString() : null, 
						PackageFormatVersion = pfv
					};

					list.Add(pli);
				}
			}
		}
	}
}
