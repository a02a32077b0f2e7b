/*
 * Central crash handling: logs the exception, packs the log files for it, and can kill the
 * process. Each step sits in its own try block, so a failure in one step still lets the later ones
 * run.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI
{
    public static class ErrorHandlingSupport
    {
        public static bool AllowTerminateApplication { get; set; } = true;

        /// <summary>
        /// Logs extraInfo and options, then handles the crash with no owner window;
        /// AllowTerminateApplication decides whether the process ends.
        /// </summary>
        public static void DisplayException(Exception exception, bool showReport, string options, string forumLink, string extraInfo)
        {
            Logger.Info("{0}{1}{2}", extraInfo, Environment.NewLine, options);
            HandleCrash(null, exception, AllowTerminateApplication);
        }

        public static void HandleCrash(IWin32Window owner, Exception exception, bool terminateApplication = true)
        {
            try
            {
                Logger.Exception(exception);
            }
            catch
            {
            }
            try
            {
                LogFilesCollector.PackLogFilesForException(owner, exception);
            }
            catch (Exception ex)
            {
                // If packing fails, that failure is logged and shown, and any error raised while
                // doing so is swallowed.
                try
                {
                    Logger.Error("Failed to display exception:");
                    Logger.Exception(ex);
                    MetroMessage.Exception(owner, ex);
                }
                catch
                {
                }
            }
            if (terminateApplication)
            {
                // Kill stops the process at once and skips normal shutdown, so nothing after this
                // call runs.
                Process.GetCurrentProcess().Kill();
            }
        }
    }
}
