/*
 * Manages custom measurements and their per-source configs, SNMP profiles, custom reports and user
 * login for the monitor, and adds read helpers over the shared MonitorCache.Cache stores and
 * MonitorDataManager. Each write changes one or more cache stores and then calls RefreshCache with
 * Dirty flags naming the areas that changed. Measurement saves and deletes run inside a
 * TransactionScope, while the SNMP and report writes do not. Every method catches its own
 * exceptions and logs them. Reads then return null, an empty list or a default object, and writes
 * return a HubActionResult carrying an error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Communication
{
	public partial class Communication
	{
		/// <summary>
		/// Collects the non-base configs (Config == false) of one measurement across the sources
		/// below SourceId. If SourceId is a machine that is a cluster node, the search also covers
		/// every cluster node machine and each of their children. SourceId itself is not added to
		/// the list.
		/// </summary>
		public IEnumerable<MonitorMeasurementConfig> GetAllSubCategoriesConfigsForMetric(Guid measurementId, Guid SourceId)
		{
		    try
		    {
		        MonitorMeasurement measurementForMetric = GetMeasurmentById(measurementId);
		        // Holds only direct children of the source, not deeper descendants.
		        var children = MonitorCache.Cache.MonitorSources.GetAllByParent(SourceId)
		            .Select(x => x.Id).ToList();
		        var machineSource = GetMachineById(SourceId);
		        if (machineSource != null && machineSource.Id.IsClusterNode())
		        {
		            // Both the node machines and their own children are added, so configs on the
		            // sibling nodes of a cluster are returned too.
		            var clusterNodeeMachines = machineSource.Id.GetAllClusterNodesByMachine().ToList();
		            children.AddRange(clusterNodeeMachines.Select(i => i.Id));
		            foreach (var clusterNodeeMachine in clusterNodeeMachines)
		            {
		                children.AddRange(MonitorCache.Cache.MonitorSources.GetAllByParent(clusterNodeeMachine.Id)
		                    .Select(x => x.Id).ToList());
		            }
		        }
		        // Where is deferred, so the cache and the children list are read when the caller
		        // enumerates the result, not inside this try.
		        return MonitorCache.Cache.Configs.Values.Where(x => children.Contains(x.SourceId) &&
		                                                                x.MeasurementId == measurementId && x.Config == false);
		    }
		    catch (Exception e)
		    {
		        Logger.Error("Problem retrieving sub configs for metric: {0}", e.Message);
		        return null;
		    }
		}

		/// <summary>
		/// Saves a measurement in one of three ways. A new Id inserts it. A known Id with overwrite
		/// false stores a copy under a fresh Id. A known Id with overwrite true updates it in
		/// place. New measurements get configs for sourceIds from
		/// GetMissingConfigForNewMeasurement.
		/// </summary>
		public HubActionResult AddOrUpdateCustomMeasurement(MonitorMeasurement measurement, List<Guid> sourceIds, bool overwrite)
		{
			try
			{
				// The existence check runs before the transaction opens, so it decides the branch
				// even if the store changes in between.
				var insert = MonitorCache.Cache.Measurments.GetById(measurement.Id) == null;
				using (var ts = new TransactionScope())
				{
					if (insert)
					{
						MonitorCache.Cache.Measurments.InsertInto(measurement);
						MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForNewMeasurement(measurement, sourceIds));
					}
					else if (!overwrite)
					{
						// The caller's object is mutated, so after return measurement.Id holds the
						// new copy's Id.
						measurement.Id = Guid.NewGuid();
						MonitorCache.Cache.Measurments.InsertInto(measurement);
						MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForNewMeasurement(measurement, sourceIds));
					}
					else
					{
						var oldMeasurementValues = MonitorCache.Cache.Measurments.GetById(measurement.Id);
						MonitorCache.Cache.Measurments.Update(measurement);
						// A change of Type or Settings makes the existing configs obsolete, so
						// they are all dropped and rebuilt for sourceIds. Any other change is
						// pushed into the existing configs.
						if (oldMeasurementValues.Type != measurement.Type || oldMeasurementValues.Settings != measurement.Settings)
						{
							MonitorCache.Cache.Configs.DeleteByMeasurementId(measurement.Id);
							MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForNewMeasurement(measurement, sourceIds));
						}
						else
						{
							UpdateConfigValues(measurement, oldMeasurementValues);
						}
					}
					ts.Complete();
				}
				// Reached only when the transaction body did not throw. Alerts are refreshed along
				// with the measurement data because config thresholds may have changed.
				RefreshCache(Dirty.MeasurementRegistry | Dirty.MeasurementConfigs | Dirty.Alerts);
				return new HubActionResult(HubActionResultCode.Success);
			}
			catch (Exception e)
			{
				Logger.Error("Problem occurred while adding new custom measurement: {0}", e.Message);
				Logger.Exception(e);
				return new HubActionResult(HubActionResultCode.GeneralError, string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "add new custom measurement"));
			}
		}

		/// <summary>
		/// Copies to existing configs only the fields whose measurement-level value changed, so a
		/// config's own value for an unchanged field survives. For example, if DefaultPeriod goes
		/// from 60 to 300 and AlertThresholdCounter stays the same, every config gets Period 300
		/// and keeps its own counter.
		/// </summary>
		private static void UpdateConfigValues(MonitorMeasurement measurement, MonitorMeasurement oldMeasurementValues)
		{
			var configsToUpdate = MonitorCache.Cache.Configs.GetAllByMeasurementId(measurement.Id);
			if (oldMeasurementValues.DefaultPeriod != measurement.DefaultPeriod)
			{
				configsToUpdate.Foreach(i => i.Period = measurement.DefaultPeriod);
			}
			if (oldMeasurementValues.AlertThresholdCounter != measurement.AlertThresholdCounter)
			{
				configsToUpdate.Foreach(i => i.AlertThresholdCounter = measurement.AlertThresholdCounter);
			}
			// The four alert fields are handled as one group: a change in any one of them
			// overwrites all four on every config.
			if (oldMeasurementValues.AlertEnabled != measurement.AlertEnabled
				|| oldMeasurementValues.AlertThresholdValueHigh != measurement.AlertThresholdValueHigh
				|| oldMeasurementValues.AlertThresholdValueMedium != measurement.AlertThresholdValueMedium
				|| oldMeasurementValues.AlertThresholdValueLow != measurement.AlertThresholdValueLow)
			{
				foreach (var config in configsToUpdate)
				{
					config.AlertEnabled = measurement.AlertEnabled;
					config.AlertThresholdValueHigh = measurement.AlertThresholdValueHigh;
					config.AlertThresholdValueMedium = measurement.AlertThresholdValueMedium;
					config.AlertThresholdValueLow = measurement.AlertThresholdValueLow;
				}
			}
			// Runs even when nothing changed, writing the configs back as they are.
			MonitorCache.Cache.Configs.Update(configsToUpdate);
		}

		/// <summary>
		/// Deletes the measurement's dependent rows first (baseline configs, configs, alerts) and
		/// the measurement itself last. All four deletes share one TransactionScope, which is
		/// completed only after all of them return.
		/// </summary>
		public HubActionResult DeleteCustomMeasurement(Guid metricId)
		{
			try
			{
				using (var ts = new TransactionScope())
				{
					MonitorCache.Cache.BaselineConfigs.DeleteByMeasurementId(metricId);
					MonitorCache.Cache.Configs.DeleteByMeasurementId(metricId);
					MonitorDataManager.DeleteAlertsByMeasurementId(metricId);
					MonitorCache.Cache.Measurments.Delete(metricId);
					ts.Complete();
				}
				RefreshCache(Dirty.MeasurementRegistry | Dirty.MeasurementConfigs | Dirty.Alerts);
				return new HubActionResult(HubActionResultCode.Success);
			}
			catch (Exception e)
			{
				Logger.Error("Problem occurred while deleting new custom measurement: {0}", e.Message);
				// Unlike the add path, the raw exception message is returned to the caller.
				return new HubActionResult(HubActionResultCode.GeneralError, e.Message);
			}
		}

		public MonitorMeasurementConfig GetMonitorMeasurementConfigById(Guid configId)
		{
			try
			{
				// Returns null when no config has that Id.
				return MonitorCache.Cache.Configs.Values.FirstOrDefault(x => x.Id == configId);
			}
			catch (Exception e)
			{
				Logger.Error("Problem retrieving monitor measurement configs for specific server: {0}", e.Message);
				return null;
			}
		}

		public MonitorMeasurementConfig GetConfigBySourceAndMetricId(Guid sourceId, Guid metricId)
		{
			try
			{
				// Returns the first config that matches both ids, or null if none does.
				return MonitorCache.Cache.Configs.Values.FirstOrDefault(
					x => x.SourceId == sourceId && x.MeasurementId == metricId);
			}
			catch (Exception e)
			{
				Logger.Error("Problem retrieving monitor measurement configs for specific source and metric: {0}", e.Message);
				return null;
			}
		}

		public HubActionResult AddOrUpdateSNMPProfile(MonitorSnmpSettings snmp)
		{
			try
			{
				// Upserts by Id, so an existing profile is replaced entirely by the passed object.
				if(MonitorCache.Cache.SnmpSettings.GetById(snmp.Id) != null)
					MonitorCache.Cache.SnmpSettings.Update(snmp);
				else
					MonitorCache.Cache.SnmpSettings.InsertInto(snmp);
				RefreshCache(Dirty.Snmp);
				return new HubActionResult(HubActionResultCode.Success);
			}
			catch (Exception e)
			{
				Logger.Error("Problem Adding/updating SNMP : {0}", e.Message);
				return new HubActionResult(HubActionResultCode.Error, e.Message);
			}
		}

		public HubActionResult DeleteSNMP(Guid snmpId)
		{
			try
			{
				// Every alert action that uses this profile is detached by nulling its
				// SnmpSettingsId before the profile is deleted. The first ToList snapshots the
				// matches before they are mutated. The second ToList forces the Select side effect
				// to run before Update.
				var actions = MonitorCache.Cache
					.AlertActions
					.Where(i => i.Value.SnmpSettingsId == snmpId)
					.ToList()
					.Select(i =>
					{
						i.Value.SnmpSettingsId = null;
						return i.Value;
					}).ToList();
				// These writes are not wrapped in a transaction, so a failure in the delete leaves
				// the actions already detached.
				MonitorCache.Cache.AlertActions.Update(actions);
				MonitorCache.Cache.SnmpSettings.Delete(snmpId);
				RefreshCache(Dirty.Snmp);
				return new HubActionResult(HubActionResultCode.Success);
			}
			catch (Exception e)
			{
				Logger.Error("Problem Deleting SNMP : {0}", e.Message);
				return new HubActionResult(HubActionResultCode.Error, e.Message);
			}
		}

		public MonitorUser Login(string user, string password)
		{
			try
			{
				// A username that matches no user makes retVal null, and the HashCode access
				// throws. The catch then returns null, the same result as a rejected login.
				var retVal = MonitorCache.Cache.Users.Values.Where(x => x.Username.ToLower() == user && x.Password.DecryptPassword() == password.DecryptPassword()).FirstOrDefault();
				//reject users whose data was modified
				if(retVal.HashCode != retVal.UserHashCode())
					return null;
				return retVal;
			}
			catch (Exception e)
			{
				Logger.Error("Problem login {0}", e.Message);
				return null;
			}
		}

		public DateTime GetCurrentServerDateTime()
		{
			// Local server time, not UTC.
			return DateTime.Now;
		}

		public HubActionResult AddOrUpdateCustomReport(MonitorReport  report)
		{
			try
			{
				// Upsert by Id, same pattern as the SNMP profiles.
				if (MonitorCache.Cache.Reports.GetById(report.Id) != null)
				{
					MonitorCache.Cache.Reports.Update(report);
				}
				else { 
				MonitorCache.Cache.Reports.InsertInto(report);
				}
				RefreshCache(Dirty.CustomReport);
				return new HubActionResult(HubActionResultCode.Success);
			}
			catch (Exception e)
			{
				Logger.Error("Problem Adding/updating Report : {0}", e.Message);
				return new HubActionResult(HubActionResultCode.Error, e.Message);
			}
		}

		public HubActionResult DeleteCustomReport(Guid reportId)
		{
			try
			{
				MonitorCache.Cache.Reports.Delete(reportId);				
				RefreshCache(Dirty.CustomReport);
				return new HubActionResult(HubActionResultCode.Success);
			}
			catch (Exception e)
			{
				Logger.Error("Problem Deleting Custom report : {0}", e.Message);
				return new HubActionResult(HubActionResultCode.Error, e.Message);
			}
		}

		public IEnumerable<MonitorCustomReportsTypes> GetAllCustomReportMetrics()
		{
			try {
				return MonitorCache.Cache.CustomReportMetrics.Values;
			}
			catch(Exception e) { Logger.Error("Problem geting custom reports metrics: " + e.Message); }
			// Reached only after an exception, so callers get an empty sequence instead of null.
			return new List<MonitorCustomReportsTypes>();
		}

		public MonitorCustomReportsTypes GetCustomReportMetric(Guid metricId)
		{
			try
			{
				// First throws when no metric has the Id. The catch then falls through to return
				// an empty MonitorCustomReportsTypes.
				return MonitorCache.Cache.CustomReportMetrics.Values.First(m => m.Id == metricId);
			}
			catch (Exception e) { Logger.Error("Problem geting custom reports metric: " + e.Message); }
			return new MonitorCustomReportsTypes();
		}

		public IEnumerable<MonitorMeasurementConfig> GetSystemMonitorMeasurementConfigs(Guid serverId)
		{
			try
			{
				return MonitorDataManager.GetSystemMonitorMeasurementConfigs(serverId);
			}
			catch (Exception e)
			{
				Logger.Error("Problem retrieving monitor system measurement configs: {0}", e.Message);
				return null;
			}
		}

		public IEnumerable<MonitorMeasurementConfig> GetSQLServerMonitorMeasurementConfigs(Guid serverId)
		{
			try
			{
				return MonitorDataManager.GetSQLServerMonitorMeasurementConfigs(serverId);
			}
			catch (Exception e)
			{
				Logger.Error("Problem retrieving monitor sql server measurement configs: {0}", e.Message);
				return null;
			}
		}

		public IEnumerable<MonitorMeasurementConfig> GetDatabaseMonitorMeasurementConfigs(Guid sourceId)
		{
			try
			{
				return MonitorDataManager.GetDatabaseMonitorMeasurementConfigs(sourceId);
			}
			catch (Exception e)
			{
				Logger.Error("Problem retrieving monitor database measurement configs: {0}", e.Message);
				return null;
			}
		}
		public IEnumerable<MonitorMeasurementConfig> GetAlwaysOnMonitorMeasurementConfigs(Guid sourceId)
		{
			try
			{
				return MonitorDataManager.GetAlwaysOnMonitorMeasurementConfigs(sourceId);
			}
			catch (Exception e)
			{
				Logger.Error("Problem retrieving monitor alwayson measurement configs: {0}", e.Message);
				return null;
			}
		}

		public IEnumerable<MonitorMeasurementConfig> GetAlwaysOnPanelConfigs(Guid replicaId)
		{
			try
			{
				List<Guid> measurements = new List<Guid>() {
					MeasurementGuid.AlwaysOnBytesReceived,
					MeasurementGuid.AlwaysOnBytesSentToReplica,
					MeasurementGuid.AlwaysOnBytesSentToTransport
				};
				// Limited to the three AlwaysOn byte-transfer measurements listed above, for the
				// one replica.
				return MonitorCache.Cache.Configs.Values.Where(x => x.SourceId == replicaId && measurements.Contains(x.MeasurementId));
			}
			catch (Exception e)
			{
				Logger.Error("Problem retrieving monitor alwayson measurement configs for panel: {0}", e.Message);
				return null;
			}
		}

		public MonitorReport GetReportById(Guid reportId)
		{
			try
			{
				// A missing Id makes First throw, so the caller gets a new, empty MonitorReport
				// instead of null.
				return MonitorCache.Cache.Reports.Values.Where(a => a.Id == reportId).First();
			} 
			catch(Exception e)
			{
				Logger.Exception(e);
				return new MonitorReport();
			}
		}

		public Guid GetMonitorServerClusterNodeMachineIds(MonitorServer server)
		{
			try
			{
				// Takes the machine Id of only the first cluster node entry for the server. When
				// there is none, FirstOrDefault gives null and the member access throws, so
				// Guid.Empty is returned after logging.
				return MonitorCache.Cache.ServerClusterNodes.Values.Where(x => x.ServerId == server.Id).FirstOrDefault().MachineId;
			}
			catch (Exception e)
			{
				Logger.Error("Unexisting cluster nodes for server "+ server.Name+":"+e.Message);
				return Guid.Empty;
			}
		}

		public Tuple<DateTimeOffset, DateTimeOffset> GetFirstAndLastMeasuredDateForServerWaitStats(Guid serverId)
		{
			try
			{
				// Returns null on any exception, so callers must check before reading the tuple.
				return MonitorDataManager.QueryFirstAndLastMeasuredDateForServerWaitStats(serverId);
			}
			catch (Exception e)
			{
				Logger.Exception(e);
				return null;
			}
		}
	}
}
