/*
 * Translates between measurement ids and display names, manages report schedules and machines held
 * in MonitorCache, and resolves a server's IP address. Display names take the form "Caption
 * [unit]", or "Caption [-]" when the unit is empty, and both resolver methods build that same
 * string so a name can be turned back into an id. Schedule changes go into
 * MonitorCache.Cache.Schedulers and then call RefreshCache. Every public method catches its own
 * exceptions and logs them, returning an empty, null or error result instead of throwing.
 */
using SelsaRen.Monitor.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Transactions;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        #region Singleton 

        private object m_locker = new object();

        /// <summary>
        /// Lazy builds one Communication the first time Value is read, and its default mode lets
        /// only one thread run the factory.
        /// </summary>
        private static readonly Lazy<Communication> m_instance = new Lazy<Communication>(() => new Communication());

        #endregion Singleton

        #region Methods

        /// <summary>
        /// Resolve metric id from name
        /// </summary>
        public Guid ResolveMetricName(string metricName)
        {
            try
            {
                // When no caption matches, FirstOrDefault yields null and reading Id throws; the
                // catch logs it and the method returns Guid.Empty. For example, caption "CPU" with
                // unit "%" matches only the name "CPU [%]".
                return Invoke.GetAllSupportedMeasurements().FirstOrDefault(
                    m => m.Caption + (String.IsNullOrEmpty(m.UnitOfMeasurement) ? " [-]" : " [" + m.UnitOfMeasurement + "]") ==
                                        metricName).Id;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Resolve metric name from id
        /// </summary>
        public string ResolveMetricId(Guid metricId)
        {
            try
            {
                // A null result is handled below by returning an empty string, the same value a
                // thrown exception leads to.
                var metric = Invoke.GetMeasurmentById(metricId);

                if (metric == null)
                {
                    return string.Empty;
                }

                // The format must stay identical to the predicate in ResolveMetricName, or names
                // produced here will no longer resolve back to ids.
                var UnitOfMeasurement = String.IsNullOrEmpty(metric.UnitOfMeasurement) ? " [-]" : " [" + metric.UnitOfMeasurement + "]";

                return metric.Caption + UnitOfMeasurement;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }

            return string.Empty;
        }

        /// <summary>
        /// Add or update report schedule
        /// </summary>
        public HubActionResult AddOrUpdateReportSchedule(MonitorScheduler schedular)
        {
            try
            {   
                // AddOrUpdate runs inside the scope and Complete commits it; if AddOrUpdate
                // throws, disposing the scope without Complete rolls back any work enlisted in it.
                using (var scope = new TransactionScope())
                {
                    MonitorCache.Cache.Schedulers.AddOrUpdate(schedular);
                    scope.Complete();
                };

                // The refresh runs only after the scope has been disposed, so it follows the
                // committed change.
                RefreshCache(Dirty.ObjectDeleted);

                return new HubActionResult(HubActionResultCode.Success, null);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem adding/updating report schedular : {0}", exc.Message);
                Logger.Exception(exc);
                // The caller gets a generic message with result code Error, while the exception
                // detail goes only to the log.
                return new HubActionResult(HubActionResultCode.Error, string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", string.Format("save schedule report")));
            }
        }

        /// <summary>
        /// Delete report schedules
        /// </summary>
        public HubActionResult DeleteReportSchedule(Guid id)
        {
            try
            {
                // Unlike AddOrUpdateReportSchedule, this path uses no transaction scope and
                // returns result code Failure with the raw exception message.
                MonitorCache.Cache.Schedulers.Delete(id);
                RefreshCache(Dirty.ObjectDeleted);
                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem Deleting report schedular : {0}", exc.Message);
                return new HubActionResult(HubActionResultCode.Failure, exc.Message);
            }
        }

        /// <summary>
        /// Get all report schedules
        /// </summary>
        public List<MonitorScheduler> GetAllScheduledReports()
        {
            try
            {
                // ToList copies the values, so callers can change the list without touching the
                // cache.
                return MonitorCache.Cache.Schedulers.Values.ToList();
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }

            return new List<MonitorScheduler>();
        }

        /// <summary>
        /// Get all machines from cache
        /// </summary>
        public IEnumerable<MonitorMachine> GetAllMachines()
        {
            try
            {
                // The cache's Values collection is returned as it is. On an exception the method
                // returns null rather than an empty sequence, so callers must check for null.
                return MonitorCache.Cache.Machines.Values;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            return null;
        }

        /// <summary>
        /// Get local machine name
        /// </summary>
        public string GetLocalMachineName()
        {
            return Environment.MachineName;
        }

        private Dictionary<Guid, bool> m_indexUpdateProgressDictionary = new Dictionary<Guid, bool>();

        private Dictionary<Guid, bool> m_baselineUpdateProgressDictionary = new Dictionary<Guid, bool>();

        /// <summary>
        /// Maps each configuration category to the two measurement types that belong to it.
        /// </summary>
        private Dictionary<SelsaRen.Monitor.Shared.ConfigMetricCategory, List<MeasurementType>> ConfigCategories = new Dictionary<SelsaRen.Monitor.Shared.ConfigMetricCategory, List<MeasurementType>>
                                                                                                 {
                                                                                                     {ConfigMetricCategory.Instance, new List<MeasurementType>{MeasurementType.Connections,MeasurementType.StatisticsValue}},
                                                                                                     {ConfigMetricCategory.Database, new List<MeasurementType>{MeasurementType.Percentage,MeasurementType.BooleanValue}},
                                                                                                     {ConfigMetricCategory.Resource, new List<MeasurementType>{MeasurementType.ByteSize,MeasurementType.CpuUsage}},
                                                                                                     {ConfigMetricCategory.SQLStatistics, new List<MeasurementType>{MeasurementType.Details,MeasurementType.Rate}}
                                                                                                 };
        #region Query for values

        /// <summary>
        /// Get resolved value from machine name
        /// </summary>
        public void ResolveIpAddress(MonitorServer server, string machineName, out string ipAddress)
        {
            if (ConnectionFactory.IsTestMode)
            {
                // In test mode the address comes from the machine name's hash rather than DNS.
                // Skipping index 0 drops a possible leading minus sign.
                var hash = machineName.GetHashCode().ToString(); //not very creative
                // Thirteen copies give at least 13 characters even for a one-digit hash, enough
                // for the last Substring(10, 3). For example, "-42" becomes "-42-42-42…" and
                // yields "42-.42-.42-.42-".
                hash = hash + hash + hash + hash + hash + hash + hash + hash + hash + hash + hash + hash + hash;

                ipAddress = string.Format("{0}.{1}.{2}.{3}", hash.Substring(1, 3), hash.Substring(4, 3), hash.Substring(7, 3), hash.Substring(10, 3));
                return;
            }


            try
            {
                //Get accessible ip address
                var entry = Dns.GetHostEntry(machineName);
                // IPv4 addresses are kept ahead of IPv6 because InterNetwork sorts before
                // InterNetworkV6. If no address qualifies, FirstOrDefault returns null and
                // ToString throws, which sends control to the fallback below.
                ipAddress = entry.AddressList.Where(ip => ip.AddressFamily == AddressFamily.InterNetwork ||
                                                          ip.AddressFamily == AddressFamily.InterNetworkV6)
                                                      .OrderBy(ip => ip.AddressFamily)
                                                      .FirstOrDefault().ToString();
            }
            catch (Exception exc)
            {
                Logger.Error("Failed to retrieve ip address for server {0}: {1}", server.GetServerFullName(), exc.Message);
                Logger.Info("Retrieving host addresses for {0}", server.GetServerFullName());

                try
                {
                    // The fallback repeats the same filter and ordering through GetHostAddresses
                    // instead of GetHostEntry.
                    ipAddress = Dns.GetHostAddresses(machineName)
                                         .Where(ip => ip.AddressFamily == AddressFamily.InterNetwork ||
                                                      ip.AddressFamily == AddressFamily.InterNetworkV6)
                                         .OrderBy(ip => ip.AddressFamily)
                                         .FirstOrDefault().ToString();
                }
                catch (Exception exc1)
                {
                    Logger.Error("Failed to retrieve ip address for server {0}: {1} \n IP address could not be resolved", server.GetServerFullName(), exc1.Message);
                    // When both lookups fail, ipAddress is an empty string, so the out parameter
                    // is always assigned.
                    ipAddress = string.Empty;
                }
            }
        }

        #endregion

        #endregion
    }
}
