/*
 * Abstract base for every alert monitor, which is serialized through DataContract. The KnownType
 * list lets the serializer rebuild any listed subclass from a base-typed reference. CheckCondition
 * runs the subclass test and then has the subclass build its reports. Those reports call
 * FillOptions, which replaces placeholders in the title and summary with values from
 * MapLiveValuesToVariables. Variables is built lazily from seven common variables plus the
 * subclass's own variables, and FillTemplate uses it to decide which placeholders to replace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SelsaRen.Comply.Shared.Alerts
{
	[DataContract]
	[KnownType(typeof(BeforeAfterAuditEventMonitor))]
	[KnownType(typeof(AuditEventMonitor))]
	[KnownType(typeof(ConnectivityMonitorCentral))]
	[KnownType(typeof(Monitors.SqlConnectivityMonitor))]
	[KnownType(typeof(Monitors.CustomSqlAlertMonitor))]
	[KnownType(typeof(DiskSpaceMonitor))]
	[KnownType(typeof(CrdSizeMonitor))]
	[KnownType(typeof(CrdTamperingMonitor))]
	public abstract class AlertsMonitor : IExtensibleDataObject, ICloneable
	{
		/// <summary>
		/// Stays null until Variables is first read or a value is deserialized into it. After that
		/// the cached list is reused.
		/// </summary>
		private IEnumerable<AlertingVariable> m_variables;

		[DataMember]
		public string AlertingVersion
		{
			get; set;
		}

		[DataMember]
		public AlertType AlertType
		{
			get; set;
		}

		[DataMember]
		public DateTimeOffset CreationDate
		{
			get; set;
		}

		[DataMember]
		public DateTimeOffset DateModified
		{
			get; set;
		}

		/// <summary>
		/// Not a DataMember. It is computed again from the subclass's ToString on every read, and
		/// it becomes the AlertCondition template value.
		/// </summary>
		public string Description
		{
			get { return ToString(); }
		}

		[DataMember]
		public bool Enabled
		{
			get; set;
		}

		public ExtensionDataObject ExtensionData
		{
			get; set;
		}

		[DataMember]
		public Guid Id
		{
			get; set;
		}

		/// <summary>
		/// Not a DataMember, so serialization and Clone do not carry it over. A copy needs it set
		/// again before it can produce FriendlyServerName or reports.
		/// </summary>
		public InstanceId InstanceId
		{
			get;set;
		}

		[DataMember]
		public string Name
		{
			get; set;
		}

		[DataMember]
		public AlertReportOptions ReportOptions
		{
			get; set;
		}

		[DataMember]
		public List<AlertReport> Reports
		{
			get; set;
		}

		[DataMember]
		public HashSet<InstanceId> Servers
		{
			get; set;
		}

		[DataMember]
		public Throttle Throttle
		{
			get; set;
		}

		[DataMember]
		public IEnumerable<AlertingVariable> Variables
		{
			get
			{
				if(m_variables == null)
				{
					m_variables = CreateVariables();
				}

				return m_variables;
			}
			private set
			{
				m_variables = value;
			}
		}

		public abstract string BuildDefaultReportBody(bool toggled = false);

		public abstract string BuildDefaultReportSubject(bool toggled = false);

		/// <summary>
		/// Reports is replaced on every call, so after a condition that does not match it holds an
		/// empty list instead of the previous reports.
		/// </summary>
		public bool CheckCondition(object observedData)
		{
			bool result = CheckAlertSpecificCondition(observedData);

			if(result)
			{
				Reports = PrepareReports(observedData);
			}
			else
			{
				Reports = new List<AlertReport>();
			}

			return result;
		}

		public abstract bool CheckAlertSpecificCondition(object observedData);

		/// <summary>
		/// Makes a deep copy by serializing to a string and back, so only DataMember state and
		/// ExtensionData survive.
		/// </summary>
		public object Clone()
		{
			return AlertingWrapperForWCF.DeserializeFromString<AlertsMonitor>(AlertingWrapperForWCF.SerializeToString<AlertsMonitor>(this));
		}

		/// <summary>
		/// Works on a clone of the options and replaces only the title and summary. The templates
		/// are read from the options passed in.
		/// </summary>
		public AlertReportOptions FillOptions(AlertReportOptions reportOptions, object observedData)
		{
			AlertReportOptions updatedOptions = reportOptions.Clone();

			updatedOptions.UserSummary = FillTemplate(reportOptions.UserSummary, observedData);
			updatedOptions.UserTitle = FillTemplate(reportOptions.UserTitle, observedData);

			return updatedOptions;
		}

		/// <summary>
		/// The seven common keys are added first. A subclass key that is already present is
		/// skipped, so the common value wins on duplicates. For a Severity value that is not
		/// defined, Enum.GetName returns null.
		/// </summary>
		public Dictionary<AlertingVariableType, string> MapLiveValuesToVariables(object observedData)
		{
			Dictionary<AlertingVariableType, string> mapping = new Dictionary<AlertingVariableType, string>();

			mapping.Add(AlertingVariableType.AlertName, GetStringValue(Name));
			mapping.Add(AlertingVariableType.AlertSeverity, Enum.GetName(typeof(Severity), this.ReportOptions.Severity));
			mapping.Add(AlertingVariableType.AlertCondition, GetStringValue(this.Description));
			mapping.Add(AlertingVariableType.AlertType, GetStringValue(this.AlertType));
			mapping.Add(AlertingVariableType.AlertCreationDate, GetStringValue(this.CreationDate));
			mapping.Add(AlertingVariableType.AlertModifiedDate, GetStringValue(this.DateModified));
			mapping.Add(AlertingVariableType.FriendlyServerName, AlertingExtensions.GetFriendlyName(InstanceId));

			foreach(var alertMapping in MapAlertSpecificLiveValuesToVariables(observedData))
			{
				if(!mapping.ContainsKey(alertMapping.Key))
				{
					mapping.Add(alertMapping.Key, alertMapping.Value);
				}
			}

			return mapping;
		}

		public abstract List<AlertReport> PrepareReports(object observedData);

		public abstract override string ToString();

		/// <summary>
		/// A null source, an empty ToString result or a ToString that throws all give NotAvailable.
		/// Text longer than 300 characters is cut down: a 450-character value becomes its first 300
		/// characters plus "...", which is 303 characters.
		/// </summary>
		internal string GetStringValue(object source)
		{
			try
			{
				if(source == null)
				{
					return Resources.AlertingResources.NotAvailable;
				}

				string value = source.ToString();

				if(string.IsNullOrEmpty(value))
				{
					return Resources.AlertingResources.NotAvailable;
				}

				if(value.Length <= 300)
				{
					return value;
				}
				else
				{
					return value.Substring(0, 300) + "...";
				}
			}
			catch
			{
				return Resources.AlertingResources.NotAvailable;
			}
		}

		/// <summary>
		/// Fills only an empty title or summary and keeps any text the user entered. ReportOptions
		/// must already exist, and the base constructor guarantees that.
		/// </summary>
		internal void PrepareReportOptions()
		{
			if(string.IsNullOrEmpty(ReportOptions.UserTitle))
			{
				ReportOptions.UserTitle = BuildDefaultReportSubject();
			}

			if(string.IsNullOrEmpty(ReportOptions.UserSummary))
			{
				ReportOptions.UserSummary = BuildDefaultReportBody();
			}
		}

		/// <summary>
		/// Runs before every subclass constructor. It leaves the title and summary empty so that
		/// PrepareReportOptions can fill them. It stamps AlertingVersion "201601", which
		/// FillTemplate compares against "201503".
		/// </summary>
		protected AlertsMonitor()
		{
			Id = Guid.NewGuid();
			DateModified = DateTimeOffset.Now;
			CreationDate = DateTimeOffset.Now;
			Enabled = true;
			Throttle = new Throttle(1, TimeSpan.FromMinutes(1));
			ReportOptions = new AlertReportOptions()
			{
				EmailTo = string.Empty,
				NotificationOptions = InformMe.ThroughGui,
				ThrottleReports = true,
				ShouldBeAggregated = false,
				Severity = Severity.Medium,
				UserTitle = string.Empty,
				UserSummary = string.Empty
			};
			Servers = new HashSet<InstanceId>();
			AlertingVersion = "201601";
			Reports = new List<AlertReport>();
		}

		internal abstract List<AlertingVariable> CreateAlertSpecificVariables();

		internal abstract Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData);

		/// <summary>
		/// The seven common variables here must match the keys that MapLiveValuesToVariables always
		/// adds, because FillTemplate looks up each variable's type in that mapping.
		/// </summary>
		private List<AlertingVariable> CreateVariables()
		{
			List<AlertingVariable> variableList = new List<AlertingVariable>();

			variableList.Add(new AlertingVariable(AlertingVariableType.AlertName));
			variableList.Add(new AlertingVariable(AlertingVariableType.AlertSeverity));
			variableList.Add(new AlertingVariable(AlertingVariableType.AlertCondition));
			variableList.Add(new AlertingVariable(AlertingVariableType.AlertType));
			variableList.Add(new AlertingVariable(AlertingVariableType.AlertCreationDate));
			variableList.Add(new AlertingVariable(AlertingVariableType.AlertModifiedDate));
			variableList.Add(new AlertingVariable(AlertingVariableType.FriendlyServerName));

			variableList.AddRange(CreateAlertSpecificVariables());

			return variableList;
		}

		/// <summary>
		/// The version comparison is ordinal. For example "201412" sorts before "201503", so a
		/// template with that version has every '$' turned into '%' before substitution.
		/// </summary>
		private string FillTemplate(string template, object observedData)
		{
			if(string.CompareOrdinal(AlertingVersion, "201503") < 0)
			{
				template = template.Replace('$', '%');
			}
			StringBuilder updatedOptions = new StringBuilder(template);

			// The live values are computed once per template, and then each placeholder of every
			// variable is replaced.
			var mapping = MapLiveValuesToVariables(observedData);

			foreach(var variable in Variables)
			{
				foreach(var placeholder in variable.Placeholders)
				{
					// First throws InvalidOperationException if a variable's type is missing from
					// the mapping. This can happen when the subclass mapping comes back empty
					// because the observed data had the wrong type.
					updatedOptions= updatedOptions.Replace(placeholder, mapping.First(m => m.Key == variable.Type).Value);
				}
			}

			return updatedOptions.ToString();
		}
	}
}
