// Used by InstallAgentForm and AutomaticUpgradeForm, like 075's agent update form: runs the agent's
// setup that lies beside the console, silently, and tells whether it ended well.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Logging;

namespace SelsaRen.Manage.UI.Forms
{
    internal static class AgentSetup
    {
        public const string AgentSetupFileName = "SelsaRenManageAgent.exe";
        private const string AGENT_SETUP_ARGUMENTS = "/SP /VERYSILENT /NOCANCEL /NORESTART";

        /// <summary>
        /// Runs the setup off the screen's thread; a setup that can't be started counts as failed (logged).
        /// </summary>
        public static Task<bool> RunAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    return Run();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return false;
                }
            });
        }

        private static bool Run()
        {
            var process = Process.Start(new ProcessStartInfo(Path.Combine(Application.StartupPath, AgentSetupFileName), AGENT_SETUP_ARGUMENTS)
            {
                Verb = "runas",
                CreateNoWindow = true,
                UseShellExecute = true
            });
            if (process == null)
                return false;
            process.WaitForExit();
            return process.ExitCode == 0;
        }
    }
}
