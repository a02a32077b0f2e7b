using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.UI;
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

		// MainForm's "From template" menu item opens PolicyForm(template), which builds its policy through this view model.
		[Fact]
		public void PolicyFromTemplate_TakesTheTemplateThresholdsAndOnlyTheFiltersItDefines()
		{
			// Program.Main sets its service locator after the licence check; the view model reads its factories from it.
			Type program = typeof(PolicyTemplate).Assembly.GetType("SelsaRen.Defrag.UI.Program");
			Type locator = typeof(PolicyTemplate).Assembly.GetType("SelsaRen.Defrag.UI.ServiceLocator");
			program.GetProperty("Services", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.SetValue(null, Activator.CreateInstance(locator, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new Settings(), null }, null));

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
	}
}
