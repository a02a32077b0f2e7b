/*
 * Carries a ServiceAccount choice plus username and password strings, with the account preset to
 * NetworkService on construction.
 */
using System.ServiceProcess;

namespace SelsaRen.Defrag.Agent
{
    class ServiceProcessInstallerSetupArgs
    {

        public ServiceProcessInstallerSetupArgs()
        {
            Account = ServiceAccount.NetworkService;
        }

        public ServiceAccount Account { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
