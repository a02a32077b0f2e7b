/*
 * Extension methods that turn alert, deadlock and alert-summary records into view models and
 * derive display values from per-server high, medium and low counts. The two list mappers gather
 * the distinct source ids first, then fetch names for all of them in one call and build one view
 * per input record. The summary methods pick or add up the summaries that match a server, and the
 * level and warning methods read only the three counts of a single summary. No state is shared
 * between calls, so the methods can be used in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;

namespace SelsaRen.BusinessLayer.Extensions
{
    public static class MonitorAlertExtensions
    {
        public static List<AlertView> MapAlertViewFromMonitorAlert(this IEnumerable<MonitorAlert> monitorAlerts)
        {            
            // Grouping by SourceId gives each source id once, so the name lookup below is one call
            // for all alerts instead of one per alert.
            var distinctSourcesIds = monitorAlerts.GroupBy(a => a.SourceId).Select(g => g.Key).ToList();
            var instanceNames = Communication.Invoke.GetSourcesNames(distinctSourcesIds, true, true);
            var measurements = Communication.Invoke.GetAllSupportedMeasurements();
            var alerts = new List<AlertView>();
            foreach (var alert in monitorAlerts)
            {
                // SingleOrDefault throws if two measurements share an Id; an alert whose
                // MeasurementId matches none is skipped, so the result can be shorter than the
                // input.
                var measurement = measurements.SingleOrDefault(i => i.Id == alert.MeasurementId);
                if (measurement != null)
                {
                    // AlertDate keeps only the day part of TimeRaised while AlertTime keeps the
                    // full timestamp, and GroupId and SourceId both receive the alert's source id.
                    var alertView = new AlertView
                    {
                        AlertId = alert.Id,
                        AlertInstance = instanceNames[alert.SourceId],
                        AlertSeverity = (int)alert.Severity,
                        Checked = alert.Checked,
                        AlertType = measurement.Caption,
                        AlertDate = alert.TimeRaised.Date,
                        AlertTime = alert.TimeRaised,
                        GroupId = alert.SourceId,
                        SourceId = alert.SourceId,
                        SubsystemType = EnumHelper.GetEnumDescription(measurement.Group),
                        MeasurementId = measurement.Id.ToString(),
                        Comment = alert.Comment,
                        AlertState = EnumHelper.GetEnumDescription(alert.State)
                    };

                    alerts.Add(alertView);
                }
            }
            return alerts;
        }

        public static List<DeadlockView> MapDeadlockViewFromMonitorDeadlocks(this IEnumerable<MonitorDeadlock> monitorDeadlocks)
        {            
            var distinctSourcesIds = monitorDeadlocks.GroupBy(a => a.SourceId).Select(g => g.Key).ToList();
            var instanceNames = Communication.Invoke.GetSourcesNames(distinctSourcesIds, true, true);

            var deadlocks = new List<DeadlockView>();
            foreach (var deadlock in monitorDeadlocks)
            {
                // Unlike the instance names, the database name is fetched separately for each
                // deadlock.
                var databaseName = Communication.Invoke.GetDatabaseById(deadlock.DatabaseNameId).Name;
                var deadlockView =
                    new DeadlockView
                    {
                        DeadlockId = deadlock.Id,
                        DeadlockDate = deadlock.TimeRaised.Date,
                        DeadlockTime = deadlock.TimeRaised,
                        SourceId = deadlock.SourceId,
                        DeadlockInstance = instanceNames[deadlock.SourceId],
                        DatabaseName = databaseName
                    };
                deadlocks.Add(deadlockView);
            }
            return deadlocks;
        }

        public static MonitorAlertSummary FindAlertSummary(this IEnumerable<MonitorAlertSummary> monitorAlerts, MonitorServer server)
        {
            // With no server there is no id to match, so an empty summary is returned without a
            // ServerId.
            if (server == null)
                return new MonitorAlertSummary();

            // Only the first summary for the server is used; any others for the same server are
            // ignored.
            var alert = monitorAlerts
                .Where(a => a.ServerId == server.Id)
                .FirstOrDefault();

            // When nothing matches, the result is a fresh summary tagged with the server's id
            // rather than null.
            if (alert == null)
                alert = new MonitorAlertSummary(server.Id);

            return alert;
        }
        public static MonitorAlertSummary FindAlertSummary(this IEnumerable<MonitorAlertSummary> monitorAlerts, MonitorServer server, MeasurementType type)
        {
            if (server == null)
                return new MonitorAlertSummary();

            // Besides summaries of exactly the requested type, SqlServer also takes the
            // availability-group cluster and group summaries, and ServerPerformance also takes the
            // AlwaysOn summary, so they are added together.
            var alerts = monitorAlerts.Where(a =>
            {
                if (a.ServerId == server.Id)
                {
                    //this is to handle cluster and server ag, we need to summ their measurements
                    if (a.Type == type)
                        return true;
                    if (type == MeasurementType.SqlServer && (a.Type == MeasurementType.ServerAgCluster || a.Type == MeasurementType.ServerAgGroup))
                        return true;
                    if (type == MeasurementType.ServerPerformance && a.Type == (MeasurementType.ServerPerformanceAlwaysOn))
                        return true;
                }
                return false;
            });

            var alert = alerts.FirstOrDefault();
            // An empty match gives a fresh summary tagged with the server's id, as in the other
            // overload.
            if(alert == null)
                return new MonitorAlertSummary(server.Id);

            // Type and ServerId come from the first match, so for a SqlServer request the Type can
            // be ServerAgCluster or ServerAgGroup. For example, SqlServer with High 2 and
            // ServerAgGroup with High 1 give HighAlerts 3.
            var sumAlert = new MonitorAlertSummary
            {
                Type = alert.Type,
                ServerId = alert.ServerId,
                HighAlerts = alerts.Sum(i => i.HighAlerts),
                MediumAlerts = alerts.Sum(i => i.MediumAlerts),
                LowAlerts = alerts.Sum(i => i.LowAlerts),
            };

            return sumAlert;
        }

        //There are monitorAlerts by types, need to sum all types to one object
        public static MonitorAlertSummary SumAlertSummary(this IEnumerable<MonitorAlertSummary> monitorAlerts, MonitorServer server)
        {
            if (server == null)
                return new MonitorAlertSummary();

            // Counts from every measurement type of the server are added into one summary; no Type
            // is set here.
            var result = new MonitorAlertSummary(server.Id);
            var alerts = monitorAlerts.Where(a => a.ServerId == server.Id);

            foreach (var alert in alerts)
            {
                result.HighAlerts += alert.HighAlerts;
                result.MediumAlerts += alert.MediumAlerts;
                result.LowAlerts += alert.LowAlerts;
            }

            return result;
        }

        public static void SetAgAlertSummary(this MonitorAlertSummary oldAlertSummary, MonitorAlertSummary newAlertSummary)
        {
            // Changes the existing summary in place: Type is replaced by the new one's, the three
            // counts are added, and ServerId is left as it was.
            oldAlertSummary.Type = newAlertSummary.Type;
            oldAlertSummary.HighAlerts += newAlertSummary.HighAlerts;
            oldAlertSummary.MediumAlerts += newAlertSummary.MediumAlerts;
            oldAlertSummary.LowAlerts += newAlertSummary.LowAlerts;
        }

        /// <summary>
        /// Summary alert count per measurement type
        /// </summary>
        public static int GetLevelValue(this MonitorAlertSummary alert, bool isPanelView)
        {
            // Both values start at the measurement maximum, and the panel view switches both to
            // the panel constant.
            var levelValue = PublicConsts.MesurementMaxLevelValue;
            var maxLevelValue = PublicConsts.MesurementMaxLevelValue;


            if (isPanelView)
            {
                levelValue = PublicConsts.PanelBatteryLevelValue;
                maxLevelValue = PublicConsts.PanelBatteryLevelValue;
            }

            // Each later line overrides the earlier one, so the highest severity that has any
            // alerts supplies the value. With Low 5 and High 3, levelValue becomes 3.
            levelValue = alert.LowAlerts > 0 ? alert.LowAlerts : levelValue;
            levelValue = alert.MediumAlerts > 0 ? alert.MediumAlerts : levelValue;
            levelValue = alert.HighAlerts > 0 ? alert.HighAlerts : levelValue;
            
            if (alert.TotalAlerts > 0)
            {
                // When there are alerts, the value is halved and rounded up, so 3 becomes 2 and 1
                // stays 1; with no alerts it stays at the maximum.
                levelValue = (levelValue + 1) / 2;
            }

            //make sure that level value is not higher than max level value
            return levelValue <= maxLevelValue ? levelValue : maxLevelValue;
        }

        /// <summary>
        /// Severity based on alert severity
        /// </summary>
        public static WarningLevel GetWarningLevel(this MonitorAlertSummary alert)
        {
            // The checks run from High down to Low, so the most severe non-zero count decides, and
            // all zeros give Normal.
            if (alert.HighAlerts > 0)
            {
                return WarningLevel.High;
            }
            if (alert.MediumAlerts > 0)
            {
                return WarningLevel.Medium;
            }
            if (alert.LowAlerts > 0)
            {
                return WarningLevel.Low;
            }
            return WarningLevel.Normal;
        }

        public static AlertDetailsViewModel MapAlertDetailsViewFromMonitorAlert(this MonitorAlert monitorAlerts)
        {
            // Each call fetches the alert's measurement separately in order to build its display
            // name.
            var measurement = Communication.Invoke.GetMeasurmentById(monitorAlerts.MeasurementId);
            // IsQueryAlert is true only when the alert's MeasurementId equals the query-alert
            // constant.
            var alertDetails = new AlertDetailsViewModel
            {
                AlertId = monitorAlerts.Id,
                Checked = monitorAlerts.Checked,
                TimeRaised = monitorAlerts.TimeRaised,
                AlertSeverity = monitorAlerts.Severity,
                Comment = monitorAlerts.Comment,
                Description = monitorAlerts.Description,
                State = AlertHelpers.GetStringByAlertState(monitorAlerts.State),
                AlertType = MeasurementHelpers.GetMeasurementName(measurement),
                IsQueryAlert = monitorAlerts.MeasurementId == PublicConsts.QueryAlertMeasurementId,
                SourceId = monitorAlerts.SourceId,
                MeasurementId = monitorAlerts.MeasurementId
            };
            return alertDetails;
        }
    }

}
