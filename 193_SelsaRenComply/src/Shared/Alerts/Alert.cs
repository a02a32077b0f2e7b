/*
 * Extension methods that turn alert enums and values into display text, create the monitor object
 * for an alert type, classify types as data or system alerts, and decide which server instances
 * each type watches. ByDefaultMonitors is the one mapping behind MonitorsCentralInstance,
 * MonitorsAuditingInstances and FilterCompatibleServers. GetConditions builds the editable
 * condition list for a type from GetOperations and GetObjectTypes, then tags each condition with
 * that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Alerts
{
	public static class Alert
	{
		/// <summary>
		/// Display text comes from the enum member name, with its words separated and converted to
		/// sentence case.
		/// </summary>
		public static string GetDescription(this ObjectType value)
		{
			return Enum.GetName(typeof(ObjectType), value).AddSpaceBetweenWords().ToSentenceCase();
		}

		public static string GetDescription(this OperationType value)
        {
            return Enum.GetName(typeof(OperationType), value).AddSpaceBetweenWords().ToSentenceCase();
        }

		/// <summary>
		/// Unlike the other enum overloads, this text comes from GetDescriptionFromEnum rather than
		/// from the member name.
		/// </summary>
		public static string GetDescription(this MatchingOperation value)
        {
            return value.GetDescriptionFromEnum();
        }

		/// <summary>
		/// Describes a condition by the name of the property it tests, not by its value.
		/// </summary>
		public static string GetDescription(this Condition value)
        {
            return value.PropertyName.AddSpaceBetweenWords().ToSentenceCase();
        }

		/// <summary>
		/// Sends a boxed value to the matching typed overload; Condition is checked first, and any
		/// other type falls back to ToString.
		/// </summary>
		public static string GetDescription(this Object value)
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
		/// The eight specific data types and the generic Data type share AuditEventMonitor, which
		/// starts with an empty condition list. The two disk space types share DiskSpaceMonitor and
		/// differ only by AlertType; each other listed type gets its own monitor class.
		/// </summary>
		public static AlertsMonitor CreateAlert(this AlertType type)
		{
			AlertsMonitor monitor = null;
			if (type.IsDataAlert() || type == AlertType.Data)
			{
				monitor = new AuditEventMonitor(new List<Condition>());
			}
			else if (type == AlertType.SystemAuditingDiskSpace)
			{
				monitor = new DiskSpaceMonitor { AlertType = AlertType.SystemAuditingDiskSpace };
			}
			else if (type == AlertType.SystemCentralDiskSpace)
			{
				monitor = new DiskSpaceMonitor { AlertType = AlertType.SystemCentralDiskSpace };
			}
			else if (type == AlertType.SystemDataTampering)
			{
				monitor = new CrdTamperingMonitor();
			}
            else if (type == AlertType.BeforeAfterData)
            {
                monitor = new BeforeAfterAuditEventMonitor();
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
                monitor = new SqlConnectivityMonitor();
            }
            else if (type == AlertType.CustomSql)
            {
                monitor = new CustomSqlAlertMonitor();
            }
			// Assigned after the branches, so a created monitor carries exactly the requested
			// type, including the data types that share AuditEventMonitor.
			monitor.AlertType = type;
			return monitor;
		}

		/// <summary>
		/// Narrower than a CrdOnly result from ByDefaultMonitors, which also covers central disk
		/// space and central connectivity.
		/// </summary>
		public static bool IsCrdOnly(this AlertType type)
		{
			return type == AlertType.SystemCrdFileSize || type == AlertType.SystemDataTampering;
		}

		/// <summary>
		/// Covers the six specific system types plus the general System_Alert value.
		/// </summary>
		public static bool IsSystemAlert(this AlertType type)
		{
			return type == AlertType.SystemAuditingDiskSpace || type == AlertType.SystemCentralDiskSpace
				|| type == AlertType.SystemConnectivityCentral || type == AlertType.SystemConnectivitySql
				|| type == AlertType.SystemCrdFileSize || type == AlertType.SystemDataTampering
				|| type == AlertType.System_Alert;
		}

		/// <summary>
		/// Lists the eight specific data categories but not the generic AlertType.Data, which is
		/// why CreateAlert tests Data separately.
		/// </summary>
		public static bool IsDataAlert(this AlertType type)
		{
			return type == AlertType.DataDdl || type == AlertType.DataDml
					|| type == AlertType.DataBackupRestore || type == AlertType.DataError || type == AlertType.DataQuery
					|| type == AlertType.DataDbcc || type == AlertType.DataExecute || type == AlertType.DataSecurity;
		}

		/// <summary>
		/// Data-style types, CustomSql, BeforeAfterData and auditing disk space watch auditing
		/// servers, the central-side checks watch only the central repository, and SQL connectivity
		/// watches both. Any other value, such as System_Alert, throws ArgumentOutOfRangeException,
		/// and the Monitors helpers pass that exception on.
		/// </summary>
		public static MonitorServers ByDefaultMonitors(this AlertType type)
		{
			switch (type)
			{
				case AlertType.DataDml:
				case AlertType.DataDdl:
				case AlertType.DataSecurity:
				case AlertType.DataDbcc:
				case AlertType.DataBackupRestore:
				case AlertType.DataError:
				case AlertType.DataQuery:
				case AlertType.DataExecute:
				case AlertType.SystemAuditingDiskSpace:
				case AlertType.Data:
				case AlertType.CustomSql:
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
		/// True for CrdOnly and CrdAndAuditing, so SystemConnectivitySql passes both this test and
		/// MonitorsAuditingInstances.
		/// </summary>
		public static bool MonitorsCentralInstance(this AlertType type)
		{
			return type.ByDefaultMonitors() == MonitorServers.CrdOnly
					|| type.ByDefaultMonitors() == MonitorServers.CrdAndAuditing;
		}

		public static bool MonitorsAuditingInstances(this AlertType type)
		{
			return type.ByDefaultMonitors() == MonitorServers.AuditingOnly
					|| type.ByDefaultMonitors() == MonitorServers.CrdAndAuditing;
		}

		/// <summary>
		/// For a clustered instance the cluster name comes first and the full name follows in
		/// parentheses, e.g. cluster "C1" and name "N1\I" give "C1 (N1\I)".
		/// </summary>
		public static string GetFriendlyName(this InstanceId instanceId)
		{
			var serverName = instanceId.Name.FullName;
			if (instanceId.Name.IsCluster)
			{
				serverName = string.Format("{0} ({1})", instanceId.Name.ClusterName, serverName);
			}
			return serverName;
		}

		/// <summary>
		/// Reads the input once, takes the first central instance and every non-central one, and
		/// merges them into a set so duplicates collapse. E.g. with [A central, B, C],
		/// SystemConnectivitySql gives A, B and C, while SystemCrdFileSize gives only A. Without a
		/// central instance, only auditing ones can be returned.
		/// </summary>
		public static IEnumerable<InstanceId> FilterCompatibleServers(this AlertType type, IEnumerable<InstanceId> potentialServers)
		{
			var ret = new HashSet<InstanceId>();
			var serverList = potentialServers.ToList();
            var central = serverList.FirstOrDefault(s => s.IsCentral);
		    var auditing = serverList.Where(s => !s.IsCentral);

            if (type.MonitorsAuditingInstances())
			{
				ret.UnionWith(auditing);
			}
            if (type.MonitorsCentralInstance() && central != null)
			{
				ret.Add(central);
			}
			return ret;
		}

		/// <summary>
		/// Each specific data type maps to its own category's operations; any type without a case,
		/// including the generic Data type, falls back to the DML operations.
		/// </summary>
		private static HashSet<OperationType> GetOperations(this AlertType type)
		{
			switch (type)
			{
				case AlertType.DataDbcc:
				    return new HashSet<OperationType>() { OperationType.Dbcc };
				case AlertType.DataDdl:
				    return Mappings.OperationTypePerCategory[OperationCategory.Ddl];
				case AlertType.DataDml:
                    return Mappings.OperationTypePerCategory[OperationCategory.Dml];
				case AlertType.DataError:
                    return Mappings.OperationTypePerCategory[OperationCategory.Error];
				case AlertType.DataExecute:
                    return Mappings.OperationTypePerCategory[OperationCategory.Execute];
				case AlertType.DataQuery:
                    return Mappings.OperationTypePerCategory[OperationCategory.Query];
				case AlertType.DataBackupRestore:
                    return Mappings.OperationTypePerCategory[OperationCategory.BackupRestore];
				case AlertType.DataSecurity:
                    return Mappings.OperationTypePerCategory[OperationCategory.Security];
				default:
                    return Mappings.OperationTypePerCategory[OperationCategory.Dml];
			}
		}

		/// <summary>
		/// The list is fixed and ignores the alert type; a new list is built on each call.
		/// </summary>
		private static List<ObjectType> GetObjectTypes(this AlertType type)
		{
			var ret = new List<ObjectType>() { 
                                                ObjectType.Database, ObjectType.Table, ObjectType.View, ObjectType.Function, ObjectType.StoredProcedure, 
                                                ObjectType.Index, ObjectType.Trigger, ObjectType.ApplicationRole, ObjectType.Assembly, ObjectType.AsymmetricKey, 
                                                ObjectType.Certificate, ObjectType.Contract, ObjectType.Credential, ObjectType.Default, ObjectType.EndPoint,
                                                ObjectType.EventNotification, ObjectType.FulltextCatalog, ObjectType.FulltextIndex, ObjectType.Login, ObjectType.MasterKey, 
                                                ObjectType.MessageType, ObjectType.PartitionFunction, ObjectType.PartitionScheme, ObjectType.Queue, ObjectType.RemoteServiceBinding, 
                                                ObjectType.Role, ObjectType.Route, ObjectType.Rule, ObjectType.Schema, ObjectType.Service, 
                                                ObjectType.Statistics, ObjectType.SymmetricKey, ObjectType.Synonym, ObjectType.Type, ObjectType.User, 
                                                ObjectType.XmlSchemaCollection
                                            };


			return ret;
		}

		/// <summary>
		/// Each specific data type gets an operation condition limited to its own operations and
		/// built with true as the third argument, plus text-field conditions. The types differ in
		/// which fields appear and which one is built with individualUser. All other types get the
		/// broad list, which adds object types and access list.
		/// </summary>
		public static IEnumerable<GuiCondition> GetConditions(this AlertType type)
		{
			List<GuiCondition> ret = null;
			if (type == AlertType.DataDml)
			{
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.ObjectName),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
			else if (type == AlertType.DataDdl)
			{
				// Same fields as DataDml; only the operation set from GetOperations differs.
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.ObjectName),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
			else if (type == AlertType.DataSecurity)
			{
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.LoginName, individualUser:true),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.ObjectName),
					new GuiCondition(p=>p.TextData),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
			else if (type == AlertType.DataDbcc)
			{
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.TextData),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
			else if (type == AlertType.DataError)
			{
				// Same fields as DataDbcc, differing only in the operations offered.
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.TextData),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
			else if (type == AlertType.DataExecute)
			{
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.ObjectName, individualUser:true),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.TextData),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
			else if (type == AlertType.DataQuery)
			{
				// Same layout as DataExecute, including the individualUser mark on ObjectName;
				// only the operations differ.
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.ObjectName, individualUser:true),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.TextData),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
			else if (type == AlertType.DataBackupRestore)
			{
				ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations(), true),
					new GuiCondition(p=>p.DatabaseName, individualUser:true),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.ObjectName),
					new GuiCondition(p=>p.ApplicationName)
				};
			}
            else
            {
                // Unlike every specific data branch, this operation condition omits the third
                // argument, and its operations are the DML set from GetOperations' default case.
                ret = new List<GuiCondition>()
				{ 
					new GuiCondition(p=>p.Operation, type.GetOperations()),
					new GuiCondition(p=>p.ObjectType, type.GetObjectTypes()),
					new GuiCondition(p=>p.DatabaseName),
					new GuiCondition(p=>p.LoginName),
					new GuiCondition(p=>p.SchemaName),
					new GuiCondition(p=>p.ObjectName),
					new GuiCondition(p=>p.TextData),
                    new GuiCondition(p=>p.AccessList),
					new GuiCondition(p=>p.ApplicationName)
				};
            }
			// Every condition is tagged with the requested type after construction, so the
			// branches need not pass it.
			ret.ForEach(p => p.AlertType = type);
			return ret;
		}
	}
}
