using System;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.Types;
using SelsaRen.Updater;

namespace SelsaRen.Complete
{
	/// <summary>
	/// Static entry points for the add-in's menu commands; every method takes the parent window, if
	/// any, for the dialogs it opens.
	/// </summary>
	public static class AddinWrapper
	{
		/// <summary>
		/// Shows About dialog
		/// </summary>
		/// <param name="mainWindow">Parent window reference</param>
		public static void About(IWin32Window mainWindow)
		{
			try
			{
				ActivationUI.ShowAbout(mainWindow, ActivationManager.Instance(null));
			}
			catch (Exception ex)
			{
				CompleteLogger.Instance.Exception(ex);
				// Rethrown after logging, so the caller still sees the failure, unlike the update
				// methods, which swallow theirs.
				throw;
			}
		}

		/// <summary>
		/// Shows activation dialog
		/// </summary>
		/// <param name="mainWindow">Parent window reference</param>
		public static void Activate(IWin32Window mainWindow)
		{
			var activationState = ActivationManager.Instance(null).State;
			// Already activated: only an info message is shown, no activation dialog opens and no
			// telemetry is recorded.
			if (activationState == ActivationState.Activated)
			{
				MetroMessage.Info(mainWindow, GuiStrings.ALREADY_ACTIVATED);
				return;
			}

			// The sensor spans the dialog so the reported status reflects the dialog result. If
			// ShowActivation throws, Dispose is never reached.
			var sensor = new FeatureSensor("Integrator.MainMenu", "Activation");
			var success = ActivationUI.ShowActivation(mainWindow, ActivationManager.Instance(null), false);
			sensor.AddData(new System.Collections.Generic.Dictionary<string, string>
			{
				{"Status", success ? "Success" : "Fail"}
			});
			// Disposed only after the status data is added, so the "Success"/"Fail" entry is part
			// of what the sensor holds.
			sensor.Dispose();
		}

		/// <summary>
		/// Search for product updates
		/// </summary>
		/// <param name="mainWindow">Parent window reference</param>
		/// <param name="isStartup">Indicates whether method is invoked from product startup or not</param>
		public static void CheckForUpdates(IWin32Window mainWindow, bool isStartup)
		{
			CheckForUpdatesInternal(mainWindow, isStartup);
		}

		/// <summary>
		/// Show updates list where it is possible to manage product updates
		/// </summary>
		public static void ManageUpdates(IWin32Window parentForm)
		{
			ManageUpdatesInternal(parentForm);
		}

		/// <summary>
		/// Contacts the support
		/// </summary>
		public static void ContactUs()
		{
			OpenBrowser(HelpUrls.CONTACT_US_URL);
		}

		/// <summary>
		/// Show help
		/// </summary>
		public static void Help()
		{
			OpenBrowser(HelpUrls.URL_HELP);
		}

		/// <summary>
		/// Show SelsaRen product page on the web
		/// </summary>
		public static void ProductPage()
		{
			OpenBrowser(HelpUrls.PRODUCT_PAGE_URL);
		}

		/// <summary>
		/// Show SelsaRen knowledgebase articles where it is possible to search and find some specific answers
		/// </summary>
		public static void ShowKnowledgeBase()
		{
			OpenBrowser(HelpUrls.KNOWLEDGEBASE_URL);
		}

		/// <summary>
		/// Show SelsaRen Support center
		/// </summary>
		public static void SupportCenter()
		{
			OpenBrowser(HelpUrls.SUPPORT_CENTER_URL);
		}

		/// <summary>
		/// Show renewal form
		/// </summary>
		public static void ShowRenewalForm(IWin32Window parentForm)
		{
			RenewalNotificationForm.ShowRenewalNotificationIfNeeded(
				parentForm, ActivationManager.Instance(null), CompleteOptions.Instance);
		}

		/// <summary>
		/// Process.Start with a URL hands it to the shell's default handler; failures here are not
		/// caught.
		/// </summary>
		internal static void OpenBrowser(string linkToOpen)
		{
			Process.Start(linkToOpen);
		}

		#region Utils

		private static void CheckForUpdatesInternal(IWin32Window mainWindow, bool isStartup)
		{
			try
			{
				// The startup path also checks renewal and reads CompleteOptions; a manual check
				// only looks for updates.
				if (isStartup)
				{
					ProductUpdater.CheckForUpdatesAndRenewalAtStartup(mainWindow, CompleteOptions.Instance, ActivationManager.Instance(null));
				}
				else
				{
					ProductUpdater.CheckForUpdates(mainWindow, ActivationManager.Instance(null));
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and shown as a warning, never rethrown, so a failed check
				// cannot break startup or the menu action.
				CompleteLogger.Instance.Exception(ex);
				MetroMessage.Warning(mainWindow, GuiStrings.ERROR_SHOW_UPDATER, MessageBoxButtons.OK);
			}
		}

		private static void ManageUpdatesInternal(IWin32Window parentForm)
		{
			try
			{
				ProductUpdater.ManageUpdates();
			}
			catch (Exception ex)
			{
				CompleteLogger.Instance.Exception(ex);
				MetroMessage.Warning(parentForm, GuiStrings.ERROR_MANAGE_UPDATES, MessageBoxButtons.OK);
			}
		}
		#endregion
	}
}
