namespace SelsaRen.Comply.Gui.Wizard
{
	/// <summary>
	/// Interface IBaseWizardControl
	/// </summary>
	public interface IBaseWizardControl<T>
	{
		/// <summary>
		/// Gets or sets the information.
		/// </summary>
		/// <value>The information.</value>
		WizardStepInfo<T> Info { get; set; }

		/// <summary>
		/// Validates the data of the control
		/// </summary>
		/// <returns>
		///   <c>true</c> if validation is complete; otherwise, <c>false</c>.
		/// </returns>
		bool ValidateData();

		/// <summary>
		/// Loads the data of the control
		/// </summary>
		void LoadData();

		/// <summary>
		/// Saves the data of the control
		/// </summary>
		void SaveData();

		/// <summary>
		/// Customs the focus.
		/// </summary>
		void CustomFocus();
	}
}
