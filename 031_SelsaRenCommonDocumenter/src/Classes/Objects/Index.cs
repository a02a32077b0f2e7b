/*
 * Fills in size, statistics and description details for one SQL Server index or constraint, using
 * its parent database object and an open connection. UpdateIndexSize works out which object id
 * holds the index storage and reads its size. For an XML or full-text index that is an internal
 * table; otherwise it is the parent. UpdateIndexStatistic runs DBCC SHOW_STATISTICS and copies the
 * header row into the string fields and Updated. UpdateDescription reads an extended property.
 * Each query in the size and statistics methods runs inside a lock on DbMutex.Mutex, so work on a
 * shared connection is serialized.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    using System;
    using System.Data;
    using System.Globalization;
    using SelsaRen.Common.Db;
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.MsSQL.Db;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.Shared.Objects;
    using SelsaRen.Common.SmoExtentedOperations;
    using SelsaRen.Common.SmoExtentedOperations.Mssql;
    using SelsaRen.Common.Documenter.Helpers;

    /// <summary>
    /// Holds one index's documentation data; fields stay at their defaults until the Update methods
    /// succeed.
    /// </summary>
    public class Index
    {
        public Index(SqlIndexedConstraint indexConstraint, SqlDatabaseObject parent)
        {
            this.IndexedConstraint = indexConstraint;
            this.Parent = parent;
        }
        
        public string AverageKeyLength { get; set; }

        public string Density { get; set; }

        public string Description { get; set; }

        public string DistributionSteps { get; set; }
        
        /// <summary>
        ///   refers to the index or constraint object whos bound
        ///   to this index
        /// </summary>
        public SqlIndexedConstraint IndexedConstraint { get; set; }
        
        /// <summary>
        /// Index size in kilobytes, set by UpdateIndexSize; 0 after a failed lookup of the storage
        /// object.
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        ///   refers to the database objects to which this index
        ///   object is bound
        /// </summary>
        public SqlDatabaseObject Parent { get; set; }

        public string Rows { get; set; }

        public string RowsForStat { get; set; }

       /// <summary>
       /// True only when the DBCC header row was read and its Updated cell was not NULL.
       /// </summary>
       public bool StatisticsLoaded { get; set; }

        public DateTime Updated { get; set; }

        /// <summary>
        /// Sets Length for index and constraint kinds other than plain statistics, querying
        /// sysindexes first and the memory-optimized consumer view second.
        /// </summary>
        public void UpdateIndexSize(MsSQLConnection db)
        {
            SqlStatistics statistics = this.IndexedConstraint as SqlStatistics;
            var fullTextIndex = this.IndexedConstraint as Sql2005FulltextIndex;

            // Statistics objects and a null constraint are skipped, so Length keeps its previous
            // value.
            if (this.IndexedConstraint != null && statistics == null)
            {
                // Default storage owner is the parent table or view; XML and full-text indexes
                // replace it below.
                int objectId = this.Parent.Id;

                try
                {
                    // The connection is opened lazily, and only the Connect call itself is guarded
                    // by the mutex.
                    if (!db.Connected)
                    {
                        lock(DbMutex.Mutex)
                        {
                            db.Connect();
                        }
                    }

                    /// tells me whether this is an XML index or not
                    var xmlIndex = this.IndexedConstraint as Sql2005XmlIndex;

                    // An XML index keeps its nodes in an internal table (xtype 'IT') named from
                    // parent and index ids, e.g. parent 500 and index 3 give
                    // xml_index_nodes_500_3.
                    if (xmlIndex != null)
                    {
                        lock(DbMutex.Mutex)
                        {
                            var returnObject = db.ExecuteScalar(string.Format(CultureInfo.CurrentCulture,
                                "select id from sysobjects where name = '{0}' and xtype = 'IT'",
                                "xml_index_nodes_" + xmlIndex.Parent.Id + "_" + xmlIndex.Id));

                            // If no internal table is found, objectId stays the parent id.
                            if (returnObject != null)
                            {
                                objectId = Convert.ToInt32(returnObject, CultureInfo.InvariantCulture);
                            }
                        }
                    }


                    // A full-text index is looked up by its map table, named from the parent id
                    // only, e.g. fulltext_index_map_500.
                    if (fullTextIndex != null)
                    {
                        lock(DbMutex.Mutex)
                        {
                            var returnObject = db.ExecuteScalar(string.Format(CultureInfo.CurrentCulture,
                                "select id from sysobjects where name = '{0}' and xtype = 'IT'",
                                "fulltext_index_map_" + fullTextIndex.Parent.Id.ToString(CultureInfo.InvariantCulture)));
                            if (returnObject != null)
                            {
                                objectId = Convert.ToInt32(returnObject, CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure while resolving the storage object leaves Length at 0 and skips
                    // the size query entirely.
                    Logger.Exception(e);
                    this.Length = 0;
                    return;
                }

                try
                {
                    if (!db.Connected)
                    {
                        lock(DbMutex.Mutex)
                        {
                            db.Connect();
                        }
                    }

                    DataTable tbl;
                    // For full-text the used pages of every sysindexes row of the internal table
                    // are summed; other kinds match one row by the index name with quotes doubled.
                    if (fullTextIndex != null)
                    {
                        lock(DbMutex.Mutex)
                        {
                            tbl = db.ExecuteQuery(string.Format(CultureInfo.CurrentCulture,
                                "select sum(used) from sysindexes where id = {0}", objectId));
                        }
                    }
                    else
                    {
                        lock(DbMutex.Mutex)
                        {
                            tbl = db.ExecuteQuery(string.Format(CultureInfo.CurrentCulture,
                                "select used from sysindexes where name = N'{0}' and id = {1}",
                                this.IndexedConstraint.Name.Replace("'", "''"), objectId));
                        }
                    }

                    // sysindexes reports used 8 KB pages, so 12 pages give a Length of 96.
                    if (tbl.Rows.Count != 0)
                    {
                        this.Length = Convert.ToInt32(tbl.Rows[0][0], CultureInfo.InvariantCulture) * 8;
                    }
                    else
                    {
                        // No sysindexes row: the index is looked for among memory-optimized
                        // consumers, whose used_bytes are divided by 1024, e.g. 204800 bytes give
                        // 200.
                        lock(DbMutex.Mutex)
                        {
                            tbl = db.ExecuteQuery(string.Format(CultureInfo.CurrentCulture, "select used_bytes from sys.dm_db_xtp_memory_consumers where index_id = '{0}' and object_id = {1}", IndexedConstraint.Id, objectId));
                        }

                        if (tbl.Rows.Count != 0)
                        {
                            this.Length = Convert.ToInt32(tbl.Rows[0][0], CultureInfo.InvariantCulture) / 1024; ;
                        }
                    }

                }
                catch (Exception e)
                {
                    // Errors here are only logged; Length keeps whatever value it had.
                    Logger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Loads the DBCC SHOW_STATISTICS header for the index into its statistic fields and
        /// Updated.
        /// </summary>
        public static void UpdateIndexStatistic(MsSQLConnection db, Index index)
        {
            // The Updated text depends on the server's date settings, so it is tried against each
            // of these patterns under the invariant culture.
            string[] formats =
                {
                    "dd/MM/yyyy HH:mm:ss", "d/M/yyyy HH:mm:ss", "yyyy-MM-dd HH:mm:ss", "dd.MM.yyyy HH:mm:ss",
                    "d.M.yyyy HH:mm:ss", "yyyy-M-d HH:mm:ss", "MMMM-dd-yy HH:mm:ss", "MMMM d, yyyy HH:mm:ss",
                    "MMMM dd, yyyy HH:mm:ss", "yyyy.MM.dd HH:mm:ss", "yyyy.M.d HH:mm:ss", "MM/dd/yyyy HH:mm:ss",
                    "MM/dd/yyyy hh:mm:ss tt", "M/d/yyyy hh:mm:ss tt", "dd/MM/yyyy hh:mm:ss tt", "d/M/yyyy hh:mm:ss tt",
                    "d/MM/yyyy hh:mm:ss tt", "d/M/yyyy h:mm:ss tt", "d/MM/yyyy h:mm:ss tt",
                    "M/d/yyyy h:mm:ss tt", "MM/dd/yyyy h:mm:ss tt",
                    "yyyy-MM-dd hh:mm:ss tt", "yyyy-M-d hh:mm:ss tt", "MMMM-dd-yy hh:mm:ss tt", "MMMM d, yyyy hh:mm:ss tt",
                    "MMMM dd, yyyy hh:mm:ss tt", "yyyy.MM.dd hh:mm:ss tt", "yyyy.M.d hh:mm:ss tt", "MMM dd yyyy hh:mmtt",
                    "MMM d yyyy h:mmtt"
                };

            // Full-text indexes have no statistics; their fields are left untouched.
            if (index.IndexedConstraint is Sql2005FulltextIndex)
            {
                return;
            }

            // Declared outside the try so the catch block can log the raw date text that failed.
            string updatedAsString = string.Empty;
            try
            {
                string query;
                // With an owner the object is qualified as owner.name, e.g. N'dbo.Orders'; every
                // name has single quotes doubled for the literal.
                if (index.Parent.Owner.Length > 0)
                {
                    query = string.Format(CultureInfo.CurrentCulture,
                        "DBCC SHOW_STATISTICS (N'{0}.{1}',N'{2}')", index.Parent.Owner.Replace("'", "''"),
                        index.Parent.Name.Replace("'", "''"), index.IndexedConstraint.Name.Replace("'", "''"));
                }
                else
                {
                    query = string.Format(CultureInfo.CurrentCulture,
                        "DBCC SHOW_STATISTICS (N'{0}',N'{1}')",
                        index.Parent.Name.Replace("'", "''"), index.IndexedConstraint.Name.Replace("'", "''"));
                }

                // Cleared before querying so an exception or empty result leaves it false.
                index.StatisticsLoaded = false;

                DataTable result;
                lock(DbMutex.Mutex)
                {
                    result = db.ExecuteQuery(query);
                }

                // Only the first row, the statistics header, is read; no rows leaves
                // StatisticsLoaded false.
                if (result.Rows.Count != 0)
                {
                    object value = result.Rows[0]["Updated"];
                    if (value == DBNull.Value)
                    {
                        index.StatisticsLoaded = false;
                        return;
                    }
                    else
                    {
                        // Double spaces are collapsed so space-padded day numbers match the
                        // single-space patterns such as "MMM d yyyy h:mmtt".
                        updatedAsString = result.Rows[0]["Updated"].ToString().Replace("  ", " ");
                        DateTime updatedAsDateTime;
                        if (DateTime.TryParseExact(updatedAsString, formats, CultureInfo.InvariantCulture,
                                                   DateTimeStyles.None, out updatedAsDateTime))
                        {
                            index.Updated = updatedAsDateTime;
                        }
                        else
                        {
                            // An unparsable date becomes DateTime.MinValue, but the remaining
                            // columns are still copied and loading counts as successful.
                            index.Updated = DateTime.MinValue;
                        }

                        index.AverageKeyLength = result.Rows[0]["Average key length"].ToString();
                        index.Density = result.Rows[0]["Density"].ToString();
                        index.Rows = result.Rows[0]["Rows"].ToString();
                        index.RowsForStat = result.Rows[0]["Rows Sampled"].ToString();
                        index.DistributionSteps = result.Rows[0]["Steps"].ToString();
                        index.StatisticsLoaded = true;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Info(updatedAsString);
                Logger.Info("Error in updating index statistics: ");
                Logger.Exception(e);
            }

            return;
        }

        /// <summary>
        /// Instance shortcut for the static overload on this index.
        /// </summary>
        public void UpdateIndexStatistic(MsSQLConnection db)
        {
            UpdateIndexStatistic(db, this);
        }

        /// <summary>
        /// Sets Description from an extended property of the parent's sub-object named like the
        /// index.
        /// </summary>
        internal void UpdateDescription(MsSQLConnection db, string extPropName)
        {
            // Without a parent the Description keeps its previous value.
            if (this.Parent == null)
            {
                return;
            }

            // A Constraint-level property is tried first; an empty result falls back to an
            // Index-level property of the same name.
            this.Description = this.Parent.GetExtPropSqlSubObject(extPropName, "Constraint", this.IndexedConstraint.Name);

            if (this.Description.Length == 0)
            {
                this.Description = this.Parent.GetExtPropSqlSubObject(extPropName, "Index", this.IndexedConstraint.Name);
            }
        }
        
    }
}
