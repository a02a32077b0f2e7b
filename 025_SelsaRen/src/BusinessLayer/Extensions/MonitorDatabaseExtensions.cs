/*
 * Extension methods on a monitor database that fetch its alert summaries and last status through
 * the communication layer and reduce them to an alert total, a health image and severity pair, or
 * a status name. The count and health methods both build on GetDatabaseAlerts, which makes a new
 * fetch on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;

namespace SelsaRen.BusinessLayer.Extensions
{
    public static class MonitorDatabaseExtensions
    {
        public static List<MonitorAlertView> GetDatabaseAlerts(this MonitorDatabase database)
        {
            // Rows from the fetch are kept only when their SourceId is the database's own id.
            return Communication.Invoke.GetDatabaseAlerts(database.Id)
                .Where(i => i.SourceId == database.Id).ToList(); 
        }

        public static int GetDatabaseAlertsCount(this MonitorDatabase database)
        {
            var alertHelpers = new AlertHelpers();
            var alertCount = 0;
            var data = database.GetDatabaseAlerts();
            // Each SubsystemEnum value is checked in turn, so an alert that belongs to several
            // types is counted once for each of them.
            foreach (SubsystemEnum subsystemType in Enum.GetValues(typeof(SubsystemEnum)))
            {
                var alerts = data.Where(x => alertHelpers.IsAlertBelongToType(x, subsystemType));
                foreach (var item in alerts)
                {
                    alertCount += item.HighAlerts + item.MediumAlerts + item.LowAlerts;
                }
            }

            return alertCount;
        }

        public static Tuple<string, string> GetDatabaseHealthImageAndSeverity(this MonitorDatabase database, string databaseStatus)
        {
            var alertSoruce = database.GetDatabaseAlerts();

            // With no alert rows, both the image and the severity are null.
            if (alertSoruce.Count() == 0)
            {
                return new Tuple<string, string>(null, null);
            }

            var high = 0;
            var medium = 0;
            var low = 0;

            foreach (var alert in alertSoruce)
            {
                high += alert.HighAlerts;
                medium += alert.MediumAlerts;
                low += alert.LowAlerts;
            }

            // The highest severity with alerts decides; counts that are all zero give the pair of
            // nulls, as no alerts do.
            if (high != 0)
            {
                return new Tuple<string, string>("Square_High","high");
            }

            if (medium != 0)
            {
                return new Tuple<string, string>("Square_Medium","medium");
            }

            if (low != 0)
            {
                return new Tuple<string, string>("Square_Low","low");
            }

            return new Tuple<string, string>(null, null);
        }
        
        public static string GetDatabaseStatus(this MonitorDatabase database)
        {
            // The last measured value is matched to a DatabaseStatus member by its integer value.
            var values = Enum.GetValues(typeof(DatabaseStatus)).Cast<DatabaseStatus>();            
            var status = Communication.Invoke.GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.DbDatabaseStatus);
            if (status == null)
            {
                // A database without a measured status shows "N/A".
                return "N/A";
            }

            // When no member has that integer value, SingleOrDefault yields the enum's zero value,
            // so its name or "0" is returned.
            return values.SingleOrDefault(i => (int) i == (int) status.Value.Value).ToString();
        }
    }
}
