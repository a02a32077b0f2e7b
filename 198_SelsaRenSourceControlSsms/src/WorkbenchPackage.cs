/*
 * Periodically reads lock, checkout and edit flags for mapped database objects from a
 * shared-objects table, then turns them into cached statuses and refreshed node images. A
 * thread-pool timer calls DoRefresh, which uses m_objLock so that only one refresh runs at a time.
 * Run and UpdateLocalSCCache query each mapped connection and collect one MonitoredObjectWrapped
 * per returned row. CheckObjectsFromDatabase then matches those rows to the mapping's objects and
 * sets each cache entry's CheckoutStatus. StartCacheThread must be called to arm the timer;
 * SuspendThread and Dispose raise m_needStop, which every loop checks, and then wait until any
 * refresh in progress has finished.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms
{
    public class CacheThread : IDisposable
    {
        /// <summary>
        /// Guards the check-and-set of m_running in DoRefresh and the changes to m_needStop made by
        /// SuspendThread and ResumeThread.
        /// </summary>
        private readonly object m_objLock = new object();

        private System.Threading.Timer m_timer;
        /// <summary>
        /// Stop request. Each loop in the refresh checks it and returns early, so a stop can leave
        /// some objects updated and others not.
        /// </summary>
        private volatile bool m_needStop;
        /// <summary>
        /// Interval in seconds last applied to the timer. Because it starts at -1, the first
        /// StartCacheThread applies any configured value other than -1.
        /// </summary>
        private int m_updateInterval = -1;
        private volatile bool m_running;
        private volatile bool m_disposed;
        /// <summary>
        /// Starts true and is only ever set false, by a tick that is skipped or a loop that sees a
        /// stop request; Running exposes it.
        /// </summary>
        private volatile bool m_isAlive = true;
        internal bool Running
        {
            get { return m_isAlive; }
        }

        public CacheThread()
        {
            m_needStop = false;
            m_running = false;
            m_disposed = false;

            // The single-argument Timer constructor sets no due time, so DoRefresh does not fire
            // until StartCacheThread calls Change.
            m_timer = new System.Threading.Timer(DoRefresh);
        }

        public void StartCacheThread()
        {
            if (m_timer == null)
            {
                LogHelper.LogInformation("CacheThread.StartCacheThread(): timer is null");
                return;
            }
           
            // The timer is reprogrammed only when the configured interval differs from the one
            // last applied. With an unchanged setting this call does nothing, so it does not clear
            // a stop set by SuspendThread; ResumeThread does that.
            if (m_updateInterval != SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval)
            {
                m_updateInterval = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval;
                
                if (m_updateInterval > 0)
                {
                    m_needStop = false;
                    // The setting is in seconds: a value of 30 gives a first tick after 30000 ms
                    // and a period of 30000 ms.
                    int delayTime = m_updateInterval * 1000;
                    m_timer.Change(delayTime, delayTime);
                }
                else
                {
                    // Zero or a negative setting disables refreshing. Passing -1 for both
                    // arguments stops the timer, and m_needStop makes any tick already queued
                    // return at once.
                    m_timer.Change(-1, -1);
                    m_needStop = true;
                }
            }
        }

        public void SuspendThread()
        {
            lock (m_objLock)
            {
                m_needStop = true;
            }
            // Waits for a refresh in progress to leave DoRefresh, pumping Windows messages with
            // DoEvents so a caller on the UI thread keeps processing them. The timer keeps firing,
            // but each tick returns at once while m_needStop is set.
            while (m_running)
            {
                System.Threading.Thread.Sleep(1);
                Application.DoEvents();
            }
        }

        public void ResumeThread()
        {
            // Only clears the stop flag; the timer is not reprogrammed, so ticks resume at the
            // interval already set.
            lock (m_objLock)
            {
                m_needStop = false;
            }
        }

        public void Dispose()
        {
            // Repeated calls do nothing once m_disposed is set.
            if (!m_disposed)
            {
                m_needStop = true;
                
                if (m_timer != null)
                {
                    // Disposing the timer stops new callbacks from being scheduled, but a callback
                    // already started can still be running, hence the wait below.
                    m_timer.Dispose();
                    m_timer = null;
                }

                while (m_running)
                {
                    System.Threading.Thread.Sleep(1);
                    Application.DoEvents();
                }
                m_disposed = true;
            }
        }

        private void DoRefresh(object state)
        {
            // Runs on a thread-pool thread for every tick. The check and the set of m_running
            // happen under one lock, so a tick that overlaps a refresh longer than the period sees
            // m_running and returns instead of starting a second refresh.
            lock (m_objLock)
            {
                if (m_running || m_disposed || m_needStop)
                {
                    // Any skipped tick clears m_isAlive, including one skipped only because an
                    // earlier refresh is still running.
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
                // Reset in finally so that SuspendThread and Dispose, which wait on m_running,
                // stop waiting even when Run throws.
                lock (m_objLock)
                {
                    m_running = false; 
                }
            }
        }

        private void Run()
        {
            try
            {
                // Second stop check, because m_needStop may have been set after DoRefresh released
                // the lock.
                if (m_needStop)
                {
                    m_isAlive = false;
                    return;
                }

                UpdateLocalSCCache();

            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed here, since an unhandled exception on a
                // timer thread would end the process.
                LogHelper.LogException("CacheThread.Run()", ex);
            }
        }

        private void UpdateLocalSCCache()
        {
            try
            {
                // Every named object across the used connections is visited; a null result means
                // there is nothing to refresh on this tick.
                var allMapped = SelsaRen.SourceControl.SC.SourceControlExtHelper.MappingAllUsedConnectionsInfo.GetNamedObjects();
                if (allMapped == null)
                {
                    return;
                }

                foreach (var namedObjectExt in allMapped)
                {
                    if (m_needStop)
                    {
                        m_isAlive = false;
                        return;
                    }
                    // Each entry looks up its own database mapping and runs the query below, so
                    // several entries in one database each query it once.
                    var dmi = WrapperContainer.GetDatabaseMapping(namedObjectExt.NamedObject.Server, namedObjectExt.NamedObject.Database);

                    // Placeholders {0} and {1} pick the table in the mapping's system-objects
                    // database. {5} to {8} are the name, type, schema and edited columns, and {2},
                    // {3} and {4} are the locked, database user and checked-out columns. Only rows
                    // where locked, checked out or edited equals 1 are returned, and SYSTEM_USER
                    // adds the current login as 'Login Name'.
                    string strInput = string.Format("SELECT {5}, {6}, {7}, {8}, DB_NAME(DatabaseID) AS DatabaseName, {2}, {3}, {4}, SYSTEM_USER AS 'Login Name' FROM {0}.dbo.{1} WHERE {2} = 1 OR {4} = 1 OR {8} = 1",
                                                    dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                                                    SelsaRen.Common.SC.Properties.Resource.SHARED_OBJECTS_TABLE_NAME,
                                                    SelsaRen.Common.SC.Properties.Resource.COL_IS_LOCKED,
                                                    SelsaRen.Common.SC.Properties.Resource.COL_DATABASE_USER,
                                                    SelsaRen.Common.SC.Properties.Resource.COL_IS_CHECKED_OUT,
                                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJNAME,
                                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJTYPE,
                                                    SelsaRen.Common.SC.Properties.Resource.COL_SCHEMANAME,
                                                    SelsaRen.Common.SC.Properties.Resource.COL_IS_EDITED);

                    var objectsMonitored = new List<MonitoredObjectWrapped>();

                    // A mapping without a connection string is skipped, and its objects keep their
                    // current statuses.
                    if (!string.IsNullOrEmpty(dmi.ConnectionString))
                    {
                        using (SqlConnection conn = new SqlConnection(dmi.ConnectionString))
                        using (SqlCommand cmd = new SqlCommand(strInput, conn))
                        {

                            try
                            {
                                conn.Open();
                                // CloseConnection closes the connection when the reader closes.
                                // The using block also disposes the connection on return or
                                // continue.
                                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                                while (reader.Read())
                                {
                                    // Stopping mid-read returns with the rows gathered so far
                                    // discarded, so no status changes for this mapping.
                                    if (m_needStop)
                                    {
                                        m_isAlive = false;
                                        return;
                                    }
                                    // The locked, name, edited, type and schema columns are read
                                    // without a null check. A NULL there throws an exception that
                                    // is not a SqlException, so the outer catch ends the whole
                                    // pass, not just this mapping.
                                    bool isLocked = reader.GetBoolean(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_IS_LOCKED));
                                    string objName = reader.GetString(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_OBJNAME));
                                    string currentDbUser = reader.IsDBNull(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_DATABASE_USER)) ?
                                        string.Empty : reader.GetString(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_DATABASE_USER));
                                    // The login is upper-cased, and the later comparisons with the
                                    // database user are ordinal and case-sensitive. The stored
                                    // user therefore counts as 'me' only if it is stored in upper
                                    // case too.
                                    string loginName = reader.IsDBNull(reader.GetOrdinal("Login Name")) ?
                                        string.Empty : reader.GetString(reader.GetOrdinal("Login Name")).ToUpper();
                                    // A NULL checked-out value counts as not checked out.
                                    bool isCheckedOut = !reader.IsDBNull(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_IS_CHECKED_OUT)) && 
                                        reader.GetBoolean(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_IS_CHECKED_OUT));
                                    bool isEdited = reader.GetBoolean(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_IS_EDITED));

                                    string objType = reader.GetString(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_OBJTYPE));
                                    string schema = reader.GetString(reader.GetOrdinal(SelsaRen.Common.SC.Properties.Resource.COL_SCHEMANAME));

                                    // Each row becomes a mapping object here so that
                                    // CheckObjectsFromDatabase can match it with Equals against
                                    // the mapping's loaded objects.
                                    SqlObjClass objClass = Utility.GetSqlObjType(objType);

                                    ObjectMappingInfo omi = new ObjectMappingInfo(dmi, schema, objName, objClass, false);

                                    var mob = new MonitoredObjectWrapped(omi, isLocked, currentDbUser, loginName, isCheckedOut, isEdited);
                                    objectsMonitored.Add(mob);
                                }
                            }
                            catch (SqlException exception)
                            {
                                LogHelper.LogException("CacheThread::UpdateLocalSCCache: While executing SQL cmd. ", exception); 
                                // A SQL failure for one mapping is logged and the loop moves to
                                // the next entry. CheckObjectsFromDatabase is skipped for this
                                // mapping, so its statuses keep their previous values.
                                continue;
                            }
                        }

                        // Statuses are applied only when the mapping's object collection has been
                        // loaded; otherwise the rows just read are dropped.
                        if (dmi.IsObjectsLoaded)
                        {
                            CheckObjectsFromDatabase(dmi, objectsMonitored);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.LogException("CacheThread::UpdateLocalSCCache: ", ex);
            }
        }

        private void CheckObjectsFromDatabase(DatabaseMappingInfo dmi, List<MonitoredObjectWrapped> objectsMonitored)
        {
            // Collects the mapping objects that matched a row and already had a cache entry. Every
            // other object is reset to Available at the end of its outer iteration.
            List<ObjectMappingInfo> checkedOutServerKeys = new List<ObjectMappingInfo>();

            // Each mapped object is compared with every row, so the cost grows as objects times
            // rows. If several rows match one object, the last row decides its status.
            foreach (KeyValuePair<SsmsLibrary.QualifiedKey, ObjectMappingInfo> omi in dmi.Objects)
            {
                if (m_needStop)
                {
                    m_isAlive = false;
                    return;
                }

                foreach (MonitoredObjectWrapped monObj in objectsMonitored)
                {
                    if (m_needStop)
                    {
                        m_isAlive = false;
                        return;
                    }

                    if (monObj.ObjectMappInfo.Equals(omi.Value))
                    {

                        SelsaRen.SourceControl.SC.Cache.ObjectStatus value = Utility.CacheCore[omi.Value.NamedObject];

                        // A matching object without a cache entry is not recorded, so the block at
                        // the end creates its entry as Available.
                        if (value != null)
                        {
                            checkedOutServerKeys.Add(omi.Value);

                            // Here 'me' means the database user equals the login. Locked by
                            // another user gives LockedAndCheckedOut whatever the other flags are.
                            // Locked by me gives LockedAndCheckedOutAndEditedByMe only when the
                            // row is both checked out and edited, and LockedAndCheckedOutByMe
                            // otherwise.
                            if (monObj.IsLocked)
                            {
                                if (!monObj.CurrentDbUser.Equals(monObj.LoginName))
                                {
                                    value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.LockedAndCheckedOut;
                                    omi.Value.UpdateNodeImage();
                                }
                                else
                                {
                                    if (monObj.IsCheckedOut && !monObj.IsEdited)
                                    {
                                        value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.LockedAndCheckedOutByMe;
                                        omi.Value.UpdateNodeImage();
                                    }
                                    else
                                    {
                                        if (monObj.IsCheckedOut && monObj.IsEdited)
                                        {
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.LockedAndCheckedOutAndEditedByMe;
                                            omi.Value.UpdateNodeImage();
                                        }
                                        else
                                        {
                                            // Reached when the row is locked by me but not checked
                                            // out; it still gets LockedAndCheckedOutByMe.
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.LockedAndCheckedOutByMe;
                                            omi.Value.UpdateNodeImage();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When not locked, a checked-out row gives CheckedOutByMe or
                                // CheckedOutByOther, with AndEdited added when the edited flag is
                                // set. For example, checked out, not edited, with the user equal
                                // to the login, gives CheckedOutByMe.
                                if (monObj.IsCheckedOut)
                                {
                                    if (monObj.CurrentDbUser.Equals(monObj.LoginName))
                                    {
                                        if (monObj.IsEdited)
                                        {
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.CheckedOutAndEditedByMe;
                                            omi.Value.UpdateNodeImage();    
                                        }
                                        else
                                        {
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.CheckedOutByMe;
                                            omi.Value.UpdateNodeImage();   
                                        }
                                    }
                                    else
                                    {
                                        if (monObj.IsEdited)
                                        {
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.CheckedOutAndEditedByOther;
                                            omi.Value.UpdateNodeImage();       
                                        }
                                        else
                                        {
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.CheckedOutByOther;
                                            omi.Value.UpdateNodeImage();   
                                        }
                                    
                                    }
                                }
                                else
                                {
                                    // When neither locked nor checked out, only the edited flag
                                    // remains, giving EditedByMe or EditedByOther. The query's
                                    // filter ensures every row has at least one of the three flags
                                    // set, so a matched row always receives a status.
                                    if (monObj.IsEdited)
                                    {
                                        if (monObj.CurrentDbUser.Equals(monObj.LoginName))
                                        {
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.EditedByMe;
                                            omi.Value.UpdateNodeImage();   
                                        }
                                        else
                                        {
                                            value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.EditedByOther;
                                            omi.Value.UpdateNodeImage();   
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

               
                // Objects not recorded above are set to Available. This covers objects with no
                // matching row, objects in a database that returned no rows, and matched objects
                // that had no cache entry. A lock or checkout released on the server therefore
                // clears here on the next tick.
                if (objectsMonitored.Count == 0 || !checkedOutServerKeys.Contains(omi.Value))
                {
                    SelsaRen.SourceControl.SC.Cache.ObjectStatus value = Utility.CacheCore[omi.Value.NamedObject];
                    if (value == null)
                    {
                        // A missing cache entry is created already set to Available, and the node
                        // image is refreshed after the entry is stored.
                        SelsaRen.SourceControl.SC.Cache.ObjectStatus val = new SelsaRen.SourceControl.SC.Cache.ObjectStatus
                        {
                            CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.Available
                        };

                        Utility.CacheCore[omi.Value.NamedObject] = val;
                        omi.Value.UpdateNodeImage();
                    }
                    else
                    {
                        value.CheckoutStatus = SelsaRen.SourceControl.SC.Interfaces.MappedStatus.Available;
                        omi.Value.UpdateNodeImage();
                    }
                   
                }
            }
        }
    }

    /// <summary>
    /// Immutable snapshot of one query row. It holds the mapping object the row refers to, the
    /// lock, checkout and edit flags, and the two user names compared when choosing a status.
    /// </summary>
    internal class MonitoredObjectWrapped
    {
        private readonly ObjectMappingInfo m_objectMappingInfo;
        private readonly bool m_isLocked;
        private readonly string m_currentDbUser;
        private readonly string m_loginName;
        private readonly bool m_isCheckedOut;
        private readonly bool m_isEdited;

        public MonitoredObjectWrapped(ObjectMappingInfo omi, bool isLocked, string currentDbUser, string loginName,
                                        bool isCheckedOut, bool isEdited)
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
            get { return m_objectMappingInfo; }
        }

        public bool IsLocked
        {
            get { return m_isLocked; }
        }

        public string CurrentDbUser
        {
            get { return m_currentDbUser; }
        }

        public string LoginName
        {
            get { return m_loginName; }
        }

        public bool IsCheckedOut
        {
            get { return m_isCheckedOut; }
        }

        public bool IsEdited
        {
            get { return m_isEdited; }
        }
    }
}
