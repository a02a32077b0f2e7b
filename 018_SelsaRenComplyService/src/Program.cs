/*
 * Entry point that hands a MainService to the service dispatcher, returning 0 once it returns and
 * -1 if it throws.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Service.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;


namespace SelsaRen.Comply.Service
{
    public static class Program
    {
        public static int Main()
        {
            try
            {
                /// <summary>
                /// Perform service dispatcher connection
                /// </summary>
                ServiceBase.Run(new ServiceBase[] { new MainService() });
                return 0;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                Console.WriteLine(e.ToString());
                // The path is relative, so the file is written in the current directory and
                // replaced on each failure.
                using (var writer = new StreamWriter("!log.txt"))
                {
                    writer.WriteLine(e.ToString());
                }
                // Under a debugger the exception propagates so it can be inspected; otherwise the
                // exit code reports the failure.
                if (Debugger.IsAttached)
                {
                    throw;
                }
                else
                {
                    return -1;
                }
            }
        }
    }
}
