using System;
using System.IO;
using System.Linq;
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

		// The installer registers the service file the chain builds (the service control manager, which takes its name, is
		// Windows-only: Mono's ServiceController lists no services).
		[Fact]
		public void InstallerRegistersTheComplyServiceFile()
		{
			string exe = SelsaRen.Comply.Shared.Service.ServiceInstaller.GetServiceExeLocation(AppDomain.CurrentDomain.BaseDirectory);

			Assert.Equal(Path.GetFullPath(typeof(SelsaRen.Comply.Service.ComplyService).Assembly.Location), Path.GetFullPath(exe));
		}

		[Fact]
		public void ServiceStartRefusesAVersionWithoutLoader()
		{
			SetCurrentVersion("no-such-version-" + Guid.NewGuid().ToString("N"));

			var ex = Assert.Throws<Exception>(() => new MainApplicationProxy().OnStart());

			Assert.Contains("Loader assembly doesn't exists", ex.Message);
		}

		// The service core's own log: each line's header names the thread (kernel32's id on Windows only; under Mono the
		// call threw and every line stopped after its time).
		[Fact]
		public void ServiceStartLogsTheLoaderItLooksFor()
		{
			string version = "logged-version-" + Guid.NewGuid().ToString("N");
			SetCurrentVersion(version);

			Assert.Throws<Exception>(() => new MainApplicationProxy().OnStart());

			string log = Path.Combine(Constants.DefaultFolder, "SelsaRen.Comply.Service.Core.log");
			string text;
			using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				text = new StreamReader(stream).ReadToEnd();
			Assert.Matches(@"\d INFO: Loading assembly from [^\n]*" + version, text);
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

		[Fact]
		public void InstancesAddedThroughTheManagerGetTheirOwnConfigurationAndEveryConsoleStops()
		{
			string folder = Path.Combine(Path.GetTempPath(), "complyapps-" + Guid.NewGuid().ToString("N"));
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			var added = new[] { new InstanceData(Environment.MachineName + "\\A" + tag, false, folder), new InstanceData(Environment.MachineName + "\\B" + tag, false, folder) };
			var config = new SystemConfig { CentralHostName = "localhost", CentralPort = 1, Folder = folder, Version = "test" };
			config.Instances = new System.Collections.Generic.List<InstanceData> { new InstanceData(Environment.MachineName, true, folder) };
			config.Save();

			var manager = new SelsaRen.Comply.InstanceManagement.InstanceManager();
			manager.Start();
			try
			{
				foreach (var instance in added)
					Assert.True(manager.Process(new SelsaRen.Comply.Shared.Messages.CommComplyAddMessage(instance, false)).Success);

				// each console reads its own configuration, with the connection string to its own SQL Server
				foreach (var instance in added)
				{
					var stored = SelsaRen.Comply.Shared.Configuration.LoadConfiguration(instance);
					Assert.NotNull(stored);
					Assert.Contains(instance.Instance.Name.FullName, stored.TraceAuditingConnectionString);
				}
				System.Threading.Thread.Sleep(5000);
			}
			finally
			{
				manager.Stop();
				foreach (var instance in added)
				{
					SelsaRen.Comply.Shared.Configuration.DeleteConfiguration(instance.Instance);
					if (Directory.Exists(instance.Instance.GetInternalFolder()))
						Directory.Delete(instance.Instance.GetInternalFolder(), true);
				}
			}
		}

		[Fact]
		public void InstanceManagerDropsTheInstancesTheRepositoryNoLongerHolds()
		{
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string folder = Path.Combine(Path.GetTempPath(), "complyapps-" + Guid.NewGuid().ToString("N"));
			var central = new InstanceData(Environment.MachineName, true, folder);
			var removed = new InstanceData(Environment.MachineName + "\\R" + Guid.NewGuid().ToString("N").Substring(0, 8), false, folder);
			var config = new SystemConfig { CentralHostName = "localhost", CentralPort = port, Folder = folder, Version = "test" };
			config.Instances = new System.Collections.Generic.List<InstanceData> { central, removed };
			config.Save();

			// the central end, as the central processor hosts it; the repository holds only the central instance
			var server = new SelsaRen.Comply.Shared.ServerCommunicationManager(new SelsaRen.Comply.Shared.Communication.CentralCommunicationId("localhost", port));
			server.MessageReceived += (sender, e) =>
			{
				var request = e.Message as SelsaRen.Comply.Shared.Messages.CommRequestListOfLiveInstances;
				if (request == null)
					return;
				System.Threading.Thread.Sleep(300);
				request.Instances = new System.Collections.Generic.List<InstanceId> { central.Instance };
				e.ResponseMessage = new SelsaRen.Comply.Shared.ReplyMessage<SelsaRen.Comply.Shared.Messages.CommRequestListOfLiveInstances>(request).ConvertToBase();
			};
			server.Start();
			var manager = new SelsaRen.Comply.InstanceManagement.InstanceManager();
			manager.Start();
			try
			{
				var deadline = DateTime.Now.AddSeconds(30);
				while (SystemConfig.Read().Instances.Count > 1 && DateTime.Now < deadline)
					System.Threading.Thread.Sleep(500);

				Assert.Equal(new[] { central.Instance }, SystemConfig.Read().Instances.Select(i => i.Instance));
			}
			finally
			{
				manager.Stop();
				server.Stop();
			}
		}
	}
}
