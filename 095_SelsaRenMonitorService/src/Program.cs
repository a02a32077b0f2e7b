/*
 * Passes the arguments to the controller, whose result becomes the exit code.
 */
using SelsaRen.Monitor.Service.Controller;

namespace SelsaRen.Monitor.Service
{
    class Program
    {
        static int Main(string[] args)
        {
            return MonitorServiceController.Process(args);
        }
    }
}
