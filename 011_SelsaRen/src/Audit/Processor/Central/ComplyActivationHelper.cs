using System;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Central
{
	public static class ComplyActivationHelper
	{
	    /// <summary>
		/// Used to activate product specified activation file.
		/// File is on user's computer.
		/// Master activation component is called for that purpose.
		/// </summary>
        public static ActivationInfo ActivateComply(string activationData)
        {
			// Master activation component for current product is used.
			var activationManager = Audit2017ActivationManager.Instance;

			// Pass activation data to be stored.
			activationManager.WriteActivationInformation(activationData);
			// Refresh after writing so that the returned info reflects the new activation data.
			activationManager.Refresh();

			// Get activation status after file activation took place.
			return activationManager.GetActivationInfo();
        }

        public static ActivationInfo GetActivationInfo()
        {
			// Master activation component.
			var activationManager = Audit2017ActivationManager.Instance;

			activationManager.Refresh();
            // Requests activation status from master activation manager.
			var activationInfo = activationManager.GetActivationInfo();

            return activationInfo;
        }

        /// <summary>
        /// Any failure while refreshing or reading the state counts as not activated and is only
        /// logged.
        /// </summary>
        public static bool IsActivated()
        {
            try
            {
                var activationManager = Audit2017ActivationManager.Instance;
                activationManager.Refresh();

                return activationManager.State == ActivationState.Activated;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public static bool IsRunnable()
        {
            return ReleaseActivationCheck();
        }

        /// <summary>
        /// Pass false to reuse the state from the last refresh.
        /// </summary>
        public static int MaximumComplyInstatncesAllowed(bool refresh = true)
        {
            var activationManager = Audit2017ActivationManager.Instance;
            if (refresh)
            {
                activationManager.Refresh();
            }

            // A runnable, activated product is limited to its licence count.
            if (activationManager.IsRunnable && activationManager.State == ActivationState.Activated)
            {
                return activationManager.NumberOfLicenses;
            }
            // A runnable product that is not activated gets no limit, and a product that is not
            // runnable allows no instances.
            return activationManager.IsRunnable ? int.MaxValue : 0;
        }

        /// <summary>
        /// Only a runnable product passes; an exception is logged and treated as not runnable.
        /// </summary>
        private static bool ReleaseActivationCheck()
        {
            try
            {
                var activationManager = Audit2017ActivationManager.Instance;
                activationManager.Refresh();

                if (activationManager.IsRunnable)
                    return true;

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
            return false;
        }
    }
}
