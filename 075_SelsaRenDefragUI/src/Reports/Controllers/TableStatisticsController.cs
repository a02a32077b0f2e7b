/*
 * Builds the statistics report for one table. Indexes and statistics are limited to the table
 * whose id is ObjectInfo.Id, and the model and report come unchanged from the base class.
 */
using System;
using System.Data.Entity;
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
    internal sealed class TableStatisticsController : IndexContainerStatisticsControllerBase<IndexContainerReportModel,
        IndexContainerStatisticsControl, IndexContainerReport>
    {
        public TableStatisticsController([NotNull] SqlObjectInfo objectInfo) : base(objectInfo)
        {
        }

        protected override Func<IQueryable<Index>, IQueryable<Index>> IndexFilterFunc
        {
            get { return q => q.Where(i => i.TableId == ObjectInfo.Id); }
        }

        protected override Func<IQueryable<IndexStatisticsEntry>, IQueryable<IndexStatisticsEntry>> StatFilterFunc
        {
            get { return q => q.Where(s => s.Index.TableId == ObjectInfo.Id); }
        }

        protected override Task<string> GetPathAsync(IDataContext db, CancellationToken cancellationToken)
        {
            // The path reads server name, separator, database name; SingleAsync throws if no
            // table, or more than one, has this id.
            return db.Tables.Where(x => x.Id == ObjectInfo.Id)
                .Select(x => x.Database.Server.Name + PathSeparator + x.Database.Name)
                .SingleAsync(cancellationToken);
        }
    }
}
