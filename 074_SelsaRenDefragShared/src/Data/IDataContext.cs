/*
 * Abstracts the Entity Framework data context, with one DbSet per stored entity, synchronous and
 * asynchronous saves, schema and environment checks, and raw SQL execution. Because it is
 * IDisposable, whoever creates a context owns it and must dispose it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Shared.Data
{
	public interface IDataContext : IDisposable
	{
		Task InitializeAsync(CancellationToken cancellationToken);

		DbSet<Server> Servers { get; }

		DbSet<Database> Databases { get; }

		DbSet<Table> Tables { get; }

		DbSet<Index> Indices { get; }

		DbSet<Policy> Policies { get; }

		DbSet<PolicyTarget> PolicyTargets { get; }

		DbSet<Activity> Activities { get; }

		DbSet<Setting> Settings { get; }

		DbSet<PolicySchedule> PolicySchedules { get; }

		DbSet<ServiceLogEntry> ServiceLogEntries { get; }

		DbSet<ServerStatisticsEntry> ServerStatisticsEntries { get; }

		DbSet<IndexStatisticsEntry> IndexStatisticsEntries { get; }

		DbSet<PolicyNotification> PolicyNotifications { get; }

		int SaveChanges();

		Task<int> SaveChangesAsync();

		Task<int> SaveChangesAsync(CancellationToken cancellationToken);

		bool IsValid();

		bool IsUpToDate();

		bool IsValidAgent();

		bool IsUpToDateAgent();

		bool IsAzure();

		/// <summary>
		/// Runs raw SQL and returns a count; RemoveRangeByIdAsync builds DELETE statements through
		/// this in batches of 100 ids and sums the results.
		/// </summary>
		Task<int> ExecuteSqlQueryAsync(string sql, CancellationToken cancellationToken, params object[] parameters);

		IEnumerable<DbEntityValidationResult> GetValidationErrors();
	}
}
