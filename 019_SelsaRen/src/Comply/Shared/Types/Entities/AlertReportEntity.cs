/*
 * Holds one triggered alert's report record and exposes its fields as named values for the shared
 * entity layer. Every property setter goes through SetField, which ignores assignments equal to
 * the current value and otherwise stores the value, sets IsDirty and then raises PropertyChanged.
 * GetProperties and GetShortListProperties read the current field values each time they are
 * called. SeverityFormatted turns the stored integer severity into a display label.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Security;
using System.ComponentModel;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class AlertReportEntity : BaseEntity<Guid>
    {
        public const string TABLE_NAME = "SelsaRen.AlertReports";
        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Casts the stored int to the Severity enum. Any value matching none of the three named
        /// cases falls to the default branch and reads "Medium", the same as a real Medium, so the
        /// label alone cannot reveal an unexpected stored value.
        /// </summary>
        public string SeverityFormatted
        {
            get
            {
                switch ((SelsaRen.Comply.Shared.Alerts.Severity)Severity)
                {
                    case SelsaRen.Comply.Shared.Alerts.Severity.Low:
                        return "Low";
                    case SelsaRen.Comply.Shared.Alerts.Severity.High:
                        return "High";
                    case SelsaRen.Comply.Shared.Alerts.Severity.Medium:
                        return "Medium";
                    default:
                        return "Medium";
                }
            }
        }

        private Guid m_alertId;
        private string m_complyInstanceName;
        private Guid m_eventId;
        private string m_alertName;
        private int m_severity;
        private string m_summary;
        private DateTimeOffset? m_triggeredOn;
        private string m_userSummary;
        private string m_userTitle;

        public Guid AlertId
        {
            get { return m_alertId; }
            set { SetField(ref m_alertId, value, "AlertId"); }
        }

        public string ComplyInstanceName
        {
            get { return m_complyInstanceName; }
            set { SetField(ref m_complyInstanceName, value, "ComplyInstanceName"); }
        }

        public Guid EventId
        {
            get { return m_eventId; }
            set { SetField(ref m_eventId, value, "EventId"); }
        }

        public string AlertName
        {
            get { return m_alertName; }
            set { SetField(ref m_alertName, value, "AlertName"); }
        }

        public int Severity
        {
            get { return m_severity; }
            set { SetField(ref m_severity, value, "Severity"); }
        }

        public string Summary
        {
            get { return m_summary; }
            set { SetField(ref m_summary, value, "Summary"); }
        }

        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        public DateTimeOffset? TriggeredOn
        {
            get { return m_triggeredOn; }
            set { SetField(ref m_triggeredOn, value, "TriggeredOn"); }
        }

        public string UserSummary
        {
            get { return m_userSummary; }
            set { SetField(ref m_userSummary, value, "UserSummary"); }
        }

        public string UserTitle
        {
            get { return m_userTitle; }
            set { SetField(ref m_userTitle, value, "UserTitle"); }
        }

        /// <summary>
        /// Builds a new list on every call, pairing each column name with its current value. Id,
        /// Deleted and RowTime come from the base entity, and SeverityFormatted is left out, so
        /// only the raw int severity is listed.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            var properties = new List<ComplyValue>
			{
				new ComplyValue("Id", Id),
				new ComplyValue("AlertName", AlertName),
				new ComplyValue("Severity", Severity),
				new ComplyValue("TriggeredOn", TriggeredOn),
				new ComplyValue("ComplyInstanceName", ComplyInstanceName),
				new ComplyValue("Summary", Summary),
				new ComplyValue("UserTitle", UserTitle),
				new ComplyValue("UserSummary", UserSummary),
	            new ComplyValue("AlertId", AlertId),
	            new ComplyValue("EventId", EventId),
				new ComplyValue("Deleted", Deleted),
				new ComplyValue("RowTime",RowTime)
			};
            return properties;
        }

        /// <summary>
        /// Lists only the alert name and trigger time, as the shorter counterpart of GetProperties.
        /// </summary>
        public override List<ComplyValue> GetShortListProperties()
        {
            var properties = new List<ComplyValue>
            {
                new ComplyValue("AlertName", AlertName),
                new ComplyValue("TriggeredOn", TriggeredOn)
            };

            return properties;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetField<T>(ref T field, T value, string propertyName)
        {
            // The default comparer uses value equality for strings, Guids and nullable dates, so
            // assigning an equal value neither marks the entity dirty nor raises an event.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            // The dirty flag is set before the notification, so listeners already see IsDirty as
            // true.
            IsDirty = true;
            OnPropertyChanged(propertyName);
        }
    }
}
