/*
 * Loads packages of audit events from a received-packages folder into the CRD database, and also
 * archives the database and imports before-after events. Files enter m_availablePackages from
 * folder scans and from save callbacks. ProcessPackageInternal marks a file as scheduled, loads it
 * in one serializable transaction, then deletes it or moves it to quarantine. It then chains
 * ProcessNextPackage, which picks another available file that is not yet scheduled. Two lookup
 * caches turn names into ids before rows are written, and both are rebuilt on start and after
 * archiving.
 */
namespace SelsaRen.Comply.Processor.Central
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Threading.Tasks;
	using SelsaRen.Comply.Crd.Api;
	using SelsaRen.Comply.Processor.Core;
	using SelsaRen.Comply.Shared;
	using SelsaRen.Comply.Shared.Event;
	using SelsaRen.Comply.Shared.Helpers;
	using SelsaRen.Comply.Shared.Messages;
	using SelsaRen.Comply.Shared.Packages;
	using SelsaRen.Comply.Shared.Types;
	using SelsaRen.Comply.Shared.Types.Entities;
	using SelsaRen.Comply.Crd.Api.FluentApi;

	public class PackageLoadingActor : WorkerActor<CentralManagerActor>
	{
		/// <summary>
		/// File names handed to ProcessPackageInternal and not yet removed or quarantined; Count is
		/// checked against the buffer limit. The field stays null until Started runs, so
		/// HasScheduledPackages needs Started first.
		/// </summary>
		ConcurrentDictionary<string, bool> m_scheduledPackages;
		/// <summary>
		/// File names known to be in the received folder; only the keys are read. Scans and save
		/// callbacks add to it.
		/// </summary>
		ConcurrentDictionary<string, bool> m_availablePackages;
		/// <summary>
		/// New work is scheduled only while fewer than this many packages are scheduled.
		/// </summary>
		int MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED = 20;
		/// <summary>
		/// Used for package loads only, while m_localCacheForBeforeAfter serves before-after
		/// imports, so the two paths do not share a cache.
		/// </summary>
		Lookups m_localCache;
		Lookups m_localCacheForBeforeAfter;

		/// <summary>
		/// Taken by Started and by ArchiveDatabase when the actor is not running.
		/// </summary>
		readonly object m_archivingSync = new object();

		public PackageLoadingActor(CentralManagerActor centralManagerActor) : base(centralManagerActor)
		{
			centralManagerActor.ConfigurationChanged += CentralManagerActorOnConfigurationChanged;
		}

		/// <summary>
		/// Stops the actor when it is running and the configuration says stopped, or whenever the
		/// manager is not activated. Starts it when the configuration is not stopped, the actor is
		/// not running and the manager is activated; otherwise nothing changes.
		/// </summary>
		void CentralManagerActorOnConfigurationChanged(object sender, EventArgs eventArgs)
		{
			if ((ManagerActor.Configuration.IsStopped && IsRunning) || ManagerActor.IsActivated == false)
			{
				LogHelper.Log("Stopping PackageLoadingActor (on configuration change)");
				Stop();
			}

			if (ManagerActor.Configuration.IsStopped == false && IsRunning == false && ManagerActor.IsActivated)
			{
				LogHelper.Log("Starting PackageLoadingActor (on configuration change)");
				Start();
			}
		}

		protected override bool SupportsPeriodicalCallback
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Rescans the folder, so files left over after a failed connection or beyond the 5000-file
		/// cap are picked up later.
		/// </summary>
		protected override void PeriodicalCallback()
		{
			LogHelper.Debug("PackageLoadingActor.PeriodicalCallback executing");
			CheckPackagesOnFs();
		}

		/// <summary>
		/// Replaces both dictionaries, so any earlier scheduled or available state is dropped
		/// before the folder is rescanned.
		/// </summary>
		protected override void Started()
		{
			lock (m_archivingSync)
			{
				LogHelper.Debug("PackageLoadingActor: Initializing lookups cache in Started()");
				m_localCache = new Lookups(new ComplyDbManager(ManagerActor.CrdConnectionString));
				m_localCacheForBeforeAfter = new Lookups(new ComplyDbManager(ManagerActor.CrdConnectionString));
				m_scheduledPackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
				m_availablePackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
				CheckPackagesOnFs();
			}
		}

		public bool HasScheduledPackages
		{
			get
			{
				return m_scheduledPackages.Count > 0;
			}
		}

		/// <summary>
		/// Static, so it is shared by all instances; it is set at the end of each
		/// InitializeLookupValues call.
		/// </summary>
		public static DateTime LookupsLastChangedOn { get; private set; }

		/// <summary>
		/// Marks the file as scheduled before Invoke, so buffer checks count it at once. If the
		/// connection test fails, the file leaves only the scheduled set and the chain ends there;
		/// it stays available for the next periodic scan.
		/// </summary>
		Task ProcessPackageInternal(Package package)
		{
			m_scheduledPackages[package.FileName] = true;

			return Invoke(() =>
			{
				try
				{
					if (SqlHelper.TestConnection(ManagerActor.CrdConnectionString) == false)
					{
						ManagerActor.WriteEvent(AuditEventType.LoadPackageFailed, "Cannot load package into CRD - connection to server is not available");
						m_scheduledPackages.Remove(package.FileName);
						return;
					}

					LoadPackageIntoCrd(package, ManagerActor.CrdConnectionString, m_localCache);

					// Runs only after the transaction has committed, so a file is deleted only
					// once its rows are stored.
					RemovePackage(package);
				}
				catch (Exception ex)
				{
					// Quarantine also clears both dictionaries, so a bad file is not picked again.
					MoveToQuarantine(package.GetFullName(ManagerActor.Data.ReceivedPackagesFolder), ex.Message);
				}

				// Reached after success or quarantine and keeps the chain of loads going.
				ForceInvoke(() =>
				{
					return ProcessNextPackage();
				});
			});
		}

		/// <summary>
		/// When not running, the package is only written to disk and the scan in Started finds it.
		/// When running, the save callback marks it available. Below the limit it is scheduled at
		/// once; otherwise ProcessNextPackage finds it later. The caller blocks until the file is
		/// written.
		/// </summary>
		public void ProcessPackage(Package package)
		{
			if (IsRunning == false)
			{
				package.SaveToFile(ManagerActor.Data.ReceivedPackagesFolder);
			}
			else
			{
				var task = package.SaveToFileAsync(ManagerActor.Data.ReceivedPackagesFolder, () => { m_availablePackages[package.FileName] = true; });
				if (m_scheduledPackages.Count < MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED)
				{
					ProcessPackageInternal(package);
				}

				task.Wait();
			}
		}

		Task ProcessNextPackage()
		{
			return Invoke(() =>
			{
				if (m_scheduledPackages.Count < MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED)
				{
					// Takes the first available file that is not scheduled, in the dictionary's
					// enumeration order. When there is none, the chain stops until the next scan.
					var packageFile = m_availablePackages.FirstOrDefault(p => !m_scheduledPackages.ContainsKey(p.Key)).Key;
					if (packageFile != null)
					{
						var fileName = Path.Combine(ManagerActor.Data.ReceivedPackagesFolder, packageFile);
						try
						{
							// A file that cannot be read is quarantined, and the next file is
							// tried.
							var package = Package.LoadFromFile(fileName);
							ProcessPackageInternal(package);
						}
						catch (Exception ex)
						{
							MoveToQuarantine(fileName, ex.Message);
							ForceInvoke(() =>
							{
								return ProcessNextPackage();
							});
						}
					}
				}
			});
		}

		/// <summary>
		/// When running, archiving goes through Invoke like package loads; otherwise it runs as a
		/// background task, and the lock covers only starting it.
		/// </summary>
		public Task ArchiveDatabase()
		{
			if (IsRunning)
			{
				return Invoke(() =>
				{
					ArchiveDatabaseInternal();
				});
			}

			lock (m_archivingSync)
			{
				return Task.Factory.StartNew(() =>
				{
					ArchiveDatabaseInternal();
				});
			}
		}

		/// <summary>
		/// After archiving and recreating the proxy views, both lookup caches are replaced with
		/// fresh ones read from the database.
		/// </summary>
		void ArchiveDatabaseInternal()
		{
			LogHelper.Log("Starting Archiving");
			CrdArchive.ArchiveDatabase(ManagerActor.CrdConnectionString, false, false);
			Crd.Api.ProxyView.ProxyViewGenerator.RecreateProxyViews(ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);
			LogHelper.Debug("PackageLoadingActor: Initializing lookups cache after archiving");
			m_localCache = new Lookups(new ComplyDbManager(ManagerActor.CrdConnectionString));
			m_localCacheForBeforeAfter = new Lookups(new ComplyDbManager(ManagerActor.CrdConnectionString));
			LogHelper.Log("Archiving finished successfully");
		}

		/// <summary>
		/// Takes a full path and uses the bare name as the dictionary key and the quarantine file
		/// name. The dictionaries are cleared even when the move fails, so a file that stays behind
		/// is listed again by the next scan.
		/// </summary>
		void MoveToQuarantine(string fileName, string reason)
		{
			var packageFileName = Path.GetFileName(fileName);

			ManagerActor.WriteErrorEvent(MiscFormatting.With("Package loading failed. Package {0} will be moved to quarantine folder due to following error: {1}", 
				packageFileName, reason), true);

			var quarantineFileName = Path.Combine(ManagerActor.Data.QuarantineFolder, packageFileName);
			if (FileSystemTester.TryMoveFile(fileName, quarantineFileName) == false)
			{
				ManagerActor.WriteErrorEvent(MiscFormatting.With("Unable to move package {0} to quarantine folder. Data duplication possible.", fileName), true);
			}

			m_scheduledPackages.TryRemove(packageFileName);
			m_availablePackages.TryRemove(packageFileName);
		}

		/// <summary>
		/// Waits up to 60 s for an async save to finish before deleting or renaming the file. A
		/// failure is only logged, and the dictionaries are cleared anyway.
		/// </summary>
		void RemovePackage(Package package)
		{
			if (package.SaveToFileAsyncResult != null)
			{
				package.SaveToFileAsyncResult.Wait(60000);
			}
			if (FileSystemTester.TryDeleteOrRenameFile(package.GetFullName(ManagerActor.Data.ReceivedPackagesFolder)) == false)
			{
				ManagerActor.WriteErrorEvent(MiscFormatting.With("Unable to delete/rename package {0} after loading.", package.FileName), false);
			}

			m_scheduledPackages.Remove(package.FileName);
			m_availablePackages.Remove(package.FileName);
		}

		/// <summary>
		/// Adds up to 5000 names from GetPackages; names already present are just overwritten.
		/// </summary>
		Task CheckPackagesOnFs()
		{
			return Invoke(() =>
			{
				GetPackages(ManagerActor.Data.ReceivedPackagesFolder).Foreach(f => m_availablePackages[f] = true);

				ForceInvoke(() =>
				{
					return ProcessNextPackage();
				});

				LogHelper.Debug("PackageLoadingActor.CheckPackagesOnFs executed. Total packages available {0}", m_availablePackages.Count);
			});

		}

		/// <summary>
		/// Lookup ids are resolved before the transaction opens. If the package Id already exists,
		/// nothing is inserted but the transaction still commits, so loading the same file again
		/// adds no rows. Events are converted first because InsertPackage needs their RowHash
		/// values. Any exception rolls back and is rethrown to the caller, which quarantines the
		/// file.
		/// </summary>
		public static void LoadPackageIntoCrd(Package package, string crdConnectionString, Lookups cache)
		{
			InitializeLookupValues(package.Events, cache);

			using (var cnn = SqlHelper.OpenConnection(crdConnectionString))
			using (var tran = cnn.BeginTransaction(IsolationLevel.Serializable))
			{
				try
				{
					var manager = new ComplyDbManager(cnn, tran);
					if (IsPackageInserted(manager, package) == false)
					{
						//when creating events, it calculates RowHash
						List<EventEntity> eventEntities = package.Events.AsParallel().Select(a => CreateEventEntity(a, package.Id)).ToList();

						InsertPackage(manager, package, eventEntities);
						BulkInsertEvents(cnn, tran, eventEntities);
						InsertSystemEvents(manager, package.SystemEvents.Select(a=>CreateSystemEventEntity(a, package.ServerName)).ToList());
					}
					tran.Commit();
				}
				catch
				{
					tran.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// Adds every entity and calls Save once; Save runs even when the list is empty.
		/// </summary>
		static void InsertSystemEvents(ComplyDbManager manager, List<SystemEventEntity> list)
		{
			list.ForEach(a => manager.SystemEvents.Add(a));
			manager.Save();
		}

		static SystemEventEntity CreateSystemEventEntity(SystemEventData a, string serverName)
		{
			return new SystemEventEntity
			{
				Id = Guid.NewGuid(),
				EventTypeId = (int)a.EventType,
				StartTime = a.StartTime,
				TextData = a.TextData,
				ServerName = serverName
			};
		}

		/// <summary>
		/// With BatchSize equal to the event count, all rows go in one batch inside the caller's
		/// transaction. The timeout is in seconds: 100000 s is about 27.8 hours.
		/// </summary>
		static void BulkInsertEvents(SqlConnection cnn, SqlTransaction tran, IEnumerable<EventEntity> events)
		{
			using (var sql = new SqlBulkCopy(cnn, SqlBulkCopyOptions.Default, tran))
			{
				sql.BatchSize = events.Count();
				sql.DestinationTableName = "SelsaRen.Event";
				sql.BulkCopyTimeout = 100000;
				sql.WriteToServer(new BulkInsertPackageReader(events));
			}
		}

		/// <summary>
		/// The set is cleared after the check, before InsertPackage adds to the same set.
		/// </summary>
		static bool IsPackageInserted(ComplyDbManager manager, Package package)
		{
			manager.Packages.AppendFilter(p => p.Id, EntitySetFilterConstants.Equal, package.Id);

			var inserted = manager.Packages.FirstOrDefault();
			manager.Packages.Clear();
			return (inserted != null);
		}

		/// <summary>
		/// NoOfEvents and the cumulative hash both come from the converted events, with the hash
		/// taken over their RowHash values in list order.
		/// </summary>
		static void InsertPackage(ComplyDbManager manager, Package package, List<EventEntity> events)
		{
			var packageEntity = new PackageEntity
			{
				Id = package.Id,
				ComplyInstanceName = package.ServerName,
				CreateTime = DateTimeOffset.Now,
				NoOfEvents = events.Count,
				ServerName = package.ServerName,
				ReferencingEventsHash = ComplyDataIntegrity.CalculateCumulativeHash(events.Select(e => e.RowHash))
			};
			manager.Packages.Add(packageEntity);
			manager.Save(manager.Packages);
		}

		/// <summary>
		/// Writes ids onto the events in place. Before-after events get a column id for each value;
		/// other events get a fresh list with one (schema id, object id) pair for each accessed
		/// object, in order.
		/// </summary>
		static void InitializeLookupValues(IEnumerable<AuditEvent> events, Lookups cache)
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
					auditEvent.LookupIds.AccessListIds = new List<Tuple<int?, int?>>();
					auditEvent.AccessListTyped.ForEach(a =>
					{
						int? schemaNameId = cache.SchemaName.GetSafeValue(a.Schema);
						int? objectNameId = cache.ObjectName.GetSafeValue(a.Name);

						auditEvent.LookupIds.AccessListIds.Add(Tuple.Create(schemaNameId, objectNameId));
					});
				}

			}
			LookupsLastChangedOn = cache.GetLookupsLastChangedDate();
		}


		/// <summary>
		/// Returns bare file names, oldest creation time first and ties broken by name; for
		/// example, a and b created together give a, then b. The query is deferred, so creation
		/// times are read when it is enumerated.
		/// </summary>
		public static IEnumerable<string> GetPackages(string fromFolder)
		{
			var fileList = GetPossiblePackages(fromFolder);

			var sortedFileList = fileList
				.Select(fullFileName => new
				{
					fullFileName,
					creationTime = File.GetCreationTime(fullFileName)
				})
				.Select(a => new
				{
					a.fullFileName,
					a.creationTime,
					fileName = Path.GetFileName(a.fullFileName)
				})
				.OrderBy(a => a.creationTime)
				.ThenBy(a => a.fileName)
				.Select(a => a.fileName);

			return sortedFileList;
		}

		/// <summary>
		/// Reads only the top folder and stops at 5000 files, so with 6000 files the first 5000
		/// from enumeration are sorted and the rest wait for later scans.
		/// </summary>
		static IEnumerable<string> GetPossiblePackages(string fromFolder)
		{
			var di = new DirectoryInfo(fromFolder);
			var diFiles = di.EnumerateFiles("*.SelsaRenComplyPackage", SearchOption.TopDirectoryOnly);

			var fileList = new List<string>();
			foreach (var fi in diFiles)
			{
				fileList.Add(fi.FullName);

				if (fileList.Count >= 5000)
					break;
			}

			return fileList;
		}

		/// <summary>
		/// RowTime is the local time of conversion, not the event time.
		/// </summary>
		public static EventEntity CreateEventEntity(AuditEvent auditEvent, Guid packageId)
		{
			var e = new EventEntity
			{
				Id = auditEvent.Id,
				PackageId = packageId,
				RowTime = DateTimeOffset.Now,

				ServerNameId = auditEvent.LookupIds.ServerNameId,
				StartTime = auditEvent.StartTime,
				Duration = auditEvent.Duration,
				ApplicationNameId = auditEvent.LookupIds.ApplicationNameId,
				ClientHostNameId = auditEvent.LookupIds.ClientHostNameId,
				LoginNameId = auditEvent.LookupIds.LoginNameId,
				DatabaseNameId = auditEvent.LookupIds.DatabaseNameId,
				DatabaseId = auditEvent.DatabaseId,
				Success = auditEvent.Success,
				ObjectId = auditEvent.ObjectId,
				SchemaNameId = auditEvent.LookupIds.SchemaNameId,
				ObjectNameId = auditEvent.LookupIds.ObjectNameId,
				TransactionId = auditEvent.TransactionId,
				TextData = auditEvent.TextData,
				Operation = (int)auditEvent.Operation,
				
				AccessedObjectsList = auditEvent.AccessedObjectsListFormatted,
				Error = auditEvent.Error
			};

			// The hash is computed after every field is set, so it covers the filled entity.
			e.RowHash = ComplyDataIntegrity.CalculateProprietaryVarHash(e, null);
			return e;
		}

		/// <summary>
		/// Returns an error reply without touching the database when the actor is not running.
		/// </summary>
		internal async Task<ReplyMessage<CommBeforeAfterPackageMessage>> ProcessBeforeAfterPackage(BeforeAfterAuditEvent[] events)
		{
			if (IsRunning == false)
			{
				return new ReplyMessage<CommBeforeAfterPackageMessage>("Can't import before after data - actor is not running", null);
			}

			return await Invoke(() => ImportBeforeAfterEvents(events));
		}

		/// <summary>
		/// Lookup resolution happens before the try, so its exceptions propagate instead of
		/// becoming an error reply. All events and changes go to one manager and are stored by a
		/// single Save.
		/// </summary>
		private ReplyMessage<CommBeforeAfterPackageMessage> ImportBeforeAfterEvents(BeforeAfterAuditEvent[] events)
		{
			LogHelper.Debug("Received CommBeforeAfterPackageMessage");
			InitializeLookupValues(events, m_localCacheForBeforeAfter);

			try
			{
				var dbmanager = new ComplyDbManager(ManagerActor.CrdConnectionString);
				foreach (var incommingEvent in events)
				{
					var dbEvent = new BeforeAfterEventEntity
					{
						Id = Guid.NewGuid(),
						ServerNameId = incommingEvent.LookupIds.ServerNameId,
						StartTime = incommingEvent.StartTime,
						ApplicationNameId = incommingEvent.LookupIds.ApplicationNameId,
						ClientHostNameId = incommingEvent.LookupIds.ClientHostNameId,
						LoginNameId = incommingEvent.LookupIds.LoginNameId,
						DatabaseNameId = incommingEvent.LookupIds.DatabaseNameId,
						SchemaNameId = incommingEvent.LookupIds.SchemaNameId,
						ObjectNameId = incommingEvent.LookupIds.ObjectNameId,
						TransactionId = incommingEvent.TransactionId,
						Operation = (int)incommingEvent.Operation
					};

					// rowId counts distinct consecutive row Ids: rows with Ids A, A, B, A get 0,
					// 0, 1, 2.
					int rowId = 0;
					Guid beforeAfterRow = Guid.Empty;
					foreach (var rows in incommingEvent.Rows)
					{
						if (beforeAfterRow == Guid.Empty)
							beforeAfterRow = rows.Id;
						if (beforeAfterRow != rows.Id)
						{
							rowId++;
							beforeAfterRow = rows.Id;
						}
						foreach (var value in rows.Values)
						{
							// ColumnNameId.Value throws when no id was resolved, and the catch
							// turns that into an error reply. Values that are not strings are
							// stored as null.
							var nextChange = new BeforeAfterChangeEntity
							{
								Id = Guid.NewGuid(),
								BeforeAfterEventId = dbEvent.Id,
								RowId = rowId,
								ColumnNameId = value.LookupIds.ColumnNameId.Value,
								BeforeValue = value.BeforeValue as string,
								AfterValue = value.Value as string
							};
							dbmanager.BeforeAfterChanges.Add(nextChange);
						}
					}
					dbmanager.BeforeAfterEvents.Add(dbEvent);
				}
				dbmanager.Save();
				LogHelper.Debug("Saved {0} before-after events in repository", events.Count());
				return new ReplyMessage<CommBeforeAfterPackageMessage>();
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, "Error saving before after data");
				// Errors are logged and returned as a reply with a message rather than thrown.
				return new ReplyMessage<CommBeforeAfterPackageMessage>("Error saving before after data", null);
			}
		}

	}
}
