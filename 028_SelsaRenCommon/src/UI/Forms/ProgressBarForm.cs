using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using System.Drawing;
using SelsaRen.Common.Metro;

namespace SelsaRen.Common.UI.Forms
{
    public class ProgressBarForm : MetroForm
    {
        private int m_stepIndex = 0;
        private IProgressInfo2 m_progressInfo;

        private List<ProgressBarStepInfo> m_steps;

        private ProgressState m_state = ProgressState.NotStarted;
        private string[] m_progressStepNames;
        
        //flag that checks if the cancelling is confirmed via dialog
        private bool m_checkClosing = true;

        private bool m_cancelButtonVisible = true;

        /// <summary>
        /// Displayed when the form's show cancel button is set to true
        /// </summary>
        private string m_cancelingMessage = "Please wait while current operation is being canceled...";
        /// <summary>
        /// Displayed when the form's show cancel button is set to false
        /// </summary>
        private string m_workingMessage = "Working...";

        private string m_errorMessage = "Error...";

        private string m_lastErrorHeader = string.Empty;
        private string m_lastErrorMessage = string.Empty;

        private UserControl m_subStepControl;

        // synchronization object for steps
        private object m_stepsGuardObject = new Object();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlMainRight;
        private System.Windows.Forms.Panel pnlMainLeft;
        private System.Windows.Forms.TableLayoutPanel tlpTooltip;
        private System.Windows.Forms.PictureBox pbTooltip;
        private System.Windows.Forms.Label lblTooltip;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        

        //cancel and close messages
        private const string CANCEL_TEXT = "Cancel";
        private const string CLOSE_TEXT = "Close";

        #region Events

        public delegate void UnknownErrorEventDelegate(Exception e, string options, string forum, string collationInfo);
        
        /// <summary>
        /// Event that is triggered when there is an unknown error
        /// </summary>
        public event UnknownErrorEventDelegate OnUnknownError;

        #endregion

        #region Properties

        public bool TooltipVisible
        {
            get { return tlpTooltip.Visible; }
            // The form height changes only when visibility actually changes. Example: setting true
            // twice adds the tooltip height, 40 as designed, only once.
            set
            {
                if (tlpTooltip.Visible)
                {
                    if (value == false)
                        Height = Height - tlpTooltip.Height;
                }
                else
                {
                    if (value == true)
                        Height = Height + tlpTooltip.Height;
                }
                tlpTooltip.Visible = value;
            }
        }

        /// <summary>
        /// Only method that contains Show that shows cancel button
        /// </summary>
        public bool CancelButtonVisible
        {
            get { return m_cancelButtonVisible;} 
            set 
            { 
                m_cancelButtonVisible = value; 
            }
        }

        /// <summary>
        /// Displayed when the form's show cancel button is set to true
        /// </summary>
        public string CancelingMessage
        {
            get { return m_cancelingMessage;} 
            set { m_cancelingMessage = value; }
        }

        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set { m_errorMessage = value; }
        }

        /// <summary>
        /// Displayed when the form's show cancel button is set to false
        /// </summary>
        public string WorkingMessage
        {
            get { return m_workingMessage; } 
            set { m_workingMessage = value; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Simple placeholder for step info used in the form
        /// </summary>
        private class ProgressBarStepInfo
        {
            private AxProgressBarStep m_stepControl;
            private string m_stepName;

            /// <summary>
            /// Pairs a step name with the control that shows its state. The control is assigned
            /// later, when the step controls are created.
            /// </summary>
            public ProgressBarStepInfo(string stepName, AxProgressBarStep control)
            {
                m_stepName = stepName;
                m_stepControl = control;
            }

            public ProgressBarStepInfo(string stepName)                
            {
                m_stepName = stepName;
            }

            public AxProgressBarStep StepControl
            {
                get { return m_stepControl; }
                set { m_stepControl = value; }
            }

            public string StepName
            {
                get { return m_stepName; }
            }
        }
        
        /// <summary>
        /// Used to track state of the whole form. 
        /// Can be used to track the progress if cancel action is initiated and disable
        /// the progress bar form to close while there is an unperformed step is still running.
        /// </summary>
        private enum ProgressState
        {
            NotStarted,
            Running,
            Completed,
            Failed,
            Canceling,
            Canceled
        }
        #endregion

        
        //delegates for multi-thread invoke calls
        private delegate void CreateStepControlsDelegate(string[] stepNames);
        private delegate void StartStepDelegate(string stepInfo);
        private delegate void StartStepSecondDelegate(string stepInfo, int maxSteps, bool useWaitingControl);
        private delegate void FinishStepDelegate();
        private delegate void IncrementSubStepDelegate();
        private delegate void ReportErrorDelegate(string errorHeader, string errorDetails);
        private delegate void ReportUnknownErrorDelegate(string errorHeader, string errorDetails, Exception e, string options, string forum, string collationInfo);       
        private delegate void SetStepProgressDelegate(string text);        
        private delegate void SetStepProgressIntDelegate(int progress);
        private delegate void SetStepProgressStrIntDelegate(string text, int progress);
        private delegate void SetStepProgressAutoDetailsDelegate(int progress);               
        private delegate void CheckIfCancelingDelegate();
        private delegate void ButtonClosePressedDelegate();
        #region Constructors/Destructor

        /// <summary>
        /// Default constructor
        /// Only to be used by the designer (needed to compile)
        /// </summary>
        private ProgressBarForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that accepts an addition boolean parameter for cancel visibility
        /// </summary>
        /// <param name="title">Form pce title</param>
        /// <param name="progressInfo">Referrence to IProgressInfo2 interface implemenation for communication between form and plugin</param>
        /// <param name="cancelButtonVisible">Visibility of cancel button</param>
        public ProgressBarForm(string title, IProgressInfo2 progressInfo, bool cancelButtonVisible)
            : this(title, progressInfo)
        {
            // When the button is hidden, CancelButton is cleared as well, so Escape cannot trigger
            // a cancel through it.
            CancelButtonVisible = cancelButtonVisible;
            
            btnCancel.Visible = CancelButtonVisible;
            CancelButton = CancelButtonVisible ? btnCancel : null;
        }

        /// <summary>
        /// Constructor that accepts title of the form and implementation of IProgressInfo2 interface
        /// </summary>
        /// <param name="title">Form title</param>
        /// <param name="progressInfo">Referrence to IProgressInfo2 interface implemenation for communication between form and plugin</param>
        public ProgressBarForm(string title, IProgressInfo2 progressInfo)
            : this()
        {
            Text = m_workingMessage;

            m_progressInfo = progressInfo;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Sets image and text for tooltip label and shows tooltip
        /// </summary>
        /// <param name="image"></param>
        /// <param name="tooltipText"></param>
        public void SetTooltip(Image image, string tooltipText)
        {
            pbTooltip.Image = image;
            lblTooltip.Text = tooltipText;

            TooltipVisible = true;
        }

        /// <summary>
        /// Checks if form is currently canceling and stops if it is
        /// </summary>
        public bool CheckAndStopIfCanceled()
        {
            try
            {
                //check if form is currently canceling and if it is stop current logic
                if (m_state == ProgressState.Canceling)
                {
                    CheckIfCanceling();

                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Notifies progress bar form that the current step is done so the icon on the top left of the progress bar form will
        /// be updated and/or all other operations will be executed based on that.
        /// </summary>
        /// <example>
        /// bool IProgressInfo.StartWork()
        /// {
        ///     this.OnProgressUpdate("Getting Database List");
        ///     // do something
        ///     this.progressInfo.FinishStep();
        ///     this.OnProgressUpdate("Getting Configuration");
        /// }
        /// </example>
        public void FinishStep()
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the worker thread waits until the UI has applied the
                // change.
                Invoke(new FinishStepDelegate(FinishStep));
                return;
            }

            // Every public update method is marshalled to the UI thread before it takes this lock,
            // so m_stepIndex and m_subStepControl are only changed there.
            lock (m_stepsGuardObject)
            {

                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    // m_stepIndex points at the step currently running. Each step is expected to
                    // get one StartStep and one FinishStep, in the order returned by
                    // InitializeSteps.
                    m_steps[m_stepIndex].StepControl.UpdateStepType(ProgressBarStepState.Done);

                    m_stepIndex++;

                    // Example: with 3 steps, the third FinishStep makes m_stepIndex 3 and ends the
                    // dialog with DialogResult.OK.
                    if (m_stepIndex == m_steps.Count)
                    {
                        UpdateState(ProgressState.Completed);
                    }

                }
            }
        }

        /// <summary>
        /// Checks if progress bar form has status Canceling.
        /// </summary>
        /// <returns>True if status of the form is equal to Canceling otherwise false</returns>
        public bool IfCanceling()
        {
            // Reads the state without locking or marshalling, so it can be called from the worker
            // thread.
            return (m_state == ProgressState.Canceling);
        }

        /// <summary>
        /// Increments the current sub step according to the settings of the current sub step control.
        /// </summary>
        public void IncrementSubStep()
        {
            if (InvokeRequired)
            {
                Invoke(new IncrementSubStepDelegate(IncrementSubStep));
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    if (m_subStepControl is AxProgressBarIncrementing)
                        ((AxProgressBarIncrementing)m_subStepControl).IncrementStep();                    
                }
            }
        }

        /// <summary>
        /// Method to provide handling for the error and its description
        /// </summary>
        /// <param name="errorHeader">Error type</param>
        /// <param name="errorDetails">Error description</param>
        public void ReportError(string errorHeader, string errorDetails)
        {
            if (InvokeRequired)
            {
                Invoke(new ReportErrorDelegate(ReportError), new object[] {errorHeader, errorDetails});
                return;
            }

            // Unlike the progress setters, this does not check the state. The step at m_stepIndex
            // is marked as failed even if cancel was requested.
            lock (m_stepsGuardObject)
            {
                m_steps[m_stepIndex].StepControl.UpdateStepType(ProgressBarStepState.Error);

                m_lastErrorHeader = errorHeader;
                m_lastErrorMessage = errorDetails;

                UpdateState(ProgressState.Failed);
            }   
        }

        /// <summary>
        /// Method to provide handling for the error and its description
        /// </summary>
        /// <param name="errorHeader">Error type</param>
        /// <param name="errorDetails">Error description</param>
        /// <param name="e">Exception</param>
        /// <param name="options">List of options to be passed to dialog invoked by OnUnknownError event</param>
        /// <param name="forum">Forum related to the unknown exception sent to dialog invoked by OnUnknownError event</param>
        /// <param name="collationInfo">CollationInfo sent to dialog invoked by OnUnknownError event</param>
        public void ReportUnknownError(string errorHeader, string errorDetails, Exception e, string options, string forum, string collationInfo)
        {
            if (InvokeRequired)
            {
                Invoke(new ReportUnknownErrorDelegate(ReportUnknownError), new object[] { errorHeader, errorDetails, e, options, forum, collationInfo });
                return;
            }

            lock (m_stepsGuardObject)
            {
                m_steps[m_stepIndex].StepControl.UpdateStepType(ProgressBarStepState.Error);

                m_lastErrorHeader = errorHeader;
                m_lastErrorMessage = errorDetails;

                UpdateState(ProgressState.Failed);
            }   

            // Raised after the lock is released and after the error panel is shown, on the UI
            // thread.
            if (OnUnknownError != null)
                OnUnknownError(e, options, forum, collationInfo);
        }

        /// <summary>
        /// Sets the current sub step information text and sets the current sub step control progress according to the settings
        /// of the current sub step control.
        /// </summary>
        /// <param name="subStepInfo"></param>
        public void SetStepProgress(string text)
        {
            if (InvokeRequired)
            {
                Invoke(new SetStepProgressDelegate(SetStepProgress), new object[] { text });
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    if (m_subStepControl is AxProgressBarIncrementing)
                    {
                        ((AxProgressBarIncrementing)m_subStepControl).UpdateDetails(text);
                    }
                    else if (m_subStepControl is AxProgressBarImageHeader)
                    {
                        ((AxProgressBarImageHeader)m_subStepControl).UpdateDetails(text);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the progress of the sub step control. Sub step method in the first parameter must be defined as incrementing
        /// to accept this method. The second parameter accepts values from 0 to 100 and sets the position of progress bar
        /// according to the value.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="progress"></param>
        public void SetStepProgress(int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new SetStepProgressIntDelegate(SetStepProgress), new object[] { progress });
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    if (m_subStepControl is AxProgressBarIncrementing)
                    {
                        ((AxProgressBarIncrementing)m_subStepControl).IncrementStep(progress);
                    }
                }
            }
        }

        /// <summary>
        /// Same as above.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="progress"></param>
        public void SetStepProgress(string text, int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new SetStepProgressStrIntDelegate(SetStepProgress), new object[] { text, progress });
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    if (m_subStepControl is AxProgressBarIncrementing)
                    {
                        AxProgressBarIncrementing info = (AxProgressBarIncrementing)m_subStepControl;

                        info.IncrementStep(progress);
                        info.UpdateDetails(text);
                    }
                }
            }
        }

        public void SetStepProgressAutoDetails(int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new SetStepProgressAutoDetailsDelegate(SetStepProgressAutoDetails), new object[] { progress });
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    if (m_subStepControl is AxProgressBarIncrementing)
                    {
                        ((AxProgressBarIncrementing)m_subStepControl).IncrementStepAutoDetails(progress);
                    }
                    else if (m_subStepControl is AxProgressBarImageHeader)
                    {
                        ((AxProgressBarImageHeader)m_subStepControl).IncrementStepAutoDetails(progress);   
                    }
                }
            }
        }

        /// <summary>
        /// Starts a step but only sets name
        /// </summary>
        /// <param name="stepInfo">Step name</param>
        public void StartStep(string stepInfo)
        {
            if (InvokeRequired)
            {
                Invoke(new StartStepDelegate(StartStep), new object[] { stepInfo });
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    m_steps[m_stepIndex].StepControl.UpdateStepType(ProgressBarStepState.Active);

                    CreateSubStepControl(stepInfo, 0, false);
                }
            }
        }

        /// <summary>
        /// Starts a step. Accepts the step number.
        /// </summary>
        /// <param name="stepInfo">Step name</param>
        /// <param name="steps">Determines the total step count used in case when only one step is available.</param>
        public void StartStep(string stepInfo, int maxSteps, bool useWaitingControl)
        {
            if (InvokeRequired)
            {
                Invoke(new StartStepSecondDelegate(StartStep), new object[] { stepInfo, maxSteps, useWaitingControl });
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.NotStarted || m_state == ProgressState.Running)
                {
                    m_steps[m_stepIndex].StepControl.UpdateStepType(ProgressBarStepState.Active);

                    CreateSubStepControl(stepInfo, maxSteps, useWaitingControl);
                }
            }
        }

        #region Override Handlers
        /// <summary>
        /// The job starts only after the form is first shown, so the step list is created on a
        /// visible window.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            Text = WorkingMessage;

            RunLongOperation();
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the case when cancel button is pressed: sets current state to cancel and also the action parameter is called in order
        /// to execute the subfunctions that need cancellation.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ButtonClosePressed();
        }

        private void ButtonClosePressed()
        {
            if (InvokeRequired)
            {
                Invoke(new ButtonClosePressedDelegate(ButtonClosePressed));
                return;
            }

            // In Canceling and Canceled the press is ignored, so a repeated Cancel or close
            // request does nothing while cancellation is in progress.
            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.Completed)
                {
                    // m_checkClosing is cleared before Close so that the FormClosing handler lets
                    // this close proceed instead of routing it back here.
                    DialogResult = DialogResult.OK;
                    m_checkClosing = false;
                    Close();
                }
                else if (m_state == ProgressState.Running)
                {
                    // The button is disabled so cancel is requested only once. The dialog closes
                    // later, when CheckIfCanceling sees the Canceling state.
                    btnCancel.Enabled = false;

                    UpdateState(ProgressState.Canceling);

                    //Execute cancel handler and run cancel action
                    //custom cancel action is defined in this sub function
                    ExecuteCancelHandler();
                }
                else if (m_state == ProgressState.NotStarted)
                {
                    btnCancel.Enabled = false;

                    UpdateState(ProgressState.Canceling);

                    //Execute cancel handler and run cancel action
                    //custom cancel action is defined in this sub function
                    ExecuteCancelHandler();
                }
                else if (m_state == ProgressState.Failed)
                {
                    DialogResult = DialogResult.Cancel;
                    m_checkClosing = false;
                    Close();
                }
            }
        }

        #endregion
     
        #region Private methods

        /// <summary>
        /// Adds in the GUI current sub step control.
        /// </summary>
        private void AddCurrentSubStepControl(DockStyle dockStyle)
        {
            pnlMainRight.Controls.Add(m_subStepControl);
            m_subStepControl.Parent = pnlMainRight;
            m_subStepControl.Dock = dockStyle;
            MetroBase.SetTheme(m_subStepControl);
        }

        /// <summary>
        /// Used to send that a button is pressed to the main form thread.
        /// </summary>
        private void CheckIfCanceling()
        {
            if (InvokeRequired)
            {
                Invoke(new CheckIfCancelingDelegate(CheckIfCanceling));
                return;
            }

            lock (m_stepsGuardObject)
            {
                if (m_state == ProgressState.Canceling)
                {
                    UpdateState(ProgressState.Canceled);
                }
            }
        }

			private void InitializeComponent()
			{
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBarForm));
				this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
				this.pnlMainLeft = new System.Windows.Forms.Panel();
				this.pnlMainRight = new System.Windows.Forms.Panel();
				this.btnCancel = new System.Windows.Forms.Button();
				this.tlpTooltip = new System.Windows.Forms.TableLayoutPanel();
				this.pbTooltip = new System.Windows.Forms.PictureBox();
				this.lblTooltip = new System.Windows.Forms.Label();
				this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
				this.usrBottomBar.SuspendLayout();
				this.tableLayoutMain.SuspendLayout();
				this.tlpTooltip.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.pbTooltip)).BeginInit();
				this.tlpButtons.SuspendLayout();
				this.SuspendLayout();
				// 
				// usrBottomBar
				// 
				this.usrBottomBar.AutoSize = true;
				this.usrBottomBar.Controls.Add(this.tlpButtons);
				this.usrBottomBar.Location = new System.Drawing.Point(1, 312);
				this.usrBottomBar.Size = new System.Drawing.Size(555, 41);
				// 
				// tableLayoutMain
				// 
				this.tableLayoutMain.ColumnCount = 2;
				this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
				this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
				this.tableLayoutMain.Controls.Add(this.pnlMainLeft, 0, 0);
				this.tableLayoutMain.Controls.Add(this.pnlMainRight, 1, 0);
				this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
				this.tableLayoutMain.Location = new System.Drawing.Point(1, 88);
				this.tableLayoutMain.Name = "tableLayoutMain";
				this.tableLayoutMain.Padding = new System.Windows.Forms.Padding(10);
				this.tableLayoutMain.RowCount = 1;
				this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
				this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
				this.tableLayoutMain.Size = new System.Drawing.Size(555, 224);
				this.tableLayoutMain.TabIndex = 4;
				// 
				// pnlMainLeft
				// 
				this.pnlMainLeft.BackColor = System.Drawing.Color.White;
				this.pnlMainLeft.Dock = System.Windows.Forms.DockStyle.Fill;
				this.pnlMainLeft.Location = new System.Drawing.Point(10, 10);
				this.pnlMainLeft.Margin = new System.Windows.Forms.Padding(0);
				this.pnlMainLeft.Name = "pnlMainLeft";
				this.pnlMainLeft.Size = new System.Drawing.Size(201, 204);
				this.pnlMainLeft.TabIndex = 0;
				// 
				// pnlMainRight
				// 
				this.pnlMainRight.BackColor = System.Drawing.Color.White;
				this.pnlMainRight.Dock = System.Windows.Forms.DockStyle.Fill;
				this.pnlMainRight.Location = new System.Drawing.Point(211, 10);
				this.pnlMainRight.Margin = new System.Windows.Forms.Padding(0);
				this.pnlMainRight.Name = "pnlMainRight";
				this.pnlMainRight.Padding = new System.Windows.Forms.Padding(8);
				this.pnlMainRight.Size = new System.Drawing.Size(334, 204);
				this.pnlMainRight.TabIndex = 1;
				// 
				// btnCancel
				// 
				this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
				this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.btnCancel.Location = new System.Drawing.Point(457, 4);
				this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
				this.btnCancel.Name = "btnCancel";
				this.btnCancel.Size = new System.Drawing.Size(75, 23);
				this.btnCancel.TabIndex = 0;
				this.btnCancel.Text = CANCEL_TEXT;
				this.btnCancel.UseVisualStyleBackColor = false;
				this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
				// 
				// tlpTooltip
				// 
				this.tlpTooltip.AutoSize = true;
				this.tlpTooltip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
				this.tlpTooltip.BackColor = System.Drawing.Color.Transparent;
				this.tlpTooltip.ColumnCount = 2;
				this.tlpTooltip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
				this.tlpTooltip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
				this.tlpTooltip.Controls.Add(this.pbTooltip, 0, 0);
				this.tlpTooltip.Controls.Add(this.lblTooltip, 1, 0);
				this.tlpTooltip.Dock = System.Windows.Forms.DockStyle.Top;
				this.tlpTooltip.Location = new System.Drawing.Point(1, 48);
				this.tlpTooltip.Name = "tlpTooltip";
				this.tlpTooltip.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
				this.tlpTooltip.RowCount = 1;
				this.tlpTooltip.RowStyles.Add(new System.Windows.Forms.RowStyle());
				this.tlpTooltip.Size = new System.Drawing.Size(555, 40);
				this.tlpTooltip.TabIndex = 8;
				this.tlpTooltip.Visible = false;
				// 
				// pbTooltip
				// 
				this.pbTooltip.Image = ((System.Drawing.Image)(resources.GetObject("pbTooltip.Image")));
				this.pbTooltip.Location = new System.Drawing.Point(13, 8);
				this.pbTooltip.Name = "pbTooltip";
				this.pbTooltip.Size = new System.Drawing.Size(24, 24);
				this.pbTooltip.TabIndex = 0;
				this.pbTooltip.TabStop = false;
				// 
				// lblTooltip
				// 
				this.lblTooltip.AutoSize = true;
				this.lblTooltip.Dock = System.Windows.Forms.DockStyle.Fill;
				this.lblTooltip.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.lblTooltip.Location = new System.Drawing.Point(40, 5);
				this.lblTooltip.Margin = new System.Windows.Forms.Padding(0);
				this.lblTooltip.Name = "lblTooltip";
				this.lblTooltip.Size = new System.Drawing.Size(505, 30);
				this.lblTooltip.TabIndex = 1;
				this.lblTooltip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// tlpButtons
				// 
				this.tlpButtons.AutoSize = true;
				this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
				this.tlpButtons.ColumnCount = 2;
				this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
				this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
				this.tlpButtons.Controls.Add(this.btnCancel, 2, 0);
				this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
				this.tlpButtons.Location = new System.Drawing.Point(10, 5);
				this.tlpButtons.Name = "tlpButtons";
				this.tlpButtons.RowCount = 1;
				this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
				this.tlpButtons.Size = new System.Drawing.Size(535, 31);
				this.tlpButtons.TabIndex = 0;
				// 
				// ProgressBarForm
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.CancelButton = this.btnCancel;
				this.ClientSize = new System.Drawing.Size(557, 354);
				this.Controls.Add(this.tableLayoutMain);
				this.Controls.Add(this.tlpTooltip);
				this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "ProgressBarForm";
				this.Text = "Processing...";
				this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressBarForm_FormClosing);
				this.Controls.SetChildIndex(this.usrBottomBar, 0);
				this.Controls.SetChildIndex(this.tlpTooltip, 0);
				this.Controls.SetChildIndex(this.tableLayoutMain, 0);
				this.usrBottomBar.ResumeLayout(false);
				this.usrBottomBar.PerformLayout();
				this.tableLayoutMain.ResumeLayout(false);
				this.tlpTooltip.ResumeLayout(false);
				this.tlpTooltip.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.pbTooltip)).EndInit();
				this.tlpButtons.ResumeLayout(false);
				this.ResumeLayout(false);
				this.PerformLayout();

        }

        /// <summary>
        /// Creates the step controls on the right side of the progress bar form according to the number of steps in the current command.
        /// </summary>
        private void CreateStepControls(string[] stepNames)
        {
            if (InvokeRequired)
            {
                Invoke(new CreateStepControlsDelegate(CreateStepControls), new object[] { stepNames });
                return;
            }

            lock (m_stepsGuardObject)
            {
                foreach (ProgressBarStepInfo stepInfo in m_steps)
                {
                    AxProgressBarStep control = new AxProgressBarStep(stepInfo.StepName, ProgressBarStepState.Pending);
                    control.Parent = pnlMainLeft;
                    pnlMainLeft.Controls.Add(control);
                    control.Dock = DockStyle.Top;
                    stepInfo.StepControl = control;

                    //Also is used for explicit control display list
                    control.BringToFront();
                }
            }
        }

        /// <summary>
        /// Creates a control for the current sub step. Controls can be of the following types:
        /// 1) An icon progress bar plugged by %00 to %100 according to the step count.
        /// </summary>
        private void CreateSubStepControl(string text, int stepsCount, bool useWaitingControl)
        {
            // Only one sub-step control is shown at a time. The previous one is removed and
            // disposed first.
            if (m_subStepControl != null)
            {
                RemoveCurrentSubStepControl();
            }

            // A progress bar is used only when a positive count is given and the waiting control
            // is not requested. Otherwise an image header is shown, which ignores the integer-only
            // progress setters. StartStep(string) always passes 0, so it always gets the image
            // header.
            if (stepsCount > 0 && !useWaitingControl)
            {
                m_subStepControl = new AxProgressBarIncrementing(text, stepsCount);
                // Fixed height for the progress-bar variant. The image header keeps its own size.
                m_subStepControl.Height = 70;
            }
            else
            {
                m_subStepControl = new AxProgressBarImageHeader(text, true);
            }

            AddCurrentSubStepControl(DockStyle.Top);   
        }

        /// <summary>
        /// Executes cancel handler. Also on cancel all current operations are cancelled before dialog exits.
        /// </summary>
        private void ExecuteCancelHandler()
        {
            if (m_progressInfo != null)
                m_progressInfo.CancelWork();
        }

        /// <summary>
        /// Executes show handler. Also on show all current operations (defined in m_progressInfo.StartWork()) are executed before 
        /// dialog exits.
        /// </summary>
        private void ExecuteShowHandler(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (m_progressInfo != null)
                    m_progressInfo.StartWork();
            }
            catch (Exception ex)
            {
                // BeginInvoke posts the error to the UI thread without blocking this worker
                // thread. The failure is then shown as the Failed state on the current step.
                BeginInvoke(new ReportErrorDelegate(ReportError), new object[] { "Unexpected error:", ex.Message });
            }

            // Runs after StartWork returns, whether or not it threw. If the user pressed Cancel
            // meanwhile, this moves Canceling to Canceled, which closes the dialog with
            // DialogResult.Cancel. Exceptions are swallowed, for example when the form is already
            // gone.
            try
            {
                CheckIfCanceling();
            }
            catch{ }
        }

        /// <summary>
        /// Removes current sub step control.
        /// </summary>
        private void RemoveCurrentSubStepControl()
        {
            // Removing the control, clearing its parent, disposing it and nulling the field keeps
            // the old control off the panel and stops later updates from reaching it.
            if (m_subStepControl != null)
            {
                pnlMainRight.Controls.Remove(m_subStepControl);
                m_subStepControl.Parent = null;
                m_subStepControl.Dispose();
                m_subStepControl = null;
            }
        }

        /// <summary>
        /// Runs the default long operation. Takes no action parameter.
        /// </summary>
        private void RunLongOperation()
        {
            // Assigned directly instead of through UpdateState, so none of the Running visual
            // setup runs here. If there is no progress info, or InitializeSteps returns null, the
            // form stays open in Running with no step list.
            m_state = ProgressState.Running;

            if (m_progressInfo == null) return;

            m_progressStepNames = m_progressInfo.InitializeSteps();

            if (m_progressStepNames == null) return;

            // m_steps must be filled before CreateStepControls, because that method builds
            // controls from m_steps and does not use its stepNames argument.
            m_steps = new List<ProgressBarStepInfo>();
            foreach (string stepName in m_progressStepNames)
            {
                ProgressBarStepInfo stepInfo = new ProgressBarStepInfo(stepName);
                m_steps.Add(stepInfo);
            }

            CreateStepControls(m_progressStepNames);

            // The job runs off the UI thread so the form keeps painting and the Cancel button
            // stays responsive. Cancellation itself goes through IProgressInfo2.CancelWork, not
            // through the worker.
            System.ComponentModel.BackgroundWorker b = new System.ComponentModel.BackgroundWorker();
            b.DoWork += new System.ComponentModel.DoWorkEventHandler(ExecuteShowHandler);

            //needed to run cancel in thread after button is pressed
            b.WorkerSupportsCancellation = true;
            b.WorkerReportsProgress = true;


            b.RunWorkerAsync();
        }

        /// <summary>
        /// Configures form dependent on the progress form state. Only visual changes are executed here.
        /// </summary>
        private void UpdateState(ProgressState newState)
        {
            m_state = newState;

            switch (newState)
            {
                case ProgressState.Completed:
                {
                    m_checkClosing = false;
                    DialogResult = DialogResult.OK;
                    Close(); 
                } break;

                // Failed always shows the button as Close, even if the cancel button was hidden.
                // Without it the user would have no way to dismiss the error.
                case ProgressState.Failed:
                {
                    btnCancel.Text = CLOSE_TEXT;
                    btnCancel.Enabled = true;
                    btnCancel.Visible = true;
                    CancelButton = btnCancel;
                    Text = ErrorMessage;

                    // The current sub-step control is swapped for an error panel that fills the
                    // right side.
                    RemoveCurrentSubStepControl();
                    m_subStepControl = new AxProgressBarError(m_lastErrorHeader, m_lastErrorMessage);

                    AddCurrentSubStepControl(DockStyle.Fill);   
                } break;

                case ProgressState.NotStarted:
                {
                    Text = WorkingMessage;

                    btnCancel.Text = CANCEL_TEXT;
                    btnCancel.Visible = CancelButtonVisible;
                    CancelButton = CancelButtonVisible ? btnCancel : null;

                } break;

                case ProgressState.Running:
                {
                    Text = WorkingMessage;

                    btnCancel.Text = CANCEL_TEXT;
                    btnCancel.Visible = CancelButtonVisible;
                    CancelButton = CancelButtonVisible ? btnCancel : null;

                } break;

                // The job keeps running until it notices the cancel. The sub-step area shows a
                // canceling header in the meantime.
                case ProgressState.Canceling:
                {
                    Text = CancelingMessage;

                    RemoveCurrentSubStepControl();
                    m_subStepControl = new AxProgressBarImageHeader("Canceling current operation", true);

                    AddCurrentSubStepControl(DockStyle.Top);   
                } break;

                case ProgressState.Canceled:
                {
                
                    DialogResult = DialogResult.Cancel;
                    m_checkClosing = false;
                    Close();                    

                } break;
            }
        }

        /// <summary>
        /// Sets enabled for cancel button
        /// </summary>
        /// <param name="enabled">Enabled parameter of cancel button</param>
        public void SetCancelButton(bool enabled)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetCancelButton), new object[] { enabled });
            }
            else
            {
                btnCancel.Enabled = enabled;
            }
        }

        /// <summary>
        /// While m_checkClosing is true, every close request, including the title bar close box and
        /// Escape, is turned into a Cancel/Close button press and the close is refused. Only paths
        /// that clear m_checkClosing first (Completed, Failed, Canceled) let the form actually
        /// close.
        /// </summary>
        private void ProgressBarForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(m_checkClosing)
            {
                ButtonClosePressed();
                // The close is always refused here. When the press ends the dialog,
                // ButtonClosePressed has already closed the form from inside this call with
                // m_checkClosing cleared.
                e.Cancel = true;
            }
        }
       
        #endregion

    }
  

}
