using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Heading of a group of options: an optional image, the title in bold and a line under it.
    /// TopSpacing and BottomSpacing add a gap above and below.
    /// </summary>
    public class GroupTitle : DevExpress.XtraEditors.XtraUserControl
    {
        private const int Spacing = 8;

        private readonly PictureBox m_picture;
        private readonly Label m_title;
        private readonly Label m_line;
        private bool m_topSpacing;
        private bool m_bottomSpacing;

        public GroupTitle()
        {
            m_picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Visible = false };
            m_title = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            m_line = new Label { AutoSize = false, Height = 1, BorderStyle = BorderStyle.Fixed3D };
            Controls.Add(m_picture);
            Controls.Add(m_title);
            Controls.Add(m_line);
            AutoSize = true;
            ArrangeControls();
        }

        [DefaultValue("")]
        public string Title
        {
            get { return m_title.Text; }
            set
            {
                m_title.Text = value;
                ArrangeControls();
            }
        }

        public Image Image
        {
            get { return m_picture.Image; }
            set
            {
                m_picture.Image = value;
                m_picture.Visible = value != null;
                ArrangeControls();
            }
        }

        public bool TopSpacing
        {
            get { return m_topSpacing; }
            set
            {
                m_topSpacing = value;
                ArrangeControls();
            }
        }

        public bool BottomSpacing
        {
            get { return m_bottomSpacing; }
            set
            {
                m_bottomSpacing = value;
                ArrangeControls();
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            m_line.Width = ClientSize.Width;
        }

        private void ArrangeControls()
        {
            int top = m_topSpacing ? Spacing : 0;
            int left = 0;
            if (m_picture.Visible)
            {
                m_picture.Location = new Point(0, top);
                left = m_picture.Width + 4;
            }
            int rowHeight = System.Math.Max(m_picture.Visible ? m_picture.Height : 0, m_title.PreferredHeight);
            m_title.Location = new Point(left, top + (rowHeight - m_title.PreferredHeight) / 2);
            m_line.Location = new Point(0, top + rowHeight + 2);
            m_line.Width = ClientSize.Width;
            Padding = new Padding(0, 0, 0, m_bottomSpacing ? Spacing : 0);
        }
    }
}
