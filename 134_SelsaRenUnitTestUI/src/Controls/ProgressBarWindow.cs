using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Controls.Presenters;
using SelsaRen.UnitTest.UI.Interfaces;

namespace SelsaRen.UnitTest.UI.Controls
{
    /// <summary>
    /// The run's progress bar tool window: its presenter counts the finished and failed tests
    /// </summary>
    public class ProgressBarWindow : UserControl, IProgressView
    {
        private readonly ProgressBar m_progress = new ProgressBar { Dock = DockStyle.Fill };
        private readonly Label m_lblProgress = new Label { Dock = DockStyle.Top, Height = 18 };
        private readonly ProgressBarPresenter m_presenter;

        public ProgressBarWindow()
        {
            m_presenter = new ProgressBarPresenter(this);
            Controls.Add(m_progress);
            Controls.Add(m_lblProgress);
            Size = new Size(400, 40);
        }

        /// <summary>
        /// The window's presenter, as the listener of the run's progress
        /// </summary>
        public IProgressListener Listener
        {
            get { return m_presenter; }
        }

        public void ResetProgress(string mainObjectName, int total, ObjectType type)
        {
            OnUI(() =>
            {
                m_progress.Maximum = Math.Max(total, 1);
                m_progress.Value = 0;
                m_progress.ForeColor = SystemColors.Highlight;
                m_lblProgress.Text = string.Format("Running {0} ({1} test(s))", mainObjectName, total);
            });
        }

        public void ShowProgressState(State state)
        {
            OnUI(() => m_progress.ForeColor = state == State.Failure ? Color.Red : SystemColors.Highlight);
        }

        public void ShowProgress(int done, int total, int failed)
        {
            OnUI(() =>
            {
                m_progress.Maximum = Math.Max(total, 1);
                m_progress.Value = Math.Min(done, m_progress.Maximum);
                m_lblProgress.Text = string.Format("{0} of {1} test(s) run, {2} failed", done, total, failed);
            });
        }

        private void OnUI(Action action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }
    }
}
