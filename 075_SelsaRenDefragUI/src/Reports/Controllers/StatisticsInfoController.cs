/*
 * Builds the statistics summary report for one node of a server, database, table and index
 * hierarchy. It loads the indexes in scope, asks a stored procedure for time-bucketed fragment,
 * page density, size and fragmentation series, and fills summary grid rows and a ratio series from
 * per-type counts or sizes. CreateModelAsync first calls CreateList, which stores the indexes in
 * the indices field and returns them; that one array then drives the statistics filter and every
 * count and name below. FixUserRange turns the user's range into the bounds and bucket unit that
 * GetGroupIndexes receives. Sizes above 1024 are divided by 1024 and the unit switched to
 * megabytes, and CreateReport later copies that unit into the report, so it relies on the model
 * already built.
 */
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Data;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;
using SelsaRen.Defrag.UI.Services;
using SelsaRen.Defrag.UI.ViewModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    /// <summary>
    /// Controller for the statistics info report, binding the report model, its control and the
    /// printable report through the generic base; ObjectInfo, passed to the base, supplies the Type
    /// that picks the scope and the Id of the chosen object.
    /// </summary>
    class StatisticsInfoController : StatisticsControllerBase<StatisticsInfoReportModel,StatisticsInfoControl,StatisticsInfoReport>
    {
        /// <summary>
        /// Indexes loaded by the latest CreateList call; each typed branch of CreateList overwrites
        /// it, and its default branch returns it unchanged.
        /// </summary>
        private IndexViewModel[] indices;
        public StatisticsInfoController(SqlObjectInfo objectInfo) : base(objectInfo) { }

        /// <summary>
        /// Works in a fixed order: indexes in scope, then the time series for those with statistics
        /// in range, then per-type summary figures, then unit scaling. userRange is used twice,
        /// once through GetTimeRangeAsync to decide which indexes have data, and once through
        /// FixUserRange for the bounds and bucket unit sent to the stored procedure.
        /// </summary>
        protected override async Task<StatisticsInfoReportModel> CreateModelAsync(DateTimeOffsetRange userRange, CancellationToken cancellationToken)
        {
            // CreateList opens and disposes its own context before the one below is created, so
            // the two never share a context.
            var ind = await CreateList();
            var model = new StatisticsInfoReportModel(ind);

            using (var db = DataContextFactory.Create())
            {
                // Deferred projection; EF turns Contains over this local sequence into an IN list
                // of ids when the statistics query runs.
                var selectedIndices = ind.Select(x => x.Id);
                var statistics = db.IndexStatisticsEntries.Where(i => selectedIndices.Contains(i.IndexId));
                // The base method settles the effective range from the entries' DateTime values
                // and the user's choice; the next statement keeps only entries inside it,
                // inclusive at both ends.
                var range = await GetTimeRangeAsync(statistics, x => x.DateTime, userRange, cancellationToken);
                //filter result by range
                statistics = statistics.Where(x => x.DateTime >= range.From && x.DateTime <= range.To);
                ((IObjectContextAdapter)db).ObjectContext.CommandTimeout = 500;
                // The stored procedure's bounds come from here, not from range: a user range from
                // 10:00 to 10:00 becomes 09:00 to 10:00 with unit MINUTE.
                var modelRange = FixUserRange(userRange);
                // ToArray runs the filtered query now, under the 500-second command timeout set
                // just above, and pulls one IndexId per entry; Distinct then drops the repeats in
                // memory.
                var distinctSelectedIndices = statistics.Select(i => i.IndexId).ToArray().Distinct();
                // Ids are joined into one comma-separated parameter: entries for indexes 3, 7 and
                // 7 give "3,7". Only indexes with entries inside range are sent, so an index in
                // ind with no statistics in range adds nothing to the series.
                var selectedIds = string.Join(",", distinctSelectedIndices);


                // GetGroupIndexes takes the bounds, the bucket unit and the id list and returns
                // rows that EF maps onto IndexGroup by column name, each carrying an
                // interval_start and the four metrics; the token cancels the read.
                var query = await ((DataContext) db).Database.SqlQuery<IndexGroup>("EXEC GetGroupIndexes @start, @end, @unitval, @ids",
                                                                                   new SqlParameter("@start", modelRange.From),
                                                                                   new SqlParameter("@end", modelRange.To),
                                                                                   new SqlParameter("@unitval", modelRange.Unit),
                                                                                   new SqlParameter("@ids", selectedIds)).ToListAsync(cancellationToken);

                // All four series are split out of the same rows, so they share the same
                // interval_start points in the same order; SizeStatistics is scaled in place
                // further down.
                model.FragmentsStatistics = query.Select(x => new StatisticsEntryModel { DateTime = x.interval_start, Value = x.Fragments }).ToArray();
                model.PageDensityStatistics = query.Select(x => new StatisticsEntryModel { DateTime = x.interval_start, Value = x.PageDensity }).ToArray();
                model.SizeStatistics = query.Select(x => new StatisticsEntryModel { DateTime = x.interval_start, Value = x.SpaceUsage }).ToArray();
                model.FragmentationStatistics = query.Select(x => new StatisticsEntryModel { DateTime = x.interval_start, Value = x.Fragmentation }).ToArray();

                // Each case sets StatisticsInfo, GridData and SizeRatioStatistics from ind, so the
                // names shown depend on which fields CreateList filled for the same type. A type
                // outside these five cases leaves all of them unset.
                switch (ObjectInfo.Type)
                {
                    case SqlObjectType.Root:
                        // Every projected element carries the same counts, because none of them
                        // depend on `x`. Only the first is kept, and an empty `ind` still yields
                        // one element.
                        model.StatisticsInfo = ind.DefaultIfEmpty().Select(x => new StatisticsInfoModel
                        {
                            ServerCount = db.Servers.Count(),
                            TableCount = db.Tables.Count(),
                            DatabaseCount = db.Databases.Count(),
                            IndexCount = ind.Count(),
                            IndexClusteredCount = ind.Count(i => i.IndexType == IndexType.Clustered),
                            IndexNonclusteredCount = ind.Count(i => i.IndexType == IndexType.NonClustered),
                            IndexOtherCount = ind.Count(i => i.IndexType != IndexType.Clustered && i.IndexType != IndexType.NonClustered),
                        }).FirstOrDefault();

                        // The rows read StatisticsInfo without null checks; the DefaultIfEmpty
                        // above guarantees it exists.
                        model.GridData = new List<GridDataModel>();
                        model.GridData.Add(new GridDataModel { Name = "Server count", Result = model.StatisticsInfo.ServerCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Database count", Result = model.StatisticsInfo.DatabaseCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Table count", Result = model.StatisticsInfo.TableCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Index count", Result = model.StatisticsInfo.IndexCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Clustered", Result = model.StatisticsInfo.IndexClusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Non-clustered", Result = model.StatisticsInfo.IndexNonclusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Other", Result = model.StatisticsInfo.IndexOtherCount.ToString() });

                        // Three slices of index counts; they add up to IndexCount because Other
                        // counts every type that is neither clustered nor non-clustered.
                        model.SizeRatioStatistics = new List<SizeRatioEntryModel>();
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Clustered", Value = model.StatisticsInfo.IndexClusteredCount });
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Non-clustered", Value = model.StatisticsInfo.IndexNonclusteredCount });
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Other", Value = model.StatisticsInfo.IndexOtherCount });

                        // At root scope the header names are fixed labels rather than values from
                        // the data.
                        model.TableName = "All_tables";
                        model.DatabaseName = "All_databases";
                        model.ServerName = "All_servers";

                        break;
                    case SqlObjectType.Server:
                        // DefaultIfEmpty keeps one element, so StatisticsInfo is never null here;
                        // with no indexes x is null and ServerName stays null. Select is lazy and
                        // FirstOrDefault stops at the first element, so the two database counts
                        // run once rather than once per index. Table count walks from table to
                        // database to compare ServerId with ObjectInfo.Id.
                        model.StatisticsInfo = ind.DefaultIfEmpty().Select(x => new StatisticsInfoModel
                        {
                            ServerName = x?.Server,
                            TableCount = db.Tables.Count(t => t.Database.ServerId == ObjectInfo.Id),
                            DatabaseCount = db.Databases.Count(d => d.ServerId == ObjectInfo.Id),
                            IndexCount = ind.Count(),
                            IndexClusteredCount = ind.Count(i => i.IndexType == IndexType.Clustered),
                            IndexNonclusteredCount = ind.Count(i => i.IndexType == IndexType.NonClustered),
                            IndexOtherCount = ind.Count(i => i.IndexType != IndexType.Clustered && i.IndexType != IndexType.NonClustered),
                        }).FirstOrDefault();

                        model.GridData = new List<GridDataModel>();
                        model.GridData.Add(new GridDataModel { Name = "Server", Result = model.StatisticsInfo.ServerName });
                        model.GridData.Add(new GridDataModel { Name = "Database count", Result = model.StatisticsInfo.DatabaseCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Table count", Result = model.StatisticsInfo.TableCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Index count", Result = model.StatisticsInfo.IndexCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Clustered", Result = model.StatisticsInfo.IndexClusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Non-clustered", Result = model.StatisticsInfo.IndexNonclusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Other", Result = model.StatisticsInfo.IndexOtherCount.ToString() });

                        model.SizeRatioStatistics = new List<SizeRatioEntryModel>();
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Clustered", Value = model.StatisticsInfo.IndexClusteredCount });
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Non-clustered", Value = model.StatisticsInfo.IndexNonclusteredCount });
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Other", Value = model.StatisticsInfo.IndexOtherCount });

                        model.TableName = "All_tables";
                        model.DatabaseName = "All_databases";
                        // The server name comes from the first index's Server, the only name
                        // CreateList fills at server scope.
                        model.ServerName = model.StatisticsInfo.ServerName;

                        break;
                    case SqlObjectType.Database:
                        // No DefaultIfEmpty here, so a database with no indexes gives a null
                        // StatisticsInfo. The ?. chains below then short-circuit to null Results
                        // in every grid row, the ratio list stays empty and the header names are
                        // not assigned. The names come from the first index; TableCount counts
                        // tables whose DatabaseId equals ObjectInfo.Id.
                        model.StatisticsInfo = ind.Select(x => new StatisticsInfoModel
                        {
                            DatabaseName = x.Database,
                            ServerName = x.Server,
                            TableCount = db.Tables.Count(t => t.DatabaseId == ObjectInfo.Id),
                            IndexCount = ind.Count(),
                            IndexClusteredCount = ind.Count(i => i.IndexType == IndexType.Clustered),
                            IndexNonclusteredCount = ind.Count(i => i.IndexType == IndexType.NonClustered),
                            IndexOtherCount = ind.Count(i => i.IndexType != IndexType.Clustered && i.IndexType != IndexType.NonClustered),
                        }).FirstOrDefault();

                        model.GridData = new List<GridDataModel>();
                        model.GridData.Add(new GridDataModel { Name = "Server", Result = model.StatisticsInfo?.ServerName });
                        model.GridData.Add(new GridDataModel { Name = "Database", Result = model.StatisticsInfo?.DatabaseName });
                        model.GridData.Add(new GridDataModel { Name = "Table count", Result = model.StatisticsInfo?.TableCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Index count", Result = model.StatisticsInfo?.IndexCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Clustered", Result = model.StatisticsInfo?.IndexClusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Non-clustered", Result = model.StatisticsInfo?.IndexNonclusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Other", Result = model.StatisticsInfo?.IndexOtherCount.ToString() });

                        model.SizeRatioStatistics = new List<SizeRatioEntryModel>();
                        if (model.StatisticsInfo != null)
                        {
                            model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Clustered", Value = model.StatisticsInfo.IndexClusteredCount });
                            model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Non-clustered", Value = model.StatisticsInfo.IndexNonclusteredCount });
                            model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Other", Value = model.StatisticsInfo.IndexOtherCount });
                        
                            model.TableName = "All_tables";
                            model.DatabaseName = model.StatisticsInfo.DatabaseName;
                            model.ServerName = model.StatisticsInfo.ServerName;
                        }
                        break;
                    case SqlObjectType.Table:
                        // TableIndexSize sums IndexSize over ind, which at this scope holds the
                        // table's indexes, and casts the total to int. TableName is read from
                        // ObjectInfo.Name rather than from an index, so it shows even for a table
                        // without indexes; in that case x is null, the other names are null and
                        // the sum is 0.
                        model.StatisticsInfo = ind.DefaultIfEmpty().Select(x => new StatisticsInfoModel
                        {
                            TableName = ObjectInfo.Name,
                            TableIndexSize = (int)ind.Sum(i => i.IndexSize),
                            DatabaseName = x?.Database,
                            ServerName = x?.Server,
                            IndexCount = ind.Count(),
                            IndexClusteredCount = ind.Count(i => i.IndexType == IndexType.Clustered),
                            IndexNonclusteredCount = ind.Count(i => i.IndexType == IndexType.NonClustered),
                            IndexOtherCount = ind.Count(i => i.IndexType != IndexType.Clustered && i.IndexType != IndexType.NonClustered),
                        }).FirstOrDefault();

                        model.GridData = new List<GridDataModel>();
                        model.GridData.Add(new GridDataModel { Name = "Server", Result = model.StatisticsInfo.ServerName });
                        model.GridData.Add(new GridDataModel { Name = "Database", Result = model.StatisticsInfo.DatabaseName });
                        model.GridData.Add(new GridDataModel { Name = "Table", Result = model.StatisticsInfo.TableName });
                        model.GridData.Add(new GridDataModel { Name = "Index count", Result = model.StatisticsInfo.IndexCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Clustered", Result = model.StatisticsInfo.IndexClusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Non-clustered", Result = model.StatisticsInfo.IndexNonclusteredCount.ToString() });
                        model.GridData.Add(new GridDataModel { Name = "Other", Result = model.StatisticsInfo.IndexOtherCount.ToString() });

                        model.SizeRatioStatistics = new List<SizeRatioEntryModel>();
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Clustered", Value = model.StatisticsInfo.IndexClusteredCount });
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Non-clustered", Value = model.StatisticsInfo.IndexNonclusteredCount });
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Other", Value = model.StatisticsInfo.IndexOtherCount });

                        model.IndexName = model.StatisticsInfo.IndexName;
                        model.TableName = model.StatisticsInfo.TableName;
                        model.DatabaseName = model.StatisticsInfo.DatabaseName;
                        model.ServerName = model.StatisticsInfo.ServerName;
                        break;
                    case SqlObjectType.Index:
                        // CreateList filters on this one Id, and SingleOrDefault yields null when
                        // ind is empty and throws if it holds more than one entry. TableIndexSize
                        // is a database query summing the sizes of every index on the same table,
                        // this one included.
                        model.StatisticsInfo = ind.Select(x => new StatisticsInfoModel
                        {
                            IndexName = x.Name,
                            TableName = x.Table,
                            IndexSize = (int)x.IndexSize,
                            TableIndexSize = (int)db.Indices.Where(i => i.TableId == x.TableId).Sum(i => i.IndexSize),
                            DatabaseName = x.Database,
                            ServerName = x.Server,
                            Type = x.IndexType
                        }).SingleOrDefault();

                        // With no matching index the lists are left empty and the header names
                        // unset; the series scaling after the switch still runs.
                        if (model.StatisticsInfo == null)
                        {
                            model.GridData = new List<GridDataModel>();
                            model.SizeRatioStatistics = new List<SizeRatioEntryModel>();
                            break;
                        }

                        // Only IndexSize decides the switch, but both values are divided so the
                        // two ratio slices stay in one unit: 3072 and 10240 become 3 and 10.
                        if (model.StatisticsInfo.IndexSize > 1024)
                        {
                            model.StatisticsInfo.IndexSize /= 1024;
                            model.StatisticsInfo.TableIndexSize /= 1024;
                            model.StatisticsInfo.SpaceUsageUnit = Resources.Megabytes;
                        }

                        model.GridData = new List<GridDataModel>();
                        model.GridData.Add(new GridDataModel { Name = "Server", Result = model.StatisticsInfo.ServerName });
                        model.GridData.Add(new GridDataModel { Name = "Database", Result = model.StatisticsInfo.DatabaseName });
                        model.GridData.Add(new GridDataModel { Name = "Table", Result = model.StatisticsInfo.TableName });
                        model.GridData.Add(new GridDataModel { Name = "Index", Result = model.StatisticsInfo.IndexName });
                        // Exactly one of these three rows reads Yes, since Other holds only when
                        // the type is neither of the first two.
                        model.GridData.Add(new GridDataModel { Name = "Clustered", Result = model.StatisticsInfo.Type == IndexType.Clustered ? "Yes" : "No" });
                        model.GridData.Add(new GridDataModel { Name = "Non-clustered", Result = model.StatisticsInfo.Type == IndexType.NonClustered ? "Yes" : "No" });
                        model.GridData.Add(new GridDataModel { Name = "Other", Result = model.StatisticsInfo.Type != IndexType.Clustered && model.StatisticsInfo.Type != IndexType.NonClustered ? "Yes" : "No" });

                        model.SizeRatioStatistics = new List<SizeRatioEntryModel>();
                        // The index slice is labelled with its name cut to 30 characters; the
                        // second slice is the rest of the table total, so sizes 3 and 10 give 7
                        // for "Other indexes".
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = CropLongIndexName(model.StatisticsInfo.IndexName), Value = model.StatisticsInfo.IndexSize });
                        model.SizeRatioStatistics.Add(new SizeRatioEntryModel { Argument = "Other indexes", Value = model.StatisticsInfo.TableIndexSize - model.StatisticsInfo.IndexSize });

                        model.IndexName = model.StatisticsInfo.IndexName;
                        model.TableName = model.StatisticsInfo.TableName;
                        model.DatabaseName = model.StatisticsInfo.DatabaseName;
                        model.ServerName = model.StatisticsInfo.ServerName;
                        break;
                }

                // Runs for every type after the switch: if any point exceeds 1024, every point is
                // divided, the small ones too, so the whole series keeps one unit. StatisticsInfo
                // can be null after the Database and Index cases, hence the check. The loop
                // changes the entry objects in the array in place.
                if (model.SizeStatistics.Any(item => item.Value > 1024))
                {
                    if (model.StatisticsInfo != null) model.StatisticsInfo.SpaceUsageUnit = Resources.Megabytes;
                    foreach (var item in model.SizeStatistics)
                    {
                        item.Value /= 1024;
                    }
                }

                // The enum member's name is stored, so a table report gets "Table".
                model.ReportType = ObjectInfo.Type.ToString();
                return model;
            }
        }

        /// <summary>
        /// Shortens a chart label to its first 30 characters followed by "...", so a 40-character
        /// name comes back as 33 characters; names of 30 characters or fewer are returned as they
        /// are.
        /// </summary>
        string CropLongIndexName(string longIndexName)
        {
            if (longIndexName.Length > 30)
            {
                var firstPart = longIndexName.Substring(0, 30);
                var space = "...";
                longIndexName = firstPart + space;
            }
            return longIndexName;
        }


        /// <summary>
        /// Loads the indexes in the scope of ObjectInfo, each case with its own short-lived context
        /// and filter: all indexes for Root, by server id through table and database for Server,
        /// then by database id, table id or the index's own id. The projections fill different
        /// fields, and the summary in CreateModelAsync reads only those its case can rely on. The
        /// result is stored in indices before it is returned.
        /// </summary>
        async Task<IndexViewModel[]> CreateList()
        {
            switch (ObjectInfo.Type)
            {
                case SqlObjectType.Root:
                {
                    using (var db = DataContextFactory.Create())
                    {
                        // No filter, so every index row is read, and no server, database or table
                        // names are attached.
                        indices = await db.Indices.Select(index => new IndexViewModel
                        { 
                            Id = index.Id,
                            Fragmentation = index.Fragmentation, 
                            IndexSize = index.IndexSize, 
                            IndexType = index.IndexType, 
                            Name = index.Name 
                        })
                       .ToArrayAsync();
                    }
                        return indices;
                    }
                case SqlObjectType.Server:
                {
                    using (var db = DataContextFactory.Create())
                    {
                        // Only the server name is added, which is the one name the Server summary
                        // reads.
                        indices = await db.Indices.Where(i => i.Table.Database.ServerId == ObjectInfo.Id).Select(index => new IndexViewModel
                            { 
                                Id = index.Id,
                                Fragmentation = index.Fragmentation, 
                                IndexSize = index.IndexSize, 
                                IndexType = index.IndexType, 
                                Name = index.Name, 
                                Server = index.Table.Database.Server.Name
                            })
                            .ToArrayAsync();
                    }
                        return indices;
                    }
                case SqlObjectType.Database:
                {
                    using (var db = DataContextFactory.Create())
                    {
                        // SqlId receives the table's DatabaseId; the server, database and table
                        // names feed the Database summary and header.
                        indices = await db.Indices.Where(i => i.Table.DatabaseId == ObjectInfo.Id).Select(index => new IndexViewModel
                            { 
                                Id = index.Id,
                                Fragmentation = index.Fragmentation, 
                                IndexSize = index.IndexSize,
                                IndexType = index.IndexType,
                                Name = index.Name, 
                                Server = index.Table.Database.Server.Name,
                                SqlId = index.Table.DatabaseId,
                                Database = index.Table.Database.Name,
                                Table = index.Table.Name
                            })
                            .ToArrayAsync();
                    }
                        return indices;
                    }
                case SqlObjectType.Table:
                {
                    using (var db = DataContextFactory.Create())
                    {
                        // TableId is carried along with the names; the Table summary takes its
                        // table name from ObjectInfo instead.
                        indices = await db.Indices.Where(i => i.TableId == ObjectInfo.Id).Select(index => new IndexViewModel
                            { 
                                Id = index.Id,
                                Fragmentation = index.Fragmentation, 
                                IndexSize = index.IndexSize, 
                                IndexType = index.IndexType, 
                                Name = index.Name, 
                                Database = index.Table.Database.Name,
                                Server = index.Table.Database.Server.Name,
                                TableId = index.TableId,
                                Table = index.Table.Name
                            })
                            .ToArrayAsync();
                    }
                        return indices;
                    }
                case SqlObjectType.Index:
                {
                    using (var db = DataContextFactory.Create())
                    {
                        // Besides the three names, the ids of the parent table, database and
                        // server are carried; TableId is what the Index summary uses to sum the
                        // sizes of the sibling indexes.
                        indices = await db.Indices.Where(i => i.Id == ObjectInfo.Id)
                            .Select(index => new IndexViewModel
                                { 
                                    Id = index.Id, 
                                    Fragmentation = index.Fragmentation,
                                    IndexSize = index.IndexSize,
                                    IndexType = index.IndexType,
                                    Name = index.Name, 
                                    Table = index.Table.Name,
                                    TableId = index.TableId, 
                                    Database = index.Table.Database.Name,
                                    DatabaseId = index.Table.DatabaseId, 
                                    Server = index.Table.Database.Server.Name,
                                    ServerId = index.Table.Database.ServerId
                                })
                        .ToArrayAsync();
                    }
                        return indices;
                    }
                // Any other type runs no query; the field is returned as the last call left it,
                // null if nothing has been stored yet.
                default:
                    return indices;
            }
        }

        /// <summary>
        /// Builds the report through the base class, then sets its memoryUsageUnit parameter to the
        /// unit settled while building the model, so size labels match the scaled numbers. The
        /// parameter keeps whatever the report gave it when the report has no such parameter or the
        /// model has no StatisticsInfo.
        /// </summary>
        protected override StatisticsInfoReport CreateReport(ExportFormat? format = null)
        {
            var report = base.CreateReport(format);

            var memoryUsageUnit = report.Parameters["memoryUsageUnit"];
            if (memoryUsageUnit != null && Model.StatisticsInfo != null)
            {
                memoryUsageUnit.Value = Model.StatisticsInfo.SpaceUsageUnit;
            }

            return report;
        }

        /// <summary>
        /// Turns the user's range into the stored procedure's bounds and bucket unit; the DateTime
        /// property keeps the clock time of each end and drops its offset.
        /// </summary>
        private RangeModel FixUserRange(DateTimeOffsetRange userRange)
        {
            var modelRange = new RangeModel();
            modelRange.To = userRange.To.DateTime;
            modelRange.From = userRange.From.DateTime;

            // A zero-length range is widened to the hour before To; that span is exactly one hour,
            // not more, so it takes MINUTE below.
            if (modelRange.From.Equals(modelRange.To))
            {
                modelRange.From -= TimeSpan.FromHours(1);
            }
            else if (modelRange.To == modelRange.From.AddYears(1))
            {
                // A range of exactly one year is replaced by the 24 hours ending at To, which then
                // takes the HOUR unit.
                modelRange.From = modelRange.To.AddDays(-1);
            }

            // Thresholds are strict and checked longest first: over 90 days MONTH, over 30 WEEK,
            // over 7 DAY, over one hour HOUR, otherwise MINUTE. So exactly 7 days gives HOUR and
            // 45 days gives WEEK; the string is sent as @unitval.
            if (modelRange.To - modelRange.From > TimeSpan.FromDays(90))
            {
                modelRange.Unit = "MONTH";
            }
            else if (modelRange.To - modelRange.From > TimeSpan.FromDays(30))
            {
                modelRange.Unit = "WEEK";
            }
            else if (modelRange.To - modelRange.From > TimeSpan.FromDays(7))
            {
                modelRange.Unit = "DAY";
            }
            else if (modelRange.To - modelRange.From > TimeSpan.FromHours(1))
            {
                modelRange.Unit = "HOUR";
            }
            else
            {
                modelRange.Unit = "MINUTE";
            }

            return modelRange;
        }
    }
}
