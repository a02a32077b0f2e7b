using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The documentation run's progress window: a step text, a bar over the whole run
    /// (each overall step spans 100 units) and the errors reported while it runs. Status is the run's step counter
    /// that the generators advance. The window is made only when shown: the command line's Word and PDF runs keep their
    /// progress here without one (a WinForms control needs a display under Mono).
    /// </summary>
    public class DocProgress
    {
        private Form m_window;
        private Label m_step;
        private ProgressBar m_bar;
        private ListBox m_errors;

        public StatusReporting Status { get; set; } = new StatusReporting();

        private void CreateWindow()
        {
            m_window = new Form { Text = Application.ProductName, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(460, 200) };
            m_step = new Label();
            m_bar = new ProgressBar();
            m_errors = new ListBox();
            m_step.SetBounds(12, 12, 436, 20);
            m_bar.SetBounds(12, 36, 436, 20);
            m_errors.SetBounds(12, 64, 436, 124);
            m_window.Controls.AddRange(new Control[] { m_step, m_bar, m_errors });
        }

        /// <summary>
        /// Documents the project while the window shows its progress; false when the run failed or was stopped.
        /// </summary>
        public static bool Show(DocProject project, IWin32Window owner)
        {
            var progress = new DocProgress();
            progress.CreateWindow();
            using (Form window = progress.m_window)
            {
                bool result = false;
                StatusReporting.Progress = progress;
                window.Shown += (sender, e) => ThreadPool.QueueUserWorkItem(state =>
                {
                    result = new DocCreator(project, progress.Status, CancellationToken.None).MakeHhp(window);
                    window.BeginInvoke(new MethodInvoker(window.Close));
                });
                window.ShowDialog(owner);
                StatusReporting.Progress = null;
                return result;
            }
        }

        public void StartStep(string stepInfo, int maximum, bool useWaitingControl)
        {
            if (m_window == null) return;
            m_step.Text = stepInfo;
            m_bar.Style = useWaitingControl ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            m_bar.Maximum = maximum;
            m_bar.Value = 0;
        }

        public void SetStepProgress(int value)
        {
            if (m_window == null) return;
            m_bar.Value = System.Math.Min(System.Math.Max(value, 0), m_bar.Maximum);
        }

        public void SetStepProgress(string text, int value)
        {
            if (m_window == null) return;
            m_step.Text = text;
            SetStepProgress(value);
        }

        public void FinishStep()
        {
            if (m_window == null) return;
            m_bar.Value = m_bar.Maximum;
        }

        public void ReportError(string errorHeader, string errorDetails)
        {
            if (m_window == null) return;
            m_errors.Items.Add(errorHeader + " " + errorDetails);
        }
    }
}
