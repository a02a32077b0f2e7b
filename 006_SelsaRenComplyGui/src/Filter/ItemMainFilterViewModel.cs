/*
 * Tracks which audit type (simple, advanced or root) is selected for an item and owns the child
 * simple and advanced filter view models. It mirrors their dirty state into its own. SaveState
 * snapshots the three flags and both children so that RollbackState can restore them. Save writes
 * the chosen type into the configuration data, saves both children, and then copies the system
 * advanced filter configuration into RootAuditingConfiguration.
 */
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Filter
{
	public class ItemMainFilterViewModel : BaseViewModel<ItemMainFilterViewModel, MainFilterViewModel>
	{
		#region BackUpSettings

		/// <summary>
		/// These snapshots are written by SaveState and read back by RollbackState.
		/// </summary>
		private bool UseSimpleFilterCopy { get; set; }
		private bool UseAdvancedFilterCopy { get; set; }
		private bool UseRootFilterCopy { get; set; }

		#endregion

		

		#region SetViewModelProperties

		public SimpleFilterViewModel SimpleFilter { get; private set; }
		public AdvancedFilterViewModel AdvancedFilter { get; private set; }

		#endregion

		#region Constructor

		public ItemMainFilterViewModel(MainFilterViewModel mainFilterModel)
			: base(mainFilterModel)
		{
			SimpleFilter = new SimpleFilterViewModel(mainFilterModel);
			// A child's dirty flag is copied as-is, so a child turning clean also clears this
			// model's flag.
			SimpleFilter.Property(p => p.IsDirty).WhenChangedExecute((a, b) => IsDirty = a.IsDirty);

			AdvancedFilter = new AdvancedFilterViewModel(mainFilterModel,
														MainFilterModel.ManageContainerModel.Configuration.Data.
																		AdvancedAuditingConfiguration, true);
			AdvancedFilter.Property(p => p.IsDirty).WhenChangedExecute((a, b) => IsDirty = a.IsDirty);

			// These flags are derived from CurrentAuditType, so at most one is true. They are set
			// before the handler below is attached, so building the model does not mark it dirty.
			UseSimpleFilter = mainFilterModel.ManageContainerModel.Configuration.Data.CurrentAuditType == AuditType.Simple;
			UseAdvancedFilter = mainFilterModel.ManageContainerModel.Configuration.Data.CurrentAuditType ==AuditType.Advanced;
			UseRootFilter = mainFilterModel.ManageContainerModel.Configuration.Data.CurrentAuditType == AuditType.Root;


			// Any change to one of the three selection flags marks the model dirty.
			this.Property(p => p.UseAdvancedFilter).
				Property(p => p.UseRootFilter).
				Property(p => p.UseSimpleFilter).
				WhenChangedExecute((a, b) => IsDirty = true);
		}

		#endregion

		#region BackupMethods

		/// <summary>
		/// Save state to revert any unsaved changes
		/// </summary>
		internal void SaveState()
		{
			UseAdvancedFilterCopy = UseAdvancedFilter;
			UseSimpleFilterCopy = UseSimpleFilter;
			UseRootFilterCopy = UseRootFilter;

			AdvancedFilter.SaveState();
			SimpleFilter.SaveState();
			// The flag is cleared last so that the model ends up clean whatever the child
			// SaveState calls raise.
			IsDirty = false;
		}

		/// <summary>
		/// Rollback to last saved state
		/// </summary>
		internal void RollbackState()
		{
			// Restoring flags whose values differ fires the dirty handler, which is why IsDirty is
			// reset after these assignments.
			UseAdvancedFilter = UseAdvancedFilterCopy;
			UseSimpleFilter = UseSimpleFilterCopy;
			UseRootFilter = UseRootFilterCopy;

			AdvancedFilter.RollbackState();
			SimpleFilter.RollbackState();
			IsDirty = false;
		}

		#endregion

		public void Save()
		{
			// Simple takes precedence over Advanced. If neither flag is set, Root is chosen: for
			// example, all three false gives AuditType.Root.
			if (UseSimpleFilter)
				MainFilterModel.ManageContainerModel.Configuration.Data.CurrentAuditType = AuditType.Simple;
			else if (UseAdvancedFilter)
				MainFilterModel.ManageContainerModel.Configuration.Data.CurrentAuditType = AuditType.Advanced;
			else
				MainFilterModel.ManageContainerModel.Configuration.Data.CurrentAuditType = AuditType.Root;
				
			SimpleFilter.Save();
			AdvancedFilter.Save();

			// This assignment runs on every save, whatever audit type was chosen.
			MainFilterModel.ManageContainerModel.Configuration.Data.RootAuditingConfiguration = MainFilterModel.
				ManageContainerModel.MainModel.SystemSettingsModel.SystemSettings.AdvancedFilterConfiguration;
		}

		#region Validate

		internal bool Validate()
		{
			// The result depends only on the advanced filter.
			return AdvancedFilter.Validate();
		}

		#endregion

		/// <summary>
		/// This is the parent model passed to the constructor.
		/// </summary>
		public MainFilterViewModel MainFilterModel
		{
			get { return ParentModel; }
		}

		private bool m_useSimpleFilter;
		public bool UseSimpleFilter
		{
			get { return m_useSimpleFilter; }
			// The setters go through SetProperty, which raises the changes observed by the
			// constructor's subscriptions.
			set { SetProperty(p => p.UseSimpleFilter, ref m_useSimpleFilter, value); }
		}

		private bool m_useAdvancedFilter;
		public bool UseAdvancedFilter
		{
			get { return m_useAdvancedFilter; }
			set { SetProperty(p => p.UseAdvancedFilter, ref m_useAdvancedFilter, value); }
		}

		private bool m_useRootFilter;
		public bool UseRootFilter
		{
			get { return m_useRootFilter; }
			set { SetProperty(p => p.UseRootFilter, ref m_useRootFilter, value); }
		}
	}
}
