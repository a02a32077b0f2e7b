/*
 * Builds the fixed set of default alert monitors and returns the part of that set that applies to
 * a given instance. GetAllDefaultAlerts creates new monitor objects on every call. The central and
 * auditing getters filter that set by alert type through Alert. GetDefaultAlertsFor chooses one of
 * the two filters and adds the instance to each result's Servers set. Because each call makes new
 * objects, a caller can change what it receives without affecting what other callers get.
 */
#region Directives
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Class for creating Alert objects and helper methods
    /// </summary>
    public static class AlertsHelper
    {
        /// <summary>
        /// Returns four monitors. The fixed Guids replace the random Id from the AlertsMonitor
        /// constructor, so each default keeps the same identity across calls; only the dates come
        /// from the current clock.
        /// </summary>
        public static IEnumerable<AlertsMonitor> GetAllDefaultAlerts()
        {
            return new List<AlertsMonitor>
            {
               new CrdSizeMonitor(5, DiskSpaceUnit.Gigabyte)
                {   
                    CreationDate = DateTimeOffset.Now,
                    DateModified = DateTimeOffset.Now,
                    Name = "[System] Central repository database size alert",
                    Enabled = true,
                    Id = new Guid("d582f571-26eb-48fa-833f-25ef77506d00"),
                },

              new DiskSpaceMonitor(2, DiskSpaceUnit.Gigabyte)
                {
                    CreationDate = DateTimeOffset.Now,
                    DateModified = DateTimeOffset.Now,
                    AlertType = AlertType.SystemAuditingDiskSpace,
                    Name = "[System] Disk space alert for auditing instance",
                    Enabled = true,
                    Id = new Guid("0a617427-98e9-4aa1-9715-704fc3a23f3d"),
                },

                new DiskSpaceMonitor(2, DiskSpaceUnit.Gigabyte)
                {
                    CreationDate = DateTimeOffset.Now,
                    DateModified = DateTimeOffset.Now,
                    AlertType = AlertType.SystemCentralDiskSpace,
                    Name = "[System] Disk space alert for central repository host",
                    Enabled = true,
                    Id = new Guid("290e9a5d-f166-4909-aab5-815e554ef571"),
                },
                new CrdTamperingMonitor
                {
                    CreationDate = DateTimeOffset.Now,
                    DateModified = DateTimeOffset.Now,
                    AlertType = AlertType.SystemDataTampering,
                    Name = "[System] Central repository database tampering alert",
                    Enabled = false,
                    Id = new Guid("b41e95f4-7ab8-4d0c-80a8-f5e97dadd2cc")
                }
            };            
        }

        public static IEnumerable<AlertsMonitor> GetDefaultAlertsForCentral()
        {
            return GetAllDefaultAlerts().Where(a => Alert.MonitorsCentralInstance(a.AlertType));
        }

        public static IEnumerable<AlertsMonitor> GetDefaultAlertsForAuditing()
        {
            return GetAllDefaultAlerts().Where(a => Alert.MonitorsAuditingInstances(a.AlertType));
        }
        
        /// <summary>
        /// A null instance gives an empty list instead of an exception; otherwise IsCentral alone
        /// decides which filtered set is used.
        /// </summary>
        public static IEnumerable<AlertsMonitor> GetDefaultAlertsFor(InstanceId instanceId)
        {
            if (instanceId == null)
            {
                return new List<AlertsMonitor>();
            }     

            if (instanceId.IsCentral)
            {
                return AddServer(GetDefaultAlertsForCentral(), instanceId);   
            }

            return AddServer(GetDefaultAlertsForAuditing(), instanceId);
        }           

        /// <summary>
        /// Copies into a list while adding the server. The filtered sequence is lazy and builds new
        /// monitors each time it is enumerated, so without this copy a second enumeration would
        /// return monitors whose Servers set lacks instanceId.
        /// </summary>
        static IEnumerable<AlertsMonitor> AddServer(IEnumerable<AlertsMonitor> emptyAlerts, InstanceId instanceId)
        {
            var list = new List<AlertsMonitor>();

            foreach (var alert in emptyAlerts)
            {
                alert.Servers.Add(instanceId);
                list.Add(alert);
            }            
            return list;
        }
    }
}
