using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Gui.Wizard
{
	/// <summary>
	/// Class WizardForm
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public partial class WizardForm<T> : MetroForm
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WizardForm{T}"/> class.
		/// </summary>
		/// <param name="steps">The steps.</param>
		/// <param name="controlFactory">The control factory.</param>
		/// <exception cref="System.ArgumentException">steps</exception>
		public WizardForm(List<WizardStepInfo<T>> steps, Func<T, IBaseWizardControl<T>> controlFactory)
		{
			// Each step gets its own control up front and the first step is shown at once, so an
			// empty list leaves nothing to display and is refused here.
			if (steps == null || steps.Count == 0)
			{
				throw new ArgumentException("steps");
			}

			if (controlFactory == null)
			{
				throw new ArgumentException("controlFactory");
			}

			// InitializeComponent must run before InitializeComponentEx, which adds the step
			// controls into pnlCentral and reads it back through the indexer.
			InitializeComponent();

			m_controlFactory = controlFactory;
			// The caller's list is copied, so adding or removing steps from it afterwards does not
			// change the wizard.
			WizardList = new List<WizardStepInfo<T>>(steps);

			InitializeComponentEx();
		}

		private EventHandler<InstallStepEventArgs> m_changingStep;
		private EventHandler<EventArgs> m_finishPressed;
		private EventHandler<CancelEventArgs> m_closingWizard;

		/// <summary>
		/// Occurs when [changing step].
		/// </summary>
		public event EventHandler<InstallStepEventArgs> ChangingStep
		{
			add
			{
				// Lock-free subscribe: the combined delegate is stored only if the field still
				// holds the value it was built from; otherwise the loop retries with the newer
				// value, so two concurrent subscriptions cannot drop each other.
				EventHandler<InstallStepEventArgs> changingStep = m_changingStep;
				EventHandler<InstallStepEventArgs> stepEventHandler;
				do
				{
					stepEventHandler = changingStep;
					EventHandler<InstallStepEventArgs> combined = stepEventHandler + value;

					changingStep =
						Interlocked.CompareExchange(ref m_changingStep, combined, stepEventHandler);
				} while (changingStep != stepEventHandler);
			}
			remove
			{
				// Same compare-and-swap retry as add; removing a handler that was never added
				// leaves the delegate unchanged and the loop ends after one pass.
				EventHandler<InstallStepEventArgs> changingStep = m_changingStep;
				EventHandler<InstallStepEventArgs> stepEventHandler;

				do
				{
					stepEventHandler = changingStep;
					EventHandler<InstallStepEventArgs> remaining = stepEventHandler - value;

					changingStep =
						Interlocked.CompareExchange(ref m_changingStep, remaining, stepEventHandler);
				} while (changingStep != stepEventHandler);
			}
		}

		/// <summary>
		/// Occurs when [finish pressed].
		/// </summary>
		public event EventHandler<EventArgs> FinishPressed
		{
			add
			{
				EventHandler<EventArgs> finishPressed = m_finishPressed;
				EventHandler<EventArgs> eventHandler;

				do
				{
					eventHandler = finishPressed;
					EventHandler<EventArgs> combined = eventHandler + value;

					finishPressed =
						Interlocked.CompareExchange(ref m_finishPressed, combined, eventHandler);
				} while (finishPressed != eventHandler);
			}
			remove
			{
				EventHandler<EventArgs> finishPressed = m_finishPressed;
				EventHandler<EventArgs> eventHandler;

				do
				{
					eventHandler = finishPressed;
					EventHandler<EventArgs> remaining = eventHandler - value;

					finishPressed =
						Interlocked.CompareExchange(ref m_finishPressed, remaining, eventHandler);
				} while (finishPressed != eventHandler);
			}
		}

		/// <summary>
		/// Occurs when [closing wizard].
		/// </summary>
		public event EventHandler<CancelEventArgs> ClosingWizard
		{
			add
			{
				EventHandler<CancelEventArgs> closingWizard = m_closingWizard;
				EventHandler<CancelEventArgs> eventHandler;

				do
				{
					eventHandler = closingWizard;
					EventHandler<CancelEventArgs> combined = eventHandler + value;

					closingWizard =
						Interlocked.CompareExchange(ref m_closingWizard, combined, eventHandler);
				} while (closingWizard != eventHandler);
			}
			remove
			{
				EventHandler<CancelEventArgs> closingWizard = m_closingWizard;
				EventHandler<CancelEventArgs> eventHandler;

				do
				{
					eventHandler = closingWizard;
					EventHandler<CancelEventArgs> remaining = eventHandler - value;

					closingWizard =
						Interlocked.CompareExchange(ref m_closingWizard, remaining, eventHandler);
				} while (closingWizard != eventHandler);
			}
		}

		#region Custom

		/// <summary>
		/// We will keep our steps in a stack to be able to return to the previous step
		/// </summary>
		private Stack<WizardStepInfo<T>> m_previousList = new Stack<WizardStepInfo<T>>();
		/// <summary>
		/// False until the first switch completes, so the initial SwitchStep does not validate;
		/// GoPrevious also clears it so going back never runs the current step's validation.
		/// </summary>
		private bool m_triggerValidation;
		/// <summary>
		/// Set when the wizard closes itself, so the closing event is not raised
		/// </summary>
		private bool m_ignoreClose;
		/// <summary>
		/// A factory to create user controls for each step
		/// </summary>
		private Func<T, IBaseWizardControl<T>> m_controlFactory;
		/// <summary>
		/// Finds the wizard control for <see cref="WizardStepInfo{T}"/>
		/// </summary>
		private IBaseWizardControl<T> this[WizardStepInfo<T> step]
		{
			get
			{
				// Linear search of the hosted controls by reference equality of Info; returns null
				// when no control carries this step.
				foreach (Control c in pnlCentral.Controls)
				{
					IBaseWizardControl<T> wizardControl = c as IBaseWizardControl<T>;
					if (wizardControl != null && wizardControl.Info == step)
					{
						return wizardControl;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the index of the current step.
		/// </summary>
		/// <value>The index of the current step.</value>
		private int CurrentStepIndex
		{
			get
			{
				// Returns -1 when the current step is not in the list.
				return WizardList.IndexOf(m_currentStep);
			}
		}

		/// <summary>
		/// Gets or sets the wizard list.
		/// </summary>
		/// <value>The wizard list.</value>
		private List<WizardStepInfo<T>> WizardList { get; set; }

		/// <summary>
		/// The step the wizard currently shows
		/// </summary>
		private WizardStepInfo<T> m_currentStep;

		/// <summary>
		/// Uses our own help topic if it is specified different than null.
		/// If our not shows the passed value
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnHelpButtonClicked(CancelEventArgs e)
		{
			// Cancelling the help button's default handling only when online help was opened; with
			// a local help file present, the base behaviour runs.
			e.Cancel = ShowHelp();

			base.OnHelpButtonClicked(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.HelpRequested"/> event.
		/// </summary>
		/// <param name="hevent">The <see cref="T:System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			hevent.Handled = ShowHelp();

			base.OnHelpRequested(hevent);
		}

		/// <summary>
		/// Determines whether [is local help available].
		/// </summary>
		/// <returns><c>true</c> if [is local help available]; otherwise, <c>false</c>.</returns>
		private static bool IsLocalHelpAvailable()
		{
			return File.Exists(ProductInfo.HelpFile);
		}

		/// <summary>
		/// Shows the help.
		/// </summary>
		/// <returns></returns>
		private bool ShowHelp()
		{
			if (!IsLocalHelpAvailable())
			{
				// Online help is used only when the local help file is missing.
				Help.ShowHelp(this, ProductUrl.GetHelpLink(HelpTopicLink, null));
				
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the next step.
		/// </summary>
		/// <returns></returns>
		public T GetNextStep()
		{
			// Index is CurrentStepIndex + 1, so calling this on the last list entry throws
			// ArgumentOutOfRangeException.
			return WizardList[CurrentStepIndex + 1].Enumeration;
		}

		/// <summary>
		/// Goes the next.
		/// </summary>
		public void GoNext()
		{
			//End of the wizard, jokerPressed is true so the form will close
			if (IsLastStep(m_currentStep))
			{
				SwitchStep(m_currentStep, true);
				return;
			}

			//Push the current step to the previous list for future use in GoPrevious
			m_previousList.Push(m_currentStep);

			// Get the next step from the list - CurrentStep holds is the default value of the NextStep property
			T nextEnumeration = m_currentStep.NextStepInternal == null ? GetNextStep() : m_currentStep.NextStep;

			// Matching uses T.Equals, so the first step with an equal Enumeration wins when values
			// repeat.
			WizardStepInfo<T> nextStep = WizardList.FirstOrDefault(p => p.Enumeration.Equals(nextEnumeration));

			//The step does not exist, consider the current step as the last step
			if (nextStep == null)
			{
				SwitchStep(m_currentStep, true);
				return;
			}

			// SwitchStep returns false only when validation fails; the pushed entry must then be
			// removed or Previous would return to the step still on screen.
			if (!SwitchStep(nextStep, true))
			{
				//Couldn't go to the next step, remove the step we just added from the previous list
				m_previousList.Pop();
			}
		}

		/// <summary>
		/// Goes to the previous step
		/// </summary>
		public void GoPrevious()
		{
			m_triggerValidation = false;
			//Take the step from the stack
			WizardStepInfo<T> previousStep = m_previousList.Pop();

			SwitchStep(previousStep, false);
		}

		/// <summary>
		/// Changes the form to the step passed
		/// </summary>
		/// <param name="step">The step.</param>
		/// <param name="clearPrevousSteps">if set to <c>true</c> [clear previous steps].</param>
		public void GoToStep(T step, bool clearPrevousSteps)
		{
			//Clear the whole previous list
			if (clearPrevousSteps)
			{
				m_previousList.Clear();
			}

			// The current step is pushed even after a clear, so Previous from the target step
			// returns to where GoToStep was called.
			m_previousList.Push(m_currentStep);

			WizardStepInfo<T> wizardStep = WizardList.FirstOrDefault(p => p.Enumeration.Equals(step));

			// No save before leaving, but validation still runs when m_triggerValidation is set.
			SwitchStep(wizardStep, false, true);
		}

		/// <summary>
		/// Focuses the first control.
		/// </summary>
		/// <param name="c">The c.</param>
		public static void FocusFirstControl(Control c)
		{
			// The lowest TabIndex among focusable, enabled, visible tab stops wins; if none
			// qualifies nothing is focused.
			Control firstControl = Utils.GetAllControls(c.Controls).
				Where(ctl => ctl.CanFocus && ctl.Enabled && ctl.Visible && ctl.TabStop).
				OrderBy(ctl => ctl.TabIndex).FirstOrDefault();

			if (firstControl != null)
			{
				firstControl.Focus();
			}
		}

		#endregion

		#region Event Drivers

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnJoker_Click(object sender, EventArgs e)
		{
			GoNext();
		}

		private void btnPrevious_Click(object sender, EventArgs e)
		{
			GoPrevious();
		}

		#endregion

		/// <summary>
		/// Initializes the component ex.
		/// </summary>
		private void InitializeComponentEx()
		{
			SuspendLayout();

			foreach (WizardStepInfo<T> currentStep in WizardList)
			{
				// One control per step is built eagerly and kept for the form's lifetime; steps
				// are only hidden and shown, so entered values survive going back and forth.
				var wizard = m_controlFactory(currentStep.Enumeration);

				wizard.Info = currentStep;

				Control control = null;
				if (wizard is System.Windows.Controls.Control)
				{
					// WPF controls cannot sit in a WinForms panel directly and are wrapped in an
					// ElementHost.
					control = new WpfHost<T>(wizard);
				}
				else
				{
					// Anything that is not a WPF control must be a WinForms Control, or this cast
					// throws InvalidCastException.
					control = (Control)wizard;
				}

				control.Dock = DockStyle.Fill; //Fill the whole form

				control.Visible = false;

				pnlCentral.Controls.Add(control);
			}

			ResumeLayout();

			//Go to the first step
			m_currentStep = WizardList[0];
			// saveData is false because no earlier step exists to save; current and next are the
			// same step here.
			SwitchStep(m_currentStep, false, false);
		}

		/// <summary>
		/// Determines whether [is first step] [the specified step].
		/// </summary>
		/// <param name="step">The step.</param>
		/// <returns><c>true</c> if [is first step] [the specified step]; otherwise, <c>false</c>.</returns>
		private bool IsFirstStep(WizardStepInfo<T> step)
		{
			int indexOfStep = WizardList.IndexOf(step);

			return indexOfStep == 0;
		}

		/// <summary>
		/// Determines whether [is last step] [the specified step].
		/// </summary>
		/// <param name="step">The step.</param>
		/// <returns><c>true</c> if [is last step] [the specified step]; otherwise, <c>false</c>.</returns>
		private bool IsLastStep(WizardStepInfo<T> step)
		{
			int indexOfStep = WizardList.IndexOf(step);

			// Checks NextStepInternal on the current step rather than on the step passed in, so
			// the result depends on which step is showing.
			return (m_currentStep.NextStepInternal == null && (indexOfStep == WizardList.Count - 1));
		}

		/// <summary>
		/// Called when [changing step].
		/// </summary>
		/// <param name="step">The step.</param>
		/// <param name="previousStep">The previous step.</param>
		private void OnChangingStep(WizardStepInfo<T> step, WizardStepInfo<T> previousStep)
		{
			EventHandler<InstallStepEventArgs> handler = m_changingStep;
			if (handler != null)
			{
				handler(this, new InstallStepEventArgs(step, previousStep));
			}
		}

		/// <summary>
		/// Called when [finish pressed].
		/// </summary>
		private void OnFinishPressed()
		{
			EventHandler<EventArgs> handler = m_finishPressed;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Install Step Event Args
		/// </summary>
		public class InstallStepEventArgs : EventArgs
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="InstallStepEventArgs"/> class.
			/// </summary>
			/// <param name="step">The step.</param>
			/// <param name="previousStep">The previous step.</param>
			public InstallStepEventArgs(WizardStepInfo<T> step, WizardStepInfo<T> previousStep)
			{
				Step = step;
				PreviousStep = previousStep;
			}

			/// <summary>
			/// Gets the previous step.
			/// </summary>
			/// <value>The previous step.</value>
			public WizardStepInfo<T> PreviousStep
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the step.
			/// </summary>
			/// <value>The step.</value>
			public WizardStepInfo<T> Step
			{
				get;
				private set;
			}

		}

		/// <summary>
		/// Handles the Paint event of the pnlHeader control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
		private void pnlHeader_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.FromArgb(100, 100, 100)), 0, pnlHeader.Height - 1, pnlHeader.Width, pnlHeader.Height - 1);
		}

		/// <summary>
		/// Overrides OnClosing.
		/// </summary>
		/// <param name="e">The <see cref="T:System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!m_ignoreClose && m_closingWizard != null)
			{
				// Handlers may set e.Cancel to keep the wizard open; this is skipped once the
				// wizard closes itself after Finish.
				m_closingWizard(this, e);
			}

			base.OnClosing(e);
		}

		/// <summary>
		/// Makes the next step's control visible by hiding the current control
		/// </summary>
		/// <param name="nextStep">The next step.</param>
		/// <param name="jokerPressed">if set to <c>true</c> [joker pressed].</param>
		/// <param name="saveData">if set to <c>true</c> the current data is saved.</param>
		/// <returns>Returns <see cref="T:System.Boolean"/> that indicates whether the step switch was successful or not</returns>
		private bool SwitchStep(WizardStepInfo<T> nextStep, bool jokerPressed, bool saveData = true)
		{
			WizardStepInfo<T> previousStep = m_currentStep;

			IBaseWizardControl<T> currentControl = this[m_currentStep];
			IBaseWizardControl<T> nextControl = this[nextStep];

			if (saveData)
			{
				// Data is saved before validation, so a step that fails validation has still had
				// SaveData called.
				currentControl.SaveData(); //Save current data
			}

			if (m_triggerValidation && !currentControl.ValidateData())
			{
				return false;
			}
			
			// This should be -> if (jokerPressed && m_currentStep.ShowFinish) but we need to give a chance of last 
			// validation to the current step, thus it should keep the currentControl information instead of nextControl
			if (jokerPressed  && currentControl.Info.ShowFinish)
			{
				OnFinishPressed();

				//We need to close the wizard. Don't trigger OnChanging event anymore before quitting
				if (currentControl.Info.CloseAfterThisStep)
				{
					// Set before Close so OnClosing does not raise ClosingWizard for a normal
					// finish.
					m_ignoreClose = true;
					Close();
					DialogResult = DialogResult.OK;
					return true;
				}
			}

			HelpTopicLink = nextControl.Info.HelpTopicLink;
			// Loaded on every visit, including when returning through Previous.
			nextControl.LoadData(); //Load the data here else when previous step is pressed, we won't be able to see values of this step anymore

			((Control)currentControl).Visible = false;
			((Control)nextControl).Visible = true;

			btnPrevious.Enabled = nextControl.Info.CanGoPrevious;
			btnJoker.Enabled = nextControl.Info.CanGoNext;
			btnJoker.Text = nextControl.Info.ShowFinish ? nextControl.Info.FinishText : "Next →";

			nextControl.CustomFocus();

			lblHeader.Text = nextControl.Info.HeaderText;
			picHeader.Image = nextControl.Info.HeaderImage;

			// Based on list position, not on the back stack: the Previous button is hidden only on
			// the first list entry.
			btnPrevious.Visible = !IsFirstStep(nextStep);

			OnChangingStep(nextStep, previousStep);

			m_currentStep = nextStep;
			// From now on every switch except GoPrevious validates the step being left.
			m_triggerValidation = true;

			return true;
		}
	}
}
