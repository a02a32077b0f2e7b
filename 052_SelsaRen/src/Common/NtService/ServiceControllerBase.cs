/*
 * Dispatches a service executable by its first argument. Interactive sessions and the --install,
 * --uninstall, --start and --stop commands go through RunInteractive, --update copies the running
 * build's folder over the installed one and restarts the service, and any other case hands
 * NtService to the service host. A subclass must set NtService before Run, since every path reads
 * it. Management paths report through ConsoleLogger and return 0 on success or -1 on failure;
 * uninstall stops the service first and kills leftover host processes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.NtService
{
	public abstract class ServiceControllerBase
	{
		private const int PROCESS_KILL_WAIT = 10000; // ms

		public NtServiceBase NtService { get; protected set; }

		protected abstract void InitializeLogging();

		public int Run(string[] args)
		{
			InitializeLogging();

			// With no arguments the process is treated as a plain run, which outside an
			// interactive session means the service host started it.
			string parameter = "--run";
			if (args.Length > 0)
			{
				parameter = args[0];
			}
			if (Environment.UserInteractive
				|| parameter == "--install"
				|| parameter == "--uninstall"
				|| parameter == "--start"
				|| parameter == "--stop")
			{
				Logger.Header = "EXTERN";
				return RunInteractive(parameter, args);
			}
			else if (parameter == "--update")
			{
				Logger.Header = "UPDATE";
				return UpdateService();
			}
			else
			{
				Logger.Header = "SRVICE";

				// Unhandled exceptions are routed to the console logger only in the hosted path.
				AppDomain.CurrentDomain.UnhandledException += ExceptionHandler;

				ServiceBase[] services = { NtService };
				ServiceBase.Run(services);

				return 0;
			}
		}

		protected virtual bool CheckCustomParameters(string parameter, string[] args, out int returnCode)
		{
			returnCode = 0;
			return false;
		}

		protected virtual bool IsDebugMode()
		{
			return false;
		}

		protected virtual void PreUninstall(bool isUpgrade)
		{
			// Nothing to do in this base class implementation
		}

		private static void CopyDirectory(string sourceDirectory, string targetDirectory)
		{
			var diSource = new DirectoryInfo(sourceDirectory);
			var diTarget = new DirectoryInfo(targetDirectory);

			CopyDirectory(diSource, diTarget);
		}

		private static void CopyDirectory(DirectoryInfo source, DirectoryInfo target)
		{
			if (!Directory.Exists(target.FullName))
				Directory.CreateDirectory(target.FullName);

			// Copy each file into the new directory.
			foreach (FileInfo fi in source.GetFiles())
				fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);

			foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
			{
				DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
				CopyDirectory(diSourceSubDir, nextTargetSubDir);
			}
		}

		private static void ExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			ConsoleLogger.Exception((Exception) args.ExceptionObject);
		}

		private string GetPathOfService()
		{
			// Backslashes and single quotes are escaped for the WQL string literal, so a name a'b
			// is sent as a\'b.
			string escapedName = NtService.Name.Replace("\\", "\\\\").Replace("'", "\\'");
			var searcher = new ManagementObjectSearcher(
				new WqlObjectQuery("SELECT * FROM Win32_Service WHERE Name = '" + escapedName + "'"));
			foreach (ManagementObject queryObj in searcher.Get())
			{
				// The first matching service wins, and the quotes around the registered image path
				// are stripped so Path.GetDirectoryName can take it. Null comes back when no
				// service has this name.
				return queryObj.GetPropertyValue("PathName").ToString().Replace("\"", "");
			}

			return null;
		}

		/// <summary>
		/// An installed copy is first removed as an upgrade, then the assembly is registered
		/// through the install helper and started with the given arguments; any exception gives -1.
		/// </summary>
		private int InstallAndStartService(string[] args = null)
		{
			try
			{
				if (IsServiceInstalled())
				{
					ConsoleLogger.Info("Uninstalling previous version of {0}", NtService.DisplayName);
					UninstallService(true); // is upgrade
				}
				ConsoleLogger.Info("Installing service " + NtService.NameAndVersion);

				ManagedInstallerClass.InstallHelper(new[]
				{
					"/LogFile=",
					"/LogToConsole=false",
					NtService.ServiceAssembly.Location
				});

				ConsoleLogger.Info("{0} installed successfully.", NtService.NameAndVersion);

				return StartService(args);
			}
			catch (Exception ex)
			{
				ConsoleLogger.Exception(ex);
				return -1;
			}
		}

		private bool IsServiceInstalled()
		{
			try
			{
				// Reading Status throws when no service of this name exists, and any exception
				// here is taken as not installed.
				using (var sc = new ServiceController(NtService.Name))
				{
					//Check if property can be read to validate if service is installed
					_ = sc.Status;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		private bool IsServiceStarted()
		{
			using (var sc = new ServiceController(NtService.Name))
			{
				// Every state but Stopped, including pending and paused ones, counts as started.
				return sc.Status != ServiceControllerStatus.Stopped;
			}
		}

		private void KillHostIfRunning()
		{
			try
			{
				// Processes are matched by the service assembly's file name without extension, the
				// current process is skipped, and each kill waits up to PROCESS_KILL_WAIT (10 s).
				// The first exception ends the loop and is only logged.
				foreach (var instance in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(NtService.ServiceAssembly.Location)))
				{
					if (instance != null && instance.Id != Process.GetCurrentProcess().Id)
					{
						instance.Kill();
						instance.WaitForExit(PROCESS_KILL_WAIT);
					}
				}
			}
			catch (Exception ex)
			{
				ConsoleLogger.Exception(ex);
			}
		}

		private int RunInteractive(string parameter, string[] args)
		{
			// Debug mode runs the service in this process and never returns from DebugStart.
			if (IsDebugMode() && parameter == "--run")
			{
				NtService.DebugStart();
				return 0;
			}

			int returnCode;
			if (CheckCustomParameters(parameter, args, out returnCode))
				return returnCode;

			switch (parameter)
			{
				case "--install":
					return InstallAndStartService(args);
				case "--uninstall":
					{
						bool isUpgrade = false;
						if (args.Length > 1)
						{
							// A second argument of --noremove or --upgrade marks the uninstall as
							// an upgrade for PreUninstall.
							if (args[1].Equals("--noremove") || args[1].Equals("--upgrade"))
							{
								isUpgrade = true;
							}
						}
						return UninstallService(isUpgrade);
					}
				case "--start":
					return StartService(args);
				case "--stop":
					return StopService();
				case "--update":
					return UpdateService();
				default:
					ConsoleLogger.Info("Invalid argument.");
					return -1;
			}
		}

		private static string[] GetServiceArguments(string[] args)
		{
			// The command word is dropped, so ["--start", "a"] passes ["a"] to the service; null
			// yields an empty array.
			string[] serviceArgs = args?.Skip(1).ToArray();
			if (serviceArgs == null)
				serviceArgs = new string[0];

			return serviceArgs;
		}

		private int StartService(string[] args = null)
		{
			try
			{
				if (IsServiceStarted())
				{
					ConsoleLogger.Info("{0} is already running.", NtService.DisplayName);
					return 0;
				}
				ConsoleLogger.Info("Starting service " + NtService.NameAndVersion);

				using (var sc = new ServiceController(NtService.Name))
				{
					if (sc.Status == ServiceControllerStatus.Stopped)
					{
						string[] serviceArgs = GetServiceArguments(args);

						sc.Start(serviceArgs);
						// This waits at most five seconds; a timeout throws and is reported as -1
						// by the catch below.
						sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0,0,5));
					}

					// A service that was in a pending state rather than Stopped is not started
					// here, and it falls through to the failure message unless it has already
					// reached Running.
					if (sc.Status == ServiceControllerStatus.Running)
					{
						ConsoleLogger.Info("{0} started successfully.", NtService.DisplayName);
						return 0;
					}
				}

				ConsoleLogger.Info("{0} couldn't start.", NtService.DisplayName);
				return -1;
			}
			catch (Exception ex)
			{
				ConsoleLogger.Exception(ex);
				return -1;
			}
		}

		private int StopService()
		{
			ConsoleLogger.Info("Stopping {0}", NtService.DisplayName);
			if (!IsServiceInstalled())
			{
				ConsoleLogger.Info("{0} is not installed.", NtService.DisplayName);
				return 0;
			}

			if (!IsServiceStarted())
			{
				ConsoleLogger.Info("{0} is not running.", NtService.DisplayName);
				return 0;
			}

			try
			{
				using (var sc = new ServiceController(NtService.Name))
				{
					if (sc.Status != ServiceControllerStatus.Stopped)
					{
						sc.Stop();
						// There is no timeout, so this blocks until the service reports Stopped.
						sc.WaitForStatus(ServiceControllerStatus.Stopped);
					}
				}
				return 0;
			}
			catch (Exception ex)
			{
				ConsoleLogger.Exception(ex);
				return -1;
			}
		}

		private int UninstallService(bool isUpgrade)
		{
			if (!IsServiceInstalled())
			{
				ConsoleLogger.Info("{0} not installed.", NtService.DisplayName);
				KillHostIfRunning();
				return 0;
			}

			// The subclass hook runs while the service may still be running, before StopService.
			PreUninstall(isUpgrade);

			StopService();
			ConsoleLogger.Info("Uninstalling {0}.", NtService.DisplayName);
			try
			{
				ManagedInstallerClass.InstallHelper(new[]
				{
					"/u",
					"/LogFile=",
					"/LogToConsole=false",
					NtService.ServiceAssembly.Location
				});

				ConsoleLogger.Info("{0} uninstalled successfully.", NtService.DisplayName);
				return 0;
			}
			catch (Exception ex)
			{
				ConsoleLogger.Exception(ex);
				return -1;
			}
			finally
			{
				// Leftover host processes are killed whether the helper succeeded or threw.
				KillHostIfRunning();
			}
		}

		private int UpdateService()
		{
			ConsoleLogger.Info("Updating {0}.", NtService.DisplayName);

			if (!IsServiceInstalled())
			{
				ConsoleLogger.Info("{0} is not installed, aborting update.", NtService.DisplayName);
				return -1;
			}

			if (StopService() != 0)
			{
				//stop service failed
				ConsoleLogger.Info("{0} cannot be stopped, aborting update.", NtService.DisplayName);
				return -1;
			}

			try
			{
				// The destination is the folder of the registered service image and the source is
				// the folder of the assembly now running; copying a folder onto itself is refused.
				string destination = Path.GetDirectoryName(GetPathOfService());
				string source = Path.GetDirectoryName(NtService.ServiceAssembly.Location);

				if (string.Compare(destination, source, StringComparison.OrdinalIgnoreCase) == 0)
				{
					ConsoleLogger.Info("Source and destination are the same, aborting update.");
					return -1;
				}

				// Files are overwritten recursively, and files present only in the destination are
				// left in place.
				CopyDirectory(source, destination);
				return StartService();
			}
			catch (Exception ex)
			{
				ConsoleLogger.Exception(ex);
				return -1;
			}
		}
	}
}
