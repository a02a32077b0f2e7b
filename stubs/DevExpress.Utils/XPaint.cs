// Stand-in for DevExpress utilities: the shared painter of focus frames (XPaint) that a program may swap for its own.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Paint
{
    public class XPaint
    {
        private static XPaint graphics = new XPaint();

        public static XPaint Graphics => graphics;

        public virtual bool CanDraw(Rectangle r) => r.Width > 0 && r.Height > 0;

        public virtual void DrawFocusRectangle(Graphics g, Rectangle r, Color foreColor, Color backColor)
        {
            if (CanDraw(r))
                ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
        }
    }
}
