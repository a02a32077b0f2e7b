// Stand-in for the DevExpress graphics cache a painter draws through: fills go straight to the Graphics.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : System.IDisposable
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }

        public PaintHelper Paint { get; } = new PaintHelper();

        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            Graphics.DrawString(text, font, brush, bounds, format);
        }

        public void Dispose() { }
    }

    public class PaintHelper
    {
        public void FillRectangle(Graphics graphics, Brush brush, Rectangle rectangle)
        {
            graphics.FillRectangle(brush, rectangle);
        }
    }
}
