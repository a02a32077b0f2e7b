/*
 * Builds the server-level statistics report. It keeps only the indexes and index statistics whose
 * table's database belongs to the server with ObjectInfo.Id, and adds CPU and memory usage series
 * that the GetGroupServerStats stored procedure returns. CreateModelAsync first lets the base
 * class build the model. It then turns the user's range into a query range and grouping unit, maps
 * each returned row into both series, and rescales memory when values exceed 1024. CreateReport
 * copies the chosen memory unit from Model into the report parameter.
 */
using System;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Annotations;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    internal sealed class ServerStatisticsController : IndexContainerStatisticsControllerBase<ServerReportModel, ServerStatisticsControl, ServerReport>
    {
        public ServerStatisticsController([NotNull] SqlObjectInfo objectInfo) : base(objectInfo)
        {
        }

        protected override Func<IQueryable<Index>, IQueryable<Index>> IndexFilterFunc
        {
            // Walks index to table to database to compare its ServerId, so every database on this
            // server is included.
            get { return q => q.Where(x => x.Table.Database.ServerId == ObjectInfo.Id); }
        }

        protected override Func<IQueryable<IndexStatisticsEntry>, IQueryable<IndexStatisticsEntry>> StatFilterFunc
        {
            get { return q => q.Where(x => x.Index.Table.Database.ServerId == ObjectInfo.Id); }
        }

        protected override Task<string> GetPathAsync(IDataContext db, CancellationToken cancellationToken)
        {
            // A server is the top of the path, so no path text is produced and the task completes
            // with null.
            return Task.FromResult<string>(null);
        }

        protected override async Task<ServerReportModel> CreateModelAsync(DateTimeOffsetRange userRange,
            CancellationToken cancellationToken)
        {
            var model = await base.CreateModelAsync(userRange, cancellationToken);

            using (var db = DataContextFactory.Create())
            {
                // The stored procedure gets the adjusted range and unit, not the raw user range.
                var statRange = FixUserRange(userRange);

                // The cast to DataContext gives access to Database.SqlQuery, which maps result
                // columns by name onto ServerTimeRange properties.
                var stats = await ((DataContext)db).Database.SqlQuery<ServerTimeRange>
                    (
                        "EXEC GetGroupServerStats @start, @end, @unitval, @id",
                        new SqlParameter("@start", statRange.From),
                        new SqlParameter("@end", statRange.To),
                        new SqlParameter("@unitval", statRange.Unit),
                        new SqlParameter("@id", ObjectInfo.Id)
                    ).ToListAsync(cancellationToken);

                model.CpuStatistics =
                    stats.Select(x => new StatisticsEntryModel {DateTime = x.interval_start, Value = x.Cpu}).ToArray();

                model.MemoryUsageStatistics =
                    stats.Select(x => new StatisticsEntryModel {DateTime = x.interval_start, Value = x.MemoryUsage})
                        .ToArray();
                // Scaling runs in two steps, and the second check tests the already divided
                // values: 3,000,000 becomes about 2,930, which is still above 1024, so it becomes
                // about 2.86 with the Gigabytes unit.
                if (model.MemoryUsageStatistics.Any(e => e.Value > 1024))
                {
                    Array.ForEach(model.MemoryUsageStatistics, e => e.Value /= 1024);
                    model.MemoryUsageUnit = Properties.Resources.Megabytes;
                }
                if (model.MemoryUsageStatistics.Any(e => e.Value > 1024))
                {
                    Array.ForEach(model.MemoryUsageStatistics, e => e.Value /= 1024);
                    model.MemoryUsageUnit = Properties.Resources.Gigabytes;
                }
            }
            
            return model;
        }

        protected override ServerReport CreateReport(ExportFormat? format = null)
        {
            var report = base.CreateReport(format);

            // The unit is set only when the report defines a memoryUsageUnit parameter; otherwise
            // the lookup result is null and nothing is set.
            var p = report.Parameters["memoryUsageUnit"];
            if (p != null)
                p.Value = Model.MemoryUsageUnit;

            return report;
        }

        private RangeModel FixUserRange(DateTimeOffsetRange userRange)
        {
            var range = new RangeModel();

            range.To = userRange.To.DateTime;
            range.From = userRange.From.DateTime;

            // Equal endpoints become the hour ending at To, and a span of exactly one year becomes
            // the last day only.
            if (range.From.Equals(range.To))
                range.From -= TimeSpan.FromHours(1);
            else if (range.To == range.From.AddYears(1))
                range.From = range.To.AddDays(-1);

            // The tests use strict greater-than: 10 days gives DAY, and exactly one hour falls
            // through to MINUTE.
            if (range.To - range.From > TimeSpan.FromDays(90))
            {
                range.Unit = "MONTH";
            }
            else if (range.To - range.From > TimeSpan.FromDays(30))
            {
                range.Unit = "WEEK";
            }
            else if (range.To - range.From > TimeSpan.FromDays(7))
            {
                range.Unit = "DAY";
            }
            else if (range.To - range.From > TimeSpan.FromHours(1))
            {
                range.Unit = "HOUR";
            }
            else
            {
                range.Unit = "MINUTE";
            }

            return range;
        }
    }

    /// <summary>
    /// The property names must match the stored procedure's result column names for SqlQuery to
    /// fill them.
    /// </summary>
    public class ServerTimeRange
    {
        public DateTime interval_start { get; set; }
        public int MemoryUsage { get; set; }
        public int Cpu { get; set; }
    }
}
