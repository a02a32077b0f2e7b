/*
 * Groups eight lookup caches, one per kind of name such as application, login or server name, and
 * builds them all on one shared ComplyDbManager. Each cache gets the manager, a lambda that picks
 * the source collection from it, and a lambda that picks the name value of an entity. Callers can
 * reset every cache at once, take a snapshot of all cached values as one LookupsData, or get the
 * latest ChangedOn across the caches.
 */
namespace SelsaRen.Comply.Crd.Api
{
    using System;
    using System.Linq;
    using SelsaRen.Comply.Crd.Api.FluentApi;
    using SelsaRen.Comply.Shared.Reports;
    using SelsaRen.Comply.Shared.Types.Entities;

    public class Lookups
    {
        /// <summary>
        /// Resets all eight caches; a cache added as a property must also be added here, or it
        /// keeps its entries after a reset.
        /// </summary>
        public void Clear()
        {
            this.ApplicationName.Clear();
            this.ClientHostName.Clear();
            this.DatabaseName.Clear();
            this.LoginName.Clear();
            this.ObjectName.Clear();
            this.SchemaName.Clear();
            this.ServerName.Clear();
            this.ColumnName.Clear();            
        }

        public LookupCache<ApplicationNameEntity, String, Int32> ApplicationName { get; private set; }
        public LookupCache<ClientHostNameEntity, String, Int32> ClientHostName { get; private set; }
        public LookupCache<DatabaseNameEntity, String, Int32> DatabaseName { get; private set; }
        public LookupCache<LoginNameEntity, String, Int32> LoginName { get; private set; }
        public LookupCache<ObjectNameEntity, String, Int32> ObjectName { get; private set; }
        public LookupCache<SchemaNameEntity, String, Int32> SchemaName { get; private set; }
        public LookupCache<ServerNameEntity, String, Int32> ServerName { get; private set; }
        public LookupCache<ColumnNameEntity, String, Int32> ColumnName { get; private set; }

		/// <summary>
		/// Kept so that every cache is built against the same manager instance.
		/// </summary>
		protected ComplyDbManager Manager { get; private set; }

        public Lookups(ComplyDbManager manager)
        {
			Manager = manager;

            // The first lambda picks the set of entities from the manager, and the second picks
            // the String value of one entity, matching the second type argument.
            ApplicationName = new LookupCache<ApplicationNameEntity, String, Int32>
            (
                 Manager,
                 p => p.ApplicationNames,
                 e => e.ApplicationName
            );

            ClientHostName = new LookupCache<ClientHostNameEntity, String, Int32>
            (
                 Manager,
                 p => p.ClientHostNames,
                 e => e.ClientHostName
            );

            DatabaseName = new LookupCache<DatabaseNameEntity, String, Int32>
            (
                 Manager,
                 p => p.DatabaseNames,
                 e => e.DatabaseName
            );

            LoginName = new LookupCache<LoginNameEntity, String, Int32>
            (
                 Manager,
                 p => p.LoginNames,
                 e => e.LoginName
            );

            ObjectName = new LookupCache<ObjectNameEntity, String, Int32>
            (
                 Manager,
                 p => p.ObjectNames,
                 e => e.ObjectName
            );

            SchemaName = new LookupCache<SchemaNameEntity, String, Int32>
            (
                 Manager,
                 p => p.SchemaNames,
                 e => e.SchemaName
            );

            ServerName = new LookupCache<ServerNameEntity, String, Int32>
            (
                 Manager,
                 p => p.ServerNames,
                 e => e.ServerName
            );

            // Passes the constructor argument rather than the property; both hold the same
            // reference, since Manager is set above.
            ColumnName = new LookupCache<ColumnNameEntity, String, Int32>
            (
                 manager,
                 p => p.ColumnNames,
                 e => e.ColumnName
            );			
        }

        /// <summary>
        /// Each ToList builds a new list from the cache's values at this moment, so later changes
        /// to a cache do not alter the returned LookupsData.
        /// </summary>
        public LookupsData GetLookupsData()
        {
            return new LookupsData()
                {
                    ApplicationName = ApplicationName.Values.ToList(),
                    ClientHostName = ClientHostName.Values.ToList(),
                    DatabaseName = DatabaseName.Values.ToList(),
                    LoginName = LoginName.Values.ToList(),
                    ObjectName = ObjectName.Values.ToList(),
                    SchemaName = SchemaName.Values.ToList(),
                    ServerName = ServerName.Values.ToList(),
                    ColumnName = ColumnName.Values.ToList()
                };
        }

        public DateTime GetLookupsLastChangedDate()
        {
            var values = new[]
                {
                    ApplicationName.ChangedOn,
                    ClientHostName.ChangedOn,
                    DatabaseName.ChangedOn,
                    LoginName.ChangedOn,
                    ObjectName.ChangedOn,
                    SchemaName.ChangedOn,
                    ServerName.ChangedOn,
                    ColumnName.ChangedOn
                };

            // The array always has eight items, so Max never meets an empty sequence; if, say,
            // ServerName changed last, its ChangedOn is returned.
            return values.Max();
        }
    }
}
