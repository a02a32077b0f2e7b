/*
 * Loads audit packages into the CRD database. Packages arrive either through ProcessPackage or as
 * files found in the received-packages folder. Files present on disk are tracked by name in
 * m_availablePackages, and packages handed over for loading are tracked in m_scheduledPackages,
 * capped at MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED. Each load runs through Invoke and then queues
 * ProcessNextPackage, so loading keeps pulling from the available set until nothing unscheduled is
 * left. A loaded file is deleted, and a failed one is moved to quarantine. The actor also imports
 * before/after events and archives the database, and it starts or stops itself on configuration
 * changes; Started must run first because it creates the caches and both dictionaries.
 */
using SelsaRen.Audit.Crd.Api;
using SelsaRen.Audit.Crd.Api.ProxyView;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Common.Logging;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IsolationLevel = System.Data.IsolationLevel;
using JetBrains.Annotations;

namespace SelsaRen.Audit.Processor.Central
{
    public class PackageLoadingActor : WorkerActor<CentralManagerActor>
    {
        /// <summary>
        /// Lock taken by Started and by ArchiveDatabase when the actor is stopped, so those two do
        /// not interleave their setup work.
        /// </summary>
        private readonly object m_archivingSync = new object();
        /// <summary>
        /// Keys are bare file names inside ReceivedPackagesFolder, not full paths; the bool value
        /// is always written as true, so only the keys matter.
        /// </summary>
        private ConcurrentDictionary<string, bool> m_availablePackages;
        /// <summary>
        /// Lookup cache used for normal package loads. It is rebuilt in Started and after
        /// archiving, so ids are re-read from the current database.
        /// </summary>
        private Lookups m_localCache;
        /// <summary>
        /// Separate lookup cache used only by ImportBeforeAfterEvents.
        /// </summary>
        private Lookups m_localCacheForBeforeAfter;
        private int MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED = 20;
        /// <summary>
        /// Packages handed to ProcessPackageInternal and not yet removed or quarantined; its Count
        /// is the buffer level compared against the cap.
        /// </summary>
        private ConcurrentDictionary<string, bool> m_scheduledPackages;

        public PackageLoadingActor(CentralManagerActor centralManagerActor)
            : base(centralManagerActor)
        {
            // Subscribes in the constructor so configuration changes can start this actor even
            // before its first Start.
            centralManagerActor.ConfigurationChanged += CentralManagerActorOnConfigurationChanged;
        }

        public bool HasScheduledPackages => m_scheduledPackages.Count > 0;

        protected override bool SupportsPeriodicalCallback => true;

        /// <summary>
        /// Copies an audit event into a database row. InitializeLookupValues must already have
        /// filled auditEvent.LookupIds, or the name ids are copied unset.
        /// </summary>
        public static EventEntity CreateEventEntity([NotNull] AuditEvent auditEvent, System.Guid packageId)
        {
            EventEntity eventEntity = new EventEntity();
            eventEntity.Id = auditEvent.Id;
            eventEntity.PackageId = packageId;
            eventEntity.RowTime = System.DateTimeOffset.Now;
            eventEntity.ServerNameId = auditEvent.LookupIds.ServerNameId;
            eventEntity.StartTime = auditEvent.StartTime;
            eventEntity.Duration = auditEvent.Duration;
            eventEntity.ApplicationNameId = auditEvent.LookupIds.ApplicationNameId;
            eventEntity.ClientHostNameId = auditEvent.LookupIds.ClientHostNameId;
            eventEntity.LoginNameId = auditEvent.LookupIds.LoginNameId;
            eventEntity.DatabaseNameId = auditEvent.LookupIds.DatabaseNameId;
            eventEntity.DatabaseId = auditEvent.DatabaseId;
            eventEntity.Success = auditEvent.Success;
            eventEntity.ObjectId = auditEvent.ObjectId;
            eventEntity.SchemaNameId = auditEvent.LookupIds.SchemaNameId;
            eventEntity.ObjectNameId = auditEvent.LookupIds.ObjectNameId;
            eventEntity.TransactionId = auditEvent.TransactionId;
            eventEntity.TextData = auditEvent.TextData;
            eventEntity.Operation = (int)auditEvent.Operation;
            eventEntity.AccessedObjectsList = auditEvent.AccessedObjectsListFormatted;
            eventEntity.Error = auditEvent.Error;
            // The row hash is computed last, after every field is assigned; a field set after this
            // line would not be covered by RowHash.
            eventEntity.RowHash = (byte[])ComplyDataIntegrity.CalculateProprietaryVarHash(eventEntity);
            return eventEntity;
        }

        /// <summary>
        /// Returns bare file names, oldest creation time first, with ties broken by name. At most
        /// 5000 candidates come from GetPossiblePackages, and that cap is applied before sorting.
        /// </summary>
        public static IEnumerable<string> GetPackages(string fromFolder)
        {
            return GetPossiblePackages(fromFolder)
                .Select(fullFileName => new
                {
                    fullFileName,
                    creationTime = File.GetCreationTime(fullFileName)
                })
                .Select(a => new
                {
                    creationTime = a.creationTime,
                    fileName = Path.GetFileName(a.fullFileName)
                })
                .OrderBy(a => a.creationTime)
                .ThenBy(a => a.fileName)
                .Select(a => a.fileName);
        }

        /// <summary>
        /// The lookup ids are resolved before the transaction opens. The serializable transaction
        /// then makes the existence check and the inserts one unit: a package id already in the
        /// database commits nothing, so reloading the same file adds no duplicate events. Any
        /// exception rolls back and is rethrown for the caller to quarantine.
        /// </summary>
        public static void LoadPackageIntoCrd([NotNull] Package package, [NotNull] string crdConnectionString,
            [NotNull] Lookups cache)
        {
            InitializeLookupValues(package.Events, cache);
            using (var cnn = SqlHelper.OpenConnection(crdConnectionString))
            using (var tran = cnn.BeginTransaction(IsolationLevel.Serializable))
                try
                {
                    var manager = new DatabaseManager(cnn, tran);
                    if (!IsPackageInserted(manager, package))
                    {
                        // Without AsOrdered, PLINQ does not guarantee that this list keeps the
                        // order of package.Events. The same list feeds both the package hash and
                        // the bulk insert.
                        var events = package.Events.AsParallel()
                            .Select(a => CreateEventEntity(a, package.Id)).ToList();
                        // The package row is added before the events and system events, all inside
                        // the same transaction.
                        InsertPackage(manager, package, events);
                        BulkInsertEvents(cnn, tran, events);
                        var systemEvents = package.SystemEvents
                            .Select(a => CreateSystemEventEntity(a, package.ServerName)).ToList();
                        InsertSystemEvents(manager, systemEvents);
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
        }

        /// <summary>
        /// While running, archiving is queued through Invoke alongside package loads. When stopped,
        /// it runs on a new task started under m_archivingSync.
        /// </summary>
        public Task ArchiveDatabase()
        {
            if (IsRunning)
                return Invoke(() => ArchiveDatabaseInternal(), false);
            lock (m_archivingSync)
                return Task.Factory.StartNew(() => ArchiveDatabaseInternal());
        }

        /// <summary>
        /// When the actor is not running, the file is only saved; the scan in Started or the
        /// periodic callback picks it up later. When running, the save is asynchronous, and its
        /// callback marks the file as available.
        /// </summary>
        public void ProcessPackage([NotNull] Package package)
        {
            /*If Core actor is not running (service starting or stopping) just save the file*/
            if (!IsRunning)
            {
                package.SaveToFile(ManagerActor.Data.ReceivedPackagesFolder);
                return;
            }

            var task = package.SaveToFileAsync(ManagerActor.Data.ReceivedPackagesFolder,
                () => { m_availablePackages[package.FileName] = true; });
            // The buffer is full, so the package is not scheduled now. After the save completes it
            // sits in m_availablePackages, and a later ProcessNextPackage loads it from disk.
            if (m_scheduledPackages.Count >= MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED)
            {
                task.Wait();
                return;
            }
            ProcessPackageInternal(package);
            // Waits for the save in both branches, so the file exists on disk before the caller
            // returns.
            task.Wait();
        }

        /// <summary>
        /// Returns an error reply instead of queuing when stopped; otherwise the import runs
        /// through Invoke and its reply is passed back.
        /// </summary>
        internal async Task<ReplyMessage<CommBeforeAfterPackageMessage>> ProcessBeforeAfterPackage(
            [NotNull] BeforeAfterAuditEvent[] events)
        {
            if (!IsRunning)
                return new ReplyMessage<CommBeforeAfterPackageMessage>(
                    "Can't import before after data - actor is not running");
            return
                await Invoke(() => ImportBeforeAfterEvents(events), false);
        }

        /// <summary>
        /// A periodic rescan picks up files saved while the actor was stopped, and restarts the
        /// chain after a connection failure ended it.
        /// </summary>
        protected override void PeriodicalCallback()
        {
            CheckPackagesOnFs();
        }

        /// <summary>
        /// The dictionaries are recreated on every start, so scheduled state from an earlier run is
        /// dropped. CheckPackagesOnFs then rebuilds the available set from the folder.
        /// </summary>
        protected override void Started()
        {
            lock (m_archivingSync)
            {
                m_localCache =
                    new Lookups(new DatabaseManager(ManagerActor.CrdConnectionString, true));
                m_localCacheForBeforeAfter =
                    new Lookups(new DatabaseManager(ManagerActor.CrdConnectionString, true));
                // Case-insensitive keys make names that differ only in case count as the same
                // file.
                m_scheduledPackages =
                    new ConcurrentDictionary<string, bool>(System.StringComparer.CurrentCultureIgnoreCase);
                m_availablePackages =
                    new ConcurrentDictionary<string, bool>(System.StringComparer.CurrentCultureIgnoreCase);
                CheckPackagesOnFs();
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction, so a rollback in LoadPackageIntoCrd also undoes
        /// the bulk copy. BatchSize equals the event count, so all rows go in one batch; with zero
        /// events BatchSize is 0, which SqlBulkCopy also treats as a single batch.
        /// </summary>
        private static void BulkInsertEvents(System.Data.SqlClient.SqlConnection cnn,
            System.Data.SqlClient.SqlTransaction tran, IEnumerable<EventEntity> events)
        {
            using (
                var sbc = new System.Data.SqlClient.SqlBulkCopy(cnn, System.Data.SqlClient.SqlBulkCopyOptions.Default,
                    tran))
            {
                sbc.BatchSize = events.Count();
                sbc.DestinationTableName = "SelsaRen.Event";
                // SqlBulkCopy measures this timeout in seconds.
                sbc.BulkCopyTimeout = 100000;
                sbc.WriteToServer(new BulkInsertPackageReader(events));
            }
        }

        /// <summary>
        /// Each call creates a new Guid, so system events have no natural key. Duplicates are
        /// avoided only by the package-level IsPackageInserted check.
        /// </summary>
        private static SystemEventEntity CreateSystemEventEntity([NotNull] SystemEventData a, string serverName)
        {
            var systemEvent =
                new SystemEventEntity();
            systemEvent.Id = System.Guid.NewGuid();
            systemEvent.EventTypeId = (int) a.EventType;
            systemEvent.StartTime = a.StartTime;
            systemEvent.TextData = a.TextData;
            systemEvent.ServerName = serverName;
            return systemEvent;
        }

        /// <summary>
        /// Only the top folder is searched, and enumeration stops at 5000 files, so a larger
        /// backlog is worked through over several scans.
        /// </summary>
        private static IEnumerable<string> GetPossiblePackages(string fromFolder)
        {
            DirectoryInfo d =
                new DirectoryInfo(fromFolder);
            List<string> packages =
                new List<string>();
            foreach (FileInfo f in d.EnumerateFiles("*.SelsaRenComplyPackage", SearchOption.TopDirectoryOnly))
            {
                packages.Add(f.FullName);
                if (packages.Count >= 5000)
                {
                    break;
                }
            }
            return packages;
        }

        /// <summary>
        /// Updates the events in place, writing cache ids into each LookupIds. Before/after events
        /// get a column id for every row value. Other events get a fresh AccessListIds list, so a
        /// repeated call replaces the tuples rather than appending to them.
        /// </summary>
        private static void InitializeLookupValues([NotNull] IEnumerable<AuditEvent> events, [NotNull] Lookups cache)
        {
            foreach (var auditEvent in events)
            {
                auditEvent.LookupIds.ServerNameId = cache.ServerName.GetSafeValue(auditEvent.ServerName);
                auditEvent.LookupIds.ApplicationNameId = cache.ApplicationName.GetSafeValue(auditEvent.ApplicationName);
                auditEvent.LookupIds.ClientHostNameId = cache.ClientHostName.GetSafeValue(auditEvent.ClientHostName);
                auditEvent.LookupIds.LoginNameId = cache.LoginName.GetSafeValue(auditEvent.LoginName);
                auditEvent.LookupIds.DatabaseNameId = cache.DatabaseName.GetSafeValue(auditEvent.DatabaseName);
                auditEvent.LookupIds.SchemaNameId = cache.SchemaName.GetSafeValue(auditEvent.SchemaName);
                auditEvent.LookupIds.ObjectNameId = cache.ObjectName.GetSafeValue(auditEvent.ObjectName);

                if (auditEvent is BeforeAfterAuditEvent)
                {
                    foreach (var row in ((BeforeAfterAuditEvent)auditEvent).Rows)
                    {
                        foreach (var value in row.Values)
                        {
                            value.LookupIds.ColumnNameId = cache.ColumnName.GetSafeValue(value.Column);
                        }
                    }
                }
                else
                {
                    auditEvent.LookupIds.AccessListIds =
                    new List<System.Tuple<int?, int?>>();

                auditEvent.AccessListTyped.ForEach(a =>
                {
                    int? schemaId = cache.SchemaName.GetSafeValue(a.Schema);
                    int? objectNameId = cache.ObjectName.GetSafeValue(a.Name);

                    // One (schema id, object name id) tuple is added per access-list entry, in
                    // access-list order.
                    auditEvent.LookupIds.AccessListIds.Add(
                        System.Tuple.Create<int?, int?>(schemaId, objectNameId));
                });
                }
            }
        }

        /// <summary>
        /// NoOfEvents and the cumulative hash both come from the same events list that is
        /// bulk-inserted. The hash is taken over the row hashes in that list's order.
        /// </summary>
        private static void InsertPackage(DatabaseManager manager, Package package, List<EventEntity> events)
        {
            PackageEntity entity = new PackageEntity();
            entity.Id = package.Id;
            entity.ComplyInstanceName = package.ServerName;
            entity.CreateTime = System.DateTimeOffset.Now;
            entity.NoOfEvents = events.Count;
            entity.ServerName = package.ServerName;
            entity.ReferencingEventsHash = (byte[])(HashType)ComplyDataIntegrity.CalculateCumulativeHash(
                events.Select(e => e.RowHash));
            manager.Packages.Add(entity);
            manager.Save(manager.Packages);
        }

        private static void InsertSystemEvents(DatabaseManager manager, List<SystemEventEntity> list)
        {
            list.ForEach(a => manager.SystemEvents.Add(a));
            manager.Save();
        }

        /// <summary>
        /// The filter is applied to manager.Packages, and Clear is called before InsertPackage
        /// reuses the same set to add the new row.
        /// </summary>
        private static bool IsPackageInserted([NotNull] DatabaseManager manager, [NotNull] Package package)
        {
            manager.Packages.AppendFilter(p => p.Id, EntitySetFilterConstants.Equals, package.Id);
            var dbPackage = manager.Packages.FirstOrDefault();
            manager.Packages.Clear();
            return dbPackage != null;
        }

        /// <summary>
        /// After the database is renamed and the proxy views are recreated, both caches are rebuilt
        /// from new DatabaseManager instances, so later loads do not use ids read before the
        /// archive.
        /// </summary>
        private void ArchiveDatabaseInternal()
        {
            Logger.Info("Starting Archiving");
            CrdArchive.ArchiveDatabaseByRenaming(ManagerActor.CrdConnectionString);
            ProxyViewGenerator.RecreateProxyViews(ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);
            m_localCache =
                new Lookups(new DatabaseManager(ManagerActor.CrdConnectionString, true));
            m_localCacheForBeforeAfter =
                new Lookups(new DatabaseManager(ManagerActor.CrdConnectionString, true));
            Logger.Info("Archiving finished successfully");
            
        }

        /// <summary>
        /// The first test stops whenever the manager is not activated, even if this actor is not
        /// running. Starting needs all three: configuration not stopped, actor not running, and
        /// manager activated.
        /// </summary>
        private void CentralManagerActorOnConfigurationChanged(object sender, System.EventArgs eventArgs)
        {
            if ((ManagerActor.Configuration.IsStopped && IsRunning) ||
                !ManagerActor.IsActivated)
            {
                Logger.Info("Stopping PackageLoadingActor (on configuration change)");
                Stop();
            }

            if (!ManagerActor.Configuration.IsStopped && !IsRunning &&
                ManagerActor.IsActivated)
            {
                Logger.Info("Starting PackageLoadingActor (on configuration change)");
                Start();
            }
        }

        /// <summary>
        /// Existing keys are only overwritten with true. A file that was quarantined but could not
        /// be moved appears here again and is retried.
        /// </summary>
        private Task CheckPackagesOnFs()
        {
            return Invoke(() =>
            {
                var packages = GetPackages(ManagerActor.Data.ReceivedPackagesFolder);
                foreach (var package in packages)
                    m_availablePackages[package] = true;

                // Restarts the processing chain after every scan, whether or not new files were
                // found.
                ForceInvoke(() => ProcessNextPackage());
            }, false);
        }

        /// <summary>
        /// Lookup resolution runs outside the try, so a failure there propagates as an exception
        /// rather than an error reply. Everything added below is written by a single Save at the
        /// end; if that fails, the whole batch is reported as one error.
        /// </summary>
        private ReplyMessage<CommBeforeAfterPackageMessage> ImportBeforeAfterEvents(
            [NotNull] BeforeAfterAuditEvent[] events)
        {
            InitializeLookupValues(events, m_localCacheForBeforeAfter);
            try
            {
                DatabaseManager dbManager =
                    new DatabaseManager(ManagerActor.CrdConnectionString, true);
                foreach (var auditEvent in events)
                {
                    BeforeAfterEventEntity entity = new BeforeAfterEventEntity();
                    entity.Id = System.Guid.NewGuid();
                    entity.ServerNameId = auditEvent.LookupIds.ServerNameId;
                    entity.StartTime = auditEvent.StartTime;
                    entity.ApplicationNameId = auditEvent.LookupIds.ApplicationNameId;
                    entity.ClientHostNameId = auditEvent.LookupIds.ClientHostNameId;
                    entity.LoginNameId = auditEvent.LookupIds.LoginNameId;
                    entity.DatabaseNameId = auditEvent.LookupIds.DatabaseNameId;
                    entity.SchemaNameId = auditEvent.LookupIds.SchemaNameId;
                    entity.ObjectNameId = auditEvent.LookupIds.ObjectNameId;
                    entity.TransactionId = auditEvent.TransactionId;
                    entity.Operation = (int)auditEvent.Operation;

                    // RowId increments whenever the row Id differs from the previous row's. For
                    // example, row Ids A, A, B, A give RowIds 0, 0, 1, 2. An empty Guid on the
                    // first row is replaced by the next row's Id without incrementing.
                    var rowId = 0;
                    var id = System.Guid.Empty;

                    foreach (var auditEventRow in auditEvent.Rows)
                    {
                        if (id == System.Guid.Empty)
                        {
                            id = auditEventRow.Id;
                        }

                        if (id != auditEventRow.Id)
                        {
                            rowId++;
                            id = auditEventRow.Id;
                        }

                        foreach (var auditEventRowValue in auditEventRow.Values)
                        {
                            BeforeAfterChangeEntity change =
                                new BeforeAfterChangeEntity();
                            change.Id = System.Guid.NewGuid();
                            change.BeforeAfterEventId = entity.Id;
                            change.RowId = rowId;
                            // A value with no resolved column id throws here, and the catch below
                            // turns that into the error reply.
                            change.ColumnNameId = auditEventRowValue.LookupIds.ColumnNameId.Value;
                            // Values that are not strings are stored as null.
                            change.BeforeValue = auditEventRowValue.BeforeValue as string;
                            change.AfterValue = auditEventRowValue.Value as string;

                            dbManager.BeforeAfterChanges.Add(change);
                        }
                    }

                    dbManager.BeforeAfterEvents.Add(entity);
                }

                dbManager.Save();
                return new ReplyMessage<CommBeforeAfterPackageMessage>();
            }
            catch (System.Exception ex)
            {
                Logger.Exception(ex);
                return new ReplyMessage<CommBeforeAfterPackageMessage>("Error saving before after data");
            }
        }

        /// <summary>
        /// The error event is written before the move is attempted. If the move fails, the file
        /// stays in the received folder. It is still removed from both dictionaries, so the next
        /// folder scan adds it back and it can be loaded again.
        /// </summary>
        private void MoveToQuarantine(string fileName, string reason)
        {
            var packageName = Path.GetFileName(fileName);
            string reasonForSnmpTrap = string.Format("Package loading failed. Package {0} will be moved to quarantine folder due to following error: {1}", packageName, reason);
            ManagerActor.WriteErrorEvent(reasonForSnmpTrap, true);
            var destFileName = Path.Combine(ManagerActor.Data.QuarantineFolder, packageName);
            if (!FileSystemTester.TryMoveFile(fileName, destFileName, true))
            {
                ManagerActor.WriteErrorEvent(
                    string.Format("Unable to move package {0} to quarantine folder. Data duplication possible.",
                        fileName), true);
            }
            SelsaRen.Audit.Helper.TryRemove(m_scheduledPackages, packageName);
            SelsaRen.Audit.Helper.TryRemove(m_availablePackages, packageName);
        }

        /// <summary>
        /// Picks any available file that is not yet scheduled. ConcurrentDictionary has no defined
        /// enumeration order, so the oldest-first order from GetPackages is not kept. When nothing
        /// is picked, the chain stops until the next scan or ProcessPackage call.
        /// </summary>
        private Task ProcessNextPackage()
        {
            /*This code must be executed 'sync'*/
            return Invoke(() =>
            {
                if (m_scheduledPackages.Count < MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED)
                {
                    var package =
                        m_availablePackages.FirstOrDefault(p => !m_scheduledPackages.ContainsKey(p.Key)).Key;
                    if(package != null)
                    {
                        Package tran = null;
                        var packageFullName =
                            Path.Combine(ManagerActor.Data.ReceivedPackagesFolder, package);
                        try
                        {
                            tran =
                                Package.LoadFromFile(packageFullName);
                            ProcessPackageInternal(tran);
                        }
                        catch (System.Exception ex)
                        {
                            MoveToQuarantine(packageFullName, ex.Message);
                            ForceInvoke(() => ProcessNextPackage());
                        }
                    }
                }
            }, false);
        }

        /// <summary>
        /// The package is marked scheduled before the work is queued, so the buffer check and
        /// ProcessNextPackage see it at once.
        /// </summary>
        private Task ProcessPackageInternal(Package package)
        {
            /*Thread-safe operation*/
            m_scheduledPackages[package.FileName] = true;
            return Invoke(() =>
            {
                try
                {
                    // On a failed connection test the package is unscheduled but left available.
                    // Returning here skips the ForceInvoke below, so loading resumes only at the
                    // next periodic scan or ProcessPackage call.
                    if (!SqlHelper.TestConnection(ManagerActor.CrdConnectionString))
                    {
                        ManagerActor.WriteEvent(AuditEventType.PackageLoadingFailed,
                            "Cannot load package into CRD - connection to server is not available");
                        SelsaRen.Audit.Helper.Remove(m_scheduledPackages, package.FileName);
                        return;
                    }

                    LoadPackageIntoCrd(package, ManagerActor.CrdConnectionString, m_localCache);
                    RemovePackage(package);
                }
                catch (System.Exception ex)
                {
                    // The load failed, for example on database errors or bad data, so the file is
                    // moved to quarantine.
                    MoveToQuarantine(package.GetFullName(ManagerActor.Data.ReceivedPackagesFolder), ex.Message);
                }
                // Runs after both success and quarantine, so each finished load pulls in the next
                // one.
                ForceInvoke(() => ProcessNextPackage());
            }, false);
        }

        /// <summary>
        /// Waits up to 60 seconds for a pending asynchronous save, so the file is deleted after it
        /// has been written rather than during the write. A failed delete is logged as non-fatal,
        /// and both dictionaries are cleared either way.
        /// </summary>
        private void RemovePackage([NotNull] Package package)
        {
            if (package.SaveToFileAsyncResult != null)
                package.SaveToFileAsyncResult.Wait(60000);
            if (
                !FileSystemTester.TryDeleteOrRenameFile(
                    package.GetFullName(ManagerActor.Data.ReceivedPackagesFolder)))
            {
                ManagerActor.WriteErrorEvent(
                    string.Format("Unable to delete/rename package {0} after loading.",
                        package.FileName), false);
            }
            SelsaRen.Audit.Helper.TryRemove(m_scheduledPackages, package.FileName);
            SelsaRen.Audit.Helper.TryRemove(m_availablePackages, package.FileName);
        }
    }
}
