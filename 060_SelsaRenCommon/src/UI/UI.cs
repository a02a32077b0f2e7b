/*
 * Static helpers for two user interface chores: deactivating the license through the activation
 * manager and reporting the result, and showing or hiding one shared wait form. PleaseWait keeps a
 * single splash screen manager for the whole process. Initialize must therefore run before Show or
 * Hide, and a later Initialize replaces the manager.
 */
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraSplashScreen;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    public static class Deactivator
    {
        public static void Deactivate(SelsaRen.Activation.ActivationManager manager, IWin32Window owner)
        {
            // On failure the reason reported by the activation library is included in the warning;
            // success also shows a message.
            if (!SelsaRen.Activation.Activate.Deactivate(manager))
            {
                string errorMessage = "Error while trying to deactivate:\r\n\r\n" +
                    SelsaRen.Activation.Activate.LastActivationReason +
                    "\r\n\r\nNOTE: Internet connection is required" +
                    "\r\n\r\nplease contact customers@vendor.example for additional support";
                MetroMessage.Warning(owner, errorMessage, MessageBoxButtons.OK);
            }
            else
            {
                MetroMessage.Warning(owner, SelsaRen.Common.UI.Properties.GuiStrings.SuccessfullyDeactivated, MessageBoxButtons.OK);
            }
        }
    }
    public static class PleaseWait
    {
        private static SplashScreenManager s_splashScreenManager;

        public static void Hide()
        {
            // Hide does nothing when the wait form is not showing.
            if (!s_splashScreenManager.IsSplashFormVisible)
                return;

            s_splashScreenManager.CloseWaitForm();
        }

        public static void Initialize(Form parent)
        {
            s_splashScreenManager = new SplashScreenManager(parent, typeof(WaitDialog), false, false);
        }

        public static void Show(string caption = null, string descrption = null)
        {
            // Show can be called again while the form is visible to update its texts; a null
            // caption or description clears that text.
            if (!s_splashScreenManager.IsSplashFormVisible)
                s_splashScreenManager.ShowWaitForm();

            s_splashScreenManager.SetWaitFormCaption((caption ?? string.Empty));
            s_splashScreenManager.SetWaitFormDescription((descrption ?? string.Empty));
        }
    }
}
