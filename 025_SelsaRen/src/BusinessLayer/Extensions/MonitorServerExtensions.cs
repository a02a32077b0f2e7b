/*
 * Extension methods on MonitorServer that gather what is shown for a monitored SQL Server: its
 * alert count, an availability status and a list of labelled detail values. GetServerDetailsValues
 * pulls the server's detail measurements through Communication.Invoke. It gets the status from
 * GetServerStatus, the alert count from ServerAlertsCount, and the OS name from the registry
 * through GetOsFriendlyName. GetServerDetailsDefaults gives the same twelve labels in the same
 * order, each with an empty string value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared.DotNet;
namespace SelsaRen.BusinessLayer.Extensions
{
    public static class MonitorServerExtensions
    {
        /// <summary>
        /// Returns the number of all triggered alerts for the SQL Server
        /// </summary>
        /// <param name="server">SQL Server</param>
        /// <returns>Number of triggered alerts</returns>
        public static int ServerAlertsCount(this MonitorServer server)
        {
            // Only the first summary returned is used.
            var alertSummary = Communication
                .Invoke
                .GetAllAlertsSummary(server)
                .FirstOrDefault();

            // With no summary at all the count is 0 rather than an exception.
            return alertSummary == null
                ? 0
                : alertSummary.TotalAlerts;
        }

        /// <summary>
        /// Extracts alert for ,monitored, server from list of given alerts
        /// </summary>
        /// <param name="server"></param>
        /// <param name="alerts">Alerts list</param>
        /// <returns></returns>
        public static MonitorAlertSummary GetServerAlerts(this MonitorServer server, IEnumerable<MonitorAlertSummary> alerts)
        {
            // If no summary matches this server's Id, a new summary built from the server Id is
            // returned, so the result is never null.
            var monitorAlertSummary = alerts.Where(a => a.ServerId == server.Id).FirstOrDefault();
            return monitorAlertSummary ?? new MonitorAlertSummary(server.Id);
        }

        /// <summary>
        /// Status is decided in a fixed order: maintenance, disabled, no communication, offline by
        /// machine check, then the SQL availability value. For example, an enabled server with a
        /// SQL reading of 1 but a newer machine reading of 0 reports Offline.
        /// </summary>
        public static ServerStatusEnum GetServerStatus(this MonitorServer server)
        {

            var isServerMaintenancePeriodActive = Communication
                .Invoke
                .IsServerMaintenancePeriodActive(server.Id);

            // Maintenance wins only for enabled servers; a disabled server in a maintenance period
            // reports Disabled.
            if (server.Enabled && isServerMaintenancePeriodActive)
                return ServerStatusEnum.Maintenance;
            if (!server.Enabled)
                return ServerStatusEnum.Disabled;

            var sqlAvailabilityValue = Communication
                .Invoke
                .GetLastMeasuredValueForMeasurement(server.Id, MeasurementGuid.SqlServerAvailability);

            var pcAvailabilityValue = Communication
                .Invoke
                .GetLastMeasuredValueForMeasurement(server.ParentId, MeasurementGuid.PcAvailability);

            // A missing reading, or a reading without a value, means NoCommunication whatever the
            // machine reading says.
            if (sqlAvailabilityValue == null || !sqlAvailabilityValue.Value.HasValue)
                return ServerStatusEnum.NoCommunication;

            // When SharedHelpers.IsFailoverCluster returns false for IsClustered, a machine
            // availability reading taken after the SQL reading can override it. When it returns
            // true, the machine reading is ignored.
            if (!SharedHelpers.IsFailoverCluster(server.IsClustered) &&
                pcAvailabilityValue != null &&
                pcAvailabilityValue.MeasuredAt > sqlAvailabilityValue.MeasuredAt)
            {
                if (pcAvailabilityValue.Value.HasValue)
                {
                    var val = Convert.ToInt32(pcAvailabilityValue.Value.Value);
                    if (val == 0)
                        return ServerStatusEnum.Offline;
                }
            }

            // Only a value of exactly 1 counts as Available; 0 or any other number, such as 2,
            // gives Offline.
            return Convert.ToInt32(sqlAvailabilityValue.Value.Value) == 1
                ? ServerStatusEnum.Available
                : ServerStatusEnum.Offline;
        }

        public static List<KeyValuePair<string, object>> GetServerDetailsDefaults(this MonitorServer server)
        {
            return new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("Version", string.Empty),
                new KeyValuePair<string, object>("Edition", string.Empty),
                new KeyValuePair<string, object>("Status", string.Empty),
                new KeyValuePair<string, object>("Alerts", string.Empty),
                new KeyValuePair<string, object>("Running since", string.Empty),
                new KeyValuePair<string, object>("Clustered", string.Empty),
                new KeyValuePair<string, object>("Maximum server memory", string.Empty),
                new KeyValuePair<string, object>("Minimum server memory", string.Empty),
                new KeyValuePair<string, object>("Operating system", string.Empty),
                new KeyValuePair<string, object>("Number of processors", string.Empty),
                new KeyValuePair<string, object>("Physical memory", string.Empty),
                new KeyValuePair<string, object>("Encrypted connection", string.Empty)
            };
        }

        /// <summary>
        /// Builds the twelve rows in the same order and with the same labels as
        /// GetServerDetailsDefaults. Each lookup is FirstOrDefault over the dictionary, so a
        /// missing key gives a default pair whose Value is null; GetValue then turns that into N/A.
        /// </summary>
        public static List<KeyValuePair<string, object>> GetServerDetailsValues(this MonitorServer server)
        {
            var serverDetails = Communication.Invoke.GetAllSourceDetails(server, MeasurementGuid.ServerDetails);

            var version = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.SqlServerVersion).Value;
            var edition = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.SqlServerEdition).Value;
            // GetServerStatus and ServerAlertsCount each make their own remote calls, on top of
            // the details call above.
            var status = server.GetServerStatus().GetEnumDescription();

            //We are using SQL SERVER service startup time, not up-time, because we consider the SQL SERVER 
            //went offline, if the service is not running, even if the OS is running, and startup time is what indicates when the service was last started
            var runningSince = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.SqlServerStartTime).Value;
            var isClustered = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.SqlIsClustered).Value;
            var maxMemory = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.SqlMaximumServerMemory).Value;
            var minMemory = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.SqlMinimumServerMemory).Value;
            var processorCores = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.NumberOfProcessors).Value;
            var physicalMemory = serverDetails.FirstOrDefault(x => x.Key == MeasurementGuid.SystemMemory).Value;

            return new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("Version", version.GetValue()),
                new KeyValuePair<string, object>("Edition", edition.GetValue()),
                new KeyValuePair<string, object>("Status", status.GetValue()),
                new KeyValuePair<string, object>("Alerts", server.ServerAlertsCount()),
                new KeyValuePair<string, object>("Running since", runningSince.GetValue()),
                new KeyValuePair<string, object>("Clustered", isClustered.GetValue()),
                new KeyValuePair<string, object>("Maximum server memory", maxMemory.ConvertBytesForDisplay()),
                new KeyValuePair<string, object>("Minimum server memory", minMemory.ConvertBytesForDisplay()),
                new KeyValuePair<string, object>("Operating system", GetOsFriendlyName(server, serverDetails)),
                new KeyValuePair<string,object>("Number of processors", processorCores.GetValue()),
                new KeyValuePair<string, object>("Physical memory", physicalMemory.ConvertBytesForDisplay()),
                new KeyValuePair<string, object>("Encrypted connection", server.Encrypted ? "Yes" : "No")
            };
        }

        /// <summary>
        /// Only non-empty strings pass through. Null, an empty string, and any value that is not a
        /// string, such as a boxed number, are all replaced by the shared N/A text.
        /// </summary>
        private static object GetValue(this object value)
        {
            return string.IsNullOrEmpty(value as string) ? SelsaRen.Monitor.Shared.Properties.GuiStrings.NA : value;
        }

        /// <summary>
        /// Opens the key through the helper, on a remote machine with the given credentials when
        /// isRemote is set. A key that cannot be opened yields an empty string, and so does any
        /// exception, including one from casting a value that is not a string.
        /// </summary>
        private static string HKLM_GetString(string path, string key, bool isRemote, string username, string machineName, string password)
        {
            try
            {
                var rk = Helpers.Helper.OpenRegistryKey(path, isRemote, username, machineName, password);
                if (rk == null) return "";
                return (string)rk.GetValue(key);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The machine counts as remote when its name differs from the local machine name. The
        /// stored password is decrypted only when it is not empty.
        /// </summary>
        public static string GetOsFriendlyName(MonitorServer server, Dictionary<Guid, object> serverDetails)
        {
            string user = server.Username;
            string pwd = server.Password;
            if (!pwd.IsNullOrEmpty())
            {
                pwd = pwd.DecryptPassword();
            }

            string machineName = server.MachineName;
            var isRemote = machineName != Environment.MachineName;
        
            string regstr = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName",
                isRemote, user, machineName, pwd);

            // An empty registry result falls back to Environment.OSVersion, which describes the
            // machine running this code, not the monitored server.
            if (regstr != string.Empty)
                return regstr;

            return Environment.OSVersion.VersionString;         
        } 
    }
}
