// Stand-in for Crainiate ERM4's text label: the text drawn on a shape or beside a line.
using System.Drawing;

namespace Crainiate.ERM4
{
    public class TextLabel
    {
        public TextLabel()
        {
        }

        public TextLabel(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public bool Bold { get; set; }

        public Color Color { get; set; } = Color.Black;

        public float FontSize { get; set; } = 8.25F;

        public byte Opacity { get; set; } = 255;

        public PointF Offset { get; set; }

        /// <summary>
        /// Draws the text centred in the rectangle (moved by Offset).
        /// </summary>
        internal void Render(Graphics graphics, Font font, RectangleF rectangle, byte elementOpacity)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            float size = FontSize > 1 ? FontSize : 1;
            using (Font labelFont = new Font(font.FontFamily, size, Bold ? FontStyle.Bold : FontStyle.Regular))
            using (Brush brush = new SolidBrush(Element.WithOpacity(Color, (byte)(Opacity * elementOpacity / 255))))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                rectangle.Offset(Offset);
                graphics.DrawString(Text, labelFont, brush, rectangle, format);
            }
        }
    }
}
