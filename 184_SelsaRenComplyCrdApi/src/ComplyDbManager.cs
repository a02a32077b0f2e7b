/*
 * Declares the database access surface for Comply as a partial class that derives from a generic
 * DatabaseManager, passing itself as the type argument. It exposes one typed EntitySet property
 * for each stored entity, plus two View properties for reading event rows and before/after change
 * rows. None of these members carries logic here; they are auto-properties with public getters and
 * setters.
 */
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Common;

namespace SelsaRen.Comply.Crd.Api
{
	public partial class ComplyDbManager : DatabaseManager<ComplyDbManager>
	{
		#region Entities set
		/// <summary>
		/// No property in this region has an initializer, so each set stays null until something
		/// assigns it, and reads must come after that assignment.
		/// </summary>
		public EntitySet<AccessedObjectEntity> AccessedObjects { get; set; }
		public EntitySet<ComplyInstanceEntity> ComplyInstances { get; set; }
		public EntitySet<ApplicationNameEntity> ApplicationNames { get; set; }
		public EntitySet<CentralRepositoryEntity> CentralRepositories { get; set; }
		public EntitySet<ClientHostNameEntity> ClientHostNames { get; set; }
		public EntitySet<DatabaseNameEntity> DatabaseNames { get; set; }
		public EntitySet<EncryptionKeyEntity> EncryptionKeys { get; set; }
		public EntitySet<EventEntity> Events { get; set; }
		public EntitySet<LoginNameEntity> LoginNames { get; set; }
		public EntitySet<LoginSidEntity> LoginSids { get; set; }
		public EntitySet<ObjectNameEntity> ObjectNames { get; set; }
		public EntitySet<ColumnNameEntity> ColumnNames { get; set; }
		public EntitySet<BeforeAfterEventEntity> BeforeAfterEvents { get; set; }
		public EntitySet<BeforeAfterChangeEntity> BeforeAfterChanges { get; set; }
		public EntitySet<PackageEntity> Packages { get; set; }
		public EntitySet<SchemaNameEntity> SchemaNames { get; set; }
		public EntitySet<ServerNameEntity> ServerNames { get; set; }
		public EntitySet<UserNameEntity> UserNames { get; set; }
		public EntitySet<DataSourceEntity> DataSources { get; set; }
		#endregion

		#region Views
		/// <summary>
		/// Provides access to Events table items through View with different Database queries
		/// </summary>
		public View<EventView> EventsView { get; set; }
		/// <summary>
		/// Typed on a view row rather than an entity, like EventsView alongside Events.
		/// </summary>
		public View<BeforeAfterChangeView> BeforeAfterChangesView { get; set; }
		#endregion

		#region Entities
		/// <summary>
		/// Declared exactly like the sets above, as public auto-properties.
		/// </summary>
		public EntitySet<UserOptionsEntity> UserOptions { get; set; }
		public EntitySet<ExportedReportEntity> ExportedReports { get; set; }
		public EntitySet<SystemSettingsEntity> SystemSettings { get; set; }
		public EntitySet<SystemEventEntity> SystemEvents { get; set; }
		public EntitySet<AlertReportEntity> AlertReports { get; set; }
		public EntitySet<ReportDefinitionEntity> ReportDefinitions { get; set; }
		#endregion
	}
}
