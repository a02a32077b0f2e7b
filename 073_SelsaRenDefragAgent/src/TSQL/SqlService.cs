/*
 * Gives the agent its SQL Server access. Each public method opens its own connection through the
 * connection factory, either on a specific Database or on the server's MasterDatabase, sets
 * CommandTimeout from server.ExecutionTimeout and runs one of the SqlQueries texts. Index listing
 * works in two passes over one command. First it runs the general index query with scan-density,
 * table-filter and index-filter text in placeholders {0}, {1} and {2}. Then, if the string in
 * column 17 of the last row read has a leading number of 12 or more, it runs the columnstore
 * query, merging rows and skipping any whose index id and table id are already listed. Reorganize,
 * rebuild and duplicate-removal calls run a non-query and then RefreshIndexAsync, which writes
 * fresh statistics into the Index instance the caller passed. ListIndiciesAsync,
 * RefreshIndexAsync, GetDatabaseChildEntitiesAsync and FindIndiciesAsync log exceptions and return
 * what they had; the other methods let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.Agent.TSQL
{
    /// <summary>
    /// Holds no state apart from the connection factory. Each call opens and disposes its own
    /// connection, so calls do not share a connection or a transaction.
    /// </summary>
    class SqlService : ISqlService
    {
        /// <summary>
        /// Source of every connection in the class. Whether OpenAsync is given a Database or
        /// server.MasterDatabase decides which database the command text runs in.
        /// </summary>
        private readonly ISqlConnectionFactory m_sqlConnectionFactory;

        /// <summary>
        /// Chains to the other constructor with a new SqlConnectionFactory, so both constructors
        /// leave the field set the same way.
        /// </summary>
        public SqlService()
            : this(new SqlConnectionFactory())
        {
        }

        /// <summary>
        /// The factory is stored as given and not checked; a null factory only shows up when the
        /// first method calls OpenAsync on it.
        /// </summary>
        public SqlService(ISqlConnectionFactory sqlConnectionFactory)
        {
            m_sqlConnectionFactory = sqlConnectionFactory;
        }

        /// <summary>
        /// Reads one row per database from GetDatabasesQuery on the master connection and maps it
        /// to a Database linked back to the given server. When listSystemDatabases is false, it
        /// drops the system databases after mapping.
        /// </summary>
        public async Task<List<Database>> ListDatabasesAsync(
            Server server, 
            bool listSystemDatabases, 
            CancellationToken cancellationToken)
        {
            var resultList = new List<Database>();

            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = SqlQueries.GetDatabasesQuery;
                // The same server-wide ExecutionTimeout applies to every command in this class,
                // whichever database the connection points at.
                command.CommandTimeout = server.ExecutionTimeout;

                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                    while (reader.Read())
                    {
                        // Name and Id are read by column name, but the state is read by ordinal 2
                        // as a byte and cast to DatabaseState. The Id cast throws
                        // InvalidCastException if that column is not an int.
                        resultList.Add(
                            new Database()
                            {
                                Name = reader["Name"].ToString(),
                                SqlId = (int)reader["Id"],
                                Server = server,
                                DatabaseState = (DatabaseState) reader.GetByte(2)
                             });
                    }
            }

            // Filtering happens after the read, so system databases are still fetched and mapped
            // before RemoveAll discards every entry whose IsSystem is true.
            if (!listSystemDatabases)
                resultList.RemoveAll(d => d.IsSystem);

            return resultList;
        }

        /// <summary>
        /// Lists a database's tables from GetTablesQuery, each pointing back to the given Database.
        /// Unlike the index methods, it has no try/catch, so connection or query errors reach the
        /// caller.
        /// </summary>
        public async Task<List<Table>> ListTablesAsync(
            Database database, 
            CancellationToken cancellationToken)
        {
            var resultList = new List<Table>();

            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(database, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = SqlQueries.GetTablesQuery;
                // The timeout comes from the owning server, reached through database.Server, so
                // the Database must have its Server set.
                command.CommandTimeout = database.Server.ExecutionTimeout;

                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                    while (reader.Read())
                    {
                        resultList.Add(
                            new Table
                            {
                                Name = reader["Name"].ToString(),
                                SqlId = (int)reader["Id"],
                                SchemaName = reader["SchemaName"].ToString(),
                                Database = database
                            });
                    }
            }

            return resultList;
        }


        /// <summary>
        /// Returns the integer before the first dot, or the whole string when there is no dot. For
        /// example, "13.0.4001" gives 13, "11" gives 11 and "00" gives 0. A non-numeric or empty
        /// leading part makes Convert.ToInt32 throw FormatException, which the index methods' catch
        /// blocks log.
        /// </summary>
        private int GetVersionNumber(String s)
        {
            int dotIndex = s.IndexOf(".");

            if (dotIndex < 0)
                return Convert.ToInt32(s);

           return  Convert.ToInt32(s.Substring(0, dotIndex));
    }


        /// <summary>
        /// Lists the indexes of one table in two passes over one command and returns an empty or
        /// partial list if anything throws. The result is never null.
        /// </summary>
        public async Task<List<Index>> ListIndiciesAsync(
            Table table, 
            CancellationToken cancellationToken, 
            ScanDensity scanDensity)
        {
            var resultList = new List<Index>();
            try
            {
                using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(table.Database, cancellationToken))
                {
                    // Stays "00" when the first query returns no rows, which parses to 0 and ends
                    // the method before the columnstore pass.
                    string formatVersion = "00";
                    var scanDensityString = GetScanDensityString(scanDensity);
                    using (var command = sqlConnection.CreateCommand())
                    {
                    
                        // Filters both passes to this table by its object id; for example, SqlId
                        // 245575913 yields " AND [sIdx].[object_id] = 245575913".
                        var indexIdClause = $" AND [sIdx].[object_id] = {table.SqlId}";
                        // Placeholder {0} receives the scan-density keyword, {1} the table filter
                        // and {2} an empty index filter, so every index of the table is returned.
                        command.CommandText = string.Format(SqlQueries.GetIndiciesQueryNew1, scanDensityString, indexIdClause, "");
                        command.CommandTimeout = table.Database.Server.ExecutionTimeout;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                // Column layout shared by both index queries: 3 index id, 4 name,
                                // 5 type byte, 6 size, 7 fill-factor byte, 8 fragmentation, 9 a
                                // flag that is the inverse of Enabled, 10 and 11 fragment and page
                                // counts as longs, 12 to 14 duplicate/droppable/unused flags, 15
                                // original id, 16 page density, 18 padding flag. Nullable numeric
                                // columns become 0, and the long-to-int casts wrap in the default
                                // unchecked context.
                                var index = new Index
                                {
                                    Name = reader.GetString(4),
                                    SqlId = reader.GetInt32(3),
                                    Enabled = !reader.GetBoolean(9),
                                    FillFactor = reader.GetByte(7),
                                    Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8),
                                    IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6),
                                    IndexType = (IndexType)(reader.GetByte(5)),
                                    Table = table,
                                    Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10)),
                                    Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11)),
                                    IsDuplicate = reader.GetBoolean(12),
                                    CanDrop = reader.GetBoolean(13),
                                    IsUnused = reader.GetBoolean(14),
                                    OriginalId =reader.GetInt32(15), 
                                    PageDens= reader.IsDBNull(16) ? 0 : (int)reader.GetDouble(16),
                                    IsPadded = reader.GetBoolean(18),
                                   
                                };

                                // Keeps only the first row seen for each pair of index id and
                                // table id. The Any scan is linear, so the whole listing is
                                // quadratic in the number of indexes.
                                if (!resultList.Any(i => i.SqlId == index.SqlId && i.Table.SqlId == index.Table.SqlId))
                                    resultList.Add(index);
                                // Overwritten on every row, so only the value from the last row
                                // read decides whether the columnstore pass runs.
                                formatVersion = reader.IsDBNull(17) ? "00" : reader.GetString(17);
                            }
                        // With a leading number below 12 (including the default "00"), the
                        // columnstore query is not sent at all and the first-pass list is
                        // returned.
                        if (GetVersionNumber(formatVersion) < 12)
                        {

                            return resultList;
                        }
                        // Reuses the same command object with new text. The first reader has been
                        // disposed by now, which the connection requires before it can run another
                        // command.
                        command.CommandText = string.Format(SqlQueries.GetColumnstoreIndiciesQuery, scanDensityString, indexIdClause, "");
                        command.CommandTimeout = table.Database.Server.ExecutionTimeout;
                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                var index = new Index
                                {
                                    Name = reader.GetString(4),
                                    SqlId = reader.GetInt32(3),
                                    Enabled = !reader.GetBoolean(9),
                                    FillFactor = reader.GetByte(7),
                                    Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8),
                                    IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6),
                                    IndexType = (IndexType)(reader.GetByte(5)),
                                    Table = table,
                                    Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10)),
                                    Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11)),
                                    IsDuplicate = reader.GetBoolean(12),
                                    CanDrop = reader.GetBoolean(13),
                                    IsUnused = reader.GetBoolean(14),
                                    OriginalId = reader.GetInt32(15),
                                    PageDens = reader.IsDBNull(16) ? 0 : (int)reader.GetDouble(16),
                                    IsPadded = reader.GetBoolean(18)
                                };

                                // Because the first pass filled the list, any columnstore row
                                // whose ids match an index already listed is dropped, so
                                // first-pass data wins for that index.
                                if (!resultList.Any(i => i.SqlId == index.SqlId && i.Table.SqlId == index.Table.SqlId))
                                    resultList.Add(index);
                            }
                    }

                }
                return resultList;
            }
            catch(Exception x)
            {
                // Only the exception message is logged, and at Info level. The caller gets
                // whatever indexes were added before the failure, with no signal that the list is
                // incomplete.
                Logger.Info(x.Message);
                return resultList;
            }
        }

        /// <summary>
        /// Runs ReorganizeIndex with {0} index name, {1} schema and {2} table name, then reloads
        /// the index's statistics into the same object.
        /// </summary>
        public async Task ReorganizeIndexAsync(
            Index index, 
            CancellationToken cancellationToken, 
            ScanDensity scanDensity)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(index.Table.Database, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = string.Format(SqlQueries.ReorganizeIndex, index.Name, index.Table.SchemaName, index.Table.Name);
                command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;

                await command.ExecuteNonQueryAsync(cancellationToken);
            }

            // The int returned by RefreshIndexAsync is discarded. A refresh that finds no row
            // leaves the Index with its previous values, and the caller is not told.
            await RefreshIndexAsync(index, cancellationToken, scanDensity);
        }

        /// <summary>
        /// Runs RebuildIndex with maxDop as placeholder {3}. A call with only three arguments binds
        /// here with maxDop 0, not to the bool overload below.
        /// </summary>
        public async Task RebuildIndexAsync(
            Index index, 
            CancellationToken cancellationToken, 
            ScanDensity scanDensity, 
            int maxDop = 0)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(index.Table.Database, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                // Placeholders {0} to {2} are index, schema and table name, matching the other
                // maintenance queries, and {3} takes the degree-of-parallelism number.
                command.CommandText = string.Format(SqlQueries.RebuildIndex, index.Name, index.Table.SchemaName, index.Table.Name, maxDop);
                command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;

                await command.ExecuteNonQueryAsync(cancellationToken);
            }

            await RefreshIndexAsync(index, cancellationToken, scanDensity);
        }

        /// <summary>
        /// Rebuilds using the index's own FillFactor as {3} and "ON" or "OFF" as {4}, chosen from
        /// IsPadded. The bool parameter only selects this overload over the int one.
        /// </summary>
        public async Task RebuildIndexAsync(Index index, CancellationToken cancellationToken, ScanDensity scanDensity, bool setFillFactor)
        {
            string isPadded = String.Empty;

            // IsPadded is mapped to the keyword text the query expects; the String.Empty initial
            // value is always replaced by one of the two branches.
            if (index.IsPadded)
            {
                isPadded = "ON";
            }
            else
            {
                isPadded = "OFF";
            }
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(index.Table.Database, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                // FillFactor is a double on Index, so string.Format writes it with the current
                // culture's number format, for example 90 as "90".
                command.CommandText = string.Format(SqlQueries.RebuildIndexWithFillFactor, index.Name, index.Table.SchemaName, index.Table.Name, index.FillFactor, isPadded);
                command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;

                await command.ExecuteNonQueryAsync(cancellationToken);
            }

            await RefreshIndexAsync(index, cancellationToken, scanDensity);
        }

        /// <summary>
        /// Same as the maxDop rebuild but with the RebuildIndexOnline text; maxDop again defaults
        /// to 0 and fills {3}.
        /// </summary>
        public async Task RebuildIndexAsyncOnline(
            Index index, 
            CancellationToken cancellationToken, 
            ScanDensity scanDensity, 
            int maxDop = 0)
        {

            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(index.Table.Database, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = string.Format(SqlQueries.RebuildIndexOnline, index.Name, index.Table.SchemaName, index.Table.Name, maxDop);
                command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;

                await command.ExecuteNonQueryAsync(cancellationToken);
            }

            await RefreshIndexAsync(index, cancellationToken, scanDensity);
        }


        /// <summary>
        /// Online version of the fill-factor rebuild. It uses the same {3} fill factor and {4}
        /// "ON"/"OFF" padding mapping, and again the bool only picks the overload.
        /// </summary>
        public async Task RebuildIndexAsyncOnline(Index index, CancellationToken cancellationToken, ScanDensity scanDensity, bool fillFactor)
        {
            string isPadded = String.Empty;

            if (index.IsPadded)
            {
                isPadded = "ON";
            }
            else
            {
                isPadded = "OFF";
            }
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(index.Table.Database, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = string.Format(SqlQueries.RebuildIndexWithFillFactorOnline, index.Name, index.Table.SchemaName, index.Table.Name, index.FillFactor, isPadded);
                command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;

                await command.ExecuteNonQueryAsync(cancellationToken);
            }

            await RefreshIndexAsync(index, cancellationToken, scanDensity);
        }

        /// <summary>
        /// Runs DeleteDuplicateQuery for this index by name, schema and table, then refreshes the
        /// Index. The refresh result is discarded, as in the other maintenance calls.
        /// </summary>
        public async Task DeleteDuplicateAsync(
            Index index, 
            CancellationToken cancellationToken, 
            ScanDensity scanDensity)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(index.Table.Database, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = string.Format(SqlQueries.DeleteDuplicateQuery, index.Name, index.Table.SchemaName, index.Table.Name);
                command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;

                await command.ExecuteNonQueryAsync(cancellationToken);
            }

            await RefreshIndexAsync(index, cancellationToken, scanDensity);
        }

        /// <summary>
        /// Copies the DataSource and ServerVersion reported by an opened master connection into
        /// server.Name and server.Version. GetTransactionLogUsageAsync compares targets against
        /// server.Name.
        /// </summary>
        public async Task RefreshServerAsync(Server server, CancellationToken cancellationToken)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            {
                server.Name = sqlConnection.DataSource;
                server.Version = sqlConnection.ServerVersion;
            }
        }

        /// <summary>
        /// Reloads one index's statistics into the given instance. It returns 0 when at least one
        /// row was copied and 1 otherwise, including when an exception is caught before any copy.
        /// </summary>
        public async Task<int> RefreshIndexAsync(Index index, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            // Starts at 1 and becomes 0 only after a row is copied, so a failure after a
            // successful copy still returns 0.
            int ret = 1;
            try
            {
                var formatVersion = "00";

                using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(index.Table.Database, cancellationToken))
                {
                    var scanDensityString = GetScanDensityString(scanDensity);
                    using (var command = sqlConnection.CreateCommand())
                    {
                        // Filters to this table and index. The ORDER BY in {2} puts the row with
                        // the highest AvgPctFrag first, and only that first row is read below.
                        command.CommandText = string.Format(SqlQueries.GetIndiciesQueryNew1, scanDensityString, $" AND [sIdx].[object_id] = {index.Table.SqlId}",
                            $" AND [sIdx].[index_id] = {index.SqlId}" + $" ORDER BY AvgPctFrag DESC ");
                        command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        {
                            // A single Read takes the first row only. Name, SqlId and the other
                            // columns overwrite the caller's object in place, so every holder of
                            // this reference sees the new values.
                            if (reader.Read())
                            {
                                index.Name = reader.GetString(4);
                                index.SqlId = reader.GetInt32(3);
                                index.Enabled = !reader.GetBoolean(9);
                                index.FillFactor = reader.GetByte(7);
                                index.Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8);
                                index.IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6);
                                index.IndexType = (IndexType)(reader.GetByte(5));
                                index.Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10));
                                index.Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11));
                                index.IsDuplicate = reader.GetBoolean(12);
                                index.CanDrop = reader.GetBoolean(13);
                                index.IsUnused = reader.GetBoolean(14);
                                index.OriginalId = reader.GetInt32(15);
                                index.PageDens = reader.IsDBNull(16) ? 0 : (int)reader.GetDouble(16);
                                index.IsPadded = reader.GetBoolean(18);
                                ret = 0;
                            }
                            // Runs after the if, so when no row was returned the reader has no
                            // current row and this read throws. The catch then returns 1 without
                            // trying the columnstore pass.
                            formatVersion = reader.IsDBNull(17) ? "00" : reader.GetString(17);
                        }
                        // Below 12, the first-pass data stands and ret reflects whether a row was
                        // found.
                        if (GetVersionNumber(formatVersion) < 12)
                            return ret;
                        // This query filters by table and index, so only rows of this index are
                        // copied onto the instance.
                        command.CommandText = string.Format(SqlQueries.GetColumnstoreIndiciesQuery, scanDensityString, $" AND [sIdx].[object_id] = {index.Table.SqlId}", $" AND [sIdx].[index_id] = {index.SqlId}");
                        command.CommandTimeout = index.Table.Database.Server.ExecutionTimeout;
                        // Every matching columnstore row overwrites the same fields in turn, so
                        // when several rows come back, the last one read wins.
                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                index.Name = reader.GetString(4);
                                index.SqlId = reader.GetInt32(3);
                                index.Enabled = !reader.GetBoolean(9);
                                index.FillFactor = reader.GetByte(7);
                                index.Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8);
                                index.IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6);
                                index.IndexType = (IndexType)(reader.GetByte(5));
                                index.Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10));
                                index.Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11));
                                index.IsDuplicate = reader.GetBoolean(12);
                                index.CanDrop = reader.GetBoolean(13);
                                index.IsUnused = reader.GetBoolean(14);
                                index.OriginalId = reader.GetInt32(15);
                                index.PageDens= reader.IsDBNull(16) ? 0 : (int)reader.GetDouble(16);
                                index.IsPadded = reader.GetBoolean(18);
                                ret = 0;
                            }
                    }
                }

                return ret;
            }
            catch (Exception x)
            {
                // Logs the message only and returns the current ret, which may be 0 or 1 depending
                // on how far the copy got.
                Logger.Info(x.Message);
                return ret;
            }
        }

        /// <summary>
        /// Lists every index in one database, building Table objects from the rows as it goes. It
        /// uses the same two-pass, version-gated flow and per-pair dedup as ListIndiciesAsync, and
        /// returns a partial list on error.
        /// </summary>
        public async Task<List<Index>> GetDatabaseChildEntitiesAsync(
            Database database, 
            CancellationToken cancellationToken,
            ScanDensity scanDensity)
        {
            var resultList = new List<Index>();

            try
            {
               
                
                using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(database, cancellationToken))
                {
                    var scanDensityString = GetScanDensityString(scanDensity);
                    using (var command = sqlConnection.CreateCommand())
                    {
                        var formatVersion = "00";

                        // Both filter placeholders are empty, so the query covers all tables of
                        // the database in a single round trip.
                        command.CommandText = string.Format(SqlQueries.GetIndiciesQueryNew1, scanDensityString, "", "");
                        command.CommandTimeout = database.Server.ExecutionTimeout;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                // Looks for a Table already attached to an index in the list, so
                                // indexes of the same table share one Table instance. Tables only
                                // reach the list through added indexes.
                                var tableSqlId = reader.GetInt32(2);
                                var table = resultList
                                                .Select(x => x.Table)
                                                .FirstOrDefault(t => t.SqlId == tableSqlId);

                                // A new Table takes its schema, name and id from columns 0, 1 and
                                // 2 of the current row and is tied to this database and its Id.
                                if (table == null)
                                {
                                    table = new Table
                                    {
                                        Database = database,
                                        DatabaseId =database.Id,
                                        SchemaName = reader.GetString(0),
                                        Name = reader.GetString(1),
                                        SqlId = tableSqlId
                                    };
                                }

                                var index = new Index
                                {
                                    Table = table,
                                    SqlId = reader.GetInt32(3),
                                    Name = reader.GetString(4),
                                    IndexType = (IndexType)(reader.GetByte(5)),
                                    IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6),
                                    Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8),
                                    Enabled = !reader.GetBoolean(9),
                                    FillFactor = (double)reader.GetByte(7),
                                    Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10)),
                                    Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11)),
                                    IsDuplicate = reader.GetBoolean(12),
                                    CanDrop = reader.GetBoolean(13),
                                    IsUnused = reader.GetBoolean(14),
                                    OriginalId = reader.GetInt32(15),
                                    PageDens = reader.IsDBNull(16) ? 0 : (int)reader.GetDouble(16),
                                    IsPadded =  reader.GetBoolean(18),
                                   
                                };

                                // The same dedup as in ListIndiciesAsync. If a row is skipped, the
                                // Table created for it is not kept anywhere.
                                if (!resultList.Any(i => i.SqlId == index.SqlId && i.Table.SqlId == index.Table.SqlId))
                                    resultList.Add(index);

                                // As in the other listers, the version string of the last row
                                // decides the second pass; an empty database leaves "00" and
                                // returns after the first query.
                                formatVersion = reader.IsDBNull(17) ? "00" : reader.GetString(17);
                            }
                        if (GetVersionNumber(formatVersion) < 12)
                        {

                            return resultList;
                        }
                        // Second pass, also without filters. Its rows reuse Table objects created
                        // in the first pass through the lookup below.
                        command.CommandText = string.Format(SqlQueries.GetColumnstoreIndiciesQuery, scanDensityString, "", "");
                        command.CommandTimeout = database.Server.ExecutionTimeout;
                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                var tableSqlId = reader.GetInt32(2);
                                var table = resultList
                                                 .Select(x => x.Table)
                                                 .FirstOrDefault(t => t.SqlId == tableSqlId);

                                if (table == null)
                                {
                                    table = new Table
                                    {
                                        Database = database,
                                        DatabaseId = database.Id,
                                        SchemaName = reader.GetString(0),
                                        Name = reader.GetString(1),
                                        SqlId = tableSqlId
                                    };
                                }

                                var index = new Index
                                {
                                    Table = table,
                                    SqlId = reader.GetInt32(3),
                                    Name = reader.GetString(4),
                                    IndexType = (IndexType)(reader.GetByte(5)),
                                    IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6),
                                    Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8),
                                    Enabled = !reader.GetBoolean(9),
                                    FillFactor = (double)reader.GetByte(7),
                                    Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10)),
                                    Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11)),
                                    IsDuplicate = reader.GetBoolean(12),
                                    CanDrop = reader.GetBoolean(13),
                                    IsUnused = reader.GetBoolean(14),
                                    OriginalId = reader.GetInt32(15),
                                    PageDens = reader.IsDBNull(16) ? 0 : (int)reader.GetDouble(16),
                                    IsPadded = reader.GetBoolean(18),

                                };

                                // Columnstore rows for index/table pairs already listed are
                                // dropped, so first-pass values win.
                                if (!resultList.Any(i => i.SqlId == index.SqlId && i.Table.SqlId == index.Table.SqlId))
                                    resultList.Add(index);
                            }
                    }
                }
                return resultList;
            }
            catch (Exception x)
            {
                // A failure in one database yields a partial or empty list rather than an
                // exception. FindIndiciesOnServerAsync relies on this to continue with the other
                // databases.
                Logger.Info(x.Message);
                return resultList;
            }
} 

        /// <summary>
        /// Maps each row of GetDuplicateIndexesQuery to an Index flagged as a droppable, used
        /// duplicate, with column 5 as the id of the index it duplicates. It has no try/catch and
        /// no dedup, so repeated rows give repeated entries.
        /// </summary>
        public async Task<List<Index>> GetDuplicates(Database database, ScanDensity scanDensity, CancellationToken cancellationToken)
        {
            var indices = new List<Index>();

            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(database, cancellationToken))
            {
                string scanDensityString = GetScanDensityString(scanDensity);

                var command = sqlConnection.CreateCommand();
                command.CommandText = SqlQueries.GetDuplicateIndexesQuery;
                command.CommandTimeout = database.Server.ExecutionTimeout;

                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                    while (reader.Read())
                    {
                        var tableSqlId = reader.GetInt32(2);
                        // Reuses a Table already attached to an earlier duplicate with the same
                        // table id, otherwise builds one from columns 0 to 2.
                        var table = indices.Select(x => x.Table).FirstOrDefault(t => t.SqlId == tableSqlId) ??
                                    new Table
                                    {
                                        Database = database,
                                        DatabaseId = database.Id,
                                        SchemaName = reader.GetString(0),
                                        Name = reader.GetString(1),
                                        SqlId = tableSqlId
                                    };

                        // Only identity fields and the three flags are set; size, fragmentation
                        // and the other statistics keep their default values on these objects.
                        var index = new Index
                        {
                            Table = table,
                            SqlId = reader.GetInt32(3),
                            Name = reader.GetString(4),
                            IsDuplicate = true,
                            CanDrop = true,
                            IsUnused = false,
                            OriginalId = reader.GetInt32(5)
                        };

                        indices.Add(index);
                    }
            }

            return indices;
        }

        /// <summary>
        /// With a DatabaseSqlId, the search is narrowed to that database and optionally a table and
        /// index. Without one, every database on the server is scanned and the table and index ids
        /// are not used.
        /// </summary>
        public async Task<List<Index>> GetIndiciesListByIndexIdAsync(
            Server server, 
            IndexId indexId, 
            CancellationToken cancellationToken,
            bool listSystemDatabases, 
            ScanDensity scanDensity)
        {
            return indexId.DatabaseSqlId.HasValue
                    ? await FindIndiciesAsync(server, indexId, cancellationToken, scanDensity)
                    : await FindIndiciesOnServerAsync(server, cancellationToken, listSystemDatabases, scanDensity);
        }

        /// <summary>
        /// Reads the single row of GetEnviromentResourcesQuery on the master database and turns six
        /// numeric columns into whole-number resource figures.
        /// </summary>
        public async Task<EnvironmentResources> GetEnviromentResourcesAsync(Server server, CancellationToken cancellationToken)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = SqlQueries.GetEnviromentResourcesQuery;
                command.CommandTimeout = server.ExecutionTimeout;

                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    // The result of ReadAsync is not checked; if the query returns no row, the
                    // column reads below throw InvalidOperationException.
                    await reader.ReadAsync(cancellationToken);

                    // Each column is read as a double and truncated toward zero by the int cast,
                    // with NULL becoming 0; for example, 73.9 becomes 73.
                    return new EnvironmentResources
                    {
                        ProcessorLoad = reader.IsDBNull(0) ? 0 : (int)reader.GetDouble(0),
                        MemoryUsage = reader.IsDBNull(1) ? 0 : (int)reader.GetDouble(1),
                        HardDiskUsage = reader.IsDBNull(2) ? 0 : (int)reader.GetDouble(2),
                        ActiveJobCount = reader.IsDBNull(3) ? 0 : (int)reader.GetDouble(3),
                        ActiveTransactionCount = reader.IsDBNull(4) ? 0 : (int)reader.GetDouble(4),
                        MemoryTotal = reader.IsDBNull(5) ? 0 : (int)reader.GetDouble(5)
                    };
                }
            }
        }

        /// <summary>
        /// Runs GetPageDensityQuery once per policy target, with {0} database id, {1} table id and
        /// {2} index id, on one master connection. It returns the largest value, or 0 when there
        /// are no targets.
        /// </summary>
        public async Task<int> GetPageDensityAsync(
            Server server, 
            Policy policy, 
            CancellationToken cancellationToken)
        {
            int maxPageDensity = 0;

            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            {
                foreach (PolicyTarget policyTarget in policy.Targets)
                {
                    // A fresh command is created and disposed for each target, but all targets
                    // share the connection opened above.
                    using (var command = sqlConnection.CreateCommand())
                    {
                        command.CommandText = string.Format(SqlQueries.GetPageDensityQuery, policyTarget.DatabaseSqlId,
                            policyTarget.TableSqlId, policyTarget.IndexSqlId);
                        command.CommandTimeout = server.ExecutionTimeout;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        {
                            await reader.ReadAsync(cancellationToken);

                            // NULL counts as 0, and values are truncated before comparison. For
                            // example, 62.4, 88.9 and NULL compare as 62, 88 and 0, giving 88.
                            if (maxPageDensity < (reader.IsDBNull(0) ? 0 : (int) reader.GetDouble(0)))
                            {
                                maxPageDensity = reader.IsDBNull(0) ? 0 : (int) reader.GetDouble(0);
                            }
                        }
                    }
                }

                return maxPageDensity;
            }
        }

        /// <summary>
        /// Returns the highest log usage among the databases that this server's policy targets use,
        /// truncated to an int, or 0 when none match.
        /// </summary>
        public async Task<int> GetTransactionLogUsageAsync(
            Server server, 
            Policy policy,
            CancellationToken cancellationToken)
        {
            int maxTransactionLogUsage = 0;

            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            {
                // Collects distinct database ids for targets whose ServerName equals server.Name,
                // so each database is queried once. A null id counts as a single entry too.
                var db=new List<int?>();
                foreach(var target in policy.Targets)
                {
                    if (!db.Contains(target.DatabaseSqlId) && target.ServerName==server.Name)
                        db.Add(target.DatabaseSqlId);
                }
                // One query per distinct database, all on the master connection. A null id is
                // written by string.Format as an empty string.
                foreach (var dbId in db)
                {
                    using (var command = sqlConnection.CreateCommand())
                    {
                        command.CommandText = string.Format(SqlQueries.GetTransactionLogUsageQuery, dbId);
                        command.CommandTimeout = server.ExecutionTimeout;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        {
                            await reader.ReadAsync(cancellationToken);

                            if (maxTransactionLogUsage < (reader.IsDBNull(0) ? 0 : (int) reader.GetDouble(0)))
                            {
                                maxTransactionLogUsage = reader.IsDBNull(0) ? 0 : (int) reader.GetDouble(0);
                            }
                        }
                    }
                }

                return maxTransactionLogUsage;
            }
        }

        /// <summary>
        /// Same maximum-of-log-usage loop as GetTransactionLogUsageAsync, but over ids the caller
        /// provides, with no server filter and no dedup, so a repeated id runs the query again.
        /// </summary>
        public async Task<int> GetTransLogUsageAsync(Server server, List<int?> dataBasesId, CancellationToken cancellationToken)
        {
            int maxTransactionLogUsage = 0;

            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            {
                // An empty list gives 0 without running any command; the connection is still
                // opened.
                foreach (var dbId in dataBasesId)
                {
                    using (var command = sqlConnection.CreateCommand())
                    {
                        command.CommandText = string.Format(SqlQueries.GetTransactionLogUsageQuery, dbId);
                        command.CommandTimeout = server.ExecutionTimeout;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        {
                            await reader.ReadAsync(cancellationToken);

                            if (maxTransactionLogUsage < (reader.IsDBNull(0) ? 0 : (int)reader.GetDouble(0)))
                            {
                                maxTransactionLogUsage = reader.IsDBNull(0) ? 0 : (int)reader.GetDouble(0);
                            }
                        }
                    }
                }

            }

            return maxTransactionLogUsage;
        }

        /// <summary>
        /// Reads the progress of the given process id from GetPercentOperationCompleteQuery and
        /// returns null when no row comes back.
        /// </summary>
        public async Task<double?> GetPercentOperationCompleteAsync(
            Server server, 
            int processId, 
            CancellationToken cancellationToken)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = string.Format(SqlQueries.GetPercentOperationCompleteQuery, processId);
                command.CommandTimeout = server.ExecutionTimeout;

                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    // The column must be SQL real. A NULL value makes SqlSingle.Value throw
                    // SqlNullValueException instead of returning null. Widening to double can show
                    // extra digits, for example 33.3 becomes about 33.2999992.
                    if (reader.Read())
                        return reader.GetSqlSingle(0).Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the number from GetProcessIdQuery, read as a smallint and widened to int.
        /// </summary>
        public async Task<int> GetProcessIdAsync(Server server, CancellationToken cancellationToken)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = SqlQueries.GetProcessIdQuery;
                command.CommandTimeout = server.ExecutionTimeout;

                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    // The result of Read is not checked; with no row, GetInt16 throws
                    // InvalidOperationException, and a column that is not smallint throws
                    // InvalidCastException.
                    reader.Read();

                    return reader.GetInt16(0);
                }
            }
        }

        /// <summary>
        /// Checks that the database, and the table and index when their ids are present, still
        /// exist. The database is looked up by id on the master connection first.
        /// </summary>
        public async Task<bool> CheckIndexIdParentAsync(Server server, IndexId indexId, CancellationToken cancellationToken)
        {
            var database = new Database
            {
                Name = await GetDatabaseNameAsync(server, indexId, cancellationToken),
                Server = server
            };

            // A null or empty name means the database id was not found, and the check ends as
            // false without opening a database connection.
            if (string.IsNullOrEmpty(database.Name))
                return false;

            // With only a database id, finding the name is enough and the method returns true at
            // the end.
            if (indexId.TableSqlId.HasValue)
            {
                // CheckIndexById takes the index id as {0} and the table id as {1}. Without an
                // index id, only the table is checked, through CheckTableById.
                var commandText = indexId.IndexSqlId.HasValue
                    ? string.Format(SqlQueries.CheckIndexById, indexId.IndexSqlId, indexId.TableSqlId)
                    : string.Format(SqlQueries.CheckTableById, indexId.TableSqlId);

                using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(database, cancellationToken))
                using (var command = sqlConnection.CreateCommand())
                {
                    command.CommandText = commandText;
                    command.CommandTimeout = server.ExecutionTimeout;

                    // True when the check query returns at least one row; its columns are not
                    // read.
                    using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        return reader.Read();
                }
            }

            return true;
        }

        /// <summary>
        /// Collects missing-index suggestions from every non-system database. Each row becomes a
        /// MissingIndex with the database name, schema, table, script, seek and scan counts and
        /// impact.
        /// </summary>
        public async Task<List<MissingIndex>> GetMissingIndexes(Server server, CancellationToken cancellationToken)
        {
            var missingIndex = new List<MissingIndex>();

            // System databases are excluded by passing false. The databases are queried one after
            // another, and an exception in any of them ends the whole call with nothing returned.
            var databases = await ListDatabasesAsync(server, false, cancellationToken);
            foreach (var database in databases)
            {
                using (var sqlConnection =
                    await m_sqlConnectionFactory.OpenAsync(database, cancellationToken))
                    using (var command = sqlConnection.CreateCommand())
                    {
                    
                    // string.Format with no arguments still parses the text for braces, and an
                    // unescaped {0} in the query would throw FormatException.
                    command.CommandText = string.Format(SqlQueries.MissingIndexQuery);
                        command.CommandTimeout = server.ExecutionTimeout;
                        command.Prepare();

                        // Seeks and scans are read as longs and impact as a double. A NULL in any
                        // of columns 0 to 5 throws.
                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                var schema = reader.GetString(0);
                                var table = reader.GetString(1);
                                var script = reader.GetString(2);
                                var seeks = reader.GetInt64(3);
                                var scans = reader.GetInt64(4);
                                var impact = reader.GetDouble(5);

                                var index = new MissingIndex
                                {
                                    Database = database.Name,
                                    Schema = schema,
                                    Table = table,
                                    Script = script,
                                    Seeks = seeks,
                                    Scans = scans,
                                    Impact = impact
                                };

                                missingIndex.Add(index);
                            }
                    }
            }

            return missingIndex;
        }

        /// <summary>
        /// Splits a script into batches at GO lines and runs each batch in turn on the master
        /// database connection. It always returns 0, and the first failing batch throws with later
        /// batches not run.
        /// </summary>
        public async Task<int> ExecuteScript(Server server, string script, CancellationToken cancellationToken)
        {
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandTimeout = server.ExecutionTimeout;

                // Split tries the separators in array order at each position, so the longer one
                // consumes the CRLF after GO. For example, "A\r\nGO\r\nB\r\nGO" splits into "A"
                // and "B"; with the order reversed, "B" would begin with "\r\n".
                var separators = new[]{ "\r\nGO\r\n", "\r\nGO" };
                // RemoveEmptyEntries drops the empty pieces that appear between adjacent
                // separators or at the ends; a GO on the very first line has no CRLF before it and
                // does not split.
                var splittedScript = script.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                foreach (var scriptPart in splittedScript)
                {
                    if (!string.IsNullOrEmpty(scriptPart))
                    {
                        command.CommandText = scriptPart;
                        // The command object and its timeout are reused for each batch, and each
                        // batch runs to completion before the next one starts.
                        command.ExecuteNonQuery();
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the number of rows LockedObjectsQuery produces in the given database; no column
        /// is read.
        /// </summary>
        public async Task<int> GetDatabaseLocks(Database database, CancellationToken cancellationToken)
        {
            int lockedObjectsCount = 0;
            using (var sqlConnection =
                await m_sqlConnectionFactory.OpenAsync(database, cancellationToken))
                using (var command = sqlConnection.CreateCommand())
                {
                    command.CommandText = SqlQueries.LockedObjectsQuery;
                    command.CommandTimeout = database.Server.ExecutionTimeout;

                    using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        while (reader.Read())
                        {
                            lockedObjectsCount++;
                        }
                }
            return lockedObjectsCount;
        }

        /// <summary>
        /// Lists databases with the given system flag and gathers the indexes of each one in
        /// sequence. A database that fails contributes an empty or partial list, because
        /// GetDatabaseChildEntitiesAsync logs and swallows its errors.
        /// </summary>
        private async Task<List<Index>> FindIndiciesOnServerAsync(
            Server server, 
            CancellationToken cancellationToken, 
            bool listSystemDatabases, 
            ScanDensity scanDensity)
        {
            var databases = await ListDatabasesAsync(server, listSystemDatabases, cancellationToken);
            var childList = new List<Index>();

            // Each database's indexes are appended as a block, so the result is grouped by
            // database in the order ListDatabasesAsync returned them.
            foreach (Database db in databases)
                childList.AddRange(await GetDatabaseChildEntitiesAsync(db, cancellationToken, scanDensity));
            
            return childList;
        }

        /// <summary>
        /// Lists indexes in one database, optionally narrowed to a table and an index, using the
        /// same two-pass, version-gated, deduplicated flow as the other listers. The caller must
        /// ensure DatabaseSqlId has a value.
        /// </summary>
        private async Task<List<Index>> FindIndiciesAsync(
            Server server, 
            IndexId indexId, 
            CancellationToken cancellationToken,
            ScanDensity scanDensity)
        {
            var resultList = new List<Index>();
            try
            {
                var scanDensityString = GetScanDensityString(scanDensity);

                // .Value throws if DatabaseSqlId is null; GetIndiciesListByIndexIdAsync only
                // routes here when it has a value.
                var database = new Database {SqlId = indexId.DatabaseSqlId.Value, Server = server, ServerId = server.Id};
                // The name comes from the master database by id. A missing name is stored as null,
                // and the OpenAsync call below then decides what happens.
                database.Name = await GetDatabaseNameAsync(server, indexId, cancellationToken);

                var tableFilter = "";
                var indexFilter = "";
                // The index filter is only built when a table id is present, so an IndexSqlId
                // given without a TableSqlId is ignored. For example, table 245575913 with index 2
                // adds both " AND [sIdx].[object_id] = 245575913" and " AND [sIdx].[index_id] =
                // 2".
                if (indexId.TableSqlId != null)
                {
                    tableFilter = $" AND [sIdx].[object_id] = {indexId.TableSqlId.Value}";

                    if (indexId.IndexSqlId != null)
                        indexFilter = $" AND [sIdx].[index_id] = {indexId.IndexSqlId.Value}";
                }

                // Stays "00" when no rows match, which skips the columnstore pass.
                var formatVersion = "00";

                using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(database, cancellationToken))
                {
                    using (var command = sqlConnection.CreateCommand())
                    {
                        command.CommandText =
                            string.Format(SqlQueries.GetIndiciesQueryNew1, scanDensityString, tableFilter, indexFilter);
                        command.CommandTimeout = server.ExecutionTimeout;
                        // Prepare runs before execution. The command has no parameters, and the
                        // filter values are already part of the text.
                        command.Prepare();

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                var tableSqlId = reader.GetInt32(2);
                                // Reuses a Table already attached to a listed index with the same
                                // table id, so indexes of one table share a Table object.
                                var table = resultList
                                                .Select(x => x.Table)
                                                .FirstOrDefault(t => t.SqlId == tableSqlId) ??
                                            new Table
                                            {
                                                Database = database,
                                                DatabaseId =database.Id,
                                                SchemaName = reader.GetString(0),
                                                Name = reader.GetString(1),
                                                SqlId = tableSqlId
                                            };

                                var index = new Index
                                {
                                    Table = table,
                                    SqlId = reader.GetInt32(3),
                                    Name = reader.GetString(4),
                                    IndexType = (IndexType) (reader.GetByte(5)),
                                    IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6),
                                    FillFactor = (double)reader.GetByte(7),
                                    Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8),
                                    Enabled = !reader.GetBoolean(9),
                                    Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10)),
                                    Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11)),
                                    IsDuplicate = reader.GetBoolean(12),
                                    CanDrop = reader.GetBoolean(13),
                                    IsUnused = reader.GetBoolean(14),
                                    OriginalId = reader.GetInt32(15),
                                    PageDens = reader.IsDBNull(16) ? 0 : (int) reader.GetDouble(16),
                                    IsPadded = reader.GetBoolean(18),
                                   
                                };

                                if (!resultList.Any(i => i.SqlId == index.SqlId && i.Table.SqlId == index.Table.SqlId))
                                    resultList.Add(index);

                                formatVersion = reader.IsDBNull(17) ? "00" : reader.GetString(17);
                            }
                        // The leading number of the last row's version string decides whether the
                        // columnstore query runs. Below 12, the first-pass list is final.
                        if (GetVersionNumber(formatVersion) < 12)
                        {

                                return resultList;
                        }

                            // The same table and index filters are applied to the columnstore
                            // query, so both passes cover the same scope.
                            command.CommandText = string.Format(SqlQueries.GetColumnstoreIndiciesQuery, scanDensityString, tableFilter, indexFilter);
                        command.CommandTimeout = server.ExecutionTimeout;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            while (reader.Read())
                            {
                                var tableSqlId = reader.GetInt32(2);
                                var table = resultList
                                                .Select(x => x.Table)
                                                .FirstOrDefault(t => t.SqlId == tableSqlId) ??
                                            new Table
                                            {
                                                Database = database,
                                                DatabaseId = database.Id,
                                                SchemaName = reader.GetString(0),
                                                Name = reader.GetString(1),
                                                SqlId = tableSqlId
                                            };

                                var index = new Index
                                {
                                    Table = table,
                                    SqlId = reader.GetInt32(3),
                                    Name = reader.GetString(4),
                                    IndexType = (IndexType)(reader.GetByte(5)),
                                    IndexSize = reader.IsDBNull(6) ? 0 : reader.GetDouble(6),
                                    FillFactor = (double)reader.GetByte(7),
                                    Fragmentation = reader.IsDBNull(8) ? 0 : reader.GetDouble(8),
                                    Enabled = !reader.GetBoolean(9),
                                    Fragments = reader.IsDBNull(10) ? 0 : (int)(reader.GetInt64(10)),
                                    Pages = reader.IsDBNull(11) ? 0 : (int)(reader.GetInt64(11)),
                                    IsDuplicate = reader.GetBoolean(12),
                                    CanDrop = reader.GetBoolean(13),
                                    IsUnused = reader.GetBoolean(14),
                                    OriginalId = reader.GetInt32(15),
                                    PageDens = reader.IsDBNull(16) ? 0 : (int)reader.GetDouble(16),
                                    IsPadded = reader.GetBoolean(18),

                                };

                                // Columnstore rows whose index id and table id are already listed
                                // from the first pass are skipped.
                                if (!resultList.Any(i => i.SqlId == index.SqlId && i.Table.SqlId == index.Table.SqlId))
                                    resultList.Add(index);
                            }
                    }
                }

                return resultList;
            }
            catch (Exception exception)
            {
                // Logs only the message and returns the indexes gathered so far.
                Logger.Info(exception.Message);
                return resultList;
            }


        }


        /// <summary>
        /// Maps the enum to the keyword placed in {0} of the index queries. Any value other than
        /// the three handled gives an empty string.
        /// </summary>
        private string GetScanDensityString(ScanDensity scanDensity)
        {
                string scanDensityString = "";
                switch (scanDensity)
                {
                    case ScanDensity.Detailed:
                        scanDensityString = "DETAILED";
                        break;

                    case ScanDensity.Limited:
                        scanDensityString = "LIMITED";
                        break;

                    case ScanDensity.Sampled:
                        scanDensityString = "SAMPLED";
                        break;
                }

                return scanDensityString;
           
        }

        /// <summary>
        /// Looks up a database name by id through a parameterised query on the master database, and
        /// returns null when there is no row.
        /// </summary>
        private async Task<string> GetDatabaseNameAsync(Server server, IndexId indexId, CancellationToken cancellationToken)
        {
            string result = null;
            using (var sqlConnection = await m_sqlConnectionFactory.OpenAsync(server.MasterDatabase, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.CommandText = SqlQueries.GetDatabaseNameQuery;
                command.CommandTimeout = server.ExecutionTimeout;
                // Unlike the other queries here, the id is passed as a parameter instead of being
                // formatted into the text.
                command.Parameters.AddWithValue("@databaseId", indexId.DatabaseSqlId);

                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    // The result of Read is ignored. With no row, GetString throws
                    // InvalidOperationException, which the empty catch below turns into a null
                    // result.
                    reader.Read();
                    try
                    {
                        // Only InvalidOperationException is caught. A NULL name raises
                        // SqlNullValueException, which is not caught and reaches the caller.
                        result = reader.GetString(0);
                    }
                    catch (InvalidOperationException) { }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true whatever the server is; it reads no connection or server data.
        /// </summary>
        public bool IsAzure()
        {
            return true;
        }
    }
}
