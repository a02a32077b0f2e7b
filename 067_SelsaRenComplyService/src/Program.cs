/*
 * Entry point that hands one ComplyService to the service control manager, blocks until it ends
 * and returns 0. Any exception escaping that run is written to the logger, the console and a file,
 * and then the process returns -1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using SelsaRen.Comply.Service.Core.Logging;


namespace SelsaRen.Comply.Service
{
    public static class Program
    {
        public static int Main()
        {
            try
            {
                ServiceBase[] servicesToRun;
                servicesToRun = new ServiceBase[] { new ComplyService() };
                ServiceBase.Run(servicesToRun);
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Console.WriteLine(ex.ToString());
                // The relative path resolves against the current directory, and the file is
                // overwritten on each failure.
                using (StreamWriter sw = new StreamWriter("!log.txt"))
                    sw.WriteLine(ex.ToString());
                // Under a debugger the exception is rethrown, so it breaks at the failure rather
                // than exiting.
                if (Debugger.IsAttached)
                    throw;
                return -1;
            }
        }
    }
}
