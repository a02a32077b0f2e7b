using System;
using System.Windows.Forms;
using SelsaRen.UnitTest.UI.Controls;
using SelsaRen.UnitTest.UI.Forms;

using SelsaRen.Activation;
using SelsaRen.Common.UI.Classes;

using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Utility.Options;
using SelsaRen.Updater;

namespace SelsaRen.UnitTest.UI
{
    /// <summary>
    /// Provides activation and update services.
    /// </summary>
    public static class ActivationHelper
    {
        private static UnitTest2019ActivationManager s_activationManager = null; // storage for the activation manager

        /// <summary>
        /// Helper function for getting the ActivationManager
        /// </summary>
        /// <returns>ActivationManager</returns>
        internal static ActivationManager GetActivationManagerInstance()
        {
            try
            {
                // The manager is created lazily on first use and then reused, so every caller
                // shares one instance; this is not synchronised, so two threads arriving together
                // could each create one.
                return s_activationManager ?? (s_activationManager = new UnitTest2019ActivationManager());
            }
            catch (Exception ex)
            {
                // A failing constructor is logged and swallowed, leaving the field null so the
                // next call tries again.
                LogHelper.LogException("Error in GetActivationManagerInstance: {0}", ex);
            }
            // Reached only when construction threw; the state checks below dereference the result
            // without a null test.
            return null;
        }

        /// <summary>
        /// Shows form for activating the product
        /// </summary>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowActivationForm()
        {
            bool res =
            ActivationUI.ShowActivation(null, GetActivationManagerInstance(), false);
            // The activation UI reports only success or not, so every non-success outcome is
            // mapped to No rather than Cancel.
            return res ? DialogResult.OK : DialogResult.No;
        }

        /// <summary>
        /// Shows form for starting the evaluation period
        /// </summary>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowEvaluationForm()
        {
            bool res = ActivationUI.ShowTrialNotice(null, GetActivationManagerInstance());

            return res ? DialogResult.OK : DialogResult.No;
        }

        /// <summary>
        /// Shows form for checking for updates or install update if available
        /// </summary>
        /// <param name="parentForm">Form that should serve as parent form for show additional forms</param>
        public static void ShowCheckForUpdates(IWin32Window parentForm)
        {
            try
            {
                // Preserve the Show Update On Startup setting as no need to update on every check
                UnitTestInfo ui = new UnitTestInfo();
                // The updater may overwrite this option while it runs; the value read here is
                // written back afterwards so a manual check leaves the startup preference as the
                // user set it.
                bool showUpdateOnStartupSetting = UnitTestsOptions.Instance.ShowUpdateOnStartup;
                ProductUpdater.CheckForUpdates(parentForm, GetActivationManagerInstance());

                // Skipped if CheckForUpdates throws, in which case whatever the updater wrote
                // stays in place.
                UnitTestsOptions.Instance.ShowUpdateOnStartup = showUpdateOnStartupSetting;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Showing app updater", ex);

                // The full exception text is shown to the user ahead of the help string, not only
                // logged.
                MetroMessagesUnitTest.Message(ex.ToString() + Environment.NewLine + Properties.HelpStrings.ERROR_SHOW_UPDATER, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks if product is activated
        /// </summary>
        /// <returns>True if activated</returns>
        public static bool IsProductActivated()
        {
            return (GetActivationManagerInstance().State == ActivationState.Activated);
        }

        /// <summary>
        /// Checks if product is under any kind of OE (trial or extended)
        /// </summary>
        /// <returns>True if under evaluation</returns>
        public static bool IsProductInAnyEvaluation()
        {
            // Both checks compare against the same state, so this is true exactly when
            // IsProductInEvaluation is true.
            return IsProductInEvaluation() || IsProductInExtendedEvaluation();
        }

        /// <summary>
        /// Checks if product is under evaluation period
        /// </summary>
        /// <returns>True if under evaluation</returns>
        public static bool IsProductInEvaluation()
        {
            return (GetActivationManagerInstance().State == ActivationState.InEvaluation);
        }

        /// <summary>
        /// Checks if product is under extended evaluation period
        /// </summary>
        /// <returns>True if under evaluation</returns>
        public static bool IsProductInExtendedEvaluation()
        {
            // Compares against InEvaluation, the same state IsProductInEvaluation uses, so the two
            // methods always agree.
            return (GetActivationManagerInstance().State == ActivationState.InEvaluation);
        }

        /// <summary>
        /// Checks if product is evaluation is expired
        /// </summary>
        /// <returns>True if product is in evaluation is expired</returns>
        public static bool IsEvaluationExpired()
        {
            return (GetActivationManagerInstance().State == ActivationState.EvaluationExpired);
        }

    }
}
