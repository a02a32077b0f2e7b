/*
 * Shows the progress of a long job inside a form: StartProcessing binds an IProgressInfo, takes
 * its step names and runs its StartWork on a BackgroundWorker thread. The job reports back through
 * StartStep, SetProgress and ReportError, which marshal to the UI thread with Invoke to update the
 * caption, the "Step n of m" text and the bar. The m_failed flag is shared between threads under
 * m_stepsGuardObject. Once an error, Stop or a false StartWork result sets it, step and bar
 * updates are skipped. Finish then raises OnFinish with the outcome, turns off taskbar progress
 * and can hide the control.
 */
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    public partial class InlineProgress: XtraUserControl, IProgressUpdate
    {
        #region Declarations

        /// <summary>
        /// Set by ReportError, Stop or a false StartWork result, and cleared again only when
        /// processing starts. It blocks caption and bar updates, and Finish passes its inverse to
        /// OnFinish.
        /// </summary>
        private bool m_failed;
        private int m_progress;
        /// <summary>
        /// Starts at -1 so the first StartStep moves it to index 0.
        /// </summary>
        private int m_stepIndex = -1;
        private List<string> m_progressStepNames;
        /// <summary>
        /// Throttles bar refreshes in SetProgress and is reset at each new step.
        /// </summary>
        private UiUpdateLimiter m_updateLimiter;
        private object m_stepsGuardObject = new object();
        /// <summary>
        /// When false, Finish hides the control after the work ends.
        /// </summary>
        private bool m_keepVisible = true;

        public event Action<bool> OnFinish;
        public event Action OnProgressUpdate;

        #endregion

        #region Constructors
        public InlineProgress()
        {
            InitializeComponent();
            SetIcons();
            m_updateLimiter = new UiUpdateLimiter();

            CancelButtonVisible = true;
        }
        #endregion

        #region Properties
        internal bool CancelButtonVisible { get; private set; }
        public IProgressInfo ProgressInfo { get; private set; }
        #endregion

        #region Interface implementation

        /// <summary>
        /// Disables Stop as well, so the user cannot cancel an already failed run. The warning box,
        /// owned by Parent, appears only for a non-empty message.
        /// </summary>
        public void ReportError(string errorMessage = null)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(ReportError), errorMessage);
            }
            else
            {
                lock (m_stepsGuardObject)
                {
                    m_failed = true;
                    btnStop.Enabled = false;

                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        MetroMessage.Warning(Parent, errorMessage, MessageBoxButtons.OK);
                    }
                }
            }   
        }

        /// <summary>
        /// A negative value, the default, counts one more item; any other value sets the count
        /// directly. Example: after StartStep(10), three calls to SetProgress() give 3.
        /// SetProgress(15) stores 15, but the bar is clamped to 10. The counter changes on the
        /// caller's thread; only the bar refresh is marshalled.
        /// </summary>
        public void SetProgress(int progress = -1)
        {
            if (progress < 0)
            {
                m_progress++;
            }
            else
            {
                m_progress = progress;
            }

            if (m_updateLimiter.UpdateNeeded())
            {
                UpdateProgressBar();
            }
        }

        /// <summary>
        /// The index advances even after a failure, but the caption, the bar range and
        /// OnProgressUpdate change only while the run has not failed. A maxSteps of 0 hides the bar
        /// for this step.
        /// </summary>
        public void StartStep(int maxSteps = 0)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(StartStep), maxSteps);
            }
            else
            {
                m_updateLimiter.Reset();

                lock (m_stepsGuardObject)
                {
                    m_stepIndex++;

                    if (m_failed == false)
                    {
                        UpdateMessage();
                        InitializeSubStep(maxSteps);

                        OnProgressUpdate?.Invoke();
                    }
                }    
            }
        }

        #endregion

        #region Methods

        /// <param name="keepVisible">False hides the progress when the work has finished.</param>
        public void StartProcessing(IProgressInfo progressInfo, bool cancelButtonVisible = true, bool keepVisible = true)
        {
            // Initialize must run first, because it sets ProgressInfo and loads the step names
            // checked below.
            Initialize(progressInfo, cancelButtonVisible);
            m_keepVisible = keepVisible;

            m_failed = false;

            // Without step names no worker starts, so OnFinish is never raised for this call.
            if (m_progressStepNames != null)
            {
                // Before the first StartStep the index is -1, so the caption shows the first name.
                // With 3 names the description reads "Step 0 of 3".
                UpdateMessage();
                // Focusing Stop lets Escape cancel through btnStop_KeyUp.
                SetFocusOnStart();

                SetShowTaskBarProgress(true);

                var worker = new BackgroundWorker();
                worker.DoWork += ExecuteShowHandler;
                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Only the first call takes effect. It marks the run failed, so later updates are ignored
        /// and OnFinish reports false. It then asks ProgressInfo to cancel; Finish follows only
        /// when StartWork returns.
        /// </summary>
        internal void Stop()
        {
            lock (m_stepsGuardObject)
            {
                if (!m_failed)
                {
                    m_failed = true;

                    SetCancelingMessage();
                    // Execute cancel handler
                    ExecuteCancelHandler();
                }
            }
        }

        #endregion

        #region Control envents

        private void btnStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void btnStop_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Stop();
            }
        }

        #endregion

        #region Helper methods

        private void ExecuteCancelHandler()
        {
            if (ProgressInfo != null)
            {
                ProgressInfo.CancelWork();
            }
        }

        /// <summary>
        /// Runs on the worker thread. An exception from StartWork goes to ReportError, which
        /// records the failure and shows its message. Finish runs in every case, and its own
        /// exceptions are swallowed so they do not escape the worker.
        /// </summary>
        private void ExecuteShowHandler(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (ProgressInfo != null)
                {
                    // A false return from StartWork counts as failure, so OnFinish reports false;
                    // this write is made under the lock and never clears an earlier failure.
                    if (!ProgressInfo.StartWork())
                    {
                        lock (m_stepsGuardObject)
                        {
                            m_failed = true;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                ReportError(x.Message);
            }

            try
            {
                Finish();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Marshals to the UI thread, so OnFinish handlers run there.
        /// </summary>
        private void Finish()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Finish));
            }
            else
            {
                OnFinish?.Invoke(!m_failed);
                SetShowTaskBarProgress(false);
                if (!m_keepVisible)
                    Visible = false;
            }
        }

        private void Initialize(IProgressInfo progressInfo, bool cancelButtonVisible = true)
        {
            progressInfo.ProgressUpdate = this;

            // Reset counters
            m_failed = false;
            m_stepIndex = -1;

            CancelButtonVisible = cancelButtonVisible;

            lcStop.Visibility = CancelButtonVisible ? LayoutVisibility.Always : LayoutVisibility.Never;

            btnStop.Enabled = true;

            ProgressInfo = progressInfo;

            if (ProgressInfo != null)
            {
                m_progressStepNames = ProgressInfo.InitializeSteps();
            }
        }

        /// <summary>
        /// Sets the bar range to the step's item count and resets the bar and counter to 0. A count
        /// of 0 or less hides the bar row.
        /// </summary>
        private void InitializeSubStep(int stepsCount)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(InitializeSubStep), stepsCount);
            }
            else
            {
                pgProgressBar.Properties.Maximum = stepsCount;
                pgProgressBar.Position = 0;
                m_progress = 0;
                if (stepsCount > 0)
                {
                    layoutProgressBar.Visibility = LayoutVisibility.Always;
                }
                else
                {
                    layoutProgressBar.Visibility = LayoutVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Called from Stop while the lock is held. It also disables Stop so the user cannot press
        /// it again.
        /// </summary>
        private void SetCancelingMessage()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(SetCancelingMessage));
            }
            else
            {
                progressPanel.Caption = "Canceling current operation";
                progressPanel.ShowDescription = true;
                progressPanel.Description = "Please wait...";
                btnStop.Enabled = false;
            }
        }

        private void SetFocusOnStart()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(SetFocusOnStart));
            }
            else
            {
                btnStop.Focus();
            }
        }

        private void SetIcons()
        {
            btnStop.ImageOptions.Image = SelsaRen.Common.UI.Icons.Stop.Button();
        }

        private void SetShowTaskBarProgress(bool showTaskBarProgress)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetShowTaskBarProgress), showTaskBarProgress);
            }
            else
            {
                pgProgressBar.ShowProgressInTaskBar = showTaskBarProgress;
            }
        }

        private void UpdateMessage()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateMessage));
            }
            else
            {
                // Leaves the caption unchanged after a failure, without names, or once the index
                // passes the last name. Example: with 3 names, a fourth StartStep gives index 3,
                // and 3 <= 3 returns early.
                if (m_failed || m_progressStepNames == null || m_progressStepNames.Count <= m_stepIndex)
                {
                    return;
                }

                int index = m_stepIndex;
                if (index < 0)
                {
                    index = 0;
                }
                progressPanel.Caption = m_progressStepNames[index];

                // The step count line is shown only when there is more than one step.
                progressPanel.ShowDescription = m_progressStepNames.Count > 1;
                progressPanel.Description = string.Format("Step {0} of {1}", this.m_stepIndex + 1, this.m_progressStepNames.Count);
            }
        }

        private void UpdateProgressBar()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateProgressBar));
            }
            else
            {
                lock (m_stepsGuardObject)
                {
                    if (m_failed == true)
                    {
                        return;
                    }

                    // Clamped so a count above the step's maximum fills the bar without going past
                    // it.
                    pgProgressBar.Position = Math.Min(m_progress, pgProgressBar.Properties.Maximum);
                    if (OnProgressUpdate != null)
                    {
                        OnProgressUpdate();
                    }
                }
            }
        }

        #endregion
    }
}
