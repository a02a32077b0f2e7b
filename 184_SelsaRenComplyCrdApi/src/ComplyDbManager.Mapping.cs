/*
 * Maps the manager's entity sets onto SQL Server tables and views. Each Table call binds an
 * entity-set property to a SelsaRen-schema table name, and each following Column call binds one
 * entity property to a column name, a SqlDbType, an optional size and nullability flags. A shared
 * tableOrder counter gives each table an increasing defaultOrderBy value in the order the blocks
 * appear, so a block's position in the method is part of its mapping. Two read models, EventsView
 * and BeforeAfterChangesView, are built separately as View objects over the manager's connection,
 * transaction, connection string and context, and are configured through their Definition.
 */
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using System.Data;

namespace SelsaRen.Comply.Crd.Api
{
	public partial class ComplyDbManager : DatabaseManager<ComplyDbManager>
	{
		/// <summary>
		/// Overrides the base class hook and assigns only the two view properties directly; every
		/// table mapping goes through the Table and Column builders. Each table block follows the
		/// same pattern: Table(...).Set(...) first, then one Column(...).Set(...) per mapped
		/// property.
		/// </summary>
		protected override void InitializeEntitySets()
		{
			// Post-incremented at each Table call, so EncryptionKeys gets defaultOrderBy 0,
			// ComplyInstances 1, and so on up to BeforeAfterChanges at 24 across the 25 tables.
			// The two views do not consume a value. Inserting a new table block between two others
			// shifts the value of every table after it by one.
			var tableOrder = 0;

			// Passes notRenameable: false and maps no SurrogateId. In this method every table
			// passed notRenameable: true also maps a SurrogateId column, and no other table does.
			var encryptionKeys = Table(m => m.EncryptionKeys)
							.Set("SelsaRen.EncryptionKey", notRenameable: false, defaultOrderBy: tableOrder++);
			// Id is a UniqueIdentifier here, whereas the name lookup tables further down use Int
			// ids mapped with notNull: true.
			encryptionKeys.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			encryptionKeys.Column(p => p.Name).Set("Name", dataType: SqlDbType.NVarChar, notNull: false);
			encryptionKeys.Column(p => p.BelongTo).Set("BelongTo", dataType: SqlDbType.NVarChar, notNull: false);
			// Property Key maps to column EncryptionKey, the only mapping in this method where the
			// property and column names differ. Renaming the property therefore leaves the column
			// string unchanged.
			encryptionKeys.Column(p => p.Key).Set("EncryptionKey", dataType: SqlDbType.VarBinary, notNull: false);
			// RowTime, RowHash and RowVersion close every table block in this method with the same
			// types: DateTimeOffset, VarBinary of 32 bytes, and Timestamp.
			encryptionKeys.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			encryptionKeys.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			// SqlDbType.Timestamp is SQL Server's rowversion type, a binary value the server sets
			// itself on each insert and update.
			encryptionKeys.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Passes notRenameable and includeRowGuidColumn both as true. Only ComplyInstances,
			// DataSources and AlertReports pass includeRowGuidColumn: true, and AlertReports pairs
			// it with notRenameable: false.
			var complyInstances = Table(m => m.ComplyInstances)
							.Set("SelsaRen.ComplyInstance", notRenameable: true, defaultOrderBy: tableOrder++, includeRowGuidColumn: true);
			// SurrogateId and Id are both UniqueIdentifier columns; every notRenameable table in
			// this method maps this pair first.
			complyInstances.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			complyInstances.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			complyInstances.Column(p => p.ServerName).Set("ServerName", dataType: SqlDbType.NVarChar, notNull: false);
			complyInstances.Column(p => p.IsCentralInstance).Set("IsCentralInstance", dataType: SqlDbType.Bit, notNull: false);
			complyInstances.Column(p => p.IsCluster).Set("IsCluster", dataType: SqlDbType.Bit, notNull: false);
			complyInstances.Column(p => p.ClusterName).Set("ClusterName", dataType: SqlDbType.NVarChar, size: 256, notNull: false);
			// The column string is spelled EncryptionKeyID with a capital D, unlike
			// DefaultEncryptionKeyId in CentralRepositories. The string passed to Set, not the
			// property name, is what names the column. Its UniqueIdentifier type matches
			// EncryptionKeys.Id.
			complyInstances.Column(p => p.EncryptionKeyID).Set("EncryptionKeyID", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			// Size -1 is SqlClient's marker for the MAX length of variable-length types, as
			// opposed to fixed sizes such as 256 on ClusterName.
			complyInstances.Column(p => p.Data).Set("Data", dataType: SqlDbType.VarBinary, size: -1, notNull: false);
			// A Bit Deleted column appears only on ComplyInstances, DataSources, ReportDefinitions
			// and AlertReports.
			complyInstances.Column(p => p.Deleted).Set("Deleted", dataType: SqlDbType.Bit, notNull: false);
			complyInstances.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			complyInstances.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			complyInstances.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// First of the name lookup tables: ApplicationNames, ClientHostNames, DatabaseNames,
			// LoginNames, LoginSids, ObjectNames, SchemaNames, ServerNames, UserNames, and later
			// ColumnNames. Each maps an Int Id with notNull: true, one value column, and the
			// RowTime, RowHash and RowVersion trio.
			var applicationNames = Table(m => m.ApplicationNames)
							.Set("SelsaRen.ApplicationName", notRenameable: false, defaultOrderBy: tableOrder++);
			// This Int Id has the same type as the ApplicationNameId columns of Events and
			// BeforeAfterEvents mapped further down.
			applicationNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			// The value width is 100 characters here; ObjectNames, SchemaNames, ServerNames,
			// UserNames and ColumnNames use 200 instead.
			applicationNames.Column(p => p.ApplicationName).Set("ApplicationName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			applicationNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			applicationNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			applicationNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Same shape as ApplicationNames. Its Int Id matches the type of ClientHostNameId in
			// Events and BeforeAfterEvents.
			var clientHostNames = Table(m => m.ClientHostNames)
							.Set("SelsaRen.ClientHostName", notRenameable: false, defaultOrderBy: tableOrder++);
			clientHostNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			clientHostNames.Column(p => p.ClientHostName).Set("ClientHostName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			clientHostNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			clientHostNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			clientHostNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Same shape as ApplicationNames, with a 100-character value. Its Int Id matches the
			// type of DatabaseNameId in Events and BeforeAfterEvents, which sits beside a separate
			// plain DatabaseId column in Events.
			var databaseNames = Table(m => m.DatabaseNames)
							.Set("SelsaRen.DatabaseName", notRenameable: false, defaultOrderBy: tableOrder++);
			databaseNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			databaseNames.Column(p => p.DatabaseName).Set("DatabaseName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			databaseNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			databaseNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			databaseNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Same shape as ApplicationNames. Its Int Id matches the type of LoginNameId in Events
			// and BeforeAfterEvents.
			var loginNames = Table(m => m.LoginNames)
							.Set("SelsaRen.LoginName", notRenameable: false, defaultOrderBy: tableOrder++);
			loginNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			loginNames.Column(p => p.LoginName).Set("LoginName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			loginNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			loginNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			loginNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Unlike the other lookup tables, its value column is binary: LoginSid is VarBinary of
			// 85 bytes rather than NVarChar.
			var loginSids = Table(m => m.LoginSids)
							.Set("SelsaRen.LoginSid", notRenameable: false, defaultOrderBy: tableOrder++);
			loginSids.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			loginSids.Column(p => p.LoginSid).Set("LoginSid", dataType: SqlDbType.VarBinary, size: 85, notNull: false);
			loginSids.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			loginSids.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			loginSids.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// The value column is widened to 200 characters. Its Int Id has the type of
			// ObjectNameId in Events, AccessedObjects and BeforeAfterEvents.
			var objectNames = Table(m => m.ObjectNames)
							.Set("SelsaRen.ObjectName", notRenameable: false, defaultOrderBy: tableOrder++);
			objectNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			objectNames.Column(p => p.ObjectName).Set("ObjectName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			objectNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			objectNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			objectNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// The value column is 200 characters. Its Int Id has the type of SchemaNameId in
			// Events, AccessedObjects and BeforeAfterEvents.
			var schemaNames = Table(m => m.SchemaNames)
							.Set("SelsaRen.SchemaName", notRenameable: false, defaultOrderBy: tableOrder++);
			schemaNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			schemaNames.Column(p => p.SchemaName).Set("SchemaName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			schemaNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			schemaNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			schemaNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Its Int Id has the type of ServerNameId in Events and BeforeAfterEvents.
			// ComplyInstances, Packages and SystemEvents instead keep ServerName as text.
			var serverNames = Table(m => m.ServerNames)
							.Set("SelsaRen.ServerName", notRenameable: false, defaultOrderBy: tableOrder++);
			serverNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			serverNames.Column(p => p.ServerName).Set("ServerName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			serverNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			serverNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			serverNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// UserOptions, ReportDefinitions and ExportedReports do not hold an Int reference to
			// this table; they keep UserName as NVarChar(200) text.
			var userNames = Table(m => m.UserNames)
							.Set("SelsaRen.UserName", notRenameable: false, defaultOrderBy: tableOrder++);
			userNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			userNames.Column(p => p.UserName).Set("UserName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			userNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			userNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			userNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Holds a GUID EventId, the type of Events.Id, plus Int SchemaNameId and ObjectNameId,
			// the type of the lookup table ids.
			var accessedObjects = Table(m => m.AccessedObjects)
							.Set("SelsaRen.AccessedObject", notRenameable: false, defaultOrderBy: tableOrder++);
			accessedObjects.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			accessedObjects.Column(p => p.EventId).Set("EventId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			// Only SchemaNameId carries canBeNull: true in this table; ObjectNameId leaves that
			// flag at Set's default.
			accessedObjects.Column(p => p.SchemaNameId).Set("SchemaNameId", dataType: SqlDbType.Int, notNull: false, canBeNull: true);
			accessedObjects.Column(p => p.ObjectNameId).Set("ObjectNameId", dataType: SqlDbType.Int, notNull: false);
			accessedObjects.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			accessedObjects.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			accessedObjects.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// A notRenameable table keyed by SurrogateId and Id. It holds an event count, three
			// DateTimeOffset times, an Int Status and a hash column.
			var packages = Table(m => m.Packages)
							.Set("SelsaRen.Package", notRenameable: true, defaultOrderBy: tableOrder++);
			packages.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			packages.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			packages.Column(p => p.ComplyInstanceName).Set("ComplyInstanceName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			packages.Column(p => p.ServerName).Set("ServerName", dataType: SqlDbType.NVarChar, size: 256, notNull: false);
			// NoOfEvents is BigInt, so the count is held as a 64-bit value.
			packages.Column(p => p.NoOfEvents).Set("NoOfEvents", dataType: SqlDbType.BigInt, notNull: false);
			packages.Column(p => p.CreateTime).Set("CreateTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			packages.Column(p => p.StartTime).Set("StartTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			packages.Column(p => p.EndTime).Set("EndTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			packages.Column(p => p.Status).Set("Status", dataType: SqlDbType.Int, notNull: false);
			// ReferencingEventsHash has the same 32-byte VarBinary width as every RowHash column.
			packages.Column(p => p.ReferencingEventsHash).Set("ReferencingEventsHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			packages.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			packages.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			packages.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Unlike every other table, this Set call is positional: false, tableOrder++ and false
			// bind by parameter position, so it depends on the order of Set's parameters while the
			// others bind by name. The counter still advances, giving Events the value 13.
			var events = Table(m => m.Events)
							.Set("SelsaRen.Event", false, tableOrder++, false);
			events.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			events.Column(p => p.PackageId).Set("PackageId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			// ServerNameId and the other lookup ids below pass only canBeNull: true, leaving
			// notNull at Set's default. StartTime, Duration, TextData, Operation and
			// AccessedObjectsList pass notNull: false and canBeNull: true together, so the two
			// flags are set independently.
			events.Column(p => p.ServerNameId).Set("ServerNameId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.StartTime).Set("StartTime", dataType: SqlDbType.DateTimeOffset, notNull: false, canBeNull: true);
			events.Column(p => p.Duration).Set("Duration", dataType: SqlDbType.Int, notNull: false, canBeNull: true);
			events.Column(p => p.ApplicationNameId).Set("ApplicationNameId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.ClientHostNameId).Set("ClientHostNameId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.LoginNameId).Set("LoginNameId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.DatabaseNameId).Set("DatabaseNameId", dataType: SqlDbType.Int, canBeNull: true);
			// DatabaseId and ObjectId are plain Int values without the Name infix, held beside the
			// DatabaseNameId and ObjectNameId lookup ids.
			events.Column(p => p.DatabaseId).Set("DatabaseId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.Success).Set("Success", dataType: SqlDbType.Bit, canBeNull: true);
			events.Column(p => p.ObjectId).Set("ObjectId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.SchemaNameId).Set("SchemaNameId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.ObjectNameId).Set("ObjectNameId", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.TransactionId).Set("TransactionId", dataType: SqlDbType.BigInt, canBeNull: true);
			// TextData and AccessedObjectsList are NVarChar with size -1, the MAX marker, so
			// neither has a fixed character limit.
			events.Column(p => p.TextData).Set("TextData", dataType: SqlDbType.NVarChar, size: -1, notNull: false, canBeNull: true);
			events.Column(p => p.Operation).Set("Operation", dataType: SqlDbType.Int, notNull: false, canBeNull: true);
			events.Column(p => p.AccessedObjectsList).Set("AccessedObjectsList", dataType: SqlDbType.NVarChar, size: -1, notNull: false, canBeNull: true);
			events.Column(p => p.Error).Set("Error", dataType: SqlDbType.Int, canBeNull: true);
			events.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			events.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			events.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Counter value 14, the last table before the two views.
			var centralRepositories = Table(m => m.CentralRepositories)
							.Set("SelsaRen.CentralRepository", notRenameable: true, defaultOrderBy: tableOrder++);
			centralRepositories.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			centralRepositories.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			centralRepositories.Column(p => p.Name).Set("Name", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			// Version and PreviousVersion are VarChar(20), a non-Unicode type, unlike the NVarChar
			// name columns.
			centralRepositories.Column(p => p.Version).Set("Version", dataType: SqlDbType.VarChar, size: 20, notNull: false);
			centralRepositories.Column(p => p.PreviousVersion).Set("PreviousVersion", dataType: SqlDbType.VarChar, size: 20, notNull: false);
			// DefaultEncryptionKeyId and EvidenceLockerEncryptionKeyId are both UniqueIdentifier,
			// the type of EncryptionKeys.Id.
			centralRepositories.Column(p => p.DefaultEncryptionKeyId).Set("DefaultEncryptionKeyId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			centralRepositories.Column(p => p.EvidenceLockerEncryptionKeyId).Set("EvidenceLockerEncryptionKeyId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			centralRepositories.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			centralRepositories.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			centralRepositories.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Views are not registered through Table. Each is a View<T> constructed with the
			// manager's Connection, Transaction, ConnectionString, its SelsaRen name and
			// ManagerContext, stored in a property, and mapped through its Definition. They take
			// no tableOrder value, so DataSources follows CentralRepositories at 15.
			EventsView = new View<EventView>(Connection, Transaction, ConnectionString, "SelsaRen.EventView", ManagerContext);
			EventsView.Definition.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			// EventsView maps RowVersion but neither RowTime nor RowHash.
			EventsView.Definition.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);
			// Where the Events table holds Int lookup ids, the view definition declares NVarChar
			// text columns instead: ServerName, ApplicationName, ClientHostName, LoginName,
			// DatabaseName, SchemaName and ObjectName.
			EventsView.Definition.Column(p => p.ServerName).Set("ServerName", dataType: SqlDbType.NVarChar, size: 256, notNull: false);
			EventsView.Definition.Column(p => p.StartTime).Set("StartTime", dataType: SqlDbType.DateTimeOffset, notNull: false, canBeNull: true);
			EventsView.Definition.Column(p => p.Duration).Set("Duration", dataType: SqlDbType.Int, notNull: false, canBeNull: true);
			EventsView.Definition.Column(p => p.ApplicationName).Set("ApplicationName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			EventsView.Definition.Column(p => p.ClientHostName).Set("ClientHostName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			EventsView.Definition.Column(p => p.LoginName).Set("LoginName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			EventsView.Definition.Column(p => p.DatabaseName).Set("DatabaseName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			EventsView.Definition.Column(p => p.DatabaseId).Set("DatabaseId", dataType: SqlDbType.Int, canBeNull: true);
			EventsView.Definition.Column(p => p.Success).Set("Success", dataType: SqlDbType.Bit, canBeNull: true);
			EventsView.Definition.Column(p => p.ObjectId).Set("ObjectId", dataType: SqlDbType.Int, canBeNull: true);
			EventsView.Definition.Column(p => p.SchemaName).Set("SchemaName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			EventsView.Definition.Column(p => p.ObjectName).Set("ObjectName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			EventsView.Definition.Column(p => p.TransactionId).Set("TransactionId", dataType: SqlDbType.BigInt, canBeNull: true);
			EventsView.Definition.Column(p => p.TextData).Set("TextData", dataType: SqlDbType.NVarChar, size: -1, notNull: false, canBeNull: true);
			EventsView.Definition.Column(p => p.Operation).Set("Operation", dataType: SqlDbType.Int, notNull: false, canBeNull: true);
			EventsView.Definition.Column(p => p.AccessedObjectsList).Set("AccessedObjectsList", dataType: SqlDbType.NVarChar, size: -1, notNull: false, canBeNull: true);
			EventsView.Definition.Column(p => p.Error).Set("Error", dataType: SqlDbType.Int, notNull: false, canBeNull: true);
			// EventTypeId, IsInternalEvent and RowNumber have no counterpart among the Events
			// columns mapped above. EventTypeId shares its name and Int type with
			// SystemEvents.EventTypeId, and RowNumber is BigInt.
			EventsView.Definition.Column(p => p.EventTypeId).Set("EventTypeId", dataType: SqlDbType.Int, notNull: false);
			EventsView.Definition.Column(p => p.IsInternalEvent).Set("IsInternalEvent", dataType: SqlDbType.Bit, notNull: false);
			EventsView.Definition.Column(p => p.RowNumber).Set("RowNumber", dataType: SqlDbType.BigInt, notNull: false);

			// Declares ColumnName as NVarChar(200), the width of ColumnNames.ColumnName, where the
			// BeforeAfterChanges table holds an Int ColumnNameId. It maps none of RowTime, RowHash
			// or RowVersion.
			BeforeAfterChangesView = new View<BeforeAfterChangeView>(Connection, Transaction, ConnectionString, "SelsaRen.BeforeAfterChangeView", ManagerContext);
			BeforeAfterChangesView.Definition.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			BeforeAfterChangesView.Definition.Column(p => p.BeforeAfterEventId).Set("BeforeAfterEventId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			BeforeAfterChangesView.Definition.Column(p => p.RowId).Set("RowId", dataType: SqlDbType.Int, notNull: false);
			BeforeAfterChangesView.Definition.Column(p => p.ColumnName).Set("ColumnName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			// BeforeValue and AfterValue pass canBeNull: true in the view, whereas the table
			// mapping further down passes only notNull: false for them.
			BeforeAfterChangesView.Definition.Column(p => p.BeforeValue).Set("BeforeValue", dataType: SqlDbType.NVarChar, size: -1, notNull: false, canBeNull: true);
			BeforeAfterChangesView.Definition.Column(p => p.AfterValue).Set("AfterValue", dataType: SqlDbType.NVarChar, size: -1, notNull: false, canBeNull: true);

			// Counter value 15. Like ComplyInstances, it is notRenameable and passes
			// includeRowGuidColumn.
			var dataSources = Table(m => m.DataSources)
							.Set("SelsaRen.DataSource", notRenameable: true, defaultOrderBy: tableOrder++, includeRowGuidColumn: true);
			dataSources.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			dataSources.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			// Name uses size -1 here, while other Name columns such as CentralRepositories.Name
			// are capped at 200.
			dataSources.Column(p => p.Name).Set("Name", dataType: SqlDbType.NVarChar, size: -1, notNull: false);
			dataSources.Column(p => p.Data).Set("Data", dataType: SqlDbType.VarBinary, size: -1, notNull: false);
			dataSources.Column(p => p.Deleted).Set("Deleted", dataType: SqlDbType.Bit, notNull: false);
			dataSources.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			dataSources.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			dataSources.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Keyed by SurrogateId and Id like the other notRenameable tables. UserName is free
			// text and Data is VarBinary with size -1.
			var userOptions = Table(m => m.UserOptions)
							.Set("SelsaRen.UserOptions", notRenameable: true, defaultOrderBy: tableOrder++);
			userOptions.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			userOptions.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			userOptions.Column(p => p.UserName).Set("UserName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			userOptions.Column(p => p.Data).Set("Data", dataType: SqlDbType.VarBinary, size: -1, notNull: false);
			userOptions.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			userOptions.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			userOptions.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// DefinitionData is the only column in this table with canBeNull: true.
			var reportDefinitions = Table(m => m.ReportDefinitions)
							.Set("SelsaRen.ReportDefinition", notRenameable: true, defaultOrderBy: tableOrder++);
			reportDefinitions.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			reportDefinitions.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			reportDefinitions.Column(p => p.UserName).Set("UserName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			reportDefinitions.Column(p => p.DefinitionName).Set("DefinitionName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			reportDefinitions.Column(p => p.DefinitionData).Set("DefinitionData", dataType: SqlDbType.VarBinary, size: -1, notNull: false, canBeNull: true);
			reportDefinitions.Column(p => p.Deleted).Set("Deleted", dataType: SqlDbType.Bit, notNull: false);
			reportDefinitions.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			reportDefinitions.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			reportDefinitions.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// RequestedDate and ExportedDate use SqlDbType.DateTime, which stores no UTC offset,
			// unlike the DateTimeOffset columns elsewhere. Only ExportedDate passes canBeNull:
			// true.
			var exportedReports = Table(m => m.ExportedReports)
							.Set("SelsaRen.ExportedReport", notRenameable: true, defaultOrderBy: tableOrder++);
			exportedReports.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			exportedReports.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			exportedReports.Column(p => p.UserName).Set("UserName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			exportedReports.Column(p => p.RequestedDate).Set("RequestedDate", dataType: SqlDbType.DateTime, notNull: false);
			exportedReports.Column(p => p.ExportingStatusId).Set("ExportingStatusId", dataType: SqlDbType.Int, notNull: false);
			exportedReports.Column(p => p.ExportedDate).Set("ExportedDate", dataType: SqlDbType.DateTime, notNull: false, canBeNull: true);
			exportedReports.Column(p => p.IsCustom).Set("IsCustom", dataType: SqlDbType.Bit, notNull: false);
			exportedReports.Column(p => p.ReportType).Set("ReportType", dataType: SqlDbType.Int, notNull: false);
			exportedReports.Column(p => p.ReportName).Set("ReportName", dataType: SqlDbType.NVarChar, size: 200, notNull: false);
			// FileFormat is VarChar(20) and DocumentFilename is NVarChar(300). DocumentData below
			// is VarBinary with size -1 and passes canBeNull: true.
			exportedReports.Column(p => p.FileFormat).Set("FileFormat", dataType: SqlDbType.VarChar, size: 20, notNull: false);
			exportedReports.Column(p => p.DocumentFilename).Set("DocumentFilename", dataType: SqlDbType.NVarChar, size: 300, notNull: false);
			exportedReports.Column(p => p.DocumentData).Set("DocumentData", dataType: SqlDbType.VarBinary, size: -1, notNull: false, canBeNull: true);
			exportedReports.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			exportedReports.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			exportedReports.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Data is NVarChar with size -1 here, while ComplyInstances, DataSources and
			// UserOptions hold Data as VarBinary.
			var systemSettings = Table(m => m.SystemSettings)
							.Set("SelsaRen.SystemSettings", notRenameable: true, defaultOrderBy: tableOrder++);
			systemSettings.Column(p => p.SurrogateId).Set("SurrogateId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			systemSettings.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			systemSettings.Column(p => p.Data).Set("Data", dataType: SqlDbType.NVarChar, size: -1, notNull: false);
			systemSettings.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			systemSettings.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			systemSettings.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// The table name is plural, SelsaRen.AlertReports. It passes includeRowGuidColumn:
			// true with notRenameable: false and maps no SurrogateId.
			var alertReports = Table(m => m.AlertReports)
							.Set("SelsaRen.AlertReports", notRenameable: false, defaultOrderBy: tableOrder++, includeRowGuidColumn: true);
			alertReports.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			alertReports.Column(p => p.AlertName).Set("AlertName", dataType: SqlDbType.NVarChar, size: 100, notNull: false);
			alertReports.Column(p => p.Severity).Set("Severity", dataType: SqlDbType.Int, notNull: false);
			alertReports.Column(p => p.TriggeredOn).Set("TriggeredOn", dataType: SqlDbType.DateTimeOffset, notNull: false);
			// ComplyInstanceName is 1000 characters here, against 200 on
			// Packages.ComplyInstanceName.
			alertReports.Column(p => p.ComplyInstanceName).Set("ComplyInstanceName", dataType: SqlDbType.NVarChar, size: 1000, notNull: false);
			alertReports.Column(p => p.Summary).Set("Summary", dataType: SqlDbType.NVarChar, size: -1, notNull: false);
			alertReports.Column(p => p.UserTitle).Set("UserTitle", dataType: SqlDbType.NVarChar, size: 1000, notNull: false);
			alertReports.Column(p => p.UserSummary).Set("UserSummary", dataType: SqlDbType.NVarChar, size: -1, notNull: false);
			// AlertId and EventId are both UniqueIdentifier; EventId has the type of Events.Id.
			alertReports.Column(p => p.AlertId).Set("AlertId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			alertReports.Column(p => p.EventId).Set("EventId", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			alertReports.Column(p => p.Deleted).Set("Deleted", dataType: SqlDbType.Bit, notNull: false);
			alertReports.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			alertReports.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			alertReports.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Holds ServerName as NVarChar(256) text rather than an Int ServerNameId. Every column
			// passes notNull: false with no canBeNull flag.
			var systemEvents = Table(m => m.SystemEvents)
							.Set("SelsaRen.SystemEvent", notRenameable: false, defaultOrderBy: tableOrder++);
			systemEvents.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: false);
			systemEvents.Column(p => p.StartTime).Set("StartTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			systemEvents.Column(p => p.EventTypeId).Set("EventTypeId", dataType: SqlDbType.Int, notNull: false);
			systemEvents.Column(p => p.ServerName).Set("ServerName", dataType: SqlDbType.NVarChar, size: 256, notNull: false);
			systemEvents.Column(p => p.TextData).Set("TextData", dataType: SqlDbType.NVarChar, size: -1, notNull: false);
			systemEvents.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			systemEvents.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			systemEvents.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// The only lookup table whose value column also passes notNull: true. Its Int Id has
			// the type of BeforeAfterChanges.ColumnNameId.
			var columnNames = Table(m => m.ColumnNames)
							.Set("SelsaRen.ColumnName", notRenameable: false, defaultOrderBy: tableOrder++);
			columnNames.Column(p => p.Id).Set("Id", dataType: SqlDbType.Int, notNull: true);
			columnNames.Column(p => p.ColumnName).Set("ColumnName", dataType: SqlDbType.NVarChar, size: 200, notNull: true);
			columnNames.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			columnNames.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			columnNames.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// Uses Int lookup ids like Events but passes none of them canBeNull: true. Id and
			// Operation are the only columns here with notNull: true.
			var beforeAfterEvents = Table(m => m.BeforeAfterEvents)
							.Set("SelsaRen.BeforeAfterEvent", notRenameable: false, defaultOrderBy: tableOrder++);
			beforeAfterEvents.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: true);
			beforeAfterEvents.Column(p => p.ServerNameId).Set("ServerNameId", dataType: SqlDbType.Int, notNull: false);
			beforeAfterEvents.Column(p => p.StartTime).Set("StartTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			beforeAfterEvents.Column(p => p.ApplicationNameId).Set("ApplicationNameId", dataType: SqlDbType.Int, notNull: false);
			beforeAfterEvents.Column(p => p.ClientHostNameId).Set("ClientHostNameId", dataType: SqlDbType.Int, notNull: false);
			beforeAfterEvents.Column(p => p.LoginNameId).Set("LoginNameId", dataType: SqlDbType.Int, notNull: false);
			beforeAfterEvents.Column(p => p.DatabaseNameId).Set("DatabaseNameId", dataType: SqlDbType.Int, notNull: false);
			beforeAfterEvents.Column(p => p.SchemaNameId).Set("SchemaNameId", dataType: SqlDbType.Int, notNull: false);
			beforeAfterEvents.Column(p => p.ObjectNameId).Set("ObjectNameId", dataType: SqlDbType.Int, notNull: false);
			beforeAfterEvents.Column(p => p.TransactionId).Set("TransactionId", dataType: SqlDbType.BigInt, notNull: false);
			beforeAfterEvents.Column(p => p.Operation).Set("Operation", dataType: SqlDbType.Int, notNull: true);
			beforeAfterEvents.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			beforeAfterEvents.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			beforeAfterEvents.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);

			// The last table, with counter value 24, so a table appended below would receive 25.
			// Id, BeforeAfterEventId, RowId and ColumnNameId pass notNull: true.
			// BeforeAfterEventId has the type of BeforeAfterEvents.Id and ColumnNameId the type of
			// ColumnNames.Id.
			var beforeAfterChanges = Table(m => m.BeforeAfterChanges)
							.Set("SelsaRen.BeforeAfterChange", notRenameable: false, defaultOrderBy: tableOrder++);
			beforeAfterChanges.Column(p => p.Id).Set("Id", dataType: SqlDbType.UniqueIdentifier, notNull: true);
			beforeAfterChanges.Column(p => p.BeforeAfterEventId).Set("BeforeAfterEventId", dataType: SqlDbType.UniqueIdentifier, notNull: true);
			beforeAfterChanges.Column(p => p.RowId).Set("RowId", dataType: SqlDbType.Int, notNull: true);
			beforeAfterChanges.Column(p => p.ColumnNameId).Set("ColumnNameId", dataType: SqlDbType.Int, notNull: true);
			// BeforeValue and AfterValue are NVarChar with size -1, the MAX marker.
			beforeAfterChanges.Column(p => p.BeforeValue).Set("BeforeValue", dataType: SqlDbType.NVarChar, size: -1, notNull: false);
			beforeAfterChanges.Column(p => p.AfterValue).Set("AfterValue", dataType: SqlDbType.NVarChar, size: -1, notNull: false);
			beforeAfterChanges.Column(p => p.RowTime).Set("RowTime", dataType: SqlDbType.DateTimeOffset, notNull: false);
			beforeAfterChanges.Column(p => p.RowHash).Set("RowHash", dataType: SqlDbType.VarBinary, size: 32, notNull: false);
			beforeAfterChanges.Column(p => p.RowVersion).Set("RowVersion", dataType: SqlDbType.Timestamp, notNull: false);
		}
	}
}
