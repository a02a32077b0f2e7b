/*
 * Holds fixed metadata about a snapshot: server and database names with their version numbers,
 * plus its creation and last-write times; private setters leave the constructor as the only place
 * they are set.
 */
using System;

namespace SelsaRen.Common.Scripting
{
    public class SnapshotInfo
    {
        /// <summary>
        /// Creation date comes before last-write time in the argument list, so callers must pass
        /// them in that order.
        /// </summary>
        public SnapshotInfo(string serverName, int serverVersion, string databaseName,
                            int databaseVersion, DateTime creationDate, DateTime lastWriteTime)
        {
            ServerName = serverName;
            ServerVersion = serverVersion;
            DatabaseName = databaseName;
            DatabaseVersion = databaseVersion;
            LastWriteTime = lastWriteTime;
            CreationDate = creationDate;
        }

        public string ServerName { get; private set; }
        public int ServerVersion { get; private set; }
        public string DatabaseName { get; private set; }
        public int DatabaseVersion { get; private set; }
        public DateTime CreationDate { get; private set; }
        public DateTime LastWriteTime { get; private set; }
    }
}
