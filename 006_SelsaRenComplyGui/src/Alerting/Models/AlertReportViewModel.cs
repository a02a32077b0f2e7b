/*
 * Wraps one stored alert report entity for display. The constructor copies each entity field into
 * a settable property and converts the numeric severity to the Severity enum. Two read-only
 * properties then derive a display name and a shield image path from that severity.
 */
using System;

using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Gui.Alerting.Models
{
    public class AlertReportViewModel
    {
        /// <summary>
        /// Reads every field from the entity once, so later changes to the entity are not reflected
        /// here.
        /// </summary>
        public AlertReportViewModel(AlertReportEntity entity)
        {
            InitializeFromEntity(entity);
        }

        #region Properties

        public Guid AlertId { get; set; }

        public string AlertName { get; set; }

        public string ComplyInstanceName { get; set; }

        public Guid EventId { get; set; }

        public Guid Id { get; set; }

        public Severity Severity { get; set; }

        /// <summary>
        /// Enum.GetName returns null for a severity with no matching member, so an unnamed value
        /// shows as empty rather than as a number.
        /// </summary>
        public string SeverityFormatted { get { return Enum.GetName(typeof(Severity), Severity); } }

        /// <summary>
        /// Only Low and High get their own shield; every other severity, including unnamed
        /// values, falls back to yellow.
        /// </summary>
        public string SeverityImage
        {
            get
            {
                switch (Severity)
                {
                    case Severity.Low:
                        return @"/Resources/Images/24/Alerts/Shield-Green24.png";
                    case Severity.High:
                        return @"/Resources/Images/24/Alerts/Shield-Red24.png";
                    default:
                        return @"/Resources/Images/24/Alerts/Shield-Yellow24.png";
                }
            }
        }

        public string Summary { get; set; }

        public DateTimeOffset? TriggeredOn { get; set; }

        public string UserSummary { get; set; }

        public string UserTitle { get; set; }

        #endregion

        private void InitializeFromEntity(AlertReportEntity entity)
        {
            AlertName = entity.AlertName;
            // The cast has no range check, so an undefined number is kept as is: SeverityFormatted
            // then gives null and SeverityImage falls back to yellow.
            Severity = (Severity)entity.Severity;
            TriggeredOn = entity.TriggeredOn;
            ComplyInstanceName = entity.ComplyInstanceName;
            Summary = entity.Summary;
            UserTitle = entity.UserTitle;
            UserSummary = entity.UserSummary;
            Id = entity.Id;
            AlertId = entity.AlertId;
            EventId = entity.EventId;
        }
    }
}
