/*
 * Entry point of the agent executable. It acts either as a console tool that installs or
 * uninstalls the Windows service or, when launched by the service control manager, as the service
 * host. Process sets up logging, product info and options, checks the argument format, then
 * branches on Environment.UserInteractive. Install goes through ManagedInstallerClass, which runs
 * AgentServiceInstaller with the "/Name=value" arguments built here and then starts the service;
 * uninstall stops the service first. The console paths return 0 on success or when nothing was
 * done, and -1 on failure.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Manage.Agent.WindowsService;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using ConsoleLogger = SelsaRen.Manage.Shared.Classes.ConsoleLogger;

namespace SelsaRen.Manage.Agent
{
	internal class Program
	{
		private static int Main(string[] args)
		{
			return Process(args);
		}

		/// <summary>
		/// Logging is configured first so that the agent's log folder and file name are in place
		/// before anything else runs.
		/// </summary>
		public static int Process(string[] args)
		{
			// Initialize logging
			InitializeLogging();

			// Product info
			ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, null);

			// Manage options
			ManageOptions.Instance.Load();

			try
			{
				// Any exception while checking the arguments prints "Invalid format." and ends
				// with exit code 0.
				foreach (var item in args)
				{
					var pair = item.Trim().Trim(new[] { '/' }).Split('=');
					if (pair.Length != 2 && string.IsNullOrWhiteSpace(pair[0]) && string.IsNullOrWhiteSpace(pair[1]))
					{
						throw new FormatException();
					}
				}
			}
			catch
			{
				ConsoleLogger.Info("Invalid format.");

				return 0;
			}

			string command = String.Empty;
			string account = String.Empty;
			string username = String.Empty;
			string password = String.Empty;

			// Arguments are positional: command, account, username, password. Reading stops at the
			// first missing one and leaves the rest empty; for example "/Control=Install
			// /Account=LocalSystem" sets command and account and leaves username and password as
			// empty strings.
			try
			{
				command = args[0];
				account = args[1];
				username = args[2];
				password = args[3];
			}
			catch
			{ }

			// If running inside window let the user controll install
			if (Environment.UserInteractive)
			{
				// The command must match exactly, including case, because a switch on a string
				// compares ordinally.
				switch (command)
				{
					case "/Control=Install":

						return InstallAndStartService(account, username, password);
					case "/Control=Uninstall":

						return UninstallService();

					default:
						ConsoleLogger.Info("Invalid argument.");

						return 0;
				}
			}
			else
			{
				// Non-interactive means the service control manager started the process;
				// ServiceBase.Run blocks while the service runs and returns when it stops.
				var servicesToRun = new ServiceBase[]
									{
										new AgentService()
									};

				// Here we log any service related exceptions
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ExceptionHandler);

				ServiceBase.Run(servicesToRun);

				return 0;
			}
		}

		private static void ExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			var e = (Exception)args.ExceptionObject;
			ConsoleLogger.Exception(e);
		}

		private static void InitializeLogging()
		{
			Logger.LogFolder = Utils.AgentLogFolder;
			// The machine name makes the file name differ per host, e.g.
			// SelsaRenManageAgent_SRV01.log.
			Logger.LogFileName = $"SelsaRenManageAgent_{Environment.MachineName}.log";
			Logger.Level = LoggingLevel.Info;
			// 10485760 bytes is 10 MiB (10 × 1024 × 1024).
			Logger.MaxLogSize = 10485760;
		}

		private static int InstallAndStartService(string account, string username = null, string password = null)
		{
			try
			{
				// An existing installation is stopped and uninstalled first, so the installer runs
				// against no registered service.
				if (IsServiceInstalled())
				{
					ConsoleLogger.Info("Uninstalling previous version of {0}", AgentService.SERVICE_DISPLAY_NAME);

					UninstallService();
				}

				ConsoleLogger.Info("Installing {0} {1}.{2}.{3}", AgentService.SERVICE_DISPLAY_NAME,
														 Assembly.GetExecutingAssembly().GetName().Version.Major,
														Assembly.GetExecutingAssembly().GetName().Version.Minor,
														Assembly.GetExecutingAssembly().GetName().Version.Build);

				var args = new List<string>();

				// Arguments reach the installer as "/Name=value" pairs in Context.Parameters,
				// where the account is read as "Account". Username and password are forwarded only
				// when both are non-blank, so they must be given as "/Username=..." and
				// "/Password=...". "/LogFile=" with no value and "/LogToConsole=false" keep the
				// installer quiet, and the assembly path, given last, names what to install.
				args.Add(account);
				if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password))
				{
					args.Add(username);
					args.Add(password);
				}
				args.Add("/LogFile=");
				args.Add("/LogToConsole=false");
				args.Add(Assembly.GetExecutingAssembly().Location);

				ManagedInstallerClass.InstallHelper(args.ToArray());

				ConsoleLogger.Info("{0} installed successfully.", AgentService.SERVICE_DISPLAY_NAME);

				return StartService();
			}
			catch (Exception e)
			{
				ConsoleLogger.Exception(e);

				return -1;
			}
		}

		/// <summary>
		/// Reading Status throws when no service with that name exists, so any exception means not
		/// installed.
		/// </summary>
		private static bool IsServiceInstalled()
		{
			try
			{
				using (var sc = new ServiceController(AgentService.SERVICE_NAME))
				{
					var serviceStatus = sc.Status;
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Any state other than Stopped, including StartPending, Paused or StopPending, counts as
		/// started. This throws if the service is not installed, so callers check installation
		/// first or catch.
		/// </summary>
		private static bool IsServiceStarted()
		{
			using (var sc = new ServiceController(AgentService.SERVICE_NAME))
			{
				if (sc.Status == ServiceControllerStatus.Stopped)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		private static int StartService()
		{
			try
			{
				if (IsServiceStarted())
				{
					ConsoleLogger.Info("{0} is already running.", AgentService.SERVICE_DISPLAY_NAME);

					return 0;
				}

				ConsoleLogger.Info("Starting {0} {1}.{2}.{3}", AgentService.SERVICE_DISPLAY_NAME,
														 Assembly.GetExecutingAssembly().GetName().Version.Major,
														Assembly.GetExecutingAssembly().GetName().Version.Minor,
														Assembly.GetExecutingAssembly().GetName().Version.Build);

				using (var sc = new ServiceController(AgentService.SERVICE_NAME))
				{
					if (sc.Status == ServiceControllerStatus.Stopped)
					{
						sc.Start();
						// A start that does not reach Running within 10 seconds throws the
						// ServiceProcess TimeoutException handled below, which gives -1.
						sc.WaitForStatus(ServiceControllerStatus.Running, new System.TimeSpan(0, 0, 10));
					}
				}

				ConsoleLogger.Info("{0} started successfully.", AgentService.SERVICE_DISPLAY_NAME);

				return 0;
			}
			catch (System.ServiceProcess.TimeoutException)
			{
				ConsoleLogger.Info("{0} didn't start in timely manner.", AgentService.SERVICE_DISPLAY_NAME);

				return -1;
			}
			catch (Exception e)
			{
				ConsoleLogger.Exception(e);

				return -1;
			}
		}

		private static int StopService()
		{
			ConsoleLogger.Info("Stopping {0}", AgentService.SERVICE_DISPLAY_NAME);

			if (!IsServiceInstalled())
			{
				ConsoleLogger.Info("{0} is not installed.", AgentService.SERVICE_DISPLAY_NAME);

				return 0;
			}
			if (!IsServiceStarted())
			{
				ConsoleLogger.Info("{0} is not running.", AgentService.SERVICE_DISPLAY_NAME);

				return 0;
			}

			try
			{
				using (var sc = new ServiceController(AgentService.SERVICE_NAME))
				{
					if (sc.Status != ServiceControllerStatus.Stopped)
					{
						sc.Stop();
						// This wait has no timeout, so it blocks until the service actually
						// reports Stopped.
						sc.WaitForStatus(ServiceControllerStatus.Stopped);
					}
				}

				Logger.Info("{0} has stopped.", AgentService.SERVICE_DISPLAY_NAME);

				return 0;
			}
			catch (Exception e)
			{
				ConsoleLogger.Exception(e);

				return -1;
			}
		}

		private static int UninstallService()
		{
			if (!IsServiceInstalled())
			{
				ConsoleLogger.Info("{0} not installed.", AgentService.SERVICE_DISPLAY_NAME);

				return 0;
			}

			ConsoleLogger.Info("Uninstalling {0}.", AgentService.SERVICE_DISPLAY_NAME);

			// Stop service first
			try
			{
				StopService();

				// "/u" makes InstallHelper run the uninstall for the same assembly that was
				// installed.
				ManagedInstallerClass.InstallHelper(new[] { "/u", "/LogFile=", "/LogToConsole=false", Assembly.GetExecutingAssembly().Location });

				ConsoleLogger.Info("{0} uninstalled successfully.", AgentService.SERVICE_DISPLAY_NAME);

				return 0;
			}
			catch (Exception e)
			{
				ConsoleLogger.Exception(e);

				return -1;
			}
		}
	}
}
