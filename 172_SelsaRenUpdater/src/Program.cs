/*
 * Passes the arguments to UpdateController's service Run and returns its result as the exit code.
 */
using System.ServiceProcess;
using SelsaRen.Updater.Controllers;

namespace SelsaRen.Updater
{
    // Update runs as service
    class Program
    {
        public static int Main(string[] args)
        {
            return UpdateController.Instance.Run(args);
        }
    }
}
