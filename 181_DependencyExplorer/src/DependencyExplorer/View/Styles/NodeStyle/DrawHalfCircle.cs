/*
 * Draws a graph node as a half-circle with a header made of an optional schema name followed by
 * the object title. Paint fills and outlines the shape according to the style's dimmed and
 * selected flags. It then centres the header strings in the upper half of the node and draws each
 * one through DrawHeaderCenterString. The title strings and their measured sizes are kept in
 * fields from the first paint and are remeasured only while AppSettings reports that the
 * schema-in-header option changed.
 */
using System;
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
using DependencyExplorer.View.Utils;
using yWorks.Annotations;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.Styles;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.UI.Classes;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    [Serializable]
    public class DrawHalfCircle : IDrawNodeStyleObject
    {
        protected StringFormat m_format;
        private string m_SchemaTitle;
        private SizeF m_sizeOfSchemaTitle;
        private SizeF m_sizeOfTitle;
        protected NodeStyle m_style;
        private string m_title;

        public DrawHalfCircle()
        {
            m_format = new StringFormat();
            m_format.Alignment = StringAlignment.Center;
            m_format.LineAlignment = StringAlignment.Center;
        }

        public virtual void Paint([NotNull] INode node, [NotNull] Graphics graphics, [NotNull] IRenderContext renderContext)
        {
            var isIncludedSchema = AppSettings.Instance.OptionsSettings.HeaderIncludeSchema;
            m_style = (NodeStyle) node.Style;
            // m_title also marks that the cache is filled, so the names are read and measured only
            // once per instance. If GetTitle returned null, this block would run again on every
            // paint.
            if (m_title == null)
            {
                m_style = (NodeStyle) node.Style;
                m_SchemaTitle = UtilNames.GetSchemaTitle(m_style.Object);
                m_title = UtilNames.GetTitle(m_style.Object);
                CalculateTextSize(isIncludedSchema, graphics);
            }

            if (AppSettings.Instance.IsSchemaIncludedChanged)
                CalculateTextSize(isIncludedSchema, graphics);

            // A dimmed node ignores selection and gets the dimmed fill and border. Otherwise the
            // border uses the selection pen when the node is selected and the edge pen when it is
            // not.
            if (!m_style.Dimmed)
            {
                graphics.FillPath(m_style.Colors.BrushBackground, m_style.DrawHalfCircle(node));

                if (m_style.Selected)
                {
                    var pen = m_style.Colors.PenSelectedNode;
                    graphics.DrawPath(pen, m_style.DrawHalfCircle(node));
                }
                else
                {
                    graphics.DrawPath(m_style.Colors.PenEdge, m_style.DrawHalfCircle(node));
                }
            }
            else
            {
                graphics.FillPath(m_style.Colors.DimmedBrushBackground, m_style.DrawHalfCircle(node));
                graphics.DrawPath(m_style.Colors.DimmedPenEdge, m_style.DrawHalfCircle(node));
            }

            var nodeBounds = node.Layout.ToRectD();

            int widthOffset = HighDpi.GetSize(3, 3).Width;

            //if there is a bold font for schema title, need to add some space for proper drawing
            if (!m_style.Colors.FontTitle.Bold)
                widthOffset = HighDpi.GetSize(12, 12).Width;

            // The header box starts widthOffset in from the left and 12 HighDpi units down, and
            // takes the node's full width and half its height.
            var titleCenterBox = new RectD(nodeBounds.X + widthOffset, nodeBounds.Y + HighDpi.GetSize(12, 12).Width, nodeBounds.Width, nodeBounds.Height / 2);

            // This is the left offset that centres the title on its own. For example, a box width
            // of 200 and a title width of 60 give 70.
            double middleOffset = (titleCenterBox.Width - m_sizeOfTitle.Width) / 2;

            var titleOffset = HighDpi.GetSize(6, 6).Width;

            if (m_style.Colors.FontSchemaTitle.Bold)
                titleOffset = HighDpi.GetSize(1, 1).Width;

            if (isIncludedSchema)
            {
                // Subtracting half the schema width centres schema and title as one block. With a
                // 40-wide schema, 70 becomes 50, so the schema spans 50 to 90 and the title starts
                // at 90, which centres the 100-wide pair in 200.
                middleOffset -= m_sizeOfSchemaTitle.Width / 2;

                // draw schema name
                var titleCenterSchemaBox = new RectD(titleCenterBox.X + middleOffset, titleCenterBox.Y, m_sizeOfSchemaTitle.Width + HighDpi.GetSize(1, 1).Width, titleCenterBox.Height);
                DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_SchemaTitle, m_style.Colors.FontSchemaTitle, titleCenterSchemaBox.ToRectangleF());

                middleOffset += m_sizeOfSchemaTitle.Width;
            }

            // draw title name
            var titleCenterTitleBox = new RectD(titleCenterBox.X + middleOffset - titleOffset, titleCenterBox.Y, m_sizeOfTitle.Width + HighDpi.GetSize(1, 1).Width, titleCenterBox.Height);
            // The title box is pulled left by titleOffset, which is 6 units or 1 when the schema
            // font is bold. Like the schema box, it is 1 unit wider than the measured text because
            // DrawHeaderString clips at the box edge.
            DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_title, m_style.Colors.FontTitle, titleCenterTitleBox.ToRectangleF());
        }

        /// <summary>
        /// The schema width is refreshed only while the schema is shown. When the schema is hidden,
        /// Paint does not read the old value.
        /// </summary>
        private void CalculateTextSize(bool isIncludedSchema, Graphics graphics)
        {
            if (isIncludedSchema)
            {
                m_sizeOfTitle = graphics.MeasureString(m_title, m_style.Colors.FontTitle);
                m_sizeOfSchemaTitle = graphics.MeasureString(m_SchemaTitle, m_style.Colors.FontSchemaTitle);
            }
            else
            {
                m_sizeOfTitle = graphics.MeasureString(m_title, m_style.Colors.FontTitle);
            }
        }
    }

    /// <summary>
    /// This shared header-text drawer is used by the half-circle, octagon and rhombus styles.
    /// </summary>
    internal static class DrawHeaderCenterString
    {
        public static void DrawHeaderString(Graphics gfx, NodeStyle style, string text, Font font, RectangleF box)
        {
            if (box.IsEmpty)
                return;

            // The dark dimmed brush is used only for a dimmed node under the dark theme; every
            // other case uses the normal text brush.
            Brush brushText = style.Colors.BrushText;
            if (style.Dimmed &&
                AppSettings.Instance.SelectedTheme == SelsaRen.Common.DependencyExplorer.View.UI.Theme.Dark)
                brushText = style.Colors.DarkDimmedBrushText;

            // The format is top-left aligned with no wrapping and no trimming, so text longer than
            // the box is cut at the box edge instead of breaking onto a second line or ending in
            // an ellipsis.
            StringFormat format = new StringFormat()
            {
                Trimming = StringTrimming.None,
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Near,
                FormatFlags = StringFormatFlags.NoWrap
            };

            box.Width = box.Width + HighDpi.GetSize(0, 0).Width;

            gfx.DrawString(text, font, brushText, box, format);
        }
    }
}
