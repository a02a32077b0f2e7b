// Stand-in for DevExpress.XtraRichEdit.API.Layout.LayoutPage: the page's bounds (the box's client area).
using System.Drawing;

namespace DevExpress.XtraRichEdit.API.Layout
{
    public class LayoutPage
    {
        public LayoutPage(Rectangle bounds) { Bounds = bounds; }

        public Rectangle Bounds { get; }
    }
}
