using System;
using System.Drawing;
using System.Windows.Forms;

using SelsaRen.Common.Metro;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Sub-step panel of the progress bar form: the step text, a progress bar (0 to 100) and a details line.
    /// </summary>
    public class AxProgressBarIncrementing : UserControl
    {
        private Label lblText;
        private ProgressBar progressBar;
        private Label lblDetails;

        private int m_stepsCount;
        private int m_stepsDone;

        public AxProgressBarIncrementing(string text, int stepsCount)
        {
            InitializeComponent();
            lblText.Text = text;
            m_stepsCount = Math.Max(1, stepsCount);
        }

        public int Progress
        {
            get { return progressBar.Value; }
        }

        public string Details
        {
            get { return lblDetails.Text; }
        }

        /// <summary>
        /// Moves the bar one step of the count given at construction.
        /// </summary>
        public void IncrementStep()
        {
            m_stepsDone = Math.Min(m_stepsDone + 1, m_stepsCount);
            progressBar.Value = m_stepsDone * 100 / m_stepsCount;
        }

        /// <summary>
        /// Sets the bar to the given percentage (0 to 100).
        /// </summary>
        public void IncrementStep(int progress)
        {
            progressBar.Value = Math.Max(0, Math.Min(100, progress));
        }

        public void IncrementStepAutoDetails(int progress)
        {
            IncrementStep(progress);
            UpdateDetails(progressBar.Value + "%");
        }

        public void UpdateDetails(string text)
        {
            lblDetails.Text = text;
        }

        private void InitializeComponent()
        {
            lblText = new Label();
            progressBar = new ProgressBar();
            lblDetails = new Label();
            SuspendLayout();

            lblText.Dock = DockStyle.Top;
            lblText.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblText.ForeColor = MetroColorScheme.Fore;
            lblText.Height = 22;
            lblText.Name = "lblText";

            progressBar.Dock = DockStyle.Top;
            progressBar.Height = 18;
            progressBar.Maximum = 100;
            progressBar.Name = "progressBar";

            lblDetails.Dock = DockStyle.Top;
            lblDetails.ForeColor = MetroColorScheme.DisabledFore;
            lblDetails.Height = 22;
            lblDetails.Name = "lblDetails";

            BackColor = Color.White;
            Controls.Add(lblDetails);
            Controls.Add(progressBar);
            Controls.Add(lblText);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "AxProgressBarIncrementing";
            Padding = new Padding(3);
            Size = new Size(300, 70);
            ResumeLayout(false);
        }
    }
}
