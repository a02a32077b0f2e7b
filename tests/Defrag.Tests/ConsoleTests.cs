using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Defrag.UI;
using SelsaRen.Defrag.UI.Controls.PolicyTabs;
using SelsaRen.Defrag.UI.ViewModels;
using Xunit;

namespace Defrag.Tests
{
	// The console's policy parts that run without a repository: the policy templates (thresholds, kept in the console's own
	// encrypted file) and the schedule editor's schedule written into the policy's schedule entity.
	public class ConsolePolicyTests
	{
		[Fact]
		public void TemplateThresholds_AreSavedEncryptedAndReadBack()
		{
			string name = "DefragTests " + Guid.NewGuid().ToString("N");
			var factory = new PolicyTemplateFactory();
			try
			{
				factory.Save(new PolicyTemplate
				{
					Name = name,
					Description = "Nightly rebuild",
					RebuildType = RebuildStat.Online,
					ReorganizeFragmentationThreshold = 12,
					RebuildFragmentationThreshold = 35,
					ScanDensity = ScanDensity.Sampled,
					DefinesProcessorLoadThreshold = true,
					ProcessorLoadThreshold = 70,
					DefinesMinPages = true,
					MinPages = 500,
					NeedToRebuild = true,
					UserTemplate = true
				});

				PolicyTemplate read = new PolicyTemplateFactory().Templates.Single(t => t.Name == name);
				Assert.Equal(12, read.ReorganizeFragmentationThreshold);
				Assert.Equal(35, read.RebuildFragmentationThreshold);
				Assert.Equal(RebuildStat.Online, read.RebuildType);
				Assert.Equal(ScanDensity.Sampled, read.ScanDensity);
				Assert.True(read.DefinesProcessorLoadThreshold);
				Assert.Equal(70, read.ProcessorLoadThreshold);
				Assert.Equal(500, read.MinPages);
				Assert.False(read.DefinesMaxPages);
				Assert.True(read.NeedToRebuild && read.UserTemplate);

				string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDefrag", "templates.dat");
				Assert.DoesNotContain("Nightly rebuild", File.ReadAllText(file));

				// A second template of the same name is refused.
				Assert.Throws<InsertDuplicateKeyRowException>(() => factory.Save(new PolicyTemplate { Name = name }));
			}
			finally
			{
				var cleanup = new PolicyTemplateFactory();
				PolicyTemplate saved = cleanup.Templates.FirstOrDefault(t => t.Name == name);
				if (saved != null)
					cleanup.Remove(saved);
			}
		}

		[Fact]
		public void UnreadableTemplatesFile_IsNotWrittenOver()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDefrag", "templates.dat");
			byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
			byte[] unreadable = System.Text.Encoding.ASCII.GetBytes("not a templates file");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, unreadable);
			try
			{
				var factory = new PolicyTemplateFactory();
				Assert.Empty(factory.Templates);
				Assert.Throws<ApplicationException>(() => factory.Save(new PolicyTemplate { Name = "DefragTests " + Guid.NewGuid().ToString("N"), RebuildType = RebuildStat.Online }));
				Assert.Equal(unreadable, File.ReadAllBytes(file));
			}
			finally
			{
				if (kept != null)
					File.WriteAllBytes(file, kept);
				else
					File.Delete(file);
			}
		}

		// Program.Main sets its service locator after the licence check; the view model reads its factories from it.
		private static void SetProgramServices(RepositoryConnection repository = null)
		{
			Type program = typeof(PolicyTemplate).Assembly.GetType("SelsaRen.Defrag.UI.Program");
			Type locator = typeof(PolicyTemplate).Assembly.GetType("SelsaRen.Defrag.UI.ServiceLocator");
			program.GetProperty("Services", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.SetValue(null, Activator.CreateInstance(locator, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new Settings(), repository }, null));
		}

		// The schedule tab fills its editor half a second after it is given the view model.
		// The screens' thread as the test stands for it: what is posted to it runs when the wait below pumps it.
		private sealed class ScreenThreadContext : SynchronizationContext
		{
			public readonly System.Collections.Concurrent.ConcurrentQueue<Action> Posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();

			public override void Post(SendOrPostCallback d, object state) => Posted.Enqueue(() => d(state));
		}

		private static void WaitForScheduleTab(Func<bool> shown = null)
		{
			var context = SynchronizationContext.Current as ScreenThreadContext;
			for (var until = DateTime.Now.AddSeconds(1.5); DateTime.Now < until || (shown != null && !shown() && DateTime.Now < until.AddSeconds(20)); Thread.Sleep(20))
			{
				while (context != null && context.Posted.TryDequeue(out Action posted))
					posted();
				Application.DoEvents();
			}
		}

		// MainForm's "From template" menu item opens PolicyForm(template), which builds its policy through this view model.
		[Fact]
		public void PolicyFromTemplate_TakesTheTemplateThresholdsAndOnlyTheFiltersItDefines()
		{
			SetProgramServices();

			var template = new PolicyTemplate
			{
				Description = "Nightly rebuild",
				RebuildType = RebuildStat.Online,
				ReorganizeFragmentationThreshold = 12,
				RebuildFragmentationThreshold = 35,
				ScanDensity = ScanDensity.Sampled,
				DefinesMinPages = true,
				MinPages = 500,
				DefinesProcessorLoadThreshold = true,
				ProcessorLoadThreshold = 70,
				NeedToRebuild = true
			};
			var policy = new Policy { Schedule = new PolicySchedule(), MaxPages = 4000 };
			var viewModel = new PolicyViewModel(template, policy);

			Assert.Same(policy, viewModel.Policy);
			Assert.Equal("Nightly rebuild", policy.Description);
			Assert.Equal(12, policy.ReorganizeFragmentationThreshold);
			Assert.Equal(35, policy.RebuildFragmentationThreshold);
			Assert.Equal(RebuildStat.Online, viewModel.Rebuild);
			Assert.Equal(ScanDensity.Sampled, policy.ScanDensity);
			Assert.Equal(500, policy.MinPages);
			Assert.Equal(70, policy.MaxProcessorLoadCheck);
			// Filters the template leaves undefined keep the policy's own values.
			Assert.Equal(4000, policy.MaxPages);
			Assert.Null(policy.MaxMemoryUsageCheck);
			Assert.True(policy.NeedRebuild);
			Assert.False(policy.NeedReorganize);
		}

		// MainForm's "New policy" opens PolicyForm: on OK its thresholds and schedule tabs write what they show into the policy,
		// which the form's repository context then saves (the repository needs SQL Server: no connection is opened here).
		// PolicyForm(id) wraps the stored policy in a new view model, and the tabs show its thresholds and schedule again.
		[Fact]
		public async Task NewPolicy_TabsWriteThresholdsAndScheduleToThePolicyAndShowThemAgain()
		{
			// The console's screens run on one thread: the schedule tab's delayed fill is posted to it, and WaitForScheduleTab
			// runs it there (without a context it ran on a pool thread; Mono installs a WinForms context with each new control,
			// and that context posts to the thread that first used it, which may be another test's). Set after the last
			// control is made (the thresholds tab makes some when given the view model), which would replace it.
			SynchronizationContext previousContext = SynchronizationContext.Current;
			try
			{
				SetProgramServices(new RepositoryConnection { ConnectionString = "Data Source=localhost;Initial Catalog=SelsaRenDefragTests;Integrated Security=True" });
				Policy policy;
				using (var form = new PolicyForm())
				{
					TabControl.TabPageCollection pages = form.Controls.OfType<TabControl>().Single().TabPages;
					var thresholds = (ThresholdControl)pages[1].Controls[0];
					var schedule = (ScheduleTab)pages[2].Controls[0];
					WaitForScheduleTab();
					// The defaults: both methods, reorganize from 10%, rebuild from 30%.
					Assert.True(thresholds.NeedRebuild && thresholds.NeedReorganize);
					Assert.Equal(30, thresholds.RebuildValue);
					Assert.Equal(10, thresholds.ReorganizeValue);

					// The user's choices.
					thresholds.RebuildValue = 35;
					thresholds.ReorganizeValue = 12;
					thresholds.FragmentationScanDensity = ScanDensity.Sampled;
					schedule.Controls.OfType<AxSchedule>().Single().SetSchedule(
						new WeeklySchedule(1, WeekDay.Mon | WeekDay.Thu, new DailyOccurance(new Time(22, 30, 0)), new Duration(new DateTime(2030, 1, 7))));

					// What OK does before it saves.
					await thresholds.CommitChangesAsync(null, CancellationToken.None);
					await schedule.CommitChangesAsync(null, CancellationToken.None);
					policy = form.PolicyViewModel.Policy;
				}

				Assert.Equal(12, policy.ReorganizeFragmentationThreshold);
				Assert.Equal(35, policy.RebuildFragmentationThreshold);
				Assert.Equal(ScanDensity.Sampled, policy.ScanDensity);
				Assert.True(policy.NeedRebuild && policy.NeedReorganize);
				Assert.Equal(PolicyScheduleType.Daily, policy.Schedule.Type);
				Assert.Equal(DaysOfWeek.Monday | DaysOfWeek.Thursday, policy.Schedule.Days);
				Assert.Equal(new DateTime(2030, 1, 7, 22, 30, 0), policy.Schedule.DateTime.LocalDateTime);

				// The stored policy opened again.
				using (var thresholds = new ThresholdControl())
				using (var schedule = new ScheduleTab())
				{
					var stored = new PolicyViewModel(policy);
					thresholds.SetViewModel(stored);
					SynchronizationContext.SetSynchronizationContext(new ScreenThreadContext());
					schedule.SetViewModel(stored);
					WaitForScheduleTab(() => schedule.Controls.OfType<AxSchedule>().Single().GetSchedule() is WeeklySchedule);

					Assert.Equal(35, thresholds.RebuildValue);
					Assert.Equal(12, thresholds.ReorganizeValue);
					Assert.Equal(ScanDensity.Sampled, thresholds.FragmentationScanDensity);
					var shown = Assert.IsType<WeeklySchedule>(schedule.Controls.OfType<AxSchedule>().Single().GetSchedule());
					Assert.Equal(WeekDay.Mon | WeekDay.Thu, shown.EveryWeekOnDays);
					Assert.Equal(new TimeSpan(22, 30, 0), shown.DailyOccurance.OnceAt.ToTimeSpan());

					// OK again without changes keeps them.
					await thresholds.CommitChangesAsync(null, CancellationToken.None);
					await schedule.CommitChangesAsync(null, CancellationToken.None);
				}
				Assert.Equal(12, policy.ReorganizeFragmentationThreshold);
				Assert.Equal(35, policy.RebuildFragmentationThreshold);
				Assert.Equal(ScanDensity.Sampled, policy.ScanDensity);
				Assert.Equal(DaysOfWeek.Monday | DaysOfWeek.Thursday, policy.Schedule.Days);
				Assert.Equal(new TimeSpan(22, 30, 0), policy.Schedule.DateTime.LocalDateTime.TimeOfDay);
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previousContext);
			}
		}

		[Fact]
		public void EditorSchedule_IsWrittenToThePolicyScheduleAndReadBack()
		{
			var entity = new PolicySchedule();
			var schedule = new PolicyScheduleViewModel(entity);

			// Weekly on Monday and Thursday at 22:30, from Monday 7 January 2030.
			schedule.AxScheduleInfo = new WeeklySchedule(1, WeekDay.Mon | WeekDay.Thu, new DailyOccurance(new Time(22, 30, 0)), new Duration(new DateTime(2030, 1, 7)));

			Assert.Equal(PolicyScheduleType.Daily, entity.Type);
			Assert.Equal(DaysOfWeek.Monday | DaysOfWeek.Thursday, entity.Days);
			Assert.Equal(new DateTime(2030, 1, 7, 22, 30, 0), entity.DateTime.LocalDateTime);
			Assert.False(string.IsNullOrEmpty(entity.Description));

			var read = new PolicyScheduleViewModel(entity);
			Assert.Equal(PolicyScheduleType.Daily, read.Type);
			Assert.Equal(WeekDay.Mon | WeekDay.Thu, read.Days);
			Assert.Equal(22, read.DateTime.Hour);
			Assert.Equal(30, read.DateTime.Minute);
			// The agent's next run of that schedule after the Monday run: Thursday at the same time.
			Assert.Equal(new DateTime(2030, 1, 10, 22, 30, 0), entity.GetNextRun(new DateTimeOffset(new DateTime(2030, 1, 7, 23, 0, 0))).Value.LocalDateTime);

			// A one-time schedule runs once, at its time.
			var once = new DateTime(2031, 5, 4, 6, 15, 0);
			schedule.AxScheduleInfo = new OneTimeSchedule(once);
			Assert.Equal(PolicyScheduleType.Once, entity.Type);
			Assert.Equal(DaysOfWeek.None, entity.Days);
			Assert.Equal(once, new PolicyScheduleViewModel(entity).DateTime);
			Assert.Null(entity.GetNextRun(new DateTimeOffset(once.AddMinutes(1))));
		}

		// The policy editor's thresholds tab offers the scan modes as radio items captioned with the mode's name.
		[Fact]
		public void ThresholdTab_CaptionsTheScanModesWithTheirNames()
		{
			using (var thresholds = new ThresholdControl())
			{
				Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
				all = c => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
				var modes = all(thresholds).OfType<DevExpress.XtraEditors.RadioGroup>().Single();
				Assert.Equal(new[] { "Limited", "Detailed", "Sampled" }, modes.Properties.Items.Select(i => i.Description));
			}
		}
	}

	public class ConsoleAgentClientTests
	{
		[Fact]
		public async Task AFailedRefreshLeavesTheClientFreeForTheNextOne()
		{
			// Nothing listens on port 1, so every call to the agent fails.
			Type client = typeof(PolicyTemplate).Assembly.GetType("SelsaRen.Defrag.UI.Clients.ManagementServiceClient");
			var service = (SelsaRen.Defrag.Shared.Services.IManagementService)Activator.CreateInstance(client, "net.tcp://127.0.0.1:1/ManagementService");
			await Assert.ThrowsAnyAsync<Exception>(() => service.RefreshServersAsync(false, ScanDensity.Limited));
			// The failed call leaves the client free: the next one asks the agent again instead of returning at once.
			await Assert.ThrowsAnyAsync<Exception>(() => service.RefreshServersAsync(false, ScanDensity.Limited));
		}
	}
}
