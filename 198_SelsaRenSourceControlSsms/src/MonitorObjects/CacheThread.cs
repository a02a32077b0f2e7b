/*
 * On a timer, reads the lock, checkout and edit flags of every known source-control connection
 * from a shared-objects table and turns each returned row into a MonitoredObjectWrapped. For
 * databases whose objects are loaded, each mapped object is matched against those rows to set its
 * checkout status in Utility.CacheCore and refresh its node image; objects without a matching row
 * are reset to not checked out. StartCacheThread arms the timer from the configured interval in
 * seconds, while SuspendThread, ResumeThread and Dispose toggle m_needStop, which every refresh
 * loop polls so a pass can end early. m_running, guarded by m_objLock, keeps timer callbacks from
 * overlapping, and the suspend and dispose paths wait until it clears.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC;
using SelsaRen.Common.SC.Properties;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlTool.Options;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
	public class CacheThread : IDisposable
	{	
		#region Fields

		/// <summary>
		/// The timer that triggers the periodic cache refresh
		/// </summary>
		private System.Threading.Timer m_timer;
		
		/// <summary>
		/// Flag for stopping the thread
		/// </summary>
		/// 
		private volatile bool m_needStop = false;
		/// <summary>
		/// True only while a callback is inside Run; DoRefresh sets and clears it under m_objLock.
		/// </summary>
		private volatile bool m_running = false;
		/// <summary>
		/// Once Dispose sets this, later timer callbacks return without refreshing.
		/// </summary>
		private volatile bool m_disposed = false;
				
		private readonly object m_objLock = new object ();

		/// <summary>
		/// Last interval applied, in seconds. Starting at -1 makes the first StartCacheThread call
		/// arm or disarm the timer, unless the configured value is itself -1, in which case the
		/// timer stays unarmed as constructed.
		/// </summary>
		private int m_updateInterval = -1;

		/// <summary>
		/// Only ever cleared, when a refresh is skipped or cut short; nothing here sets it back to
		/// true.
		/// </summary>
		private volatile bool m_isAlive = true;

		#endregion

		#region Constructors

		public CacheThread()
		{
			m_needStop = false;
			m_running = false;
			m_disposed = false;

			//init timer it does not run now
			m_timer = new System.Threading.Timer(new TimerCallback(DoRefresh));
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns m_isAlive, not m_running, so it reports whether a refresh has been skipped or
		/// stopped, not whether one is in progress.
		/// </summary>
		internal bool Running
		{
			get
			{
				return m_isAlive;
			}
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Starts the cache thread in background.
		/// </summary>
		public void StartCacheThread()
		{
			// m_timer is null after Dispose, so starting a disposed instance only logs.
			if (m_timer == null)
			{
				LogHelper.LogInformation("CacheThread.StartCacheThread(): timer is null");
				return;
			}

			// The schedule changes only when the setting changed; with an unchanged interval, a
			// stop flag left by SuspendThread is not cleared here.
			if (m_updateInterval != ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval)
			{
				m_updateInterval = ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval;
				if (m_updateInterval > 0)
				{
					m_needStop = false;

					// Seconds to milliseconds, used for both the first due time and the period; a
					// setting of 30 gives 30000.
					long milisecToStart = m_updateInterval * 1000;

					m_timer.Change(milisecToStart , milisecToStart);
				}
				else
				{
					// Passing -1 for both disables the timer, and m_needStop makes a callback
					// already running stop at its next check.
					m_timer.Change(-1 , -1);

					m_needStop = true;
				}
			}
		}

		/// <summary>
		/// Stops the running cache thread.
		/// </summary>
		public void SuspendThread()
		{
			//gain thread safety
			lock (m_objLock)
			{
				m_needStop = true;
			}

			// Returns only after the current refresh, if any, has seen m_needStop and left
			// DoRefresh.
			while (m_running)
			{
				Thread.Sleep(1);
				Application.DoEvents();	//let message queue cycle process.
			}
		}

		/// <summary>
		/// Clears only the flag; the timer keeps its schedule, so refreshing resumes on the next
		/// tick, while m_isAlive stays false.
		/// </summary>
		public void ResumeThread()
		{
			lock (m_objLock)
			{
				m_needStop = false;
			}
		}

		/// <summary>
		/// The order matters: the stop flag makes a running refresh abort, disposing the timer
		/// prevents new ticks, and the wait ensures no callback is still running when m_disposed is
		/// set.
		/// </summary>
		public void Dispose()
		{
			if (!m_disposed)
			{
				m_needStop = true;

				if (m_timer != null)
				{
					m_timer.Dispose();
					m_timer = null;
				}

				while (m_running)
				{
					Thread.Sleep(1);
					Application.DoEvents();	//let message queue cycle process.
				}

				m_disposed = true;
			}
		}
        #endregion

        #region Private methods
        /// <summary>
        /// Checking and setting m_running inside one lock makes a tick that arrives while a slow
        /// refresh is still running return instead of running concurrently; the finally clears
        /// m_running even if Run throws.
        /// </summary>
        private void DoRefresh(object state)
		{
			lock (m_objLock)
			{
				if (m_running || m_disposed || m_needStop)
				{
					m_isAlive = false;
					return;
				}
				m_running = true;
			}

			try
			{
				Run();
			}
			finally
			{
				lock (m_objLock)
				{
					m_running = false;
				}
			}
		}

		/// <summary>
		/// <see cref="Thread.Start"/>
		/// </summary>
		private void Run()
		{
			try
			{
				if (m_needStop)
				{
					m_isAlive = false;
					return;
				}

				UpdateLocalSCCache();
			}
			catch(Exception ex)
			{
				LogHelper.LogException("CacheThread.Run()" , ex);
			}
		}

		/// <summary>
		/// Updates the Local SC Cache asynchronously.
		/// </summary>
		private void UpdateLocalSCCache()
		{
			try
			{
				// With no mapped connections there is nothing to refresh.
				NamedObjectExt[] objs = SourceControlExtHelper.MappingAllUsedConnectionsInfo.GetNamedObjects();

				if (objs == null)
				{
					return;
				}
				
				foreach (NamedObjectExt nameObj in objs)
				{
					if (m_needStop)
					{
						m_isAlive = false;
						return;
					}

					NamedObject no = nameObj.NamedObject;
					DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(no.Server , no.Database);

					// Selects rows that are locked, checked out or edited, along with SYSTEM_USER
					// as "Login Name" for comparison with each row's database user.
					string command = string.Format("SELECT {5}, {6}, {7}, {8}, DB_NAME(DatabaseID) AS DatabaseName, {2}, {3}, {4}, SYSTEM_USER AS 'Login Name' FROM {0}.dbo.{1} WHERE {2} = 1 OR {4} = 1 OR {8} = 1" ,
						dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
						Resource.SHARED_OBJECTS_TABLE_NAME,
						Resource.COL_IS_LOCKED,
						Resource.COL_DATABASE_USER,
						Resource.COL_IS_CHECKED_OUT,
						Resource.COL_OBJNAME,
						Resource.COL_OBJTYPE,
						Resource.COL_SCHEMANAME,
						Resource.COL_IS_EDITED);

					List<MonitoredObjectWrapped> objectsMonitored = new List<MonitoredObjectWrapped>();

					// A mapping with an empty connection string is skipped without touching its
					// statuses.
					if (!string.IsNullOrEmpty(dmi.ConnectionString))
					{
						using (SqlConnection connection = new SqlConnection(dmi.ConnectionString))
						{
							using (SqlCommand command1 = new SqlCommand(command, connection))
							{
								try
								{
									connection.Open();

									// CloseConnection ties the connection's closing to the
									// reader's; the using block on the connection closes it in any
									// case.
									SqlDataReader reader = command1.ExecuteReader(System.Data.CommandBehavior.CloseConnection);									

									while (reader.Read())
									{
										// This return ends the whole refresh, not just this
										// database, so later mappings are not processed on this
										// tick.
										if (m_needStop)
										{
											m_isAlive = false;
											return;
										}

										bool isLocked = reader.GetBoolean(reader.GetOrdinal(Resource.COL_IS_LOCKED));
										string objName = reader.GetString(reader.GetOrdinal(Resource.COL_OBJNAME));
										string user = reader.IsDBNull(reader.GetOrdinal(Resource.COL_DATABASE_USER)) ? string.Empty : reader.GetString(reader.GetOrdinal(Resource.COL_DATABASE_USER));
										// The login is upper-cased here, and
										// CheckObjectsFromDatabase later compares it with
										// CurrentDbUser by string.Equals, which is case-sensitive.
										string name = reader.IsDBNull(reader.GetOrdinal("Login Name")) ? string.Empty : reader.GetString(reader.GetOrdinal("Login Name")).ToUpper();
										// A NULL checked-out value counts as not checked out.
										bool isCheckedOut = !reader.IsDBNull(reader.GetOrdinal(Resource.COL_IS_CHECKED_OUT)) && reader.GetBoolean(reader.GetOrdinal(Resource.COL_IS_CHECKED_OUT));
										bool isEdited = reader.GetBoolean(reader.GetOrdinal(Resource.COL_IS_EDITED));
										string objtype = reader.GetString(reader.GetOrdinal(Resource.COL_OBJTYPE));
										string schName = reader.GetString(reader.GetOrdinal(Resource.COL_SCHEMANAME));
										SqlObjClass ot = Utility.GetSqlObjType(objtype);
										ObjectMappingInfo omi = new ObjectMappingInfo(dmi, schName , objName , ot, false);

										MonitoredObjectWrapped monitoredObject = new MonitoredObjectWrapped(omi , isLocked, user, name, isCheckedOut, isEdited);

										objectsMonitored.Add(monitoredObject);
									}
								}
								catch (SqlException ex)
								{
									LogHelper.LogException("CacheThread::UpdateLocalSCCache: While executing SQL cmd. " , ex);
									// Skipping to the next mapping also skips
									// CheckObjectsFromDatabase, so this database's statuses keep
									// their previous values.
									continue;
								}
							}
						}

						if (dmi.IsObjectsLoaded)
						{
							CheckObjectsFromDatabase(dmi , objectsMonitored);
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("CacheThread::UpdateLocalSCCache: " , ex);
			}
		}
		#endregion

		private void CheckObjectsFromDatabase(DatabaseMappingInfo dmi , List<MonitoredObjectWrapped> objectsMonitored)
		{
			List<ObjectMappingInfo> objectsToAddMonitored = new List<ObjectMappingInfo>();

			// Every mapped object is compared with every row, so the cost grows with both counts.
			foreach (KeyValuePair<QualifiedKey, ObjectMappingInfo> ex in dmi.Objects)
			{
				if (m_needStop)
				{
					m_isAlive = false;
					return;
				}

				foreach (MonitoredObjectWrapped omi in objectsMonitored)
				{
					if (m_needStop)
					{
						m_isAlive = false;
						return;
					}

					if (omi.ObjectMappInfo.Equals(ex.Value))
					{
						// Only objects that already have a CacheCore entry receive a lock,
						// checkout or edit status here; the rest are handled after the inner loop.
						ObjectStatus objStatus = Utility.CacheCore[ex.Value.NamedObject];
						if (null != objStatus)
						{
							objectsToAddMonitored.Add(ex.Value);
                            
							// Lock outranks checkout, which outranks edit. A locked row whose user
							// differs from the login is IsLockedByOther whatever its other flags;
							// if they match and the row is also checked out and edited, the result
							// is IsGettingChecked_InByCurrentUser.
							if (omi.IsLocked)
							{
								if (!omi.CurrentDbUser.Equals(omi.LoginName))
								{
									objStatus.CheckoutStatus = MappedStatus.IsLockedByOther;
									ex.Value.UpdateNodeImage();
								}
								else if (omi.IsCheckedOut && !omi.IsEdited)
								{
									objStatus.CheckoutStatus = MappedStatus.IsLockedByUser;
									ex.Value.UpdateNodeImage();
								}
								else if (omi.IsCheckedOut && omi.IsEdited)
								{
									objStatus.CheckoutStatus = MappedStatus.IsGettingChecked_InByCurrentUser;
									ex.Value.UpdateNodeImage();
								}
								else
								{
									objStatus.CheckoutStatus = MappedStatus.IsLockedByUser;
									ex.Value.UpdateNodeImage();
								}
							}
							else if (omi.IsCheckedOut)
							{
								if (omi.CurrentDbUser.Equals(omi.LoginName))
								{
									if (omi.IsEdited)
									{
										objStatus.CheckoutStatus = MappedStatus.IsCheckedOutAndEditedByCurrentUser;
										ex.Value.UpdateNodeImage();
									}
									else
									{
										objStatus.CheckoutStatus = MappedStatus.IsCheckedOutByCurrentUser;
										ex.Value.UpdateNodeImage();
									}
								}
								else
								{
									if (omi.IsEdited)
									{
										objStatus.CheckoutStatus = MappedStatus.IsCheckedOutAndEditedByOtherUser;
										ex.Value.UpdateNodeImage();
									}
									else
									{
										objStatus.CheckoutStatus = MappedStatus.IsCheckedOutByOtherUser;
										ex.Value.UpdateNodeImage();
									}
								}
							}
							else if (omi.IsEdited)
							{
								if (omi.CurrentDbUser.Equals(omi.LoginName))
								{
									objStatus.CheckoutStatus = MappedStatus.IsEditedByCurrentUser;
									ex.Value.UpdateNodeImage();
								}
								else
								{
									objStatus.CheckoutStatus = MappedStatus.IsEditedByOtherUser;
									ex.Value.UpdateNodeImage();
								}
							}
						}
					}
				}

				// Covers objects with no matching row, and matched objects whose CacheCore entry
				// was null. Such objects become IsNotCheckedOut, and a missing entry is created
				// first.
				if (objectsMonitored.Count == 0 || !objectsToAddMonitored.Contains(ex.Value))
				{
					ObjectStatus objStatus = Utility.CacheCore[ex.Value.NamedObject];
					if (objStatus == null)
					{
						objStatus = new ObjectStatus();
						objStatus.CheckoutStatus = MappedStatus.IsNotCheckedOut;

						Utility.CacheCore[ex.Value.NamedObject] = objStatus;

						ex.Value.UpdateNodeImage();
					}
					else
					{
						objStatus.CheckoutStatus = MappedStatus.IsNotCheckedOut;
						ex.Value.UpdateNodeImage();
					}
				}
			}
		}
	}

	/// <summary>
	/// Read-only record of one row from the shared-objects query, tied to the mapped object it
	/// describes.
	/// </summary>
	class MonitoredObjectWrapped
	{
		private readonly ObjectMappingInfo m_objectMappingInfo;
		private readonly bool m_isLocked;
		private readonly string m_currentDbUser;
		private readonly string m_loginName;
		private readonly bool m_isCheckedOut;
		private readonly bool m_isEdited;

		public MonitoredObjectWrapped(ObjectMappingInfo omi , bool isLocked, string currentDbUser, string loginName, bool isCheckedOut, bool isEdited)
		{
			m_objectMappingInfo = omi;
			m_isLocked = isLocked;
			m_currentDbUser = currentDbUser;
			m_loginName = loginName;
			m_isCheckedOut = isCheckedOut;
			m_isEdited = isEdited;
		}

		public ObjectMappingInfo ObjectMappInfo
		{
			get
			{
				return m_objectMappingInfo;
			}
		}

		public bool IsLocked
		{
			get
			{
				return m_isLocked;
			}
		}

		public string CurrentDbUser
		{
			get
			{
				return m_currentDbUser;
			}
		}

		public string LoginName
		{
			get
			{
				return m_loginName;
			}
		}

		public bool IsCheckedOut
	    {
			get
			{
				return m_isCheckedOut;
			}
		}

		public bool IsEdited
		{
			get
			{
				return m_isEdited;
			}
		}
	}
}
