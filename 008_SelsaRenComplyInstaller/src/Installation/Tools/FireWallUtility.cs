/*
 * Manages one Windows Firewall rule, named by FIREWALL_RULE_NAME, that allows inbound traffic to
 * the central processor executable, by running netsh. Adding the rule first deletes any rule with
 * that name. The OS major version picks the netsh syntax: 6 or later uses advfirewall, and earlier
 * versions use the legacy firewall context. UpgradeFirewallRule re-adds the rule only when it
 * already exists, which points it at the current version's bin folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SelsaRen.Comply.Installer.Installation.Tools
{
    public class FirewallUtility
    {
        public const string FIREWALL_RULE_NAME = "SelsaRen Audit Service";

        public static void AddFirewallExceptions()
        {
            // Deleting by name first stops repeated runs from leaving several rules with the same
            // name. netsh exit codes are ignored here.
            RemoveObsoleteRules();

            string processorExePath = Path.Combine(ComplyFileSystem.GetVersionSpecificBinFolder(), "SelsaRen.Audit.Processor.Central.Console.exe");

            LogHelper.Log("Adding firewall rule for application: ", processorExePath);

            NetshAddRule(processorExePath);

            LogHelper.Log("Finished updating firewall rules.");
        }

        private static void NetshAddRule(string executablePathAndFilename)
        {
            Version osVersion = Environment.OSVersion.Version;
            // Vista and later report a major version of 6 or more, so they take the advfirewall
            // branch.
            if (osVersion.Major >= 6)
            {
                LogHelper.Log("Detected OS Vista or newer, executing \"netsh advfirewall add\" command.");
                NetshStartAndWaitForExit($@"advfirewall firewall add rule name=""{FIREWALL_RULE_NAME}"" dir=in action=allow program=""{executablePathAndFilename}"" profile=Any");
                return;
            }

            LogHelper.Log("Detected OS prior to Vista, executing \"netsh firewall add\" command.");
            NetshStartAndWaitForExit($@"firewall add allowedprogram program=""{executablePathAndFilename}"" name=""{FIREWALL_RULE_NAME}""");
        }

        public static void RemoveObsoleteRules()
        {
            LogHelper.Log("Removing obsolete firewall rules");

            Version osVersion = Environment.OSVersion.Version;
            if (osVersion.Major >= 6)
            {
                LogHelper.Log("Detected OS Vista or newer, executing \"netsh advfirewall add\" command.");
                NetshStartAndWaitForExit($@"advfirewall firewall delete rule name=""{FIREWALL_RULE_NAME}""");
            }
            else
            {
                LogHelper.Log("Detected OS prior to Vista, executing \"netsh firewall add\" command.");
                NetshStartAndWaitForExit($@"firewall delete rule name=""{FIREWALL_RULE_NAME}""");
            }
        }

        public static bool FirewallRuleExists()
        {
            Version osVersion = Environment.OSVersion.Version;
            if (osVersion.Major >= 6)
            {
                int result = NetshStartAndWaitForExit($@"advfirewall firewall show rule name=""{FIREWALL_RULE_NAME}""");
                // netsh returns exit code 0 when a rule with that name is shown, so any non-zero
                // code counts as absent.
                return result == 0;
            }

            LogHelper.Log("Upgrading firewall rule on versions of Windows prior to Windows Vista is not supported. Please update firewall rules manually if necessary.");
            return false;
        }

        private static int NetshStartAndWaitForExit(string arguments)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("netsh");
                psi.Arguments = arguments;
                Process process = Process.Start(psi);
                // Blocks until netsh exits, so the next netsh call sees the effect of this one.
                process.WaitForExit();
                return process.ExitCode;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error updating firewall rules.");
                // Failures to start netsh are logged and rethrown. A non-zero netsh exit code is
                // returned, not thrown.
                throw;
            }
        }

        internal static void UpgradeFirewallRule()
        {
            if (FirewallRuleExists())
            {
                AddFirewallExceptions();
            }
        }
    }
}
