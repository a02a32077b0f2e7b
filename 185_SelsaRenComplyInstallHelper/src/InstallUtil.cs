/*
 * Asks ServiceInstaller to stop the service, waiting up to 30 seconds, and logs the outcome
 * without failing either way.
 */
using SelsaRen.Comply.Shared.Service;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Install.Helper
{
    class InstallUtil
    {
        internal static int StopService()
        {
            LogHelper.Log("Stopping service.");

            bool exists = ServiceInstaller.StopServiceAndWaitForExit(30000);

            if (!exists)
            {
                LogHelper.Warn("Service wasn't found, wasn't running or couldn't be stopped in 30 s.");
            }
            else
            {
                LogHelper.Log("Service was stopped.");
            }

            // Returns 0 even when the stop fails, so only the log shows what happened.
            return 0;
        }
    }
}
