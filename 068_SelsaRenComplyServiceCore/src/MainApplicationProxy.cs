/*
 * Runs as a service front end: it sets up logging and unhandled-exception logging on construction.
 * OnStart loads the loader assembly for the version recorded in the registry into a separate
 * AppDomain and calls Start on its proxy type. OnStop calls Stop the same way.
 */
using System;
using System.IO;
using System.Reflection;
using SelsaRen.Comply.Service.Core.Logging;
using Microsoft.Win32;

namespace SelsaRen.Comply.Service.Core
{
	public class MainApplicationProxy
	{
		public const string ProxyTypeName = "SelsaRen.Comply.Loader.ProxyDomain";
		public const string ProxyStartMethodName = "Start";
		public const string ProxyStopMethodName = "Stop";
		public const string DefaultAppDomainName = "SelsaRenComplyApplication";

		/// <summary>
		/// Set by Initialize and used by OnStop, so OnStart must have run first.
		/// </summary>
		private AssemblyExecutionManager m_manager;

		public MainApplicationProxy()
		{
			ConfigureLogging();
			AttachAppDomainExceptionHandler();
		}

		public void OnStart()
		{
			Initialize();
			ExecuteMethodOnAnotherAppDomain(ProxyStartMethodName);
		}

		public void OnStop()
		{
			ExecuteMethodOnAnotherAppDomain(ProxyStopMethodName);
		}

		private void Initialize()
		{
			Logger.Info("Loading assembly from {0}.", LoaderAssemblyPath);

			if (!File.Exists(LoaderAssemblyPath))
			{
				string message = "Loader assembly doesn't exists: " + LoaderAssemblyPath;
				throw new Exception(message);
			}

			try
			{
				m_manager = new AssemblyExecutionManager();
				// Adds a pattern matching names such as SelsaRen.Comply.X.XmlSerializers to the
				// manager's ignore list before loading.
				m_manager.IgnoreAssemblyNameRegexList.Add(@"SelsaRen\.Comply[\.\w]+XmlSerializers");
				bool assemblyLoaded = m_manager.LoadAssembly(LoaderAssemblyPath, DefaultAppDomainName);

				if (!assemblyLoaded)
				{
					throw new Exception("Failed to load assembly.");
				}
			}
			catch (Exception ex)
			{

				// Load failures are logged and rethrown, so the start fails.
				Logger.Error("Error loading assembly: {0}", ex);
				throw;
			}
		}

		private void ExecuteMethodOnAnotherAppDomain(string methodName)
		{
			// The delegate receives the loaded assembly and the method name, creates a ProxyDomain
			// instance with its parameterless constructor, and calls the named parameterless
			// method; a false result from Execute is logged.
			bool methodResult = m_manager.Execute<string, bool>(LoaderAssemblyPath, methodName, (a, m) =>
				{

					Type type = a.GetType(ProxyTypeName);
					object instance = Activator.CreateInstance(type);
					MethodInfo method = type.GetMethod(m);
					method.Invoke(instance, null);
					return true;
				});

			if (!methodResult)
			{
				Logger.Error("Error executing method \"{0}\" on Loader assembly in a another AppDomain.", methodName);
			}
		}

		internal static void ConfigureLogging()
		{
			// The log is named after this assembly, so Foo.dll logs to Foo.log.
			Logger.LogFileName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".log";
            Logger.LogFolder = Constants.DefaultFolder;
			Logger.Level = LoggingLevel.Information;
		}

		internal void AttachAppDomainExceptionHandler()
		{
			AppDomain.CurrentDomain.UnhandledException += ExceptionHandler;
		}

		private void ExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Exception exception = (Exception)args.ExceptionObject;
			Logger.Exception(exception);
		}

		internal static string CurrentVersion
		{
			get
			{
				// Opened under HKLM with write access requested; returns null when the service key
				// is missing.
				RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenComply", true);
				if (serviceKey == null)
				{
					Logger.Error("Can't read current version from registry - service key is not found.");
					return null;
				}

				return (string) serviceKey.GetValue("CurrentVersion");
				
			}
		}

		public string LoaderAssemblyPath
		{
			get
			{

				// The registry is read again on every access, so the path follows the current
				// version value.
				return Path.Combine(Constants.GetVersionSpecificBinPath(CurrentVersion), "SelsaRen.Comply.Loader.dll");
			}

		}
	}
}
