/*
 * Holds the Database wrappers for one server, built from the SMO server's database list when
 * population is requested. Databases whose properties cannot be read, or that report themselves
 * inaccessible, are left out. Selected and Tempdb are derived views cached in fields.
 * Database.Selected calls UpdateSelected to drop the cached selection so it is rebuilt from
 * current flags. Tempdb also loads tempdb's average read and write stall times on first read.
 */
using System.Collections.Generic;
using System;
using SelsaRen.Enforce.SqlMetaData;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>Represents a collection of Database objects.</summary>
    public class DatabaseCollection : SqlObjectsBase<Database>
    {
        #region Fields
        /// <summary>
        /// The server whose SMO database list fills this collection and whose connection string is
        /// used for the tempdb query.
        /// </summary>
        internal readonly Server Server;
        /// <summary>
        /// Cached subset of selected databases. It is null until first read and after each
        /// UpdateSelected call.
        /// </summary>
        private DatabaseCollection             selected;
        /// <summary>
        /// Cached once found. It stays null, and the search repeats on each read, if no database is
        /// named "tempdb".
        /// </summary>
        private Database                       tempdb;
        #endregion

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="DatabaseCollection"/> class.</summary>
        /// <param name="aServer">Server the collection of databases belong to</param>
        /// <param name="populate">Indicates whether the collection should be populated</param>
        internal DatabaseCollection(Server aServer, bool populate)
        {
            Server = aServer;
            // An unpopulated instance starts empty. Selected uses one to hold its subset.
            if (!populate)
                return;
            foreach (Microsoft.SqlServer.Management.Smo.Database smoDb in Server.SmoServer.Databases)
            {
                try
                {
                    // Reading a property probes whether SMO can load this database's properties.
                    // Any exception skips the database.
                    bool isSystemObject = smoDb.IsSystemObject;
                }
                catch
                {
                    continue;
                }
                try
                {
                    // An inaccessible database is skipped. If SMO cannot supply the property at
                    // all, the exception is ignored and the database is still added.
                    if (!smoDb.IsAccessible)
                        continue;
                }
                catch (Microsoft.SqlServer.Management.Smo.UnknownPropertyException)
                {
                }
                Database sqlDb = new Database(smoDb, Server);
                Add(sqlDb);
            }
        }

        #endregion

        #region Properties
        /// <summary>Gets/sets the active database</summary>
        public Database ActiveDatabase { set; get; }

        /// <summary>Gets the list of selected databases</summary>
        public DatabaseCollection Selected
        {
            get
            {
                // Built from each database's Selected flag at the moment of first read. Changing a
                // flag through Database.Selected clears this cache.
                if (selected == null)
                {
                    selected = new DatabaseCollection(Server, false);
                    foreach (Database db in this)
                        if (db.Selected)
                            selected.Add(db);
                }
                return selected;
            }
        }

        /// <summary>Gets the Tempdb</summary>
        public Database Tempdb
        {
            get
            {
                // The name comparison is exact and case-sensitive. The stall figures below are
                // loaded only once, together with the cached tempdb.
                if (tempdb == null)
                {
                    foreach (Database db in this)
                        if (db.Name == "tempdb")
                        {
                            tempdb = db;
                            using (SqlConnection con = new SqlConnection(Server.ConnectionString))
                            {
                                // Takes one tempdb data-file row (database id 2) and divides stall
                                // time by operation count. For example, 500 ms over 100 writes
                                // gives 5.0. NULLIF turns a zero count into NULL instead of a
                                // division error.
                                string procedureText = "SELECT TOP 1 (1.0 * stats.io_stall_write_ms / NULLIF(stats.num_of_writes, 0)) AS avg_write_stall_ms,\r\n" +
                                                            "                                                (1.0 * stats.io_stall_read_ms / NULLIF(stats.num_of_reads, 0)) AS avg_read_stall_ms\r\n" +
                                                            "                                                FROM sys.dm_io_virtual_file_stats(2, NULL) as stats\r\n" +
                                                            "                                                INNER JOIN master.sys.master_files AS files\r\n" +
                                                            "                                                ON stats.database_id = files.database_id\r\n" +
                                                            "                                                AND stats.file_id = files.file_id\r\n" +
                                                            "                                                WHERE files.type_desc = 'ROWS'";

                                con.Open();

                                SqlCommand com = new SqlCommand(procedureText, con);

                                SqlDataReader reader = com.ExecuteReader();

                                Dictionary<string, double> tempdbAvg = new Dictionary<string, double>();

                                while (reader.Read())
                                {
                                    // A NULL average, such as when there have been no writes,
                                    // leaves that key out of the dictionary. TOP 1 returns at most
                                    // one row, so Add cannot see a duplicate key.
                                    if (!reader.IsDBNull(0))
                                        tempdbAvg.Add("Write", Convert.ToDouble(reader[0]));
                                    if (!reader.IsDBNull(1))
                                        tempdbAvg.Add("Read", Convert.ToDouble(reader[1]));
                                }

                                tempdb.AvgResponseTime = tempdbAvg;
                            }

                            break;
                        }
                }
                return tempdb;
            }
        }

        #endregion

        #region Methods

        internal void UpdateSelected()
        {
            // Only clears the cache. The next read of Selected rebuilds it.
            selected = null;
        }

        #endregion

    }
}
