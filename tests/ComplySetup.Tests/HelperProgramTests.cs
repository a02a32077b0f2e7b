using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using SelsaRen.Comply.UpdaterPostProcessor;
using Xunit;

namespace ComplySetup.Tests
{
	public class HelperProgramTests
	{
		private static int RunProgram(string exeName, params string[] args)
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
			return (int)Assembly.LoadFrom(exe).EntryPoint.Invoke(null, new object[] { args });
		}

		[Fact]
		public void UpgraderRefusesAMissingRepositoryName()
		{
			Assert.Equal(-1, RunProgram("SelsaRen.Audit.Upgrader.exe"));
		}

		[Fact]
		public void DistributedConsoleRefusesMissingOrBadArgumentsWithMinusOne()
		{
			string exe = "SelsaRen.Comply.Processor.Distributed.Console.exe";
			Assert.Equal(-1, RunProgram(exe, "HOST", "folder", "central"));
			Assert.Equal(-1, RunProgram(exe, "HOST", "folder", "central", "0"));
		}

		[Fact]
		public void DistributedConsoleRemovesThe2016VersionAndStartsNoProcessor()
		{
			// no 2016 service runs here and no uninstaller is registered: nothing to remove
			Assert.Equal(0, RunProgram("SelsaRen.Comply.Processor.Distributed.Console.exe", "--uninstall2016"));
		}

		[Fact]
		public void InstallHelperReportsNothingInstalledOnACleanMachine()
		{
			Assert.Equal(0, RunProgram("SelsaRen.Comply.Install.Helper.exe"));
		}

		[Fact]
		public void PostProcessorRunsTheInstallerConsoleOfTheUpdateFolder()
		{
			string localAppData = Path.Combine(Path.GetTempPath(), "ComplySetupTests" + Guid.NewGuid().ToString("N"));
			string previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", localAppData);
			try
			{
				using (var postProcessor = new PostProcessor())
				{
					Assert.Throws<Win32Exception>(() => postProcessor.Run());

					string installerFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
						@"SelsaRen\SelsaRenComply\UpdateFiles\Installer");
					Directory.CreateDirectory(installerFolder);
					File.Copy("/bin/true", Path.Combine(installerFolder, "SelsaRen.Comply.Installer.Console.exe"));

					postProcessor.Run();
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
				Directory.Delete(localAppData, true);
			}
		}
	}
}
