/*
 * Polls, on a thread-pool timer, a shared source-control table for each connected SQL Server
 * database. It turns that table's lock, checkout, edit and drop flags into per-object statuses and
 * shows them on the Object Explorer tree. Each tick goes DoRefresh → Run → UpdateLocalScCache,
 * which for every used connection reads the flagged rows, waits for the database's metadata
 * reload, reports added or removed objects and then sets each object's status and node image. The
 * volatile m_needStop flag is checked throughout so SuspendThread and Dispose can halt a pass
 * between rows, connections and objects. m_running tells them when a pass has ended, and tree
 * nodes are changed only on the tree's own thread through Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using SelsaRen.Common.SC.Properties;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlTool.Options;

using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
    /// <summary>
    /// Each instance owns one timer and one reusable data context; results leave through the
    /// setdbChanges callback and the statuses in Utility.CacheCore.
    /// </summary>
    public class CacheThread:IDisposable
    {
        #region Properties

        /// <summary>
        /// Held for the whole of a timer pass; ResumeThread also takes it, so resuming waits for a
        /// running pass to finish.
        /// </summary>
        private readonly object m_objLock = new object();

        /// <summary>
        /// Created with no due time, so it fires only after StartCacheThread or UpdateInterval
        /// calls Change; set to null by Dispose.
        /// </summary>
        private System.Threading.Timer m_timer;
        /// <summary>
        /// True makes the current pass return at its next check and makes later ticks return
        /// without work.
        /// </summary>
        private volatile bool m_needStop;
        /// <summary>
        /// True only while DoRefresh is running a pass; SuspendThread and Dispose spin until it
        /// clears.
        /// </summary>
        private volatile bool m_running;
        private volatile bool m_disposed;
        private readonly MonitoredTableCollection m_monitoredTableCollection;
        private readonly SetDbChanges m_setDbChanges;
        /// <summary>
        /// Seconds between ticks; 0 means the timer is stopped.
        /// </summary>
        private int m_updateInterval;
        /// <summary>
        /// Exposed as Running; set true when StartCacheThread arms the timer, false whenever a tick
        /// or pass sees a stop request.
        /// </summary>
        private volatile bool m_isAlive;
        /// <summary>
        /// Reused across databases and ticks, and rebuilt by CreateSqlDataContext only when its
        /// connection string changes.
        /// </summary>
        private ISqlDataContext m_sqlDataContext;
        private string m_sqlDataContextConnectionString;

        /// <summary>
        /// Keyed by the exception message, plus ";" and the inner message when there is one, so
        /// each distinct failure is logged only once for the life of this instance.
        /// </summary>
        private readonly Dictionary<string, Exception> m_loggedExceptions = new Dictionary<string, Exception>();

        /// <summary>
        /// Per database name, per object: whether an edit of that object has already been reported
        /// through m_setDbChanges. An entry starts as false on first sighting, becomes true after
        /// one report, is reset by RemoveObjBeingEditedAfterCommit and is removed when the database
        /// has no flagged rows.
        /// </summary>
        private readonly Dictionary<string, Dictionary<IObjectMappingInfo, bool>> m_currentObjOnlyEdited =
            new Dictionary<string, Dictionary<IObjectMappingInfo, bool>>();

        #endregion

        #region Public methods and properties

        /// <summary>
        /// Does not start polling; the timer stays idle until StartCacheThread or UpdateInterval
        /// gives it a period. setdbChanges receives a database name and a list of object names
        /// whenever changes are found.
        /// </summary>
        public CacheThread(SetDbChanges setdbChanges, MonitoredTableCollection monitoredTableCollection)
        {
            m_needStop = false;
            m_running = false;
            m_disposed = false;

            m_timer = new System.Threading.Timer(DoRefresh);
            m_setDbChanges = setdbChanges;

            m_monitoredTableCollection = monitoredTableCollection;
        }

        /// <summary>
        /// Tells whether polling was last armed and has not since been seen stopped, not whether a
        /// pass is executing right now.
        /// </summary>
        internal bool Running
        {
            get { return m_isAlive; }
        }

        /// <summary>
        /// Setting it reprograms the timer directly: for example 5 gives a first tick after 5000 ms
        /// and then one every 5000 ms, while 0 stops it. Unlike StartCacheThread it leaves
        /// m_needStop and m_isAlive unchanged.
        /// </summary>
        public int UpdateInterval
        {
            get { return m_updateInterval; }
            set
            {
                m_updateInterval = value;
                if(m_updateInterval == 0 )
                    m_timer.Change(-1,-1);
                else
                {
                    long chUint = m_updateInterval * 1000;
                    m_timer.Change(chUint, chUint);
                }
            }
        }

        /// <summary>
        /// Does nothing when the option value equals the current interval, so calling it again with
        /// unchanged settings neither restarts nor stops polling.
        /// </summary>
        public void StartCacheThread()
        {
            if (m_timer != null)
            {
                if (m_updateInterval != ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval)
                {
                    // A positive option arms the timer with equal due time and period, e.g. 30
                    // seconds gives 30000 ms; zero or a negative value disables it and marks the
                    // thread stopped.
                    m_updateInterval = ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval;
                    if (m_updateInterval > 0)
                    {
                        m_needStop = false;

                        long uInterval = m_updateInterval * 1000;
                        m_timer.Change(uInterval, uInterval);

                        m_isAlive = true;
                    }
                    else
                    {
                        m_timer.Change(-1,-1);
                        m_needStop = true;
                        m_isAlive = false;
                    }
   
                  
                }
            }
            else
            {
                LogHelper.LogInformation("CacheThread.StartCacheThread(): timer is null");
            }
        }

        /// <summary>
        /// Blocks the caller until any pass in progress has returned. Messages are pumped while
        /// waiting because a pass may be blocked in treeView.Invoke, which completes only when the
        /// UI thread processes its messages.
        /// </summary>
        public void SuspendThread()
        {
            m_needStop = true;

            while (m_running)
            {
                Thread.Sleep(1);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Only clears the stop flag, and the next timer tick does the work; with an interval of 0
        /// the flag stays set.
        /// </summary>
        public void ResumeThread()
        {
            if(m_updateInterval == 0)
                return;

            lock (m_objLock)
            {
                m_needStop = false;
            }
        }

        /// <summary>
        /// Runs one pass synchronously on the caller's thread, ignoring a pending stop request for
        /// its duration and restoring the previous flag afterwards. It neither takes m_objLock nor
        /// sets m_running.
        /// </summary>
        internal void UpdateObjStatesManually()
        {
            bool tempNeedStop = m_needStop;
            m_needStop = false;

            UpdateLocalScCache();

            m_needStop = tempNeedStop;
        }

        /// <summary>
        /// Appends to monitoredObjsList one entry per row of the shared objects table that belongs
        /// to this database and is locked, checked out or edited. Returns null when the mapping has
        /// no connection string for system objects, when the read failed or when a stop arrived
        /// before any row was read; otherwise returns the mapping.
        /// </summary>
        internal DatabaseMappingInfo GetMonitoredObjForDatabase(NamedObjectExt namedobj, List<MonitoredObjectWrapped> monitoredObjsList)
        {
            var dmi = WrapperContainer.GetDatabaseMapping(namedobj.NamedObject.Server, namedobj.NamedObject.Database);

            // Single quotes in the database name are doubled so it stays inside the N'...' literal
            // given to DB_ID; SYSTEM_USER supplies the current login for the later
            // self-versus-other checks.
            string queryString =
            string.Format(
                   "SELECT {6}, {7}, {8}, {9}, DB_NAME(DatabaseID) AS DatabaseName, {12}, {3}, {4}, {5}, SYSTEM_USER AS 'Login Name' " +
                   "FROM {0}.{1}.{2} " +
                   "WHERE " +
                       "{10} = DB_ID(N'{11}') " +
                       "AND ({3} = 1 OR {5} = 1 OR {9} = 1)",
                dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                Resource.SHARED_SCHEMA_NAME,
                Resource.SHARED_OBJECTS_TABLE_NAME,

                Resource.COL_IS_LOCKED,
                Resource.COL_DATABASE_USER,
                Resource.COL_IS_CHECKED_OUT,

                Resource.COL_OBJNAME,
                Resource.COL_OBJTYPE,
                Resource.COL_SCHEMANAME,
                Resource.COL_IS_EDITED,
                Resource.COL_DATABASE_ID,
                (dmi.DatabaseInfo.DatabaseName ?? string.Empty).Replace("'", "''"),
                Resource.COL_IS_DROPPED
            );

            if (string.IsNullOrEmpty(dmi.ConnectionStringForSystemObjects))
                return null;

            if (GetDataFromTable(dmi, queryString, monitoredObjsList))
                return null;

            return dmi;
        }

        /// <summary>
        /// Resets the object's reported flag so its next edit is reported again through
        /// m_setDbChanges; does nothing if the database or object was never seen.
        /// </summary>
        internal void RemoveObjBeingEditedAfterCommit(IDatabaseMappingInfo dmi, IObjectMappingInfo omi)
        {
            if (!m_currentObjOnlyEdited.ContainsKey(dmi.DatabaseInfo.DatabaseName)) return;

            if (m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName].ContainsKey(omi))
                m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName][omi] = false;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Later calls do nothing. The timer is disposed before waiting so no new tick can start,
        /// and the call then blocks, pumping messages, until a running pass ends.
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
                    Application.DoEvents();
                }

                m_disposed = true;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs on a thread-pool thread for each tick. TryEnter drops a tick that overlaps a
        /// running pass or a ResumeThread call instead of queuing it.
        /// </summary>
        private void DoRefresh(object state)
        {
            if (Monitor.TryEnter(m_objLock))
            {
                try
                {
                    if (m_running || m_disposed || m_needStop)
                    {
                        m_isAlive = false;
                        return;
                    }

                    // Set inside the lock and cleared in finally, so SuspendThread and Dispose
                    // stop waiting even when Run throws.
                    m_running = true;

                    Run();
                }
                finally
                {
                    Monitor.Exit(m_objLock);
                    m_running = false;
                }
            }
        }

        private void Run()
        {
            try
            {
                if (m_needStop)
                {
                    m_isAlive = false;
                    return;
                }

                // An exception ends only this tick; the timer keeps firing.
                UpdateLocalScCache();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("CacheThread.Run()", ex);
            }
        }

        private void UpdateLocalScCache()
        {
            try
            {
                // Only connections that have mappings are polled; a null result means there is
                // nothing to do this tick.
                var onlyUsedConnections = SourceControlExtHelper.MappingAllUsedConnectionsInfo.GetNamedObjects();
                if (onlyUsedConnections == null) return;

                foreach (var namedobj in onlyUsedConnections)
                {
                    if (m_needStop)
                    {
                        m_isAlive = false;
                        return;
                    }

                    var monitoredObjsList = new List<MonitoredObjectWrapped>();
                    var dmi = GetMonitoredObjForDatabase(namedobj, monitoredObjsList);

                    // A null mapping means no system-object connection, a failed read or a stop,
                    // so the database is skipped until the next tick.
                    if (dmi == null) continue;

                    // Waits, pumping messages, until the metadata reload for this database
                    // finishes, because CheckObjectsFromDatabase walks its object list; a stop
                    // request ends both the wait and the pass.
                    while (!dmi.InvalidateDatabase.TaskReloadMetadataResult.IsCompleted)
                    {
                        if (m_needStop)
                        {
                            m_isAlive = false;
                            return;
                        }

                        Application.DoEvents();
                    }

                    // A faulted or cancelled reload skips the database for this tick.
                    if (dmi.InvalidateDatabase.TaskReloadMetadataResult.Status != TaskStatus.RanToCompletion) continue;

                    CreateSqlDataContext(dmi);

                    // Reports, with the names of the currently flagged objects, when the number of
                    // live objects in the shared table has changed.
                    CheckForDatabaseChanges(dmi, monitoredObjsList.Select(wrapped => wrapped.ObjectMappInfo.NamedObject));
                    CheckObjectsFromDatabase(dmi, monitoredObjsList);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("CacheThread::UpdateLocalSCCache: ", ex);
            }
        }

        private void CreateSqlDataContext(IDatabaseMappingInfo dmi)
        {
            // The data context is reused for later databases while the connection stays the same.
            var scs = new SqlConnectionStringBuilder(dmi.CurrentSession.ConnectionString);
            // The catalog is replaced by the system-objects database before comparing, so sessions
            // that differ only in their own initial catalog give the same string.
            scs.InitialCatalog = dmi.DatabaseForSystemObjectsWithoutSquareBrackets;

            // A different string disposes the previous context, when it implements IDisposable,
            // and creates a new one.
            if (m_sqlDataContext != null && scs.ConnectionString == m_sqlDataContextConnectionString) return;

            (m_sqlDataContext as IDisposable)?.Dispose();
            m_sqlDataContext = new SqlDataContext(scs.ConnectionString);
            m_sqlDataContextConnectionString = scs.ConnectionString;
        }

        /// <summary>
        /// Returns true when the rows could not be read or reading stopped early, and false when
        /// every row was added to monitoredObjsList. A SqlException caught here is logged once per
        /// distinct message and also yields true.
        /// </summary>
        private bool GetDataFromTable(DatabaseMappingInfo dmi, String cmdText, List<MonitoredObjectWrapped> monitoredObjsList)
        {
            // a SqlConnection to your server
            using (var conn = new SqlConnection(dmi.ConnectionStringForSystemObjects))
            {
                // open the connection
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                // a SqlCommand to retrieve the data
                using (var queryCmd = new SqlCommand(cmdText, conn))
                {
                  
                    try
                    {
                        if (ReadDataFromTable(conn, queryCmd, dmi, monitoredObjsList))
                            return true;
                    }
                    catch (SqlException sqlEx)
                    {
                        string key;

                        if (sqlEx.InnerException != null)
                            key = string.Format("{0};{1}", sqlEx.Message, sqlEx.InnerException.Message);
                        else
                            key = sqlEx.Message;

                        if (!m_loggedExceptions.ContainsKey(key))
                        {
                            m_loggedExceptions.Add(key, sqlEx);
                            LogHelper.LogException("CacheThread::UpdateLocalSCCache: While executing SQL cmd. ", sqlEx);
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The reader is opened with CloseConnection, so the connection closes when the reader is
        /// disposed. A stop request is honoured only before the first row is added; once rows
        /// exist, the read runs to the end so the list is complete.
        /// </summary>
        private bool ReadDataFromTable(SqlConnection connection, SqlCommand command, DatabaseMappingInfo dmi, List<MonitoredObjectWrapped> monitoredObjsList)
        {
            try
            {
                // open the connection
                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                // 1. get an instance of the SqlDataReader
                using (SqlDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    // the `Read` method will return false if there are
                    // no more rows in the data

                    while (dataReader.Read())
                    {
                        if (m_needStop && !monitoredObjsList.Any())
                        {
                            m_isAlive = false;
                            return true;
                        }

                        // The lock, edit, drop, name, type and schema columns are read as
                        // non-null; the database user, login and checked-out columns treat NULL as
                        // empty or false.
                        bool isLocked = dataReader.GetBoolean(dataReader.GetOrdinal(Resource.COL_IS_LOCKED));
                        string objName = dataReader.GetString(dataReader.GetOrdinal(Resource.COL_OBJNAME));
                        string currentDbUser = dataReader.IsDBNull(dataReader.GetOrdinal(Resource.COL_DATABASE_USER)) ? string.Empty : dataReader.GetString(dataReader.GetOrdinal(Resource.COL_DATABASE_USER));
                        // The login is upper-cased, and the later comparisons with the database
                        // user use case-sensitive Equals.
                        string loginName = dataReader.IsDBNull(dataReader.GetOrdinal("Login Name")) ? string.Empty : dataReader.GetString(dataReader.GetOrdinal("Login Name")).ToUpper();
                        bool isCheckedOut = !dataReader.IsDBNull(dataReader.GetOrdinal(Resource.COL_IS_CHECKED_OUT)) && dataReader.GetBoolean(dataReader.GetOrdinal(Resource.COL_IS_CHECKED_OUT));
                        bool isEdited = dataReader.GetBoolean(dataReader.GetOrdinal(Resource.COL_IS_EDITED));
                        bool isDropped = dataReader.GetBoolean(dataReader.GetOrdinal(Resource.COL_IS_DROPPED));
                        string objType = dataReader.GetString(dataReader.GetOrdinal(Resource.COL_OBJTYPE));
                        string schemaName = dataReader.GetString(dataReader.GetOrdinal(Resource.COL_SCHEMANAME));

                        var namedObjType = Utility.GetSqlObjType(objType);

                        var wrapped = new MonitoredObjectWrapped(new ObjectMappingInfo(dmi, schemaName, objName, namedObjType),
                            isLocked, currentDbUser, loginName, isCheckedOut, isEdited, isDropped);
                        monitoredObjsList.Add(wrapped);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                string key;

                if (ex.InnerException != null)
                    key = string.Format("{0};{1}", ex.Message, ex.InnerException.Message);
                else
                    key = ex.Message;

                if (!m_loggedExceptions.ContainsKey(key))
                {
                    m_loggedExceptions.Add(key, ex);
                    LogHelper.LogException(string.Format("CT::ReadDataFromTable - Unable to retrieve rows for database : {0};",
                                                         connection.Database), ex);
                }

                // Read errors return true, so the caller skips this database on this tick.
                return true;
            }
        }

        /// <summary>
        /// Compares the count of non-dropped rows in the shared objects table with the row count of
        /// the table cached for this server and database. When no table is cached or the counts
        /// differ, e.g. 12 cached rows against a count of 13, it reloads the full table, stores it
        /// and calls m_setDbChanges with the given object names. Errors are logged once per
        /// distinct message and otherwise ignored.
        /// </summary>
        private void CheckForDatabaseChanges(IDatabaseMappingInfo dmi, IEnumerable<NamedObject> select)
        {
            try
            {
                var dbName = dmi.DatabaseForSystemObjectsWithoutSquareBrackets ?? string.Empty;
                // Quotes are doubled for the DB_ID literal and closing brackets are doubled for
                // the bracketed identifier; the IF skips the count when the database does not
                // exist.
                var queryString = string.Format("IF db_id(N'{0}') IS NOT NULL " +
                              "SELECT COUNT({3}) AS {4} FROM [{5}].{1}.{2} where {3} = 0",
                    dbName.Replace("'", "''"),
                    Resource.SHARED_SCHEMA_NAME,
                    Resource.SHARED_OBJECTS_TABLE_NAME,
                    Resource.COL_IS_DROPPED,
                    "CreatedDroppedObj",
                    dbName.Replace("]", "]]"));

                int scalar;
                var srvNameDbName = Utility.GetSrvNameDbName(new SqlConnection(dmi.DatabaseInfo.ConnectionString));

                // The cache key comes from the database's own connection string, not from the
                // system-objects one.
                var dt = m_monitoredTableCollection[srvNameDbName];
                scalar = Convert.ToInt32(m_sqlDataContext.ExecuteScalar(queryString));

                if (dt == null || dt.Rows.Count != scalar)
                {
                    queryString = String.Format("SELECT * FROM {0}.", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects) +
                        String.Format("{0}.{1} ", Resource.SHARED_SCHEMA_NAME, Resource.SHARED_OBJECTS_TABLE_NAME) + 
                        String.Format("where {0} = 0", Resource.COL_IS_DROPPED);

                    dt = m_sqlDataContext.GetTable(queryString, srvNameDbName);

                    if (m_monitoredTableCollection.Count == 0)
                    {
                        m_monitoredTableCollection[srvNameDbName] = dt;
                    }

                    m_monitoredTableCollection[srvNameDbName] = dt;
                    // Callers receive the names of the flagged objects, not of the rows that were
                    // added or removed.
                    m_setDbChanges(dmi.DatabaseInfo.DatabaseName, select.ToList());
                }
            }
            catch (Exception sqlEx)
            {
                string key;

                if (sqlEx.InnerException != null)
                    key = string.Format("{0};{1}", sqlEx.Message, sqlEx.InnerException.Message);
                else
                    key = sqlEx.Message;

                if (!m_loggedExceptions.ContainsKey(key))
                {
                    m_loggedExceptions.Add(key, sqlEx);
                    LogHelper.LogException(string.Format("CT::CheckForDatabaseChanges - Unable to retrieve rows for database : {0};",
                                                         dmi.DatabaseInfo.DatabaseName), sqlEx);
                }
            }
        }

        /// <summary>
        /// For every object in the database's metadata, finds the flagged row equal to it and
        /// derives a status, with lock taking precedence over checkout and checkout over edit.
        /// Objects with no matching row, or with no rows at all, become CheckedIn, and each changed
        /// status is painted on its Object Explorer node. Example: a locked, edited row whose
        /// database user is DEV while the login is ADMIN becomes LockedAndCheckedOutAndEditedOther.
        /// </summary>
        private void CheckObjectsFromDatabase(DatabaseMappingInfo dmi, IReadOnlyCollection<MonitoredObjectWrapped> objectsMonitored)
        {
            var matchedObjs = new List<IObjectMappingInfo>();

            TreeView objExplorerTreeView;
            // When this returns true, the pass for this database ends without changing any status.
            if (Utility.GetObjectExplorer(out objExplorerTreeView)) return;

            foreach (var pair in dmi.InvalidateDatabase.Objects)
            {
                if (m_needStop)
                {
                    m_isAlive = false;
                    return;
                }
                foreach (MonitoredObjectWrapped wrapped in objectsMonitored)
                {
                    if (m_needStop)
                    {
                        m_isAlive = false;
                        return;
                    }

                    if (wrapped.ObjectMappInfo.Equals(pair.Value))
                    {
                        // An object with no cached status is left out of matchedObjs, so the code
                        // below gives it a new CheckedIn status.
                        ObjectStatus objStatus = Utility.CacheCore[pair.Value.NamedObject];
                        if (objStatus != null)
                        {
                            // An edit flag is rechecked against the file script; if the two now
                            // match, the edit counts as cleared and the stored edit status is
                            // updated through the data context.
                            if (wrapped.IsEdited)
                            {
                                wrapped.IsEdited = Utility.IsDatabaseScriptDifferentToFileScript(dmi, pair.Value);
                                if (!wrapped.IsEdited)
                                {
                                    SsmsHelper.UpdateEditStatus(pair.Value, m_sqlDataContext);
                                }
                            }

                            if (!m_currentObjOnlyEdited.ContainsKey(dmi.DatabaseInfo.DatabaseName))
                            {
                                m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName] =
                                    new Dictionary<IObjectMappingInfo, bool>();
                            }

                            // The first sighting only records the object. An edit is reported on a
                            // later tick, once, and not again until
                            // RemoveObjBeingEditedAfterCommit resets it; dropped objects are not
                            // reported here.
                            if (!m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName].ContainsKey(pair.Value))
                            {
                                m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName][pair.Value] = false;
                            }
                            else if (wrapped.IsEdited && !wrapped.IsDropped &&
                                     !m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName][pair.Value])
                            {
                                var list = new List<NamedObject> {pair.Value.NamedObject};
                                m_setDbChanges(dmi.DatabaseInfo.DatabaseName, list);
                                m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName][pair.Value] = true;
                            }

                            matchedObjs.Add(pair.Value);

                            if (wrapped.IsLocked)
                            {
                                // Self versus other compares the row's database user with the
                                // upper-cased login using case-sensitive Equals.
                                if (!wrapped.CurrentDbUser.Equals(wrapped.LoginName))
                                {
                                    objStatus.CheckoutStatus = !wrapped.IsEdited
                                                                             ? MappedStatus.LockedAndCheckedOutByOtherUser
                                                                             : MappedStatus.LockedAndCheckedOutAndEditedOther;
                                    UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                }
                                else if (wrapped.IsCheckedOut && !wrapped.IsEdited)
                                {
                                    objStatus.CheckoutStatus = MappedStatus.LockedAndCheckedOutSelf;
                                    UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                }
                                else if (wrapped.IsCheckedOut && wrapped.IsEdited)
                                {
                                    objStatus.CheckoutStatus = MappedStatus.LockedAndCheckedOutAndEditedSelf;
                                    UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                }
                                else
                                {
                                    // Locked by the current user without a checkout still shows as
                                    // locked and checked out by self.
                                    objStatus.CheckoutStatus = MappedStatus.LockedAndCheckedOutSelf;
                                    UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                }
                            }
                            else if (wrapped.IsCheckedOut)
                            {
                                if (wrapped.CurrentDbUser.Equals(wrapped.LoginName))
                                {
                                    if (wrapped.IsEdited)
                                    {
                                        objStatus.CheckoutStatus = MappedStatus.CheckedOutAndEditedSelf;
                                        UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                    }
                                    else
                                    {
                                        objStatus.CheckoutStatus = MappedStatus.CheckedOutSelf;
                                        UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                    }
                                }
                                else
                                {
                                    if (wrapped.IsEdited)
                                    {
                                        objStatus.CheckoutStatus = MappedStatus.CheckedOutAndEditedOtherUser;
                                        UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                    }
                                    else
                                    {
                                        objStatus.CheckoutStatus = MappedStatus.CheckedOutOtherUser;
                                        UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                                    }
                                }
                            }
                            else if (wrapped.IsEdited)
                            {
                                // Edited without a lock or checkout.
                                if (wrapped.CurrentDbUser.Equals(wrapped.LoginName))
                                {
                                    objStatus.CheckoutStatus = MappedStatus.EditedBySelf;
                                }
                                else
                                {
                                    objStatus.CheckoutStatus = MappedStatus.EditedByOtherUser;
                                }
                                UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                            }
                        }
                    }
                }

                // With no flagged rows for the database, the reported-edit entry is dropped, so
                // the object starts over as a first sighting.
                if (objectsMonitored.Count == 0 && m_currentObjOnlyEdited.ContainsKey(dmi.DatabaseInfo.DatabaseName) &&
                    m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName].ContainsKey(pair.Value))
                {
                    m_currentObjOnlyEdited[dmi.DatabaseInfo.DatabaseName].Remove(pair.Value);
                }

                if (objectsMonitored.Count == 0 || !matchedObjs.Contains(pair.Value))
                {
                    ObjectStatus objStatus = Utility.CacheCore[pair.Value.NamedObject];
                    if (objStatus == null)
                    {
                        
                        // A missing status is created as CheckedIn, and the node image is
                        // refreshed directly instead of through the tree lookup.
                        ObjectStatus newhashObj = new ObjectStatus { CheckoutStatus = MappedStatus.CheckedIn };
                        Utility.CacheCore[pair.Value.NamedObject] = newhashObj;
                        pair.Value.UpdateNodeImage();
                    }
                    else
                    {
                        objStatus.CheckoutStatus = MappedStatus.CheckedIn;
                        UpdateImageObjectCaller(pair.Value, objExplorerTreeView);
                    }
                }
            }
        }

        /// <summary>
        /// Invoke runs the update synchronously on the tree's thread when called from the timer
        /// thread, so this call blocks until the node is painted.
        /// </summary>
        private void UpdateImageObjectCaller(IObjectMappingInfo omi, TreeView treeView)
        {
            if (treeView.InvokeRequired)
                treeView.Invoke(new Action(() => UpdateImageObject(omi, treeView)));
            else
                UpdateImageObject(omi, treeView);
        }

        /// <summary>
        /// Finds the Object Explorer nodes whose text is "schema.name" and updates one of them.
        /// Returns early after logging when the tree's non-public nodeTable field can't be read or
        /// either database is null. Exceptions are logged and rethrown; through Invoke they reach
        /// the timer thread and end the current pass.
        /// </summary>
        private void UpdateImageObject(IObjectMappingInfo omi, TreeView treeView)
        {
            try
            {
                var nodeTableFieldInfo = treeView.GetType().GetField("nodeTable", BindingFlags.NonPublic | BindingFlags.Instance);
                if (nodeTableFieldInfo == null)
                {
                    LogHelper.LogWarning("!!!!Getting nodeTableFieldInfo failed!!!!");
                    return;
                }

                var nodeTable = nodeTableFieldInfo.GetValue(treeView) as Hashtable;
                if (nodeTable == null)
                {
                    LogHelper.LogWarning("!!!!Getting nodeTable failed!!!!");
                    return;
                }

                var nodeList = treeView.FlattenTree().Where(n => n !=null && n.Text == string.Format("{0}.{1}", omi.NamedObject.Schema, omi.NamedObject.Name)).ToList();
                // No node means the object is not expanded in Object Explorer, which is a normal
                // case.
                if (!nodeList.Any()) return; //not opened in obj expl
            
                if (string.Equals(string.Format("{0}.{1}", omi.NamedObject.Schema, omi.NamedObject.Name), nodeList[0].Text))
                {
                    var tempNodeContext = new SsmsNodeContext(Utility.GetService<INodeInformation>(nodeList[0]));

                    if (tempNodeContext.Database == null)
                    {
                        LogHelper.LogWarning("!!!!tempNodeContext.Database is null!!!! for : " + tempNodeContext.ConnectionString);
                        return;
                    }

                    if (omi.Database == null)
                    {
                        LogHelper.LogWarning("!!!!omi.Database is null!!!! for : " + omi.Name);
                        return;
                    }

                    // Only the first node with that text is checked, and it is updated only when
                    // it belongs to the object's own database.
                    if (tempNodeContext.Database.Equals(omi.Database.DatabaseInfo.DatabaseName))
                    {
                        omi.UpdateTreeNode(tempNodeContext, nodeList[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("CacheThread::UImgObj: ", ex);
                throw;
            }
        }

        #endregion
    }
}
