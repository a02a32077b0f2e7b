// Stand-in for Crainiate ERM4's print document: prints the diagram on one page, scaled to fit or at Scale percent.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Crainiate.ERM4.Printing
{
    public enum BorderStyle
    {
        None
    }

    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
        private readonly Diagram m_diagram;

        public PrintDocument(Diagram diagram)
        {
            m_diagram = diagram;
        }

        public bool ScaleToFit { get; set; } = true;

        /// <summary>
        /// Scale in percent when not scaled to fit.
        /// </summary>
        public float Scale { get; set; } = 100;

        public BorderStyle BorderStyle { get; set; }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            float zoom = m_diagram.Zoom;
            Bitmap image;
            m_diagram.Zoom = 100;
            try
            {
                image = m_diagram.RenderWhole();
            }
            finally
            {
                m_diagram.Zoom = zoom;
            }
            using (image)
            {
                Rectangle area = e.MarginBounds;
                float scale = ScaleToFit ? Math.Min(1F, (float)area.Width / image.Width) : Scale / 100;
                RectangleF target = new RectangleF(area.X, area.Y, image.Width * scale, image.Height * scale);
                e.Graphics.DrawImage(image, target);
            }
            e.HasMorePages = false;
        }
    }
}
