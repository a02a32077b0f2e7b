using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using SelsaRen.Comply.Installer.CommandLineInterface;
using SelsaRen.Comply.Installer.CommandLineInterface.Options;
using SelsaRen.Comply.Installer.Installation.Enums;
using Xunit;

namespace ComplySetup.Tests
{
	public class InstallerTests
	{
		[Fact]
		public void EachVerbSelectsItsCommandAndOptions()
		{
			var verbs = new[]
			{
				Tuple.Create("Install", InstallerCommands.Install, typeof(InstallOptions)),
				Tuple.Create("Uninstall", InstallerCommands.Uninstall, typeof(UninstallOptions)),
				Tuple.Create("Upgrade", InstallerCommands.Upgrade, typeof(UpgradeOptions)),
				Tuple.Create("Update", InstallerCommands.Update, typeof(UpdateOptions)),
				Tuple.Create("UpdateRemote", InstallerCommands.UpdateRemote, typeof(UpdateRemoteOptions)),
				Tuple.Create("InstallRemote", InstallerCommands.InstallRemote, typeof(InstallRemoteOptions)),
			};
			foreach (var verb in verbs)
			{
				bool failed = false;
				MainOptions options = MainOptions.GetOptions(new[] { verb.Item1, "--IsSilent" }, () => failed = true);

				Assert.False(failed, verb.Item1);
				Assert.Equal(verb.Item2, options.Command);
				Assert.IsType(verb.Item3, options.SelectedOptions);
				Assert.True(options.SelectedOptions.IsSilent, verb.Item1);
			}
		}

		[Fact]
		public void AnUnknownVerbCallsTheFailureHandlerWhileUnknownOptionsAreSkipped()
		{
			int failures = 0;
			MainOptions.GetOptions(new[] { "Reinstall" }, () => failures++);
			Assert.Equal(1, failures);

			MainOptions options = MainOptions.GetOptions(new[] { "install", "--NoSuchOption" }, () => failures++);
			Assert.Equal(1, failures);
			Assert.Equal(InstallerCommands.Install, options.Command);
		}

		[Fact]
		public void ComponentsAreReadWithoutTheirPathAndBecomeTheInstallType()
		{
			MainOptions options = MainOptions.GetOptions(new[] { "Install", "--Components", @"Setup\Central:WebConsole" }, () => throw new Exception("parse failed"));
			var install = (InstallOptions)options.SelectedOptions;

			Assert.True(install.IsCentralSelected);
			Assert.True(install.IsWebConsoleSelected);
			Assert.False(install.IsAuditingSelected);
			Assert.Equal(InstallType.InstallCentral | InstallType.InstallWebConsole, install.GetInstallerOptions().InstallType);
		}

		[Fact]
		public void AnInstallWithDontRunWizardOnlyChecksItsArguments()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				string console = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaRen.Comply.Installer.Console.exe");
				object exitCode = null;
				// the wizard would wait for a user: the run must end by itself
				var run = new Thread(() => exitCode = Assembly.LoadFrom(console).EntryPoint.Invoke(null, new object[] { new[] { "Install", "--Components=Central", "--ServicePath=" + AppDomain.CurrentDomain.BaseDirectory, "--DontRunWizard" } }));
				run.SetApartmentState(ApartmentState.STA);
				run.IsBackground = true;
				run.Start();

				Assert.True(run.Join(60000));
				Assert.Equal(ProductInstallerConsole.DefaultExitCodeSuccess, exitCode);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				Environment.ExitCode = 0;
			}
		}

		[Fact]
		public void ASilentInstallWithoutComponentsEndsWithMinusOne()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				string console = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaRen.Comply.Installer.Console.exe");
				object exitCode = Assembly.LoadFrom(console).EntryPoint.Invoke(null, new object[] { new[] { "Install", "--IsSilent" } });

				Assert.Equal(ProductInstallerConsole.DefaultExitCodeFail, exitCode);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				Environment.ExitCode = 0;
			}
		}
	}
}
