/*
 * Provides the all-objects variant of the index-container report. Both filter hooks return their
 * query unchanged, so every index and statistics entry is included, and no path is produced.
 */
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.UI.Annotations;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
	internal sealed class RootStatisticsController : IndexContainerStatisticsControllerBase<IndexContainerReportModel, IndexContainerStatisticsControl, IndexContainerReport>
	{
		public RootStatisticsController([NotNull] SqlObjectInfo objectInfo)
			: base(objectInfo)
		{
		}

		protected override System.Func<IQueryable<Index>, IQueryable<Index>> IndexFilterFunc
		{
			get { return q => q; }
		}

		protected override System.Func<IQueryable<IndexStatisticsEntry>, IQueryable<IndexStatisticsEntry>> StatFilterFunc
		{
			get { return q => q; }
		}

		protected override Task<string> GetPathAsync(IDataContext db, CancellationToken cancellationToken)
		{
			// Returns an already completed task holding null, without querying the database.
			return Task.FromResult<string>(null);
		}
	}
}
