/*
 * Builds the built-in alert monitors and hands out those that fit a given instance.
 * GetAllDefaultAlerts creates six new monitor objects on every call, each with a fixed Guid,
 * current timestamps and Enabled set to true. The central and auditing getters filter that set by
 * whether the AlertType monitors that kind of instance. GetDefaultAlertsFor chooses one filter
 * from InstanceId.IsCentral and attaches the instance to every monitor it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.Shared.Properties;
using SqlConnectivityMonitor = SelsaRen.Audit.Shared.Alerts.Monitors.SqlConnectivityMonitor;


namespace SelsaRen.Audit.Shared.Alerts
{
    public static class AlertsHelper
    {
        #region Default

        /// <summary>
        /// The Guids are constants, so each default alert keeps the same Id on every call, while
        /// CreationDate and DateModified take the time of the call. The CRD size monitor is the
        /// only entry whose AlertType is not set here.
        /// </summary>
        public static IEnumerable<AlertsMonitor> GetAllDefaultAlerts()
        {
            return new List<AlertsMonitor>
            {
                new CrdSizeMonitor(20, DiskSpaceUnit.Gigabyte)
                {
                    CreationDate = DateTimeOffset.Now, DateModified = DateTimeOffset.Now, Name = AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultName, Enabled = true,
                    Id = new Guid("d582f571-26eb-48fa-833f-25ef77506d00")
                },
                new DiskSpaceMonitor(2, DiskSpaceUnit.Gigabyte)
                {
                    CreationDate = DateTimeOffset.Now, DateModified = DateTimeOffset.Now, AlertType = AlertType.SystemAuditingDiskSpace, Name = AlertingResources.DiskSpaceAlertForAuditingInstance_DefaultName, Enabled = true,
                    Id = new Guid("0a617427-98e9-4aa1-9715-704fc3a23f3d")
                },
                new DiskSpaceMonitor(2, DiskSpaceUnit.Gigabyte)
                {
                    CreationDate = DateTimeOffset.Now, DateModified = DateTimeOffset.Now, AlertType = AlertType.SystemCentralDiskSpace, Name = AlertingResources.DiskSpaceAlertForCentralRepositoryHost_DefaultName, Enabled = true,
                    Id = new Guid("290e9a5d-f166-4909-aab5-815e554ef571")
                },
                new CrdTamperingMonitor
                {
                    CreationDate = DateTimeOffset.Now, DateModified = DateTimeOffset.Now, AlertType = AlertType.SystemDataTampering, Name = AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultName, Enabled = true,
                    Id =new Guid("b41e95f4-7ab8-4d0c-80a8-f5e97dadd2cc")
                },
                new ConnectivityMonitorCentral
                {
                    CreationDate = DateTimeOffset.Now, DateModified = DateTimeOffset.Now, AlertType = AlertType.SystemConnectivityCentral, Name = AlertingResources.NetworkConnectivityAlert_DefaultName, Enabled = true,
                    Id = new Guid("b64fa092-d948-4625-a447-3265712d4421")
                },
                new SqlConnectivityMonitor
                {
                    CreationDate = DateTimeOffset.Now, DateModified = DateTimeOffset.Now, AlertType = AlertType.SystemConnectivitySql, Name = AlertingResources.SQLServerConnectivityAlert_DefaultName, Enabled = true,
                    Id= new Guid("29e45b0a-b854-43b1-9bb1-73c229a2c4fe")
                }
            };
        }

        public static IEnumerable<AlertsMonitor> GetDefaultAlertsFor(InstanceId instanceId)
        {
            // A null instance yields an empty list rather than an exception.
            if (instanceId == null)
                return new List<AlertsMonitor>();

            if (instanceId.IsCentral)
                return AddServer(GetDefaultAlertsForCentral(), instanceId);

            return AddServer(GetDefaultAlertsForAuditing(), instanceId);
        }

        public static IEnumerable<AlertsMonitor> GetDefaultAlertsForAuditing()
        {
            // Where is deferred, so each enumeration of the result calls GetAllDefaultAlerts again
            // and yields new objects. Changes made to the objects from one enumeration are not
            // seen in the next.
            var alertsMonitors = GetAllDefaultAlerts().Where(a => a.AlertType.MonitorsAuditingInstances());

            return alertsMonitors;
        }

        public static IEnumerable<AlertsMonitor> GetDefaultAlertsForCentral()
        {
            var alertsMonitors = GetAllDefaultAlerts().Where(a => a.AlertType.MonitorsCentralInstance());

            return alertsMonitors;
        }

        /// <summary>
        /// Copying into a List makes the returned monitors the same objects that received the
        /// instance. Enumerating the lazy filter result a second time would instead produce
        /// monitors without it. The instance is appended to each monitor's existing Servers
        /// collection.
        /// </summary>
        private static IEnumerable<AlertsMonitor> AddServer(IEnumerable<AlertsMonitor> emptyAlerts, InstanceId instanceId)
        {
            var alerts = new List<AlertsMonitor>();

            foreach (var monitor in emptyAlerts)
            {
                monitor.Servers.Add(instanceId);
                alerts.Add(monitor);
            }

            return alerts;
        }

        #endregion
    }
}
