/*
 * Console entry point that checks five positional arguments, builds an InstanceData from them and
 * runs a ComplyProcessor pointed at a central host and port. Product info is initialised first,
 * and logging is configured before the first log call. Any exception is logged and turned into
 * exit code -1, while success returns 0.
 */
using System;
using System.Diagnostics;
using System.Linq;
using SelsaRen.Comply.Processor;

using Logger = SelsaRen.Common.Logging.Logger;
using LoggingLevel = SelsaRen.Common.Logging.LoggingLevel;

namespace SelsaRen.Comply.Processor.Console
{
    class Program
    {
        static int Main(string[] args)
        {
            string centralHostName;

            try
            {
                SelsaRen.Comply.Shared.Helpers.ProductUrl.InitializeProductInfo(typeof(Program).Assembly);
                // The arguments come in a fixed order: isCentral, instanceName, folder,
                // centralHostName, port. Any extra arguments are ignored.
                if (args.Length < 5)
                {
                    throw new ArgumentException("Expected isCentral and instanceName parameters (e.g. 'true MACHINENAME\\SQL2005 centralAddress port')");
                }

                bool isCentral = false;
                // bool.TryParse ignores case, so "True" and "false" are accepted, but "1" or "yes"
                // throws.
                if (!bool.TryParse(args[0], out isCentral))
                {
                    throw new ArgumentException("bool:IsCentral error parsing parameter at first position");
                }

                string instanceName = args[1];
                if (string.IsNullOrEmpty(instanceName))
                {
                    throw new ArgumentException("string:instanceName parameter is null or empty");
                }

                string folderPath = args[2];
                if (folderPath.IsNullOrWhiteSpace())
                {
                    throw new ArgumentException("string:folder parameter is null or empty");
                }

                centralHostName = args[3];
                if (string.IsNullOrEmpty(centralHostName))
                {
                    throw new ArgumentException("string:centralHostName parameter is null or empty");
                }

                string port = args[4];
                int centralPort = 0;
                if (port.IsNullOrWhiteSpace())
                {
                    throw new ArgumentException("int:centralPort parameter is null or empty");
                }
                int outPort = 0;
                // For example, "1433" becomes 1433, while "0", "-5" and "abc" all throw.
                if (!int.TryParse(port, out outPort) || outPort <= 0)
                {
                    throw new ArgumentException("int:centralPort parameter must be a positive integer");
                }
                centralPort = outPort;

                var instanceData = new InstanceData(instanceName, isCentral, folderPath);

                // Logging must be configured before the LogHelper calls below so that the argument
                // dump goes to this instance's log file.
                ConfigureLogging(instanceData.Instance);

                LogHelper.Log("Command line arguments: {0}", string.Join(",", args));

                LogHelper.Log("Starting ComplyProcessor for instance {0} (isCentral: {1}). Central instance address: {2}:{3}", instanceName, isCentral, centralHostName, centralPort);

                var complyProcessor = new ComplyProcessor(instanceData, centralHostName, centralPort);
                complyProcessor.Run();

                return 0;
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error in Main method of Processor.Console:", ex);

                // With a debugger attached, the exception is rethrown so the debugger breaks on it
                // instead of the process quietly returning -1.
                if (Debugger.IsAttached)
                    throw;

                return -1;
            }
        }

        private static void ConfigureLogging(InstanceId instance)
        {
            // These are static logger settings shared by the whole process. The size limit is 100
            // MiB, which is 104,857,600 bytes.
            Logger.LogFileName = "SelsaRen.Comply.Service.log";
            Logger.LogFolder = instance.GetInternalFolder("LOG");
            Logger.MaxLogSize = 1024 * 1024 * 100;
            Logger.Level = LoggingLevel.Debug;
        }
    }
}
