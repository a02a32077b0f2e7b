/*
 * Builds the six built-in default monitors and hands out the subset that fits a given instance.
 * GetAllDefaultAlerts makes new monitor objects with fixed Ids on every call.
 * GetDefaultAlertsForCentral and GetDefaultAlertsForAuditing filter those monitors by what their
 * AlertType reports it watches. GetDefaultAlertsFor chooses one of the two filters and then passes
 * the result through AddServer. AddServer records the instance on each monitor and returns the
 * monitors as a concrete list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using SelsaRen.Comply.Shared.Alerts.Monitors;

namespace SelsaRen.Comply.Shared.Alerts
{
	public static class AlertsHelper
	{
		/// <summary>
		/// A new list and new monitor objects are made on every call, so callers can change the
		/// results without affecting later calls. The Ids stay the same on every call, so each
		/// default keeps a stable identity wherever it is stored. The CreationDate and DateModified
		/// values are the time of the call.
		/// </summary>
		public static IEnumerable<AlertsMonitor> GetAllDefaultAlerts()
		{
			return new List<AlertsMonitor>
			{
				new CrdSizeMonitor(20, DiskSpaceUnit.Gigabyte)
				{
					CreationDate = DateTimeOffset.Now,
					DateModified = DateTimeOffset.Now,
					Name = Resources.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultName,
					Enabled = true,
					Id = new Guid("d582f571-26eb-48fa-833f-25ef77506d00")
				},
				new DiskSpaceMonitor(2, DiskSpaceUnit.Gigabyte)
				{
					CreationDate = DateTimeOffset.Now,
					DateModified = DateTimeOffset.Now,
					Name = Resources.AlertingResources.DiskSpaceAlertForAuditingInstance_DefaultName,
					Enabled = true,
					AlertType = AlertType.SystemAuditingDiskSpace,
					Id = new Guid("0a617427-98e9-4aa1-9715-704fc3a23f3d")
				},
				new DiskSpaceMonitor(2, DiskSpaceUnit.Gigabyte)
				{
					CreationDate = DateTimeOffset.Now,
					DateModified = DateTimeOffset.Now,
					Name = Resources.AlertingResources.DiskSpaceAlertForCentralRepositoryHost_DefaultName,
					Enabled = true,
					AlertType = AlertType.SystemCentralDiskSpace,
					Id = new Guid("290e9a5d-f166-4909-aab5-815e554ef571")
				},
				new CrdTamperingMonitor
				{
					CreationDate = DateTimeOffset.Now,
					DateModified = DateTimeOffset.Now,
					Name = Resources.AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultName,
					Enabled = false,
					AlertType = AlertType.SystemDataTampering,
					Id = new Guid("b41e95f4-7ab8-4d0c-80a8-f5e97dadd2cc")
				},
				new ConnectivityMonitorCentral
				{
					CreationDate = DateTimeOffset.Now,
					DateModified = DateTimeOffset.Now,
					Name = Resources.AlertingResources.NetworkConnectivityAlert_DefaultName,
					Enabled = true,
					AlertType = AlertType.SystemConnectivityCentral,
					Id = new Guid("b64fa092-d948-4625-a447-3265712d4421")
				},
				new SqlConnectivityMonitor
				{
					CreationDate = DateTimeOffset.Now,
					DateModified = DateTimeOffset.Now,
					Name = Resources.AlertingResources.SQLServerConnectivityAlert_DefaultName,
					Enabled = true,
					AlertType = AlertType.SystemConnectivitySql,
					Id = new Guid("29e45b0a-b854-43b1-9bb1-73c229a2c4fe")
				}
			};
		}
		/// <summary>
		/// Calls GetAllDefaultAlerts right away, but the Where filter is lazy and only runs when
		/// the result is enumerated.
		/// </summary>
		public static IEnumerable<AlertsMonitor> GetDefaultAlertsForCentral()
		{
			return GetAllDefaultAlerts()
				.Where(a => a.AlertType.MonitorsCentralInstance());
		}

		public static IEnumerable<AlertsMonitor> GetDefaultAlertsForAuditing()
		{
			return GetAllDefaultAlerts()
				.Where(a => a.AlertType.MonitorsAuditingInstances());
		}

		/// <summary>
		/// A null instance gets an empty list rather than null. Otherwise the instance's IsCentral
		/// flag chooses which default subset it receives.
		/// </summary>
		public static IEnumerable<AlertsMonitor> GetDefaultAlertsFor(InstanceId instanceId)
		{
			if(instanceId == null)
			{
				return new List<AlertsMonitor>();
			}
			if(instanceId.IsCentral)
			{
				return AddServer(GetDefaultAlertsForCentral(), instanceId);
			}

			return AddServer(GetDefaultAlertsForAuditing(), instanceId);
		}

		/// <summary>
		/// Changes the monitors it is given by adding the instance to their Servers set. Because
		/// Servers is a HashSet, adding the same instance twice leaves only one entry. Copying the
		/// monitors into a list means a caller who enumerates the result again sees the same
		/// changed objects, and the lazy filter does not run a second time.
		/// </summary>
		private static IEnumerable<AlertsMonitor> AddServer(IEnumerable<AlertsMonitor> emptyAlerts, InstanceId instanceId)
		{
			List<AlertsMonitor> returnAlerts = new List<AlertsMonitor>();

			foreach(AlertsMonitor alert in emptyAlerts)
			{
				alert.Servers.Add(instanceId);
				returnAlerts.Add(alert);
			}

			return returnAlerts;
		}
	}
}
