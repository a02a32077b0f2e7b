using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Shared;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using SelsaRen.Common.Logging;
using Logger = SelsaRen.Common.Logging.Logger;

namespace SelsaRen.Monitor.Core.Wmi
{
    /// <summary>
    /// Represents a connection to the performance counters of a monitored machine.
    /// </summary>
    /// <remarks>Impersonates the given user when credentials are supplied.</remarks>
    public class WmiConnection : Impersonator
    {
        #region Fields

        /// <summary>
        /// The object that is used for monitoring CPU usage of other processes
        /// </summary>
        PerformanceCounter m_counter;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of a Wmi config for monitoring CPU usage of other processes
        /// </summary>
        /// <param name="connectionParams">Connection validation params</param>
        /// <param name="categoryName">Name of the category to monitor</param>
        /// <param name="counterName">Name of the counter to monitor</param>
        /// <param name="instanceName">Name of the category instance to monitor</param>
        public WmiConnection(WmiConnectionParams connectionParams,
                             string categoryName, string counterName, string instanceName)
            : this(connectionParams)
        {
            // The IP is tried first; the machine name is only tried when the counter cannot be
            // created by IP.
            try
            {
                m_counter = new PerformanceCounter(categoryName, counterName, instanceName, connectionParams.IP);
            }
            catch (Exception ipException)
            {
                try
                {
                    m_counter = new PerformanceCounter(categoryName, counterName, instanceName, connectionParams.MachineName);
                }
                catch (Exception nameException)
                {
                    // Both failure messages are logged so the reason for each attempt stays
                    // visible.
                    Logger.Error("Cannot connect to machine '{0}' ('{1}'); IP: {2}; Name: {3}",
                                 connectionParams.MachineName.GetValueWithNullCheck(), connectionParams.IP.GetValueWithNullCheck(),
                                 ipException.Message, nameException.Message);

                    base.Dispose();

                    // Rethrows the exception from the machine-name attempt; the IP failure
                    // survives only in the log.
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates an instance of a Wmi connection 
        /// </summary>
        /// <param name="connectionParams">Connection validation params</param>
        WmiConnection(WmiConnectionParams connectionParams)
        {
            try
            {
                // An impersonation failure is logged and swallowed, so the counter is then created
                // under the current identity.
                InitializeImpersonation(connectionParams);
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets Categories containing all the instances required for monitoring
        /// </summary>
        /// <param name="connectionParams">Connection validation params</param>
        public static PerformanceCounterCategory[] GetCategories(WmiConnectionParams connectionParams)
        {
            // Disposing reverts the impersonation once the categories have been read.
            using (WmiConnection impersonated = new WmiConnection(connectionParams))
            {
                return impersonated.GetPerfCategories(connectionParams);
            }
        }

        /// <summary>
        /// If WMI cannot be accessed, it measures if there is at least a ping to show
        /// if the machine is alive
        /// </summary>
        public static bool IsAccessiblePing(string ipormachine)
        {
            IPAddress ipAddress = null;
            // A failed parse leaves ipAddress null, which sends the ping by host name instead.
            IPAddress.TryParse(ipormachine, out ipAddress);

            try
            {
                using (Ping ping = new Ping())
                {
                    try
                    {
                        // Any exception from Send, for example an unresolvable host name, counts
                        // as not reachable.
                        if (ipAddress != null)
                            return ping.Send(ipAddress, ServiceOptions.Instance.SystemPingTimout).Status == IPStatus.Success;
                        else
                            return ping.Send(ipormachine, ServiceOptions.Instance.SystemPingTimout).Status == IPStatus.Success;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            catch
            {
                // Also catches failures from creating or disposing the Ping object.
                return false;
            }
        }

        /// <summary>
        /// Checks whether performance counter categories can be read from the machine
        /// </summary>
        /// <param name="connectionParams">Connection validation params</param>
        public static bool IsAccessibleWMI(WmiConnectionParams connectionParams)
        {
            // GetCategories returns null when both the IP and the machine name fail, so null and
            // empty both mean false.
            PerformanceCounterCategory[] categories = GetCategories(connectionParams);

            if (categories != null && categories.Length > 0)
                return true;

            return false;
        }

        public override void Dispose()
        {
            // The counter is null when this instance came from the private constructor.
            if (m_counter != null)
                m_counter.Dispose();

            // Runs after the counter is released, so the impersonation is undone last.
            base.Dispose();
        }

        /// <summary>
        /// Collects the next value from the performance counter
        /// </summary>
        public virtual double NextValue()
        {
            // Throws NullReferenceException on an instance built without a counter.
            return m_counter.NextValue();
        }

        /// <summary>
        /// Gets the categories as user that has access to the PerfCounters
        /// </summary>
        /// <param name="connectionParams">Connection validation params</param>
        private PerformanceCounterCategory[] GetPerfCategories(WmiConnectionParams connectionParams)
        {
            try
            {
                // The same order as the constructor: IP first, then the machine name, then null
                // instead of an exception.
                return PerformanceCounterCategory.GetCategories(connectionParams.IP);
            }
            catch
            {
                try
                {
                    return PerformanceCounterCategory.GetCategories(connectionParams.MachineName);
                }
                catch
                {
                    return null;
                }
            }
        }
        #endregion
    }
}
