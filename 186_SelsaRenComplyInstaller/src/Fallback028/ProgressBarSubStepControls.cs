// The sub-step panels of 028's ProgressBarForm, which exist nowhere (linked here until 028 is in the UI library).
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// A sub step with a known number of increments: its text, a progress bar and a details line.
    /// </summary>
    public class AxProgressBarIncrementing : UserControl
    {
        private readonly Label m_lblText = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly ProgressBar m_progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 20 };
        private readonly Label m_lblDetails = new Label { Dock = DockStyle.Top, Height = 20 };

        public AxProgressBarIncrementing(string text, int stepsCount)
        {
            m_progressBar.Maximum = stepsCount;
            m_lblText.Text = text;
            Controls.Add(m_lblDetails);
            Controls.Add(m_progressBar);
            Controls.Add(m_lblText);
        }

        /// <summary>
        /// One increment more, up to the number of steps.
        /// </summary>
        public void IncrementStep()
        {
            if (m_progressBar.Value < m_progressBar.Maximum)
                m_progressBar.Value++;
        }

        /// <summary>
        /// Sets the number of increments done.
        /// </summary>
        public void IncrementStep(int progress)
        {
            m_progressBar.Value = System.Math.Max(0, System.Math.Min(progress, m_progressBar.Maximum));
        }

        /// <summary>
        /// Sets the number of increments done, and shows it as the details.
        /// </summary>
        public void IncrementStepAutoDetails(int progress)
        {
            IncrementStep(progress);
            UpdateDetails(string.Format("{0} of {1}", m_progressBar.Value, m_progressBar.Maximum));
        }

        public void UpdateDetails(string text)
        {
            m_lblDetails.Text = text;
        }
    }

    /// <summary>
    /// A sub step of unknown length: its text under a moving (marquee) bar, and a details line.
    /// </summary>
    public class AxProgressBarImageHeader : UserControl
    {
        private readonly Label m_lblText = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly ProgressBar m_marquee = new ProgressBar { Dock = DockStyle.Top, Height = 10, Style = ProgressBarStyle.Marquee };
        private readonly Label m_lblDetails = new Label { Dock = DockStyle.Top, Height = 20 };

        public AxProgressBarImageHeader(string text, bool showWaiting)
        {
            m_lblText.Text = text;
            m_marquee.Visible = showWaiting;
            Height = 60;
            Controls.Add(m_lblDetails);
            Controls.Add(m_marquee);
            Controls.Add(m_lblText);
        }

        public void UpdateDetails(string text)
        {
            m_lblDetails.Text = text;
        }

        /// <summary>
        /// Shows the progress as the details.
        /// </summary>
        public void IncrementStepAutoDetails(int progress)
        {
            UpdateDetails(progress + " %");
        }
    }

    /// <summary>
    /// The error panel: a header and the error message.
    /// </summary>
    public class AxProgressBarError : UserControl
    {
        public AxProgressBarError(string header, string message)
        {
            var lblMessage = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = message };
            var lblHeader = new Label { Dock = DockStyle.Top, Height = 24, Text = header, ForeColor = Color.DarkRed };
            Controls.Add(lblMessage);
            Controls.Add(lblHeader);
        }
    }
}
