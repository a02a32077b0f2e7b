/*
 * Paints a trapezoid-shaped node. It fills and outlines the path from the node's style in normal,
 * selected or dimmed colors, then draws a header title centered across the node, with the schema
 * title placed before it when that option is on. The title strings and their measured sizes are
 * kept in fields after the first paint. The sizes are measured again when the settings report that
 * the schema inclusion changed. Measuring needs a Graphics, so it happens inside Paint.
 */
using System;
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.UI;
using yWorks.Annotations;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    [Serializable]
    public class DrawTrapez : IDrawNodeStyleObject
    {
        protected StringFormat m_format;
        string m_SchemaTitle;
        SizeF m_sizeOfSchemaTitle;
        SizeF m_sizeOfTitle;
        protected NodeStyle m_style;
        string m_title;

        public DrawTrapez()
        {
            m_format = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center,
            };
        }

        
        public virtual void Paint([NotNull] INode node, [NotNull] Graphics graphics, [NotNull] IRenderContext renderContext)
        {
            bool includeSchemaInTitle = AppSettings.Instance.OptionsSettings.HeaderIncludeSchema;
            m_style = node.Style as NodeStyle;

            // A null m_title marks the first paint. After that, the cached title and schema
            // strings are reused.
            if (m_title == null)
            {
                m_title = UtilNames.GetTitle(m_style.Object);
                m_SchemaTitle = UtilNames.GetSchemaTitle(m_style.Object);
                CalculateTextSize(includeSchemaInTitle, graphics);
            }
            // When the schema is not included, only the title is measured again, and the schema
            // size from before is left as it was.
            if (AppSettings.Instance.IsSchemaIncludedChanged) CalculateTextSize(includeSchemaInTitle, graphics);
            if (!m_style.Dimmed)
            {
                // DrawTrapez on the style is called again for each fill and outline, so each call
                // gets its own path.
                graphics.FillPath(m_style.Colors.BrushBackground, m_style.DrawTrapez(node));
                if (m_style.Selected)
                {
                    Pen thickPen = m_style.Colors.PenSelectedNode;

                    graphics.DrawPath(thickPen, m_style.DrawTrapez(node));
                }
                else
                {
                    graphics.DrawPath(m_style.Colors.PenEdge, m_style.DrawTrapez(node));
                }
            }
            else
            {
                graphics.FillPath(m_style.Colors.DimmedBrushBackground, m_style.DrawTrapez(node));
                graphics.DrawPath(m_style.Colors.DimmedPenEdge, m_style.DrawTrapez(node));
            }

            //HEADER
            RectD oldBounds = node.Layout.ToRectD();
            // The header moves right 3 scaled units when the title font is bold, and 12 otherwise.
            int textExpand = Classes.HighDpi.GetSize(3,3).Width;
            if (!m_style.Colors.FontTitle.Bold) textExpand = Classes.HighDpi.GetSize(12, 12).Width;
            RectD headerBounds = new RectD(
                oldBounds.X + textExpand,
                oldBounds.Y + Classes.HighDpi.GetSize(12, 12).Width,
                oldBounds.Width,
                oldBounds.Height / 2);

            // range is half the free width, which centers the title. With the schema, it moves
            // left by half the schema width, and the title follows the schema. Example: width 200,
            // title 80, schema 40 gives range 60, schema at 40, title at 80 minus the nudge.
            double range = (headerBounds.Width - m_sizeOfTitle.Width) / 2;
            // height is a horizontal nudge taken off the title's X: 6 scaled units, or 1 when the
            // schema font is bold.
            int height = Classes.HighDpi.GetSize(6, 6).Width;
            if (m_style.Colors.FontSchemaTitle.Bold) height = Classes.HighDpi.GetSize(1, 1).Width;
            if (includeSchemaInTitle)
            {
                range -= m_sizeOfSchemaTitle.Width / 2;
                RectD headerSchemaBounds = new RectD(
                    headerBounds.X + range,
                    headerBounds.Y,
                    m_sizeOfSchemaTitle.Width + Classes.HighDpi.GetSize(1, 1).Width,
                    headerBounds.Height);
                DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_SchemaTitle, m_style.Colors.FontSchemaTitle, headerSchemaBounds.ToRectangleF());

                range += m_sizeOfSchemaTitle.Width;
            }
            RectD headerTitleBounds = new RectD(
                headerBounds.X + range - height,
                headerBounds.Y,
                m_sizeOfTitle.Width + Classes.HighDpi.GetSize(1, 1).Width,
                headerBounds.Height);



            DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_title, m_style.Colors.FontTitle, headerTitleBounds.ToRectangleF());
        }
        /// <summary>
        /// Fills the cached sizes used by Paint. It must run after m_title and m_style are set.
        /// </summary>
        void CalculateTextSize(bool isIncludedSchema, Graphics graphics)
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
