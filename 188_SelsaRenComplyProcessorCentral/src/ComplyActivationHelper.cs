using System;
using SelsaRen.Activation;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Licence checks for the central service. Every reader calls Refresh before looking at the
    /// activation manager, so results reflect the latest stored activation data.
    /// </summary>
    public static class ComplyActivationHelper
    {
        #region Methods

        public static bool IsActivated()
        {
            return ReleaseActivationCheck();
        }

        /// <summary>
        /// Returns true only when the activation manager reports the product as runnable; any
        /// exception during refresh or the check is logged and treated as not activated.
        /// </summary>
        static bool ReleaseActivationCheck()
        {
            try
            {
                var activationManager = DllActivationManager<Comply2014ActivationManager>.Instance;

                // Should not be any attempt to activate in manager process, only to validate
                // Any bad consequences of this will be limited as it happens once after re-activating in GUI
                activationManager.Refresh();

                if (activationManager.IsRunnable)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Comply.LogHelper.Log(ex, string.Format("Error performing activation check"));

                return false;
            }

            return false;
        }

        /// <summary>
        /// Same as the release check, except that one named machine and user combination skips
        /// activation entirely.
        /// </summary>
        static bool NonReleaseActivationCheck()
        {
            if (Environment.MachineName == "DEV-MACHINE" && Environment.UserName == "dev_user")
            {
                // Don't use activation on the development machine.
                // Environment.UserInteractive does not work as all Comply components are services and UserInteractive is always false.
                return true;
            }

            return ReleaseActivationCheck();
        }

        /// <summary>
        /// Returns the licence count when fully activated, Int32.MaxValue when runnable without
        /// being in the Activated state, and 0 when not runnable. Unlike IsActivated, exceptions
        /// from Refresh propagate to the caller.
        /// </summary>
        public static int MaximumComplyInstatncesAllowed()
        {
            var activationManager = DllActivationManager<Comply2014ActivationManager>.Instance;

            // Should not be any attempt to activate in manager process, only to validate
            // Any bad consequences of this will be limited as it happens once after re-activating in GUI
            activationManager.Refresh();

            if (activationManager.IsRunnable && activationManager.State == ActivationState.Activated)
            {
                return activationManager.NumberOfLicenses;
            }
            else if (activationManager.IsRunnable)
            {
                return Int32.MaxValue;
            }

            return 0;
        }

        /// <summary>
        /// Writes the supplied activation data first and refreshes afterwards, so the returned info
        /// describes the new data rather than the previous state.
        /// </summary>
        public static ActivationInfo ActivateComply(string activationData)
        {
            var activationManager = DllActivationManager<Comply2014ActivationManager>.Instance;

            activationManager.WriteActivationInformation(activationData);

            activationManager.Refresh();

            return activationManager.GetActivationInfo();
        }

        public static ActivationInfo GetActivationInfo()
        {
            var activationManager = DllActivationManager<Comply2014ActivationManager>.Instance;

            // Should not be any attempt to activate in manager process, only to validate
            // Any bad consequences of this will be limited as it happens once after re-activating in GUI
            activationManager.Refresh();

            return activationManager.GetActivationInfo();
        }

        #endregion
    }
}
