/*
 * Lists the packages stored on a server, in two variants. SsisPackagesList passes only the server
 * name, while SsisSqlPackagesList also passes SQL Server credentials. Each variant creates the
 * version's application object, then walks folders recursively through reflection calls made via
 * SsisLibraryManager. An entry whose Flags text matches the Folder flag is descended into, and
 * every other entry becomes an SsisPackagesListItem. All levels of the recursion add to one shared
 * result list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.SsisLoader
{
    internal class SsisPackagesList : PackagesList
    {
        public SsisPackagesList(ServerConnection connection)
            : base(connection)
        {
        }

        public override PackagesListItemList GetPackagesFromServer()
        {
            // The application object is created once through reflection and reused for every
            // folder in the walk.
            var app = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(this.Connection.Version).ApplicationType);

            var list = new PackagesListItemList();

            // The walk starts at folder string.Empty, so Path.Combine yields bare names for
            // top-level entries.
            this.GetPackagesFromSpecifiedSsisServer(app, list, string.Empty);

            return list;
        }

        private void GetPackagesFromSpecifiedSsisServer(object app, ICollection<PackagesListItem> list, string folder)
        {
            var ssisConnection = this.Connection as SsisServerConnection;

            // If the connection is not an SsisServerConnection, nothing is added and
            // GetPackagesFromServer returns an empty list.
            if (ssisConnection == null)
            {
                return;
            }

            try
            {
                var infos = (
                    ICollection)SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(this.Connection.Version).ApplicationType, app, "GetDtsServerPackageInfos", new object[] { folder, ssisConnection.ServerName }, true);

                // Folder is read as a static field, hence the null target. Flags are compared
                // through their ToString text rather than as enum values.
                var folderFlags = SsisLibraryManager.GetFieldValue(SsisLibraryManager.GetInstance(ssisConnection.Version).DtsPackageInfoFlagsType, null, "Folder");

                foreach (var info in infos)
                {
                    var flags = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "Flags");

                    var name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "Name");
                    // Path.Combine(string.Empty, name) returns name unchanged, and an entry B
                    // inside folder A gives A and B joined by the platform's directory separator.
                    var path = Path.Combine(folder, name.ToString());

                    if (flags.ToString() == folderFlags.ToString())
                    {
                        // Recursing with the combined path adds into the same list, so packages
                        // from every depth end up together.
                        this.GetPackagesFromSpecifiedSsisServer(app, list, path);
                    }
                    else
                    {
                        // Packages whose folder starts with the connection's MsSqlRootFolder get
                        // storage type 0, and all others get 1. The number is then cast to
                        // StorageType.
                        var sourceType = folder.StartsWith(ssisConnection.MsSqlRootFolder) ? 0 : 1;

                        var packageGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "PackageGuid");
                        var versionGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "VersionGUID");

                        var item = new SsisPackagesListItem((StorageType)sourceType, path);

                        item.ServerName = ssisConnection.ServerName;

                        item.Name = name.ToString();

                        // A GUID that is null stays null instead of being turned into text.
                        item.PackageGUID = packageGuid != null ? packageGuid.ToString() : null;
                        item.VersionGUID = versionGuid != null ? versionGuid.ToString() : null;
                        item.PackageFormatVersion = PackagesListItem.GetPackageFormatVersion(ssisConnection.Version);

                        list.Add(item);
                    }
                }
            }
            catch
            {
                // On failure, the exception is rethrown only if nothing has been collected yet;
                // otherwise the partial list is kept. Because the list is shared, an error in a
                // nested folder after earlier packages were found ends only that folder's walk,
                // and the parent loop carries on.
                if (list.Count == 0)
                {
                    throw;
                }
            }
        }
    }

    internal class SsisSqlPackagesList : PackagesList
    {
        public SsisSqlPackagesList(ServerConnection connection)
            : base(connection)
        {
        }

        public override PackagesListItemList GetPackagesFromServer()
        {
            var app = SsisLibraryManager.CreateInstance(SsisLibraryManager.GetInstance(this.Connection.Version).ApplicationType);

            var list = new PackagesListItemList();

            this.GetPackagesFromSpecifiedSqlServer(app, list, string.Empty);

            return list;
        }

        private void GetPackagesFromSpecifiedSqlServer(object app, ICollection<PackagesListItem> list, string folder)
        {
            // If the connection is not an SsisSqlServerConnection, the walk adds nothing and the
            // caller gets an empty list.
            var ssisConnection = this.Connection as SsisSqlServerConnection;

            if (ssisConnection == null)
            {
                return;
            }

            // There is no try/catch in this variant, so any failure during the walk reaches the
            // caller, and GetPackagesFromServer never returns the partial list.
            var infos = (ICollection)SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(this.Connection.Version).ApplicationType, app, "GetPackageInfos", new object[] { folder, ssisConnection.ServerName, ssisConnection.SqlServerUserName, ssisConnection.SqlServerPassword }, true);

            // Computed once per call here and shared by every item, rather than recomputed per
            // package.
            var packageFormatVersion = PackagesListItem.GetPackageFormatVersion(ssisConnection.Version);

            var folderFlags = SsisLibraryManager.GetFieldValue(SsisLibraryManager.GetInstance(ssisConnection.Version).DtsPackageInfoFlagsType, null, "Folder");

            foreach (var info in infos)
            {
                var flags = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "Flags", new object[0]);

                var name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "Name", new object[0]);
                var path = Path.Combine(folder, name.ToString());

                if (flags.ToString() == folderFlags.ToString())
                {
                    this.GetPackagesFromSpecifiedSqlServer(app, list, path);
                }
                else
                {
                    var packageGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "PackageGuid");
                    var versionGuid = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(ssisConnection.Version).PackageInfoType, info, "VersionGUID");

                    // Every package found this way is tagged StorageType.MsSql, and PackagePath is
                    // also set to the same path passed to the constructor.
                    var item = new SsisPackagesListItem(StorageType.MsSql, path);

                    item.ServerName = ssisConnection.ServerName;

                    item.PackagePath = path;
                    item.Name = name.ToString();

                    item.PackageGUID = packageGuid != null ? packageGuid.ToString() : null;
                    item.VersionGUID = versionGuid != null ? versionGuid.ToString() : null;

                    item.PackageFormatVersion = packageFormatVersion;

                    list.Add(item);
                }
            }
        }
    }
}
