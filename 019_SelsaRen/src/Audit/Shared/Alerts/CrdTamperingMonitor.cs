/*
 * Raises a system alert when a check reports tampering with the central repository. The observed
 * data is only a boolean verdict, and a true value produces a single report. The default
 * constructor schedules checks every hour from now and fills an empty report title and body. The
 * monitor adds no template variables of its own, so its reports can use only the shared ones.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared.Properties;
#endregion

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    ///     This monitor class watches for tampering of the Central Repository.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CrdTamperingMonitor : SystemMonitor
    {
        #region Ctor

        public CrdTamperingMonitor()
        {
            AlertType = AlertType.SystemDataTampering;
            // Repeats every hour, starting now.
            Timer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Hour);
            Name = AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultName;
            PrepareReportOptions();
        }


        public CrdTamperingMonitor(DateTimeOffset targetTime,
            int repeatLength,
             TimeUnit repeatUnit = TimeUnit.Second)
            : base(targetTime, repeatLength, repeatUnit)

        {
            // Unlike the default constructor, this one neither sets Name nor calls
            // PrepareReportOptions.
            AlertType = AlertType.SystemDataTampering;
        }


        #endregion

        public override string BuildDefaultReportBody(bool toggled = false)
        {
            StringBuilder rep = new StringBuilder();

            rep.Append(string.Format(AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line1,
                    "SelsaRenCrd"));
            rep.Append(Environment.NewLine);
            rep.Append(Environment.NewLine);
            rep.AppendLine(AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line2);
            return rep.ToString();
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            return AlertingResources.CentralRepositoryDatabaseTamperingAlert_DefaultSubject;
        }

        public override bool CheckAlertSpecificCondition(object observedData)
        {
            // The observed data must be a boxed bool: any other type throws InvalidCastException,
            // and null throws NullReferenceException.
            return (bool)observedData;
        }
        public override List<AlertReport> PrepareReports(object observedData)
        {
            return new List<AlertReport>()

                {new AlertReport()
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                   Options = FillOptions(ReportOptions, true)
                }};
        }

        public override string ToString()
        {
            StringBuilder b = new StringBuilder();

            b.AppendLine(string.Format(AlertingResources.UniversalAlertDescription2_Line1,
                ReportOptions.Severity.ToString().ToLower()));
            b.AppendLine(string.Format(AlertingResources.CentralRepositoryDatabaseTamperingAlert_Description_Line2));

            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                b.Append(Environment.NewLine);
                b.AppendLine(AlertingResources.Alert_Description_Email);
                b.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return b.ToString();
        }

        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            // Empty results here mean FillTemplate's lookups need only the shared values.
            return new List<AlertingVariable>();
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(
            object observedData)
        {
            return new Dictionary<AlertingVariableType, string>();
        }
    }
}
