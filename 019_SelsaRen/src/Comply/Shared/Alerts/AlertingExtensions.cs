/*
 * Extension methods that classify alert types, create their monitor objects and turn alert
 * conditions into readable text. ByDefaultMonitors is the single mapping from an alert type to the
 * kind of server it watches. IsCrdOnly, MonitorsAuditingInstances, MonitorsCentralInstance and
 * FilterCompatibleServers all derive from it, so an alert type missing from its switch makes each
 * of them throw. CreateAlert is the factory that picks the monitor class for each type. The
 * GetDescription overloads and BuildConditionsDescription render enums and condition trees as
 * indented text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Alerts
{
	public static class AlertingExtensions
	{
		/// <summary>
		/// Unlisted alert types throw ArgumentOutOfRangeException instead of getting a default, and
		/// that throw reaches every helper built on this method.
		/// </summary>
		public static MonitorServers ByDefaultMonitors(this AlertType type)
		{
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
		/// Returns null for any alert type not handled below. Otherwise AlertType is set once more
		/// at the end, so the property always equals the requested type.
		/// </summary>
		public static AlertsMonitor CreateAlert(this AlertType type)
		{
			AlertsMonitor alert = null;

			if (type == AlertType.Data)
			{
				alert = new AuditEventMonitor();
			}
			else if (type == AlertType.BeforeAfterData)
			{
				alert = new BeforeAfterAuditEventMonitor()
				{
					AlertType = AlertType.BeforeAfterData
				};
			}
			else if (type == AlertType.SystemAuditingDiskSpace)
			{
				alert = new DiskSpaceMonitor()
				{
					AlertType = AlertType.SystemAuditingDiskSpace
				};
			}
			else if (type == AlertType.SystemCentralDiskSpace)
			{
				alert = new DiskSpaceMonitor()
				{
					AlertType = AlertType.SystemCentralDiskSpace
				};
			}
			else if (type == AlertType.SystemDataTampering)
			{
				alert = new CrdTamperingMonitor();
			}
			else if (type == AlertType.SystemCrdFileSize)
			{
				alert = new CrdSizeMonitor();
			}
			else if (type == AlertType.SystemConnectivityCentral)
			{
				alert = new ConnectivityMonitorCentral();
			}
			else if (type == AlertType.SystemConnectivitySql)
			{
				alert = new SqlConnectivityMonitor();
			}
			else if (type == AlertType.CustomSql)
			{
				alert = new CustomSqlAlertMonitor();
			}

			if (alert != null)
			{
				alert.AlertType = type;
			}

			return alert;
		}

		/// <summary>
		/// Splits the candidates into non-central instances and the first instance flagged central.
		/// Non-central ones are kept when the type watches auditing instances, and the central one
		/// when it watches the central instance; for SystemConnectivitySql both are kept.
		/// Duplicates collapse in the HashSet, and any further central instances are dropped.
		/// </summary>
		public static IEnumerable<InstanceId> FilterCompatibleServers(this AlertType type, IEnumerable<InstanceId> potentialServers)
		{
			var filteredServers = new HashSet<InstanceId>();
			var serverList = potentialServers.ToList();

			var centralInstance = serverList.FirstOrDefault(s => s.IsCentral);
			var remoteInstances = serverList.Where(s => !s.IsCentral);

			if (type.MonitorsAuditingInstances())
			{
				filteredServers.UnionWith(remoteInstances);
			}

			if (type.MonitorsCentralInstance() && centralInstance != null)
			{
				filteredServers.Add(centralInstance);
			}

			return filteredServers;
		}

		public static string GetDescription(this ObjectType value)
		{
			// Turns the enum member name into separate words in sentence case through the string
			// helpers.
			string description = Enum.GetName(typeof(ObjectType), value).AddSpaceBetweenWords().ToSentenceCase();

			return description;
		}

		public static string GetDescription(this OperationType value)
		{
			string description = Enum.GetName(typeof(OperationType), value).AddSpaceBetweenWords().ToSentenceCase();

			return description;
		}

		public static string GetDescription(this MatchingOperation value)
		{
			return EnumHelper.GetDescriptionFromEnum(value);
		}

		public static string GetDescription(this Condition value)
		{
			string description = value.PropertyName.AddSpaceBetweenWords().ToSentenceCase();

			return description;
		}

		/// <summary>
		/// Dispatches on the runtime type, in this order, to the typed overloads. Anything else
		/// falls back to ToString, so a string value comes back unchanged.
		/// </summary>
		public static string GetDescription(this object value)
		{
			if (value is Condition)
			{
				return ((Condition)value).GetDescription();
			}

			if (value is OperationType)
			{
				return ((OperationType)value).GetDescription();
			}

			if (value is ObjectType)
			{
				return ((ObjectType)value).GetDescription();
			}

			if (value is MatchingOperation)
			{
				return ((MatchingOperation)value).GetDescription();
			}

			return value.ToString();
		}

		/// <summary>
		/// A null id yields the localized not-available text. For a cluster, the result is the
		/// cluster name followed by the full name in parentheses.
		/// </summary>
		public static string GetFriendlyName(this InstanceId instanceId)
		{
			if (instanceId == null)
			{
				return Resources.AlertingResources.NotAvailable;
			}

			string name = instanceId.Name.FullName;

			if (instanceId.Name.IsCluster)
			{
				name = string.Format("{0} ({1})", instanceId.Name.ClusterName, name);
			}

			return name;
		}

		/// <summary>
		/// The Operation property of AuditEvent only allows equality tests; every other property
		/// also allows Contains and NotContains.
		/// </summary>
		public static IEnumerable<MatchingOperation> GetValidRelationOperators(this Condition condition)
		{
			if (condition.PropertyName == _<AuditEvent>.GetName(p => p.Operation))
			{
				return new[] { MatchingOperation.Equals, MatchingOperation.NotEquals };
			}

			return new[] { MatchingOperation.Equals, MatchingOperation.NotEquals, MatchingOperation.Contains, MatchingOperation.NotContains };
		}

		public static bool IsCrdOnly(this AlertType type)
		{
			return type.ByDefaultMonitors() == MonitorServers.CrdOnly;
		}

		public static bool IsSystemAlert(this AlertType type)
		{
			return type == AlertType.SystemAuditingDiskSpace || type == AlertType.SystemCentralDiskSpace
				|| type == AlertType.SystemConnectivityCentral || type == AlertType.SystemConnectivitySql
				|| type == AlertType.SystemCrdFileSize || type == AlertType.SystemDataTampering;
		}

		public static bool IsDataAlert(this AlertType type)
		{
			return type == AlertType.Data || type == AlertType.BeforeAfterData;
		}

		public static bool MonitorsAuditingInstances(this AlertType type)
		{
			// CrdAndAuditing counts for both this method and MonitorsCentralInstance, which is how
			// one alert type covers remote and central instances.
			return type.ByDefaultMonitors() == MonitorServers.AuditingOnly || type.ByDefaultMonitors() == MonitorServers.CrdAndAuditing;
		}

		public static bool MonitorsCentralInstance(this AlertType type)
		{
			return type.ByDefaultMonitors() == MonitorServers.CrdOnly || type.ByDefaultMonitors() == MonitorServers.CrdAndAuditing;
		}

		private static List<ObjectType> GetObjectTypes(this AlertType type)
		{
			var types = new List<ObjectType>
			{
				ObjectType.Database,
				ObjectType.Table,
				ObjectType.View,
				ObjectType.Function,
				ObjectType.StoredProcedure,
				ObjectType.Index,
				ObjectType.Trigger,
				ObjectType.ApplicationRole,
				ObjectType.Assembly,
				ObjectType.AsymmetricKey,
				ObjectType.Certificate,
				ObjectType.Contract,
				ObjectType.Credential,
				ObjectType.Default,
				ObjectType.EndPoint,
				ObjectType.EventNotification,
				ObjectType.FulltextCatalog,
				ObjectType.FulltextIndex,
				ObjectType.Login,
				ObjectType.MasterKey,
				ObjectType.MessageType,
				ObjectType.PartitionFunction,
				ObjectType.PartitionScheme,
				ObjectType.Queue,
				ObjectType.RemoteServiceBinding,
				ObjectType.Role,
				ObjectType.Route,
				ObjectType.Rule,
				ObjectType.Schema,
				ObjectType.Service,
				ObjectType.Statistics,
				ObjectType.SymmetricKey,
				ObjectType.Synonym,
				ObjectType.Type,
				ObjectType.User,
				ObjectType.XmlSchemaCollection
			};

			return types;
		}

		private static HashSet<OperationType> GetOperations(this AlertType type)
		{
			return Mappings.OperationTypePerCategory[OperationCategory.Dml];
		}

		/// <summary>
		/// Recursively renders a condition tree as text: one header line per condition, one line
		/// per value, then its nested conditions one level deeper.
		/// </summary>
		public static string BuildConditionsDescription(this IEnumerable<Condition> conditions, int level = 0, int startPad = 0)
		{
			var sb = new StringBuilder();
			// The header indent is four spaces per level plus startPad, and values sit one step
			// deeper: level 1 with startPad 0 gives 4 and 8. PadRight never shortens, so a pad of
			// 0 still yields the literal's single space.
			var padVal = (level + startPad) * 4;
			var curPad = (level + startPad + 1) * 4;
			var conditionsList = conditions.ToList();

			if (!conditionsList.Any())
			{
				return string.Empty;
			}

			foreach (var nextCondition in conditionsList)
			{
				var opType = nextCondition.LogicalOperator.ToString();

				// Only the first top-level condition is introduced with When; every other
				// condition, including the first nested one, shows its logical operator.
				if (level == 0 && nextCondition == conditionsList.First())
				{
					opType = "When";
				}

				sb.AppendLine(" ".PadRight(padVal) + $"{opType} {nextCondition.GetDescription().ToLower()} {nextCondition.MatchingOperation.GetDescription()}:");

				if (nextCondition.PropertyName == _<AuditEvent>.Property(p => p.Operation).Name)
				{
					nextCondition.Values.CastToBase<object>().Foreach(v => sb.AppendLine(" ".PadRight(curPad) + v.GetDescription()));
				}
				else
				{
					nextCondition.Values.CastToBase<object>().Foreach(v => sb.AppendLine(" ".PadRight(curPad) + v.GetDescription()));
				}

				// An empty nested list returns an empty string, which is skipped, so leaf
				// conditions add nothing.
				var conditionsDescription = BuildConditionsDescription(nextCondition.NextConditions, level + 1, startPad);

				if (!string.IsNullOrEmpty(conditionsDescription))
				{
					sb.Append(conditionsDescription);
				}
			}

			return sb.ToString();
		}
	}
}
