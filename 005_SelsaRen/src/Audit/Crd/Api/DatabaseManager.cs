/*
 * Maps the audit repository's SQL Server tables and two views onto typed entity sets, saves
 * pending changes, and checks stored row hashes. Each constructor first records either a caller
 * connection (with or without a transaction) or a rewritten connection string. It then calls
 * InitializeTables, where each Table<T> call creates an EntitySet, registers it in m_allEntitySets
 * under its property name and assigns that property by reflection. Only after that does
 * InitializeEntitySetsConnection pass the connection settings to every set. Save picks a
 * connection and transaction path from the stored Connection and Transaction and writes the
 * registered sets in DependencyLevel order. CheckDataIntegrity runs on a background task: it
 * checks each eligible set, then checks each package's events against that package's cumulative
 * hash.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Audit.Crd.Api.FluentApi;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Crd.Api
{
    /// <summary>
    /// Responsible for access to central repository via c# object model
    /// </summary>
    public class DatabaseManager
    {
        /// <summary>
        /// Registry of every entity set created through Table&lt;T&gt;. The key is the same name
        /// Table&lt;T&gt; passes to GetProperty, so each key is a public property name of this
        /// class. Save, GetTotalCount, the integrity loop and the indexer all work from this
        /// dictionary. The two views are constructed directly in InitializeTables and are not added
        /// here by this class.
        /// </summary>
        internal Dictionary<string, IEntitySet> m_allEntitySets = new Dictionary<string, IEntitySet>();

        /// <summary>
        /// Context given to entity sets and views while InitializeTables runs, so constructors must
        /// assign it before calling InitializeTables. Assigning it later does not replace the
        /// context already copied into the sets created earlier.
        /// </summary>
        public ManagerContext ManagerContext
        {
            // A null backing field reads as ManagerContext.Default. Assigning null, as the string
            // constructor does when no context is passed, therefore restores the default instead
            // of leaving the property null.
            get => m_managerContext ?? ManagerContext.Default;
            set => m_managerContext = value;
        }
        private ManagerContext m_managerContext;

        /// <summary>
        /// Initializes the database manager
        /// </summary>
        /// <param name="connection">connection to a SQL Server where the CRD resides</param>
        /// <param name="transaction">transaction used to work with the data</param>
        public DatabaseManager(SqlConnection connection, SqlTransaction transaction)
        {
            // Transaction-bound mode. ConnectionString stays null and ManagerContext stays at its
            // default, so every Save writes through the caller's connection and transaction and
            // never commits or rolls back by itself.
            Connection = connection;
            Transaction = transaction;
            // InitializeTables must run before InitializeEntitySetsConnection. The entity set
            // properties stay null until Table<T> assigns them, and the second call dereferences
            // every one of them.
            InitializeTables();
            InitializeEntitySetsConnection();
        }

        /// <summary>
        /// Connection-only mode. Transaction stays null, so each Save opens its own serializable
        /// transaction on this connection and either commits it or rolls it back.
        /// </summary>
        public DatabaseManager(SqlConnection connection, ManagerContext managerContext)
        {
            Connection = connection;
            // Assigned before InitializeTables because Table<T> copies a non-default context into
            // each entity set as it creates it, and both views receive it in their constructors.
            ManagerContext = managerContext;
            InitializeTables();
            InitializeEntitySetsConnection();
        }

        /// <summary>
        /// Connection-string mode. Connection and Transaction stay null, so each Save opens, uses
        /// and disposes a new SqlConnection built from ConnectionString, inside its own
        /// serializable transaction.
        /// </summary>
        public DatabaseManager(string connectionString, bool setDefaultCrdName = true, ManagerContext managerContext = null)
        {
            ManagerContext = managerContext;
            // The stored string is the rewritten one from GetDefaultCrdName, not the caller's.
            // With setDefaultCrdName true, the caller's database name and connect timeout are
            // replaced.
            ConnectionString = GetDefaultCrdName(setDefaultCrdName, connectionString);
            InitializeTables();
            InitializeEntitySetsConnection();
        }

        #region Operations

        /// <summary>
        /// Gets the connection
        /// </summary>
        public SqlConnection Connection { get; private set; }

        /// <summary>
        /// Gets the transaction
        /// </summary>
        public SqlTransaction Transaction { get; private set; }
        
        /// <summary>
        /// Verifies is the data amount changed.
        /// </summary>
        /// <returns>true if verified</returns>
        public Task<bool> CheckDataIntegrity(ProgressDispatcher progressDispatcher = null)
        {
            // Parses the version of the first central repository entry; for example "2015.1.0"
            // becomes 2015001000. This runs on the calling thread before the task starts, so an
            // unparsable version throws from this call instead of faulting the returned task.
            var version = GetVersionLong();
            // Callers may pass no dispatcher. A private one is then used, and the outcome is only
            // visible through the task's result.
            progressDispatcher = progressDispatcher ?? new ProgressDispatcher();
            // The total covers every set whose InitialVersion is not above the repository version,
            // Events included, even though the loop below skips Events. Event rows still advance
            // progress one by one inside VerifyEvents.
            progressDispatcher.TotalCount = GetTotalCount(version);

            return Task.Factory.StartNew(() =>
            {
                bool noTamperedEntites = true;
                // The handler is attached before any checking starts, so any tampered entity
                // signalled during this run clears the flag. When the caller supplied the
                // dispatcher, the handler stays attached to it after the task ends.
                progressDispatcher.TamperedEntityDetected += (sender, e) => noTamperedEntites = false;

                try
                {
                    // A set is checked only when its InitialVersion is not above the repository
                    // version. A set with InitialVersion 2015010000 is skipped when the repository
                    // reports "2015.1.0" (2015001000). Events is compared by reference to the
                    // Events property and excluded here, because it is checked package by package
                    // in CheckEventsDataIntegrity.
                    foreach (var entitySet in (from e in m_allEntitySets.Values where e.ComplyTable.InitialVersion <= version && e != Events select e))
                    {
                        // This loop looks at Cancel only between sets, never in the middle of one.
                        if (progressDispatcher.Cancel)
                        {
                            break;
                        }

                        entitySet.CheckDataIntegrity(progressDispatcher);
                    }

                    // Runs even after a cancel break. If Cancel is still set, it returns before
                    // verifying any package.
                    CheckEventsDataIntegrity(progressDispatcher);
                }
                finally
                {
                    // Raised in finally, so listeners learn that the run ended whether it
                    // completed, was cancelled or threw. An exception still faults the returned
                    // task afterwards.
                    progressDispatcher.OnProcessingFinished();
                }

                // True only when the handler above never ran. A cancelled run that found nothing
                // before stopping also returns true.
                return noTamperedEntites;
            });
        }

        /// <summary>
        /// Saves all the modified items
        /// </summary>
        public void Save()
        {
            // Passes every registered set. The ordering by DependencyLevel and the choice of
            // connection and transaction happen in the private overloads. The views take no part
            // because they are not registered.
            Save(m_allEntitySets.Values, Connection, Transaction);
        }

        /// <summary>
        /// Saves the modified items of a single entity set
        /// </summary>
        /// <param name="entitySet">entity set to be saved</param>
        public void Save<T>(EntitySet<T> entitySet) where T : IBaseEntity
        {
            // Follows the same path as the full Save but with one set, so it still gets its own
            // transaction when no caller transaction exists. Pending changes in other sets stay
            // unsaved.
            Save(new IEntitySet[] { entitySet }, Connection, Transaction);
        }

        /// <summary>
        /// Saves all the modified items
        /// </summary>
        /// <param name="entites"></param>
        /// <param name="cnn"></param>
        /// <param name="tran"></param>
        private void Save(IEnumerable<IEntitySet> entites, SqlConnection cnn, SqlTransaction tran)
        {
            // Picks one of four cases: a caller connection with a transaction (no commit here), a
            // caller connection alone (own transaction), or a new connection from ConnectionString
            // with or without the stored transaction.
            try
            {
                if (cnn != null)
                {
                    if (tran != null)
                    {
                        Save(cnn, tran, entites);
                    }
                    else
                    {
                        Save(cnn, entites);
                    }
                }
                else
                {
                    // Reached only when no connection was stored, which the string constructor
                    // ensures. The connection lasts for this one Save and is disposed even when
                    // saving throws.
                    using (var newcnn = new SqlConnection(ConnectionString))
                    {
                        newcnn.Open();
                        if (tran != null)
                        {
                            Save(newcnn, tran, entites);
                        }
                        else
                        {
                            Save(newcnn, entites);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged, then rethrown with a bare throw so the original stack trace survives. A
                // failure in the own-transaction path is logged there first and again here.
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Saves all the modified items
        /// </summary>
        /// <param name="cnn">connection to be used</param>
        /// <param name="entites"></param>
        private void Save(SqlConnection cnn, IEnumerable<IEntitySet> entites)
        {
            // All sets passed to one Save share this serializable transaction, so either every
            // set's changes commit or none do.
            using (var trans = cnn.BeginTransaction(IsolationLevel.Serializable))
            {
                try
                {
                    Save(cnn, trans, entites);
                    // Commit happens only after every set has saved without throwing. Disposing a
                    // SqlTransaction that was never committed rolls it back, which covers any path
                    // that skips the explicit rollback.
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);

                    try
                    {
                        // A rollback failure is swallowed, so the caller sees the exception that
                        // caused the rollback rather than the rollback's own error.
                        trans.Rollback();
                    }

                    catch
                    {
                        // ignored
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Saves all the modified items
        /// </summary>
        /// <param name="cnn"></param>
        /// <param name="transaction"></param>
        /// <param name="entites"></param>
        private void Save(SqlConnection cnn, SqlTransaction transaction, IEnumerable<IEntitySet> entites)
        {
            // Lower DependencyLevel values are saved first. OrderBy is stable, so sets with equal
            // levels keep the order in which they were passed in.
            foreach (var entitySet in entites.OrderBy(e => e.ComplyTable.DependencyLevel))
            {
                // The argument order flips here: the entity set takes the transaction first, then
                // the connection.
                entitySet.Save(transaction, cnn);
            }
        }

        /// <summary>
        /// Verifies the events related to the package
        /// </summary>
        /// <param name="package">processed package</param>
        /// <returns>hash list of the related events</returns>
        List<byte[]> VerifyEvents(PackageEntity package, ProgressDispatcher progressDispatcher)
        {
            // Events is shared state. Clearing it drops the previous package's rows and filter, so
            // the new filter does not pile onto the old one. After this method returns, the set
            // still holds this package's filter.
            Events.Clear();
            Events.AppendFilter(p => p.PackageId, EntitySetFilterConstants.Equal, package.Id);

            // With orderPrimaryKeys false, rows come in whatever order the select returns, and the
            // hashes are collected in that order.
            using (var cmd = Events.CreateSelectStatement(orderPrimaryKeys: false))
            {
                // The callback's return value comes back through ExecuteCommand, which is how the
                // hash list leaves this method.
                return Events.ExecuteCommand(cmd, command =>
                {
                    var relatedHashList = new List<byte[]>();
                    foreach (var ev in Events.ReadEntites(command))
                    {
                        // The hash is recomputed from the row's current values and compared byte
                        // by byte with the stored RowHash. A mismatch is reported, but the row
                        // stays in the list.
                        var hash = ComplyDataIntegrity.CalculateProprietaryVarHash(ev);

                        if (!hash.SequenceEqual(ev.RowHash))
                        {
                            progressDispatcher.SignalTamperedEntity(new TamperedEntity(ev));
                        }
                        // The recomputed hash is added, not the stored RowHash. A changed, added
                        // or missing event therefore also changes the cumulative hash that
                        // CheckEventsDataIntegrity compares.
                        relatedHashList.Add(hash);
                        // One progress step per event read, whether or not its hash matched.
                        progressDispatcher.IncrementProgress();
                    }

                    return relatedHashList;
                });
            }
        }

        /// <summary>
        /// ApplicationName is set on every path. With the flag false, the caller's database and
        /// timeout are kept and only the application name is replaced.
        /// </summary>
        private string GetDefaultCrdName(bool setDefaultCrdName, string connectionString)
        {
            // The builder parses the caller's string, so a malformed connection string throws
            // here, inside the constructor.
            var connectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            var appName = $"SelsaRen Audit {Constants.FormattedVersion}";
                
            connectionStringBuilder.ApplicationName = appName;
            if (setDefaultCrdName)
            {
                // Overrides any database the caller named. ConnectTimeout is in seconds, so 300
                // allows five minutes to establish a connection.
                connectionStringBuilder.InitialCatalog = "SelsaRenCrd";
                connectionStringBuilder.ConnectTimeout = 300;
            }

            // ToString returns the builder's normalized form. ConnectionString stores it, and Save
            // later opens it.
            return connectionStringBuilder.ToString();
        }

        /// <summary>
        /// For every package row, re-reads and re-hashes that package's events. It then compares
        /// the cumulative hash of the recalculated hashes with the package's ReferencingEventsHash.
        /// Each package starts its own Events query while the package read is still in progress.
        /// </summary>
        private void CheckEventsDataIntegrity(ProgressDispatcher progressDispatcher)
        {
            using (var cmd = Packages.CreateSelectStatement(orderPrimaryKeys: false))
            {
                Packages.ExecuteCommand(cmd, command =>
                {
                    foreach (var package in Packages.ReadEntites(cmd))
                    {
                        if (progressDispatcher.Cancel)
                        {
                            // This return leaves only the callback. It ends the package scan, and
                            // no further packages are compared.
                            return;
                        }

                        // For a package with three events, the list holds three recalculated
                        // hashes in read order. Their cumulative hash must equal the stored
                        // ReferencingEventsHash.
                        var calculated = ComplyDataIntegrity.CalculateCumulativeHash(VerifyEvents(package, progressDispatcher));
                        if (!calculated.SequenceEqual(package.ReferencingEventsHash))
                        {
                            // The package is reported in addition to any events VerifyEvents
                            // already reported, so one altered event can produce two signals.
                            progressDispatcher.SignalTamperedEntity(new TamperedEntity(package));
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Uses the same InitialVersion filter as the checking loop but does not exclude Events. It
        /// runs synchronously, before the background task starts.
        /// </summary>
        private long GetTotalCount(long version)
        {
            long count = 0;
            foreach (var e in from p in m_allEntitySets.Values where p.ComplyTable.InitialVersion <= version select p)
            {
                count += e.GetDataIntegrityCount();
            }

            return count;
        }

        #endregion
        
        #region Data properties

        /// <summary>
        /// Gets the data source
        /// </summary>
        public EntitySet<DataSourceEntity> DataSources { get; set; }

        /// <summary>
        /// Gets the user options
        /// </summary>
        public EntitySet<UserOptionsEntity> UserOptions { get; set; }

        /// <summary>
        /// Gets the SystemSettings
        /// </summary>
        public EntitySet<SystemSettingsEntity> SystemSettings { get; set; }

        /// <summary>
        /// Gets the alert reports
        /// </summary>
        public EntitySet<AlertReportEntity> AlertReports { get; set; }

        /// <summary>
        /// Gets the system events
        /// </summary>
        public EntitySet<SystemEventEntity> SystemEvents { get; set; }

        /// <summary>
        /// Gets the report definition entities
        /// </summary>
        public EntitySet<ReportDefinitionEntity> ReportDefinitions { get; set; }

        /// <summary>
        /// Gets the central repository
        /// </summary>
        public EntitySet<CentralRepositoryEntity> CentralRepositories { get; set; }

        /// <summary>
        /// Gets the event
        /// </summary>
        public EntitySet<EventEntity> Events { get; set; }

        /// <summary>
        /// Gets the EventView
        /// </summary>
        public View<EventView> EventsView { get; set; }

        /// <summary>
        /// Gets the application name
        /// </summary>
        public EntitySet<ApplicationNameEntity> ApplicationNames { get; set; }

        /// <summary>
        /// Gets the client host name
        /// </summary>
        public EntitySet<ClientHostNameEntity> ClientHostNames { get; set; }

        /// <summary>
        /// Gets the login name
        /// </summary>
        public EntitySet<LoginNameEntity> LoginNames { get; set; }

        /// <summary>
        /// Gets the database name
        /// </summary>
        public EntitySet<DatabaseNameEntity> DatabaseNames { get; set; }

        /// <summary>
        /// Gets the object name
        /// </summary>
        public EntitySet<ObjectNameEntity> ObjectNames { get; set; }
        
        /// <summary>
        /// Gets the column name
        /// </summary>
        public EntitySet<ColumnNameEntity> ColumnNames { get; set; }
        
        /// <summary>
        /// Gets the schema name
        /// </summary>
        public EntitySet<SchemaNameEntity> SchemaNames { get; set; }
        
        /// <summary>
        /// Gets the server name
        /// </summary>
        public EntitySet<ServerNameEntity> ServerNames { get; set; }

        /// <summary>
        /// Gets the encryption key
        /// </summary>
        public EntitySet<EncryptionKeyEntity> EncryptionKeys { get; set; }

        /// <summary>
        /// Gets the auditing instances
        /// </summary>
        public EntitySet<ComplyInstanceEntity> ComplyInstances { get; set; }

        /// <summary>
        /// Assigned through reflection by Table&lt;T&gt; in InitializeTables, like the documented
        /// sets above.
        /// </summary>
        public EntitySet<BeforeAfterEventEntity> BeforeAfterEvents { get; set; }

        /// <summary>
        /// Declared last in InitializeTables, so it receives the highest priority value, 20.
        /// </summary>
        public EntitySet<BeforeAfterChangeEntity> BeforeAfterChanges { get; set; }
        
        /// <summary>
        /// Constructed directly in InitializeTables rather than through Table&lt;T&gt;, so it is
        /// not in m_allEntitySets. Save, the indexer and the integrity check never see it.
        /// </summary>
        public View<BeforeAfterChangeView> BeforeAfterChangesView { get; set; }
        
        /// <summary>
        /// Gets the packages
        /// </summary>
        public EntitySet<PackageEntity> Packages { get; set; }
        #endregion

        /// <summary>
        /// Gets the EntitySetInstance by property name
        /// </summary>
        public IEntitySet this[string entitySetProperty]
        {
            get
            {
                // Keys are the property names used at registration, such as "Events". An unknown
                // name, including either view's property name, throws KeyNotFoundException.
                return m_allEntitySets[entitySetProperty];
            }
        }

        /// <summary>
        /// Gets the connection string to the CRD being managed.
        /// </summary>
        public string ConnectionString { get; protected set; }

        #region Inner operations

        /// <summary>
        /// Passes the same connection, transaction and connection string to all 21 registered sets
        /// and to both views; in connection-string mode the first two are null. A set added in
        /// InitializeTables must also be added here.
        /// </summary>
        private void InitializeEntitySetsConnection()
        {
            AlertReports.InitializeEntitySet(Connection, Transaction, ConnectionString);
            ApplicationNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            BeforeAfterChanges.InitializeEntitySet(Connection, Transaction, ConnectionString);
            BeforeAfterEvents.InitializeEntitySet(Connection, Transaction, ConnectionString);
            CentralRepositories.InitializeEntitySet(Connection, Transaction, ConnectionString);
            ClientHostNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            ColumnNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            ComplyInstances.InitializeEntitySet(Connection, Transaction, ConnectionString);
            DatabaseNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            DataSources.InitializeEntitySet(Connection, Transaction, ConnectionString);
            EncryptionKeys.InitializeEntitySet(Connection, Transaction, ConnectionString);
            Events.InitializeEntitySet(Connection, Transaction, ConnectionString);
            LoginNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            ObjectNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            Packages.InitializeEntitySet(Connection, Transaction, ConnectionString);
            ReportDefinitions.InitializeEntitySet(Connection, Transaction, ConnectionString);
            SchemaNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            ServerNames.InitializeEntitySet(Connection, Transaction, ConnectionString);
            SystemEvents.InitializeEntitySet(Connection, Transaction, ConnectionString);
            SystemSettings.InitializeEntitySet(Connection, Transaction, ConnectionString);
            UserOptions.InitializeEntitySet(Connection, Transaction, ConnectionString);
            BeforeAfterChangesView.InitializeEntitySet(Connection, Transaction, ConnectionString);
            EventsView.InitializeEntitySet(Connection, Transaction, ConnectionString);
        }
        
        /// <summary>
        /// Declares each table's name, flags, priority and columns. Each Table&lt;T&gt; call also
        /// creates and registers the entity set, so these declarations decide which sets exist at
        /// all.
        /// </summary>
        void InitializeTables()
        {
            // Post-increment gives the first table 0 and the last table 20, in declaration order.
            // Moving a block renumbers every table after it, and the views take no priority.
            int priority = 0;

            // The arguments after the name follow one pattern across all tables. The second is
            // true exactly for the tables that also declare a SurrogateId column, the fifth is
            // true exactly for those with a Deleted column, and the fourth is false only for
            // Event, BeforeAfterEvent and BeforeAfterChange.
            var encryptionKeyTable = Table(m => m.EncryptionKeys).Set(Constants.ReservedTablePrefix + "EncryptionKey", false, priority++, null, null, 2014000000L);

            //@formatter:off
            encryptionKeyTable.Column(p => p.Id             ).Set(nameof(EncryptionKeyEntity.Id             ), SqlDbType.UniqueIdentifier                      , IndexColumn : false)       ;            
            // Only the key column is the Guid Id. The remaining columns have no explicit size
            // apart from RowHash.
            encryptionKeyTable.Column(p => p.Name           ).Set(nameof(EncryptionKeyEntity.Name           ), SqlDbType.NVarChar                              , IndexColumn : false)       ;            
            encryptionKeyTable.Column(p => p.BelongTo       ).Set(nameof(EncryptionKeyEntity.BelongTo       ), SqlDbType.NVarChar                              , IndexColumn : false)       ;            
            encryptionKeyTable.Column(p => p.Key            ).Set("EncryptionKey"                              , SqlDbType.VarBinary                              , IndexColumn : false)       ;// column name conflict - entity type name used as table name which conflicting with sql name            
            encryptionKeyTable.Column(p => p.RowTime        ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            // RowHash is fixed at 32 bytes on every table. VerifyEvents compares its recomputed
            // hash byte by byte against this stored value.
            encryptionKeyTable.Column(p => p.RowHash        ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            // Every table ends with the same RowTime, RowHash and RowVersion trio, using the
            // shared column names from Constants.
            encryptionKeyTable.Column(p => p.RowVersion     ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            

            // Priority 1. Its fifth argument is true, matching its Deleted column, and its second
            // is true, matching its SurrogateId column.
            var complyInstanceTable = Table(m => m.ComplyInstances).Set(Constants.ReservedTablePrefix + "ComplyInstance", true, priority++, null, true, 2014000000L);

            // SurrogateId is separate from Id. Each table whose second argument is true declares
            // both.
            complyInstanceTable.Column(p => p.SurrogateId   ).Set(Constants.SurrogateIdColumn                 , SqlDbType.UniqueIdentifier                       , IndexColumn : false)       ;
            // Id is the instance's own Guid and is declared after SurrogateId.
            complyInstanceTable.Column(p => p.Id            ).Set(nameof(ComplyInstanceEntity.Id            ), SqlDbType.UniqueIdentifier                      , IndexColumn : false)       ;            
            complyInstanceTable.Column(p => p.ServerName    ).Set(nameof(ComplyInstanceEntity.ServerName    ), SqlDbType.NVarChar                              , IndexColumn : false)       ;
            complyInstanceTable.Column(p => p.IsCentralInstance).Set(nameof(ComplyInstanceEntity.IsCentralInstance), SqlDbType.Bit, IndexColumn: false);
            complyInstanceTable.Column(p => p.IsCluster     ).Set(nameof(ComplyInstanceEntity.IsCluster     ), SqlDbType.Bit                                   , IndexColumn : false)       ;            
            // ClusterName is capped at 256 characters. RemoveInstance and the license count use it
            // to group the nodes of a cluster.
            complyInstanceTable.Column(p => p.ClusterName   ).Set(nameof(ComplyInstanceEntity.ClusterName   ), SqlDbType.NVarChar , columnSize: 256      , IndexColumn : false)       ;            
            // A UniqueIdentifier, the same type as the Id of the EncryptionKey table above.
            complyInstanceTable.Column(p => p.EncryptionKeyID).Set(nameof(ComplyInstanceEntity.EncryptionKeyID), SqlDbType.UniqueIdentifier                      , IndexColumn : false)       ;            
            // A columnSize of -1 is the SqlClient convention for a MAX length, here
            // varbinary(max).
            complyInstanceTable.Column(p => p.Data          ).Set(nameof(ComplyInstanceEntity.Data          ), SqlDbType.VarBinary      , columnSize : -1      , IndexColumn : false)       ;            
            complyInstanceTable.Column(p => p.Deleted       ).Set(nameof(ComplyInstanceEntity.Deleted       ), SqlDbType.Bit                                   , IndexColumn : false)       ;            
            complyInstanceTable.Column(p => p.RowTime       ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;           
            complyInstanceTable.Column(p => p.RowHash       ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            complyInstanceTable.Column(p => p.RowVersion    ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            

            // Priority 2. This is the first of eight lookup tables that share one shape: an Int Id
            // that is the only column marked IndexColumn true, one NVarChar text column, and the
            // row trio.
            var applicationNameTable = Table(m => m.ApplicationNames).Set(Constants.ReservedTablePrefix + "ApplicationName", false, priority++, null, null, 2014000000L);

            applicationNameTable.Column(p => p.Id           ).Set(nameof(ApplicationNameEntity.Id           ), SqlDbType.Int                                   , IndexColumn : true)       ;            
            applicationNameTable.Column(p => p.ApplicationName).Set(nameof(ApplicationNameEntity.ApplicationName), SqlDbType.NVarChar , columnSize: 200      , IndexColumn : false)       ;            
            applicationNameTable.Column(p => p.RowTime      ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            applicationNameTable.Column(p => p.RowHash      ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            applicationNameTable.Column(p => p.RowVersion   ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            

            // Priority 3. Client host names get the same 200-character width as application names.
            var clientHostNameTable = Table(m => m.ClientHostNames).Set(Constants.ReservedTablePrefix + "ClientHostName", false, priority++, null, null, 2014000000L);

            clientHostNameTable.Column(p => p.Id           ).Set(nameof(ClientHostNameEntity.Id           ), SqlDbType.Int                                   , IndexColumn : true)       ;            
            clientHostNameTable.Column(p => p.ClientHostName).Set(nameof(ClientHostNameEntity.ClientHostName), SqlDbType.NVarChar , columnSize: 200      , IndexColumn : false)       ;            
            clientHostNameTable.Column(p => p.RowTime      ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            clientHostNameTable.Column(p => p.RowHash      ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            clientHostNameTable.Column(p => p.RowVersion   ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            

            // Priority 4. Database names are capped at 100 characters.
            var databaseNameTable = Table(m => m.DatabaseNames).Set(Constants.ReservedTablePrefix + "DatabaseName", false, priority++, null, null, 2014000000L);

            databaseNameTable.Column(p => p.Id           ).Set(nameof(DatabaseNameEntity.Id        ), SqlDbType.Int                                   , IndexColumn : true)       ;            
            databaseNameTable.Column(p => p.DatabaseName).Set(nameof(DatabaseNameEntity.DatabaseName), SqlDbType.NVarChar , columnSize: 100      , IndexColumn : false)       ;            
            databaseNameTable.Column(p => p.RowTime      ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            databaseNameTable.Column(p => p.RowHash      ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            databaseNameTable.Column(p => p.RowVersion   ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            

            // Priority 5. Login names are also capped at 100 characters.
            var loginNameTable = Table(m => m.LoginNames).Set(Constants.ReservedTablePrefix + "LoginName", false, priority++, null, null, 2014000000L);

            loginNameTable.Column(p => p.Id       ).Set(nameof(LoginNameEntity.Id       ), SqlDbType.Int                                   , IndexColumn : true)       ;            
            loginNameTable.Column(p => p.LoginName).Set(nameof(LoginNameEntity.LoginName), SqlDbType.NVarChar , columnSize: 100      , IndexColumn : false)       ;            
            loginNameTable.Column(p => p.RowTime  ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            loginNameTable.Column(p => p.RowHash  ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            loginNameTable.Column(p => p.RowVersion).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            

            // Priority 6. Object names allow 512 characters, the widest text column among the
            // lookup tables.
            var objectNameTable = Table(m => m.ObjectNames).Set(Constants.ReservedTablePrefix + "ObjectName", false, priority++, null, null, 2014000000L);

            objectNameTable.Column(p => p.Id        ).Set(nameof(ObjectNameEntity.Id        ), SqlDbType.Int                                   , IndexColumn : true)       ;            
            objectNameTable.Column(p => p.ObjectName).Set(nameof(ObjectNameEntity.ObjectName), SqlDbType.NVarChar , columnSize: 512      , IndexColumn : false)       ;            
            objectNameTable.Column(p => p.RowTime   ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            objectNameTable.Column(p => p.RowHash   ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            objectNameTable.Column(p => p.RowVersion).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            
            
            // Priority 7. No column of the Event table refers to this one; only the before/after
            // change rows carry a ColumnNameId.
            var columnNameTable = Table(m => m.ColumnNames).Set(Constants.ReservedTablePrefix + "ColumnName", false, priority++, null, null, 2014000000L);

            columnNameTable.Column(p => p.Id        ).Set(nameof(ColumnNameEntity.Id        ), SqlDbType.Int                                   , IndexColumn : true)       ;            
            columnNameTable.Column(p => p.ColumnName).Set(nameof(ColumnNameEntity.ColumnName), SqlDbType.NVarChar , columnSize: 200      , IndexColumn : false)       ;            
            columnNameTable.Column(p => p.RowTime   ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            columnNameTable.Column(p => p.RowHash   ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            columnNameTable.Column(p => p.RowVersion).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            
            
            // Priority 8, same shape as the other lookup tables.
            var schemaNameTable = Table(m => m.SchemaNames).Set(Constants.ReservedTablePrefix + "SchemaName", false, priority++, null, null, 2014000000L);

            schemaNameTable.Column(p => p.Id        ).Set(nameof(SchemaNameEntity.Id), SqlDbType.Int                                   , IndexColumn : true)       ;            
            schemaNameTable.Column(p => p.SchemaName).Set(nameof(SchemaNameEntity.SchemaName), SqlDbType.NVarChar , columnSize: 200, IndexColumn : false)       ;            
            schemaNameTable.Column(p => p.RowTime   ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            schemaNameTable.Column(p => p.RowHash   ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            schemaNameTable.Column(p => p.RowVersion).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            
            
            // Priority 9, the last of the eight lookup tables.
            var serverNameTable = Table(m => m.ServerNames).Set(Constants.ReservedTablePrefix + "ServerName", false, priority++, null, null, 2014000000L);

            serverNameTable.Column(p => p.Id        ).Set(nameof(ServerNameEntity.Id), SqlDbType.Int                                   , IndexColumn : true)       ;            
            serverNameTable.Column(p => p.ServerName).Set(nameof(ServerNameEntity.ServerName), SqlDbType.NVarChar , columnSize: 200, IndexColumn : false)       ;            
            serverNameTable.Column(p => p.RowTime   ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            serverNameTable.Column(p => p.RowHash   ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            serverNameTable.Column(p => p.RowVersion).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;

            // Priority 10. Package rows carry ReferencingEventsHash, the 32-byte cumulative hash
            // that CheckEventsDataIntegrity recomputes from each package's events.
            var packageTable = Table(m => m.Packages).Set(Constants.ReservedTablePrefix + "Package", true, priority++, null, null, 2014000000L);

            packageTable.Column(p => p.SurrogateId         ).Set(Constants.SurrogateIdColumn                  , SqlDbType.UniqueIdentifier                       , IndexColumn : false)       ;
            packageTable.Column(p => p.Id                  ).Set(nameof(PackageEntity.Id                  ), SqlDbType.UniqueIdentifier                      , IndexColumn : false)       ;            
            // Stores the instance name as text, up to 200 characters, instead of an id into
            // ComplyInstance.
            packageTable.Column(p => p.ComplyInstanceName  ).Set(nameof(PackageEntity.ComplyInstanceName  ), SqlDbType.NVarChar , columnSize : 200     , IndexColumn : false)       ;            
            packageTable.Column(p => p.ServerName          ).Set(nameof(PackageEntity.ServerName          ), SqlDbType.NVarChar , columnSize : 256     , IndexColumn : false)       ;            
            packageTable.Column(p => p.NoOfEvents          ).Set(nameof(PackageEntity.NoOfEvents          ), SqlDbType.BigInt                                , IndexColumn : false)       ;            
            // CreateTime, StartTime and EndTime are all DateTimeOffset, like RowTime.
            packageTable.Column(p => p.CreateTime          ).Set(nameof(PackageEntity.CreateTime          ), SqlDbType.DateTimeOffset                        , IndexColumn : false)       ;            
            packageTable.Column(p => p.StartTime           ).Set(nameof(PackageEntity.StartTime           ), SqlDbType.DateTimeOffset                        , IndexColumn : false)       ;            
            packageTable.Column(p => p.EndTime             ).Set(nameof(PackageEntity.EndTime             ), SqlDbType.DateTimeOffset                        , IndexColumn : false)       ;            
            // The package status is stored as a plain Int.
            packageTable.Column(p => p.Status              ).Set(nameof(PackageEntity.Status              ), SqlDbType.Int                                   , IndexColumn : false)       ;            
            packageTable.Column(p => p.ReferencingEventsHash).Set(nameof(PackageEntity.ReferencingEventsHash), SqlDbType.VarBinary  , columnSize: 32      , IndexColumn : false)       ;            
            packageTable.Column(p => p.RowTime          ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            packageTable.Column(p => p.RowHash          ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            packageTable.Column(p => p.RowVersion       ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;            
                        
            // Priority 11. Event is left out of the per-set integrity loop and is checked package
            // by package through VerifyEvents instead.
            var eventTable = Table(m => m.Events).Set(Constants.ReservedTablePrefix + "Event", false, priority++, false, null, 2014000000L);

            eventTable.Column(p => p.Id            ).Set(nameof(EventEntity.Id            ), SqlDbType.UniqueIdentifier, IndexColumn : false)       ;            
            // VerifyEvents filters on this column with Equal to collect the events of one package.
            eventTable.Column(p => p.PackageId            ).Set(nameof(EventEntity.PackageId            ), SqlDbType.UniqueIdentifier, IndexColumn : false)       ;            
            // The name-id columns hold Int values, the same type as the lookup tables' Id. They
            // pass IndexColumn as null and are nullable.
            eventTable.Column(p => p.ServerNameId       ).Set(nameof(EventEntity.ServerNameId       ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.StartTime          ).Set(nameof(EventEntity.StartTime          ), SqlDbType.DateTimeOffset, IndexColumn : false, isNullable: true)       ;            
            // Duration and the following plain value columns pass IndexColumn false rather than
            // null.
            eventTable.Column(p => p.Duration           ).Set(nameof(EventEntity.Duration           ), SqlDbType.Int, IndexColumn : false, isNullable: true)              ;            
            eventTable.Column(p => p.ApplicationNameId  ).Set(nameof(EventEntity.ApplicationNameId  ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.ClientHostNameId   ).Set(nameof(EventEntity.ClientHostNameId   ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.LoginNameId        ).Set(nameof(EventEntity.LoginNameId        ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.DatabaseNameId     ).Set(nameof(EventEntity.DatabaseNameId     ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.DatabaseId         ).Set(nameof(EventEntity.DatabaseId         ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.Success            ).Set(nameof(EventEntity.Success            ), SqlDbType.Bit, IndexColumn : null, isNullable: true)              ;            
            eventTable.Column(p => p.ObjectId           ).Set(nameof(EventEntity.ObjectId           ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.SchemaNameId       ).Set(nameof(EventEntity.SchemaNameId       ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.ObjectNameId       ).Set(nameof(EventEntity.ObjectNameId       ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.TransactionId      ).Set(nameof(EventEntity.TransactionId      ), SqlDbType.BigInt, IndexColumn : null, isNullable: true)       ;            
            // Statement text is NVarChar(max) and may be null.
            eventTable.Column(p => p.TextData           ).Set(nameof(EventEntity.TextData           ), SqlDbType.NVarChar     , columnSize : -1    , IndexColumn : false, isNullable: true)              ;   
            eventTable.Column(p => p.Operation          ).Set(nameof(EventEntity.Operation          ), SqlDbType.Int, IndexColumn : false, isNullable: true)              ;            
            eventTable.Column(p => p.AccessedObjectsList).Set(nameof(EventEntity.AccessedObjectsList), SqlDbType.NVarChar     , columnSize : -1    , IndexColumn : false, isNullable: true)              ;            
            eventTable.Column(p => p.Error              ).Set(nameof(EventEntity.Error              ), SqlDbType.Int, IndexColumn : null, isNullable: true)       ;            
            eventTable.Column(p => p.RowTime            ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            eventTable.Column(p => p.RowHash            ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary       , columnSize: 32       , IndexColumn : false)       ;            
            eventTable.Column(p => p.RowVersion         ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;

            // Priority 12. GetVersion reads the Version column from the first entry of this set.
            var centralRepositoryTable = Table(m => m.CentralRepositories).Set(Constants.ReservedTablePrefix + "CentralRepository", true, priority++, null, null, 2014000000L);

            centralRepositoryTable.Column(p => p.SurrogateId       ).Set(Constants.SurrogateIdColumn                  , SqlDbType.UniqueIdentifier                       , IndexColumn : false)       ;
            centralRepositoryTable.Column(p => p.Id                ).Set(nameof(CentralRepositoryEntity.Id                ), SqlDbType.UniqueIdentifier                      , IndexColumn : false)       ;
            centralRepositoryTable.Column(p => p.Name              ).Set(nameof(CentralRepositoryEntity.Name              ), SqlDbType.NVarChar , columnSize: 200            , IndexColumn : false)       ;
            // Version is VarChar(20), and GetVersionLong splits it on dots. Each part must be an
            // integer.
            centralRepositoryTable.Column(p => p.Version           ).Set(nameof(CentralRepositoryEntity.Version           ), SqlDbType.VarChar  , columnSize: 20             , IndexColumn : false)       ;
            centralRepositoryTable.Column(p => p.PreviousVersion   ).Set(nameof(CentralRepositoryEntity.PreviousVersion   ), SqlDbType.VarChar  , columnSize: 20             , IndexColumn : false)       ;
            // A UniqueIdentifier, the same type as EncryptionKey's Id.
            centralRepositoryTable.Column(p => p.DefaultEncryptionKeyId).Set(nameof(CentralRepositoryEntity.DefaultEncryptionKeyId), SqlDbType.UniqueIdentifier                      , IndexColumn : false)       ;
            // A second key reference with the same Guid type.
            centralRepositoryTable.Column(p => p.EvidenceLockerEncryptionKeyId).Set(nameof(CentralRepositoryEntity.EvidenceLockerEncryptionKeyId), SqlDbType.UniqueIdentifier, IndexColumn : false);
            centralRepositoryTable.Column(p => p.RowTime           ).Set(Constants.RowTimeColumn                      , SqlDbType.DateTimeOffset                         , IndexColumn : false)       ;            
            centralRepositoryTable.Column(p => p.RowHash           ).Set(Constants.RowHashColumn                      , SqlDbType.VarBinary  , columnSize: 32            , IndexColumn : false)       ;            
            centralRepositoryTable.Column(p => p.RowVersion        ).Set(Constants.RowVersionColumn                   , SqlDbType.Timestamp                              , IndexColumn : false)       ;                      

            // Constructed directly with the connection settings already assigned by the
            // constructor and with ManagerContext. It therefore needs its columns added to
            // Definition and is not registered.
            EventsView = new View<EventView>(Connection, Transaction, ConnectionString, Constants.ReservedTablePrefix + "EventProxyView", ManagerContext);
            EventsView.Definition.Column(p => p.Id            ).Set(nameof(EventEntity.Id            ), SqlDbType.UniqueIdentifier, IndexColumn : false);
            EventsView.Definition.Column(p => p.RowVersion    ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false);
            // The view exposes resolved names such as ServerName and ApplicationName, where the
            // Event table stores Int ids.
            EventsView.Definition.Column(p => p.ServerName    ).Set(nameof(EventView.ServerName), SqlDbType.NVarChar, columnSize: 256, IndexColumn : false);
            EventsView.Definition.Column(p => p.StartTime     ).Set(nameof(EventView.StartTime), SqlDbType.DateTimeOffset, IndexColumn : false, isNullable: true);
            EventsView.Definition.Column(p => p.Duration      ).Set(nameof(EventView.Duration), SqlDbType.Int, IndexColumn : false, isNullable: true);
            EventsView.Definition.Column(p => p.ApplicationName).Set(nameof(EventView.ApplicationName), SqlDbType.NVarChar, columnSize: 200, IndexColumn : false);
            EventsView.Definition.Column(p => p.ClientHostName).Set(nameof(EventView.ClientHostName), SqlDbType.NVarChar, columnSize: 100, IndexColumn : false);
            EventsView.Definition.Column(p => p.LoginName).Set(nameof(EventView.LoginName), SqlDbType.NVarChar, columnSize: 100, IndexColumn : false);
            EventsView.Definition.Column(p => p.DatabaseName).Set(nameof(EventView.DatabaseName), SqlDbType.NVarChar, columnSize: 100, IndexColumn : false);
            // Nullable Int columns carried over from Event pass IndexColumn null here as well.
            EventsView.Definition.Column(p => p.DatabaseId).Set(nameof(EventView.DatabaseId), SqlDbType.Int, IndexColumn : null, isNullable: true);
            EventsView.Definition.Column(p => p.Success).Set(nameof(EventView.Success), SqlDbType.Bit, IndexColumn : null, isNullable: true);
            EventsView.Definition.Column(p => p.ObjectId).Set(nameof(EventView.ObjectId), SqlDbType.Int, IndexColumn : null, isNullable: true);
            EventsView.Definition.Column(p => p.SchemaName).Set(nameof(EventView.SchemaName), SqlDbType.NVarChar, columnSize: 200, IndexColumn : false);
            EventsView.Definition.Column(p => p.ObjectName).Set(nameof(EventView.ObjectName), SqlDbType.NVarChar, columnSize: 512, IndexColumn : false);
            EventsView.Definition.Column(p => p.TransactionId).Set(nameof(EventView.TransactionId), SqlDbType.BigInt, IndexColumn : null, isNullable: true);
            EventsView.Definition.Column(p => p.TextData).Set(nameof(EventView.TextData), SqlDbType.NVarChar, columnSize: -1, IndexColumn : false, isNullable: true);
            EventsView.Definition.Column(p => p.Operation).Set(nameof(EventView.Operation), SqlDbType.Int, IndexColumn : false, isNullable: true);
            EventsView.Definition.Column(p => p.AccessedObjectsList).Set(nameof(EventView.AccessedObjectsList), SqlDbType.NVarChar, columnSize: -1, IndexColumn : false, isNullable: true);
            EventsView.Definition.Column(p => p.Error).Set(nameof(EventView.Error), SqlDbType.Int, IndexColumn : false, isNullable: true);
            // EventTypeId, EventSource and RowNumber are columns of this view only; the Event
            // table has none of them.
            EventsView.Definition.Column(p => p.EventTypeId).Set(nameof(EventView.EventTypeId), SqlDbType.Int, IndexColumn : false);
            EventsView.Definition.Column(p => p.EventSource).Set(nameof(EventView.EventSource), SqlDbType.Int, IndexColumn : false);
            // RowNumber is a BigInt, like TransactionId.
            EventsView.Definition.Column(p => p.RowNumber).Set(nameof(EventView.RowNumber), SqlDbType.BigInt, IndexColumn: false);

            // Priority 13. The second and fifth arguments are both true, matching its SurrogateId
            // and Deleted columns.
            var dataSourceTable = Table(m => m.DataSources).Set(Constants.ReservedTablePrefix + "DataSource", true, priority++, null, true, 2014000000L);
            // Declared without an IndexColumn argument, so Set's default applies.
            dataSourceTable.Column(p => p.SurrogateId).Set(Constants.SurrogateIdColumn, SqlDbType.UniqueIdentifier)                               ;
            dataSourceTable.Column(p => p.Id         ).Set(nameof(DataSourceEntity.Id)  , SqlDbType.UniqueIdentifier, IndexColumn : false)          ;
            // Name is NVarChar(max), unlike the 200-character names in most other tables.
            dataSourceTable.Column(p => p.Name       ).Set(nameof(DataSourceEntity.Name), SqlDbType.NVarChar, columnSize: -1)                                                 ;
            dataSourceTable.Column(p => p.Data       ).Set(nameof(DataSourceEntity.Data), SqlDbType.VarBinary, columnSize: -1)                                    ;
            dataSourceTable.Column(p => p.Deleted    ).Set(nameof(DataSourceEntity.Deleted), SqlDbType.Bit, IndexColumn : false)                   ;
            dataSourceTable.Column(p => p.RowTime    ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)                  ;            
            dataSourceTable.Column(p => p.RowHash    ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false)       ;            
            dataSourceTable.Column(p => p.RowVersion ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)            ;

            // Priority 14. The second argument is true to match SurrogateId; with no Deleted
            // column, the fifth is null.
            var userOptionsTable = Table(m => m.UserOptions).Set(Constants.ReservedTablePrefix + "UserOptions", true, priority++, null, null, 2014000000L);
            userOptionsTable.Column(p => p.SurrogateId).Set(Constants.SurrogateIdColumn, SqlDbType.UniqueIdentifier)                       ;
            userOptionsTable.Column(p => p.Id         ).Set(nameof(UserOptionsEntity.Id)      , SqlDbType.UniqueIdentifier, IndexColumn : false) ;
            // UserName is NVarChar(200).
            userOptionsTable.Column(p => p.UserName   ).Set(nameof(UserOptionsEntity.UserName), SqlDbType.NVarChar, columnSize: 200)                                                 ;
            // Option data is stored as VarBinary(max).
            userOptionsTable.Column(p => p.Data       ).Set(nameof(UserOptionsEntity.Data)    , SqlDbType.VarBinary , columnSize: -1)                                   ;
            userOptionsTable.Column(p => p.RowTime    ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)                  ;            
            userOptionsTable.Column(p => p.RowHash    ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false)       ;            
            userOptionsTable.Column(p => p.RowVersion ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)            ;
            
            // Priority 15, with SurrogateId and no Deleted column.
            var systemSettingsTable = Table(m => m.SystemSettings).Set(Constants.ReservedTablePrefix + "SystemSettings", true, priority++, null, null, 2014000000L);
            systemSettingsTable.Column(p => p.SurrogateId).Set(Constants.SurrogateIdColumn, SqlDbType.UniqueIdentifier)             ;
            systemSettingsTable.Column(p => p.Id         ).Set(nameof(SystemSettingsEntity.Id), SqlDbType.UniqueIdentifier, IndexColumn : false)        ;
            // Data here is NVarChar(max), whereas DataSource and UserOptions store Data as
            // VarBinary(max).
            systemSettingsTable.Column(p => p.Data       ).Set(nameof(SystemSettingsEntity.Data), SqlDbType.NVarChar, columnSize : -1)                          ;
            systemSettingsTable.Column(p => p.RowTime    ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)             ;            
            systemSettingsTable.Column(p => p.RowHash    ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false)  ;            
            systemSettingsTable.Column(p => p.RowVersion ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)       ;

            // Priority 16. It is the only table whose fifth argument is true while its second is
            // false: it has a Deleted column but no SurrogateId.
            var alertReportsTable = Table(m => m.AlertReports).Set(Constants.ReservedTablePrefix + "AlertReports", false, priority++, null, true, 2014000000L);

            alertReportsTable.Column(p => p.Id                 ).Set(nameof(AlertReportEntity.Id                 ), SqlDbType.UniqueIdentifier, IndexColumn : false)    ;            
            alertReportsTable.Column(p => p.AlertName          ).Set(nameof(AlertReportEntity.AlertName          ), SqlDbType.NVarChar, columnSize : 100     , IndexColumn : false)     ;            
            alertReportsTable.Column(p => p.Severity           ).Set(nameof(AlertReportEntity.Severity           ), SqlDbType.Int, IndexColumn : false)       ;            
            alertReportsTable.Column(p => p.TriggeredOn        ).Set(nameof(AlertReportEntity.TriggeredOn        ), SqlDbType.DateTimeOffset, IndexColumn : false)    ;            
            // Instance names here allow 1000 characters, compared with 200 in Package.
            alertReportsTable.Column(p => p.ComplyInstanceName ).Set(nameof(AlertReportEntity.ComplyInstanceName ), SqlDbType.NVarChar, columnSize : 1000    , IndexColumn : false)     ;            
            alertReportsTable.Column(p => p.Summary            ).Set(nameof(AlertReportEntity.Summary            ), SqlDbType.NVarChar, columnSize : -1      , IndexColumn : false)    ;            
            alertReportsTable.Column(p => p.UserTitle          ).Set(nameof(AlertReportEntity.UserTitle          ), SqlDbType.NVarChar, columnSize : 1000    , IndexColumn : false)     ;            
            alertReportsTable.Column(p => p.UserSummary        ).Set(nameof(AlertReportEntity.UserSummary        ), SqlDbType.NVarChar, columnSize : -1      , IndexColumn : false)    ;            
            // AlertId and EventId are UniqueIdentifiers, the same type as Event's Id.
            alertReportsTable.Column(p => p.AlertId            ).Set(nameof(AlertReportEntity.AlertId            ), SqlDbType.UniqueIdentifier, IndexColumn : false)    ;            
            alertReportsTable.Column(p => p.EventId            ).Set(nameof(AlertReportEntity.EventId            ), SqlDbType.UniqueIdentifier, IndexColumn : false)    ;            
            alertReportsTable.Column(p => p.Deleted            ).Set(nameof(AlertReportEntity.Deleted            ), SqlDbType.Bit, IndexColumn : false)       ;            
            alertReportsTable.Column(p => p.RowTime            ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)             ;            
            alertReportsTable.Column(p => p.RowHash            ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false)  ;            
            alertReportsTable.Column(p => p.RowVersion         ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)       ;

            // Priority 17, keyed by a Guid Id.
            var systemEventsTable = Table(m => m.SystemEvents).Set(Constants.ReservedTablePrefix + "SystemEvent", false, priority++, null, null, 2014000000L);
            systemEventsTable.Column(p => p.Id         ).Set(nameof(SystemEventEntity.Id), SqlDbType.UniqueIdentifier, IndexColumn : false)        ;            
            // StartTime is declared without IndexColumn, so Set's default applies.
            systemEventsTable.Column(p => p.StartTime  ).Set(nameof(SystemEventEntity.StartTime), SqlDbType.DateTimeOffset) ;
            systemEventsTable.Column(p => p.EventTypeId).Set(nameof(SystemEventEntity.EventTypeId), SqlDbType.Int, IndexColumn : false);
            // Named arguments may come in any order, so listing columnSize after IndexColumn
            // changes nothing.
            systemEventsTable.Column(p => p.ServerName).Set(nameof(SystemEventEntity.ServerName), SqlDbType.NVarChar, IndexColumn : false, columnSize: 256);
            systemEventsTable.Column(p => p.TextData   ).Set(nameof(SystemEventEntity.TextData), SqlDbType.NVarChar, IndexColumn : false, columnSize: -1)       ;            
            systemEventsTable.Column(p => p.RowTime    ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)            ;            
            systemEventsTable.Column(p => p.RowHash    ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false) ;            
            systemEventsTable.Column(p => p.RowVersion ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)       ;            

            // Priority 18. It is the only table whose trailing number is 2015010000 rather than
            // 2014000000. On GetVersionLong's scale that reads as 2015.10.0.
            var reportDefinitionTable = Table(m => m.ReportDefinitions).Set(Constants.ReservedTablePrefix + "ReportDefinition", true, priority++, null, true, 2015010000L);
            reportDefinitionTable.Column(p => p.SurrogateId    ).Set(Constants.SurrogateIdColumn, SqlDbType.UniqueIdentifier)                            ;
            reportDefinitionTable.Column(p => p.Id             ).Set(nameof(ReportDefinitionEntity.Id             ), SqlDbType.UniqueIdentifier, IndexColumn : false) ;
            reportDefinitionTable.Column(p => p.UserName       ).Set(nameof(ReportDefinitionEntity.UserName       ), SqlDbType.NVarChar, columnSize : 200)    ;
            reportDefinitionTable.Column(p => p.DefinitionName ).Set(nameof(ReportDefinitionEntity.DefinitionName ), SqlDbType.NVarChar, columnSize : 200) ;
            // DefinitionData is the only nullable column of this table.
            reportDefinitionTable.Column(p => p.DefinitionData ).Set(nameof(ReportDefinitionEntity.DefinitionData ), SqlDbType.VarBinary, columnSize : -1, isNullable: true)    ;
            reportDefinitionTable.Column(p => p.Deleted        ).Set(nameof(ReportDefinitionEntity.Deleted        ), SqlDbType.Bit, IndexColumn : false);
            reportDefinitionTable.Column(p => p.RowTime        ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)                   ;
            reportDefinitionTable.Column(p => p.RowHash        ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false)        ;
            reportDefinitionTable.Column(p => p.RowVersion     ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)                 ;

            // Priority 19. Its fourth argument is false, as for Event.
            var beforeAfterEventTable = Table(m => m.BeforeAfterEvents).Set(Constants.ReservedTablePrefix + "BeforeAfterEvent", false, priority++, false, null, 2014000000L);
            // Id is declared with only a name and a type.
            beforeAfterEventTable.Column(p => p.Id             ).Set(nameof(BeforeAfterEventEntity.Id            ), SqlDbType.UniqueIdentifier)   ;
            beforeAfterEventTable.Column(p => p.ServerNameId   ).Set(nameof(BeforeAfterEventEntity.ServerNameId  ), SqlDbType.Int, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.StartTime      ).Set(nameof(BeforeAfterEventEntity.StartTime     ), SqlDbType.DateTimeOffset, IndexColumn : false, isNullable: true);
            beforeAfterEventTable.Column(p => p.ApplicationNameId).Set(nameof(BeforeAfterEventEntity.ApplicationNameId), SqlDbType.Int, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.ClientHostNameId).Set(nameof(BeforeAfterEventEntity.ClientHostNameId), SqlDbType.Int, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.LoginNameId    ).Set(nameof(BeforeAfterEventEntity.LoginNameId   ), SqlDbType.Int, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.DatabaseNameId ).Set(nameof(BeforeAfterEventEntity.DatabaseNameId), SqlDbType.Int, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.SchemaNameId   ).Set(nameof(BeforeAfterEventEntity.SchemaNameId  ), SqlDbType.Int, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.ObjectNameId   ).Set(nameof(BeforeAfterEventEntity.ObjectNameId  ), SqlDbType.Int, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.TransactionId  ).Set(nameof(BeforeAfterEventEntity.TransactionId ), SqlDbType.BigInt, IndexColumn : null, isNullable: true);
            beforeAfterEventTable.Column(p => p.Operation      ).Set(nameof(BeforeAfterEventEntity.Operation     ), SqlDbType.Int, IndexColumn : false, isNullable: true);
            beforeAfterEventTable.Column(p => p.RowTime        ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)           ;            
            beforeAfterEventTable.Column(p => p.RowHash        ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false);            
            beforeAfterEventTable.Column(p => p.RowVersion     ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)      ;

            // Priority 20, the last table declared.
            var beforeAfterChangeTable = Table(m => m.BeforeAfterChanges).Set(Constants.ReservedTablePrefix + "BeforeAfterChange", false, priority++, false, null, 2014000000L);
            beforeAfterChangeTable.Column(p => p.Id             ).Set(nameof(BeforeAfterChangeEntity.Id            ), SqlDbType.UniqueIdentifier)   ;
            // isNullable false is given explicitly, unlike the nullable id columns of Event.
            beforeAfterChangeTable.Column(p => p.BeforeAfterEventId).Set(nameof(BeforeAfterChangeEntity.BeforeAfterEventId), SqlDbType.UniqueIdentifier, IndexColumn : null, isNullable: false);
            beforeAfterChangeTable.Column(p => p.RowId            ).Set(nameof(BeforeAfterChangeEntity.RowId           ), SqlDbType.Int, IndexColumn : null, isNullable: false);
            beforeAfterChangeTable.Column(p => p.ColumnNameId     ).Set(nameof(BeforeAfterChangeEntity.ColumnNameId    ), SqlDbType.Int, IndexColumn : null, isNullable: false);
            // Uses positional arguments after the type, so the values must follow Set's parameter
            // order, unlike the named calls elsewhere.
            beforeAfterChangeTable.Column(p => p.BeforeValue      ).Set(nameof(BeforeAfterChangeEntity.BeforeValue     ), SqlDbType.NVarChar, -1, null, null, null, true);
            beforeAfterChangeTable.Column(p => p.AfterValue       ).Set(nameof(BeforeAfterChangeEntity.AfterValue      ), SqlDbType.NVarChar, -1, null, null, null, true);
            beforeAfterChangeTable.Column(p => p.RowTime          ).Set(Constants.RowTimeColumn, SqlDbType.DateTimeOffset, IndexColumn : false)         ;            
            beforeAfterChangeTable.Column(p => p.RowHash          ).Set(Constants.RowHashColumn, SqlDbType.VarBinary, columnSize: 32, IndexColumn : false);            
            beforeAfterChangeTable.Column(p => p.RowVersion       ).Set(Constants.RowVersionColumn, SqlDbType.Timestamp, IndexColumn : false)      ;
            
            // Like EventsView, constructed directly and not registered, so Save never writes
            // through it.
            BeforeAfterChangesView = new View<BeforeAfterChangeView>(Connection, Transaction, ConnectionString, Constants.ReservedTablePrefix + "BeforeAfterChangeProxyView", ManagerContext);
            // This is the only definition in this class that sets RequestCryptoSession, and it is
            // set before any column is added.
            BeforeAfterChangesView.Definition.RequestCryptoSession = true;
            BeforeAfterChangesView.Definition.Column(p => p.Id             ).Set(nameof(BeforeAfterChangeView.Id            ), SqlDbType.UniqueIdentifier)   ;
            BeforeAfterChangesView.Definition.Column(p => p.BeforeAfterEventId).Set(nameof(BeforeAfterChangeView.BeforeAfterEventId), SqlDbType.UniqueIdentifier, IndexColumn : null, isNullable: false);
            BeforeAfterChangesView.Definition.Column(p => p.RowId            ).Set(nameof(BeforeAfterChangeView.RowId           ), SqlDbType.Int, IndexColumn : null, isNullable: false);
            // The view exposes ColumnName as text where the table stores ColumnNameId.
            BeforeAfterChangesView.Definition.Column(p => p.ColumnName     ).Set(nameof(BeforeAfterChangeView.ColumnName    ), SqlDbType.NVarChar, columnSize: 200, IndexColumn : false);
            // BeforeValue and AfterValue are nullable NVarChar(max), as in the table.
            BeforeAfterChangesView.Definition.Column(p => p.BeforeValue      ).Set(nameof(BeforeAfterChangeView.BeforeValue     ), SqlDbType.NVarChar, columnSize: -1, IndexColumn : null, isNullable: true);
            BeforeAfterChangesView.Definition.Column(p => p.AfterValue       ).Set(nameof(BeforeAfterChangeView.AfterValue      ), SqlDbType.NVarChar, columnSize: -1, IndexColumn : null, isNullable: true);
        }
        //@formatter:on
        #endregion

        #region static API
        /// <summary>
        /// Removes an instance from the CRD
        /// </summary>
        /// <param name="instanceToRemove">The instance to remove</param>
        public void RemoveInstance(InstanceId instanceToRemove)
        {
            // ComplyInstances is shared state; it is cleared first so only this instance is
            // matched, and again at the end so later queries are not restricted to it.
            Logger.Info("Removing instance {0} from CRD", instanceToRemove.Name.FullName);
            ComplyInstances.Clear();

            // Cluster instances are matched by ClusterName, so every node row of that cluster
            // matches. Standalone ones are matched by ServerName equal to the full name.
            if (instanceToRemove.Name.IsCluster)
            {
                ComplyInstances.AppendFilter(i => i.ClusterName, EntitySetFilterConstants.Equal, instanceToRemove.Name.ClusterName);
            }
            else
            {
                ComplyInstances.AppendFilter(i => i.ServerName, EntitySetFilterConstants.Equal, instanceToRemove.Name.FullName);
            }

            // IsCentralInstance must also equal the IsCentral value of the instance being removed.
            ComplyInstances.AppendFilter(i => i.IsCentralInstance, EntitySetFilterConstants.Equal, instanceToRemove.IsCentral);
                
            // When nothing matches, only an error is logged and nothing is saved.
            if (ComplyInstances.Count == 0)
            {
                Logger.Error("Instance wasn't found in CRD.");
                ComplyInstances.Clear();
                return;
            }

            // ToList takes a snapshot, so Remove can change the set while this loop runs over the
            // copy.
            foreach (ComplyInstanceEntity instanceEntity in ComplyInstances.ToList())
            {
                if (!ComplyInstances.Remove(instanceEntity))
                {
                    // Throwing here skips both Save and the final Clear. The filter and any
                    // removals already made stay pending in ComplyInstances.
                    throw new ArgumentException("Couldn't remove instance from CRD.");
                }
            }
            // Save writes every registered set, so pending changes in other sets are committed
            // together with the removal.
            Save();
            ComplyInstances.Clear();
        }
        
        #region Data loading/saving operations
        #region Inner operations


        /// <summary>
        /// Tests if the auditing instance with suggested identity exists
        /// </summary>
        /// <param name="id">suggested instance identity</param>
        /// <returns>true if an instance exist</returns>
        public bool AuditingInstancesExists(InstanceId id)
        {
            // Counts every match instead of stopping at the first. The result reflects what
            // ComplyInstances currently holds, compared with InstanceId's == operator.
            return ComplyInstances.Where(c => c.AsInstanceId() == id).Count() > 0;
        }

        /// <summary>
        /// Gets a collection of auditing instances coming from this CRD
        /// </summary>
        /// <returns>collection of instance names</returns>
        public IEnumerable<ComplyInstanceEntity> GetAuditingInstances()
        {
            // Leaves out central repository entries and returns only audited instances.
            return ComplyInstances.Where(c => !c.IsCentralInstance);
        }

        /// <summary>
        /// Gets the instant license count
        /// </summary>
        /// <returns>number of licensed instances</returns>
        public int GetAuditingInstancesLicenseCount(InstanceId excludeNode = null)
        {
            // Only non-central entries count. For standalone A and B plus cluster C (nodes C1 and
            // C2) and cluster D (node D1), the result is 2 + 2 = 4. Excluding a node of C gives 2
            // + 1 = 3.
            var items = ComplyInstances.Where(c => !c.IsCentralInstance);

            // Standalone nodes are counted once per row.
            int numOfDistinctNonClusterNodes = items.Where(s => !s.IsCluster).Count();
            var clusters = items.Where(s => s.IsCluster);
            // Only a cluster excludeNode has an effect. A standalone one, or null, leaves the
            // count unchanged.
            if (excludeNode != null && excludeNode.Name.IsCluster)
            {
                // The excluded cluster is compared case-insensitively under the current culture.
                // The grouping below uses the default case-sensitive string comparison.
                clusters = items.Where(s => s.IsCluster).Where(s => !excludeNode.Name.ClusterName.Equals(s.ClusterName, StringComparison.CurrentCultureIgnoreCase));
            }

            // Each distinct ClusterName counts once, however many nodes it has.
            int numOfDistinctClusters = clusters.GroupBy(p => p.ClusterName).Select(s => s.Key).Count();
            return numOfDistinctNonClusterNodes + numOfDistinctClusters;
        }
        #endregion

        #region Central repository operations
        /// <summary>
        /// Takes the Version string of the first entry that CentralRepositories yields, so that set
        /// must hold at least one entry.
        /// </summary>
        public string GetVersion()
        {
            return CentralRepositories.FirstOrDefault().Version;
        }

        long GetVersionLong()
        {
            // The dot-separated parts are weighted 1,000,000, then 1,000, then 1. "2015.1.0" gives
            // 2015001000 and "2014.0.0" gives 2014000000.
            var ver = GetVersion().Split('.');
            var power = (int)1E6;
            long result = 0;
            // A fourth part gets weight 0, because 1 / 1000 is 0 in integer division, so
            // "2014.0.0.7" still gives 2014000000. A version with fewer parts simply adds less.
            for (int i = 0; i < ver.Length; ++i)
            {
                // int.Parse rejects non-numeric parts with FormatException. The product is
                // computed in int before it is added to the long, so the first part must stay at
                // or below 2147 to fit.
                result += int.Parse(ver[i]) * power;
                power = power / 1000;
            }

            return result;
        }

        /// <summary>
        /// Gets the table definition of an entity set, creating and registering the entity set when needed
        /// </summary>
        /// <returns>table definition of the entity set</returns>
        public ComplyTable<T> Table <T>(System.Linq.Expressions.Expression<Func<DatabaseManager, EntitySet<T>>> func) where T: IBaseEntity
        {
            // The name serves both as the dictionary key and as the property looked up by
            // GetProperty, so the expression must select a public property of this class.
            string name = Meta.GetName(func);
            IEntitySet entitySet = null;
            // A second call for the same property returns the existing definition without creating
            // another set.
            if(!m_allEntitySets.TryGetValue(name, out entitySet))
            {
                entitySet = new EntitySet<T>(new ComplyTable<T>());
                // Only a non-default context is copied; otherwise the new set keeps the context it
                // starts with.
                if (ManagerContext != ManagerContext.Default)
                {
                    entitySet.ManagerContext = ManagerContext;
                }
                m_allEntitySets[name] = entitySet;
                // Assigning the property by reflection is how DataSources, Events and the others
                // become non-null before InitializeEntitySetsConnection uses them.
                GetType().GetProperty(name).SetValue(this, entitySet);
            }

            // The cast through object turns whatever type IEntitySet.ComplyTable declares into
            // ComplyTable<T>. It throws InvalidCastException if the name was first registered with
            // another entity type.
            return (ComplyTable<T>)(object)entitySet.ComplyTable;
        }

        #endregion
        #endregion
        #endregion
    }
}
