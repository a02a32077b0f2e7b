/*
 * Forwards UI requests to the updater service on a given machine. Each static method builds a new
 * client for the address through ServiceUtils and returns the result of a single remote call. No
 * state is shared between the methods, so they can be called in any order.
 */
using SelsaRen.Manage.AgentUpdater;
using SelsaRen.Manage.AgentUpdater.AgentUpdaterServiceReference;
using SelsaRen.Manage.Communications;

namespace SelsaRen.Manage.UI
{
    public class AgentUpdaterController
    {
        /// <summary>
        /// Ping the remote Updater service
        /// </summary>
        public static bool PingUpdater(string machineAddress)
        {
            // The client is built for this call only and is not kept between calls.
            AgentUpdaterClient client = ServiceUtils.GetAgentUpdaterClient(machineAddress);

            return client.Ping();
        }

        /// <summary>
        /// Start the remote service
        /// </summary>
        public static bool StartAgentService(string machineAddress)
        {
            AgentUpdaterClient client = ServiceUtils.GetAgentUpdaterClient(machineAddress);

            return client.StartAgentService();
        }

        /// <summary>
        /// Counterpart of StartAgentService; it returns whatever the remote service reports.
        /// </summary>
        public static bool StopAgentService(string machineAddress)
        {
            AgentUpdaterClient client = ServiceUtils.GetAgentUpdaterClient(machineAddress);

            return client.StopAgentService();
        }

        /// <summary>
        /// Upload a file to the Updater server
        /// </summary>
        public static bool CopyFileToServer(string machineAddress, string filename, byte[] data)
        {
            // The whole file content travels in one remote call, with the file name passed as
            // given.
            AgentUpdaterClient client = ServiceUtils.GetAgentUpdaterClient(machineAddress);

            return client.CopyFileToServer(filename, data);
        }

        /// <summary>
        /// Get the Updater service version
        /// </summary>
        public static System.Version GetVersion(string machineAddress)
        {
            AgentUpdaterClient client = ServiceUtils.GetAgentUpdaterClient(machineAddress);

            return client.GetVersion();
        }
    }
}
