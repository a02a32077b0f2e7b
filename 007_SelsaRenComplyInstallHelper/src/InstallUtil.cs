/*
 * Asks the shared service installer to stop the service, waits up to 30 seconds, and logs whether
 * it stopped.
 */
using SelsaRen.Comply.Shared.Service;

namespace SelsaRen.Comply.Install.Helper
{
    internal class InstallUtil
    {
        #region Internal methods/Functions

        /// <summary>
        /// Stop service
        /// </summary>
        internal static int StopService()
        {
            LogHelper.Log("Stopping service.");
            bool serviceStopped = ServiceInstaller.StopServiceAndWaitForExit(30000);
            if (!serviceStopped)
                LogHelper.Warn("Service wasn't found, wasn't running or couldn't be stopped in 30 s.");
            else
                LogHelper.Log("Service was stopped.");
            // Returns 0 whether or not the stop succeeded, so the outcome shows only in the log.
            return 0;
        }
        #endregion
    }
}
