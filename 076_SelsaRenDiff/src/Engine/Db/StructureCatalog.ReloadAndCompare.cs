/*
 * Loads, matches and compares the schema objects of two data sources, then caches the comparison
 * totals. Reload clears every collection first. It then reloads both sides, on two worker threads
 * or one after the other, marks certain objects as system objects, and calls Match. Afterwards it
 * flags both databases for reparsing. Compare needs a finished reload: it walks the per-class
 * collections, rebuilds the Compared set and fills the m_count* fields that the Count properties
 * return. CreateCatalogObject adds each new pair to its class collection and to the flat Objects
 * list. The Synchronize overloads send a script to a string, a file or a stream, and
 * PushChecked/PopChecked save and restore sync check marks by collection key.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Linq;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common;
using SelsaRen.Diff.Engine.Helper;
using Resources = SelsaRen.Diff.Properties.strings;

namespace SelsaRen.Diff.Engine.Db
{
	public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
	{
		/// <summary>
		/// Public entry that passes straight to CreateCatalogObjectInstance. Either side may be
		/// null when the item exists on only one side, which the null checks below allow for.
		/// </summary>
		public CatalogObject CreateCatalogObject(SqlObjClass objClass, SqlObject sqlobj1, SqlObject sqlobj2)
		{
			return CreateCatalogObjectInstance(objClass, sqlobj1, sqlobj2);
		}

		/// <summary>
		/// The Table class gets the CatalogTable subtype built from both sides cast to SqlTable, so
		/// for tables each argument must be a SqlTable or null. Every other class uses the plain
		/// CatalogObject with the class passed in explicitly.
		/// </summary>
		private CatalogObject CreateCatalogObjectInstance(SqlObjClass ObjClass, SqlObject sqlobj1, SqlObject sqlobj2)
		{
			CatalogObject obj;
			
			if(ObjClass == SqlObjClass.Table)
			{
				obj = new CatalogTable((SqlTable)sqlobj1, (SqlTable)sqlobj2, currentProject);
			}
			else
			{
				obj = new CatalogObject(sqlobj1, sqlobj2, ObjClass, currentProject);
			}

            // When both sides exist under different owners, each side records the other's owner as
            // MappedOwner. For example, dbo on side 1 and sales on side 2 gives side 1 MappedOwner
            // sales and side 2 MappedOwner dbo. One-sided objects and same-owner pairs are left
            // untouched.
            if(sqlobj1 != null && sqlobj2 != null && sqlobj1.Owner != sqlobj2.Owner)
            {
                sqlobj1.MappedOwner = sqlobj2.Owner;
                sqlobj2.MappedOwner = sqlobj1.Owner;
            }

			// The object is registered twice: in the collection returned by the class indexer, and
			// in the flat Objects list that backs key lookups, PushChecked/PopChecked and the
			// totals cached by Compare.
			this[ObjClass].Add(obj);
			this.Objects.Add(obj);

			return obj;
		}

		#region IStructureCatalog Members

		public IMatchedObjectsCollection Compared
		{
			get
			{
			    return this.comparedObjects;
			}
		}

		/// <summary>
		/// The catalog as a whole reports no single class, and the setter discards any assignment.
		/// </summary>
		public SqlObjClass ObjectClass
		{
			get
			{
				return SqlObjClass.Unknown;
			}
			set
			{
			}
		}

		/// <summary>
		/// Fixed caption; assignments are ignored.
		/// </summary>
		public string Caption
		{
			get
			{
				return "StructureObjects";
			}
			set
			{
			}
		}
		/// <summary>
		/// Set by Reload once matching, the reparse flags and SetCompatibilityLevel have all run.
		/// </summary>
		public bool Loaded
		{
			get
			{
				return this.reloaded;
			}
		}
		/// <summary>
		/// Same as Reload(null, true, false): forces a refresh and still loads script folders.
		/// </summary>
		public bool Reload()
		{
			return Reload(null);
		}
		public bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder)
		{
			return Reload(null, forceRefresh, ignoreLoadingScriptFolder);
		}

		/// <summary>
		/// Returns one of two fixed counts chosen by the comparison compatibility level: 130 at
		/// Sql2005 or above, 40 below it.
		/// </summary>
		public int CountReloadedItems
		{
			get
			{
				if (CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005)
				{
					return 130;
				}
				else
				{
					return 40;
				}
			}
		}

		/// <summary>
		/// Forces a refresh and does not skip script folders.
		/// </summary>
		public bool Reload(ArrayList objects)
		{
			return Reload(objects, true, false);
		}

		/// <summary>
		/// Reloads one side's scripter with table loading switched off in its Load options. The
		/// previous flag is restored in finally, so the option survives a failed or throwing
		/// reload. The scripter's bool result is returned unchanged.
		/// </summary>
		internal bool ReloadScripter(Scripting s)
		{
			bool load2005Tables = s.FormatProvider.Options.Load[SqlObjClass.Table];
			s.FormatProvider.Options.Load[SqlObjClass.Table] = false;
			try
			{
				return s.Reload();
			}
			finally
			{
				s.FormatProvider.Options.Load[SqlObjClass.Table] = load2005Tables;
			}
		}

		/// <summary>
		/// Worker body for the first database. The argument arrives boxed because
		/// ParameterizedThreadStart passes an object. A live-connection side reloads through its
		/// scripter and stores the bool result. Other modes reload the data source and leave the
		/// result at the true it was reset to. Exceptions are stored instead of thrown, so the
		/// polling loop in Reload can rethrow them on the calling thread.
		/// </summary>
		private void ReloadSourceInThread(Object objForceRefresh)
		{
			bool forceRefresh = (bool)objForceRefresh;
			try
			{
				if (currentProject.Database1.ConnectionMode == ConnectionMode.SQLConnection)
				{
					currentProject.Database1.InitCatalog();
					this.sourceReloadResult = ReloadScripter(currentProject.Database1.Catalog);
				}
				else
				{
					currentProject.Database1.ReloadDatasource(forceRefresh);
				}
			}
			catch (System.Exception ex)
			{
				this.sourceReloadException = ex;
			}
		}

		/// <summary>
		/// Counterpart of ReloadSourceInThread for the second database, writing to the destination
		/// result and exception fields.
		/// </summary>
		private void ReloadDestinationInThread(Object objForceRefresh)
		{
			bool forceRefresh = (bool)objForceRefresh;
			try
			{
				if (currentProject.Database2.ConnectionMode == ConnectionMode.SQLConnection)
				{
					currentProject.Database2.InitCatalog();
					this.destinationReloadResult = ReloadScripter(currentProject.Database2.Catalog);
				}
				else
				{
					currentProject.Database2.ReloadDatasource(forceRefresh);
				}
			}
			catch (System.Exception ex)
			{
				this.destinationReloadException = ex;
			}
		}

		/// <summary>
		/// Returns false when a scripter reload fails or the run is cancelled. Otherwise it returns
		/// Match's result. Exceptions other than ECancelException propagate to the caller,
		/// including those rethrown from the worker threads.
		/// </summary>
		public bool Reload(ArrayList objects, bool forceRefresh, bool ignoreLoadingScriptFolder)
		{
			bool value = true;
			Clear();

			AppLog.Info(Resources.ReloadingDbMetadataStarted);
			currentProject.StageStart(ProgressStage.Reloading, -1);
			// make all local variables - because it is possible to use multiple
			// threads at the same time to reload different projects
			StringBuilder loadResult = new StringBuilder();
			try
			{
				// If either side has a server version value of 90 or more, or is loaded from a
				// script folder or source control, AlwaysCreate2005Objects is switched on in the
				// project options. Nothing here switches it back off.
				if (currentProject.Database1.ServerVersion >= 90 ||
					currentProject.Database2.ServerVersion >= 90 ||
					currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder  ||
					currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl ||
					currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
					currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
				{
					currentProject.Options.AlwaysCreate2005Objects = true;
				}

				// When ReloadObjectsToScripter is off, no side is reloaded at all; the else branch
				// only clears the match marks on the catalogs already loaded.
				if (currentProject.Options.ReloadObjectsToScripter == true)
				{
					// The parallel path runs only when both sides are live databases or backups.
					// Any other pairing, such as a script folder against a database, is reloaded
					// sequentially below.
					if ((CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database || CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                        && (CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database || CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup))
                    {
						// Reset before the threads start so the polling loop sees only this run's
						// outcome.
						this.sourceReloadResult = true;
						this.destinationReloadResult = true;
						this.sourceReloadException = null;
						this.destinationReloadException = null;

						Thread sourceThread = new Thread(new ParameterizedThreadStart(ReloadSourceInThread));
						sourceThread.Name = "ReloadSourceInThread";
						sourceThread.Start(forceRefresh);

						Thread destinationThread = new Thread(new ParameterizedThreadStart(ReloadDestinationInThread));
						destinationThread.Name = "ReloadDestinationInThread";
						destinationThread.Start(forceRefresh);

						//We need to loop until each of the databases reloading is complete
						//because it is possible to have a ThreadAbortException being thrown
						//and we want to proceed with the remaining thread execution in case of error
						while (sourceThread.IsAlive || destinationThread.IsAlive)
						{
							// The result fields are reset before the threads start, so they hold
							// results of the current run only.
							if (this.sourceReloadResult == false)
							{
								// A failed source reload aborts the other worker and ends Reload
								// with false. Because the source is checked first, a source
								// failure decides the outcome when both sides fail within the same
								// poll.
								destinationThread.Abort();
								return false;
							}
							// A stored worker exception is rethrown here after the other worker is
							// aborted. It leaves Reload, because the catch below handles only
							// ECancelException.
							if (this.sourceReloadException != null)
							{
								destinationThread.Abort();
								throw this.sourceReloadException;
							}

							if (this.destinationReloadResult == false)
							{
								sourceThread.Abort();
								return false;
							}
							if (this.destinationReloadException != null) {
								sourceThread.Abort();
								throw this.destinationReloadException;
							}

							//wait 100 milliseconds for each of threads
							Thread.Sleep(100);
						}

						// Checked again once both threads have ended. A worker can record its
						// failure after the last check inside the loop and then exit, which ends
						// the loop before the failure is seen.
						if (this.sourceReloadResult == false || this.destinationReloadResult == false)
						{
							return false;
						}
						if (this.sourceReloadException != null)
						{
							throw this.sourceReloadException;
						}
						if (this.destinationReloadException != null)
						{
							throw this.destinationReloadException;
						}

						
					}
					else
					{
						// Sequential path: each side is reloaded in turn. A live-connection side
						// reports progress, loads by parsing a script folder or source-control
						// copy or else through its scripter, and returns false if the scripter
						// fails. Any other side reloads its data source and logs by source type.
						if (currentProject.Database1.ConnectionMode == ConnectionMode.SQLConnection)
						{
						    // In GUI mode the total progress always names the data source.
						    // Otherwise it is tab-indented and skipped for script-folder and
						    // source-control sides, whose parsing is reported separately.
						    if (CoreProject.IsGuiMode)
                            {
                                currentProject.UpdateTotalProgress(String.Format(
                                    Resources.Reloading,
                                    currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            }
						    else if (currentProject.Database1.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder &&
						        currentProject.Database1.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
						    {
						        currentProject.UpdateTotalProgress(String.Format(
						            "\t" + Resources.Reloading,
						            currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
						    }
							currentProject.UpdateProgress(String.Format(
								Resources.Reloading,
								currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
							CurrentProject.Message(String.Format(
								"\t" + Resources.ReloadingMetadataFor,
								currentProject.Database1.DatabaseInfo.DatasourceDisplayName));

							currentProject.Database1.InitCatalog();
							// Script-folder and source-control sides are parsed from files unless
							// the caller asked to skip that. forceRefresh is passed as both of the
							// first two arguments, and parse output collects in loadResult. When
							// skipped, such a side goes through the scripter like a live database.
							if ((CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder
							    || CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
							    && !ignoreLoadingScriptFolder)
							{
								CurrentProject.Database1.ReloadAndParseScriptFolder(forceRefresh, forceRefresh, loadResult);
							}
							else
							{
								value = ReloadScripter(currentProject.Database1.Catalog);
							}

							// Only the scripter branch can set value to false; the script-folder
							// branch leaves it true.
							if (value == false)
							{
								return false;
							}

							AppLog.Info(String.Format(Resources.ReloadedMetadataFromLiveDb,
								currentProject.Database1.DatabaseInfo.DatabaseName));
						}
						else
						{
							// Backup and snapshot sources log their own message; any other type
							// reloads without a log line.
							currentProject.Database1.ReloadDatasource(forceRefresh);
							if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
							{
								AppLog.Info(String.Format(Resources.ReloadedMetadataFromBackup,
								                          currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
							}
							else if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
							{
								AppLog.Info(String.Format(Resources.ReloadedMetadataFromSnapshot,
								                          currentProject.Database1.DatabaseInfo.SnapshotFilename));
							}
						}

						// The second side goes through the same steps as the first. After a
						// script-folder parse it also prints a blank message line.
						if (currentProject.Database2.ConnectionMode == ConnectionMode.SQLConnection)
						{
                            if (CoreProject.IsGuiMode)
                            {
                                currentProject.UpdateTotalProgress(String.Format(
                                    Resources.Reloading,
                                    currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            }
						    else if (currentProject.Database2.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder &&
						        currentProject.Database2.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
						    {
						        currentProject.UpdateTotalProgress(String.Format(
						            "\t" + Resources.Reloading,
						            currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
						    }
							currentProject.UpdateProgress(String.Format(
								Resources.Reloading,
								currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
							CurrentProject.Message(String.Format(
								"\t" + Resources.ReloadingMetadataFor,
								currentProject.Database2.DatabaseInfo.DatasourceDisplayName));

							currentProject.Database2.InitCatalog();
							if ((CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder 
							    || CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
							    && !ignoreLoadingScriptFolder)
							{
							    CurrentProject.Database2.ReloadAndParseScriptFolder(forceRefresh, forceRefresh, loadResult);
                                CurrentProject.Message(" ");
							}
							else
							{
								value = ReloadScripter(currentProject.Database2.Catalog);
							}

							if (value == false)
							{
								return false;
							}

							AppLog.Info(String.Format(Resources.ReloadedMetadataFromLiveDb,
								currentProject.Database2.DatabaseInfo.DatabaseName));
						}
						else
						{
							// For this side every non-backup source logs the snapshot message,
							// using the snapshot file name.
							currentProject.Database2.ReloadDatasource(forceRefresh);
							if (CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
							{
								AppLog.Info(String.Format(Resources.ReloadedMetadataFromBackup,
								                          currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
							}
							else
							{
								AppLog.Info(String.Format(Resources.ReloadedMetadataFromSnapshot,
								                          currentProject.Database2.DatabaseInfo.SnapshotFilename));
							}
						}
					}
				}
				else
				{
					// The catalogs already loaded are kept as they are; only their match marks are
					// cleared before Match runs below.
					ClearMatched(currentProject.Database1.Catalog.Objects);
					ClearMatched(currentProject.Database2.Catalog.Objects);
				}

				// For a side with DbVersion 90 or more, the table under the key
				// Table.dbo.sysdiagrams is flagged as a system object when present, so AllowSync
				// keeps it out of synchronization.
				if (currentProject.Database1.DbVersion >= 90)
				{
					SqlObject diagTable = currentProject.Database1.Catalog.Tables["Table.dbo.sysdiagrams"] as SqlObject;
					if(diagTable != null)
					{
						diagTable.IsSystemObject = true;
					}
				}
				if (currentProject.Database2.DbVersion >= 90)
				{
					SqlObject diagTable = currentProject.Database2.Catalog.Tables["Table.dbo.sysdiagrams"] as SqlObject;
					if (diagTable != null)
					{
						diagTable.IsSystemObject = true;
					}
				}
				//We have special case for SQL2000 related to system_function_schema function which don't have our plugin
				//but shows property from its plugin - ISystemObject as False incorrectly
				if (currentProject.Database1.DbVersion < 90)
				{
					// Looked up with an empty owner; when found, it is forced to be a system
					// object.
					ISqlObject systemFunctionSchema =
						currentProject.Database1.Catalog.GetObject(SqlObjClass.Function, String.Empty, "system_function_schema");
					if(systemFunctionSchema != null)
					{
						systemFunctionSchema.IsSystemObject = true;
					}
				}
				if (currentProject.Database2.DbVersion < 90)
				{
					ISqlObject systemFunctionSchema =
						currentProject.Database2.Catalog.GetObject(SqlObjClass.Function, String.Empty, "system_function_schema");
					if (systemFunctionSchema != null)
					{
						systemFunctionSchema.IsSystemObject = true;
					}
				}

				//The built-in notification and broker services are marked as system objects
				foreach (Sql2005Service service in currentProject.Database1.Catalog.Services)
				{
					// string.Equals here is an exact, case-sensitive ordinal match against three
					// fixed service names. Any other service keeps the flag it was loaded with.
					if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/EventNotificationService"))
					{
						service.IsSystemObject = true;
					}
					else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/QueryNotificationService"))
					{
						service.IsSystemObject = true;
					}
					else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/ServiceBroker/ServiceBroker"))
					{
						service.IsSystemObject = true;
					}
				}
				// Same marking for the second side's services.
				foreach (Sql2005Service service in currentProject.Database2.Catalog.Services)
				{
					if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/EventNotificationService"))
					{
						service.IsSystemObject = true;
					}
					else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/QueryNotificationService"))
					{
						service.IsSystemObject = true;
					}
					else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/ServiceBroker/ServiceBroker"))
					{
						service.IsSystemObject = true;
					}
				}

				if (CoreProject.IsGuiMode)
				{
                    currentProject.UpdateTotalProgress(Resources.MatchingObjectsDotted);
				}
			    // The matching stage is sized by the number of per-class collections, and Match's
			    // result becomes Reload's return value.
			    currentProject.StageStart(ProgressStage.Matching, CollectionsByObjectClass.Count);
				value = Match();
			    currentProject.UpdateTotalProgress();

				AppLog.Info(Resources.MetadataReloadingHaveBeenFinished);

				// Both sides are flagged for reparsing after every reload that reaches this point,
				// whatever Match returned.
				currentProject.Database1.NeedReparsing = true;
				currentProject.Database2.NeedReparsing = true;
                SetCompatibilityLevel();

				reloaded = true;
			}
			catch (ECancelException exCancel)
			{
				// A cancel is handed to the project and reported as false instead of propagating;
				// reloaded is left as it was.
				CurrentProject.HandleCancel(exCancel);
				value = false;
			}
			return value;
		}
		/// <summary>
		/// Decides whether objects of one owner on one side pass the owner filter. A null or empty
		/// owner, or a Sql2005-compatible project, always passes. Otherwise AllOwners passes
		/// everything and CurrentOwner passes the connection's current user, or any owner when that
		/// side is offline. SelectedOwners needs membership in OwnersFilter, and any other setting
		/// rejects. Example: with CurrentOwner, current user dbo and an online side, owner sales
		/// gives false.
		/// </summary>
		public bool CheckOwner(string owner, ConnectionIndex dbIndex)
		{
			if (string.IsNullOrEmpty(owner))
			{
				return true;
			}

			if (currentProject.IsSql2005Compatible)
			{
				return true;
			}
			switch (currentProject.Options.CompareObjectsOwnedBy)
			{
				case FilteringOwners.AllOwners:
					{
						return true;
					}
				case FilteringOwners.CurrentOwner:
					return owner == currentProject.Databases(dbIndex).CurrentUser ||
							currentProject.Databases(dbIndex).IsOffline;
				case FilteringOwners.SelectedOwners:
					return this.OwnersFilter.Contains(owner);
				default:
					{
						return false;
					}
			}
		}

		/// <summary>
		/// Pair version: for CurrentOwner and SelectedOwners, Owner1 and Owner2 must each pass
		/// against their own database. For example, Owner1 in the filter but Owner2 not gives
		/// false. An empty Owner passes first; obj.Owner must not be null, since its Length is
		/// read.
		/// </summary>
		public bool CheckOwner(IMatchedObject obj)
		{
			if (obj.Owner.Length <= 0)
			{
				return true;
			}

			if (currentProject.IsSql2005Compatible)
			{
				return true;
			}
			switch (currentProject.Options.CompareObjectsOwnedBy)
			{
				case FilteringOwners.AllOwners:
					{
						return true;
					}
				case FilteringOwners.CurrentOwner:
					return (obj.Owner1 == currentProject.Database1.CurrentUser || currentProject.Database1.IsOffline) && (obj.Owner2 == currentProject.Database2.CurrentUser || currentProject.Database2.IsOffline);
				case FilteringOwners.SelectedOwners:
					return this.OwnersFilter.Contains(obj.Owner1) && this.OwnersFilter.Contains(obj.Owner2);
				default:
					{
						return false;
					}
			}
		}
		
		/// <summary>
		/// A collection counts in full when CompareAll is set or at least one of its items is
		/// checked. For example, a collection of 50 with 1 item checked adds 50, and one with none
		/// checked and no CompareAll adds 0.
		/// </summary>
		public int CountComparedObjects
		{
			get
            {
                int count = 0;
				foreach (MatchedObjectsCollection objCollection in CollectionsByObjectClass.Values)
				{
					if (objCollection.Count > 0)
					{
						if (objCollection.CompareAll || objCollection.CountCheckedForComparison > 0)
						{
							count += objCollection.Count;
						}
					}
				}
				return count;
			}
		}
		/// <summary>
		/// Compares matched pairs under the comparison compatibility level, swapped into
		/// ScriptCompatibility and restored in finally. Returns false only on cancel, which also
		/// empties Compared. Other exceptions propagate after the restore and the detail logging.
		/// </summary>
		public bool Compare()
		{
		    AppLog.Info(SelsaRen.Diff.Properties.strings.ComparingObjects + ":");
			this.CurrentProject.StageStart(ProgressStage.Comparing, this.CountCheckedForComparison);
			bool result = true;
		    int progress = 0;
		    ScriptCompatibilityLevel oldCompatibility = this.currentProject.Options.ScriptCompatibility;
			this.currentProject.Options.ScriptCompatibility = this.currentProject.ComparisonCompatibilityLevel;

			BodiesHelper.PrepareOptions(CurrentProject.Options);

            int countComparedObjects = 0;
            if (CoreProject.IsGuiMode == false && IsRecompare == false)
            {
                currentProject.Message("-------------------------------------------------------------------------------");
                currentProject.Message("Comparing objects:");
                currentProject.Message("-------------------------------------------------------------------------------");
            }
			try
			{
				// Compared is rebuilt from scratch on every run.
				this.Compared.Clear();

				foreach (MatchedObjectsCollection objCollection in CollectionsByObjectClass.Values)
				{
					if (objCollection.Count > 0)
					{
						if (objCollection.CompareAll || objCollection.CountCheckedForComparison > 0)
						{
							if (IsRecompare == false)
							{
							    CurrentProject.Message(String.Format("\t{0}:", objCollection.Caption));
							}
						}

                        foreach (CatalogObject obj in objCollection)
                        {
                            // Cancellation is polled on every hundredth object visited, including
                            // skipped ones: it runs when progress is 0, 100, 200 and so on before
                            // the increment.
                            if (progress++%100 == 0)
                            {
                                this.CurrentProject.CheckCancel();
                            }

                            // An object is compared when its collection has CompareAll set, or
                            // when its check mark agrees with the list mode: checked items in
                            // include mode, unchecked items when TreatListAsExclude is set. For
                            // example, with TreatListAsExclude true, an unchecked view is compared
                            // and a checked one is skipped.
                            if (objCollection.CompareAll ||
                                (obj.CheckedForComparison == true && currentProject.Options.CommonGeneral.TreatListAsExclude == false) ||
                                (obj.CheckedForComparison == false && currentProject.Options.CommonGeneral.TreatListAsExclude == true))
                            {
                                if (CoreProject.IsGuiMode)
                                {
                                    // Objects of the Unknown class are shown without an owner.
                                    currentProject.UpdateTotalProgress(String.Format(
                                        Resources.Comparing,
                                        obj.ObjectClass == SqlObjClass.Unknown ? currentProject.GetQualifiedName(String.Empty, obj.Name) : currentProject.GetQualifiedName(obj.Owner, obj.Name)));
                                    currentProject.UpdateProgress(String.Format(
                                        Resources.Comparing,
                                        obj.ObjectClass == SqlObjClass.Unknown ? currentProject.GetQualifiedName(String.Empty, obj.Name) : currentProject.GetQualifiedName(obj.Owner, obj.Name)));
                                }
                                else if (IsRecompare == false)
                                {
                                    currentProject.UpdateTotalProgress(String.Format(
                                        "\t\t{0}", obj.ObjectClass == SqlObjClass.Unknown ? currentProject.GetQualifiedName(String.Empty, obj.Name) : currentProject.GetQualifiedName(obj.Owner, obj.Name)));
                                    currentProject.UpdateProgress(String.Format(
                                        "\t\t{0}", obj.ObjectClass == SqlObjClass.Unknown ? currentProject.GetQualifiedName(String.Empty, obj.Name) : currentProject.GetQualifiedName(obj.Owner, obj.Name)));
                                }
                                obj.Compare();
                                
                                // Only pairs that report Compared afterwards are counted and added
                                // to the Compared set.
                                if (obj.Compared)
                                {
                                    countComparedObjects++;
                                    this.Compared.Add(obj);
                                }
                            }
                        }

						if (objCollection.Count > 0)
						{
							if (objCollection.CompareAll || objCollection.CountCheckedForComparison > 0)
							{
							    if (IsRecompare == false)
							    {
							        CurrentProject.Message(" ");
							    }
							}
						}
					}
				}
				if (IsRecompare == false) {
				    CurrentProject.Message(String.Format("\t{0} objects are successfully compared", countComparedObjects.ToString("n0")));
					CurrentProject.Message(" ");
					CurrentProject.Message("-------------------------------------------------------------------------------");
                    CurrentProject.Message(" ");
				}

				//Only after compare finished
				m_countMasterOnly = this.Objects.CountMasterOnly;
				m_countNotEqual = this.Objects.CountNotEqual;
				m_countEqual = this.Objects.CountEqual;
				m_countTargetOnly = this.Objects.CountTargetOnly;
				m_countDiffer = this.Objects.CountDiffer;
			}
			catch (ECancelException exCancel)
			{
				this.Compared.Clear();

				CurrentProject.HandleCancel(exCancel);
				result = false;
			}
			finally
			{
				this.currentProject.Options.ScriptCompatibility = oldCompatibility;
				LogComparingDetails();
			}

			return result;
		}

		public bool ResetCheckedForComparison()
		{
			return this.Objects.ResetCheckedForComparison();
		}
		/// <summary>
		/// Live counts delegated to Objects, unlike the totals cached by Compare further below.
		/// </summary>
		public int CountCheckedForSynchronize
		{
			get
			{
				return this.Objects.CountCheckedForSynchronize;
			}
		}
		public int CountCheckedForComparison
		{
			get
			{
				return this.Objects.CountCheckedForComparison;
			}
		}
		public int CountCheckedAndDiffer
		{
			get
			{
				return this.Objects.CountCheckedAndDiffer;
			}
		}
		/// <summary>
		/// Returns the value cached by the last Compare that ran to the end, not a live count. A
		/// cancelled Compare leaves the previous value in place.
		/// </summary>
		public int CountDiffer
		{
			get
			{
				return this.m_countDiffer;
			}
		}

		public int CountNotEqual
		{
			get
			{
				return this.m_countNotEqual;
			}
		}
		public int CountEqual
		{
			get
			{
				return this.m_countEqual;
			}
		}
		public int CountMasterOnly
		{
			get
			{
				//Cache this value for Count*
				return this.m_countMasterOnly;
			}
		}
		public int CountTargetOnly
		{
			get
			{
				return this.m_countTargetOnly;
			}
		}


		/// <summary>
		/// Empties every per-class collection, the flat list, MixedRoles and Compared. It replaces
		/// the sync arrays and the dependency check table with fresh empty ones and clears the
		/// unbind actions. The cached compare totals and any snapshot from PushChecked are left as
		/// they are.
		/// </summary>
		public void Clear()
		{
			foreach (MatchedObjectsCollection objects in CollectionsByObjectClass.Values)
			{
				objects.Clear();

			}
			this.Objects.Clear();
			this.MixedRoles.Clear();
			this.Compared.Clear();
			objectsCheckedForSync = new CatalogObject[0];
			dependentObjects = new CatalogObject[0];
			allObjectsForSync = new CatalogObject[0];
			this.dependentObjectsChecks = new Hashtable();
			this.unbindSchemaBindingActions.List.Clear();
		}
		/// <summary>
		/// Removes one class's objects from the compared set by collection key, then empties that
		/// class collection. The flat Objects list is not touched.
		/// </summary>
		public void Clear(SqlObjClass objectClass)
		{
			IMatchedObjectsCollection objColl = this[objectClass];
			//remove from objects 
			foreach (ComparedObject obj in objColl)
			{
				comparedObjects.Remove(obj.CollectionKey);
			}
			//clear collection
			objColl.Clear();
		}

        /// <summary>
        /// Writes the script into memory through the stream overload, then reads it back as UTF-16
        /// (Encoding.Unicode). On failure the script stays empty and the stream is not read.
        /// </summary>
        public bool Synchronize(out string script)
		{
			script = "";
			MemoryStream stream = new MemoryStream();
			bool result = Synchronize(stream);
			if (result)
			{
				stream.Flush();
				// The position is moved back to the start so ReadToEnd returns the whole script
				// that was written.
				stream.Seek(0, SeekOrigin.Begin);
                StreamReader sr = new StreamReader(stream, System.Text.Encoding.Unicode);
				script = sr.ReadToEnd();
				sr.Close();
				stream.Close();
			}
			return result;
		}
        public bool Synchronize(string filename)
		{
            return Synchronize(filename, System.Text.Encoding.Unicode);
		}
        /// <summary>
        /// Stores isRollback in m_isRollback, creates or overwrites the file and returns the stream
        /// overload's result. Access errors and open-stream errors are reported, then rethrown
        /// wrapped with the file name. Any other exception is only logged, and the method returns
        /// false.
        /// </summary>
        public bool Synchronize(string filename, System.Text.Encoding encoding, bool isRollback = false)
        {
            bool res = false;
            FileStream stream = null;

	        m_isRollback = isRollback;
			try
			{
				Logger.Info("Creating stream");

                stream = new FileStream(filename, FileMode.Create);
				Logger.Info("Stream created");

				Logger.Info("Generating script");
                res = Synchronize(stream, encoding, isRollback);
				
				if(res)
				{
					stream.Flush();
				}
				if(stream != null)
				{
					stream.Close();
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				CurrentProject.Message(ex.Message + " Try to run command prompt as administrator");
				throw new UnauthorizedAccessException(filename, ex);
			}
			catch (EOpenFileStreamException ex)
			{
			    CurrentProject.Message(ex.Message);
			    throw new EOpenFileStreamException(filename, ex);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return res;
        }
		/// <summary>
		/// Stream output defaults to Encoding.Unicode.
		/// </summary>
		public bool Synchronize(Stream stream)
		{
            return Synchronize(stream, System.Text.Encoding.Unicode);
		}
		/// <summary>
		/// Joins class, schema and name with dots; for example Table, dbo and Orders give
		/// Table.dbo.Orders.
		/// </summary>
		private static string BuildDependencyKey1(SqlObjClass depType, string schemaName, string objectName)
		{
			return String.Format("{0}.{1}.{2}", depType, schemaName, objectName);
		}

        /// <summary>
        /// Snapshots each object's CheckedForSynchronize by collection key and replaces any earlier
        /// snapshot. Hashtable.Add throws if two objects share a key.
        /// </summary>
        public void PushChecked()
        {
            checkedObjectList = new Hashtable(objects.Count);
            foreach (CatalogObject obj in objects)
            {
                checkedObjectList.Add(obj.CollectionKey, obj.CheckedForSynchronize);
            }
        }
        /// <summary>
        /// Restores marks only for keys still found in Objects, so objects added since the push
        /// keep their current marks. The snapshot is then dropped, so HasPushed turns false;
        /// calling this without a push changes nothing.
        /// </summary>
        public void PopChecked()
        {
            if (checkedObjectList != null)
            {
                foreach (string key in checkedObjectList.Keys)
                {
                    if (objects.Contains(key))
                    {
                        CatalogObject obj = objects[key] as CatalogObject;
                        if (obj != null)
                        {
                            obj.CheckedForSynchronize = (bool)checkedObjectList[key];
                        }
                    }
                }
            }
            checkedObjectList = null;
        }
        public bool HasPushed
        {
            get
            {
                return checkedObjectList != null;
            }
        }

        /// <summary>
        /// Decides whether a parent should be included along with obj. An object whose only
        /// difference is its owner needs its parent only when that parent is a function. A table's
        /// user-type dependency, and a rule or default under a table, are dropped when the matching
        /// Ignore option is on. All other cases return true.
        /// </summary>
        private bool NeedAddParent(CatalogObject obj, CatalogObject parent)
        {
            DiffCode[] codes = obj.Diff.Get();
            if (codes.Length == 1 && codes[0] == DiffCode.Owner)
            {
                if (parent.ObjectClass != SqlObjClass.Function) return false;
            }
            if (obj.ObjectClass == SqlObjClass.Table && parent.ObjectClass == SqlObjClass.DataType && currentProject.Options.IgnoreUserDefinedDataTypes)
            {
                return false;
            }
            if (parent != null && parent.ObjectClass == SqlObjClass.Table && obj.ObjectClass == SqlObjClass.Rule && currentProject.Options.IgnoreBoundRules)
            {
                return false;
            }
            if (parent != null && parent.ObjectClass == SqlObjClass.Table && obj.ObjectClass == SqlObjClass.Default && currentProject.Options.IgnoreBoundDefaults)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resolves a dependency to a catalog object through its class, schema and name key,
        /// falling back to a scan of Objects by name. Table-to-user-type, table-to-rule and
        /// table-to-default links are then dropped under the matching Ignore options. Every other
        /// case returns true, including when no object is found.
        /// </summary>
        private bool NeedAddNewDep(CatalogObject objParent, Dependency dep)
        {
            CatalogObject objDep = null;
            SqlObjClass depType = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType);
            if (depType != SqlObjClass.Unknown)
            {
                if (!string.IsNullOrEmpty(dep.ObjectName))
                {
                    string key = MatchedObjectsCollection.BuildCollectionKey(depType, dep.SchemaName,
                                                                             dep.ObjectName);
                    objDep = Objects[key] as CatalogObject;
                }
            }
            else
            {
                //for Synonyms, Dependency will return ItemClass.Unknown
                foreach (ItemClass i in System.Enum.GetValues(typeof (ItemClass)))
                {
                    if (depType == SqlObjClass.Unknown) continue;
                    if (!string.IsNullOrEmpty(dep.ObjectName))
                    {
                        string key = MatchedObjectsCollection.BuildCollectionKey(depType, dep.SchemaName,
                                                                                 dep.ObjectName);
                        objDep = Objects[key] as CatalogObject;
                        if (objDep != null) break;
                    }
                }
            }
            if (objDep == null)
            {
                // The scan compares the dependency name against both side names and does not stop
                // at a hit, so when names repeat across classes the last match in Objects wins.
                foreach(CatalogObject obj in Objects)
                {
                    if (obj.Name1 == dep.ObjectName || obj.Name2 == dep.ObjectName)
                    {
                        objDep = obj;
                    }
                }
            }
            if (objDep != null && objParent.ObjectClass == SqlObjClass.Table && objDep.ObjectClass == SqlObjClass.DataType && currentProject.Options.IgnoreUserDefinedDataTypes)
            {
                return false;
            }
            if (objDep != null && objParent.ObjectClass == SqlObjClass.Table && objDep.ObjectClass == SqlObjClass.Rule && currentProject.Options.IgnoreBoundRules)
            {
                return false;
            }
            if (objDep != null && objParent.ObjectClass == SqlObjClass.Table && objDep.ObjectClass == SqlObjClass.Default && currentProject.Options.IgnoreBoundDefaults)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// System objects are kept out of synchronization except event notifications and triggers;
        /// any non-system object is allowed.
        /// </summary>
        public static bool AllowSync(CatalogObject obj)
		{
			return !obj.IsSystemObject ||
				obj.ObjectClass == SqlObjClass.EventNotification ||
				obj.ObjectClass == SqlObjClass.Trigger;
		}

		#endregion
	}
}
