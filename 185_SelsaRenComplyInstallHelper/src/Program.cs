/*
 * Runs a service stop when the first argument matches StopService; otherwise returns the packed
 * installation status as exit code.
 */
using SelsaRen.Comply.Install.Helper.Logging;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Install.Helper
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length > 0 && Args.ArgumentIs(args[0], "StopService"))
                return InstallUtil.StopService();

            return InstallationInfo.GetInstallationStatus();
        }
    }
}
