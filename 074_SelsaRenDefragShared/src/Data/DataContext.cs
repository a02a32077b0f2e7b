using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// The repository database, through Entity Framework: the agent and the console share it.
	/// </summary>
	public class DataContext : DbContext, IDataContext
	{
		static DataContext()
		{
			// The schema is made by InitializeAsync only, never on a first query.
			System.Data.Entity.Database.SetInitializer<DataContext>(null);
		}

		public DataContext(string connectionString)
			: base(connectionString)
		{
		}

		public DbSet<Server> Servers { get; set; }

		public DbSet<Database> Databases { get; set; }

		public DbSet<Table> Tables { get; set; }

		public DbSet<Index> Indices { get; set; }

		public DbSet<Policy> Policies { get; set; }

		public DbSet<PolicyTarget> PolicyTargets { get; set; }

		public DbSet<Activity> Activities { get; set; }

		public DbSet<Setting> Settings { get; set; }

		public DbSet<PolicySchedule> PolicySchedules { get; set; }

		public DbSet<ServiceLogEntry> ServiceLogEntries { get; set; }

		public DbSet<ServerStatisticsEntry> ServerStatisticsEntries { get; set; }

		public DbSet<IndexStatisticsEntry> IndexStatisticsEntries { get; set; }

		public DbSet<PolicyNotification> PolicyNotifications { get; set; }

		/// <summary>
		/// Creates the repository database and its tables when they are not there.
		/// </summary>
		public Task InitializeAsync(CancellationToken cancellationToken)
		{
			return Task.Run(() => { Database.CreateIfNotExists(); }, cancellationToken);
		}

		/// <summary>
		/// Drops the repository database (console: the repository is deleted or made anew).
		/// </summary>
		public Task DropDatabaseAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			return Task.Run(() => { Database.Delete(); }, cancellationToken);
		}

		/// <summary>
		/// The database exists and holds the repository's tables.
		/// </summary>
		public bool IsValid()
		{
			return Database.Exists() && Database.CompatibleWithModel(false);
		}

		/// <summary>
		/// The repository's tables match this version's model.
		/// </summary>
		public bool IsUpToDate()
		{
			return Database.CompatibleWithModel(false);
		}

		public bool IsValidAgent()
		{
			return IsValid();
		}

		public bool IsUpToDateAgent()
		{
			return IsUpToDate();
		}

		/// <summary>
		/// Engine edition 5 is an Azure SQL database.
		/// </summary>
		public bool IsAzure()
		{
			return Database.SqlQuery<int>("SELECT CAST(SERVERPROPERTY('EngineEdition') AS int)").First() == 5;
		}

		public Task<int> ExecuteSqlQueryAsync(string sql, CancellationToken cancellationToken, params object[] parameters)
		{
			return Database.ExecuteSqlCommandAsync(sql, cancellationToken, parameters);
		}

		IEnumerable<DbEntityValidationResult> IDataContext.GetValidationErrors()
		{
			return GetValidationErrors();
		}
	}
}
