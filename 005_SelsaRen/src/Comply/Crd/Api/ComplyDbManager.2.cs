/*
 * Maps the manager's entity sets and two views onto database tables, all from one initialization
 * method. Each table block binds a set to a table name and flags, then lists property-to-column
 * pairs with SQL type, size and nullability through a chained Column/Set call. A local counter
 * gives every table a sequential verId in declaration order, so the order of the blocks is itself
 * part of the mapping. Eight lookup tables share one shape of an Int Id plus a text column, and
 * the Events and BeforeAfter tables carry Int columns whose names end in NameId. The two views map
 * text name columns in place of those Id columns.
 */
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Types;
using System.Data;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Crd.Api
{
    /// <summary>
    /// Wrapper for Audit ComplyDbManager classes
    /// </summary>
    public partial class ComplyDbManager : DatabaseManager<ComplyDbManager>
    {
        /// <summary>
        /// Overrides the base manager's entity-set hook and configures 21 tables and 2 views by
        /// side effect on the set properties and the two view properties; nothing is returned.
        /// Every table block ends with the same three columns: RowTime as DateTimeOffset, RowHash
        /// as VarBinary fixed at 32 bytes, and RowVersion as Timestamp, the SQL Server rowversion
        /// type. All are non-nullable. The views do not follow that tail.
        /// </summary>
        protected override void InitializeEntitySets()
        {
            // Every table block reads this with post-increment, so EncryptionKeys gets verId 0,
            // ComplyInstances 1, the lookup tables 2 to 9, Packages 10, Events 11,
            // CentralRepositories 12, and so on up to BeforeAfterChanges at 20. The views take no
            // verId and leave the counter unchanged. Inserting or reordering a table block shifts
            // the verId of every table after it.
            var formatCounter = 0;

            //Comply Entities
            EncryptionKeys
            .Set("SelsaRen.EncryptionKey"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Name)
            .Set("Name", SqlDbType.NVarChar, isNullable: false)
            .Column(p => p.BelongTo)
            .Set("BelongTo", SqlDbType.NVarChar, isNullable: false)
            .Column(p => p.Key)
            .Set("EncryptionKey", SqlDbType.VarBinary, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Every set marked isLogged: true in this method declares a SurrogateId column
            // alongside Id, and no set marked false does. The four sets marked
            // isUsedByReplication: true are ComplyInstances, DataSources, AlertReports and
            // ReportDefinitions, and they are exactly the four that declare a Deleted bit.
            // EncryptionKeyID has the same UniqueIdentifier type as EncryptionKeys.Id. Data uses
            // size -1, the ADO.NET convention for a MAX-length column.
            ComplyInstances
            .Set("SelsaRen.ComplyInstance"
            , isLogged: true
            , verId: formatCounter++
            , isUsedByReplication: true
            , versionDependent: 2014000000
            )
            .Column(p => p.SurrogateId)
            .Set("SurrogateId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.ServerName)
            .Set("ServerName", SqlDbType.NVarChar, isNullable: false)
            .Column(p => p.IsCentralInstance)
            .Set("IsCentralInstance", SqlDbType.Bit, isNullable: false)
            .Column(p => p.IsCluster)
            .Set("IsCluster", SqlDbType.Bit, isNullable: false)
            .Column(p => p.ClusterName)
            .Set("ClusterName", SqlDbType.NVarChar, 256, isNullable: false)
            .Column(p => p.EncryptionKeyID)
            .Set("EncryptionKeyID", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Data)
            .Set("Data", SqlDbType.VarBinary, size: -1, isNullable: false)
            .Column(p => p.Deleted)
            .Set("Deleted", SqlDbType.Bit, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // First of eight lookup tables built on one template: an Int Id declared nullable, one
            // non-nullable NVarChar text column, then the common row tail. Only the table name,
            // the text column and its length change between them. Here the length is 200.
            ApplicationNames
            .Set("SelsaRen.ApplicationName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.ApplicationName)
            .Set("ApplicationName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Same lookup template as ApplicationNames; the text column is 200 characters.
            ClientHostNames
            .Set("SelsaRen.ClientHostName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.ClientHostName)
            .Set("ClientHostName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Same lookup template; DatabaseName is limited to 100 characters, half the width of
            // most of the other lookup texts.
            DatabaseNames
            .Set("SelsaRen.DatabaseName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.DatabaseName)
            .Set("DatabaseName", SqlDbType.NVarChar, 100, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Same lookup template; LoginName is limited to 100 characters.
            LoginNames
            .Set("SelsaRen.LoginName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.LoginName)
            .Set("LoginName", SqlDbType.NVarChar, 100, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Same lookup template; ObjectName is the widest lookup text at 512 characters, and
            // the EventsView ObjectName column uses the same width.
            ObjectNames
            .Set("SelsaRen.ObjectName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.ObjectName)
            .Set("ObjectName", SqlDbType.NVarChar, 512, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Same lookup template; ColumnNames is the text side of the Int ColumnNameId used by
            // BeforeAfterChanges and of the ColumnName column in BeforeAfterChangesView.
            ColumnNames
            .Set("SelsaRen.ColumnName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.ColumnName)
            .Set("ColumnName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Same lookup template; SchemaName is 200 characters, matching the SchemaName width in
            // EventsView.
            SchemaNames
            .Set("SelsaRen.SchemaName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.SchemaName)
            .Set("SchemaName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Last lookup table and last verId before Packages (9). ServerName here is 200
            // characters, while the ComplyInstances, Packages and SystemEvents text columns named
            // ServerName use 256.
            ServerNames
            .Set("SelsaRen.ServerName"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.Int, isNullable: true)
            .Column(p => p.ServerName)
            .Set("ServerName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Packages is logged and so carries SurrogateId. Events.PackageId has the same
            // UniqueIdentifier type as Packages.Id. ReferencingEventsHash is VarBinary of 32
            // bytes, the same width as RowHash. NoOfEvents is BigInt and Status is a plain Int.
            // All columns are non-nullable.
            Packages
            .Set("SelsaRen.Package"
            , isLogged: true
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.SurrogateId)
            .Set("SurrogateId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.ComplyInstanceName)
            .Set("ComplyInstanceName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.ServerName)
            .Set("ServerName", SqlDbType.NVarChar, 256, isNullable: false)
            .Column(p => p.NoOfEvents)
            .Set("NoOfEvents", SqlDbType.BigInt, isNullable: false)
            .Column(p => p.CreateTime)
            .Set("CreateTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.StartTime)
            .Set("StartTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.EndTime)
            .Set("EndTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.Status)
            .Set("Status", SqlDbType.Int, isNullable: false)
            .Column(p => p.ReferencingEventsHash)
            .Set("ReferencingEventsHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Events is one of three sets with isReplicated: false, together with
            // BeforeAfterEvents and BeforeAfterChanges. Most columns use the positional Set
            // overload. The third argument is the size: null for fixed-width types, and -1 for
            // TextData and AccessedObjectsList. The sixth argument is a trailing boolean. Because
            // these calls depend on argument position, changing the parameter order of Set would
            // silently remap them. The Int columns ending in NameId share the Int type of the
            // lookup tables' Id.
            Events
            .Set("SelsaRen.Event"
            , isLogged: false
            , isReplicated: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.PackageId)
            .Set("PackageId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.ServerNameId)
            .Set("ServerNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.StartTime)
            .Set("StartTime", SqlDbType.DateTimeOffset, null, false, null, true)
            .Column(p => p.Duration)
            .Set("Duration", SqlDbType.Int, null, false, null, true)
            .Column(p => p.ApplicationNameId)
            .Set("ApplicationNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.ClientHostNameId)
            .Set("ClientHostNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.LoginNameId)
            .Set("LoginNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.DatabaseNameId)
            .Set("DatabaseNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.DatabaseId)
            .Set("DatabaseId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.Success)
            .Set("Success", SqlDbType.Bit, null, null, null, true)
            .Column(p => p.ObjectId)
            .Set("ObjectId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.SchemaNameId)
            .Set("SchemaNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.ObjectNameId)
            .Set("ObjectNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.TransactionId)
            .Set("TransactionId", SqlDbType.BigInt, null, null, null, true)
            .Column(p => p.TextData)
            .Set("TextData", SqlDbType.NVarChar, -1, false, null, true)
            .Column(p => p.Operation)
            .Set("Operation", SqlDbType.Int, null, false, null, true)
            .Column(p => p.AccessedObjectsList)
            .Set("AccessedObjectsList", SqlDbType.NVarChar, -1, false, null, true)
            .Column(p => p.Error)
            .Set("Error", SqlDbType.Int, null, null, null, true)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // CentralRepositories stores Version and PreviousVersion as VarChar(20), the only
            // non-Unicode text columns in this method. DefaultEncryptionKeyId and
            // EvidenceLockerEncryptionKeyId have the UniqueIdentifier type of EncryptionKeys.Id.
            // The set is logged, so it has SurrogateId but no Deleted column.
            CentralRepositories
            .Set("SelsaRen.CentralRepository"
            , isLogged: true
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.SurrogateId)
            .Set("SurrogateId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Name)
            .Set("Name", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.Version)
            .Set("Version", SqlDbType.VarChar, 20, isNullable: false)
            .Column(p => p.PreviousVersion)
            .Set("PreviousVersion", SqlDbType.VarChar, 20, isNullable: false)
            .Column(p => p.DefaultEncryptionKeyId)
            .Set("DefaultEncryptionKeyId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.EvidenceLockerEncryptionKeyId)
            .Set("EvidenceLockerEncryptionKeyId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // The view is created here rather than existing as a set property. It receives the
            // manager's Connection, Transaction, ConnectionString and ManagerContext as they stand
            // when this method runs, plus the view name. It takes no verId, so formatCounter is
            // not advanced.
            EventsView = new View<EventView>(Connection, Transaction, ConnectionString, "SelsaRen.EventProxyView", ManagerContext);
            // The first chain maps only Id and RowVersion. Unlike the tables, this view declares
            // no RowTime or RowHash column.
            EventsView.Definition
            .Column(p => p.Id)
                .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.RowVersion)
                .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Later columns are added through this local, one statement per column, instead of one
            // long chain from Definition.
            var proxyView = EventsView.Definition;

            // The view exposes ServerName as text (256) where Events stores the Int ServerNameId.
            // ApplicationName, ClientHostName, LoginName, DatabaseName, SchemaName and ObjectName
            // below likewise replace the corresponding Id columns of Events.
            proxyView.Column(p => p.ServerName)
                .Set("ServerName", SqlDbType.NVarChar, 256, isNullable: false);
            // StartTime and Duration repeat the exact positional arguments used for the same
            // columns in the Events mapping.
            proxyView.Column(p => p.StartTime)
                .Set("StartTime", SqlDbType.DateTimeOffset, null, false, null, true);
            proxyView.Column(p => p.Duration)
                .Set("Duration", SqlDbType.Int, null, false, null, true);
            // ApplicationName uses the 200-character width of the ApplicationNames lookup table
            // and is declared non-nullable.
            proxyView.Column(p => p.ApplicationName)
                .Set("ApplicationName", SqlDbType.NVarChar, 200, isNullable: false);
            proxyView.Column(p => p.ClientHostName)
                .Set("ClientHostName", SqlDbType.NVarChar, 100, isNullable: false);
            // LoginName and DatabaseName below both use 100 characters, the same widths as their
            // lookup tables.
            proxyView.Column(p => p.LoginName)
                .Set("LoginName", SqlDbType.NVarChar, 100, isNullable: false);
            proxyView.Column(p => p.DatabaseName)
                .Set("DatabaseName", SqlDbType.NVarChar, 100, isNullable: false);
            // DatabaseId, Success, ObjectId and TransactionId are carried over from Events with
            // the same SQL types and positional arguments, since they have no lookup table.
            proxyView.Column(p => p.DatabaseId)
                .Set("DatabaseId", SqlDbType.Int, null, null, null, true);
            proxyView.Column(p => p.Success)
                .Set("Success", SqlDbType.Bit, null, null, null, true);
            proxyView.Column(p => p.ObjectId)
                .Set("ObjectId", SqlDbType.Int, null, null, null, true);
            // SchemaName and ObjectName take the 200 and 512 widths of the SchemaNames and
            // ObjectNames tables.
            proxyView.Column(p => p.SchemaName)
                .Set("SchemaName", SqlDbType.NVarChar, 200, isNullable: false);
            proxyView.Column(p => p.ObjectName)
                .Set("ObjectName", SqlDbType.NVarChar, 512, isNullable: false);
            proxyView.Column(p => p.TransactionId)
                .Set("TransactionId", SqlDbType.BigInt, null, null, null, true);
            // TextData and AccessedObjectsList keep size -1 (MAX), as in Events.
            proxyView.Column(p => p.TextData)
                .Set("TextData", SqlDbType.NVarChar, -1, false, null, true);
            proxyView.Column(p => p.Operation)
                .Set("Operation", SqlDbType.Int, null, false, null, true);
            proxyView.Column(p => p.AccessedObjectsList)
                .Set("AccessedObjectsList", SqlDbType.NVarChar, -1, false, null, true);
            proxyView.Column(p => p.Error)
                .Set("Error", SqlDbType.Int, null, false, null, true);
            // EventTypeId, EventSource and RowNumber have no column in the Events table mapping.
            // EventTypeId is also declared in SystemEvents with the same non-nullable Int type.
            proxyView.Column(p => p.EventTypeId)
                .Set("EventTypeId", SqlDbType.Int, isNullable: false);
            proxyView.Column(p => p.EventSource)
                .Set("EventSource", SqlDbType.Int, isNullable: false);
            // RowNumber is a non-nullable BigInt and is the last EventsView column. The
            // DataSources block that follows resumes the table verIds at 13.
            proxyView.Column(p => p.RowNumber)
                .Set("RowNumber", SqlDbType.BigInt, isNullable: false);

            //Shared Entities
            DataSources
            .Set("SelsaRen.DataSource"
            , isLogged: true
            , verId: formatCounter++
            , isUsedByReplication: true
            , versionDependent: 2014000000
            )
            .Column(p => p.SurrogateId)
            .Set("SurrogateId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Name)
            .Set("Name", SqlDbType.NVarChar, -1, isNullable: false)
            .Column(p => p.Data)
            .Set("Data", SqlDbType.VarBinary, -1, isNullable: false)
            .Column(p => p.Deleted)
            .Set("Deleted", SqlDbType.Bit, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // UserOptions puts its Set header on a single line with the same named flags. It is
            // logged, so it has SurrogateId. It is not marked isUsedByReplication and has no
            // Deleted column. Data is MAX VarBinary, like DataSources.Data just above.
            UserOptions
            .Set("SelsaRen.UserOptions", isLogged: true, verId: formatCounter++, versionDependent: 2014000000)
            .Column(p => p.SurrogateId)
            .Set("SurrogateId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.UserName)
            .Set("UserName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.Data)
            .Set("Data", SqlDbType.VarBinary, size: -1, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // SystemSettings.Data is NVarChar MAX, while the Data columns of ComplyInstances,
            // DataSources and UserOptions are VarBinary MAX. It is logged but has no Deleted
            // column.
            SystemSettings
            .Set("SelsaRen.SystemSettings", isLogged: true, verId: formatCounter++, versionDependent: 2014000000)
            .Column(p => p.SurrogateId)
            .Set("SurrogateId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Data)
            .Set("Data", SqlDbType.NVarChar, size: -1, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // AlertReports is used by replication but not logged, so it declares Deleted but no
            // SurrogateId. EventId has the UniqueIdentifier type of Events.Id. Summary and
            // UserSummary are MAX text, and UserTitle is limited to 1000 characters.
            AlertReports
            .Set("SelsaRen.AlertReports"
            , isLogged: false
            , verId: formatCounter++
            , isUsedByReplication: true
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.AlertName)
            .Set("AlertName", SqlDbType.NVarChar, 100, isNullable: false)
            .Column(p => p.Severity)
            .Set("Severity", SqlDbType.Int, isNullable: false)
            .Column(p => p.TriggeredOn)
            .Set("TriggeredOn", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.ComplyInstanceName)
            .Set("ComplyInstanceName", SqlDbType.NVarChar, 1000, isNullable: false)
            .Column(p => p.Summary)
            .Set("Summary", SqlDbType.NVarChar, size: -1, isNullable: false)
            .Column(p => p.UserTitle)
            .Set("UserTitle", SqlDbType.NVarChar, size: 1000, isNullable: false)
            .Column(p => p.UserSummary)
            .Set("UserSummary", SqlDbType.NVarChar, size: -1, isNullable: false)
            .Column(p => p.AlertId)
            .Set("AlertId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.EventId)
            .Set("EventId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Deleted)
            .Set("Deleted", SqlDbType.Bit, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // SystemEvents declares every column with named arguments and as non-nullable. It
            // stores ServerName directly as 256-character text rather than through a lookup Id,
            // and has no Duration or PackageId.
            SystemEvents
            .Set("SelsaRen.SystemEvent"
            , isLogged: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.StartTime)
            .Set("StartTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.EventTypeId)
            .Set("EventTypeId", SqlDbType.Int, isNullable: false)
            .Column(p => p.ServerName)
            .Set("ServerName", SqlDbType.NVarChar, 256, isNullable: false)
            .Column(p => p.TextData)
            .Set("TextData", SqlDbType.NVarChar, -1, isNullable: false)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // ReportDefinitions is the only set whose versionDependent is 2015010000 rather than
            // 2014000000. It is logged and used by replication, so it has both SurrogateId and
            // Deleted. DefinitionData is MAX VarBinary set through the positional overload.
            ReportDefinitions
            .Set("SelsaRen.ReportDefinition"
            , isLogged: true
            , verId: formatCounter++
            , isUsedByReplication: true
            , versionDependent: 2015010000
           )
            .Column(p => p.SurrogateId)
                .Set("SurrogateId", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.Id)
                .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.UserName)
                .Set("UserName", SqlDbType.NVarChar, size: 200, isNullable: false)
            .Column(p => p.DefinitionName)
                .Set("DefinitionName", SqlDbType.NVarChar, size: 200, isNullable: false)
            .Column(p => p.DefinitionData)
                .Set("DefinitionData", SqlDbType.VarBinary, -1, false, null, true)
            .Column(p => p.Deleted)
                .Set("Deleted", SqlDbType.Bit, isNullable: false)
            .Column(p => p.RowTime)
                .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
                .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
                .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            //ABAC entities
            BeforeAfterEvents
            .Set("SelsaRen.BeforeAfterEvent"
            , isLogged: false
            , isReplicated: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.ServerNameId)
            .Set("ServerNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.StartTime)
            .Set("StartTime", SqlDbType.DateTimeOffset, null, false, null, true)
            .Column(p => p.ApplicationNameId)
            .Set("ApplicationNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.ClientHostNameId)
            .Set("ClientHostNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.LoginNameId)
            .Set("LoginNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.DatabaseNameId)
            .Set("DatabaseNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.SchemaNameId)
            .Set("SchemaNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.ObjectNameId)
            .Set("ObjectNameId", SqlDbType.Int, null, null, null, true)
            .Column(p => p.TransactionId)
            .Set("TransactionId", SqlDbType.BigInt, null, null, null, true)
            .Column(p => p.Operation)
            .Set("Operation", SqlDbType.Int, null, false, null, true)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // BeforeAfterChanges takes the last verId, 20. BeforeAfterEventId has the
            // UniqueIdentifier type of BeforeAfterEvents.Id, and ColumnNameId has the Int type of
            // ColumnNames.Id. RowId, ColumnNameId and BeforeAfterEventId pass false as the
            // trailing positional argument, while BeforeValue and AfterValue pass true. Both value
            // columns hold text of MAX length.
            BeforeAfterChanges
            .Set("SelsaRen.BeforeAfterChange"
            , isLogged: false
            , isReplicated: false
            , verId: formatCounter++
            , versionDependent: 2014000000
            )
            .Column(p => p.Id)
            .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false)
            .Column(p => p.BeforeAfterEventId)
            .Set("BeforeAfterEventId", SqlDbType.UniqueIdentifier, null, null, null, false)
            .Column(p => p.RowId)
            .Set("RowId", SqlDbType.Int, null, null, null, false)
            .Column(p => p.ColumnNameId)
            .Set("ColumnNameId", SqlDbType.Int, null, null, null, false)
            .Column(p => p.BeforeValue)
            .Set("BeforeValue", SqlDbType.NVarChar, -1, null, null, true)
            .Column(p => p.AfterValue)
            .Set("AfterValue", SqlDbType.NVarChar, -1, null, null, true)
            .Column(p => p.RowTime)
            .Set("RowTime", SqlDbType.DateTimeOffset, isNullable: false)
            .Column(p => p.RowHash)
            .Set("RowHash", SqlDbType.VarBinary, size: 32, isNullable: false)
            .Column(p => p.RowVersion)
            .Set("RowVersion", SqlDbType.Timestamp, isNullable: false);

            // Built the same way as EventsView, against BeforeAfterChangeProxyView. As a view it
            // takes no verId.
            BeforeAfterChangesView = new View<BeforeAfterChangeView>(Connection, Transaction, ConnectionString, "SelsaRen.BeforeAfterChangeProxyView", ManagerContext);
            // This first statement maps only Id. Unlike EventsView, this view declares no
            // RowVersion, RowTime or RowHash column.
            BeforeAfterChangesView.Definition
            .Column(p => p.Id)
                .Set("Id", SqlDbType.UniqueIdentifier, isNullable: false);

            // The remaining columns repeat the BeforeAfterChanges mapping, except that ColumnName
            // (NVarChar 200, the width of ColumnNames.ColumnName) stands in place of the Int
            // ColumnNameId.
            BeforeAfterChangesView.Definition
            .Column(p => p.BeforeAfterEventId)
            .Set("BeforeAfterEventId", SqlDbType.UniqueIdentifier, null, null, null, false)
            .Column(p => p.RowId)
            .Set("RowId", SqlDbType.Int, null, null, null, false)
            .Column(p => p.ColumnName)
            .Set("ColumnName", SqlDbType.NVarChar, 200, isNullable: false)
            .Column(p => p.BeforeValue)
            .Set("BeforeValue", SqlDbType.NVarChar, -1, null, null, true)
            .Column(p => p.AfterValue)
            .Set("AfterValue", SqlDbType.NVarChar, -1, null, null, true);
        }
    }
}
