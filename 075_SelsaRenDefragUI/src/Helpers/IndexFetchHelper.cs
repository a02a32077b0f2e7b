using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Helpers
{
	/// <summary>
	/// Reads the stored indexes below one object of the tree (all, a server, a database, a table or one index) and has
	/// the agent refresh that object.
	/// </summary>
	public static class IndexFetchHelper
	{
		public static readonly IReadOnlyDictionary<SqlObjectType, IndexListFetchStrategyBase> Strategies =
			new Dictionary<SqlObjectType, IndexListFetchStrategyBase>
			{
				{ SqlObjectType.Root, new RootStrategy() },
				{ SqlObjectType.Server, new ServerStrategy() },
				{ SqlObjectType.Database, new DatabaseStrategy() },
				{ SqlObjectType.Table, new TableStrategy() },
				{ SqlObjectType.Index, new IndexStrategy() },
			};

		public static async Task<IndexViewModel> FetchIndexViewModelAsync(int indexId, CancellationToken cancellationToken)
		{
			return (await Strategies[SqlObjectType.Index].FetchAsync(indexId, cancellationToken)).FirstOrDefault();
		}

		/// <summary>The paths (server name, database, table and index SQL ids) of the indexes below an object.</summary>
		public static async Task<IEnumerable<SqlObjectPath>> FetchIndexObjectListAsync(SqlObjectInfo info, CancellationToken cancellationToken)
		{
			var indexes = await Strategies[info.Type].FetchAsync(info.Id, cancellationToken);
			return indexes.Select(i => new SqlObjectPath(i.Server, i.DatabaseSqlId, i.TableSqlId, i.SqlId)).ToList();
		}

		private class RootStrategy : IndexListFetchStrategyBase
		{
			protected override IQueryable<Index> Filter(IQueryable<Index> indices, int sqlObjectId) => indices;

			protected override Task RefreshAsync(IManagementService managementService, int sqlObjectId, ScanDensity scanDensity) =>
				managementService.RefreshServersAsync(true, scanDensity);
		}

		private class ServerStrategy : IndexListFetchStrategyBase
		{
			protected override IQueryable<Index> Filter(IQueryable<Index> indices, int sqlObjectId) =>
				indices.Where(i => i.Table.Database.ServerId == sqlObjectId);

			protected override Task RefreshAsync(IManagementService managementService, int sqlObjectId, ScanDensity scanDensity) =>
				managementService.RefreshServerAsync(sqlObjectId, true, scanDensity);
		}

		private class DatabaseStrategy : IndexListFetchStrategyBase
		{
			protected override IQueryable<Index> Filter(IQueryable<Index> indices, int sqlObjectId) =>
				indices.Where(i => i.Table.DatabaseId == sqlObjectId);

			protected override Task RefreshAsync(IManagementService managementService, int sqlObjectId, ScanDensity scanDensity) =>
				managementService.RefreshTablesAsync(scanDensity, sqlObjectId, true);
		}

		private class TableStrategy : IndexListFetchStrategyBase
		{
			protected override IQueryable<Index> Filter(IQueryable<Index> indices, int sqlObjectId) =>
				indices.Where(i => i.TableId == sqlObjectId);

			protected override Task RefreshAsync(IManagementService managementService, int sqlObjectId, ScanDensity scanDensity) =>
				managementService.RefreshIndicesAsync(sqlObjectId, scanDensity);
		}

		private class IndexStrategy : IndexListFetchStrategyBase
		{
			protected override IQueryable<Index> Filter(IQueryable<Index> indices, int sqlObjectId) =>
				indices.Where(i => i.Id == sqlObjectId);

			protected override Task RefreshAsync(IManagementService managementService, int sqlObjectId, ScanDensity scanDensity) =>
				managementService.RefreshIndexAsync(sqlObjectId, scanDensity);
		}
	}

	/// <summary>How the indexes below one kind of object are read and refreshed.</summary>
	public abstract class IndexListFetchStrategyBase
	{
		protected abstract IQueryable<Index> Filter(IQueryable<Index> indices, int sqlObjectId);

		protected abstract Task RefreshAsync(IManagementService managementService, int sqlObjectId, ScanDensity scanDensity);

		public async Task<IEnumerable<IndexViewModel>> FetchAsync(int sqlObjectId, CancellationToken cancellationToken)
		{
			using (var db = Program.Services.DataContextFactory.Create())
			{
				return await Filter(db.Indices, sqlObjectId)
					.Select(i => new IndexViewModel
					{
						Id = i.Id,
						SqlId = i.SqlId,
						OriginalId = i.OriginalId,
						OriginalIndexName = db.Indices.Where(o => o.TableId == i.TableId && o.SqlId == i.OriginalId).Select(o => o.Name).FirstOrDefault(),
						Name = i.Name,
						Schema = i.Table.SchemaName,
						TableId = i.TableId,
						TableSqlId = i.Table.SqlId,
						Table = i.Table.Name,
						DatabaseId = i.Table.DatabaseId,
						DatabaseSqlId = i.Table.Database.SqlId,
						Database = i.Table.Database.Name,
						ServerId = i.Table.Database.ServerId,
						Server = i.Table.Database.Server.Name,
						FillFactor = i.FillFactor,
						Fragmentation = i.Fragmentation,
						IndexSize = i.IndexSize,
						IndexType = i.IndexType,
						IndexStatus = i.IndexStatus,
						Pages = i.Pages,
						Fragments = i.Fragments,
						IsDuplicate = i.IsDuplicate,
						IsUnused = i.IsUnused,
						CanDrop = i.CanDrop,
						IsPadded = i.IsPadded,
					})
					.ToArrayAsync(cancellationToken);
			}
		}

		public async Task RefreshSqlObjectAsync(int sqlObjectId, ScanDensity scanDensity)
		{
			using (var managementService = Program.Services.ManagementServiceFactory.Create())
			{
				await RefreshAsync(managementService, sqlObjectId, scanDensity);
			}
		}
	}
}
