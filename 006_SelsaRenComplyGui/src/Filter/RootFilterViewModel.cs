namespace SelsaRen.Comply.Gui.Filter
{
	/// <summary>
	/// View model for the server-wide filter, editing the system settings' advanced filter
	/// configuration.
	/// </summary>
	public class RootFilterViewModel : BaseViewModel<RootFilterViewModel, MainFilterViewModel>
	{
		#region SetViewModelProperties

		public AdvancedFilterViewModel AdvancedFilter { get; private set; }

		#endregion

		public MainFilterViewModel MainFilterModel
		{
			get { return ParentModel; }
		}

		#region Constructor

		public RootFilterViewModel(MainFilterViewModel model)
			: base(model)
		{
			AdvancedFilter = new AdvancedFilterViewModel(model, model.ManageContainerModel.MainModel.SystemSettingsModel.SystemSettings.AdvancedFilterConfiguration, false);
			// Any change of the child's dirty flag marks this model dirty, even one back to clean.
			AdvancedFilter.Property(p => p.IsDirty).WhenChangedExecute((a, b) => IsDirty = true);
		}

		#endregion

		#region BackupMethods

		/// <summary>
		/// Save state to revert any unsaved changes
		/// </summary>
		internal void SaveState()
		{ 
			AdvancedFilter.SaveState();
			IsDirty = false;
		}

		/// <summary>
		/// Rollback to last saved state
		/// </summary>
		internal void RollbackState()
		{
			AdvancedFilter.RollbackState();
			// Cleared explicitly because the rollback itself may have raised IsDirty through the
			// handler above.
			IsDirty = false;
		}

		#endregion

		/// <summary>
		/// Saves root filter settings
		/// </summary>
		public void Save()
		{
			AdvancedFilter.Save();
		}

		/// <summary>
		/// Validates root filter settings
		/// </summary>
		/// <returns>True if the filter settings are valid, otherwise false</returns>
		internal bool Validate()
		{
			return AdvancedFilter.Validate();
		}
	}
}
