/*
 * Builds, in its constructor, one LookupCache for each of eight kinds of name, and all of them
 * share the single DatabaseManager passed in. Each cache gets that manager and two lambdas. The
 * first picks a plural collection member from its argument. The second picks the matching singular
 * name member from the entity. Callers then reach each cache through its property.
 */
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Audit.Crd.Api.FluentApi;

namespace SelsaRen.Audit.Crd.Api
{
    public class Lookups
    {
        #region Public Properties

        /// <summary>
        /// Setters are private, so each cache is fixed once the constructor has run, and each
        /// Lookups instance holds its own eight caches.
        /// </summary>
        public LookupCache<ApplicationNameEntity, string, int> ApplicationName { get; private set; }
        public LookupCache<ClientHostNameEntity, string, int> ClientHostName { get; private set; }
        public LookupCache<ColumnNameEntity, string, int> ColumnName { get; private set; }
        public LookupCache<DatabaseNameEntity, string, int> DatabaseName { get; private set; }
        public LookupCache<LoginNameEntity, string, int> LoginName { get; private set; }
        public LookupCache<ObjectNameEntity, string, int> ObjectName { get; private set; }
        public LookupCache<SchemaNameEntity, string, int> SchemaName { get; private set; }
        public LookupCache<ServerNameEntity, string, int> ServerName { get; private set; }

        #endregion

        #region Protected Properties

        protected DatabaseManager Manager { get; private set; }

        #endregion

        #region Constructors

        public Lookups(DatabaseManager manager)
        {
            // Assigned first so that every cache built below receives the manager through this
            // property rather than null.
            Manager = manager;

            ApplicationName = new LookupCache<ApplicationNameEntity, string, int>(Manager,
                p => p.ApplicationNames,
                p => p.ApplicationName);

            ClientHostName = new LookupCache<ClientHostNameEntity, string, int>(Manager,
                p => p.ClientHostNames,
                p => p.ClientHostName);

            DatabaseName = new LookupCache<DatabaseNameEntity, string, int>(Manager,
                p => p.DatabaseNames,
                p => p.DatabaseName);

            LoginName = new LookupCache<LoginNameEntity, string, int>(Manager,
                p => p.LoginNames,
                p => p.LoginName);

            ObjectName = new LookupCache<ObjectNameEntity, string, int>(Manager,
                p => p.ObjectNames,
                p => p.ObjectName);

            SchemaName = new LookupCache<SchemaNameEntity, string, int>(Manager,
                p => p.SchemaNames,
                p => p.SchemaName);

            ServerName = new LookupCache<ServerNameEntity, string, int>(Manager,
                p => p.ServerNames,
                p => p.ServerName);
            
            // Built from the constructor parameter instead of the property, but both hold the same
            // reference after the assignment above.
            ColumnName = new LookupCache<ColumnNameEntity, string, int>(manager,
                p => p.ColumnNames,
                p => p.ColumnName);
        }

        #endregion

    }
}
