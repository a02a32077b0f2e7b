/*
 * Builds dictionary keys for SQL objects from the object type, the data source and the database.
 * Also adds extension methods that test whether a data source, a source type or a context is
 * online or offline.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Helpers
{
    internal static class DictKeyProvider
    {
        public static string GetObjectKey(ObjectType objectType, Scripting.SqlObject sqlObject, IDatabaseContext<IDatabaseDatasource> context)
        {
            // Online keys use the server name and offline keys the snapshot file path; e.g. type
            // Table, server SRV and database Db give "Table.SRV.Db." followed by the qualified
            // name.
            switch (context)
            {
                case OnlineDatabaseContext online:
                    return objectType.ToString() + "." +
                        online.Server.Server + "." +
                        online.Database.Name + "." +
                        sqlObject.QualifiedName;

                case OfflineDatabaseContext offline:
                    return objectType.ToString() + "." +
                        offline.SnapshotInfo.FilePath + "." +
                        offline.Database.Name + "." +
                        sqlObject.QualifiedName;
            }

            // Any other context type gets an empty key, so objects from such contexts all share
            // one key.
            return string.Empty;
        }
    }

    internal static class Extensions
    {
        public static bool IsOffline(this IDatabaseDatasource database)
        {
            return database.DatabaseType == DatabaseSourceType.Offline;
        }

        public static bool IsOffline(this DatabaseSourceType type)
        {
            return type == DatabaseSourceType.Offline;
        }

        /// <summary>
        /// The context overloads delegate to the DatabaseSourceType overloads through the context's
        /// DatabaseType.
        /// </summary>
        public static bool IsOffline(this IDatabaseContext<IDatabaseDatasource> context)
        {
            return context.DatabaseType.IsOffline();
        }

        public static bool IsOnline(this IDatabaseDatasource database)
        {
            return database.DatabaseType == DatabaseSourceType.Online;
        }

        public static bool IsOnline(this DatabaseSourceType type)
        {
            return type == DatabaseSourceType.Online;
        }

        public static bool IsOnline(this IDatabaseContext<IDatabaseDatasource> context)
        {
            return context.DatabaseType.IsOnline();
        }
    }
}
