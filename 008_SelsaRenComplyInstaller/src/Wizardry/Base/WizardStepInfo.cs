using System.Drawing;

namespace SelsaRen.Comply.Installer.Wizardry.Base
{
	/// <summary>
	/// Step description data.
	/// </summary>
	/// <typeparam name="T">Enumeration used as a step list</typeparam>
	public class WizardStepInfo<T>
	{

		/// <summary>
		/// Default constructor preparing the object with some acceptable values.
		/// </summary>
		public WizardStepInfo()
		{
			// Every step closes the wizard unless it is reset, so steps in the middle of a list
			// have to set CloseAfterThisStep to false themselves.
			ShowFinish = false;
			CanGoNext = true;
			CanGoPrevious = true;
			FinishText = "Finish";
			CloseAfterThisStep = true;
		}

		/// <summary>
		/// Step enumeration value to set as next step, after user finishes with this step
		/// </summary>
		public virtual T NextStep
		{
			// Until NextStep has been assigned, the stored value is null. Reading it with a value
			// type such as an enum then throws at the unboxing cast.
			get { return (T)NextStepInternal; }
			set { NextStepInternal = value; }
		}

		/// <summary>
		/// Field holding integer value for next step enumeration, after user finishes with this step.
		/// Required so that subclasses can override NextStep with their own types.
		/// </summary>
		internal virtual object NextStepInternal { get; set; }

		/// <summary>
		/// Determines if it's possible to go to the next step from current step.
		/// </summary>
		public bool CanGoNext { get; set; }
		/// <summary>
		/// Determines if it's possible to go to the previous step from current step.
		/// </summary>
		public bool CanGoPrevious { get; set; }

		/// <summary>
		/// Determines if wizard should finish after this step. If true, it will show then Next button,
		/// and then also a Finish button. Finish button is sensitive even though CanGoNext is set to false.
		/// </summary>
		public bool CloseAfterThisStep { get; set; }

		/// <summary>
		/// Shows or hides the Finish button, disregarding the value of CanGoNext property.
		/// </summary>
		public bool ShowFinish { get; set; }

		/// <summary>
		/// Image to be used on the step header. Leave null no image will be shown.
		/// </summary>
		public Image HeaderImage { get; set; }

		/// <summary>
		/// Finish button's text. Standard "Finish" text is default.
		/// </summary>
		public string FinishText { get; set; }

		/// <summary>
		/// Step header text. Leave blank to keep the form's caption blank.
		/// </summary>
		public string HeaderText { get; set; }


		/// <summary>
		/// Help topic key for this step. The installer wizard fills it as "Installation." followed
		/// by the step name.
		/// </summary>
		public string HelpTopicLink { get; set; }

		/// <summary>
		/// Integer value for the step. Usually an enumeration value of some subclass.
		/// </summary>
		public T Enumeration { get; set; }
	}
}
