/*
 * Builds the fragmentation and space-usage report for a single index. The constructor accepts only
 * index objects. CreateModelAsync loads the index's view model, then queries that index's
 * statistics entries within a time range resolved by the base class. It groups the entries into
 * time buckets and maps each bucket's maxima into two series. CreateReport copies the space unit
 * chosen during model creation into the report, so it depends on Model having been built first.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;
using SelsaRen.Defrag.Shared.Data;
using DevExpress.XtraReports.Parameters;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
	internal class IndexStatisticsController : StatisticsControllerBase<IndexReportModel, IndexStatisticsControl, IndexReport>
	{
		public IndexStatisticsController(SqlObjectInfo objectInfo)
			: base(objectInfo)
		{
			if (objectInfo.Type != SqlObjectType.Index)
				throw new ArgumentException(@"Invalid object type", "objectInfo");
		}

		protected override async Task<IndexReportModel> CreateModelAsync(DateTimeOffsetRange userRange,
			CancellationToken cancellationToken)
		{
			var indexId = ObjectInfo.Id;
			var indexViewModel = await IndexFetchHelper.FetchIndexViewModelAsync(indexId, cancellationToken);
			var report = new IndexReportModel(indexViewModel);

			using (var db = DataContextFactory.Create())
			{
				IQueryable<IndexStatisticsEntry> i = db.IndexStatisticsEntries.Where(x => x.IndexId == indexId);

				// The user's range goes to the base class together with the entry query, and the
				// range it returns both filters the entries below and sets the buckets used for
				// grouping.
				var fullRange = await GetTimeRangeAsync(i, x => x.DateTime, userRange, cancellationToken);

				i = i.Where(x => x.DateTime >= fullRange.From && x.DateTime <= fullRange.To);

				var d = await GroupByDateTime(i, x => x.DateTime, fullRange)
					.Select(g => new
						{
							DateTime = g.Key,
							Fragmentation = g.DefaultIfEmpty().Max(e => e.Fragmentation),
							Size = g.DefaultIfEmpty().Max(e => e.IndexSize)
						})
					.ToArrayAsync(cancellationToken);

				report.FragmentationStatistics = d.Select(x => new StatisticsEntryModel
				{
					DateTime = x.DateTime.DateTime,
					Value = (int)Math.Round(x.Fragmentation),
				}).ToArray();

				report.SpaceUsageStatistics = d.Select(x => new StatisticsEntryModel
				{
					DateTime = x.DateTime.DateTime,
					Value = (int)Math.Round(x.Size)
				}).ToArray();

				// If any bucket exceeds 1024, every value is integer-divided by 1024 and the unit
				// becomes megabytes, so 1500 and 800 become 1 and 0.
				if (report.SpaceUsageStatistics.Any(e => e.Value > 1024))
				{
					Array.ForEach(report.SpaceUsageStatistics, e => e.Value /= 1024);

					report.SpaceUsageUnit = Resources.Megabytes;
				}

				return report;
			}
		}

		protected override IndexReport CreateReport(ExportFormat? format = null)
		{
			var report = base.CreateReport(format);

			Parameter par = report.Parameters["spaceUsageUnit"];

			// Report layouts without a spaceUsageUnit parameter are left unchanged.
			if (par != null)
			{
				par.Value = Model.SpaceUsageUnit;
			}

			return report;
		}
	}
}
