/*
 * Starts the processor by passing the arguments, a true flag and a factory for the central manager
 * actor to ProcessorStarter.
 */
using SelsaRen.Audit.Processor.Central;
using SelsaRen.Audit.Processor.Core;

namespace SelsaRen.Audit.Processor
{
    class Program
    {
        static int Main(string[] args)
        {
            return ProcessorStarter.StartProcessor(args, true, StartProcessor, CentralManagerActor.TestSettings);
        }

        /// <summary>
        /// Uses only the port; centralHostName is ignored.
        /// </summary>
        private static ManagerActor StartProcessor(SelsaRen.Audit.InstanceData instanceData, string centralHostName, int centralPort)
        {
            CentralManagerActor managerActor = new CentralManagerActor(instanceData, centralPort);

            return managerActor;
        }
    }
}
