using System.Windows.Forms;

namespace SelsaRen.Common.Misc
{
    using SelsaRen.Common.UpdaterService.UI;
    using SelsaRen.Common.UpdaterService;

	public class AutoUpdater 
	{
        public static void CheckForUpdates(Form parentForm)
        {
       
            // All entry points forward to AutoUpdateWizard; this class holds no state of its own.
            AutoUpdateWizard.CheckForUpdates(parentForm);
        }
        

        /// <summary>
        /// Checks for updates based on update settings.
        /// Displays a dialog indicating results of the check, or does check silently if the dialog is turned off in settings. 
        /// Method is blocking.
        /// </summary>
        public static void CheckForUpdatesAtStart()
        {
            AutoUpdateWizard.CheckForUpdatesAtStart();
        }

        public static void CheckForUpdatesForAddinsAtStart(System.Windows.Forms.IWin32Window parent,
            System.Drawing.Icon icon, SelsaRen.Common.Misc.IProductInfo productInfo)
        {
            AutoUpdateWizard.CheckForUpdatesForAddinsAtStart(parent, icon, productInfo);
        }

        /// <summary>
        /// The ref flag is passed through so the callee can update the caller's show-on-startup
        /// choice.
        /// </summary>
        public static void CheckForUpdatesForAddinsAtStart(System.Windows.Forms.IWin32Window parent,
            System.Drawing.Icon icon, SelsaRen.Common.Misc.IProductInfo productInfo, ref bool showOnStartup)
        {
            AutoUpdateWizard.CheckForUpdatesForAddinsAtStart(parent, icon, productInfo, ref showOnStartup);
        }


        /// <summary>
        /// Checks for updates based on update settings.
        /// Displays a dialog indicating results of the check, or does check silently if the dialog is turned off in settings. 
        /// Method is blocking.
        /// </summary>
        public static void CheckForUpdatesAtStart(string helpTopic)
        {
            // The help topic is accepted but not passed on, so this overload behaves the same as
            // the one without arguments.
            AutoUpdateWizard.CheckForUpdatesAtStart();
        }

        /// <summary>
        /// Checks for updates based on update settings.
        /// Displays a dialog indicating results of the check, or does check silently if the dialog is turned off in settings. 
        /// Method is blocking.
        /// </summary>
        public static void CheckForUpdatesAtStart(int timeout)
        {
            // The timeout is set on a static shared by all callers, so it affects any check that
            // runs until it is reset below.
            AppUpdaterEx.ManifestTimeout = timeout;
            AutoUpdateWizard.CheckForUpdatesAtStart();
            // The reset to 100000 runs only if the check returns normally; an exception leaves the
            // custom timeout in place.
            AppUpdaterEx.ManifestTimeout = 100000;  // restore		            
        }
    }
} 
