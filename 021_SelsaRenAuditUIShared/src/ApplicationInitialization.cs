using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Ssc.Installer.Classes;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Controls;
using SelsaRen.Audit.UI.Shared.Forms;
using SelsaRen.Audit.UI.Shared.Reports;
using System.IO;

namespace SelsaRen.Audit.UI.Shared
{
	/// <summary>
	/// Provides methods to support and handle application in/finalization
	/// </summary>
	public static class ApplicationInitialization
	{
		public static void HandleStartupCrash(bool guiMode, Exception ex)
		{
			string folder = FileSystem.UserFolder;

			if (!string.IsNullOrEmpty(folder))
			{
				try
				{
					if (!Directory.Exists(folder))
						Directory.CreateDirectory(folder);

					TextWriter log = new StreamWriter(folder + "\\crash.txt", true);

					log.WriteLine("--------------------------------------");
					log.WriteLine(string.Format(CultureInfo.CurrentCulture, "Application crashed on {0}", DateTime.Now));

					LogException(ex, log);

					log.WriteLine("--------------------------------------\n");
					log.Close();
				}
				catch { }
			}

			if (guiMode)
			{
				MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Unknown error has occur. Please see {0}\\crash.txt", folder),
				  "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
			}
			else
			{
				Console.WriteLine("Unknown error has occur. Please see {0}\\crash.txt", folder);
				Console.WriteLine("Error: {0}", ex.Message);
				Console.WriteLine(ex.StackTrace);
			}
		}

		/// <summary>
		/// Load application options and apply chosen theme
		/// </summary>
		public static void LoadOptionsAndApplayTheming()
		{
			// Connect visual effects
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			ApplicationOptions.Instance.Load();
			Theming.ApplyThemes(ApplicationOptions.Instance);
		}

		/// <summary>
		/// Prepares and starts application's GUI
		/// </summary>
		/// <typeparam name="T">Instance of application's main window</typeparam>
		/// <param name="args">Arguments from command line</param>
		/// <returns>Code indicating exit state</returns>
		public static int RunApplication<T>(string[] args, string pleaseWaitCaption)
		{
			// Register exception handler
			System.Windows.Forms.Application.ThreadException += Application_ThreadException;

			// Initialize static members
			SplashScreen.Title = pleaseWaitCaption;

			AuditRebranding.RebrandActivation();

			//Generate first log file
			var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			Logger.Info(String.Format("{0} {1:0000}.{2:00}.{3:0000} starting", "SelsaRen Audit", version.Major, version.Minor, version.Build));

			LoadOptionsAndApplayTheming();

			// Crate instance of application window (startup form)
			T startupForm = Activator.CreateInstance<T>();

			return StartGui(startupForm as Form);
		}

		/// <summary>
		/// Handles unhandled exceptions of the UI thread
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// Unhanlded exception happened
			DisplayException(e.Exception);
		}

		/// <summary>
		/// Displays and logs the specified exception.
		/// </summary>
		/// <param name="e"></param>
		private static void DisplayException(Exception e)
		{
			try
			{
				Logger.Exception(e);
			}
			catch { }

			try
			{
				ErrorHandlingSupport.DisplayException(e, true, string.Empty, null, null);
			}
			catch (Exception ee)
			{
				try
				{
					Logger.Error("Failed to display exception:");
					Logger.Exception(ee);
				}
				catch { }
			}
		}

		/// <summary>
		/// Logs the specified exception and all its inner exceptions.
		/// </summary>
		/// <param name="ex">The exception to log.</param>
		/// <param name="log">The log writer.</param>
		private static void LogException(Exception ex, TextWriter log)
		{
			if (ex == null)
			{
				log.WriteLine("None");
				return;
			}

			log.WriteLine("Exception: {0}", ex.ToString());
			log.WriteLine("Inner exception:");

			LogException(ex.InnerException, log);
		}


		/// <summary>
		/// Starts the application's GUI:
		/// - starts the SSC host scan
		/// - initializes the "Please wait" form
		/// - runs the main form
		/// </summary>
        private static int StartGui(Form form)
		{
			try
			{
                //Start a SSC Scan
                SscHostScanner.Instance.StartScan(false);

				// Initialize "Please wait" form and open it when other time consuming initializations will be done
				Classes.PleaseWait.Initialize(form);

                Application.Run(form);
			}
			catch (Exception e)
			{
				Logger.Exception(e);
                DisplayException(e);
			}
			finally
			{
				//Stop the communication
                Communication.Instance.StopCommunication();
			}

			return 0;
		}
	}
}
