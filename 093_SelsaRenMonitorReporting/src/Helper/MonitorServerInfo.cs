/*
 * Wraps a MonitorServer and presents its details as display strings for reports. Most properties
 * ask GetServerInfo for one measurement named by a MeasurementGuid, and GetServerInfo fetches it
 * through ReportGenerator.FetchServerDetailCallback on every property read, with no caching.
 * ServerFullName and Id come straight from the wrapped instance instead.
 */
using System;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Reporting.Helper
{
    public class MonitorServerInfo
    {
        public MonitorServerInfo(MonitorServer instance)
        {
            Instance = instance;
        }

        /// <summary>
        /// Set once in the constructor; every property reads from it.
        /// </summary>
        public MonitorServer Instance { get; private set; }

        public string ServerFullName
        {
            get { return Instance.UserEnteredServerFullName; }
        }

        public string ServerVersion
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlServerVersion); }
        }

        public string OperatingSystem
        {
            get { return GetServerInfo(Instance, MeasurementGuid.OsVersion); }
        }

        public string NumberOfProcessors
        {
            get { return GetServerInfo(Instance, MeasurementGuid.NumberOfProcessors); }
        }

        public string PhysicalMemory
        {
            get
            {
                // Only a non-empty result gets the unit, so "16384" becomes "16384 MB", while null
                // or empty is returned as it is.
                string systemRam = GetServerInfo(Instance, MeasurementGuid.SystemMemory);
                if (!string.IsNullOrEmpty(systemRam))
                {
                    systemRam += " MB";
                }

                return systemRam;
            }
        }

        public string IsClustered
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlIsClustered); }
        }

        public string RunningSince
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlServerStartTime); }
        }

        public string MaximumServerMemory
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlMaximumServerMemory); }
        }

        public string MinimumServerMemory
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlMinimumServerMemory); }
        }

        public string NetworkPacketSize
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlNetworkPackageSize); }
        }

        /// <summary>
        /// Reads the wrapped instance directly and does not go through the callback.
        /// </summary>
        public string Id
        {
            get { return Instance.Id.ToString(); }
        }

        public string RemoteLoginTimeout
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlRemoteLoginTimeout); }
        }

        /// <summary>
        /// Fetches wanted server detail from repository
        /// </summary>
        /// <param name="server">Monitor server</param>
        /// <param name="measurementId">Measurement id</param>
        /// <returns>Server detail</returns>
        public string GetServerInfo(MonitorServer server, Guid measurementId)
        {
            // With no callback registered, every measurement reads as "N/A" instead of failing.
            if (ReportGenerator.FetchServerDetailCallback == null)
            {
                return "N/A";
            }

            try
            {
                // A null detail gives "N/A"; an exception from the callback, or a non-string
                // result that makes the cast throw, is caught below and also gives "N/A".
                object serverDetail =
                    ReportGenerator.FetchServerDetailCallback.Invoke(server, measurementId);
                return serverDetail == null ? "N/A" : (string)serverDetail;
            }
            catch
            {
                return "N/A";
            }
        }
    }
}
