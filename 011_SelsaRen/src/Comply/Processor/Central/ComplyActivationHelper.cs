/*
 * Answers licensing questions and applies new activation data through one shared activation
 * manager instance. Each public method fetches that instance and calls Refresh before reading its
 * state, so every answer reflects the activation data stored at that moment. IsActivated catches
 * and logs any exception and reports false, while the other methods let exceptions from the
 * manager reach the caller.
 */
using System;
using SelsaRen.Activation;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Helper for activation checks
    /// </summary>
    public static class ComplyActivationHelper
    {
        /// <summary>
        /// Perform activation check
        /// </summary>
        /// <returns>True if running is allowed</returns>
        public static bool IsActivated()
        {
            return ReleaseActivationCheck();
        }

        private static bool ReleaseActivationCheck()
        {
            try
            {
                SelsaRen.Activation.Audit2016ActivationManager audit = DllActivationManager<SelsaRen.Activation.Audit2016ActivationManager>.Instance;
                // Refresh must come first, or IsRunnable could reflect older stored activation
                // data.
                audit.Refresh();
                if (audit.IsRunnable)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure during the check counts as not activated rather than stopping the
                // caller.
                LogHelper.Log(e, "Error performing activation check");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Retrieves maximum number of allowed Comply instances
        /// </summary>
        public static int MaximumComplyInstatncesAllowed()
        {
            SelsaRen.Activation.Audit2016ActivationManager audit = DllActivationManager<SelsaRen.Activation.Audit2016ActivationManager>.Instance;
            audit.Refresh();

            // A non-runnable activation allows zero instances, which the final return gives.
            if (audit.IsRunnable)
            {
                // Only network activation caps instances. For example, 5 network licenses give 5,
                // while another runnable state gives int.MaxValue, meaning no practical limit.
                if (audit.State == ActivationState.Network)
                {
                    return audit.NumberOfLicenses;
                }
                return int.MaxValue;
            }

            return 0;
        }

        /// <summary>
        /// Activates component with specified data
        /// </summary>
        /// <param name="activationData">Activation data</param>
        /// <returns>Activation info describing activation summary</returns>
        public static ActivationInfo ActivateComply(String activationData)
        {
            SelsaRen.Activation.Audit2016ActivationManager audit = DllActivationManager<SelsaRen.Activation.Audit2016ActivationManager>.Instance;
            // The data is written before Refresh so that the refreshed state and the returned info
            // include it.
            audit.WriteActivationInformation(activationData);
            audit.Refresh();
            LogHelper.Debug("Is activation code valid? - {0}", audit.ActivationCodeIsValid);
            return audit.GetActivationInfo();
        }

        /// <summary>
        /// Gets current activation info
        /// </summary>
        /// <returns>Current activation info</returns>
        public static ActivationInfo GetActivationInfo()
        {
            SelsaRen.Activation.Audit2016ActivationManager audit = DllActivationManager<SelsaRen.Activation.Audit2016ActivationManager>.Instance;
            // Refreshing first makes the returned info match the current stored activation.
            audit.Refresh();

            return audit.GetActivationInfo();
        }
    }
}
