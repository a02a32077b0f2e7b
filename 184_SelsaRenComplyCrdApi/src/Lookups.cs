/*
 * Keeps one process-wide set of lookup caches, one per kind of audited name or identifier, all
 * bound to the same ComplyDbManager. Initialize must run before Instance is used. It forces
 * case-sensitive matching on the manager, then either builds the cache set or points the existing
 * caches at the new manager. Clear empties every cache, and GetLookupsLastChangedDate reports the
 * newest change time across them.
 */
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Crd.Api
{
    public class Lookups
    {
        /// <summary>
        /// Stays null until Initialize runs, so Instance returns null before then.
        /// </summary>
        private static Lookups m_instance;
        public static Lookups Instance
        {
            get { return m_instance; }
        }

        public static void Initialize(ComplyDbManager manager)
        {
            // The initializer reads the old ManagerContext before the new one is assigned, so the
            // date format and UTC setting carry over while CaseSensitive is forced on; the manager
            // must already have a context or this line throws.
            manager.ManagerContext = new ManagerContext
            {
                CaseSensitive = true,
                DateTimeFormatString = manager.ManagerContext.DateTimeFormatString,
                ShowTimeAsUtc = manager.ManagerContext.ShowTimeAsUtc
            };

            if (m_instance == null)
            {
                m_instance = new Lookups(manager);
            }
            else
            {
                // Later calls keep the same cache objects and only rebind each one to the new
                // manager, so references already taken from Instance stay in use.
                m_instance.Manager = manager;
                m_instance.ApplicationName.SetManager(manager);
                m_instance.ClientHostName.SetManager(manager);
                m_instance.DatabaseName.SetManager(manager);
                m_instance.LoginName.SetManager(manager);
                m_instance.LoginSid.SetManager(manager);
                m_instance.ObjectName.SetManager(manager);
                m_instance.SchemaName.SetManager(manager);
                m_instance.ServerName.SetManager(manager);
                m_instance.UserName.SetManager(manager);
                m_instance.ColumnName.SetManager(manager);
            }
        }

        public void Clear()
        {
            // Only cache contents are dropped; the instance and its manager binding remain, so the
            // caches can be filled again without another Initialize.
            ApplicationName.Clear();
            ClientHostName.Clear();
            DatabaseName.Clear();
            LoginName.Clear();
            LoginSid.Clear();
            ObjectName.Clear();
            SchemaName.Clear();
            ServerName.Clear();
            UserName.Clear();
            ColumnName.Clear();
        }

        public LookupCache<ApplicationNameEntity, string, int> ApplicationName { get; private set; }
        public LookupCache<ClientHostNameEntity, string, int> ClientHostName { get; private set; }
        public LookupCache<DatabaseNameEntity, string, int> DatabaseName { get; private set; }
        public LookupCache<LoginNameEntity, string, int> LoginName { get; private set; }
        public LookupCacheWithByteArrayKey<LoginSidEntity, int> LoginSid { get; private set; }
        public LookupCache<ObjectNameEntity, string, int> ObjectName { get; private set; }
        public LookupCache<SchemaNameEntity, string, int> SchemaName { get; private set; }
        public LookupCache<ServerNameEntity, string, int> ServerName { get; private set; }
        public LookupCache<UserNameEntity, string, int> UserName { get; private set; }
        public LookupCache<ColumnNameEntity, string, int> ColumnName { get; private set; }

        protected ComplyDbManager Manager { get; private set; }

        public Lookups(ComplyDbManager manager)
        {
            Manager = manager;

            // Each cache gets the shared manager, a selector for its entity set and a selector for
            // the key property; the login SID uses the byte-array-keyed cache type because its key
            // is not a string.
            ApplicationName = new LookupCache<ApplicationNameEntity, string, int>(Manager, p => p.ApplicationNames, p => p.ApplicationName);
            ClientHostName = new LookupCache<ClientHostNameEntity, string, int>(Manager, p => p.ClientHostNames, p => p.ClientHostName);
            DatabaseName = new LookupCache<DatabaseNameEntity, string, int>(Manager, p => p.DatabaseNames, p => p.DatabaseName);
            LoginName = new LookupCache<LoginNameEntity, string, int>(Manager, p => p.LoginNames, p => p.LoginName);
            LoginSid = new LookupCacheWithByteArrayKey<LoginSidEntity, int>(Manager, p => p.LoginSids, p => p.LoginSid);
            ObjectName = new LookupCache<ObjectNameEntity, string, int>(Manager, p => p.ObjectNames, p => p.ObjectName);
            SchemaName = new LookupCache<SchemaNameEntity, string, int>(Manager, p => p.SchemaNames, p => p.SchemaName);
            ServerName = new LookupCache<ServerNameEntity, string, int>(Manager, p => p.ServerNames, p => p.ServerName);
            UserName = new LookupCache<UserNameEntity, string, int>(Manager, p => p.UserNames, p => p.UserName);
            ColumnName = new LookupCache<ColumnNameEntity, string, int>(Manager, p => p.ColumnNames, p => p.ColumnName);
        }

        /// <summary>
        /// Returns the latest ChangedOn among the listed caches; for example, if one changed at
        /// 10:00 and another at 11:30, the result is 11:30. The array is never empty, so Max does
        /// not throw.
        /// </summary>
        public DateTime GetLookupsLastChangedDate()
        {
            return new[] { ApplicationName.ChangedOn, ClientHostName.ChangedOn, DatabaseName.ChangedOn, LoginName.ChangedOn, ObjectName.ChangedOn, SchemaName.ChangedOn, ServerName.ChangedOn, UserName.ChangedOn, ColumnName.ChangedOn }
                .Max();
        }
    }

    /// <summary>
    /// Carries a TamperedEntity to event handlers, the same way DataIntegrityCheckEventArgs carries
    /// its entity.
    /// </summary>
    public class TamparedEntityEventArgs : EventArgs
    {
        public TamperedEntity Entity { get; private set; }

        public TamparedEntityEventArgs(TamperedEntity entity)
        {
            Entity = entity;
        }
    }
}
