using System;
using System.Collections.Generic;
using System.Reflection;

using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Security;
using System.ComponentModel;

namespace SelsaRen.Comply.Shared.Types.Entities
{
	/// <summary>
	/// Table entity containing ALL fired Alerts.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class AlertReportEntity : BaseEntity<Guid>
	{
		/// <summary>
		/// Offical name of this table in the database.
		/// </summary>
		public const string TABLE_NAME = "SelsaRen.AlertReports";

		private Guid m_alertId;
		private string m_complyInstanceName;
		private Guid m_eventId;
		private string m_alertName;
		private int m_severity;
		private string m_summary;
		private DateTimeOffset? m_triggeredOn;
		private string m_userSummary;
		private string m_userTitle;
		
		/// <summary>
		/// Raised by SetField after each actual change. Base-class properties such as Deleted and
		/// RowTime do not raise it.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		[Obfuscation(Exclude = true)]
		public string SeverityFormatted
		{
			get
			{
				// Severity is a plain int, so values outside the enum, such as 7, reach the
				// default branch and show as Medium.
				switch ((Severity)Severity)
				{
					case SelsaRen.Comply.Shared.Alerts.Severity.Low:
						return "Low";

					case Comply.Shared.Alerts.Severity.High:
						return "High";

					case Comply.Shared.Alerts.Severity.Medium:
						return "Medium";

					default:
						return "Medium";
				} // switch
			} // get
		} // SeverityFormatted

		/// <summary>
		/// Gets or sets the alert ID.
		/// </summary>
		/// <value>The alert ID.</value>
		[Obfuscation(Exclude = true)]
		public Guid AlertId
		{
			get { return m_alertId; }
			// Every setter goes through SetField, which marks dirty and raises PropertyChanged
			// only on change.
			set { SetField(ref m_alertId, value, "AlertId"); }
		}
		
		/// <summary>
		/// Gets or sets the name of the Comply instance.
		/// </summary>
		/// <value>The name of the Comply instance.</value>
		[Obfuscation(Exclude = true)]
		public string ComplyInstanceName
		{
			get { return m_complyInstanceName; }
			set { SetField(ref m_complyInstanceName, value, "ComplyInstanceName"); }
		}

		/// <summary>
		/// Gets or sets the event ID.
		/// </summary>
		/// <value>The event ID.</value>
		[Obfuscation(Exclude = true)]
		public Guid EventId
		{
			get { return m_eventId; }
			set { SetField(ref m_eventId, value, "EventId"); }
		}

		/// <summary>
		/// Gets or sets the name of the alert.
		/// </summary>
		/// <value>The name of the alert.</value>
		[Obfuscation(Exclude = true)]
		public string AlertName
		{
			get { return m_alertName; }
			set { SetField(ref m_alertName, value, "AlertName"); }
		}

		/// <summary>
		/// Gets or sets the alert severity.
		/// </summary>
		/// <value>The alert severity.</value>
		[Obfuscation(Exclude = true)]
		public int Severity
		{
			get { return m_severity; }
			set { SetField(ref m_severity, value, "Severity"); }
		}

		/// <summary>
		/// Gets or sets the summary.
		/// </summary>
		/// <value>The summary.</value>
		[Obfuscation(Exclude = true)]
		public string Summary
		{
			get { return m_summary; }
			set { SetField(ref m_summary, value, "Summary"); }
		}

		/// <summary>
		/// Gets the table name.
		/// </summary>
		/// <value>The table name.</value>
		[Obfuscation(Exclude = true)]
		public override string TableName
		{
			get { return TABLE_NAME; }
		}

		/// <summary>
		/// Gets or sets the time when the alert triggered on.
		/// </summary>
		/// <value>The time when the alert triggered on.</value>
		[Obfuscation(Exclude = true)]
		public DateTimeOffset? TriggeredOn
		{
			get { return m_triggeredOn; }
			// DateTimeOffset equality compares the UTC instant. Replacing 08:00 +00:00 with 10:00
			// +02:00 therefore counts as no change and keeps the old offset.
			set { SetField(ref m_triggeredOn, value, "TriggeredOn"); }
		}

		/// <summary>
		/// Gets or sets the user summary.
		/// </summary>
		/// <value>The user summary.</value>
		[Obfuscation(Exclude = true)]
		public string UserSummary
		{
			get { return m_userSummary; }
			set { SetField(ref m_userSummary, value, "UserSummary"); }
		}

		/// <summary>
		/// Gets or sets the user title.
		/// </summary>
		/// <value>The user title.</value>
		[Obfuscation(Exclude = true)]
		public string UserTitle
		{
			get { return m_userTitle; }
			set { SetField(ref m_userTitle, value, "UserTitle"); }
		}

		/// <summary>
		/// The full list, including Id and Deleted.
		/// </summary>
		public override List<ComplyValue> GetProperties()
		{
			List<ComplyValue> properties = new List<ComplyValue>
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
			return properties;
		}

		public override List<ComplyValue> GetShortListProperties()
		{
			List<ComplyValue> properties = new List<ComplyValue>
												{
					new ComplyValue("AlertName", AlertName),
					new ComplyValue("TriggeredOn", TriggeredOn)
												};
			return properties;
		}
		
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// A local copy, so an unsubscribe between the null check and the call cannot leave a
			// null handler.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void SetField<T>(ref T field, T value, string propertyName)
		{
			// Uses the type's default equality: value equality for strings and nullable values.
			if (EqualityComparer<T>.Default.Equals(field, value)) return;
			field = value;
			IsDirty = true;
			// Raised after the field and IsDirty are set, so handlers see the new state.
			OnPropertyChanged(propertyName);
		}

	} // class AlertReportEntity
}
