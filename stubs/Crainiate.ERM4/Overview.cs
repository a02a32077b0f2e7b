// Stand-in for Crainiate ERM4's overview control: draws another diagram's elements at its own zoom and redraws
// whenever that diagram is painted.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Crainiate.ERM4.Navigation
{
    public class Overview : ScrollableControl
    {
        private Diagram m_diagram;
        private float m_zoom = 100;

        public Overview()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Diagram Diagram
        {
            get { return m_diagram; }
            set
            {
                if (m_diagram != null)
                    m_diagram.Paint -= Diagram_Paint;
                m_diagram = value;
                if (m_diagram != null)
                    m_diagram.Paint += Diagram_Paint;
                Invalidate();
            }
        }

        /// <summary>
        /// Zoom in percent.
        /// </summary>
        public float Zoom
        {
            get { return m_zoom; }
            set
            {
                m_zoom = value > 0 ? value : 1;
                Invalidate();
            }
        }

        public Size DiagramSize { get; set; }

        public Color WorkspaceColor { get; set; } = SystemColors.AppWorkspace;

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(WorkspaceColor);
            if (m_diagram != null)
            {
                float scale = m_zoom / 100;
                e.Graphics.ScaleTransform(scale, scale);
                e.Graphics.FillRectangle(Brushes.White, 0, 0, m_diagram.DiagramSize.Width, m_diagram.DiagramSize.Height);
                Render.DrawElements(e.Graphics, m_diagram.Font, m_diagram.Shapes.Values, m_diagram.Lines.Values);
                e.Graphics.ResetTransform();
            }
            base.OnPaint(e);
        }

        private void Diagram_Paint(object sender, PaintEventArgs e)
        {
            Invalidate();
        }
    }
}
