/*
 * Paints one graph node as an ellipse, filled and outlined from the node style's brushes and pens,
 * and centers its header text in the upper half of the node. The titles come from the node's
 * object on the first paint and are cached with their measured sizes; the sizes are measured again
 * when the settings say schema inclusion has changed. With schema titles enabled, the schema title
 * is drawn first and the title follows it, the two together centered across the header.
 */
using System;
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.UI.Classes;
using DependencyExplorer.View.Styles.NodeExtensions;
using yWorks.Annotations;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Draws a graph node as an ellipse with its header title.
    /// </summary>
    [Serializable]
    public class DrawElpise : IDrawNodeStyleObject
    {
        /// <summary>
        /// Represents the allignment format of the drawed text inside the node
        /// </summary>
        protected StringFormat m_format;

        /// <summary>
        /// Cached schema title and text sizes, reused on every later paint instead of being
        /// measured each time.
        /// </summary>
        private string m_SchemaTitle;
        private SizeF m_sizeOfSchemaTitle;
        private SizeF m_sizeOfTitle;
        /// <summary>
        /// Represents the current graph's NodeStyle
        /// </summary>
        protected NodeStyle m_style;

        /// <summary>
        /// Null before the first paint; the null check in Paint uses it to run the title lookup
        /// exactly once.
        /// </summary>
        private string m_title;

        /// <summary>
        /// Creates the drawing procedures
        /// </summary>
        public DrawElpise()
        {
            m_format = new StringFormat();
            m_format.Alignment = StringAlignment.Center;
            m_format.LineAlignment = StringAlignment.Center;
        }

        /// <summary>
        /// Represents the main drawing method
        /// </summary>
        /// <param name="node">Represents the current node</param>
        /// <param name="graphics">Represents the graph</param>
        /// <param name="renderContext">Represents the current renderContext</param>
        public virtual void Paint([NotNull] INode node, [NotNull] Graphics graphics,
            [NotNull] IRenderContext renderContext)
        {
            bool includeSchemaTitle = AppSettings.Instance.OptionsSettings.HeaderIncludeSchema;
            // Taken from the node on each call, so dimming, selection and colors reflect the
            // style's state at paint time.
            m_style = node.Style as NodeStyle;
            if (m_title == null)
            {
                m_style = node.Style as NodeStyle;
                m_SchemaTitle = UtilNames.GetSchemaTitle(m_style.Object);
                m_title = UtilNames.GetTitle(m_style.Object);
                CalculateTextSize(includeSchemaTitle, graphics);
            }
            // Remeasures the cached strings so the header matches the setting that just changed.
            if (AppSettings.Instance.IsSchemaIncludedChanged)
                CalculateTextSize(includeSchemaTitle, graphics);
            // The dimmed branch uses the dimmed brush and pen only, so selection is not shown on
            // dimmed nodes.
            if (!m_style.Dimmed)
            {
                graphics.FillPath(m_style.Colors.BrushBackground, m_style.DrawElipse(node));
                if (m_style.Selected)
                {
                    Pen selectedPen = m_style.Colors.PenSelectedNode;
                    graphics.DrawPath(selectedPen, m_style.DrawElipse(node));
                }
                else
                {
                    graphics.DrawPath(m_style.Colors.PenEdge, m_style.DrawElipse(node));
                }
            }
            else
            {
                graphics.FillPath(m_style.Colors.DimmedBrushBackground, m_style.DrawElipse(node));
                graphics.DrawPath(m_style.Colors.DimmedPenEdge, m_style.DrawElipse(node));
            }

            var rectHeader = node.Layout.ToRectD();
            // Left inset of 3 scaled units for a bold title font, 12 for a non-bold one.
            var x = HighDpi.GetSize(3, 3).Width;
            if (!m_style.Colors.FontTitle.Bold)
                x = HighDpi.GetSize(12, 12).Width;
            // Header box: node width, half the node height, placed 12 scaled units below the
            // node's top.
            var rHeader =
                new RectD(rectHeader.X + x, rectHeader.Y + HighDpi.GetSize(12, 12).Width,
                    rectHeader.Width, rectHeader.Height / 2);
            // Offset that centers the title by itself, e.g. (200 - 80) / 2 = 60.
            double startPoint = (rHeader.Width - m_sizeOfTitle.Width) / 2;
            int fontBoldWidth = HighDpi.GetSize(6, 6).Width;
            if (m_style.Colors.FontSchemaTitle.Bold)
                fontBoldWidth = HighDpi.GetSize(1, 1).Width;
            // Shifting left by half the schema width keeps the pair centered; after the schema
            // title is drawn, the offset moves past it so the title follows on its right.
            if (includeSchemaTitle)
            {
                startPoint -= (m_sizeOfSchemaTitle.Width) / 2f;
                var SchemaRect = new RectD(rHeader.X + startPoint, rHeader.Y,
                    m_sizeOfSchemaTitle.Width + HighDpi.GetSize(1, 1).Width, rHeader.Height);
                DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_SchemaTitle,
                    m_style.Colors.FontSchemaTitle, SchemaRect.ToRectangleF());
                startPoint += m_sizeOfSchemaTitle.Width;
            }
            // Title box starts at the running offset less 6 scaled units, or 1 when the schema
            // font is bold, and is one unit wider than the title text.
            var rTitle =
                new RectD(rHeader.X + startPoint - fontBoldWidth, rHeader.Y,
                    m_sizeOfTitle.Width + HighDpi.GetSize(1, 1).Width,
                    rHeader.Height);
            DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_title,
                m_style.Colors.FontTitle, rTitle.ToRectangleF());
        }

        /// <summary>
        /// Measures the title every time, and the schema title only when it is included; otherwise
        /// the old schema size is kept.
        /// </summary>
        private void CalculateTextSize(bool isIncludedSchema, Graphics graphics)
        {
            if (isIncludedSchema)
            {
                m_sizeOfTitle = graphics.MeasureString(m_title, m_style.Colors.FontTitle);
                m_sizeOfSchemaTitle = graphics.MeasureString(m_SchemaTitle,
                    m_style.Colors.FontSchemaTitle);
            }
            else
            {
                m_sizeOfTitle = graphics.MeasureString(m_title, m_style.Colors.FontTitle);
            }
        }
    }
}
