/*
 * Holds one process-wide set of cached framework tables: excluded objects, objects, policies and
 * the database log. The instance is created lazily with a check-lock-check pattern. Each table is
 * served by its own FrameworkPocoWrapper, which re-queries only when that table's checksum or the
 * connection changes. Because each wrapper remembers a single connection, switching back and forth
 * between connections reloads the table every time.
 */
using System.Collections.Generic;

using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;

using MsSQLConnectionInfo = SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service
{
    public class SharedFrameworkObjects
    {
        private static object s_lockObj = new object();

        private static SharedFrameworkObjects s_instance;

        public static SharedFrameworkObjects Instance
        {
            get
            {
                if (s_instance is null)
                {
                    lock (s_lockObj)
                    {
                        // The second null check inside the lock stops two threads that both saw
                        // null from creating separate instances.
                        s_instance = s_instance ?? new SharedFrameworkObjects();
                    }
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Each wrapper has its own lock, so reading one table does not block the others.
        /// </summary>
        private FrameworkPocoWrapper<ExcludedObjects> m_excludedObjectsWrapper = new FrameworkPocoWrapper<ExcludedObjects>();
        private FrameworkPocoWrapper<Objects> m_objectsWrapper = new FrameworkPocoWrapper<Objects>();
        private FrameworkPocoWrapper<Policies> m_policiesWrapper = new FrameworkPocoWrapper<Policies>();
        private FrameworkPocoWrapper<SelsaRen_SourceControl_DatabaseLog> m_logWrapper = new FrameworkPocoWrapper<SelsaRen_SourceControl_DatabaseLog>();

        public List<ExcludedObjects> ExcludedObjects(MsSQLConnectionInfo info)
        {
            return m_excludedObjectsWrapper.FrameworkTable(info);
        }

        public List<Objects> Objects(MsSQLConnectionInfo info)
        {
            return m_objectsWrapper.FrameworkTable(info);
        }

        public List<Policies> Policies(MsSQLConnectionInfo info)
        {
            return m_policiesWrapper.FrameworkTable(info);
        }

        public List<SelsaRen_SourceControl_DatabaseLog> DatabaseLogs(MsSQLConnectionInfo info)
        {
            return m_logWrapper.FrameworkTable(info);
        }
    }
}
