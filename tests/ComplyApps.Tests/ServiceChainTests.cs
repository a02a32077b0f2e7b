using System;
using System.IO;
using Microsoft.Win32;
using SelsaRen.Comply;
using SelsaRen.Comply.Service.Core;
using Xunit;

namespace ComplyApps.Tests
{
	// The service key in the (Mono) registry is shared with the installed product: each test puts back what it found.
	[Collection("service registry")]
	public class ServiceChainTests : IDisposable
	{
		private const string ServiceKey = @"System\CurrentControlSet\services\SelsaRenComply";
		private readonly object m_savedVersion;
		private readonly object m_savedConfig;

		public ServiceChainTests()
		{
			using (var key = Registry.LocalMachine.CreateSubKey(ServiceKey))
			{
				m_savedVersion = key.GetValue("CurrentVersion");
				m_savedConfig = key.GetValue("SystemConfig");
			}
		}

		public void Dispose()
		{
			using (var key = Registry.LocalMachine.CreateSubKey(ServiceKey))
			{
				Restore(key, "CurrentVersion", m_savedVersion);
				Restore(key, "SystemConfig", m_savedConfig);
			}
		}

		private static void Restore(RegistryKey key, string name, object value)
		{
			if (value == null)
				key.DeleteValue(name, false);
			else
				key.SetValue(name, value);
		}

		private static void SetCurrentVersion(string version)
		{
			using (var key = Registry.LocalMachine.CreateSubKey(ServiceKey))
				key.SetValue("CurrentVersion", version);
		}

		[Fact]
		public void ServiceStartLoadsTheLoaderAndStartsTheInstanceManager()
		{
			// the configuration's version names the bin folder: here this build's output, where the loader and its libraries stand
			string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
			new SystemConfig { CentralHostName = "localhost", CentralPort = 1, Folder = Path.GetTempPath(), Version = bin }.Save();
			string log = Path.Combine(Constants.DefaultFolder, "SelsaRen.Comply.InstanceManagement.log");
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;

			var proxy = new MainApplicationProxy();
			proxy.OnStart();
			proxy.OnStop();

			string written;
			using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				stream.Seek(before, SeekOrigin.Begin);
				written = new StreamReader(stream).ReadToEnd();
			}
			Assert.Contains("Instance Manager started.", written);
		}

		[Fact]
		public void ServiceStartRefusesAVersionWithoutLoader()
		{
			SetCurrentVersion("no-such-version-" + Guid.NewGuid().ToString("N"));

			var ex = Assert.Throws<Exception>(() => new MainApplicationProxy().OnStart());

			Assert.Contains("Loader assembly doesn't exists", ex.Message);
		}
			[Fact]
		public void InstanceManagerStartsTheProcessorConsoleOfEachInstanceAndStopsItThroughTheStopFile()
		{
			string folder = Path.Combine(Path.GetTempPath(), "complyapps-" + Guid.NewGuid().ToString("N"));
			var config = new SystemConfig { CentralHostName = "localhost", CentralPort = 1, Folder = folder, Version = "test" };
			config.Instances = new System.Collections.Generic.List<InstanceData> { new InstanceData(Environment.MachineName, true, folder) };
			config.Save();
			string log = Path.Combine(Constants.DefaultFolder, "SelsaRen.Comply.InstanceManagement.log");
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;

			var app = new SelsaRen.Comply.InstanceManagement.MainApplication();
			app.Start();
			// the console waits here for its SQL Server; the manager stops it through the stop file and it ends with 0
			System.Threading.Thread.Sleep(8000);
			app.Stop();

			string written;
			using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				stream.Seek(before, SeekOrigin.Begin);
				written = new StreamReader(stream).ReadToEnd();
			}
			Assert.Contains("Starting Comply.Processor:", written);
			Assert.DoesNotContain("Comply.Processor error: exit code", written);
			Assert.Contains("Stopping SelsaRen Comply Instance", written);
			Assert.False(File.Exists(ComplyFileSystem.GetWatchedStopFile(config.Instances[0].Instance)));
		}
	}
}
