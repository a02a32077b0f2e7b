// Stand-in for DevExpress.XtraWaitForm.ProgressPanel: a panel with a marquee bar, a caption and a description.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Panel
    {
        private readonly Label m_caption = new Label { AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label m_description = new Label { AutoSize = true };
        private readonly ProgressBar m_bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Width = 40, Height = 12 };

        public ProgressPanel()
        {
            Appearance = new AppearanceObject(this);
            Controls.Add(m_bar);
            Controls.Add(m_caption);
            Controls.Add(m_description);
            Caption = "Please Wait";
            Description = "Loading ...";
            Arrange();
        }

        public AppearanceObject Appearance { get; }
        public IStyleController StyleController { get; set; }
        public bool ShowToolTips { get; set; }
        public bool AutoHeight { get; set; }
        /// <summary>The size of the waiting animation (the marquee bar's width).</summary>
        public int RingAnimationDiameter { get { return m_bar.Width; } set { m_bar.Width = value; Arrange(); } }
        public bool AutoWidth { get; set; }
        public int BarAnimationElementThickness { get; set; }
        public int CaptionToDescriptionDistance { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        public new BorderStyles BorderStyle { get; set; }

        public string Caption { get { return m_caption.Text; } set { m_caption.Text = value; Arrange(); } }
        public string Description { get { return m_description.Text; } set { m_description.Text = value; Arrange(); } }
        public bool ShowCaption { get { return m_caption.Visible; } set { m_caption.Visible = value; Arrange(); } }
        public bool ShowDescription { get { return m_description.Visible; } set { m_description.Visible = value; Arrange(); } }

        private void Arrange()
        {
            m_bar.Location = new Point(4, 6);
            int left = m_bar.Right + 8;
            m_caption.Location = new Point(left, 2);
            m_description.Location = new Point(left, m_caption.Visible ? m_caption.Bottom + CaptionToDescriptionDistance : 2);
        }
    }
}
