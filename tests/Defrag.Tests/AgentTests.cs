using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Agent;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Extensions;
using SelsaRen.Defrag.Shared.Services;
using Xunit;

namespace Defrag.Tests
{
	public class PolicyScheduleTests
	{
		private static readonly TimeSpan Utc = TimeSpan.Zero;

		[Fact]
		public void DailyScheduleRunsOnTheNextChosenDayAtItsTime()
		{
			var policy = new Policy
			{
				Enabled = true,
				Schedule = new PolicySchedule
				{
					Type = PolicyScheduleType.Daily,
					DateTime = new DateTimeOffset(2026, 1, 5, 2, 0, 0, Utc), // a Monday, 02:00
					Days = DaysOfWeek.Monday | DaysOfWeek.Wednesday
				}
			};

			// Tuesday 10:00: next is Wednesday 02:00; Wednesday 02:00 itself: next is Monday.
			Assert.Equal(new DateTimeOffset(2026, 1, 7, 2, 0, 0, Utc), policy.GetNextRun(new DateTimeOffset(2026, 1, 13, 10, 0, 0, Utc)).Value.AddDays(-7));
			Assert.Equal(new DateTimeOffset(2026, 1, 12, 2, 0, 0, Utc), policy.GetNextRun(new DateTimeOffset(2026, 1, 7, 2, 0, 0, Utc)));
			// Before the first day the first run is the first day itself.
			Assert.Equal(new DateTimeOffset(2026, 1, 5, 2, 0, 0, Utc), policy.GetNextRun(new DateTimeOffset(2025, 12, 1, 0, 0, 0, Utc)));

			policy.Enabled = false;
			Assert.Null(policy.GetNextRun(new DateTimeOffset(2026, 1, 13, 10, 0, 0, Utc)));
		}

		[Fact]
		public void OnceScheduleRunsOnlyWhileItsTimeIsAhead()
		{
			var schedule = new PolicySchedule { Type = PolicyScheduleType.Once, DateTime = new DateTimeOffset(2026, 3, 1, 12, 0, 0, Utc) };

			Assert.Equal(schedule.DateTime, schedule.GetNextRun(schedule.DateTime.AddHours(-1)));
			Assert.Null(schedule.GetNextRun(schedule.DateTime));
		}
	}

	public class AgentOperationTests
	{
		[Fact]
		public async Task IndexOperationsGoOnPastFailuresAndReportThemTogether()
		{
			int done = 0;
			var ex = await Assert.ThrowsAsync<AggregateException>(() => new[] { 1, 2, 3 }.ForEachAggregatingAsync(async i =>
			{
				await Task.Yield();
				if (i != 2)
				{
					throw new AgentConnectionException("index " + i);
				}
				done++;
			}, typeof(OperationCanceledException)));

			Assert.Equal(1, done);
			Assert.Equal(2, ex.InnerExceptions.Count);

			// A cancellation stops the run at once and is not wrapped.
			await Assert.ThrowsAsync<OperationCanceledException>(() => new[] { 1, 2 }.ForEachAggregatingAsync(i =>
			{
				done++;
				throw new OperationCanceledException();
			}, typeof(OperationCanceledException)));
			Assert.Equal(2, done);
		}
	}

	public class AgentManagementTests
	{
		private sealed class Repository : ICentralRepositorySettings
		{
			public string ConnectionString { get; set; } = "Data Source=127.0.0.1,1;Initial Catalog=DefragRepository;User ID=sa;Password=x;Connect Timeout=2";
		}

		[Fact]
		public async Task ConsoleRequestsForUnknownPoliciesAndUnreachableServersFail()
		{
			using (var service = new AgentManagementService(new DataContextFactory(new Repository())))
			{
				// A policy the agent has not scheduled can be neither run nor cancelled.
				var run = await Assert.ThrowsAsync<DefragAgentException>(() => service.RunPolicyAsync(42));
				Assert.IsType<ItemNotFoundException>(run.InnerException);
				var cancel = await Assert.ThrowsAsync<DefragAgentException>(() => service.CancelPolicyExecution(42));
				Assert.IsType<ItemNotFoundException>(cancel.InnerException);

				await Assert.ThrowsAsync<AgentConnectionException>(() => service.CheckConnectionAsync(new Repository().ConnectionString));
			}
		}

		[Fact]
		public async Task AnUnknownPolicyIsNamedByItsIdInTheMessage()
		{
			using (var service = new AgentManagementService(new DataContextFactory(new Repository())))
			{
				var run = await Assert.ThrowsAsync<DefragAgentException>(() => service.RunPolicyAsync(42));
				Assert.Equal("Policy with ID '42' wasn't found.", run.InnerException.Message);
			}
		}
	}

	public class AgentConfigurationTests
	{
		[Fact]
		public async Task UnreachableRepositoryAndLicenceStateAreKept()
		{
			var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDefrag", "Agent", "settings.dat");
			var saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
			try
			{
				using (var service = new ConfigurationService())
				{
					service.SetRepositoryConnectionString("Data Source=127.0.0.1,1;Initial Catalog=DefragRepository;User ID=sa;Password=x;Connect Timeout=2");
					Assert.Equal(AgentConfigurationError.ConnectionError, await service.CheckConfigurationAsync());

					// The console pushes an expired licence: it is stored, so the management host refuses to start.
					service.UpdateLicenseInfo(false);
				}
				Assert.False(Settings.Load().ValidLicense);
				Assert.Equal("Data Source=127.0.0.1,1;Initial Catalog=DefragRepository;User ID=sa;Password=x;Connect Timeout=2", Settings.Load().ConnectionString);
			}
			finally
			{
				if (saved != null)
				{
					File.WriteAllBytes(file, saved);
				}
				else
				{
					File.Delete(file);
				}
			}
		}
	}
}
