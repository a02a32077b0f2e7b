/*
 * Plain data holder for one alert action in a profile, with no behaviour. Its two nullable Guid
 * references let an action point at an SNMP provider, at an email profile or at neither.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertActionModel
    {
        public Guid Id { get; set; }
        public int AlertActionType { get; set; }
        public string CommandText { get; set; }
        public int OrderNumber { get; set; }
        public bool isEnabled { get; set; }
        public Guid? SnmpProvider { get; set; }
        public Guid? EmailProfile { get; set; }
        public int EmailFrequencyType { get; set; }
        public int NumberOfMinutes { get; set; }
        public bool EmailHighAlerts { get; set; }
        public bool EmailMediumAlerts { get; set; }
        public bool EmailLowAlerts { get; set; }
        public Guid ProfileId { get; set; }
}
}
