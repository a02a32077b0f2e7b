using System;
using System.Windows.Forms;

namespace SelsaRen.Comply.Gui.Wizard
{
	/// <summary>
	/// This class is a wrapper for a WPF control that is inherited from <see cref="System.Windows.Controls.Control"/>
	/// so that the control passed in can be hosted inside a Windows Forms control with
	/// its event handling and drawing independent
	/// </summary>
	public class WpfHost<T> : System.Windows.Forms.Integration.ElementHost, IBaseWizardControl<T>
	{
		private IBaseWizardControl<T> WpfControl
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WpfHost{T}"/> class.
		/// </summary>
		/// <param name="wpfControl">The WPF control.</param>
		public WpfHost(IBaseWizardControl<T> wpfControl)
		{
			// Checked here because ElementHost.Child needs a WPF UIElement; a plain WinForms
			// control would fail the cast below.
			if (!(wpfControl is System.Windows.Controls.Control))
			{
				throw new ArgumentException("wpfControl must be inherited from WPF Control class");
			}
			// Every IBaseWizardControl member is forwarded to the wrapped control, so the wizard
			// treats hosted WPF pages exactly like WinForms pages.
			WpfControl = wpfControl;

			Dock = DockStyle.Fill;
			Child = (System.Windows.Controls.Control)wpfControl;
		}

		/// <summary>
		/// Gets or sets the wizard step information.
		/// </summary>
		/// <value>The information.</value>
		public WizardStepInfo<T> Info
		{
			get { return WpfControl.Info; }
			set { WpfControl.Info = value; }
		}

		/// <summary>
		/// Validates the data of the control
		/// </summary>
		/// <returns>
		///   <c>true</c> if validation is complete; otherwise, <c>false</c>.
		/// </returns>
		public bool ValidateData()
		{
			return WpfControl.ValidateData();
		}

		/// <summary>
		/// Loads the data of the control
		/// </summary>
		public void LoadData()
		{
			WpfControl.LoadData();
		}

		/// <summary>
		/// Saves the data of the control
		/// </summary>
		public void SaveData()
		{
			WpfControl.SaveData();
		}

		/// <summary>
		/// Customs the focus.
		/// </summary>
		public void CustomFocus()
		{
			WpfControl.CustomFocus();
		}
	}
}
