/*
 * Defines the alert for tampering with the central repository database. The default constructor
 * schedules an hourly check from the current time and sets up the name and report options. The
 * check result is a plain bool, and a true result produces a single report with fixed subject and
 * body text. The monitor declares no variables of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Comply.Shared.Alerts.Resources;

namespace SelsaRen.Comply.Shared.Alerts
{
    [Serializable]
    [DataContract]
    public class CrdTamperingMonitor : SystemMonitor
    {
        public CrdTamperingMonitor()
        {
            AlertType = AlertType.SystemDataTampering;
            // The timer starts now and repeats every 1 hour.
            Timer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Hour);
            Name = AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultName;
            PrepareReportOptions();
        }

        /// <summary>
        /// This overload passes the schedule to the base class and sets only AlertType. It does not
        /// set Name or call PrepareReportOptions.
        /// </summary>
        public CrdTamperingMonitor(DateTimeOffset targetTime, int repeatLength, TimeUnit repeatUnit = TimeUnit.Second)
            : base(targetTime, repeatLength, repeatUnit)
        {
            AlertType = AlertType.SystemDataTampering;
        }

        public override string BuildDefaultReportBody(bool toggled = false)
        {
            var sb = new StringBuilder();
            // The first body line is formatted with a fixed database name. The two
            // Environment.NewLine appends leave a blank line before the second line.
            sb.Append(string.Format(AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line1,
                "SelsaRenCrd"));
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            sb.AppendLine(AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line2);
            return sb.ToString();
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            return AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultSubject;
        }

        /// <summary>
        /// observedData must be a boxed bool. Unboxing null throws a NullReferenceException, and
        /// any other type throws an InvalidCastException.
        /// </summary>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            return (bool)observedData;
        }

        public override List<AlertReport> PrepareReports(object observedData)
        {
            // Exactly one report is returned, whatever observedData holds. EventId keeps its
            // default value, and TriggeredOn comes from the AlertReport constructor.
            return new List<AlertReport>
            {
                new AlertReport
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ReportOptions, true)
                }
            };
        }

        public override string ToString()
        {
            var responseEmailInfo = new StringBuilder();

            // The severity enum name is lower-cased before it is placed into the description.
            responseEmailInfo.AppendLine(string.Format(AlertingResources.UniversalAlertDescription2_Line1, ReportOptions.Severity.ToString().ToLower()));
            responseEmailInfo.AppendLine(string.Format(AlertingResources.CentralRepositoryDatabaseTamperingAlert_Description_Line2));

            // The email section is added only when the ByEmail flag is set, indented to match the
            // other alerts.
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                responseEmailInfo.Append(Environment.NewLine);
                responseEmailInfo.AppendLine(AlertingResources.Alert_Description_Email);
                responseEmailInfo.Append("".PadRight(8) + ReportOptions.EmailTo);
            }

            return responseEmailInfo.ToString();
        }

        /// <summary>
        /// Returns empty lists and maps because the tampering alert has no alert-specific
        /// variables.
        /// </summary>
        internal override List<AlertingVariable> CreateAlertSpecificVariables(){ return new List<AlertingVariable>();}

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            return new Dictionary<AlertingVariableType, string>();
        }
    }
}
