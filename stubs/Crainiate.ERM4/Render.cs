// Stand-in for Crainiate ERM4's renderers: draw a list of elements (lines under shapes) over a rectangle of the diagram
// into a bitmap; the design and paged renderers hold the grid and page settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Crainiate.ERM4
{
    public class RenderList : List<Element>
    {
        /// <summary>
        /// Puts lines before shapes, so that shapes are drawn over them.
        /// </summary>
        public new void Sort()
        {
            List<Element> sorted = new List<Element>();
            sorted.AddRange(FindAll(e => !(e is Shape)));
            sorted.AddRange(FindAll(e => e is Shape));
            Clear();
            AddRange(sorted);
        }

        /// <summary>
        /// The rectangle that holds every visible element.
        /// </summary>
        public RectangleF GetBounds()
        {
            RectangleF bounds = RectangleF.Empty;
            bool first = true;
            foreach (Element element in this)
            {
                if (!element.Visible)
                    continue;
                bounds = first ? element.Bounds : RectangleF.Union(bounds, element.Bounds);
                first = false;
            }
            return bounds;
        }
    }

    public class Render
    {
        private readonly Diagram m_diagram;

        internal Render(Diagram diagram)
        {
            m_diagram = diagram;
        }

        public bool DrawGrid { get; set; } = true;

        public bool Paged { get; set; }

        public float Zoom { get; set; } = 100;

        /// <summary>
        /// The elements to render; all the diagram's when null.
        /// </summary>
        public RenderList Elements { get; set; }

        public Rectangle RenderRectangle { get; set; }

        public Bitmap Bitmap { get; private set; }

        /// <summary>
        /// Renders the rectangle of the diagram, at Zoom, into Bitmap (with the design grid when it is on).
        /// </summary>
        public void RenderDiagram(Rectangle rectangle)
        {
            RenderRectangle = rectangle;
            float scale = Zoom / 100;
            Bitmap = new Bitmap(Math.Max(1, (int)(rectangle.Width * scale)), Math.Max(1, (int)(rectangle.Height * scale)));
            using (Graphics graphics = Graphics.FromImage(Bitmap))
            {
                graphics.Clear(Color.White);
                graphics.ScaleTransform(scale, scale);
                graphics.TranslateTransform(-rectangle.X, -rectangle.Y);
                if (m_diagram.RenderDesign.DrawGrid)
                    DrawGridLines(graphics, m_diagram.GridColor, m_diagram.GridSize, m_diagram.DiagramSize);
                if (Elements != null)
                {
                    RenderList list = new RenderList();
                    list.AddRange(Elements);
                    list.Sort();
                    foreach (Element element in list)
                    {
                        if (element.Visible)
                            element.Render(graphics, m_diagram.Font);
                    }
                }
                else
                {
                    DrawElements(graphics, m_diagram.Font, m_diagram.Shapes.Values, m_diagram.Lines.Values);
                }
            }
        }

        internal static void DrawElements(Graphics graphics, Font font, ICollection shapes, ICollection lines)
        {
            foreach (Element line in lines)
            {
                if (line.Visible)
                    line.Render(graphics, font);
            }
            foreach (Element shape in shapes)
            {
                if (shape.Visible)
                    shape.Render(graphics, font);
            }
        }

        internal static void DrawGridLines(Graphics graphics, Color color, Size grid, Size size)
        {
            if (grid.Width <= 0 || grid.Height <= 0)
                return;
            using (Pen pen = new Pen(color))
            {
                for (int x = grid.Width; x < size.Width; x += grid.Width)
                    graphics.DrawLine(pen, x, 0, x, size.Height);
                for (int y = grid.Height; y < size.Height; y += grid.Height)
                    graphics.DrawLine(pen, 0, y, size.Width, y);
            }
        }
    }
}
