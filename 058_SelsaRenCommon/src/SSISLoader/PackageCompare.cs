/*
 * Loads SSIS package metadata from whichever connection was set last (file system, SSIS catalog,
 * SSIS server or SQL Server) and reports progress and errors to the caller. A Connect method
 * stores the connection and empties BackgroundLoadingPackagesList, Initialize sets the element
 * Filter, and ReloadPackageMetadata then fills the list and loads each package's PackageVersion.
 * The packages are loaded either inline or on a below-normal-priority worker thread fed through
 * locked task queues. Failures are wrapped as SsisPackageComparisonEngineException, and the
 * results of WriteToLog and BreakLoad decide whether each one is rethrown or only logged. The
 * class passes itself to the connection's loading calls as the password, filter and load-break
 * provider.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Exceptions;
using SelsaRen.Common.SsisLoader.Filters;
using SelsaRen.Common.SsisLoader.Loaders;
using SelsaRen.Common.SsisLoader.Logging;
using SelsaRen.Common.SsisLoader.Packages;
using SelsaRen.Common.Logging;
using Properties = SelsaRen.Common.SSISLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
	public class PackageCompare : IPackagePasswordProvider, IFilterProvider, ILoadBreakProvider
	{
		/// <summary>
		/// Formats every exception passed to WriteExceptionToLog, both for the trace output and for
		/// the OnExceptionRaised message.
		/// </summary>
		private readonly MessageFormatter defaultFormatter = new DefaultFileFormatter();
		/// <summary>
		/// Polled before each package is loaded inline and before each package is queued. When it
		/// is null, loading cannot be cancelled.
		/// </summary>
		private ICancelStateProvider cancelStateProvider;
		private string packagePassword;

		/// <summary>
		/// Threshold for WriteToLog: an exception at or above this severity, or a cancelled one, is
		/// written out. Anything lower only counts as handled.
		/// </summary>
		public ExceptionSeverity LogSeverity { get; set; } = ExceptionSeverity.Warning;
		public Logging.Logger ExceptionLogger { get; set; }

		/// <summary>
		/// Subscribers receive the same formatted text that goes to the trace, once for every
		/// exception that WriteExceptionToLog processes.
		/// </summary>
		public delegate void ExceptionRaised(string msg);
		public event ExceptionRaised OnExceptionRaised;
		/// <summary>
		/// Returns whether the caller should rethrow. The answer is false only when the exception
		/// reached ExceptionLogger. For example, with LogSeverity Warning, an exception at or above
		/// Warning and ExceptionLogger set, it is written and false comes back, so the caller
		/// swallows it. With ExceptionLogger null the answer is true and the caller rethrows. An
		/// exception below the threshold also returns true.
		/// </summary>
		public bool WriteToLog(SsisPackageComparisonEngineException exception)
		{
			try
			{
				bool result = false;
				if (exception.ExceptionSeverity >= LogSeverity || exception.Canceled)
				{
					if (WriteExceptionToLog(exception) == false)
						result = true;
				}
				else
					result = true;

				return result;
			}
			catch (Exception logWriteException)
			{
				try
				{
					// The write failure is wrapped and caught at once, so nothing leaves this
					// handler, and control falls through to return true.
					throw new SsisCompareInternalException(logWriteException.Message, logWriteException);
				}
				catch (SsisCompareInternalException)
				{
				}
				// ignored
			}
			return true;
		}
		/// <summary>
		/// Always traces the exception and raises OnExceptionRaised. Returns true only when
		/// ExceptionLogger exists and was given the exception.
		/// </summary>
		private bool WriteExceptionToLog(SsisPackageComparisonEngineException exception)
		{
			SelsaRen.Common.Logging.Logger.Trace(defaultFormatter.Format(exception));
			OnExceptionRaised?.Invoke(defaultFormatter.Format(exception));
			if (ExceptionLogger != null)
			{
				// Locking on the logger serializes writes from the worker thread and the caller's
				// thread.
				lock (ExceptionLogger)
				{
					ExceptionLogger.Write(exception);
				}
				return true;
			}
			return false;
		}

		public ICancelStateProvider CancelStateProvider
		{
			set => cancelStateProvider = value;
		}

	    public Connection Connection { get; private set; }

		public string PackagePassword
		{
			set => packagePassword = value;
		}
		public IPackagePasswordProvider PackagePasswordProvider { get; set; }
		/// <summary>
		/// Answers password requests from the loaders. If the provider is this object, the stored
		/// password is returned directly, because calling the provider would recurse into this
		/// method forever. A null provider also falls back to the stored password.
		/// </summary>
		public string GetPassword(Connection packageConnection, StorageType storageType, string path)
		{
			if (PackagePasswordProvider == this)
				return packagePassword;
			return PackagePasswordProvider != null ? PackagePasswordProvider.GetPassword(packageConnection, storageType, path) : packagePassword;
		}

		public IProgressInfo ProgressInfo { get; set; }
		public ElementFilter Filter { get; private set; }
		/// <summary>
		/// After this call, ReloadPackageMetadata reports INVALIDCONNECTION until a Connect method
		/// runs again.
		/// </summary>
		public void ClearConnection()
		{
			Connection = null;
		}
		/// <summary>
		/// Each Connect method only swaps Connection and empties the package list. Packages are not
		/// read until ReloadPackageMetadata or a Get method runs.
		/// </summary>
		public void ConnectToFileSystem(SsisFileSystemConnection fileSystemConnection)
		{
			try
			{
				Connection = fileSystemConnection;
				BackgroundLoadingPackagesList.Clear();
			}
			catch (SsisPackageComparisonEngineException exception) //connect
			{
				// A data source that is already set is kept. Only an empty one is labelled
				// "FileSystem".
				if (exception.DataSource.Length == 0)
					exception.DataSource = "FileSystem";
				if (WriteToLog(exception))
					throw;
			}
			catch (Exception exception)
			{
				var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.GeneralFault, ExceptionSeverity.Error, Properties.Resources.FILESYSTEMCONNECTERROR, exception);
				ssisPackageComparisonEngineException.DataSource = "FileSystem";
				if (WriteToLog(ssisPackageComparisonEngineException))
					throw ssisPackageComparisonEngineException;
			}
		}
		public void ConnectToSsisDbCatalog(SsisDbCatalogConnection ssisDbCatalogConnection)
		{
			try
			{
				Connection = ssisDbCatalogConnection;
				BackgroundLoadingPackagesList.Clear();
			}
			catch (SsisPackageComparisonEngineException exception) //connect
			{
				// Tags the failure with the server name so the log shows which server it came
				// from.
				exception.DataSource = ssisDbCatalogConnection.ServerName;
				if (WriteToLog(exception))
					throw;
			}
			catch (Exception exception)
			{
				// Any other failure is wrapped as an Error-severity GeneralFault whose message
				// names the server and the original message.
				var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.GeneralFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Properties.Resources.SSISSERVERCONNECTERROR, ssisDbCatalogConnection.ServerName, exception.Message));
				ssisPackageComparisonEngineException.DataSource = ssisDbCatalogConnection.ServerName;
				if (WriteToLog(ssisPackageComparisonEngineException))
					throw ssisPackageComparisonEngineException;
			}
		}
		public void ConnectToSsisServer(SsisServerConnection ssisServerConnection)
		{
			try
			{
				Connection = ssisServerConnection;
				BackgroundLoadingPackagesList.Clear();
			}
			catch (SsisPackageComparisonEngineException exception) //connect
			{
				exception.DataSource = ssisServerConnection.ServerName;
				if (WriteToLog(exception))
					throw;
			}
			catch (Exception exception)
			{
				var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.GeneralFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Properties.Resources.SSISSERVERCONNECTERROR, ssisServerConnection.ServerName, exception.Message));
				ssisPackageComparisonEngineException.DataSource = ssisServerConnection.ServerName;
				if (WriteToLog(ssisPackageComparisonEngineException))
					throw ssisPackageComparisonEngineException;
			}
		}
		public void ConnectToSsisSqlServer(SsisSqlServerConnection ssisSqlServerConnection)
		{
			try
			{
				Connection = ssisSqlServerConnection;
				BackgroundLoadingPackagesList.Clear();
			}
			catch (SsisPackageComparisonEngineException exception) //connect
			{
				exception.DataSource = ssisSqlServerConnection.ServerName;
				if (WriteToLog(exception))
					throw;
			}
			catch (Exception exception)
			{
				var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.GeneralFault, ExceptionSeverity.Error, string.Format(Properties.Resources.SQLSERVERCONNECTERROR, ssisSqlServerConnection.ServerName, exception.Message));
				ssisPackageComparisonEngineException.DataSource = ssisSqlServerConnection.ServerName;
				if (WriteToLog(ssisPackageComparisonEngineException))
					throw ssisPackageComparisonEngineException;
			}
		}

		[Obsolete("This method is obsolete; use property BackgroundLoadingPackagesList instead")]
		public PackagesListItemList GetBackgroundLoadingPackagesList()
		{
			return BackgroundLoadingPackagesList;
		}
		[Obsolete("This method is obsolete; use property Connection instead")]
		public Connection GetConnection()
		{
			return Connection;
		}
		/// <summary>
		/// Replaces the list with a new one from the connection, rather than filling the existing
		/// list. Needs a Connection to have been set.
		/// </summary>
		public void GetPackagesInformation()
		{
			BackgroundLoadingPackagesList = Connection.LoadPackagesInformation(this, ProgressInfo);
		}
		/// <summary>
		/// Also replaces the list, using the connection's LoadPackagesList.
		/// </summary>
		public void GetPackagesList()
		{
			BackgroundLoadingPackagesList = Connection.LoadPackagesList();
		}
		/// <summary>
		/// Loads details into the given item in place. The list is not changed.
		/// </summary>
		public void GetSinglePackageInformation(PackagesListItem singlePackage)
		{
			Connection.LoadSinglePackageInformation(this, singlePackage);
		}
		public void Initialize()
		{
			Initialize(null);
		}
		/// <summary>
		/// Must run before loading, because it sets Filter, and every LoadPackageVersion call
		/// receives Filter.
		/// </summary>
		public void Initialize(IProgressInfo inProgressInfo = null)
		{
			SsisLibraryManager.Initialize(inProgressInfo);
			Filter = SsisFilterLoadingEngine.GetFilter();
		}
		/// <summary>
		/// The overloads default to isLoadRunning true, isProcessSystemVariables false and
		/// singlePackage null.
		/// </summary>
		public bool ReloadPackageMetadata()
		{
			return ReloadPackageMetadata(true);
		}
		public bool ReloadPackageMetadata(bool isLoadRunning)
		{
			return ReloadPackageMetadata(isLoadRunning, false);
		}
		public bool ReloadPackageMetadata(bool isLoadRunning, bool isProcessSystemVariables)
		{
			return ReloadPackageMetadata(isLoadRunning, isProcessSystemVariables, null);
		}
		/// <summary>
		/// Returns true when the package list was prepared (and, if requested, loaded), and false
		/// when it came out empty or when a logged error was not meant to break the load. With
		/// isLoadRunning false, a non-file-system connection only gathers package information,
		/// while a file-system connection still runs LoadPackages but does not load each version.
		/// </summary>
		public bool ReloadPackageMetadata(bool isLoadRunning, bool isProcessSystemVariables, PackagesListItem singlePackage)
		{
			try
			{
				SetProgressTo(0);
				SetProgressText(Properties.Resources.RELOADINGPACKAGE);
				// Without a Connection, the null check below raises the INVALIDCONNECTION exception.
				if (Connection != null)
					Connection.SsisEngine.LoadingEngine.IsProcessSystemVariables = isProcessSystemVariables;
				// Any worker from an earlier run is stopped first, so it does not keep reading the
				// list that is cleared next.
				if (backgroundLoading && IsBackgroundLoadingRunning)
				{
					SetProgressText(Properties.Resources.RESTARTINGBACKLOADING);
					StopBackgroundLoading();
				}
				// GetPackagesInformation replaces this list object, so clearing it matters mainly
				// on the singlePackage path, where the list must end up holding just that one
				// item.
				BackgroundLoadingPackagesList.Clear();
				if (Connection != null)
				{
					if (singlePackage != null)
						BackgroundLoadingPackagesList.Add(singlePackage);
					else
						GetPackagesInformation();
					// Early exit: for non-file-system connections, isLoadRunning false stops here,
					// before LoadPackages.
					if (isLoadRunning == false && Connection as SsisFileSystemConnection == null)
						return true;
					Connection.LoadPackages(this, this, ProgressInfo, cancelStateProvider, BackgroundLoadingPackagesList);
					SetProgressText(string.Format(CultureInfo.InvariantCulture, Properties.Resources.PACKAGESCOUNT, BackgroundLoadingPackagesList.Count, Connection.GetDataSource()));
					// An empty list after LoadPackages is reported as false, so callers can tell
					// "nothing to load" apart from success.
					if (BackgroundLoadingPackagesList.Count == 0)
						return false;
					if (isLoadRunning == false)
						return true;
					// With BackgroundLoading on, this method returns true as soon as the packages
					// are queued, and LoadingCompleted reports the end of loading later.
					if (backgroundLoading)
					{
						StartBackgroundLoading();
					}
					else
					{
						// Inline path. cnt counts attempts, failed ones included. For example,
						// three packages with one non-breaking failure give a max of 3, three Inc
						// calls and "processed 3".
						int cnt = 0;
						SetProgressMin(0);
						SetProgressMax(BackgroundLoadingPackagesList.Count);
						foreach (PackagesListItem item in BackgroundLoadingPackagesList)
						{
							// The "Canceled" exception thrown here is outside the per-item try, so
							// the outer generic catch wraps it as PACKAGESLOADERROR.
							if (cancelStateProvider != null && cancelStateProvider.GetLoadingState())
								throw new Exception("Canceled");
							IncProgress();
							try
							{
								cnt++;
								SetProgressText(string.Format(Properties.Resources.PROCESSINGPACKAGE, item.Name, Connection.Version));
								// A null version is read as a password failure, not an error. The
								// item is flagged WrongPassword and the loop continues.
								PackageVersion version = Connection.LoadPackageVersion(item, ProgressInfo, ReloadTimeout, Filter);
								item.PackageVersion = version;
                                
								// Only catalog connections carry project parameters, and they are
								// merged into the loaded version before the sensitive-data check.
								if(Connection as SsisDbCatalogConnection != null && version != null)
									CreateProjectLevelParameters((Connection as SsisDbCatalogConnection).ProjectParameters,item.PackageVersion, item.PackageVersion.Version);

								if (version != null)
								{
									item.Loaded = true;
									item.WrongPassword = false;
								}
								else
									item.WrongPassword = true;
								// Runs for null versions too, where it returns at once, so it only
								// scans the Errors of versions that loaded.
								CheckSensitiveData(item);
							}
							catch (SsisPackageComparisonEngineException exception)
							{
								// Per-package failures are logged and skipped unless BreakLoad
								// says the severity should stop the whole load.
								exception.PackageName = item.PackagePath;
								if (BreakLoad(exception))
									throw;
							}
							catch (Exception exception)
							{
								// Other failures become Error-severity LoadingFaults naming the
								// package path, and BreakLoad judges them the same way.
								var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Properties.Resources.PACKAGELOADERROR, item.PackagePath, exception.Message), exception);
								ssisPackageComparisonEngineException.PackageName = item.PackagePath;
								if (BreakLoad(ssisPackageComparisonEngineException))
									throw ssisPackageComparisonEngineException;
							}
						}
						SetProgressText(string.Format(CultureInfo.InvariantCulture, Properties.Resources.PROCESSEDPACKAGES, cnt));
					}
					return true;
				}
				// Reached only when Connection is null. The Warning exception goes straight to the
				// catch below.
				throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Warning, Properties.Resources.INVALIDCONNECTION);
			}
			catch (SsisPackageComparisonEngineException exception) //load
			{
				// A rethrown per-item exception arrives here too. If WriteToLog returns false,
				// BreakLoad sees the same severity and still rethrows it, so a breaking exception
				// always leaves this method. Progress is reset to 0 before any rethrow.
				if (exception.DataSource.Length == 0 && Connection != null)
					exception.DataSource = Connection.GetDataSource();
				if (WriteToLog(exception))
				{
					SetProgressTo(0);
					throw;
				}
				if (BreakLoad(exception))
				{
					SetProgressTo(0);
					throw;
				}
			}
			catch (Exception exception)
			{
				// Uses Connection.GetDataSource() without the null check that the catch above
				// makes.
				var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, Properties.Resources.PACKAGESLOADERROR, exception);
				ssisPackageComparisonEngineException.DataSource = Connection.GetDataSource();
				if (WriteToLog(ssisPackageComparisonEngineException))
				{
					SetProgressTo(0);
					throw ssisPackageComparisonEngineException;
				}
				if (BreakLoad(ssisPackageComparisonEngineException))
				{
					SetProgressTo(0);
					throw ssisPackageComparisonEngineException;
				}
			}
			// Reached only when a caught error was neither rethrown by WriteToLog nor marked as
			// breaking by BreakLoad.
			return false;
		}
		/// <summary>
		/// For each project parameter, every package in the parameter's parent whose name contains
		/// the loaded package's name gets the parameter as an element with eight string properties.
		/// The match is a substring test, so a package named "Load" matches "LoadAll.dtsx", and the
		/// parameter is added once per matching package.
		/// </summary>
		private void CreateProjectLevelParameters(System.Collections.Generic.Dictionary<string, object> parameterCollection, PackageVersion item, SsisVersion version)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, object> entry in parameterCollection)
			{
				foreach (var entryValue in (dynamic)entry.Value)
				{
					foreach (dynamic package in entryValue.Parent.Packages)
					{
						if (package.Name.Contains(item.Name))
						{
							var paramListNamedElement = new NamedElement(version);
							paramListNamedElement.Properties.Add("Name", new Property("Name", TypeCode.String, entryValue.Name));
							paramListNamedElement.Properties.Add("Description", new Property("Description", TypeCode.String, entryValue.Description));
							paramListNamedElement.Properties.Add("DataType", new Property("Data type", TypeCode.String, entryValue.DataType));
							paramListNamedElement.Properties.Add("ObjectType", new Property("Object type", TypeCode.String, entryValue.ObjectType));
							paramListNamedElement.Properties.Add("Required", new Property("Required", TypeCode.String, entryValue.Required));
							paramListNamedElement.Properties.Add("Sensitive", new Property("Sensitive", TypeCode.String, entryValue.Sensitive));
							paramListNamedElement.Properties.Add("ValueType", new Property("Value type", TypeCode.String, entryValue.ValueType));
							paramListNamedElement.Properties.Add("ProjectName", new Property("Project name", TypeCode.String, entryValue.ObjectName));
							item.Elements["Parameters"].Add(paramListNamedElement);
						}
					}
				}
			}
		}
		/// <summary>
		/// Turns each entry in the version's "Errors" collection into a logged LoadingFault and
		/// flags WrongPassword for one specific error code. WriteToLog results are ignored, so
		/// nothing is thrown from here.
		/// </summary>
		private void CheckSensitiveData(PackagesListItem listItem)
		{
			if (listItem == null)
				return;
			if (listItem.PackageVersion == null)
				return;
			if (listItem.PackageVersion.Elements.TryGetValue("Errors", out ElementCollection errorsElementCollection))
				foreach (Element element in errorsElementCollection)
				{
					try
					{
						// A missing Description or ErrorCode property, or an ErrorCode that is not
						// an int, lands in the catch and is logged as ELEMENTLOADERROR.
						string description = element.Properties["Description"].Value.ToString();
						int errorCode = (int)element.Properties["ErrorCode"].Value;
						// This one code marks the item as a wrong-password load, even when a
						// PackageVersion was returned.
						if (errorCode == -1073659809)
							listItem.WrongPassword = true;
						var ssisPackageComparisonEngineException =
							new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
								string.Format(Properties.Resources.LOADINGSENSITIVEPACKAGEERROR,
									listItem.PackageVersion.ID, errorCode, description));
						WriteToLog(ssisPackageComparisonEngineException);
					}
					catch (Exception ex)
					{
						try
						{
							throw new SsisCompareInternalException(ex.Message, ex);
						}
						catch (SsisCompareInternalException)
						{
						}
						var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.BadDataFormat,
								ExceptionSeverity.Error,
								string.Format(Properties.Resources.ELEMENTLOADERROR, listItem.PackageVersion.ID), ex);
						WriteToLog(ssisPackageComparisonEngineException);
					}
				}
		}
		/// <summary>
		/// The progress helpers all do nothing when ProgressInfo is null, so loading works without
		/// a progress sink.
		/// </summary>
		private void IncProgress()
		{
			ProgressInfo?.Inc();
		}
		private void SetProgressMax(int value)
		{
			ProgressInfo?.SetMax(value);
		}
		private void SetProgressMin(int value)
		{
			ProgressInfo?.SetMin(value);
		}
		/// <summary>
		/// Text goes through the static MessageFormatter.Format before it is shown.
		/// </summary>
		private void SetProgressText(string text)
		{
			if (ProgressInfo != null)
				ProgressInfo.SetText(MessageFormatter.Format(text));
		}
		private void SetProgressTo(int value)
		{
			ProgressInfo?.SetTo(value);
		}

		/// <summary>
		/// Read by ReloadPackageMetadata to choose between inline loading and the worker thread.
		/// </summary>
		public bool BackgroundLoading
		{
			get => backgroundLoading;
			set => backgroundLoading = value;
		}

		/// <summary>
		/// Passed unchanged to every LoadPackageVersion call, inline and in the background.
		/// </summary>
		public int ReloadTimeout { get; set; } = 300000;

		public bool IsBackgroundLoadingRunning => backgroundLoadingRunning;

		/// <summary>
		/// Raised by the worker when it reaches the end marker, or with true in LoadingEventArgs
		/// when it is interrupted or aborted.
		/// </summary>
		public event LoadingCompletedHandler LoadingCompleted;

		/// <summary>
		/// Returns false when the worker loop has not cleared isLoadingThreadStopped, which
		/// includes the time before a newly started thread begins running. Otherwise it stops any
		/// live thread, empties the common queue and resets the running state.
		/// </summary>
		public bool StopBackgroundLoading()
		{
			if (isLoadingThreadStopped)
				return false;
			try
			{
				if (loadingThread != null)
					if (loadingThread.IsAlive)
					{
						// The flag ends the loop on its next check, and Interrupt wakes the thread
						// from Thread.Sleep with ThreadInterruptedException. Abort is used only if
						// the thread has not ended within the 300 ms Join.
						isLoadingThreadStopped = true;
						loadingThread.Interrupt();
						if (!loadingThread.Join(300))
							loadingThread.Abort();
						// Only the common queue is cleared here. The primary queue keeps its
						// tasks.
						lock (commonTaskQueue)
						{
							commonTaskQueue.Clear();
						}
						SetProgressText(Properties.Resources.BACKGROUNDLOADINGINTERRUPTED);
					}
				loadingThread = null;
				backgroundLoadingRunning = false;
				isLoadingThreadStopped = true;
				return true;
			}
			catch (Exception exception)
			{
				var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, Properties.Resources.BACKGROUNDLOADINGQUEUESTOPERROR, exception);
				if (WriteToLog(ssisPackageComparisonEngineException))
					throw ssisPackageComparisonEngineException;
			}
			return false;
		}

		/// <summary>
		/// Guards writes to backgroundLoadingRunning, which the caller's thread and the worker both
		/// change.
		/// </summary>
		private readonly object backgroundLoadingRunningLock = new object();

		/// <summary>
		/// Holds one task per package plus an end marker. Every access takes a lock on the queue
		/// object itself.
		/// </summary>
		private readonly System.Collections.Generic.Queue<BackgroundLoadingTask> commonTaskQueue = new System.Collections.Generic.Queue<BackgroundLoadingTask>();
		/// <summary>
		/// Drained before the common queue on each pass of the worker loop.
		/// </summary>
		private readonly System.Collections.Generic.Queue<BackgroundLoadingTask> primaryTaskQueue = new System.Collections.Generic.Queue<BackgroundLoadingTask>();
		/// <summary>
		/// Starts true, and the worker sets it false on entry. StopBackgroundLoading and the end
		/// marker set it back to true to end the loop.
		/// </summary>
		private bool isLoadingThreadStopped = true;
		/// <summary>
		/// A null item is queued last by StartBackgroundLoading, and the worker ends its run on a
		/// task whose Package is null.
		/// </summary>
		private void AddToBackgroundLoadingQueue(PackagesListItem item)
		{
			try
			{
				EnqueueLoadindPackage(commonTaskQueue, new BackgroundLoadingTask(item));
			}
			catch (SsisPackageComparisonEngineException exception)
			{
				if (WriteToLog(exception))
					throw;
			}
			catch (Exception exception)
			{
				var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Properties.Resources.BACKGROUNDLOADINGQUEUEERROR, item.VersionGUID), exception);
				if (WriteToLog(ssisPackageComparisonEngineException))
					throw ssisPackageComparisonEngineException;
			}
		}
		/// <summary>
		/// Worker loop: it takes a primary task if there is one, otherwise a common task, and
		/// sleeps 5 ms when both queues are empty. Packages already Loaded are only reported, not
		/// reloaded or counted. Load failures are logged and the loop continues, so one bad package
		/// does not stop the rest.
		/// </summary>
		private void BackgroundLoadingProcessing()
		{
			int cnt = 0;
			// Set here rather than in StartLoadingThread, so StopBackgroundLoading returns false
			// until the thread is actually running.
			isLoadingThreadStopped = false;
			try
			{
				while (isLoadingThreadStopped == false)
				{
					IncProgress();
					BackgroundLoadingTask loadingPackage = DequeueLoadingPackage(primaryTaskQueue);
					if (loadingPackage == null)
						loadingPackage = DequeueLoadingPackage(commonTaskQueue);
					else
						SetProgressText(string.Format(CultureInfo.InvariantCulture, Properties.Resources.PRIMARYBACKTASKINPROGRESS, loadingPackage.Package.Name));
					if (loadingPackage == null)
					{
						Thread.Sleep(5);
					}
					else
						if (loadingPackage.Package == null)
						{
							// End marker: running is switched off under the lock, the loop is told
							// to stop, and completion is announced without the cancelled flag.
							lock (backgroundLoadingRunningLock)
							{
								backgroundLoadingRunning = false;
							}
							if (backgroundLoadingRunning == false)
								isLoadingThreadStopped = true;
							SetProgressText(string.Format(CultureInfo.InvariantCulture, Properties.Resources.PROCESSEDPACKAGES, cnt));
							OnLoadingCompleted(new LoadingEventArgs());
						}
						else
						{
							if (loadingPackage.Package.Loaded)
								SetProgressText(string.Format(CultureInfo.InvariantCulture, Properties.Resources.BACKGROUNDTASKPROCESSED, loadingPackage.Package.Name));
							else
								try
								{
									cnt++;
									SetProgressText(string.Format(Properties.Resources.PROCESSINGPACKAGE, loadingPackage.Package.Name, Connection.Version));
									PackageVersion version = Connection.LoadPackageVersion(loadingPackage.Package, ProgressInfo, ReloadTimeout, Filter);
									loadingPackage.Package.PackageVersion = version;
									if (version != null)
									{
										loadingPackage.Package.Loaded = true;
									}
									else
										loadingPackage.Package.WrongPassword = true;
									CheckSensitiveData(loadingPackage.Package);
								}
								catch (SsisPackageComparisonEngineException exception)
								{
									// The return value is ignored, since rethrowing on this thread
									// would only end the loop.
									WriteToLog(exception);
								}
								catch (ThreadInterruptedException)
								{
									// Interrupt and abort must reach the outer handlers, which
									// report a cancelled completion, so the general catch below
									// must not swallow them.
									throw;
								}
								catch (ThreadAbortException)
								{
									throw;
								}
								catch (Exception exception)
								{
									try
									{
										throw new SsisCompareInternalException(exception.Message, exception);
									}
									catch (SsisCompareInternalException)
									{
									}

									string msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.LOADINGPACKAGEERROR, loadingPackage.Package.VersionGUID, Connection?.Version, exception.Message);
									var ssisPackageComparisonEngineException = new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, msg, exception);
									WriteToLog(ssisPackageComparisonEngineException);
								}
						}
				}
			}
			catch (ThreadInterruptedException)
			{
				OnLoadingCompleted(new LoadingEventArgs(true));
			}
			catch (ThreadAbortException)
			{
				OnLoadingCompleted(new LoadingEventArgs(true));
			}
			finally
			{
				// Clearing the field lets StartLoadingThread build a fresh Thread next time,
				// because a finished Thread cannot be started again.
				loadingThread = null;
			}
		}
		/// <summary>
		/// Returns null for an empty queue, which the worker reads as "nothing to do yet".
		/// </summary>
		private static BackgroundLoadingTask DequeueLoadingPackage(System.Collections.Generic.Queue<BackgroundLoadingTask> taskQueue)
		{
			lock (taskQueue)
			{
				return taskQueue.Count > 0 ? taskQueue.Dequeue() : null;
			}
		}
		private static void EnqueueLoadindPackage(System.Collections.Generic.Queue<BackgroundLoadingTask> taskQueue, BackgroundLoadingTask task)
		{
			lock (taskQueue)
			{
				taskQueue.Enqueue(task);
			}
		}

		/// <summary>
		/// Raised on the worker thread when loading runs in the background.
		/// </summary>
		private void OnLoadingCompleted(LoadingEventArgs e)
		{
			LoadingCompleted?.Invoke(this, e);
		}

		private bool backgroundLoading;

		private bool backgroundLoadingRunning;

		/// <summary>
		/// Filled by ReloadPackageMetadata and read by the worker while it loads, so it is replaced
		/// or cleared only after StopBackgroundLoading.
		/// </summary>
		public PackagesListItemList BackgroundLoadingPackagesList { get; private set; } = new PackagesListItemList();

		/// <summary>
		/// Queues every package plus an end marker, sets the progress range to 0 through the
		/// package count, and starts the worker. An empty list leaves the running flag false and
		/// queues nothing.
		/// </summary>
		private void StartBackgroundLoading()
		{
			if (IsBackgroundLoadingRunning)
				return;
			lock (backgroundLoadingRunningLock)
			{
				backgroundLoadingRunning = BackgroundLoadingPackagesList.Count > 0;
			}
			if (backgroundLoadingRunning)
			{
				foreach (PackagesListItem item in BackgroundLoadingPackagesList)
				{
					// On cancel, the tasks queued so far are dropped and the running flag is reset
					// before the plain "Canceled" exception, which ReloadPackageMetadata wraps.
					if (cancelStateProvider != null && cancelStateProvider.GetLoadingState())
					{
						lock (commonTaskQueue)
						{
							commonTaskQueue.Clear();
						}
						lock (backgroundLoadingRunningLock)
						{
							backgroundLoadingRunning = false;
						}
						throw new Exception("Canceled");
					}
					AddToBackgroundLoadingQueue(item);
				}
				AddToBackgroundLoadingQueue(null);
				SetProgressMin(0);
				SetProgressMax(BackgroundLoadingPackagesList.Count);
				// The worker starts only after the whole list and the end marker are queued, so it
				// cannot reach an empty queue early and treat it as finished.
				StartLoadingThread();
			}
		}
		private void StartLoadingThread()
		{
			// An existing thread object is reused and started only if it is not already alive.
			if (loadingThread == null)
			{
				loadingThread = new System.Threading.Thread(BackgroundLoadingProcessing);
				loadingThread.Priority = System.Threading.ThreadPriority.BelowNormal;
			}
			if (loadingThread.IsAlive == false)
				loadingThread.Start();
		}

		private Thread loadingThread;

		/// <summary>
		/// BreakLoad stops loading for an exception whose severity is at or below this value.
		/// </summary>
		public ExceptionSeverity LoadBreakSeverity { get; set; } = ExceptionSeverity.Error;

		/// <summary>
		/// Returns true when loading should stop and the exception should be rethrown. Otherwise it
		/// logs the exception through WriteExceptionToLog (trace and event, no LogSeverity check)
		/// and returns false.
		/// </summary>
		public bool BreakLoad(SsisPackageComparisonEngineException e)
		{
			if (e.ExceptionSeverity <= LoadBreakSeverity)
				return true;
			WriteExceptionToLog(e);
			return false;
		}
	}
}
