using System.Drawing;

namespace SelsaRen.Comply.Gui.Wizard
{
	/// <summary>
	/// Class WizardStepInfo
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class WizardStepInfo<T>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WizardStepInfo{T}"/> class.
		/// </summary>
		public WizardStepInfo()
		{
			// Defaults: a plain step that allows both directions; CloseAfterThisStep is already
			// true, so setting ShowFinish alone makes a step close the wizard on Finish.
			ShowFinish = false;
			CanGoNext = true;
			CanGoPrevious = true;
			FinishText = "Finish";
			CloseAfterThisStep = true;
		}

		#region Properties

		/// <summary>
		/// This is the default <see cref="NextStepInternal"/> if the information is not known
		/// </summary>
		public virtual T NextStep
		{
			// A null NextStepInternal means "follow list order"; reading NextStep while it is null
			// throws NullReferenceException when T is a value type.
			get { return (T)NextStepInternal; }
			// Storing as object lets the wizard tell "unset" (null) apart from a default(T) value
			// such as the first enum member.
			set { NextStepInternal = value; }
		}

		/// <summary>
		/// This holds the internal value and the control is responsible to store it.
		/// </summary>
		internal virtual object NextStepInternal { get; set; }

		/// <summary>
		/// Determines whether wizard can go to the next step
		/// </summary>
		/// <value><c>true</c> if [can go next]; otherwise, <c>false</c>.</value>
		public bool CanGoNext { get; set; }

		/// <summary>
		/// Determines whether wizard can go the previous step (back)
		/// </summary>
		/// <value><c>true</c> if [can go previous]; otherwise, <c>false</c>.</value>
		public bool CanGoPrevious { get; set; }

		/// <summary>
		/// Closes the wizard after this step if set to true.
		/// </summary>
		/// <value>
		/// <c>true</c> if [close after this step]; otherwise, <c>false</c>.
		/// </value>
		public bool CloseAfterThisStep { get; set; }

		/// <summary>
		/// This is used to determine of the Finish text on the button, and the result of the wizard to take place
		/// </summary>
		/// <value><c>true</c> if [show finish]; otherwise, <c>false</c>.</value>
		public bool ShowFinish { get; set; }

		/// <summary>
		/// Gets or sets the header image.
		/// </summary>
		/// <value>The header image.</value>
		public Image HeaderImage { get; set; }

		/// <summary>
		/// Gets or sets the finish text.
		/// </summary>
		/// <value>The finish text.</value>
		public string FinishText { get; set; }

		/// <summary>
		/// Gets or sets the header text.
		/// </summary>
		/// <value>The header text.</value>
		public string HeaderText { get; set; }

		/// <summary>
		/// Gets or sets the help topic link.
		/// </summary>
		/// <value>The help topic link.</value>
		public string HelpTopicLink { get; set; }

		/// <summary>
		/// Gets or sets the enumeration.
		/// </summary>
		/// <value>The enumeration.</value>
		public T Enumeration { get; set; }
		#endregion
	}
}
