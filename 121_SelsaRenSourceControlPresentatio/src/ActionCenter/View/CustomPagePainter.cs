/*
 * Paints a gray commit-comment placeholder at each page's top-left while the rich edit control is
 * empty and unfocused.
 */
using System.Drawing;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Layout;
using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public class CustomPagePainter : PagePainter
    {
        RichEditControl m_control;
        public CustomPagePainter(RichEditControl control)
        {
            m_control = control;
        }

        public override void DrawPage(LayoutPage page)
        {
            // Drawn before the base page content; it vanishes on the next repaint after focus or
            // typing.
            if (m_control.Document.IsEmpty && !m_control.Focused)
                Canvas.DrawString(GUIStrings.COMMIT_COMMENT, new Font("Calibri", 11), new DevExpress.XtraRichEdit.RichEditBrush(Color.Gray), page.Bounds.Location);
            base.DrawPage(page);
        }
    }
}
