/*
 * Holds the data of one alert report for the table named by TABLE_NAME. Every settable property
 * writes through SetField, which ignores an unchanged value and otherwise stores it, marks the
 * entity dirty and raises PropertyChanged, in that order. GetProperties and GetShortListProperties
 * return the values as name/value pairs: a full set that includes the inherited Id, Deleted and
 * RowTime, and a two-value summary.
 */
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace SelsaRen.Audit.Shared.Types.Entities
{
    [Serializable]
    public class AlertReportEntity : BaseEntity<Guid>
    {
        #region Constants

        public const string TABLE_NAME = "SelsaRen.AlertReports";

        #endregion

        #region Member variables

        private Guid m_alertId;
        private string m_alertName;
        private string m_complyInstanceName;
        private Guid m_eventId;
        private int m_severity;
        private string m_summary;
        private DateTimeOffset? m_triggeredOn;
        private string m_userSummary;
        private string m_userTitle;

        #endregion

        #region Public events

        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate, so subscribers are
        /// not serialized with the entity and a deserialized copy starts with no handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public properties

        public Guid AlertId 
        {
            get { return m_alertId; } 
            set { SetField(ref m_alertId, value, "AlertId"); }
        }

        public string AlertName 
        {
            get { return m_alertName; } 
            set { SetField(ref m_alertName, value, "AlertName"); }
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

        public int Severity 
        {
            get { return m_severity; }
            set { SetField(ref m_severity, value, "Severity"); }
        }

        /// <summary>
        /// Computed on each read by casting Severity to the Severity enum. Low and High map to
        /// their names, and every other int, including values with no named member, falls to
        /// Medium. It has no setter and raises no change event of its own.
        /// </summary>
        public string SeverityFormatted
        {
            get
            {
                switch (((SelsaRen.Audit.Shared.Alerts.Severity)Severity))
                {
                    case SelsaRen.Audit.Shared.Alerts.Severity.Low: return "Low";
                    case SelsaRen.Audit.Shared.Alerts.Severity.High: return "High";
                    default: return "Medium";
                }   
            }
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

        #endregion

        #region Methods

        /// <summary>
        /// A new list is built on every call, in a fixed order, with each name matching its
        /// property.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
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
                new ComplyValue("RowTime", RowTime)
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("AlertName", AlertName),
                new ComplyValue("TriggeredOn", TriggeredOn)
            };
        }

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Uses the default comparer for T, so strings and Guids compare by value and two null
        /// TriggeredOn values count as equal. Setting AlertName from "Disk" to "Disk" returns at
        /// once. Setting it from "Disk" to "CPU" stores "CPU", sets IsDirty and raises
        /// PropertyChanged with "AlertName".
        /// </summary>
        protected void SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            // The value is stored before the event fires, so handlers that read the property see
            // the new value.
            field = value;
            IsDirty = true;
            OnPropertyChanged(propertyName);
        }

        #endregion
    }
}
