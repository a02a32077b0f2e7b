using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Forms
{
    /// <summary>
    /// The wait form the main and reports windows show while they load: the application's
    /// title (set once at start), a caption and a description.
    /// </summary>
    public class SplashScreen : DevExpress.XtraWaitForm.WaitForm
    {
        private readonly Label m_title = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font(Control.DefaultFont.FontFamily, 12f), TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_caption = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_description = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.TopCenter };

        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ClientSize = new Size(320, 100);
            Controls.Add(m_description);
            Controls.Add(m_caption);
            Controls.Add(m_title);
            m_title.Text = Title;
        }

        public static string Title { get; set; }

        public override void SetCaption(string caption)
        {
            m_caption.Text = caption;
        }

        public override void SetDescription(string description)
        {
            m_description.Text = description;
        }
    }
}
