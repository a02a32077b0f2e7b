// Stand-in for DevExpress.XtraRichEdit.RichEditBrush: the colour a page painter draws with.
using System.Drawing;

namespace DevExpress.XtraRichEdit
{
    public class RichEditBrush
    {
        public RichEditBrush(Color color) { Color = color; }

        public Color Color { get; }
    }
}
