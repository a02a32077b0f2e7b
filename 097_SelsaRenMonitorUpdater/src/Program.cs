/*
 * Runs a one-shot update check for the monitor product. It sets up logging, the product identity
 * and theming, then passes an owner form, the options and the monitor's activation manager to the
 * updater. Exceptions in Main are logged. Unhandled UI-thread exceptions are logged and shown as a
 * crash dialog, with each reporting step guarded so that a failure while reporting stops there.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Monitor.Shared;
using SelsaRen.Updater;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Monitor.Updater
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			// Registered first so that UI-thread exceptions raised during the check are routed to
			// DisplayException.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			try
			{
				InitLogging("SelsaRenMonitorUpdater.log");
				// The monitor's product (its activation product's id), so that the check asks for the monitor's key.
				ProductInfo.Instance.Initialize(SelsaRenProductId.Monitor, Assembly.GetExecutingAssembly().GetName().Version);

				Application.EnableVisualStyles();

				// Set on the loaded instance, so whatever theme the options file held is replaced
				// for this run.
				UpdateOptions.Instance.Theme = "Visual Studio 2013 Dark";
				Theming.ApplyThemes(UpdateOptions.Instance);

				ProductUpdater.CheckForUpdates(GetOwner(), UpdateOptions.Instance, MonitorActivation.Instance.Manager);
			}
			catch (Exception e)
			{
				Logger.Exception(e);
			}
		}

		/// <summary>
		/// Gets the parent form for dialogs
		/// </summary>
		public static Form GetOwner()
		{
			try
			{
				// Its black background matches the transparency key, so the borderless window is
				// see-through while its taskbar entry and icon still give dialogs a parent.
				Form owner = new Form()
				{
					ShowInTaskbar = true,
					AllowTransparency = true,
					BackColor = System.Drawing.Color.Black,
					TransparencyKey = System.Drawing.Color.Black,
					StartPosition = FormStartPosition.CenterScreen,
					FormBorderStyle = FormBorderStyle.None,
					Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location)
				};
				owner.Show();
				return owner;
			}
			catch
			{
			}

			// Reached when creating or showing the form throws, for example if the icon cannot be
			// extracted.
			return null;
		}

		public static void InitLogging(string logFileName)
		{
			Logger.LogFileName = logFileName;
			Logger.LogFolder = FileSystem.MonitorLogFolder;
			// 5242880 bytes = 5 × 1024 × 1024, that is 5 MiB.
			Logger.MaxLogSize = 5242880;
			Logger.Level = SelsaRen.Common.Logging.LoggingLevel.DebugPlus;
		}

		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			DisplayException(e.Exception);
		}

		static void DisplayException(Exception e)
		{
			try
			{
				Logger.Exception(e);
			}
			catch
			{

			}

			try
			{
				// GetOwner builds and shows a new owner form on every crash report.
				ErrorHandlingSupport.HandleCrash(GetOwner(), e);
			}
			catch (Exception ex)
			{
				try
				{
					Logger.Error("Failed to display exception:");
					Logger.Exception(ex);
				}
				catch { }
			}
		}
	}
}
