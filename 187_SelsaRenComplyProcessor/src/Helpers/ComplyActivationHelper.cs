/*
 * Wraps a shared activation manager singleton to report whether the product may run and how many
 * instances it allows, and to store or read activation data. Every method refreshes the manager
 * before reading its state, so each result reflects the currently stored activation.
 */
using SelsaRen.Activation;
using System;

namespace SelsaRen.Comply.Processor.Helpers
{
    /// <summary>
    /// This class checks activation for this product.
    /// </summary>
    public static class ComplyActivationHelper
    {
        /// <summary>
        /// Checks activation.
        /// </summary>
        /// <returns>Returns if activation is valid.</returns>
        public static bool IsActivated()
        {
            // Any exception from the manager counts as not activated.
            try
            {
                Comply2014ActivationManager complyActivationManager = DllActivationManager<Comply2014ActivationManager>.Instance;
                complyActivationManager.Refresh();

                if(complyActivationManager.IsRunnable && (complyActivationManager.State == ActivationState.Activated))
                {
                    return true;
                }
                else if (complyActivationManager.IsRunnable)
                {
                    // Any runnable manager returns true, whatever its state; only a manager that
                    // is not runnable, or an exception, gives false.
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns the licence count when the manager is runnable and activated, Int32.MaxValue
        /// when it is runnable in any other state, and 0 otherwise. Unlike IsActivated, this method
        /// lets exceptions from the manager reach the caller.
        /// </summary>
        internal static Int32 MaximumComplyInstatncesAllowed()
        {
            Comply2014ActivationManager complyActivationManager = DllActivationManager<Comply2014ActivationManager>.Instance;
            complyActivationManager.Refresh();

            if (complyActivationManager.IsRunnable && (complyActivationManager.State == ActivationState.Activated))
            {
                return complyActivationManager.NumberOfLicenses;
            }
            else if (complyActivationManager.IsRunnable)
            {
                return Int32.MaxValue;
            }

            return 0;
        }

        /// <summary>
        /// Activates this product with the given activation data.
        /// </summary>
        /// <param name="activationData">Comply activation data.</param>
        /// <returns>Returns <seealso cref="ActivationInfo" /> object.</returns>
        public static ActivationInfo ActivateComply(string activationData)
        {
            Comply2014ActivationManager complyActivationManager = DllActivationManager<Comply2014ActivationManager>.Instance;

            complyActivationManager.WriteActivationInformation(activationData);
            // Refreshed after writing so that GetActivationInfo reports the data just written.
            complyActivationManager.Refresh();

            return complyActivationManager.GetActivationInfo();
        }

        /// <summary>
        /// Gets Comply activation information.
        /// </summary>
        /// <returns>Returns <seealso cref="ActivationInfo" /> object.</returns>
        public static ActivationInfo GetActivationInfo()
        {
            Comply2014ActivationManager complyActivationManager = DllActivationManager<Comply2014ActivationManager>.Instance;
            complyActivationManager.Refresh();

            return complyActivationManager.GetActivationInfo();
        }
    }
}
