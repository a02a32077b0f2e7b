/*
 * Draws a node as an octagon with the same header layout as the half-circle style. The shape is
 * filled and outlined according to the dimmed and selected flags. The optional schema name and the
 * title are then centred together in the upper half of the node and drawn through
 * DrawHeaderCenterString. The strings and their measured sizes are cached on the first paint and
 * remeasured only while the schema-in-header option is flagged as changed.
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
    public class DrawOctagon : IDrawNodeStyleObject
    {
        protected StringFormat m_format;
        private string m_SchemaTitle;
        private SizeF m_sizeOfSchemaTitle;
        private SizeF m_sizeOfTitle;
        protected NodeStyle m_style;
        private string m_title;

        public DrawOctagon()
        {
            m_format = new StringFormat();
            m_format.Alignment = StringAlignment.Center;
            m_format.LineAlignment = StringAlignment.Center;
        }

        public virtual void Paint([NotNull] INode node, [NotNull] Graphics graphics, [NotNull] IRenderContext renderContext)
        {
            var isIncludedSchema = AppSettings.Instance.OptionsSettings.HeaderIncludeSchema;
            // The style is read again on every paint, so changes to dimmed and selected show at
            // once, while the title text stays as first read.
            m_style = (NodeStyle) node.Style;
            if (m_title == null)
            {
                m_style = (NodeStyle) node.Style;
                m_SchemaTitle = UtilNames.GetSchemaTitle(m_style.Object);
                m_title = UtilNames.GetTitle(m_style.Object);
                CalculateTextSize(isIncludedSchema, graphics);
            }

            if (AppSettings.Instance.IsSchemaIncludedChanged)
                CalculateTextSize(isIncludedSchema, graphics);

            // A dimmed octagon gets the dimmed fill and border whatever its selection state.
            if (!m_style.Dimmed)
            {
                graphics.FillPath(m_style.Colors.BrushBackground, m_style.DrawOctagon(node));

                if (m_style.Selected)
                {
                    var pen = m_style.Colors.PenSelectedNode;
                    graphics.DrawPath(pen, m_style.DrawOctagon(node));
                }
                else
                {
                    graphics.DrawPath(m_style.Colors.PenEdge, m_style.DrawOctagon(node));
                }
            }
            else
            {
                graphics.FillPath(m_style.Colors.DimmedBrushBackground, m_style.DrawOctagon(node));
                graphics.DrawPath(m_style.Colors.DimmedPenEdge, m_style.DrawOctagon(node));
            }

            var nodeBounds = node.Layout.ToRectD();

            int widthOffset = HighDpi.GetSize(3, 3).Width;

            //if there is a bold font for schema title, need to add some space for proper drawing
            if (!m_style.Colors.FontTitle.Bold)
                widthOffset = HighDpi.GetSize(12, 12).Width;

            // The header box starts widthOffset in from the left, which is 12 HighDpi units for a
            // regular title font and 3 for a bold one, and 12 units down. It has the node's full
            // width and half its height.
            var titleCenterBox = new RectD(nodeBounds.X + widthOffset, nodeBounds.Y + HighDpi.GetSize(12, 12).Width, nodeBounds.Width, nodeBounds.Height / 2);

            // For example, a width of 180, a title of 50 and a schema of 30 give 65 here and 50
            // after the schema shift. The schema then spans 50 to 80 and the title starts at 80
            // minus titleOffset.
            double middleOffset = (titleCenterBox.Width - m_sizeOfTitle.Width) / 2;

            var titleOffset = HighDpi.GetSize(6, 6).Width;

            // titleOffset pulls the title left by 6 units, or by 1 when the schema font is bold.
            if (m_style.Colors.FontSchemaTitle.Bold)
                titleOffset = HighDpi.GetSize(1, 1).Width;

            if (isIncludedSchema)
            {
                middleOffset -= m_sizeOfSchemaTitle.Width / 2;

                // draw schema name
                var titleCenterSchemaBox = new RectD(titleCenterBox.X + middleOffset, titleCenterBox.Y, m_sizeOfSchemaTitle.Width + HighDpi.GetSize(1, 1).Width, titleCenterBox.Height);
                DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_SchemaTitle, m_style.Colors.FontSchemaTitle, titleCenterSchemaBox.ToRectangleF());

                middleOffset += m_sizeOfSchemaTitle.Width;
            }

            // draw title name
            var titleCenterTitleBox = new RectD(titleCenterBox.X + middleOffset - titleOffset, titleCenterBox.Y, m_sizeOfTitle.Width + HighDpi.GetSize(1, 1).Width, titleCenterBox.Height);
            // Both text boxes are 1 unit wider than the measured text because DrawHeaderString
            // clips at the box edge.
            DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_title, m_style.Colors.FontTitle, titleCenterTitleBox.ToRectangleF());
        }

        /// <summary>
        /// The schema width is refreshed only while the schema is shown; Paint ignores it
        /// otherwise.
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
}
