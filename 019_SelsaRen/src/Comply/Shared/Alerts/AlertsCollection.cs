/*
 * Holds the in-memory set of alert monitors and keeps each alert's server list in step with
 * configuration changes. Every mutating method returns the server instances whose alerts changed,
 * merged across items with HashSet unions. Removal, update and enable/disable find the stored
 * alert by Id. AddAlert and Contains rely on the set's own equality for AlertsMonitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Alerts
{
	public class AlertsCollection
	{
		private HashSet<AlertsMonitor> m_alerts = new HashSet<AlertsMonitor>();

		public int AlertsCount => m_alerts.Count;

		/// <summary>
		/// Returns the servers the alert is assigned to, which the callers here merge into their
		/// affected-server results.
		/// </summary>
		public IEnumerable<InstanceId> AddAlert(AlertsMonitor alert)
		{
			m_alerts.Add(alert);

			return alert.Servers;
		}

		public bool Contains(AlertsMonitor alert)
		{
			return m_alerts.Contains(alert);
		}

		public IEnumerable<InstanceId> EnableDisableAlerts(IEnumerable<AlertsMonitor> itemsToEnableDisable, bool shouldEnable)
		{
			var affectedServers = new HashSet<InstanceId>();

			foreach (var a in itemsToEnableDisable)
			{
				affectedServers.UnionWith(EnableDisableAlert(a, shouldEnable));
			}

			return affectedServers;
		}

		public IEnumerable<AlertsMonitor> GetAlertsForServer(InstanceId serverId)
		{
			return m_alerts.Where(a => a.Servers.Contains(serverId));
		}

		public IEnumerable<AlertsMonitor> GetAllAlerts()
		{
			return m_alerts;
		}

		/// <summary>
		/// Discards all current alerts first. An alert Id that appears in several configurations
		/// ends up as one alert whose Servers collects each configuration's session.
		/// </summary>
		public IEnumerable<InstanceId> LoadAlertsFromConfigs(IEnumerable<ConfigurationInfo> configs)
		{
			var affectedServers = new HashSet<InstanceId>();

			m_alerts.Clear();

			foreach (var node in configs)
			{
				var serverId = node.SessionInfo;

				foreach (var alert in node.Config.AlertingConfiguration.Alerts)
				{
					affectedServers.UnionWith(AddOrUpdateAlert(alert, serverId));
				}
			}

			return affectedServers;
		}

		public IEnumerable<InstanceId> RemoveAlert(AlertsMonitor alert)
		{
			var serversToReturn = new HashSet<InstanceId>();
			// Matched by Id, not by object equality, so a different instance with the same Id
			// removes the stored one.
			var removedAlert = m_alerts.FirstOrDefault(a => a.Id == alert.Id);

			if (removedAlert != null)
			{
				serversToReturn.UnionWith(removedAlert.Servers);

				m_alerts.RemoveWhere(a => a.Id == alert.Id);
			}

			return serversToReturn;
		}

		public IEnumerable<InstanceId> RemoveAlerts(IEnumerable<AlertsMonitor> itemsToDelete)
		{
			HashSet<InstanceId> affectedServers = new HashSet<InstanceId>();

			foreach (var a in itemsToDelete)
			{
				affectedServers.UnionWith(RemoveAlert(a));				
			}

			return affectedServers;
		}

		public IEnumerable<InstanceId> RemoveServerFromAlerts(InstanceId server)
		{
			var affectedServers = new HashSet<InstanceId>();
			// Servers are removed inside the loop, but alerts are dropped only after it, because
			// the set cannot change while this query enumerates it. The removed server itself is
			// not reported, and alerts left with no servers are deleted without adding anything.
			var affectedAlerts = m_alerts.Where(a => a.Servers.Contains(server));

			foreach (var a in affectedAlerts)
			{
				a.Servers.Remove(server);

				if (a.Servers.Count != 0)
				{
					affectedServers.UnionWith(a.Servers);
				}
			}

			m_alerts.RemoveWhere(a => a.Servers.Count == 0);

			return affectedServers;
		}

		public IEnumerable<InstanceId> ResetSystemAlerts(IEnumerable<InstanceId> allServers)
		{
			var affectedServers = new HashSet<InstanceId>();

			// Default alerts are removed by Id and then recreated for each server. Per-server
			// copies with the same Id merge back into one alert in AddOrUpdateAlert.
			affectedServers.UnionWith(RemoveAlerts(AlertsHelper.GetAllDefaultAlerts()));

			foreach (var node in allServers)
			{
				affectedServers.UnionWith(AddOrUpdateAlerts(AlertsHelper.GetDefaultAlertsFor(node), node));
			}

			return affectedServers;
		}

		public IEnumerable<InstanceId> UpdateAlert(AlertsMonitor alert)
		{
			// The stored instance is replaced by the passed one, removed by Id first and then
			// added. The result covers the servers of both the old and the new version.
			alert.DateModified = DateTimeOffset.Now;

			if (alert is IToggleableMonitor monitor)
			{
				monitor.ToggledReportOptions.UpdateSettings(alert.ReportOptions);
			}

			var affectedServers = new HashSet<InstanceId>();

			affectedServers.UnionWith(RemoveAlert(alert));
			affectedServers.UnionWith(AddAlert(alert));

			return affectedServers;
		}

		private IEnumerable<InstanceId> AddAlerts(IEnumerable<AlertsMonitor> alertsToAdd)
		{
			var affectedServers = new HashSet<InstanceId>();

			foreach (var a in alertsToAdd)
			{
				affectedServers.UnionWith(AddAlert(a));
			}

			return affectedServers;
		}

		private IEnumerable<InstanceId> AddOrUpdateAlert(AlertsMonitor alert, InstanceId sessionInfo)
		{
			var affectedServers = new HashSet<InstanceId>();
			// For an existing Id only the newly added session is reported. For a new alert, every
			// server it lists is reported after the session is appended.
			var existingAlert = m_alerts.FirstOrDefault(a => a.Id == alert.Id);

			if (existingAlert != null)
			{
				if (!existingAlert.Servers.Contains(sessionInfo))
				{
					existingAlert.Servers.Add(sessionInfo);
					affectedServers.Add(sessionInfo);
				}
			}
			else
			{
				if (!alert.Servers.Contains(sessionInfo))
				{
					alert.Servers.Add(sessionInfo);

					affectedServers.UnionWith(alert.Servers);
				}

				affectedServers.UnionWith(AddAlert(alert));
			}

			return affectedServers;
		}

		private IEnumerable<InstanceId> AddOrUpdateAlerts(IEnumerable<AlertsMonitor> alertsToAdd, InstanceId sessionInfo)
		{
			var affectedServers = new HashSet<InstanceId>();

			foreach (var a in alertsToAdd)
			{
				affectedServers.UnionWith(AddOrUpdateAlert(a, sessionInfo));
			}

			return affectedServers;
		}

		private IEnumerable<InstanceId> EnableDisableAlert(AlertsMonitor alert, bool shouldEnable)
		{
			var serversToReturn = new HashSet<InstanceId>();
			var alertToEnableDisable = m_alerts.FirstOrDefault(a => a.Id == alert.Id);

			if (alertToEnableDisable != null)
			{
				// The toggled flag is reset whenever an alert is enabled or disabled.
				if (alertToEnableDisable is IToggleableMonitor monitor)
				{
					monitor.IsTooggled = false;
				}

				alertToEnableDisable.Enabled = shouldEnable;
				alertToEnableDisable.DateModified = DateTimeOffset.Now;

				serversToReturn.UnionWith(alertToEnableDisable.Servers);
			}

			return serversToReturn;
		}
	}
}
