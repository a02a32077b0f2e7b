/*
 * Controls the SQL Server engine and SQL Server Agent services of one instance on a given machine.
 * The static GetInstanceName pulls the instance part out of a connection-style SQL name.
 * GetServiceName and GetAgentServiceName map that part to Windows service names and fall back to
 * the default-instance names when there is none. Static helpers open a ServiceController for a
 * service and machine and delegate to the async extension methods. The instance methods pick the
 * engine or agent name from SqlName and turn an InvalidOperationException into an
 * AgentServerException.
 */
using System;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelsaRen.Manage.Shared.Properties;

namespace SelsaRen.Manage.Shared.Classes
{
    /// <summary>
    /// Represent class that manages server and agent account
    /// </summary>
    public class ServiceManagement
    {
        #region Constructors

        /// <summary>
        /// Constructs an instance of ServiceManagement object
        /// </summary>
        /// <param name="machineName">Machine name</param>
        /// <param name="instanceName">Instance name</param>
        public ServiceManagement(string machineName, string instanceName, string sqlName)
        {
            // The service names are derived from SqlName alone; instanceName plays no part in
            // them.
            MachineName = machineName;
            InstanceName = instanceName;
            SqlName = sqlName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the machine name
        /// </summary>
        private string MachineName { get; set; }

        /// <summary>
        /// Gets the instance name
        /// </summary>
        private string InstanceName { get; set; }

        /// <summary>
        /// Gets the SQL name
        /// </summary>
        private string SqlName { get; set; }

        /// <summary>
        /// Gets the service name
        /// </summary>
        public string ServiceName => GetServiceName(SqlName);

        /// <summary>
        /// Gets the agent service name
        /// </summary>
        public string AgentServiceName => GetAgentServiceName(SqlName);

        #endregion

        #region Static methods

        /// <summary>
        /// Returns the service name for SQL Server
        /// </summary>
        /// <param name="name">Full SQL instance name</param>
        public static string GetServiceName(string name)
        {
            string instanceName = GetInstanceName(name);

            // An empty instance part means the default instance, MSSQLSERVER. Otherwise the name
            // takes the MSSQL$ prefix, e.g. SQL name HOST\SALES gives instance SALES and service
            // MSSQL$SALES.
            return string.IsNullOrEmpty(instanceName) ? "MSSQLSERVER" : $"MSSQL${instanceName}";
        }

        /// <summary>
        /// Returns the agent service name for SQL Server
        /// </summary>
        /// <param name="name">Full SQL instance name</param>
        public static string GetAgentServiceName(string name)
        {
            string instanceName = GetInstanceName(name);

            // The agent follows the same rule: SQLSERVERAGENT for the default instance, otherwise
            // SQLAgent$ plus the instance, e.g. SQLAgent$SALES.
            return string.IsNullOrEmpty(instanceName) ? "SQLSERVERAGENT" : $"SQLAgent${instanceName}";
        }

        /// <summary>
        /// Return the instance name with a 'dot' separator
        /// </summary>
        /// <param name="name">Full sql instance name</param>
        /// <returns> Instance name</returns>
        public static string GetInstanceName(string name)
        {
            // A null or empty name is treated as the default instance.
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            // Leading backslashes are dropped first, so a UNC-style \\HOST\SALES is parsed like
            // HOST\SALES.
            name = name.TrimStart('\\');

            if (!name.Contains("\\"))
            {
                ///if we don't find the separator it means the service of SQL server is the default instance
                return string.Empty;
            }

            // Both branches set these two values. The substring at the end takes the characters
            // from startIndex up to, but not including, endIndex.
            int startIndex, endIndex;

            // name pipe connection
            if (name.StartsWith("np:") || name.Contains("\\pipe\\"))
            {
                // The pipe branch looks for the last MSSQL$ pipe segment, ignoring case, e.g.
                // np:\\HOST\pipe\MSSQL$SALES\sql\query. The np: and \pipe\ checks above are
                // case-sensitive.
                int beginIndex = name.LastIndexOf("pipe\\MSSQL$", StringComparison.OrdinalIgnoreCase);
                if (beginIndex < 0)
                {
                    // A pipe path without an MSSQL$ segment, such as \pipe\sql\query, is treated
                    // as the default instance.
                    return string.Empty;
                }
                startIndex = beginIndex + "pipe\\MSSQL$".Length;
                // The instance ends at the next backslash. If none follows, the check below uses
                // the rest of the string, so np:\\HOST\pipe\MSSQL$SALES yields SALES.
                endIndex = name.IndexOf("\\", startIndex, StringComparison.Ordinal);
            }
            else // tcp/ip connection
            {
                // remove protocol name
                name = Regex.Replace(name, @"\w+:\\*", string.Empty);

                // After the protocol prefix and its following backslashes are removed, the
                // instance is whatever follows the last backslash, e.g. tcp:HOST\SALES,1433
                // becomes HOST\SALES,1433.
                int beginIndex = name.LastIndexOf("\\", StringComparison.Ordinal);
                if (beginIndex < 0)
                {
                    // This happens when the only backslashes belonged to the removed prefix, e.g.
                    // tcp:\HOST becomes HOST and maps to the default instance.
                    return string.Empty;
                }

                startIndex = beginIndex + 1;
                // A comma starts the port number, so it ends the instance name. Without a comma
                // the name runs to the end of the string.
                endIndex = name.IndexOf(",", startIndex, StringComparison.Ordinal);
            }

            if (endIndex < 0)
            {
                // With no terminator, everything from startIndex to the end of the string is
                // taken.
                endIndex = name.Length;
            }

            // For HOST\SALES,1433 the backslash is at index 4, so startIndex is 5 and endIndex is
            // 10, giving 5 characters: SALES.
            return name.Substring(startIndex, endIndex - startIndex);
        }

        /// <summary>
        /// Gets the service status
        /// </summary>
        /// <returns></returns>
        public static async Task<ServiceControllerStatus?> GetStatus(string serviceName, string machineName)
        {
            try
            {
                // A machine that doesn't answer a ping is reported as null before any service
                // query. Ping.Send blocks and is not awaited, so the whole check runs on the
                // calling thread.
                bool ping = new System.Net.NetworkInformation.Ping().Send(machineName).Status == IPStatus.Success;

                if (ping == false)
                {
                    return null;
                }

                using (ServiceController service = new ServiceController(serviceName, machineName))
                {
                    // Reading Status queries that machine's service control manager. An unknown
                    // service or an access failure throws and, like a ping failure, ends as null.
                    return service.Status;
                }
            }
            catch (Exception)
            {
                // Null therefore covers an unreachable machine, a missing service and a status
                // that couldn't be read.
                return null;
            }
        }

        /// <summary>
        /// Starts the service
        /// </summary>
        /// <returns></returns>
        public static async Task StartServiceAsync(string serviceName, string machineName)
        {
            // The controller is disposed only after the awaited start has finished, including its
            // wait for Running.
            using (ServiceController service = new ServiceController(serviceName, machineName))
            {
                await service.StartAsync()
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Restarts the service
        /// </summary>
        /// <returns></returns>
        public static async Task RestartServiceAsync(string serviceName, string machineName)
        {
            using (ServiceController service = new ServiceController(serviceName, machineName))
            {
                // Restart waits for Stopped and then for Running before the controller is
                // disposed.
                await service.RestartAsync()
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Stops the service
        /// </summary>
        /// <returns></returns>
        public static async Task StopServiceAsync(string serviceName, string machineName)
        {
            using (ServiceController service = new ServiceController(serviceName, machineName))
            {
                // Only a running or paused service is stopped. For any other status this returns
                // at once.
                await service.StopAsync()
                    .ConfigureAwait(false);
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Starts server service
        /// </summary>
        public async Task StartServerAsync()
        {
            // Every start, stop and restart method and both state getters wrap their call the same
            // way and use the same resource message.
            try
            {
                await StartServiceAsync(ServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException, which ServiceController raises when it can't find
                // or control the service, becomes an AgentServerException naming the current
                // Windows user and the machine. Other exceptions pass through unchanged.
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }

        /// <summary>
        /// Restarts server service
        /// </summary>
        public async Task RestartServerAsync()
        {
            try
            {
                // Restarts the engine service resolved from SqlName, e.g. MSSQL$SALES.
                await RestartServiceAsync(ServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }

        /// <summary>
        /// Stops server service
        /// </summary>
        public async Task StopServerAsync()
        {
            try
            {
                // Stops the engine service. When it isn't running or paused, nothing happens and
                // no message appears.
                await StopServiceAsync(ServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }

        /// <summary>
        /// Starts server agent
        /// </summary>
        public async Task StartAgentJobServerAsync()
        {
            try
            {
                // Targets AgentServiceName, so the SQL Server Agent service is started instead of
                // the engine.
                await StartServiceAsync(AgentServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }

        /// <summary>
        /// Stops server agent
        /// </summary>
        public async Task StopAgentJobServerAsync()
        {
            try
            {
                // Stops only the agent service. The engine service keeps its current state.
                await StopServiceAsync(AgentServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }

        /// <summary>
        /// Restarts server agent
        /// </summary>
        public async Task RestartAgentJobServerAsync()
        {
            try
            {
                // Restarts the agent service with the same stop, wait and start sequence used for
                // the engine.
                await RestartServiceAsync(AgentServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }

        /// <summary>
        /// Gets server state
        /// </summary>
        public async Task<System.ServiceProcess.ServiceControllerStatus?> GetServerState()
        {
            try
            {
                // A null result means the machine didn't answer a ping or the engine service
                // couldn't be queried.
                return await GetStatus(ServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }

        /// <summary>
        /// Gets agent state
        /// </summary>
        public async Task<ServiceControllerStatus?> GetAgentState()
        {
            try
            {
                // Uses the same ping and query path as GetServerState, but for the agent service
                // name.
                return await GetStatus(AgentServiceName, MachineName).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                throw new AgentServerException(string.Format(Resources.FailedToStartAgentExceptionMessage,
                    Environment.UserName, MachineName));
            }
        }
        #endregion
    }
}
