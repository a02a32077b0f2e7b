// Written from its callers (InstallAgentForm, AutomaticUpgradeForm), on 075's agent update form: runs the agent's
// setup that lies beside the console, silently, and tells whether it ended well.
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Manage.UI.Forms
{
    internal static class AgentSetup
    {
        public const string AgentSetupFileName = "SelsaRenManageAgent.exe";
        private const string AGENT_SETUP_ARGUMENTS = "/SP /VERYSILENT /NOCANCEL /NORESTART";

        public static bool Run()
        {
            var process = Process.Start(new ProcessStartInfo(Path.Combine(Application.StartupPath, AgentSetupFileName), AGENT_SETUP_ARGUMENTS)
            {
                Verb = "runas",
                CreateNoWindow = true,
                UseShellExecute = false
            });
            if (process == null)
                return false;
            process.WaitForExit();
            return process.ExitCode == 0;
        }
    }
}
