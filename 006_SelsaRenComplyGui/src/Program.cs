/*
 * Entry point that chooses between the WPF GUI and a command-line mode. With no arguments, or
 * exactly one argument equal to /2015 or /ShowDebugHelpers, it runs the GUI under a MutexLocker
 * built with 2000, and brings the existing window to the front on timeout. Otherwise it
 * initializes console mode and returns the exit code from CommandLineInterface. RunGui starts
 * StartupStopWatch, and StopStartupStopWatch stops it and logs the load time.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using SelsaRen.Comply.Gui.CommandLine;

namespace SelsaRen.Comply.Gui
{
	/// <summary>Program entry</summary>
	class Program
	{
		public static Stopwatch StartupStopWatch = new Stopwatch();

		/// <summary>
		/// Gets whether 2015 interface should be use
		/// </summary>
		public static bool Use2015Interface { get; private set; }

		/// <summary>
		/// Gets whether to show debug helpers to facilitate debugging in the Visual Studio
		/// </summary>
		public static bool ShowDebugHelpers { get; private set; }

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			// Each flag is set only when the single argument matches exactly and case-sensitively;
			// any other arguments go to the command-line path.
			Use2015Interface = (args != null) && (args.Length == 1) && (args[0] == "/2015");
			ShowDebugHelpers = (args != null) && (args.Length == 1) && (args[0] == "/ShowDebugHelpers");

			if (Use2015Interface || ShowDebugHelpers || args.Length == 0) //don't bother with the console - just the gui
			{
				RunGui();
				return 0;
			}

			// Exit code 1 signals failure both here and for any exception thrown by the
			// command-line processing below.
			if (!SelsaRen.Common.Misc.ComConsole.InitializeConsoleMode(args))
			{
				SelsaRen.Common.UI.Forms.MetroMessage.Warning("SelsaRen.Audit.Gui.exe is not a console mode executable. Use SelsaRen.Audit.Gui.com instead", System.Windows.Forms.MessageBoxButtons.OK);
				return 1;
			}

			try
			{
				MainProgram.ConfigureLogging();

				var cliInterface = new CommandLineInterface();
				return cliInterface.Process(args);
			}
			catch (Exception e)
			{
				Common.Logging.Logger.Exception(e);
				Common.Misc.Console.WriteLine("Error: {0}", e.Message);
				return 1;
			}
			finally
			{
				// Flushing in finally lets output written before an exception still reach the
				// console.
				Common.Misc.Console.Out.Flush();
			}
		}

		private static void RunGui()
		{
			try
			{
				StartupStopWatch.Start();

				using (var locker = new Comply.Shared.Helpers.MutexLocker(2000))
				{
					// The handler is registered inside the lock, so only the instance that
					// obtained the mutex logs unhandled exceptions.
					AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
					var application = new App();
					application.InitializeComponent();
					application.Run();
				}
			}
			catch (TimeoutException)
			{
				// Non-fatal exception: timeout means that the app is already running
				TryToBringToFront();
			}
			catch (Exception ex)
			{
				// Fatal!
				Common.UI.ErrorHandlingSupport.DisplayException(ex, true, string.Empty, null, null);
			}
			finally
			{
				// This runs on every path, including the already-running and fatal-error cases.
				MainProgram.StopCommunication();
			}
		}

		private static void TryToBringToFront()
		{
			try
			{
				// The assembly title identifies the window of the instance already running; any
				// failure here is swallowed so startup ends quietly.
				var applicationTitle = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute), false)).Title;
				Shared.Helpers.WindowHelper.BringToFront(applicationTitle);
			}
			catch { }
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			LogHelper.Error("Error in Main method:", e.ExceptionObject);
			if (e.ExceptionObject is Exception)
				LogHelper.Log((Exception)e.ExceptionObject);
		}

		internal static void StopStartupStopWatch()
		{
			StartupStopWatch.Stop();
			// The elapsed time is measured from when RunGui started the watch.
			LogHelper.Log("App loaded in: {0}ms", StartupStopWatch.ElapsedMilliseconds);
		}
	}
}
