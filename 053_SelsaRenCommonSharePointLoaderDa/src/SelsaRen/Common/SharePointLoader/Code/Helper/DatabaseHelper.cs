using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.Logging;
using Microsoft.Data.SqlClient;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Health;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Provides database helper methods
    /// </summary>
    public static class DatabaseHelper
    {
        /// <summary>
        /// Gets database details, using database connection string
        /// </summary>
        /// <param name="connectionString">Database connectn string</param>
        /// <param name="name">Name of database</param>
        /// <param name="recoveryModel">Database recovery model</param>
        /// <param name="totalSize">Total size of database</param>
        public static void GetDatabaseDetails(string connectionString, string name,
            out DatabaseRecoveryModel recoveryModel, out double totalSize)
        {
            // Defaults are set first, so callers get UNKNOWN and 0 whenever the query or parsing
            // fails. Failures are only logged, never thrown.
            recoveryModel = DatabaseRecoveryModel.UNKNOWN;
            totalSize = 0;
            
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = con;
                        cmd.CommandType = System.Data.CommandType.Text;
                        // ISNULL makes the query return one row even for a database name that
                        // doesn't exist, giving 'UNKNOWN' and 0. Size is the sum of
                        // sys.master_files.size over all data and log files, counted in 8 KB
                        // pages, so 1280 means 10 MB.
                        cmd.CommandText = "SELECT [RecoveryModel] = ISNULL((SELECT recovery_model_desc FROM sys.databases WHERE name = @dbName), 'UNKNOWN'), [Size] = ISNULL((SELECT SUM(size) FROM sys.master_files WHERE DB_NAME(database_id) = @dbName), 0)";
                        cmd.Parameters.AddWithValue("@dbName", name);

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if(reader.Read())
                            {
                                // Parsing ignores case but needs a DatabaseRecoveryModel member
                                // named like the SQL description. A description with no matching
                                // member throws. Because the size is read afterwards, both outputs
                                // then stay at their defaults.
                                recoveryModel = (DatabaseRecoveryModel)Enum.Parse(typeof(DatabaseRecoveryModel), reader["RecoveryModel"].ToString(), true);
                                totalSize = double.Parse(reader["Size"].ToString());
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Only the password-stripped connection string goes to the log.
                Logger.Info("Error in loading database details. Connection string: {0}", RemovePassword(connectionString));
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Gets database files for specific database
        /// </summary>
        /// <param name="connectionString">Database connnection string</param>
        /// <param name="name">Name of database</param>
        /// <returns>List of database files</returns>
        public static List<DatabaseFile> GetDatabaseFiles(string connectionString, string name)
        {
            // Returns the rows read before any error. The list is empty when the database has no
            // files or the query fails at once.
            List<DatabaseFile> lstDbFiles = new List<DatabaseFile>();

            try 
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = con;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = "SELECT " +
                            "\tname," +
                            "\tphysical_name," +
                            "    is_percent_growth," +
                            "\tgrowth," +
                            "\tsize," +
                            "\tmax_size," +
                            "\tstate," +
                            "\tstate_desc," +
                            "\ttype," +
                            "\ttype_desc" +
                            " FROM sys.master_files" +
                            " WHERE DB_NAME(database_id) = @dbName";
                        // Filters by database name, as in GetDatabaseDetails. There is one row per
                        // data or log file.
                        cmd.Parameters.AddWithValue("@dbName", name);

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while(reader.Read()) 
                            {
                                // Every value goes through ToString and Parse, so a NULL column
                                // throws and ends the whole listing. Size and Growth keep the raw
                                // numbers SQL Server reports, and a max_size of -1 is stored as
                                // is.
                                var dbFile = new DatabaseFile
                                {
                                    GrowthType = bool.Parse(reader["is_percent_growth"].ToString()) ? "Percent" : "Megabytes",
                                    Growth = int.Parse(reader["growth"].ToString()),
                                    MaxSize = int.Parse(reader["max_size"].ToString()),
                                    Name = reader["name"].ToString(),
                                    PhysicalName = reader["physical_name"].ToString(),
                                    Size = int.Parse(reader["size"].ToString()),
                                    State = int.Parse(reader["state"].ToString()),
                                    StateDesc = reader["state_desc"].ToString(),
                                    Type = int.Parse(reader["type"].ToString()),
                                    TypeDesc = reader["type_desc"].ToString(),
                                };

                                lstDbFiles.Add(dbFile);
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Info("Error in loading database files. Connection string: {0}", RemovePassword(connectionString));
                Logger.Exception(ex);
            }

            return lstDbFiles;
        }

        /// <summary>
        /// Returns the connection string without its password, for logging
        /// </summary>
        /// <param name="connectionString">Database connection string</param>
        /// <returns>Connection string without password</returns>
        private static string RemovePassword(string connectionString)
        {
            try
            {
                // An unparsable string yields an empty string, so the raw value is never returned
                // from here.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                builder.Remove("Password");
                return builder.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Resolves and extracts user friendly database name from specific SharePoint database object
        /// </summary>
        /// <param name="spObject">SharePoint database object</param>
        /// <returns>User friendly database name</returns>
        public static string GetDatabaseFriendlyName(object spObject)
        {
            // The lookup key is the runtime type's full name, so a subclass of a mapped type
            // doesn't match. Unmapped types give null.
            string type = spObject.GetType().FullName;

            //Resolve user friendly database name for specific database object
            if (DatabaseTypes.UserFriendlyDatabaseNames.ContainsKey(type))
                return DatabaseTypes.UserFriendlyDatabaseNames[type];

            return null;
        }

        /// <summary>
        /// Resolves SharePoint database type based on specified database object
        /// </summary>
        /// <param name="spObject">Database object</param>
        /// <returns>SharePoint database type</returns>
        public static DatabaseType GetDatabaseType(object spObject)
        {
            //Resolve database type for specific database object
            string type = spObject.GetType().FullName;

            //Check if type is mapped, return database type from mapping table if it is
            if (DatabaseTypes.DatabaseTypesMapping.ContainsKey(type))
                return DatabaseTypes.DatabaseTypesMapping[type];

            //Type isn't mapped yet, return default type
            return DatabaseType.Unknown;
        }

        /// <summary>
        /// Resolves specified database to database metadata object
        /// </summary>
        /// <param name="db">Database to resolve</param>
        /// <returns>Database metadata object</returns>
        public static DatabaseMetadata ResolveDatabase(SPDatabase db)
        {
            //Database is null, return null
            if (db == null) return null;
            
            //Check type of database
            if (db is SPContentDatabase)
                return new ContentDatabase(db);
            else
                return new DatabaseMetadata(db);
        }

        /// <summary>
        /// Resolves and generates database status text, based on pased values
        /// </summary>
        /// <param name="database">Database to resolve status text for</param>
        /// <param name="bNeedsUpgrade">Specifies if database need to be upgraded</param>
        /// <param name="bChildrenNeedsUpgrade">Specifies if children in database need to be upgraded</param>
        /// <param name="tIsBackwardsCompatible">Specifies is database upgrade is backward compatible</param>
        /// <returns>The resoved database status</returns>
        internal static string GetDatabaseStatus(SPDatabase database, bool bNeedsUpgrade, bool bChildrenNeedsUpgrade,
          TriState tIsBackwardsCompatible)
        {
            //Database status is upgrading, return upgrading status
            if (database.Status == SPObjectStatus.Upgrading)
            {
                // Checks run in a fixed order and the first match wins: upgrading, then not
                // applicable, then no upgrade needed, then compatible. Only this branch returns an
                // HTML anchor, with the database name inside its id. The other results are plain
                // resource text.
                return String.Format(CultureInfo.InvariantCulture, "<a id=\"upgstatus_{0}\" href=\"UpgradeStatus.aspx\">{1}</a>", new object[] { database.Name, SPResource.GetString("DatabaseStatusUpgradeInProcess", new object[0]) });
            }

            //Backwards compatibility is not applicable, return not supported status
            if (tIsBackwardsCompatible == TriState.NA)
            {
                // NA is tested before bNeedsUpgrade, so it wins even when no upgrade is needed.
                return SPResource.GetString("DatabaseStatusUpgradeNotSupported", new object[0]);
            }

            //Database doesn't need upgrade
            if (!bNeedsUpgrade)
            {
                //Child objects need upgrade, but this database doesn't, set partialy upgrade
                if (bChildrenNeedsUpgrade)
                {
                    // This database needs no upgrade, but its children do.
                    return SPResource.GetString("DatabaseStatusPartiallyUpgraded", new object[0]);
                }

                //No actions
                return SPResource.GetString("DatabaseStatusNoAction", new object[0]);
            }

            //Check if database is backwards compatible, return appropriate status
            if (tIsBackwardsCompatible == TriState.True)
            {
                return SPResource.GetString("DatabaseStatusUpgradeCompatible", new object[0]);
            }

            // Reached when an upgrade is needed and compatibility is neither True nor NA.
            return SPResource.GetString("DatabaseStatusUpgradeIncompatible", new object[0]);
        }
    }
}
