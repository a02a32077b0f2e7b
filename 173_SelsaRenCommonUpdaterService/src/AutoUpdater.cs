/*
 * Static entry points that forward update checks to AutoUpdateWizard, either on demand for a
 * parent form, at start-up, or at start-up for add-ins with a caller-supplied window, icon and
 * product info.
 */
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UpdaterService.UI;
using SelsaRen.Common.Settings;

namespace SelsaRen.Common.UpdaterService
{
    public class AutoUpdater
	{
        public static void CheckForUpdates(Form parentForm)
        {
            AutoUpdateWizard.CheckForUpdates(parentForm);
        }

	    public static void CheckForUpdatesAtStart()
	    {
		    AutoUpdateWizard.CheckForUpdatesAtStart();
	    }

	    public static void CheckForUpdatesForAddinsAtStart(IWin32Window parent, Icon icon, Misc.IProductInfo productInfo)
	    {
		    AutoUpdateWizard.CheckForUpdatesForAddinsAtStart(parent, icon, productInfo);
		}

		public static void CheckForUpdatesAtStart(string helpTopic)
		{
			AutoUpdateWizard.CheckForUpdatesAtStart();
		}

        /// <summary>
        /// Sets the static manifest timeout used by every AppUpdaterEx download, runs the start-up
        /// check, then resets it to DEFAULT_MANIFEST_TIMEOUT rather than to any value set earlier.
        /// </summary>
        public static void CheckForUpdatesAtStart(int timeout)
        {
			// Set manifest download timeout
            AppUpdaterEx.ManifestTimeout = timeout;

			// Run checks
            AutoUpdateWizard.CheckForUpdatesAtStart();

			// Restore default timeout
			AppUpdaterEx.ManifestTimeout = AppUpdaterEx.DEFAULT_MANIFEST_TIMEOUT;
        }
    }
}
