/*
 * Console entry point that either runs the 2016 uninstaller or hands the command-line arguments to
 * ProcessorStarter along with a factory that builds the distributed manager actor.
 */
using System;
using SelsaRen.Audit.Shared.Logging;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;

namespace SelsaRen.Audit.Processor.Distributed.Console
{
    class Program
    {
        static int Main(string[] args)
        {
            // Only the exact single argument "--uninstall2016" takes this branch; the same flag
            // with any other arguments goes to the processor instead.
            if (args.Length == 1 && args[0] == "--uninstall2016")
            {
                LoggerController.InitializeLogging("UNINSTALL", false);
                Audit2016Uninstaller.Uninstall();
                return 0;
            }
            return ProcessorStarter.StartProcessor(
                                                    args, 
                                                    false, 
                                                    StartProcessor,
                                                    Managers.DistributedMangerActor.TestSettings
                                                    );
        }

        /// <summary>
        /// Factory handed to ProcessorStarter, which supplies the instance data and the central
        /// host name and port.
        /// </summary>
        private static ManagerActor StartProcessor(InstanceData instanceData, string centralHostName, int centralPort)
        {
            return new Managers.DistributedMangerActor(instanceData, centralHostName, centralPort);
        }
    }
}
