using System.Drawing;
using System.Windows.Forms;

using SelsaRen.Common.Metro;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Sub-step panel of the progress bar form for work without a known length: the step text beside a
    /// running marquee bar, and a details line.
    /// </summary>
    public class AxProgressBarImageHeader : UserControl
    {
        private Label lblText;
        private ProgressBar pbWaiting;
        private Label lblDetails;

        public AxProgressBarImageHeader(string text, bool showWaitingImage)
        {
            InitializeComponent();
            lblText.Text = text;
            pbWaiting.Visible = showWaitingImage;
        }

        public string Details
        {
            get { return lblDetails.Text; }
        }

        public void UpdateDetails(string text)
        {
            lblDetails.Text = text;
        }

        public void IncrementStepAutoDetails(int progress)
        {
            UpdateDetails(progress + "%");
        }

        private void InitializeComponent()
        {
            lblText = new Label();
            pbWaiting = new ProgressBar();
            lblDetails = new Label();
            SuspendLayout();

            lblText.Dock = DockStyle.Top;
            lblText.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblText.ForeColor = MetroColorScheme.Fore;
            lblText.Height = 22;
            lblText.Name = "lblText";

            pbWaiting.Dock = DockStyle.Top;
            pbWaiting.Height = 10;
            pbWaiting.MarqueeAnimationSpeed = 30;
            pbWaiting.Name = "pbWaiting";
            pbWaiting.Style = ProgressBarStyle.Marquee;

            lblDetails.Dock = DockStyle.Top;
            lblDetails.ForeColor = MetroColorScheme.DisabledFore;
            lblDetails.Height = 22;
            lblDetails.Name = "lblDetails";

            BackColor = Color.White;
            Controls.Add(lblDetails);
            Controls.Add(pbWaiting);
            Controls.Add(lblText);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "AxProgressBarImageHeader";
            Padding = new Padding(3);
            Size = new Size(300, 60);
            ResumeLayout(false);
        }
    }
}
