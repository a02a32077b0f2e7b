/*
 * Replaces the painter's focus rectangle with a dotted one-pixel outline in the foreground color,
 * shifted left of the given bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Paint;

namespace DependencyExplorer.View.Styles.TreeListStyle
{
    public class TreeListStyle : XPaint
    {
        public override void DrawFocusRectangle(Graphics g, Rectangle r, Color foreColor, Color backColor)
        {
            if (!base.CanDraw(r))
                return;
            Pen pen = new Pen(foreColor, 1.0f);
            pen.DashStyle = DashStyle.Dot;
            // For r at (40,10) sized 100x20, this draws at (22,10) sized 98x17.
            g.DrawRectangle(pen, r.Left - 18, r.Top, r.Width - 2, r.Height - 3);
        }
    }
}
