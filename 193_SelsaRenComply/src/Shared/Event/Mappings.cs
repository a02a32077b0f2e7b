/*
 * Builds, once per process, a static catalogue that ties each audited OperationType to a category,
 * an optional Create, Alter or Drop subcategory, a server flag and the SQL Trace event groups
 * (event class, subclass, object types) that stand for it. The static constructor first fills
 * OperationMapList: AddObject goes through Add, AddParsed builds its OperationMap directly, and
 * all of them build groups with Group. Only after the list is complete does it derive the lookup
 * sets and dictionaries from it, so a new entry must be added above that derivation to reach them.
 * Two further tables translate object type codes into SqlObjectType, one for the numeric trace
 * codes and one for sys.objects type strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Shared.Event
{
	public static partial class Mappings
	{
		#region Fields

		public static HashSet<SqlObjectType> AllObjectTypes;
		public static HashSet<OperationType> AllOperationTypes;
		/// <summary>
		/// Operations whose entry was added with the server flag set, filled at the end of the
		/// static constructor; for example CreateLogin and AuditLogin are in it, CreateUser is not.
		/// </summary>
		public static HashSet<OperationType> ServerOperationTypes;
		public static HashSet<OperationType> DatabaseOperationTypes;
		/// <summary>
		/// Unlike the other sets, this one is not derived from OperationMapList but written out at
		/// the end of the static constructor, so adding map entries never changes it.
		/// </summary>
		public static HashSet<OperationType> DatabaseOperationTypesBA;
		/// <summary>
		/// Keys are exactly the operations in AllOperationTypes, so an operation never passed to a
		/// helper has no entry, and indexing it throws KeyNotFoundException.
		/// </summary>
		public static Dictionary<OperationType, string> OperationTypeFriendlyName;
		/// <summary>
		/// Holds every OperationCategory value, None included, because it is built from the enum
		/// rather than from the map.
		/// </summary>
		public static Dictionary<OperationCategory, string> OperationCategoryFriendlyName;
		/// <summary>
		/// Has a key for every category except None; an operation added with category None sits in
		/// no set here.
		/// </summary>
		public static Dictionary<OperationCategory, HashSet<OperationType>> OperationTypePerCategory;
		public static Dictionary<OperationSubCategory, HashSet<OperationType>> OperationTypePerSubCategory;
		/// <summary>
		/// Only operations whose entry has a subcategory other than None have a key; for example
		/// CreateTable maps to Create, while Select has no key at all.
		/// </summary>
		public static Dictionary<OperationType, OperationSubCategory> SubCategoryPerOperationType; 
		public static Dictionary<OperationType, TraceEventId[]> TraceEventIdByOperationType;
		/// <summary>
		/// Keys are one- or two-letter sys.objects type codes; several SqlObjectType values that
		/// the numeric table knows have no string code here.
		/// </summary>
		public static Dictionary<string, SqlObjectType> SysObjectTypeToObjectType;
		/// <summary>
		/// Several keys may lead to the same value, for example more than one code yields User or
		/// CertificateLogin, so the reverse lookup is not unique.
		/// </summary>
		public static Dictionary<int, SqlObjectType> TraceObjectTypeToObjectType;

		/// <summary>
		/// Entries stay in the order the static constructor adds them; the derived fields are
		/// computed from it once, so entries appended afterwards do not reach them.
		/// </summary>
		public static List<OperationMap> OperationMapList;

		#endregion // Fields

		#region Data

		/// <summary>
		/// Runs once, before the first use of any Mappings member. The fields have no initializers
		/// and stay null until this body assigns them. A failure here, such as a duplicate key in
		/// one of the dictionary initializers, surfaces as TypeInitializationException and leaves
		/// the class unusable.
		/// </summary>
		static Mappings()
		{
			// Every declared SqlObjectType value, SqlObjectType.None included; Group copies
			// whatever array it is given, so the many groups built from this one array do not
			// share it.
			var anyObject = Enum.GetValues(typeof(SqlObjectType)).Cast<SqlObjectType>().ToArray();
			// Reusable object type lists for AddObject calls where one operation covers several
			// kinds of object; for example each login operation lists all five login kinds.
			var logins = new[] { SqlObjectType.SQLLogin, SqlObjectType.WindowsLogin, SqlObjectType.MicrosoftWindowsGroup, SqlObjectType.CertificateLogin, SqlObjectType.AsymmetricKeyLogin };
			var procedures = new[] { SqlObjectType.StoredProcedure, SqlObjectType.CLRStoredProcedure, SqlObjectType.ExtendedStoredProcedure, SqlObjectType.ReplicationFilterProcedure };
			var functions = new[] { SqlObjectType.ScalarFunction, SqlObjectType.InlineTableValuedFunction, SqlObjectType.TableValuedFunction, SqlObjectType.CLRScalarFunction, SqlObjectType.CLRTableValuedFunction, SqlObjectType.InlineScalarFunction };

			// Must exist before the first helper call, since Add and AddParsed append to it
			// directly and would throw NullReferenceException on a null list.
			OperationMapList = new List<OperationMap>();

			// Statements on objects: the Audit Schema Object Access event (114) carries the statement
			// text; the statement and transaction events around it split and close the transaction.
			foreach (var operation in new[] { OperationType.Select, OperationType.ReadText })
			{
				// Select and ReadText get identical groups and the same Query category from
				// AddParsed; only the OperationType differs between their entries.
				AddParsed(operation, OperationCategory.Query);
			}
			foreach (var operation in new[] { OperationType.Insert, OperationType.Update, OperationType.Delete, OperationType.Merge, OperationType.BulkInsert, OperationType.SelectInto, OperationType.WriteText, OperationType.UpdateText })
			{
				// Same five groups as the queries, but filed under Dml, so these operations land
				// in OperationTypePerCategory[Dml].
				AddParsed(operation, OperationCategory.Dml);
			}
			AddParsed(OperationType.Exec, OperationCategory.Execute);
			// TruncateTable takes the parsed-statement path rather than AddObject, so it has the
			// Ddl category but no Create, Alter or Drop subcategory.
			AddParsed(OperationType.TruncateTable, OperationCategory.Ddl);

			// Object:Created, Object:Altered and Object:Deleted (subclass 1, commit), told apart by object type
			AddObject(OperationCategory.Ddl, false, OperationType.CreateTable, OperationType.AlterTable, OperationType.DropTable, SqlObjectType.Table);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateView, OperationType.AlterView, OperationType.DropView, SqlObjectType.View);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateProcedure, OperationType.AlterProcedure, OperationType.DropProcedure, procedures);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateFunction, OperationType.AlterFunction, OperationType.DropFunction, functions);
			// OperationType.None in the alter slot makes AddObject skip it, so aggregates get only
			// a create entry and a drop entry.
			AddObject(OperationCategory.Ddl, false, OperationType.CreateAggregate, OperationType.None, OperationType.DropAggregate, SqlObjectType.CLRAggregateFunction);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateTrigger, OperationType.AlterTrigger, OperationType.DropTrigger, SqlObjectType.Trigger, SqlObjectType.CLRTrigger);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateDatabaseTrigger, OperationType.AlterDatabaseTrigger, OperationType.DropDatabaseTrigger, SqlObjectType.TriggerDatabase);
			// Among the three trigger calls only server triggers pass true for the server flag;
			// the table and database trigger calls pass false.
			AddObject(OperationCategory.Ddl, true, OperationType.CreateServerTrigger, OperationType.AlterServerTrigger, OperationType.DropServerTrigger, SqlObjectType.TriggerServer);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateIndex, OperationType.AlterIndex, OperationType.DropIndex, SqlObjectType.Index);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateStatistics, OperationType.None, OperationType.DropStatistics, SqlObjectType.Statistics);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateDefault, OperationType.None, OperationType.DropDefault, SqlObjectType.Default);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateRule, OperationType.None, OperationType.DropRule, SqlObjectType.Rule);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateType, OperationType.None, OperationType.DropType, SqlObjectType.Type);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateSynonym, OperationType.None, OperationType.DropSynonym, SqlObjectType.Synonym);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateSequence, OperationType.AlterSequence, OperationType.DropSequence, SqlObjectType.Sequence);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateXmlSchemaCollection, OperationType.AlterXmlSchemaCollection, OperationType.DropXmlSchemaCollection, SqlObjectType.XMLSchema);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateSchema, OperationType.AlterSchema, OperationType.DropSchema, SqlObjectType.Schema);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateAssembly, OperationType.AlterAssembly, OperationType.DropAssembly, SqlObjectType.Assembly);
			AddObject(OperationCategory.Ddl, false, OperationType.CreatePartitionFunction, OperationType.AlterPartitionFunction, OperationType.DropPartitionFunction, SqlObjectType.PartitionFunction);
			AddObject(OperationCategory.Ddl, false, OperationType.CreatePartitionScheme, OperationType.AlterPartitionScheme, OperationType.DropPartitionScheme, SqlObjectType.PartitionScheme);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateQueue, OperationType.AlterQueue, OperationType.DropQueue, SqlObjectType.ServiceBrokerServiceQueue);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateService, OperationType.AlterService, OperationType.DropService, SqlObjectType.ServiceBrokerService);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateRoute, OperationType.AlterRoute, OperationType.DropRoute, SqlObjectType.ServiceBrokerRoute);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateContract, OperationType.None, OperationType.DropContract, SqlObjectType.ServiceBrokerServiceContract);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateMessageType, OperationType.AlterMessageType, OperationType.DropMessageType, SqlObjectType.ServiceBrokerMessageType);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateRemoteServiceBinding, OperationType.AlterRemoteServiceBinding, OperationType.DropRemoteServiceBinding, SqlObjectType.RemoteServiceBinding);
			// Each of the two entries made here lists all three event notification object types in
			// its single group.
			AddObject(OperationCategory.Ddl, false, OperationType.CreateEventNotification, OperationType.None, OperationType.DropEventNotification, SqlObjectType.EventNotification, SqlObjectType.EventNotificationDatabase, SqlObjectType.EventNotificationObject);
			AddObject(OperationCategory.Ddl, false, OperationType.CreateFullTextCatalog, OperationType.AlterFullTextCatalog, OperationType.DropFulltextCatalog, SqlObjectType.FullTextCatalog);
			// Database and endpoint DDL pass the server flag, so these operations join
			// ServerOperationTypes despite their Ddl category.
			AddObject(OperationCategory.Ddl, true, OperationType.CreateDatabase, OperationType.AlterDatabase, OperationType.DropDatabase, SqlObjectType.Database);
			AddObject(OperationCategory.Ddl, true, OperationType.CreateEndpoint, OperationType.AlterEndpoint, OperationType.DropEndpoint, SqlObjectType.EndPoint);
			// The logins array gives each of the three login entries five object types in its
			// single group.
			AddObject(OperationCategory.Security, true, OperationType.CreateLogin, OperationType.AlterLogin, OperationType.DropLogin, logins);
			AddObject(OperationCategory.Security, true, OperationType.CreateServerRole, OperationType.AlterServerRole, OperationType.DropServerRole, SqlObjectType.ServerRole);
			AddObject(OperationCategory.Security, true, OperationType.CreateCredential, OperationType.AlterCredential, OperationType.DropCredential, SqlObjectType.Credential);
			// From here down the security objects pass false for the server flag, unlike the
			// login, server role and credential calls above.
			AddObject(OperationCategory.Security, false, OperationType.CreateUser, OperationType.AlterUser, OperationType.DropUser, SqlObjectType.User);
			AddObject(OperationCategory.Security, false, OperationType.CreateRole, OperationType.AlterRole, OperationType.DropRole, SqlObjectType.Role);
			AddObject(OperationCategory.Security, false, OperationType.CreateApplicationRole, OperationType.AlterApplicationRole, OperationType.DropApplicationRole, SqlObjectType.ApplicationRole);
			AddObject(OperationCategory.Security, false, OperationType.CreateCertificate, OperationType.AlterCertificate, OperationType.DropCertificate, SqlObjectType.Certificate);
			AddObject(OperationCategory.Security, false, OperationType.CreateAsymmetricKey, OperationType.AlterAsymmetricKey, OperationType.DropAsymmetricKey, SqlObjectType.AsymmetricKey);
			AddObject(OperationCategory.Security, false, OperationType.CreateSymmetricKey, OperationType.AlterSymmetricKey, OperationType.DropSymmetricKey, SqlObjectType.ObfusKey);
			AddObject(OperationCategory.Security, false, OperationType.CreateMasterKey, OperationType.AlterMasterKey, OperationType.DropMasterKey, SqlObjectType.MasterKey);
			// Reuses the Object:Altered group for Statistics; the statistics AddObject call above
			// passed None for alter, so this is the only entry with that group. Its subcategory
			// None keeps it out of OperationTypePerSubCategory.
			Add(OperationType.UpdateStatistics, OperationCategory.Ddl, OperationSubCategory.None, false, Group(TraceEventId.ObjectAltered, 1, SqlObjectType.Statistics));

			// Operations with no object event of their own
			Add(OperationType.CreateFullTextIndex, OperationCategory.Ddl, OperationSubCategory.Create, false);
			// With no groups the params array is empty, so these entries carry no trace events.
			// They still reach AllOperationTypes, the friendly names and the category sets, and
			// with a Create, Alter or Drop subcategory they also reach the subcategory lookups.
			Add(OperationType.AlterFullTextIndex, OperationCategory.Ddl, OperationSubCategory.Alter, false);
			Add(OperationType.DropFulltextIndex, OperationCategory.Ddl, OperationSubCategory.Drop, false);
			Add(OperationType.CreateBrokerPriority, OperationCategory.Ddl, OperationSubCategory.Create, false);
			Add(OperationType.AlterBrokerPriority, OperationCategory.Ddl, OperationSubCategory.Alter, false);
			Add(OperationType.DropBrokerPriority, OperationCategory.Ddl, OperationSubCategory.Drop, false);
			Add(OperationType.RenameObject, OperationCategory.Ddl, OperationSubCategory.None, false);
			Add(OperationType.EnableTrigger, OperationCategory.Ddl, OperationSubCategory.None, false);
			Add(OperationType.DisableTrigger, OperationCategory.Ddl, OperationSubCategory.None, false);
			// The only entry in this block flagged as a server operation.
			Add(OperationType.AlterServiceMasterKey, OperationCategory.Security, OperationSubCategory.Alter, true);

			// Ownership changes (the take ownership audit events)
			Add(OperationType.AlterAuthorization, OperationCategory.Ddl, OperationSubCategory.Alter, false,
				Group(TraceEventId.AuditServerObjectTakeOwnershipEvent, 1, anyObject),
				Group(TraceEventId.AuditDatabaseObjectTakeOwnershipEvent, 1, anyObject),
				Group(TraceEventId.AuditSchemaObjectTakeOwnershipEvent, 1, anyObject),
				Group(TraceEventId.AuditChangeDatabaseOwner, 1, anyObject));

			// Permissions: the GDR audit events, subclass 1 grant, 2 revoke, 3 deny
			var permissions = new[]
			{
				new[] { OperationType.GrantDatabasePermissions, OperationType.RevokeDatabasePermissions, OperationType.DenyDatabasePermissions },
				new[] { OperationType.GrantServerPermissions, OperationType.RevokeServerPermissions, OperationType.DenyServerPermissions }
			};
			// Each pass adds one database and one server operation for the same GDR subclass; for
			// example subclass 2 reads index 1 of each row, giving RevokeDatabasePermissions and
			// RevokeServerPermissions, both with subclass-2 groups.
			for (int subclass = 1; subclass <= 3; subclass++)
			{
				// Database permissions cover the database-scope, schema-object and database-object
				// GDR events, with the server flag false.
				Add(permissions[0][subclass - 1], OperationCategory.Security, OperationSubCategory.None, false,
					Group(TraceEventId.AuditDatabaseScopeGdrEvent, subclass, anyObject),
					Group(TraceEventId.AuditSchemaObjectGdrEvent, subclass, anyObject),
					Group(TraceEventId.AuditDatabaseObjectGdrEvent, subclass, anyObject));
				// Server permissions cover the server-scope, server-object and login GDR events,
				// with the server flag true.
				Add(permissions[1][subclass - 1], OperationCategory.Security, OperationSubCategory.None, true,
					Group(TraceEventId.AuditServerScopeGdrEvent, subclass, anyObject),
					Group(TraceEventId.AuditServerObjectGdrEvent, subclass, anyObject),
					Group(TraceEventId.AuditLoginGdrEvent, subclass, anyObject));
			}
			// Permissions itself gets only the Security category and no event groups.
			Add(OperationType.Permissions, OperationCategory.Security, OperationSubCategory.None, false);

			// Keys: opened through the Audit Database Object Management event (subclass 10 open,
			// 11 restore); a close is the completed statement the processor turns into OpenObject
			// 101 (master key) or 102 (symmetric key)
			Add(OperationType.OpenMasterKey, OperationCategory.Security, OperationSubCategory.None, false, Group(TraceEventId.AuditDatabaseObjectManagementEvent, 10, SqlObjectType.MasterKey));
			// Opening a master key and opening a symmetric key share the event class and subclass
			// 10; only the object type in the group differs.
			Add(OperationType.OpenSymmetricKey, OperationCategory.Security, OperationSubCategory.None, false, Group(TraceEventId.AuditDatabaseObjectManagementEvent, 10, SqlObjectType.ObfusKey));
			Add(OperationType.RestoreMasterKey, OperationCategory.Security, OperationSubCategory.None, false, Group(TraceEventId.AuditDatabaseObjectManagementEvent, 11, SqlObjectType.MasterKey));
			// Both close entries list every object type; only the subclass, 101 or 102, differs
			// between them.
			Add(OperationType.CloseMasterKey, OperationCategory.Security, OperationSubCategory.None, false, Group(TraceEventId.OpenObject, 101, anyObject));
			Add(OperationType.CloseSymmetricKey, OperationCategory.Security, OperationSubCategory.None, false, Group(TraceEventId.OpenObject, 102, anyObject));
			Add(OperationType.Revert, OperationCategory.Security, OperationSubCategory.None, false);

			// Sessions (subclass 1 nonpooled, 2 pooled) and the server and its traces
			Add(OperationType.AuditLogin, OperationCategory.Security, OperationSubCategory.None, true, Group(TraceEventId.AuditLogin, 1), Group(TraceEventId.AuditLogin, 2));
			// Like AuditLogin, two groups, one per subclass, each holding the single None object
			// type that Group fills in for an empty list.
			Add(OperationType.AuditLogout, OperationCategory.Security, OperationSubCategory.None, true, Group(TraceEventId.AuditLogout, 1), Group(TraceEventId.AuditLogout, 2));
			Add(OperationType.AuditLoginFailed, OperationCategory.Security, OperationSubCategory.None, true, Group(TraceEventId.AuditLoginFailed, 1), Group(TraceEventId.AuditLoginFailed, 2));
			// One operation spans all four subclasses of the same event class.
			Add(OperationType.AuditServerStartsAndStops, OperationCategory.Security, OperationSubCategory.None, true,
				Group(TraceEventId.AuditServerStartsAndStops, 1), Group(TraceEventId.AuditServerStartsAndStops, 2),
				Group(TraceEventId.AuditServerStartsAndStops, 3), Group(TraceEventId.AuditServerStartsAndStops, 4));
			// Subclass 0 with no object types, so the group holds only SqlObjectType.None.
			Add(OperationType.AuditServerAlterTraceEvent, OperationCategory.Security, OperationSubCategory.None, true, Group(TraceEventId.AuditServerAlterTraceEvent, 0));
			// TraceStarted and TraceClosed have no groups but pass the server flag, so they still
			// appear in ServerOperationTypes.
			Add(OperationType.TraceStarted, OperationCategory.Security, OperationSubCategory.None, true);
			Add(OperationType.TraceClosed, OperationCategory.Security, OperationSubCategory.None, true);

			// Backup and restore (subclass 1 backup, 2 restore, 3 log backup)
			Add(OperationType.Backup, OperationCategory.BackupRestore, OperationSubCategory.None, false,
				Group(TraceEventId.AuditBackupRestoreEvent, 1, anyObject), Group(TraceEventId.AuditBackupRestoreEvent, 3, anyObject));
			// Backup takes subclasses 1 and 3 of the backup/restore event and Restore takes
			// subclass 2, so log backups count under Backup.
			Add(OperationType.Restore, OperationCategory.BackupRestore, OperationSubCategory.None, false, Group(TraceEventId.AuditBackupRestoreEvent, 2, anyObject));

			// Commands
			Add(OperationType.Dbcc, OperationCategory.Execute, OperationSubCategory.None, false, Group(TraceEventId.AuditDBCCEvent, 0, anyObject));
			// Checkpoint and Reconfigure use subclasses of two different operation events; only
			// Reconfigure is a server operation.
			Add(OperationType.Checkpoint, OperationCategory.Execute, OperationSubCategory.None, false, Group(TraceEventId.AuditDatabaseOperationEvent, 1, anyObject));
			Add(OperationType.Reconfigure, OperationCategory.Execute, OperationSubCategory.None, true, Group(TraceEventId.AuditServerOperationEvent, 2, anyObject));

			// Errors
			Add(OperationType.ErrorAttention, OperationCategory.Error, OperationSubCategory.None, false, Group(TraceEventId.Attention, 0));
			Add(OperationType.Exception, OperationCategory.Error, OperationSubCategory.None, false, Group(TraceEventId.Exception, 0));
			Add(OperationType.UserErrorMessage, OperationCategory.Error, OperationSubCategory.None, false, Group(TraceEventId.UserErrorMessage, 0));
			Add(OperationType.BackgroundJobError, OperationCategory.Error, OperationSubCategory.None, false, Group(TraceEventId.BackgroundJobError, 0));
			// ErrorLog and EventLog are the only error entries flagged as server operations.
			Add(OperationType.ErrorLog, OperationCategory.Error, OperationSubCategory.None, true, Group(TraceEventId.ErrorLog, 0));
			Add(OperationType.EventLog, OperationCategory.Error, OperationSubCategory.None, true, Group(TraceEventId.EventLog, 0));
			// RaiseError has the Error category but no event groups.
			Add(OperationType.RaiseError, OperationCategory.Error, OperationSubCategory.None, false);

			// Warnings
			Add(OperationType.HashWarning, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.HashWarning, 0), Group(TraceEventId.HashWarning, 1));
			// Each of these warnings takes subclasses 1 and 2 of its own event class as two
			// separate groups.
			Add(OperationType.ExecutionWarnings, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.ExecutionWarnings, 1), Group(TraceEventId.ExecutionWarnings, 2));
			Add(OperationType.SortWarnings, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.SortWarnings, 1), Group(TraceEventId.SortWarnings, 2));
			Add(OperationType.ExchangeSpillEvent, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.ExchangeSpillEvent, 1), Group(TraceEventId.ExchangeSpillEvent, 2));
			Add(OperationType.MissingColumnStatistics, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.MissingColumnStatistics, 0));
			Add(OperationType.MissingJoinPredicate, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.MissingJoinPredicate, 0));
			Add(OperationType.BlockedProcessReport, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.BlockedProcessReport, 0));
			Add(OperationType.BitmapWarning, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.BitmapWarning, 0));
			Add(OperationType.DatabaseSuspectDataPage, OperationCategory.Warning, OperationSubCategory.None, false, Group(TraceEventId.DatabaseSuspectDataPage, 0));
			// The only warning flagged as a server operation.
			Add(OperationType.CpuThresholdExceeded, OperationCategory.Warning, OperationSubCategory.None, true, Group(TraceEventId.CpuThresholdExceeded, 0));

			// Statements of no category
			foreach (var operation in new[] { OperationType.Use, OperationType.SetOption, OperationType.BeginTransaction, OperationType.EndTransaction, OperationType.SaveTransaction, OperationType.AssemblyLoad, OperationType.FileReadStart, OperationType.FileReadEnd, OperationType.Other, OperationType.Undetermined })
			{
				// Category None gives these entries an empty category array in Add, so they join
				// no OperationTypePerCategory set. Subcategory None keeps them out of both
				// subcategory lookups. They still count in AllOperationTypes and the friendly
				// names.
				Add(operation, OperationCategory.None, OperationSubCategory.None, false);
			}

			// The HashSet drops repeats, so an operation with more than one entry appears once
			// here.
			AllOperationTypes = new HashSet<OperationType>(OperationMapList.Select(m => m.Operation));
			// The friendly name is the enum name passed through AddSpaceBetweenWords; ToDictionary
			// cannot meet a duplicate key, because it reads from the deduplicated set.
			OperationTypeFriendlyName = AllOperationTypes.ToDictionary(o => o, o => o.ToString().AddSpaceBetweenWords());
			OperationCategoryFriendlyName = Enum.GetValues(typeof(OperationCategory)).Cast<OperationCategory>().ToDictionary(c => c, c => c.ToString().AddSpaceBetweenWords());
			// An operation is included when any of its entries has the server flag set.
			ServerOperationTypes = new HashSet<OperationType>(OperationMapList.Where(m => m.IsServerOperation).Select(m => m.Operation));
			DatabaseOperationTypes = new HashSet<OperationType>(OperationMapList.Where(m => m.IsDatabaseOperation).Select(m => m.Operation));
			DatabaseOperationTypesBA = new HashSet<OperationType> { OperationType.Insert, OperationType.Update, OperationType.Delete };
			OperationTypePerCategory = new Dictionary<OperationCategory, HashSet<OperationType>>();
			// Enum.GetValues yields every declared category, but None is skipped, so
			// OperationTypePerCategory has no None key.
			foreach (OperationCategory category in Enum.GetValues(typeof(OperationCategory)))
			{
				if (category != OperationCategory.None)
				{
					// Categories is the array that Add or AddParsed passed, so an entry added with
					// category None, having an empty array, never matches any category.
					OperationTypePerCategory[category] = new HashSet<OperationType>(OperationMapList.Where(m => m.Categories.Contains(category)).Select(m => m.Operation));
				}
			}
			OperationTypePerSubCategory = new Dictionary<OperationSubCategory, HashSet<OperationType>>();
			foreach (OperationSubCategory subCategory in Enum.GetValues(typeof(OperationSubCategory)))
			{
				if (subCategory != OperationSubCategory.None)
				{
					// Every non-None subcategory gets a key even when no operation uses it,
					// holding an empty set in that case; indexing with None throws
					// KeyNotFoundException.
					OperationTypePerSubCategory[subCategory] = new HashSet<OperationType>(OperationMapList.Where(m => m.SubCategory == subCategory).Select(m => m.Operation));
				}
			}
			SubCategoryPerOperationType = new Dictionary<OperationType, OperationSubCategory>();
			// Entries are set through the indexer rather than Add, so if an operation had two
			// entries with different subcategories, the later one would win instead of throwing.
			foreach (var map in OperationMapList.Where(m => m.SubCategory != OperationSubCategory.None))
			{
				SubCategoryPerOperationType[map.Operation] = map.SubCategory;
			}

			// The ObjectType column of SQL Trace: the two characters of the sys.objects type code,
			// the first in the low byte
			TraceObjectTypeToObjectType = new Dictionary<int, SqlObjectType>
			{
				{ 8259, SqlObjectType.CheckConstraint },
				{ 8260, SqlObjectType.Default },
				{ 8262, SqlObjectType.ForeignKeyConstraint },
				{ 8272, SqlObjectType.StoredProcedure },
				{ 8274, SqlObjectType.Rule },
				{ 8275, SqlObjectType.SystemTable },
				{ 8276, SqlObjectType.TriggerServer },
				{ 8277, SqlObjectType.Table },
				{ 8278, SqlObjectType.View },
				{ 8280, SqlObjectType.ExtendedStoredProcedure },
				{ 16724, SqlObjectType.CLRTrigger },
				{ 16964, SqlObjectType.Database },
				{ 16975, SqlObjectType.Object },
				{ 17222, SqlObjectType.FullTextCatalog },
				{ 17232, SqlObjectType.CLRStoredProcedure },
				{ 17235, SqlObjectType.Schema },
				{ 17475, SqlObjectType.Credential },
				{ 17491, SqlObjectType.DDLEvent },
				{ 17741, SqlObjectType.ManagementEvent },
				{ 17747, SqlObjectType.SecurityEvent },
				{ 17749, SqlObjectType.UserEvent },
				{ 17985, SqlObjectType.CLRAggregateFunction },
				{ 17993, SqlObjectType.InlineTableValuedFunction },
				{ 18000, SqlObjectType.PartitionFunction },
				{ 18002, SqlObjectType.ReplicationFilterProcedure },
				{ 18004, SqlObjectType.TableValuedFunction },
				{ 18256, SqlObjectType.PlanGuide },
				{ 18259, SqlObjectType.ServerRole },
				{ 18263, SqlObjectType.MicrosoftWindowsGroup },
				{ 19265, SqlObjectType.AsymmetricKey },
				{ 19277, SqlObjectType.MasterKey },
				{ 19280, SqlObjectType.PrimaryKeyConstraint },
				{ 19283, SqlObjectType.ObfusKey },
				{ 19521, SqlObjectType.AsymmetricKeyLogin },
				{ 19523, SqlObjectType.CertificateLogin },
				{ 19538, SqlObjectType.Role },
				{ 19539, SqlObjectType.SQLLogin },
				{ 19543, SqlObjectType.WindowsLogin },
				{ 20034, SqlObjectType.RemoteServiceBinding },
				{ 20036, SqlObjectType.EventNotificationDatabase },
				{ 20037, SqlObjectType.EventNotification },
				{ 20038, SqlObjectType.ScalarFunction },
				{ 20047, SqlObjectType.EventNotificationObject },
				{ 20051, SqlObjectType.Synonym },
				{ 20307, SqlObjectType.Sequence },
				{ 20549, SqlObjectType.EndPoint },
				{ 20801, SqlObjectType.AdhocQueries },
				{ 20816, SqlObjectType.PreparedQueries },
				{ 20819, SqlObjectType.ServiceBrokerServiceQueue },
				{ 20821, SqlObjectType.UniqueConstraint },
				{ 21057, SqlObjectType.ApplicationRole },
				{ 21059, SqlObjectType.Certificate },
				{ 21075, SqlObjectType.Server },
				{ 21076, SqlObjectType.Trigger },
				{ 21313, SqlObjectType.Assembly },
				{ 21318, SqlObjectType.CLRScalarFunction },
				{ 21321, SqlObjectType.InlineScalarFunction },
				{ 21328, SqlObjectType.PartitionScheme },
				{ 21333, SqlObjectType.User },
				{ 21571, SqlObjectType.ServiceBrokerServiceContract },
				{ 21572, SqlObjectType.TriggerDatabase },
				{ 21574, SqlObjectType.CLRTableValuedFunction },
				{ 21577, SqlObjectType.InternalTable },
				{ 21581, SqlObjectType.ServiceBrokerMessageType },
				{ 21586, SqlObjectType.ServiceBrokerRoute },
				{ 21587, SqlObjectType.Statistics },
				{ 21825, SqlObjectType.User },
				{ 21827, SqlObjectType.User },
				{ 21831, SqlObjectType.User },
				{ 21843, SqlObjectType.User },
				{ 21847, SqlObjectType.User },
				{ 22099, SqlObjectType.ServiceBrokerService },
				{ 22601, SqlObjectType.Index },
				{ 22604, SqlObjectType.CertificateLogin },
				{ 22611, SqlObjectType.XMLSchema },
				{ 22868, SqlObjectType.Type },
			};

			// Keys use the default ordinal, case-sensitive comparer, so a code must be looked up
			// exactly as listed, without padding or a case change.
			SysObjectTypeToObjectType = new Dictionary<string, SqlObjectType>
			{
				{"AF", SqlObjectType.CLRAggregateFunction},
				{"C", SqlObjectType.CheckConstraint},
				{"D", SqlObjectType.Default},
				{"F", SqlObjectType.ForeignKeyConstraint},
				{"FN", SqlObjectType.ScalarFunction},
				{"FS", SqlObjectType.CLRScalarFunction},
				{"FT", SqlObjectType.CLRTableValuedFunction},
				{"IF", SqlObjectType.InlineTableValuedFunction},
				{"IT", SqlObjectType.InternalTable},
				{"P", SqlObjectType.StoredProcedure},
				{"PC", SqlObjectType.CLRStoredProcedure},
				{"PG", SqlObjectType.PlanGuide},
				{"PK", SqlObjectType.PrimaryKeyConstraint},
				{"R", SqlObjectType.Rule},
				{"RF", SqlObjectType.ReplicationFilterProcedure},
				{"S", SqlObjectType.SystemTable},
				{"SN", SqlObjectType.Synonym},
				{"SO", SqlObjectType.Sequence},
				{"SQ", SqlObjectType.ServiceBrokerServiceQueue},
				{"TA", SqlObjectType.CLRTrigger},
				{"TF", SqlObjectType.TableValuedFunction},
				{"TR", SqlObjectType.Trigger},
				{"U", SqlObjectType.Table},
				{"UQ", SqlObjectType.UniqueConstraint},
				{"V", SqlObjectType.View},
				{"X", SqlObjectType.ExtendedStoredProcedure},
			};
		}

		/// <summary>
		/// Wraps the single category in an array, or uses an empty array for
		/// OperationCategory.None, then appends one OperationMap; for example Add(Use, None, None,
		/// false) appends an entry with no categories and no groups.
		/// </summary>
		private static void Add(OperationType operation, OperationCategory category, OperationSubCategory subCategory, bool isServerOperation, params TraceEventGroup[] traceEventGroups)
		{
			OperationMapList.Add(new OperationMap(operation, category == OperationCategory.None ? new OperationCategory[0] : new[] { category }, subCategory, isServerOperation, traceEventGroups));
		}

		private static void AddParsed(OperationType operation, OperationCategory category)
		{
			// Every parsed operation gets the same five groups: ObjectAccessed subclass 1,
			// SqlStmtCompleted and SpStmtCompleted at subclass 0, and SqlTransaction subclasses 1
			// and 2. The subcategory is always None and the server flag false, and the extra
			// trailing true argument is passed only here.
			OperationMapList.Add(new OperationMap(operation, new[] { category }, OperationSubCategory.None, false, new[]
			{
				Group(TraceEventId.ObjectAccessed, 1),
				Group(TraceEventId.SqlStmtCompleted, 0),
				Group(TraceEventId.SpStmtCompleted, 0),
				Group(TraceEventId.SqlTransaction, 1),
				Group(TraceEventId.SqlTransaction, 2)
			}, true));
		}

		/// <summary>
		/// Adds up to three entries that share the category, the server flag and the object types.
		/// A slot given OperationType.None is skipped. Each remaining slot gets its Create, Alter
		/// or Drop subcategory and the matching ObjectCreated, ObjectAltered or ObjectDeleted group
		/// at subclass 1.
		/// </summary>
		private static void AddObject(OperationCategory category, bool isServerOperation, OperationType create, OperationType alter, OperationType drop, params SqlObjectType[] objectTypes)
		{
			if (create != OperationType.None)
			{
				Add(create, category, OperationSubCategory.Create, isServerOperation, Group(TraceEventId.ObjectCreated, 1, objectTypes));
			}
			if (alter != OperationType.None)
			{
				Add(alter, category, OperationSubCategory.Alter, isServerOperation, Group(TraceEventId.ObjectAltered, 1, objectTypes));
			}
			if (drop != OperationType.None)
			{
				Add(drop, category, OperationSubCategory.Drop, isServerOperation, Group(TraceEventId.ObjectDeleted, 1, objectTypes));
			}
		}

		/// <summary>
		/// An empty object list becomes a list holding only SqlObjectType.None; otherwise the given
		/// types are copied into a new list. For example Group(Attention, 0) yields [None], while
		/// Group(ObjectCreated, 1, Table) yields [Table].
		/// </summary>
		private static TraceEventGroup Group(TraceEventId traceEventClass, int traceEventSubclass, params SqlObjectType[] traceObjects)
		{
			return new TraceEventGroup
			{
				TraceEventClass = traceEventClass,
				TraceEventSubclass = traceEventSubclass,
				TraceObjects = new List<SqlObjectType>(traceObjects.Length == 0 ? new[] { SqlObjectType.None } : traceObjects)
			};
		}

		#endregion // Data
	}
}
