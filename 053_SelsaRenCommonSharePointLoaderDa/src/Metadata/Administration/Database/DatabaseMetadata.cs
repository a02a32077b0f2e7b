using System.Collections.Generic;
using System.Linq;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Services.Instances;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    //
    // Summary:
    //     Represents an SQL Server database used by Microsoft SharePoint Foundation.
    public class DatabaseMetadata : PersistedBaseItem
    {
        /// <summary>
        /// All database details are read only when the object is not null. A null object leaves
        /// every field at its default.
        /// </summary>
        internal DatabaseMetadata(object spObject) : base(spObject)
        {
            if (spObject != null)
            {
                // The friendly name replaces TypeName only when it is non-empty, so otherwise the
                // base type name stays.
                string friendlyName = DatabaseHelper.GetDatabaseFriendlyName(spObject);

                if (!string.IsNullOrEmpty(friendlyName))
                {
                    TypeName = friendlyName;
                }

                Type = DatabaseHelper.GetDatabaseType(spObject);

                // Reads the connection string from the base properties. When no such entry exists
                // this is null.
                var spObjectConnectionString = this.BaseProperties.Where(bp => bp.Name == "DatabaseConnectionString").FirstOrDefault();

                // A failure to read the recovery model or the size is logged, and RecoveryModel
                // and TotalSize then keep their defaults.
                try
                {
                    // These are the values used when GetDatabaseDetails throws before it sets its
                    // out parameters.
                    DatabaseRecoveryModel recoveryModel = DatabaseRecoveryModel.UNKNOWN;
                    double databaseSize = 0;
                    DatabaseHelper.GetDatabaseDetails(spObjectConnectionString.Value.ToString(), Name, out recoveryModel, out databaseSize);

                    RecoveryModel = recoveryModel;
                    TotalSize = databaseSize;
                }
                catch (System.Exception exc)
                {
                    Logger.Exception(exc);
                }

                // Uses "as", so a non-SPDatabase object leaves spDB null, and the reads below fail
                // on it.
                SPDatabase spDB = spObject as SPDatabase;

                try
                {
                    // Any failure while reading the status, including one caused by a null spDB,
                    // is logged and replaced by the localized DatabaseNotResponding text.
                    StatusStr = DatabaseHelper.GetDatabaseStatus(spDB, spDB.NeedsUpgrade, spDB.NeedsUpgradeIncludeChildren,
                        IsBackwardsCompatible);
                }
                catch (System.Exception exc)
                {
                    Logger.Exception(exc);
                    StatusStr = SPResource.GetString("DatabaseNotResponding");
                }


                // A failure to read the files, including one caused by a missing connection
                // string, is logged and Files is then left empty.
                try
                {
                    Files = DatabaseHelper.GetDatabaseFiles(spObjectConnectionString.Value.ToString(), Name);
                }
                catch (System.Exception exc)
                {
                    Logger.Exception(exc);
                    Files = new List<DatabaseFile>();
                }

                // A ServerName already set through the base properties is kept; only an empty one
                // falls back to NormalizedDataSource.
                if (string.IsNullOrEmpty(this.ServerName))
                {
                    this.ServerName = spDB.NormalizedDataSource;
                }

                // FailoverServerName is never null: it is an empty string when no failover server
                // exists.
                if (spDB.FailoverServer != null)
                {
                    FailoverServerName = spDB.FailoverServer.Name;
                }
                else
                {
                    FailoverServerName = string.Empty;
                }

                // Stays Unknown when the base properties have no Username entry at all.
                this.AuthenticationMode = DatabaseAuthenticationMode.Unknown;
                var userName = this.BaseProperties.Where(bp => bp.Name == "Username").FirstOrDefault();
                // A Username entry with a value means SQL authentication; an entry whose value is
                // null means Windows authentication.
                if (userName != null)
                {
                    if (userName.Value != null)
                    {
                        this.AuthenticationMode = DatabaseAuthenticationMode.SQLAuthentication;
                    }
                    else
                    {
                        this.AuthenticationMode = DatabaseAuthenticationMode.WindowsAuthentication;
                    }
                }
            }
        }

        //
        // Summary:
        //     Gets the authentication mode of the database.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.DatabaseAuthenticationMode
        public DatabaseAuthenticationMode AuthenticationMode { get; internal set; }

        //
        // Summary:
        //     Gets the availability group associated with this database.
        //
        // Returns:
        //     AvailabilityGroup
        public AvailabilityGroup AvailabilityGroup { get; internal set; }

        //
        // Summary:
        //     Gets the version number that is stored in the database.
        //
        // Returns:
        //     System.Version
        public System.Version BuildVersion { get; internal set; }

        //
        // Summary:
        //     Gets the failover server value.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPServer
        [Topology]
        public ServerMetadata FailoverServer { get; internal set; }

        //
        // Summary:
        //     Gets the failover server name.
        //
        // Returns:
        //     System.String
        public string FailoverServerName { get; internal set; }

        //
        // Summary:
        //     Gets the failover database service instance.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPDatabaseServiceInstance
        [Topology]
        public DatabaseServiceInstance FailoverServiceInstance { get; internal set; }

        //
        // Summary:
        //     Gets the files that are stored within this database.
        //
        // Returns:
        //     IEnumerable<DatabaseFile>
        public List<DatabaseFile> Files { get; internal set; }

        //
        // Summary:
        //     Gets the name of the SQL Server instance that stores the database.
        //
        // Returns:
        //     System.String
        public string ServerName { get; internal set; }

        //
        // Summary:
        //     Gets the database service instance.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPDatabaseServiceInstance
        [Topology]
        public DatabaseServiceInstance ServiceInstance { get; internal set; }

        //
        // Summary:
        //     Gets the database snapshots.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPDatabaseSnapshotCollection
        public List<DatabaseSnapshot> Snapshots { get; internal set; }

        //
        // Summary:
        //     Gets the status string value.
        //
        // Returns:
        //     System.String
        public string StatusStr { get; internal set; }

        //
        // Summary:
        //     Gets the size of all the database files combined.
        //
        // Returns:
        //     System.Double
        public double TotalSize { get; internal set; }

        /// <summary>
        /// TotalSize is treated as a count of 8 KB pages. For example, 1280 pages * 8 / 1024 = 10
        /// MB.
        /// </summary>
        public double TotalSizeMB
        {
            get
            {
                return (TotalSize * 8) / 1024;
            }
        }

        //
        // Summary:
        //     Gets the recovery model.
        //
        // Returns:
        //     DatabaseRecoveryModel
        public DatabaseRecoveryModel RecoveryModel { get; internal set; }

        //
        // Summary:
        //     Gets the server value.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPServer
        [Topology]
        [Data.Ignore]
        public ServerMetadata Server { get; internal set; }

        //
        // Summary:
        //     Gets the database type.
        //
        // Returns:
        //     DatabaseType
        public DatabaseType Type { get; internal set; }

        /// <summary>
        /// Replaces Server on every call, using the SPDatabase's own server.
        /// </summary>
        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject);
            // Uses "as", so a non-SPDatabase object makes the next line throw
            // NullReferenceException.
            SPDatabase spDB = spObject as SPDatabase;

            Server = new ServerMetadata(spDB.Server);
        }
    }
}
