/*
 * Scopes index statistics to a single database: index and statistics queries keep only entries
 * whose table's DatabaseId equals ObjectInfo.Id, and the report path is that database's server
 * name.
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
    internal sealed class DatabaseStatisticsController : IndexContainerStatisticsControllerBase<IndexContainerReportModel, IndexContainerStatisticsControl, IndexContainerReport>
    {
        public DatabaseStatisticsController([NotNull] SqlObjectInfo objectInfo) : base(objectInfo)
        {
        }

        protected override Func<IQueryable<Index>, IQueryable<Index>> IndexFilterFunc =>
            q => q.Where(i => i.Table.DatabaseId == ObjectInfo.Id);

        /// <summary>
        /// Goes through Index.Table, so each statistics entry is matched by its index's owning
        /// table, the same rule IndexFilterFunc uses.
        /// </summary>
        protected override Func<IQueryable<IndexStatisticsEntry>, IQueryable<IndexStatisticsEntry>> StatFilterFunc => 
            q => q.Where(s => s.Index.Table.DatabaseId == ObjectInfo.Id);

        /// <summary>
        /// SingleAsync throws when no database, or more than one, has this Id.
        /// </summary>
        protected override Task<string> GetPathAsync(IDataContext db, CancellationToken cancellationToken) => 
            db.Databases.Where(x => x.Id == ObjectInfo.Id).Select(x => x.Server.Name).SingleAsync(cancellationToken);
    }
}
