using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.Shared.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Audit.Shared.Alerts
{
    public static class AlertingExtensions
    {
        #region Methods
        /// <summary>
        /// Renders a condition tree as indented text. The result is an empty string when there are
        /// no conditions. A null sequence throws from ToList.
        /// </summary>
        public static string BuildConditionsDescription(this IEnumerable<Condition> conditions, int level = 0, int startPad = 0)
        {
            StringBuilder sb = new StringBuilder();
            // With level 0 and startPad 0, the condition line pads to 0 and values pad to 2. "
            // ".PadRight never yields fewer than one space.
            var padding = level + startPad;
            var recursionPad = (level + startPad + 1) * 2;

            var conditionsList = conditions.ToList();
            if (!conditionsList.Any())
                return string.Empty;

            foreach (var condition in conditionsList)
            {
                string currentOperator = condition.LogicalOperator.ToString();
                // Only the first top-level condition omits its logical operator. Nested first
                // conditions keep theirs.
                if (level == 0 && condition == conditionsList.First())
                {
                    currentOperator = string.Empty;
                }
                sb.AppendLine($"{" ".PadRight(padding)}{currentOperator} {condition.GetDescription().ToLower()} {condition.MatchingOperation.GetDescription()}:");
                foreach (var value in condition.Values)
                {
                    sb.AppendLine(" ".PadRight(recursionPad) + value.GetDescription());
                }

                // Passes (level + 1) * 2 as the new level. The first nesting is therefore level 2,
                // with padding 2 and value padding 6.
                var innerCondition = BuildConditionsDescription(condition.NextConditions, (level + 1) * 2, startPad);
                
                if (!string.IsNullOrEmpty(innerCondition))
                    sb.Append(innerCondition);
            }

            return sb.ToString();
        }

		/// <summary>
		/// Gets servers which are monitored based on the alert type
		/// </summary>
		/// <param name="type">Alert type</param>
		/// <returns>Servers which alert will monitor</returns>
		public static MonitorServers ByDefaultMonitors(this AlertType type)
		{
			// Unlisted types throw. MonitorsAuditingInstances and MonitorsCentralInstance
			// therefore throw for them as well.
			switch (type)
			{
				case AlertType.SystemAuditingDiskSpace:
				case AlertType.CustomSql:
				case AlertType.Data:
				case AlertType.BeforeAfterData:
                    return MonitorServers.AuditingOnly;
				case AlertType.SystemCentralDiskSpace:
				case AlertType.SystemCrdFileSize:
				case AlertType.SystemDataTampering:
				case AlertType.SystemConnectivityCentral:
					return MonitorServers.CrdOnly;
				case AlertType.SystemConnectivitySql:
					return MonitorServers.CrdAndAuditing;
				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}

		/// <summary>
		/// Creates an alert by specified type
		/// </summary>
		/// <param name="type">Alert type</param>
		/// <returns>Alerts monitor</returns>
		public static AlertsMonitor CreateAlert(this AlertType type)
		{
			// Returns null for any type not matched below.
			AlertsMonitor monitor = null;

			if (type == AlertType.Data)
			{
				monitor = new AuditEventMonitor();
			}
			else if (type == AlertType.BeforeAfterData)
			{
				monitor = new BeforeAfterAuditEventMonitor() { AlertType = AlertType.BeforeAfterData };
			}
            else if (type == AlertType.SystemAuditingDiskSpace)
			{
				monitor = new DiskSpaceMonitor()
				{
					AlertType = AlertType.SystemAuditingDiskSpace
				};
			}
			else if (type == AlertType.SystemCentralDiskSpace)
			{
				monitor = new DiskSpaceMonitor()
				{
					AlertType = AlertType.SystemCentralDiskSpace
				};
			}
			else if (type == AlertType.SystemDataTampering)
			{
				monitor = new CrdTamperingMonitor();
			}
			else if (type == AlertType.SystemCrdFileSize)
			{
				monitor = new CrdSizeMonitor();
			}
			else if (type == AlertType.SystemConnectivityCentral)
			{
				monitor = new ConnectivityMonitorCentral();
			}
			else if (type == AlertType.SystemConnectivitySql)
			{
				monitor = new Audit.Shared.Alerts.Monitors.SqlConnectivityMonitor();
			}
            else if (type == AlertType.CustomSql)
            {
                monitor = new CustomSqlAlertMonitor();
            }

            if (monitor != null)
            {
				// Overwrites any AlertType set in the initializers, so the result always carries
				// the requested type.
				monitor.AlertType = type;
            }


            return monitor;
        }

		/// <summary>
		/// List of possible servers to monitor based on the alert type
		/// </summary>
		/// <param name="type">Alert type</param>
		/// <param name="potentialServers">Potential servers</param>
		/// <returns>Number of instance which this type of alerts can monitor</returns>
		public static IEnumerable<InstanceId> FilterCompatibleServers(this AlertType type, 
			IEnumerable<InstanceId> potentialServers)
		{
			// The HashSet drops duplicate servers from the input.
			var result = new HashSet<InstanceId>();
            var allServers = potentialServers.ToList();
            // Only the first central server is considered.
            var central = allServers.FirstOrDefault(s => s.IsCentral);
			var auditingInstances = allServers.Where(s => s.IsCentral == false);
		
			if (type.MonitorsAuditingInstances())
			{
				result.UnionWith(auditingInstances);
			}

			if (type.MonitorsCentralInstance() && central != null)
			{
				result.Add(central);
			}

			return  result;
		}

        /// <summary>
        /// Get description value for ObjectType
        /// </summary>
        /// <param name="value">Value ObjectType</param>
        /// <returns>Description value</returns>
        public static string GetDescription(this ObjectType value)
        {
            var spacedString = Enum.GetName(typeof(ObjectType), value).AddSpaceBetweenWords();
            spacedString = spacedString.ToSentenceCase();
            return spacedString;
        }

        /// <summary>
        /// Get description value for OperationType
        /// </summary>
        /// <param name="value">Value OperationType</param>
        /// <returns>Description value</returns>
        public static string GetDescription(this OperationType value)
        {
            var spacedString = Enum.GetName(typeof(OperationType), value).AddSpaceBetweenWords();
            spacedString = spacedString.ToSentenceCase();
            return spacedString;
        }

        /// <summary>
        /// Get description value for AlertsMatchingOperator
        /// </summary>
        /// <param name="value">Value AlertsMatchingOperator</param>
        /// <returns>Description value</returns>
        public static string GetDescription(this MatchingOperation value)
        {
            return EnumHelper.GetDescriptionFromEnum(value);
        }

        /// <summary>
        /// Get description value for AlertCondition
        /// </summary>
        /// <param name="value">Value AlertCondition</param>
        /// <returns>Description value</returns>
        public static string GetDescription(this Condition value)
        {
            var spacedString = value.PropertyName.AddSpaceBetweenWords();
            spacedString = spacedString.ToSentenceCase();
            return spacedString;
        }

        public static string GetDescription(this object value)
        {
            // Typed overloads are tried first. A null value throws at ToString.
            if (value is Condition)
                return ((Condition)value).GetDescription();
            if (value is OperationType)
                return ((OperationType)value).GetDescription();
            if (value is ObjectType)
                return ((ObjectType)value).GetDescription();
            if (value is MatchingOperation)
                return ((MatchingOperation)value).GetDescription();
            return value.ToString();
        }

		/// <summary>
		/// Returns friendly name of instance.Instance id is abstract data container.
		/// </summary>
		/// <param name="instanceId">Instance id</param>
		/// <returns>Friendly name of instance</returns>
		public static string GetFriendlyName(this InstanceId instanceId)
		{
	        if (instanceId == null)
	        {
		        return AlertingResources.NotAvailable;
	        }

	        // A cluster shows as "ClusterName (FullName)". A non-cluster instance shows its
	        // FullName alone.
	        string instanceFriendlyName = instanceId.Name.FullName;

            if (instanceId.Name.IsCluster)
            {
                instanceFriendlyName = $"{instanceId.Name.ClusterName} ({instanceFriendlyName})";
            }
                
			return instanceFriendlyName;
		}

        /// <summary>
        /// Check if alert type is Auditing Alert
        /// </summary>
        /// <param name="type">Alert type to check</param>
        /// <returns>Current Alert Type</returns>
        public static bool IsDataAlert(this AlertType type)
        {
            return type == AlertType.Data
                   || type == AlertType.BeforeAfterData;
        }

        /// <summary>
        /// Check if alert type is System alert
        /// </summary>
        /// <param name="type">Alert type to check</param>
        /// <returns>Current Alert Type</returns>
        public static bool IsSystemAlert(this AlertType type)
        {
            return type == AlertType.SystemAuditingDiskSpace
                   || type == AlertType.SystemCentralDiskSpace
                   || type == AlertType.SystemConnectivityCentral
                   || type == AlertType.SystemConnectivitySql
                   || type == AlertType.SystemCrdFileSize
                   || type == AlertType.SystemDataTampering;

        }

		/// <summary>
		/// If specified alert monitors auditing instances
		/// </summary>
		/// <param name="type">Alert type</param>
		/// <returns>True if this alert type monitors auditing instances</returns>
		public static bool MonitorsAuditingInstances(this AlertType type)
		{
			// Calls ByDefaultMonitors twice, so each call can throw for an unsupported type.
			return type.ByDefaultMonitors() == MonitorServers.AuditingOnly 
                || type.ByDefaultMonitors() == MonitorServers.CrdAndAuditing;
		}

		/// <summary>
		/// If specified alert monitors central instance
		/// </summary>
		/// <param name="type">Alert type</param>
		/// <returns><c>True</c> if this alert type monitors central instance; otherwise <c>False</c>.</returns>
		public static bool MonitorsCentralInstance(this AlertType type)
		{
			return type.ByDefaultMonitors() == MonitorServers.CrdOnly
				   || type.ByDefaultMonitors() == MonitorServers.CrdAndAuditing;
		}
        #endregion
    }
}
