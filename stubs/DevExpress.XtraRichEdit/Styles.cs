// Stand-in for the DevExpress rich edit paragraph style and draft view: the style colours the text of the WinForms RichTextBox under the control.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class ParagraphStyle
    {
        private readonly RichTextBox m_box;

        internal ParagraphStyle(RichTextBox box)
        {
            m_box = box;
        }

        public Color ForeColor
        {
            get { return m_box.ForeColor; }
            set { m_box.ForeColor = value; }
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    public class DraftView
    {
        public bool AdjustColorsToSkins { get; set; }
    }
}
