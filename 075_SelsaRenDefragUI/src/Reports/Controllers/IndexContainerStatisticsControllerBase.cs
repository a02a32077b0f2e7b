/*
 * Builds a time-series fragmentation report model for one container of indexes and hands its
 * space-usage unit to the exported report. A subclass supplies the container path and two query
 * filters. CreateModelAsync counts indexes with one filter and collects index ids with the other.
 * It passes those ids, with a window and grouping unit adjusted by FixUserRange, to the
 * GetGroupIndexes stored procedure. Every returned row adds one entry to each of five aligned
 * series.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Annotations;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    internal abstract class IndexContainerStatisticsControllerBase<TModel, TStatisticsControl, TReport> : StatisticsControllerBase<TModel, TStatisticsControl, TReport>
       where TModel : IndexContainerReportModel, new()
       where TStatisticsControl : Control, ISupportsModel<TModel>, new()
       where TReport : DevExpress.XtraReports.UI.XtraReport, new()
    {
        protected readonly string PathSeparator = "/";

        /// <summary>
        /// Narrows the index table to this container; here it feeds only the index count.
        /// </summary>
        protected abstract Func<IQueryable<Index>, IQueryable<Index>> IndexFilterFunc { get; }
        /// <summary>
        /// Narrows statistics entries to this container; the index ids of the remaining rows decide
        /// which indexes the procedure aggregates.
        /// </summary>
        protected abstract Func<IQueryable<IndexStatisticsEntry>, IQueryable<IndexStatisticsEntry>> StatFilterFunc { get; }

        protected IndexContainerStatisticsControllerBase([NotNull] SqlObjectInfo objectInfo)
            : base(objectInfo)
        {
        }

        /// <summary>
        /// Path of the container, split on '/' by the name helpers below for tables, e.g.
        /// "SRV1/Sales" gives server SRV1 and database Sales.
        /// </summary>
        protected abstract Task<string> GetPathAsync(IDataContext db, CancellationToken cancellationToken);

        protected override async Task<TModel> CreateModelAsync(DateTimeOffsetRange userRange, CancellationToken cancellationToken)
        {
            using (var db = DataContextFactory.Create())
            {
                var model = new TModel()
                {
                    Name = ObjectInfo.Name
                };

                var path = await GetPathAsync(db, cancellationToken);
                model.Path = path;
                model.IndexCount = await IndexFilterFunc(db.Indices).CountAsync(cancellationToken);
                model.ServerName = GetServerName(ObjectInfo, path);
                model.DatabaseName = GetDatabaseName(ObjectInfo, path);
                model.TableName = GetTableName(ObjectInfo, path);
                model.IndexName = GetIndexName(ObjectInfo, path);

                (db as IObjectContextAdapter).ObjectContext.CommandTimeout = 500;

                // The 500-second timeout set just above covers the id query and the procedure call
                // that follow, but not the count, which has already run.
                var ien = StatFilterFunc(db.IndexStatisticsEntries);

                var fix = FixUserRange(userRange);
                // Ids are pulled into memory, deduplicated and joined with commas, e.g. ids 3, 7,
                // 3 become "3,7".
                var arr = ien.Select(i => i.IndexId).ToArray().Distinct<int>();
                var idsA = string.Join<int>(",", arr);

                // The procedure gets the adjusted window and unit, not the user's raw range;
                // result columns map onto IndexGroup by name.
                List<IndexGroup> indexGroup = await (db as DataContext).Database.SqlQuery<IndexGroup>("EXEC GetGroupIndexes @start, @end, @unitval, @ids",
                   new SqlParameter("@start", fix.From),
                   new SqlParameter("@end", fix.To),
                   new SqlParameter("@unitval", fix.Unit),
                   new SqlParameter("@ids", idsA)
                   ).ToListAsync(cancellationToken);

                // All five series are projected from the same row list in the same order, so
                // entries at one position across the arrays share a timestamp.
                model.FirstFragmentationGroupStatistics = indexGroup.Select(x => new StatisticsEntryModel()
                {
                    DateTime = x.interval_start,
                    Value = x.FirstGroup
                }).ToArray();

                model.SecondFragmentationGroupStatistics = indexGroup.Select(x => new StatisticsEntryModel()
                {
                    DateTime = x.interval_start,
                    Value = x.SecondGroup
                }
                ).ToArray();

                model.ThirdFragmentationGroupStatistics = indexGroup.Select(x => new StatisticsEntryModel()
                {
                    DateTime = x.interval_start,
                    Value = x.ThirdGroup
                }
                ).ToArray();

                model.FourthFragmentationGroupStatistics = indexGroup.Select(x => new StatisticsEntryModel()
                {
                    DateTime = x.interval_start,
                    Value = x.FourthGroup
                }
                ).ToArray();

                model.SpaceUsageStatistics = indexGroup.Select(x => new StatisticsEntryModel()
                {
                    DateTime = x.interval_start,
                    Value = Math.Round(x.SpaceUsage)
                }
                ).ToArray();

                // If any value exceeds 1024, every value is divided by 1024 and the unit becomes
                // megabytes, so the series keeps one unit. For example, 1500 becomes about 1.46
                // and 300 about 0.29. Otherwise values and unit stay as they were.
                if (model.SpaceUsageStatistics.Any(e => e.Value > 1024))
                {
                    Array.ForEach<StatisticsEntryModel>(model.SpaceUsageStatistics, 
                        e => e.Value /= 1024);
                    model.SpaceUsageUnit = Properties.Resources.Megabytes;
                }

                return model;
            }
        }

        /// <summary>
        /// The offsets are dropped by taking each DateTimeOffset's clock time. A zero-length range
        /// is widened to the hour before To, and a range of exactly one year is cut to its last
        /// day.
        /// </summary>
        private RangeModel FixUserRange(DateTimeOffsetRange userRange)
        {
            var range = new RangeModel();
            range.To = userRange.To.DateTime;
            range.From = userRange.From.DateTime;

            if (range.From.Equals(range.To))
                range.From -= TimeSpan.FromHours(1);
            else
            {
                if (range.To == range.From.AddYears(1))
                    range.From = range.To.AddDays(-1);
            }

            // The unit follows the span: over 90 days MONTH, over 30 WEEK, over 7 DAY, over an
            // hour HOUR, else MINUTE. A widened zero-length range spans exactly one hour and so
            // gets MINUTE.
            if (range.To - range.From > TimeSpan.FromDays(90))
                range.Unit = "MONTH";
            else
            {
                if (range.To - range.From > TimeSpan.FromDays(30))
                    range.Unit = "WEEK";
                else
                {
                    if (range.To - range.From > TimeSpan.FromDays(7))
                        range.Unit = "DAY";
                    else
                    {
                        if (range.To - range.From > TimeSpan.FromHours(1))
                            range.Unit = "HOUR";
                        else
                            range.Unit = "MINUTE";
                    }

                }
            }

            return range;
        }

        /// <summary>
        /// Copies the unit chosen in CreateModelAsync into the report's spaceUsageUnit parameter so
        /// the report shows the unit matching the scaled values; when that lookup yields null the
        /// report is returned untouched.
        /// </summary>
        protected override TReport CreateReport(ExportFormat? format = default)
        {
            var report = base.CreateReport(format);

            var spaceUsageUnit = report.Parameters["spaceUsageUnit"];
            if (spaceUsageUnit != null)
            {
                spaceUsageUnit.Value = Model.SpaceUsageUnit;
            }

            return report;
        }

        /// <summary>
        /// Server label by container type: fixed text for the root, the object's own name for a
        /// server, the first path segment for a table, and the whole path otherwise.
        /// </summary>
        private string GetServerName(SqlObjectInfo info, string path)
        {
            if (info.Type == SqlObjectType.Root)
                return "All servers";
            if (info.Type == SqlObjectType.Server)
                return info.Name;
            if (info.Type == SqlObjectType.Table)
                return path.Split('/')[0];
            else
                return path;
        }

        /// <summary>
        /// Database label: fixed text at root and server scope, the second path segment for a
        /// table, and the object's name otherwise.
        /// </summary>
        private string GetDatabaseName(SqlObjectInfo info, string path)
        {
            if (info.Type == SqlObjectType.Root ||
                info.Type == SqlObjectType.Server)
                return "All databases";
            if (info.Type == SqlObjectType.Table)
                return path.Split('/')[1];
            else
                return info.Name;
        }

        private string GetTableName(SqlObjectInfo info, string path)
        {
            if (info.Type == SqlObjectType.Table)
                return info.Name;
            else
                return "All tables";
        }

        private string GetIndexName(SqlObjectInfo info, string path)
        {
            if (info.Type == SqlObjectType.Index)
                return info.Name;
            else
                return "All indexes";
        }
    }
}
