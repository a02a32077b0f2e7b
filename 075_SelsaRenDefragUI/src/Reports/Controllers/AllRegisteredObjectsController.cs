using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    /// <summary>
    /// Builds the report of every registered server with its databases, tables and indexes (the time range is not used).
    /// </summary>
    internal class AllRegisteredObjectsController : StatisticsControllerBase<AllRegisteredObjectsModel, AllRegisteredObjectsControl, AllRegisteredObjectsReport>
    {
        public AllRegisteredObjectsController(SqlObjectInfo objectInfo) : base(objectInfo)
        {
        }

        protected override async Task<AllRegisteredObjectsModel> CreateModelAsync(DateTimeOffsetRange userRange, CancellationToken cancellationToken)
        {
            var model = new AllRegisteredObjectsModel();
            using (var db = DataContextFactory.Create())
            {
                model.Servers = (await db.Servers.OrderBy(s => s.Name)
                        .Select(s => new { s.Id, s.Name }).ToListAsync(cancellationToken))
                    .Select(s => new RegServer { Id = s.Id.ToString(), Name = s.Name }).ToList();
                model.Databases = (await db.Databases.OrderBy(d => d.Name)
                        .Select(d => new { d.Id, d.Name, d.ServerId }).ToListAsync(cancellationToken))
                    .Select(d => new RegDatabase { Id = d.Id.ToString(), Name = d.Name, ServerId = d.ServerId.ToString() }).ToList();
                model.Tables = (await db.Tables.OrderBy(t => t.Name)
                        .Select(t => new { t.Id, t.Name, t.DatabaseId }).ToListAsync(cancellationToken))
                    .Select(t => new RegTable { Id = t.Id.ToString(), Name = t.Name, DatabaseId = t.DatabaseId.ToString() }).ToList();
                model.Indexes = (await db.Indices.OrderBy(i => i.Name)
                        .Select(i => new { i.Name, i.TableId, TableName = i.Table.Name, DatabaseName = i.Table.Database.Name, ServerName = i.Table.Database.Server.Name })
                        .ToListAsync(cancellationToken))
                    .Select(i => new RegIndex { Name = i.Name, TableId = i.TableId.ToString(), TableName = i.TableName, DatabaseName = i.DatabaseName, ServerName = i.ServerName }).ToList();
            }
            model.FillData();
            return model;
        }
    }
}
