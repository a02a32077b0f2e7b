using System;

using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Reporting.InputOutput;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Provides SQL Server properties
    /// </summary>
    public class MonitorServerInfo
    {
        /// <summary>
        /// The monitor server instance
        /// </summary>
        public MonitorServer Instance { get; private set; }

        /// <summary>
        /// Instance name
        /// </summary>
        public string ServerFullName
        {
            // Returns the server name as the user entered it; it does not go through
            // GetServerInfo, so it never falls back to "N/A".
            get { return Instance.UserEnteredServerFullName; }
        }

        /// <summary>
        /// SQL Server version
        /// </summary>
        public string ServerVersion
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlServerVersion); }
        }

        /// <summary>
        /// SQL Server host operating system
        /// </summary>
        public string OperatingSystem
        {
            get { return GetServerInfo(Instance, MeasurementGuid.OsVersion); }
        }

        /// <summary>
        /// SQL Server host number of CPU's
        /// </summary>
        public string NumberOfProcessors
        {
            get { return GetServerInfo(Instance, MeasurementGuid.NumberOfProcessors); }
        }

        /// <summary>
        /// SQL Server host physical RAM memory in MB
        /// </summary>
        public string PhysicalMemory
        {
            get
            {
                // GetServerInfo returns "N/A" rather than empty on failure, so in that case the
                // result becomes "N/A MB".
                string memorySize = GetServerInfo(Instance, MeasurementGuid.SystemMemory);

                // The unit is added only to a non-empty value, so an empty result stays empty
                // instead of becoming " MB".
                if (!string.IsNullOrEmpty(memorySize))
                    memorySize += " MB";

                return memorySize;
            }
        }

        /// <summary>
        /// SQL Server is clustered
        /// </summary>
        public string IsClustered
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlIsClustered); }
        }

        /// <summary>
        /// SQL Server startup time
        /// </summary>
        public string RunningSince
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlServerStartTime); }
        }

        /// <summary>
        /// SQL Server maximum server memory (max server memory)
        /// </summary>
        public string MaximumServerMemory
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlMaximumServerMemory); }
        }

        /// <summary>
        /// SQL Server minimum server memory (min server memory)
        /// </summary>
        public string MinimumServerMemory
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlMinimumServerMemory); }
        }

        /// <summary>
        /// SQL Server network packet size
        /// </summary>
        public string NetworkPacketSize
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlNetworkPackageSize); }
        }

        /// <summary>
        /// SQL Mointor server Id (SQL Monitor local database)
        /// </summary>
        public string Id
        {
            // Read directly from the instance, so unlike the other properties it does not depend
            // on the fetch callback.
            get { return Instance.Id.ToString(); }
        }

        /// <summary>
        /// SQL Servers remote login timeout
        /// </summary>
        public string RemoteLoginTimeout
        {
            get { return GetServerInfo(Instance, MeasurementGuid.SqlRemoteLoginTimeout); }
        }

        /// <summary>
        /// Gets server information for a custom measurement
        /// </summary>
        /// <param name="server">SQL Monitor server entity</param>
        /// <param name="measurementId">Measurement ID</param>
        /// <returns></returns>
        public string GetServerInfo(MonitorServer server, Guid measurementId)
        {
            // With no callback registered, every measurement reports "N/A" instead of failing the
            // report.
            if (Generator.FetchServerDetailCallback == null)
            {
                return "N/A";
            }

            try
            { 
                // Server details are fetched on each property read; nothing is cached here.
                object info = Generator.FetchServerDetailCallback.Invoke(server, measurementId);
                // A non-string result makes the cast throw, and the catch below then turns it into
                // "N/A" as well.
                return info == null ? "N/A" : (string)info;
            }
            catch
            {
                return "N/A";
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public MonitorServerInfo(MonitorServer instance)
        {
            // Instance is not checked for null; ServerFullName and Id would then throw when read.
            Instance = instance;
        }
    }
}
