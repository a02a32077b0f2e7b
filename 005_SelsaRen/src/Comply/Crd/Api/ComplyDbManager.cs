/*
 * Lists the entity sets and views that the Comply database manager exposes, as public get/set
 * properties on a partial class. The class derives from DatabaseManager with itself as the type
 * argument, so the base type is typed on ComplyDbManager. Each property pairs one name with one
 * entity or view type.
 */
namespace SelsaRen.Comply.Crd.Api
{
    using SelsaRen.Comply.Crd.Api.FluentApi;
    using SelsaRen.Comply.Crd.Api.FluentApi.ConnectionFactory;
    using SelsaRen.Comply.Crd.Api.FluentApi.Fields;
    using SelsaRen.Comply.Crd.Api.FluentApi.TableManager;
    using SelsaRen.Comply.Shared.Helpers;
    using SelsaRen.Comply.Shared.Model;
    using SelsaRen.Comply.Shared.Npgsql;
    using SelsaRen.Comply.Shared.Types;
    using SelsaRen.Comply.Shared.Types.Entities;
    using SelsaRen.Comply.Shared.Types.Tags;
    
    
    public partial class ComplyDbManager : DatabaseManager<ComplyDbManager>
    {
        #region Properties

        /// <summary>
        /// Every property has a public setter, so callers can replace a set as well as read it; the
        /// type argument names the entity class the set is typed on.
        /// </summary>
        public EntitySet<ComplyInstanceEntity> ComplyInstances { get; set; }
        public EntitySet<ApplicationNameEntity> ApplicationNames { get; set; }
        public EntitySet<CentralRepositoryEntity> CentralRepositories { get; set; }
        public EntitySet<ClientHostNameEntity> ClientHostNames { get; set; }
        public EntitySet<DatabaseNameEntity> DatabaseNames { get; set; }
        public EntitySet<EncryptionKeyEntity> EncryptionKeys { get; set; }
        public EntitySet<EventEntity> Events { get; set; }
        public EntitySet<LoginNameEntity> LoginNames { get; set; }
        public EntitySet<ObjectNameEntity> ObjectNames { get; set; }
        public EntitySet<ColumnNameEntity> ColumnNames { get; set; }
        public EntitySet<PackageEntity> Packages { get; set; }
        public EntitySet<SchemaNameEntity> SchemaNames { get; set; }
        public EntitySet<ServerNameEntity> ServerNames { get; set; }
        public EntitySet<DataSourceEntity> DataSources { get; set; }
        /// <summary>
        /// EventsView is a View rather than an EntitySet, which keeps the EventView type separate
        /// from the Events set above.
        /// </summary>
        public View<EventView> EventsView { get; set; }
        public EntitySet<UserOptionsEntity> UserOptions { get; set; }
        public EntitySet<ReportDefinitionEntity> ReportDefinitions { get; set; }
        public EntitySet<SystemSettingsEntity> SystemSettings { get; set; }
        public EntitySet<SystemEventEntity> SystemEvents { get; set; }
        public EntitySet<AlertReportEntity> AlertReports { get; set; }
        public EntitySet<BeforeAfterEventEntity> BeforeAfterEvents { get; set; }
        public EntitySet<BeforeAfterChangeEntity> BeforeAfterChanges { get; set; }
        /// <summary>
        /// BeforeAfterChangesView sits beside BeforeAfterChanges in the same way, as the other View
        /// property here.
        /// </summary>
        public View<BeforeAfterChangeView> BeforeAfterChangesView { get; set; }

        #endregion
        
    }
}
