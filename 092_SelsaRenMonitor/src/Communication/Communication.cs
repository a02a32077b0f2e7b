using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Common;
using System.Data.SqlClient;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        private ISchedular m_schedular;

        public IEnumerable<MonitorDeadlock> GetAllDeadlocks(Guid serverId)
        {
            return MonitorDataManager.GetAllDeadlocks(serverId);
        }

        public string GetDeadlockPlanXML(Guid deadlockId)
        {
            return MonitorDataManager.GetDeadlockPlanXML(deadlockId);
        }

        public MonitorMeasurementConfig GetDeadlockMeasurementConfig(Guid sourceId)
        {
            // Returns null when the source has no deadlock statistics config; the first match wins
            // if there are several.
            return (from i in GetAllMonitorMeasurementConfigs()
                    where i.SourceId == sourceId && i.MeasurementId == MeasurementGuid.DeadlockStats
                    select i).FirstOrDefault();
        }

        /// <summary>
        /// Creates the SelsaRen deadlock event
        /// </summary>
        /// <param name="server">The monitored server</param>
        /// <param name="usingCustomEvent">This property is used to decide whether Deadlock graph is enabled in Extended events under Always on server properties, or manually creates SelsaRen deadlock event</param>
        public bool CreateSelsaRenDeadlockEvent(MonitorServer server,bool usingCustomEvent=true)
        {
            // When no flag is passed, the custom event path is used.
            return MonitorDataManager.CreateSelsaRenDeadlockEvent(server,usingCustomEvent);
        }

        /// <summary>
        /// Deletes the SelsaRen deadlock event
        /// </summary>
        public bool DeleteSelsaRenDeadlockEvent(MonitorServer server)
        {
            return MonitorDataManager.DeleteSelsaRenDeadlockEvent(server);
        }

        /// <summary>
        /// Starts the SelsaRen deadlock event
        /// </summary>
        public bool StartSelsaRenDeadlockEvent(MonitorServer server, bool usingCustomEvent)
        {
           return  MonitorDataManager.StartSelsaRenDeadlockEvent(server, usingCustomEvent);
        }

        /// <summary>
        /// Stopps the SelsaRen deadlock event
        /// </summary>
        public bool StopSelsaRenDeadlockEvent(MonitorServer server, bool usingCustomEvent)
        {
           return MonitorDataManager.StopSelsaRenDeadlockEvent(server, usingCustomEvent);
        }

        /// <summary>
        /// Deletes all SelsaRen deadlock event for all monitored servers.
        /// </summary>
        public void DeleteAllSelsaRenDeadlockEvents()
        {
            // Affects every monitored server, not a single one, and reports no success flag.
            MonitorDataManager.DeleteAllSelsaRenDeadlockEvents();
        }
    }
}
