// Stand-in for DevExpress.XtraRichEdit.API.Layout.Canvas: the graphics of the rich edit box a page painter draws on.
using System.Drawing;

namespace DevExpress.XtraRichEdit.API.Layout
{
    public class Canvas
    {
        private readonly Graphics m_graphics;

        public Canvas(Graphics graphics) { m_graphics = graphics; }

        public void DrawString(string text, Font font, RichEditBrush brush, Point location)
        {
            using (var solid = new SolidBrush(brush.Color))
                m_graphics.DrawString(text, font, solid, location);
        }
    }
}
