using System.Drawing;
using System.Windows.Forms;

using SelsaRen.Common.Metro;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Error panel of the progress bar form: the error header and its read-only details.
    /// </summary>
    public class AxProgressBarError : UserControl
    {
        private Label lblHeader;
        private TextBox txtMessage;

        public AxProgressBarError(string errorHeader, string errorMessage)
        {
            InitializeComponent();
            lblHeader.Text = errorHeader;
            txtMessage.Text = errorMessage;
        }

        public string ErrorHeader
        {
            get { return lblHeader.Text; }
        }

        public string ErrorMessage
        {
            get { return txtMessage.Text; }
        }

        private void InitializeComponent()
        {
            lblHeader = new Label();
            txtMessage = new TextBox();
            SuspendLayout();

            lblHeader.Dock = DockStyle.Top;
            lblHeader.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblHeader.ForeColor = Color.Firebrick;
            lblHeader.Height = 24;
            lblHeader.Name = "lblHeader";

            txtMessage.BackColor = Color.White;
            txtMessage.BorderStyle = BorderStyle.None;
            txtMessage.Dock = DockStyle.Fill;
            txtMessage.ForeColor = MetroColorScheme.Fore;
            txtMessage.Multiline = true;
            txtMessage.Name = "txtMessage";
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;

            BackColor = Color.White;
            Controls.Add(txtMessage);
            Controls.Add(lblHeader);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "AxProgressBarError";
            Padding = new Padding(3);
            Size = new Size(300, 120);
            ResumeLayout(false);
        }
    }
}
