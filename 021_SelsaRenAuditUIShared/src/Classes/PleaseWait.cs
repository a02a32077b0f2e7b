/*
 * Shows and hides one shared WaitDialog splash form through a single SplashScreenManager.
 * Initialize must be called first, because Show and Hide both read the field it sets.
 */
namespace SelsaRen.Audit.UI.Shared.Classes
{
    using System.Windows.Forms;

    using SelsaRen.Audit.UI.Shared.Forms;

    using DevExpress.XtraSplashScreen;

    public static class PleaseWait
    {
        #region Fields

        private static SplashScreenManager s_splashScreenManager;

        #endregion

        #region Methods

        public static void Hide()
        {

            // Returns early when no wait form is open, so extra calls to Hide do nothing.
            if (!s_splashScreenManager.IsSplashFormVisible)
            {
                return;
            }
            s_splashScreenManager.CloseWaitForm();
        }
        
        public static void Initialize(Form parent)
        {
            s_splashScreenManager = new SplashScreenManager(parent, typeof(WaitDialog), true, true, 0);
        }

        public static void Show(string caption, string descrption = null)
        {
            // The form opens only when it is not already visible, so repeated calls to Show just
            // update its text. A null caption or description is shown as empty text.
            if (!s_splashScreenManager.IsSplashFormVisible)
            {
                s_splashScreenManager.ShowWaitForm();
            }
            s_splashScreenManager.SetWaitFormCaption(caption ?? "");
            s_splashScreenManager.SetWaitFormDescription(descrption ?? "");
        }

        #endregion
    }
}
