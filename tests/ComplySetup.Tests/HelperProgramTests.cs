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

		// the helper's log lines carry their level and text after the header (the header's thread id, kernel32's on
		// Windows, threw under Mono and left each line at its time)
		[Fact]
		public void InstallHelperLogsWhatItDetects()
		{
			RunProgram("SelsaRen.Comply.Install.Helper.exe");
			string log = Path.Combine(SelsaRen.Comply.Install.Helper.Logging.Logger.LogFolder, SelsaRen.Comply.Install.Helper.Logging.Logger.LogFileName);
			long before = new FileInfo(log).Length;

			Assert.Equal(0, RunProgram("SelsaRen.Comply.Install.Helper.exe"));

			using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				stream.Seek(before, SeekOrigin.Begin);
				Assert.Contains("INFO: Detecting installation status.", new StreamReader(stream).ReadToEnd());
			}
		}

		// a version 2 install is compared with the setup's four-part assembly version: a part that grows from one digit
		// to two (minor 9 to 10) is newer, not older
		[Theory]
		[InlineData("2.9.0.0", "2.10.0.0", 4)]
		[InlineData("2.10.0.0", "2.9.0.0", 2)]
		[InlineData("0002.09.0003", "0002.10.0003", 4)]
		[InlineData("2.10.0.0", "2.10.0.0", 1)]
		public void InstallHelperComparesVersionsByNumber(string existing, string setup, int status)
		{
			var getVersionStatus = typeof(SelsaRen.Comply.Install.Helper.Logging.Logger).Assembly.GetType("SelsaRen.Comply.Install.Helper.InstallationInfo")
				.GetMethod("GetVersionStatus", BindingFlags.NonPublic | BindingFlags.Static);

			Assert.Equal(status, (int)getVersionStatus.Invoke(null, new object[] { existing, setup }));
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
