using SelsaRen.Comply.Install.Helper.Logging;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Install.Helper
{
    class Program
    {
        /// <summary>
        /// The process exit code is the packed installation status, or -1 when detection failed.
        /// </summary>
        static int Main(string[] args)
        {
            return InstallationInfo.GetInstallationStatus();
        }
    }
}
