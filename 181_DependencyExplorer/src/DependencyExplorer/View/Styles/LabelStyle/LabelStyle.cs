/*
 * Draws an edge's text label on the yWorks graph canvas, sizing it by measuring the text on a
 * throwaway GDI+ surface and colouring it by dependency type, theme and dim state. When built from
 * an edge decorator, the text is the name of that edge's dependency type. Paint calls SetColor
 * just before drawing, so the colour always follows the current theme and IsDimmed flag. SetColor
 * reads m_edge, so after the parameterless constructor Edge must be set before the label is
 * painted.
 */
using System.Drawing;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.UI;
using DependencyExplorer.View.Styles.EdgeStyle;
using yWorks.Geometry;
using yWorks.Graph;

namespace DependencyExplorer.View.Styles.LabelStyle
{
    using System;

    using yWorks.Controls;

    /// <summary>
    /// Creates the visualization of labels.
    /// </summary>
    [Serializable]
    public class LabelStyle : SelsaRen.Common.DependencyExplorer.Compatibility.SimpleAbstractLabelStyle
    {
        #region Members

        /// <summary>
        /// SetColor overwrites this on every paint, so a value assigned through Color lasts only
        /// until the next Paint call.
        /// </summary>
        private Color m_color;
        /// <summary>
        /// Supplies the dependency type that chooses the colour; it must be non-null whenever Paint
        /// runs.
        /// </summary>
        private EdgeStyleDecorator m_edge;
        private Font m_font;
        /// <summary>
        /// When true, SetColor picks the translucent variant of each colour.
        /// </summary>
        private bool m_isDimmed;
        /// <summary>
        /// Both measured and drawn from here; GetPreferredSize and Paint use this text, not the
        /// ILabel's own text.
        /// </summary>
        private string m_labelText;

        #endregion
        
        #region ctors

        public LabelStyle()
        {
            m_isDimmed = false;
            Font = new Font("Tahoma", 14);
        }

        /// <summary>
        /// The label text is the enum member name of the dependency type, e.g. Ownership for
        /// DependencyType.Ownership.
        /// </summary>
        public LabelStyle(EdgeStyleDecorator edgeStyle)
        {
            m_isDimmed = false;
            m_edge = edgeStyle;
            Font = new Font("Tahoma", 14);
            m_labelText = edgeStyle.Dependency.DependencyType.ToString();
        }
        #endregion

        #region Properties

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public EdgeStyleDecorator Edge
        {
          get { return m_edge; }
          set { m_edge = value; }
        }

        public Font Font
        {
            get { return m_font; }
            set { m_font = value; }
        }

        public bool IsDimmed
        {
            get { return m_isDimmed; }
            set { m_isDimmed = value; }
        }

        public string LabelText
        {
            get { return m_labelText; }
            set { m_labelText = value; }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Measures outside any paint call: a 1x1 bitmap provides a Graphics for GDI+
        /// MeasureString, and both are disposed before the size is returned. The result depends
        /// only on the string and font, not on the bitmap's size.
        /// </summary>
        public static System.Drawing.SizeF MeasureString(string s, Font font)
        {
            System.Drawing.SizeF result;
            using (var image = new System.Drawing.Bitmap(1, 1))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(image))
                {
                    result = graphics.MeasureString(s, font);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the size of the label.
        /// </summary>
        protected override SizeD GetPreferredSize(ILabel label)
        {
            // The preferred size is exactly the measured text box, so Paint's layout matches the
            // text whenever the graph honours this size.
            System.Drawing.SizeF size = MeasureString(m_labelText, Font);
            return new SizeD(size.Width, size.Height);
        }

        /// <summary>
        /// Paints the label.
        /// </summary>
        protected override void Paint(ILabel label, Graphics graphics,
                                      IRenderContext renderContext)
        {
            if (!UtilDrawGraph.DrawEnabled)
                return;

            SetColor();
            var layout = label.GetLayout();
            // A layout with negative width or height is skipped; this check comes after SetColor,
            // so the colour is still updated.
            if (layout.Width < 0 || layout.Height < 0) return;
            // Save previous transform
            var previous = graphics.Transform;
            // Apply the label layout transformation
            graphics.MultiplyTransform(GetTransform(renderContext, label.GetLayout(), true));
            // Draw the label text into the bounds of the label layout (local content rectangle)
            graphics.DrawString(m_labelText, Font, new SolidBrush(Color),
                                new RectangleF(0, 0, (float) layout.Width, (float) layout.Height));
            // Restore previous transform
            graphics.Transform = previous;
        }

        /// <summary>
        /// Chooses among six colour pairs. Non-dark themes and the dark theme each have one pair
        /// for Ownership, one shared by ForeignKeyCardinality, ColumnDefaultValue and
        /// ColumnCheckConstraint, and one for every other type. Each dimmed entry repeats its
        /// pair's RGB with an alpha of 65 in non-dark themes or 92 in the dark theme, so a dimmed
        /// label is drawn mostly transparent. For example, a dimmed Ownership label in the dark
        /// theme becomes FromArgb(92, 27, 133, 184).
        /// </summary>
        private void SetColor()
        {
            // Any theme other than Dark takes this first branch.
            if (AppSettings.Instance.SelectedTheme != Theme.Dark)
            {
                if (m_edge.Dependency.DependencyType == DependencyType.Ownership)
                {
                    if (!m_isDimmed)
                        Color = Color.FromArgb(80, 142, 253);
                    else
                        Color = Color.FromArgb(65, 80, 142, 253);
                }
                else
                    if (m_edge.Dependency.DependencyType == DependencyType.ForeignKeyCardinality ||
                        m_edge.Dependency.DependencyType == DependencyType.ColumnDefaultValue ||
                        m_edge.Dependency.DependencyType == DependencyType.ColumnCheckConstraint)
                    {
                        if (!m_isDimmed)
                            Color = Color.FromArgb(226, 110, 110);
                        else
                            Color = Color.FromArgb(65, 226, 110, 110);
                    }
                    else
                    {
                        if (!m_isDimmed)
                            Color = Color.FromArgb(128, 176, 96);
                        else
                            Color = Color.FromArgb(65, 128, 176, 96);
                    }
            }
            else
            {
                if (m_edge.Dependency.DependencyType == DependencyType.Ownership)
                {
                    if (!m_isDimmed)
                        Color = Color.FromArgb(27, 133, 184);
                    else
                        Color = Color.FromArgb(92, 27, 133, 184);
                }
                else if (m_edge.Dependency.DependencyType == DependencyType.ForeignKeyCardinality ||
                         m_edge.Dependency.DependencyType == DependencyType.ColumnDefaultValue ||
                         m_edge.Dependency.DependencyType == DependencyType.ColumnCheckConstraint)
                {
                    if (!m_isDimmed)
                        Color = Color.FromArgb(217, 150, 148);
                    else
                        Color = Color.FromArgb(92, 217, 150, 148);
                }
                else
                {
                    if (!m_isDimmed)
                        Color = Color.FromArgb(53, 98, 68);
                    else
                        Color = Color.FromArgb(92, 53, 98, 68);
                }
            }
        }

        #endregion
    }
}
