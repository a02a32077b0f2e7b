/*
 * Loads audit event packages into the CRD database on the actor's own thread. Each heartbeat moves
 * locally created package files into the received folder and posts a collection request. A
 * collection pass then queues one load message per received file, oldest first, capped at 1000
 * outstanding loads and tracked by file name. A load reads the package twice: the first pass turns
 * each event's names and SIDs into lookup ids in its own transaction. The second pass checks the
 * signature, then writes the package row, the events and their accessed objects in one
 * transaction. A successful file is deleted and a failed one is quarantined. Archiving mode stops
 * new collections and drops queued loads until it is switched off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using SelsaRen.Comply.Crd;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Processor.Helpers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Processor.Packages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Actors
{
	/// <summary>
	/// Process package files inside the packages directory and move them to the received packages directory.
	/// Handles the package files inside the received packages directory and load them in the CRD database.
	/// </summary>
	internal sealed class PackageLoadingActor : SqlServerConnectingActor,
		IVisitor<CollectPackagesForLoadingMessage>, IVisitor<LoadPackageIntoCrdMessage>,
        IVisitor<StartStopArchivingMessage>
	{
		/// <summary>
		/// Upper limit on queued but not yet processed load messages.
		/// </summary>
		private const int MAX_OUTSTANDING_LOADING_REQUSTS = 1000;
        /// <summary>
        /// In seconds, as SqlBulkCopy.BulkCopyTimeout expects.
        /// </summary>
        private const int BULK_COPY_TIMEOUT = 45;

		/// <summary>
		/// Used as a case-insensitive set of queued package paths; the values are always null. An
		/// entry lives from enqueue until its load handler starts.
		/// </summary>
		private readonly Dictionary<string, object> m_outstandingLoadingRequests = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
        
        /// <summary>
        /// While true, collection passes do nothing and queued loads are discarded.
        /// </summary>
        private bool m_archivingMode = false;

        internal PackageLoadingActor(ComplyProcessor processor, Configuration config)
			: base(processor, ActorType.PackageLoadingActor, ActorCategory.CentralComply, config)
		{ }

		#region Actor Overrides

        /// <summary>
        /// Start actor message received handling
        /// </summary>
        /// <param name="message"></param>
        protected override void StartActorMessageReceived(StartActorMessage message)
        {
            LogHelper.Log("Starting PackageLoadingActor; Source : {0}; Destination {1};", message.Source, message.Destination);
        }

        /// <summary>
        /// Stop actor message received handling
        /// </summary>
        /// <param name="message"></param>
        protected override void StopActorMessageReceived(StopActorMessage message)
        {
            // Forgets queued paths so that a restarted actor can queue those files again.
            m_outstandingLoadingRequests.Clear();
        }

        /// <summary>
        /// Heartbeat message received handling
        /// </summary>
        /// <param name="message"></param>
        protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
        {
            // Moving local files first lets the collection pass that follows pick them up within
            // the same heartbeat.
            LoadLocalPackages();
            SendMessage(Type, MessageType.CollectPackagesForLoading);
        }

	    /// <summary>
        /// This method will load packages that are made/copied locally instead of transfered remotely 
        /// </summary>
	    private void LoadLocalPackages()
        {
            List<string> files = GetAllPackageFiles(CurrentConfiguration.PackagesPath);

            foreach (string file in files)
            {
                // The file keeps its name in the received folder, so its GUID package id is kept.
                FileSystemTester.TryMoveFile(file, Path.Combine(CurrentConfiguration.ReceivedPackagesPath, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// CRD connection string
        /// </summary>
        protected override string ConfiguredConnectionString
        {
            get { return CrdConnectionString; }
        }

        /// <summary>
        /// Name of default database
        /// </summary>
        protected override string DefaultDatabaseName
        {
            get { return "SelsaRenCrd"; }
        }

		#endregion
        #region IVisitor<StartStopArchivingMessage> Members

        public void Visit(StartStopArchivingMessage visited)
        {
            m_archivingMode = visited.Start;
            if (!visited.Start)
            {
                // Turning archiving off starts a collection pass right away instead of waiting for
                // the next heartbeat.
                SendMessage(Type, MessageType.CollectPackagesForLoading);
            }
        }

        #endregion
        #region IVisitor<CollectPackagesForLoadingMessage> Members

        /// <summary>
        /// Handling of CollectPackagesForLoadingMessage
        /// </summary>
        /// <param name="visited">Instance of visited CollectPackagesForLoadingMessage</param>
        public void Visit(CollectPackagesForLoadingMessage visited)
        {
            if (m_archivingMode)
            {
                return;
            }

            // Checked only after the archiving test, so archiving mode returns before it.
            VerifyIsActorThread();

            // Avoids scanning the folder at all when the outstanding set is already full.
            if (!ShouldScheduleMoreLoadingRequests())
                return;

            foreach (var packageFileName in GetAllPackageFiles(CurrentConfiguration.ReceivedPackagesPath))
            {
                // Also checked per file, so a single pass stops at the cap. Example: with 998
                // outstanding and five new files, only the first two are queued.
                if (!ShouldScheduleMoreLoadingRequests())
                    break;

                object dummy;
                // Files already queued are skipped, so repeated heartbeats do not queue the same
                // package twice.
                if (!m_outstandingLoadingRequests.TryGetValue(packageFileName, out dummy))
                {
                    EnqueueMessage(new LoadPackageIntoCrdMessage(packageFileName));
                    m_outstandingLoadingRequests[packageFileName] = null;
                }
            }
        }

        private List<string> GetAllPackageFiles(string path)
        {
            // Only the top level of the folder is searched, and only files with this extension.
            var files = Directory.GetFiles(path, "*.SelsaRenComplyPackage", SearchOption.TopDirectoryOnly);

            // Sorted by creation time, with ties broken by the file name without extension, so
            // older packages load first.
            var sortedPackages = from fileName in files
                           select new { fileName, creationTime = File.GetCreationTime(fileName) } into a
                           orderby a.creationTime, Path.GetFileNameWithoutExtension(a.fileName)
                           select a.fileName;

            return sortedPackages.ToList();
        }

        private bool ShouldScheduleMoreLoadingRequests()
        {
            return m_outstandingLoadingRequests.Count < MAX_OUTSTANDING_LOADING_REQUSTS;
        }

        #endregion
        #region IVisitor<LoadPackageIntoCrdMessage> Members

        /// <summary>
        /// Handling of LoadPackageIntoCrdMessage
        /// </summary>
        /// <param name="visited">Instance of visited LoadPackageIntoCrdMessage</param>
        public void Visit(LoadPackageIntoCrdMessage visited)
        {
            if (m_archivingMode)
            {
                // Removing the entry lets the same file be queued again after archiving ends; the
                // file itself is left untouched.
                m_outstandingLoadingRequests.Remove(visited.PackageFileName);
                return;
            }

            VerifyIsActorThread();
            string packageFileName = visited.PackageFileName;
            // The started and finished events bracket every load attempt; the finally block writes
            // the finished event even when loading throws.
            WritePackageLoadingStartedEvent(packageFileName);
            try
            {
                LoadPackageIntoCrd(packageFileName);
            }
            finally
            {
                WritePackageLoadingFinishedEvent(packageFileName);
            }
        }

        private void LoadPackageIntoCrd(string packageFileName)
        {
            // The entry is removed before loading, so a failure does not block the path from being
            // queued again.
            m_outstandingLoadingRequests.Remove(packageFileName);

            // When the last queued load begins, the next collection pass is requested at once, so
            // batches follow each other without waiting for a heartbeat.
            if (m_outstandingLoadingRequests.Count == 0)
            {
                SendMessage(Type, MessageType.CollectPackagesForLoading);
            }
            Guid packageId = default(Guid);
            // The file name without extension must be a GUID and becomes the package id; on
            // failure the method returns before the delete or quarantine step.
            if (!Guid.TryParse(Path.GetFileNameWithoutExtension(packageFileName), out packageId))
            {
                WriteErrorEvent(Resources.PACKAGE_INVALID_NAME_FORMAT, packageFileName);
                return;
            }

            var fail = false;

            try
            {
                IEnumerable<byte[]> packageHashes;
                var itemsCaches = new List<PackageDataReaderItemCache>();

                // First pass: every event is read only to turn its strings and SIDs into lookup
                // ids, and these ids are cached in itemsCaches for the bulk copy.
                using (var packageReader = new PackageReader(this, packageFileName))
                {
                    using (var connection = OpenConnection())
                    using (var tran = connection.BeginTransaction())
                    {
                        var manager = new ComplyDbManager(connection, tran);
                        // Called in each transaction before Lookups.Instance is used with it.
                        Lookups.Initialize(manager);

                        foreach (var auditEvent in packageReader)
                        {
                            var item = new PackageDataReaderItemCache();

                            item.Id = auditEvent.Id;
                            // Null or empty strings, and null or zero-length SIDs, give a null id.
                            // Session and target logins share the LoginName lookup, and the linked
                            // server shares the ServerName lookup.
                            item.ServerNameId = string.IsNullOrEmpty(auditEvent.ServerName) ?
                                (int?)null : Lookups.Instance.ServerName.GetValue(auditEvent.ServerName);
                            item.ApplicationNameId = string.IsNullOrEmpty(auditEvent.ApplicationName) ?
                                (int?)null : Lookups.Instance.ApplicationName.GetValue(auditEvent.ApplicationName);
                            item.ClientHostNameId = string.IsNullOrEmpty(auditEvent.ClientHostName) ?
                                (int?)null : Lookups.Instance.ClientHostName.GetValue(auditEvent.ClientHostName);
                            item.LoginNameId = string.IsNullOrEmpty(auditEvent.LoginName) ?
                                (int?)null : Lookups.Instance.LoginName.GetValue(auditEvent.LoginName);
                            item.LoginSidId = auditEvent.LoginSid != null && auditEvent.LoginSid.Length > 0 ?
                                (int?)Lookups.Instance.LoginSid.GetValue(auditEvent.LoginSid) : (int?)null;
                            item.DatabaseNameId = string.IsNullOrEmpty(auditEvent.DatabaseName) ?
                                (int?)null : Lookups.Instance.DatabaseName.GetValue(auditEvent.DatabaseName);
                            item.SchemaNameId = string.IsNullOrEmpty(auditEvent.SchemaName) ?
                                (int?)null : Lookups.Instance.SchemaName.GetValue(auditEvent.SchemaName);
                            item.ObjectNameId = string.IsNullOrEmpty(auditEvent.ObjectName) ?
                                (int?)null : Lookups.Instance.ObjectName.GetValue(auditEvent.ObjectName);
                            item.SessionLoginNameId = string.IsNullOrEmpty(auditEvent.SessionLoginName) ?
                                (int?)null : Lookups.Instance.LoginName.GetValue(auditEvent.SessionLoginName);
                            item.LinkedServerNameId = string.IsNullOrEmpty(auditEvent.LinkedServerName) ?
                                (int?)null : Lookups.Instance.ServerName.GetValue(auditEvent.LinkedServerName);
                            item.TargetLoginNameId = string.IsNullOrEmpty(auditEvent.TargetLoginName) ?
                                (int?)null : Lookups.Instance.LoginName.GetValue(auditEvent.TargetLoginName);
                            item.TargetLoginSidId = auditEvent.TargetLoginSid != null && auditEvent.TargetLoginSid.Length > 0 ?
                                (int?)Lookups.Instance.LoginSid.GetValue(auditEvent.TargetLoginSid) : (int?)null;
                            item.TargetUserNameId = string.IsNullOrEmpty(auditEvent.TargetUserName) ?
                                (int?)null : Lookups.Instance.UserName.GetValue(auditEvent.TargetUserName);

                            itemsCaches.Add(item);
                        }
                        // The lookup work commits in its own transaction, before the signature
                        // check and before any event rows are written.
                        tran.Commit();
                    }
                }

                // A second reader is opened because the first pass has already enumerated the
                // package; the bulk copy reads the events again.
                using (var packageReader2 = new PackageReader(this, packageFileName))
                {
                    //check signature, we will accept comply signed packages only
                    if (!packageReader2.IsValid)
                    {
                        // An unsigned or tampered package is not loaded and is quarantined below.
                        WriteErrorEvent(Resources.PACKAGE_NOT_VALID_ERROR, packageFileName);
                        fail = true;
                    }
                    else
                    {
                        using (var connection = OpenConnection())
                        using (var tran = connection.BeginTransaction())
                        {
                            var manager = new ComplyDbManager(connection, tran);
                            Lookups.Initialize(manager);

                            // A package id that is already stored writes nothing, yet the
                            // transaction still commits and the file is then deleted as a success.
                            if (!IsPackageInserted(manager, packageId))
                            {
                                // The package row is first saved with zero events and an empty
                                // hash, then updated after the events are written. All three steps
                                // share one transaction, so they commit or roll back together.
                                var packageEntity = AddPackageToCrd(manager, packageId);
                                packageHashes = AddEventsToCrd(connection, itemsCaches, tran, packageReader2);
                                UpdatePackageToCrd(manager, packageEntity, packageHashes);
                            }

                            tran.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in either pass makes the file be quarantined instead of deleted.
                fail = true;
                LogHelper.Log(ex, "Error loading package:");
                WriteErrorEvent(Resources.PACKAGE_LOADING_ERROR, packageFileName, ex);
            }

            if (!fail)
            {
                File.Delete(packageFileName);
            }
            else
            {
                QuarantineFile(packageFileName);
            }
        }

	    private IEnumerable<byte[]> AddEventsToCrd(SqlConnection connection, List<PackageDataReaderItemCache> itemsCache, SqlTransaction tran,
	        PackageReader packageReader)
	    {
            int recordsAffected = 0;
            IEnumerable<byte[]> calculatedHashes = null;
	        Dictionary<Guid, string> accessListData = null;

	        // Uses the caller's connection and transaction, so the events are rolled back together
	        // with the package row if a later step fails.
	        using (var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, tran))
            {
                bulkCopy.DestinationTableName = "SelsaRen.Event";
                //default timeout is 30 seconds and we have reports where bulk copy fails on slow network or large package
                bulkCopy.BulkCopyTimeout = BULK_COPY_TIMEOUT;

                using (var reader = new PackageDataReaderAdapter(packageReader, itemsCache))
                {
                    // The adapter joins the package events with the cached lookup ids while the
                    // rows stream to the server. Its record count, per-event hashes and access
                    // lists are read only after the copy ends.
                    bulkCopy.WriteToServer(reader);
                    recordsAffected = reader.RecordsAffected;
                    calculatedHashes = reader.CalculatedHashes;
                    accessListData = reader.AccessListData;
                }
            }

	        // Accessed objects are written inside the same transaction as the events they belong
	        // to.
	        InsertAccessedObjectData(connection, tran, accessListData);

	        // Written before the transaction commits, so a failure afterwards can still follow
	        // this success event.
	        WritePackageLoadingSuccessfulEvent(packageReader.FileName, recordsAffected);
            // The caller uses these hashes to set the package's event count and its cumulative
            // hash.
            return calculatedHashes;
	    }

        private void InsertAccessedObjectData(SqlConnection connection, SqlTransaction tran, Dictionary<Guid, string> accessListData)
	    {
            // A separate manager on the same connection and transaction collects every accessed
            // object, and one Save call writes them all.
            var manager = new ComplyDbManager(connection, tran);

            foreach (var line in accessListData)
            {
                InsertAccessedObjects(line.Key, line.Value, manager);
            }

	        manager.Save(manager.AccessedObjects);
	    }

        /// <summary>
        /// Expects XML such as
        /// &lt;Objects&gt;&lt;Object&gt;&lt;Name&gt;T&lt;/Name&gt;&lt;Schema&gt;dbo&lt;/Schema&gt;&lt;/Object&gt;&lt;/Objects&gt;,
        /// which adds one row with both the object id and the schema id for the event.
        /// </summary>
        private void InsertAccessedObjects(Guid eventId, string accessListXml, ComplyDbManager manager)
        {
            using (var stringReader = new StringReader(accessListXml))
            {
                var xmlDocument = new XmlDocument();
                // With no resolver, loading the document fetches no external DTDs or entities.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(stringReader);

                foreach (XmlNode objectNode in xmlDocument.SelectNodes("/Objects/Object"))
                {
                    var accessedEntity = new AccessedObjectEntity();
                    accessedEntity.EventId = eventId;
                    var name = objectNode.SelectSingleNode("Name").InnerText;

                    accessedEntity.ObjectNameId = Lookups.Instance.ObjectName.GetValue(name);

                    XmlNode schemaNode = objectNode.SelectSingleNode("Schema");

                    // Schema is optional; without it the row's SchemaNameId is not set here.
                    if (schemaNode != null)
                    {
                        accessedEntity.SchemaNameId = Lookups.Instance.SchemaName.GetValue(schemaNode.InnerText);
                    }

                    manager.AccessedObjects.Add(accessedEntity);
                }
            }
        }

        private void WritePackageLoadingSuccessfulEvent(string packageFileName, int eventCount)
	    {
            // The long run of nulls fills the positional event fields; the trailing arguments are
            // name and value pairs for the file name and the event count.
            WriteEvent(AuditEventType.PackageLoadingSuccessful, null, null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null, null, "FileName", packageFileName, "Count",
                eventCount);
	    }

        private void WritePackageLoadingStartedEvent(string packageFileName)
	    {
            WriteEvent(AuditEventType.PackageLoadingStarted, null, null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null, null, "FileName", packageFileName);
	    }

        private void WritePackageLoadingFinishedEvent(string packageFileName)
	    {
            WriteEvent(AuditEventType.PackageLoadingFinished, null, null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null, null, "FileName", packageFileName);
	    }

        private bool IsPackageInserted(ComplyDbManager manager, Guid packageId)
        {
            // Filters by primary key, reads at most one row, and clears the set before the same
            // manager is reused by AddPackageToCrd.
            manager.Packages.AppendFilter(p => p.Id, EntitySetFilterConstants.Equal, packageId);
            var packageEntity = manager.Packages.FirstOrDefault();
            manager.Packages.Clear();
            return packageEntity != null;
        }

        private PackageEntity AddPackageToCrd(ComplyDbManager manager, Guid packageId)
        {
            var packageEntity = new PackageEntity();
            packageEntity.Id = packageId;
            // Both the instance name and the server name come from the parent's full instance
            // name.
            packageEntity.ComplyInstanceName = Parent.FullInstanceName.FullName;
            packageEntity.CreateTime = DateTimeOffset.Now;
            packageEntity.NoOfEvents = 0;
            packageEntity.ServerName = Parent.FullInstanceName.FullName;
            // A zero event count and an empty hash are placeholders until UpdatePackageToCrd sets
            // the real values.
            packageEntity.ReferencingEventsHash = new byte[0];
            manager.Packages.Add(packageEntity);
            manager.Save();
            return packageEntity;
        }

        private void UpdatePackageToCrd(ComplyDbManager manager, PackageEntity packageEntity, IEnumerable<byte[]> hashes)
        {
            packageEntity.EndTime = DateTimeOffset.Now;
            // The event count is the number of per-event hashes returned by the bulk copy, and the
            // cumulative hash is built from those same hashes.
            packageEntity.NoOfEvents = hashes.Count();
            packageEntity.ReferencingEventsHash = ComplyDataIntegrity.CalculateCumulativeHash(hashes);
            manager.Save();
        }
		#endregion
	}
}
