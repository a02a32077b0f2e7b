// Stand-in for Crainiate ERM4's elements: the base of shapes, lines and ports, and the keyed element collection.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Crainiate.ERM4
{
    public enum UserInteraction
    {
        Integrated
    }

    public abstract class Element
    {
        private bool m_visible = true;
        private byte m_opacity = 255;

        /// <summary>
        /// The key the element was added under to a diagram's collection.
        /// </summary>
        public string Key { get; internal set; }

        public object Tag { get; set; }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public byte Opacity
        {
            get { return m_opacity; }
            set { m_opacity = value; }
        }

        public string Tooltip { get; set; }

        public Color BorderColor { get; set; } = Color.Black;

        public SmoothingMode SmoothingMode { get; set; } = SmoothingMode.AntiAlias;

        public bool AllowMove { get; set; } = true;

        public UserInteraction Interaction { get; set; }

        internal bool Selected { get; set; }

        /// <summary>
        /// The rectangle the element covers, in diagram units.
        /// </summary>
        internal abstract RectangleF Bounds { get; }

        internal abstract void Render(Graphics graphics, Font font);

        internal abstract bool Contains(PointF point);

        internal static Color WithOpacity(Color color, byte opacity)
        {
            return Color.FromArgb(color.A * opacity / 255, color);
        }
    }

    /// <summary>
    /// Elements by key.
    /// </summary>
    public class Elements : Hashtable
    {
        public override void Add(object key, object value)
        {
            base.Add(key, value);
            Element element = value as Element;
            if (element != null)
                element.Key = key as string;
        }
    }

    public class Runtime
    {
        public bool Delete { get; set; } = true;
    }

    /// <summary>
    /// The library's shared services: stencils and a graphics surface for measuring text.
    /// </summary>
    public class Component
    {
        private static Component s_instance;
        private readonly Hashtable m_stencils = new Hashtable();
        private readonly Bitmap m_surface = new Bitmap(1, 1);

        public static Component Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new Component();
                return s_instance;
            }
        }

        public object GetStencil(Type type)
        {
            lock (m_stencils)
            {
                object stencil = m_stencils[type];
                if (stencil == null)
                {
                    stencil = Activator.CreateInstance(type);
                    m_stencils[type] = stencil;
                }
                return stencil;
            }
        }

        public Graphics CreateGraphics()
        {
            return Graphics.FromImage(m_surface);
        }
    }
}
