using System;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Complete.Types;
using SelsaRen.Updater;

namespace SelsaRen.Complete
{
    /// <summary>
    /// Provides functionality used by the Automation Addin to interface with the SSMSEventHandler class
    /// </summary>
    public static class AddinWrapper
    {
        /// <summary>
        /// Shows the about form
        /// </summary>
        /// <param name="mainWindow">Parent window of the About form</param>
        public static void About(IWin32Window mainWindow)
        {
            try
            {
                SelsaRen.Common.UI.Classes.ActivationUI.ShowAbout(
                    mainWindow,
                    null,
                    -1);
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
                // The exception is logged and rethrown, so unlike the update entry points the
                // caller still sees the failure and decides how to report it.
                throw;
            }
        }

        /// <summary>
        /// Checks for updates
        /// </summary>
        /// <param name="mainWindow">Parent window of the Updates form</param>
        /// <param name="isStartup">Check if on startup or not</param>
        public static void CheckForUpdates(IWin32Window mainWindow, bool isStartup)
        {
            // The work and its error handling live in the private method, so update failures are
            // logged and shown as a warning and never reach the menu caller.
            CheckForUpdatesInternal(mainWindow, isStartup);
        }

        /// <summary>
        /// Opens the ProductUpdater form
        /// </summary>
        /// <param name="parentForm">Parent form</param>
        public static void ManageUpdates(IWin32Window parentForm)
        {
            ManageUpdatesInternal(parentForm);
        }

        /// <summary>
        /// Opens the browser with the Contact us link
        /// </summary>
        public static void ContactUs()
        {
            OpenBrowser(Properties.HelpUrls.CONTACT_US_URL);
        }

        /// <summary>
        /// Opens the browser with the help link
        /// </summary>
        public static void Help()
        {
            OpenBrowser(Properties.HelpUrls.URL_HELP);
        }

        /// <summary>
        /// Opens the browser with the product page link
        /// </summary>
        public static void ProductPage()
        {
            OpenBrowser(Properties.HelpUrls.PRODUCT_PAGE_URL);
        }

        /// <summary>
        /// Opens the browser with the knowledgebase link
        /// </summary>
        public static void ShowKnowledgeBase()
        {
            OpenBrowser(Properties.HelpUrls.KNOWLEDGEBASE_URL);
        }

        /// <summary>
        /// Opens the browser with the support center link
        /// </summary>
        public static void SupportCenter()
        {
            OpenBrowser(Properties.HelpUrls.SUPPORT_CENTER_URL);
        }

        /// <summary>
        /// Opens the browser with the linked page
        /// </summary>
        /// <param name="linkToOpen">The url of the page to be opened</param>
        internal static void OpenBrowser(string linkToOpen)
        {
            // On .NET Framework, Process.Start with a string uses the shell, so a URL opens in the
            // default browser. Any failure here is not caught and goes back to the caller.
            Process.Start(linkToOpen);
        }

        // ReSharper disable UnusedParameter.Local
        /// <summary>
        /// Checks for updates
        /// </summary>
        /// <param name="mainWindow">Parent form of the Manage Updates form</param>
        /// <param name="isStartup">Check if on startup or not</param>
        private static void CheckForUpdatesInternal(IWin32Window mainWindow, bool isStartup)
        {
            try
            {
                // The startup path also checks renewal and reads the add-in options. A check made
                // from the menu only looks for updates.
                if (isStartup)
                {
                    ProductUpdater.CheckForUpdatesAndRenewalAtStartup(
                    mainWindow,
                    CompleteOptions.Instance,
                    null);
                }
                else
                {
                    ProductUpdater.CheckForUpdates(mainWindow, null);
                }
            }
            catch (Exception ex)
            {
                // The error is logged first, so it is recorded even if showing the warning also
                // fails.
                CompleteLogger.Instance.Exception(ex);
                // The warning is shown instead of rethrowing, so a failed update check never
                // escapes into the host IDE.
                MetroMessage.Warning(mainWindow, Properties.GuiStrings.ERROR_SHOW_UPDATER, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Opens the ProductUpdater form
        /// </summary>
        /// <param name="parentForm">Parent form</param>
        private static void ManageUpdatesInternal(IWin32Window parentForm)
        {
            try
            {
                ProductUpdater.ManageUpdates();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
                // The exception is not rethrown, so the caller gets no sign of the failure beyond
                // this warning.
                MetroMessage.Warning(parentForm, Properties.GuiStrings.ERROR_MANAGE_UPDATES, MessageBoxButtons.OK);
            }
        }
        // ReSharper restore UnusedParameter.Local
    }
}
