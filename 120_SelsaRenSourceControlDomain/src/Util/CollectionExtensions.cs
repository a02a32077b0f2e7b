/*
 * Extension helpers for lists and for connection info. The connection helpers look up the link
 * entry in the application options' link collection that belongs to a connection, to read its
 * framework database name, attach the session to it, or refresh its SQL object collection.
 * UpdateCollection goes through GetLinkInfo, so the link's CurrentSession is set before the
 * refresh runs.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Domain.Util
{
    public static class CollectionExtensions
    {
        public static void AddRangeNotDuplicate<T>(this List<T> list, IEnumerable<T> range)
        {
            foreach (T item in range)
            {
                // List.Contains uses default equality and scans the whole list, so items repeated
                // within range are also added only once.
                if (!list.Contains(item))
                {
                    list.Add(item);
                }
            }
        }

        public static string GetFrameworkTableName(this MsSQLConnectionInfo connectionInfo)
        {
            try
            {
                // Returns the framework name of the first link whose server and database strings
                // equal the connection's exactly and whose framework name is non-empty; returns
                // null when none match or when the lookup throws, after logging the exception.
                foreach (var link in ((NewApplicationOptions.Instance.LinksCollection.Links).Where(
                    link => link.DatabaseInfo.ServerAndDb.Server == connectionInfo.ServerName &&
                            link.DatabaseInfo.ServerAndDb.Database == connectionInfo.DatabaseName)).Where(
                    link => !string.IsNullOrEmpty(link.DatabaseInfo.FrameworkDatabaseName)))

                {
                    return link.DatabaseInfo.FrameworkDatabaseName;
                }
            }
            catch (System.Exception exception)
            {
                AddinLogger.Instance.Exception(exception);
            }

            return null;
        }

        public static LinkDatabaseInfo GetLinkInfo(this MsSQLConnectionInfo currentSession)
        {
            var link = NewApplicationOptions.Instance.LinksCollection.GetLink(currentSession);

            if (link == null)
            {
                return null;
            }
            // This writes to the link object held in the shared options, so every holder of that
            // link sees the new session.
            link.DatabaseInfo.CurrentSession = currentSession;

            return link;
        }

        public static void UpdateCollection(this MsSQLConnectionInfo connectionInfo)
        {
            var link = connectionInfo.GetLinkInfo();
            if (link == null)
                return;

            link.DatabaseInfo.SqlObjectInfoCollection.UpdateCollection(
                connectionInfo);
        }
    }
}
