/*
 * Draws a node as a rounded rectangle with a 30-unit icon in its top-left corner and a header made
 * of an optional schema name plus the title. For tables and views, when only constraints are
 * enabled, it also draws a constraints list below the icon. Paint draws the shape first, then the
 * icon through DrawSvgIcons. It then chooses the header offsets from the boldness of the title and
 * schema fonts and from the column and constraint options, and draws each string through
 * DrawTrimmedString. The title text and its measured size are cached on the first paint and
 * remeasured only while the schema-in-header option is flagged as changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer;
using DependencyExplorer.Model.Database_Model;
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
    public class DrawNodeStyleWithIcons : IDrawNodeStyleObject
    {
        readonly StringFormat m_ConstraintsFormat;
        readonly StringFormat m_format;
        private Point m_imagePosition;
        private Rectangle m_imageRect;
        private IList<float> m_maxLenghtOfConstraints;
        private string m_SchemaTitle;
        private SizeF m_sizeOfSchemaTitle;
        private SizeF m_sizeOfTitle;
        protected NodeStyle m_style;
        private string m_title;

        public DrawNodeStyleWithIcons()
        {
            m_format = new StringFormat();
            m_format.Alignment = StringAlignment.Center;
            m_format.LineAlignment = StringAlignment.Center;

            m_ConstraintsFormat = new StringFormat();
            m_ConstraintsFormat.Alignment = StringAlignment.Near;
        }

        public virtual void Paint([NotNull] INode node, [NotNull] Graphics graphics, [NotNull] IRenderContext renderContext)
        {
            var isIncludedSchema = AppSettings.Instance.OptionsSettings.HeaderIncludeSchema;
            var layout = node.Layout;
            // This block runs only on the first paint and captures the style, the names and the
            // text sizes, so later paints keep the style read here. If GetTitle returned null, it
            // would run again on every paint.
            if (m_title == null)
            {
                m_style = (NodeStyle) node.Style;
                m_SchemaTitle = UtilNames.GetSchemaTitle(m_style.Object);
                m_title = UtilNames.GetTitle(m_style.Object);
                CalculateTextSize(isIncludedSchema, graphics);
            }

            if (AppSettings.Instance.IsSchemaIncludedChanged)
                CalculateTextSize(isIncludedSchema, graphics);

            // A dimmed node skips the selection pen and gets the dimmed fill and border.
            if (!m_style.Dimmed)
            {
                graphics.FillPath(m_style.Colors.BrushBackground, m_style.DrawRoudedRectangle(node));

                if (m_style.Selected)
                {
                    var pen = m_style.Colors.PenSelectedNode;
                    graphics.DrawPath(pen, m_style.DrawRoudedRectangle(node));
                }
                else
                {
                    graphics.DrawPath(m_style.Colors.PenEdge, m_style.DrawRoudedRectangle(node));
                }
            }
            else
            {
                graphics.FillPath(m_style.Colors.DimmedBrushBackground, m_style.DrawRoudedRectangle(node));
                graphics.DrawPath(m_style.Colors.DimmedPenEdge, m_style.DrawRoudedRectangle(node));
            }

            var nodeBounds = layout.ToRectD();
            // The icon box sits 6 HighDpi units in from the top-left corner and is 30 units
            // square.
            m_imagePosition = new Point(
                Convert.ToInt32(node.Layout.X + HighDpi.GetSize(6, 6).Width),
                Convert.ToInt32(node.Layout.Y + HighDpi.GetSize(6, 6).Width));

            m_imageRect = new Rectangle(
                m_imagePosition,
                new Size(HighDpi.GetSize(30, 30).Width, HighDpi.GetSize(30, 30).Height));

            RectD iconCenterBox = new RectD(m_imageRect.X, m_imageRect.Y, HighDpi.GetSize(30, 30).Width, HighDpi.GetSize(30, 30).Height);

            // The drawer receives the node's dimmed flag and a square target size of 30 units.
            DrawSvgIcons.DrawVerticallyCenteredImage(graphics, iconCenterBox, m_style.ObjectSvgImage, new Size(HighDpi.GetSize(30, 30).Width, HighDpi.GetSize(30, 30).Width), m_style.Dimmed);

            var nodeHeaderBounds = nodeBounds;

            // widthOffset shifts the whole header right, middleOffset pulls the title left toward
            // the schema, and titleOffset widens the title box. The resulting values (width,
            // middle, title) are as follows. A regular title gives 8/6/6. A bold title with a bold
            // schema gives 0/2/16 for a table or view when columns or constraints are shown, and
            // 7/2/16 otherwise. A bold title with a regular schema gives 7/6/16.
            int widthOffset = 0;
            int middleOffset = HighDpi.GetSize(3, 3).Width;
            int titleOffset = HighDpi.GetSize(6, 6).Width;
            //if there is a bold font for schema title, need to add some space for proper drawing
            if (!m_style.Colors.FontTitle.Bold)
            {
                widthOffset = HighDpi.GetSize(8, 8).Width;
                middleOffset = HighDpi.GetSize(6, 6).Width;
            }
            else
            {
                if (m_style.Colors.FontSchemaTitle.Bold)
                {
                    //if node has columns or constrains drawed title with offsets to not overlap with constraints
                    if ((AppSettings.Instance.ShowColumns || AppSettings.Instance.ShowConstrains) && (m_style.Object.ObjectClass == ItemClass.Table || m_style.Object.ObjectClass == ItemClass.View))
                    {
                        widthOffset = 0;
                        middleOffset = HighDpi.GetSize(2, 2).Width;
                        titleOffset = HighDpi.GetSize(16, 16).Width;
                    }
                    else
                    {
                        widthOffset = HighDpi.GetSize(7, 7).Width;
                        middleOffset = HighDpi.GetSize(2, 2).Width;
                        titleOffset = HighDpi.GetSize(16, 16).Width;
                    }
                }
                else
                {
                    widthOffset = HighDpi.GetSize(7, 7).Width;
                    middleOffset = HighDpi.GetSize(6, 6).Width;
                    titleOffset = HighDpi.GetSize(16, 16).Width;
                }
            }

            // The header box starts 12 units plus widthOffset from the left edge and 12 units
            // down, and takes the node's full width and half its height.
            var titleCenterBox = new RectD(nodeHeaderBounds.X + HighDpi.GetSize(12, 12).Width + widthOffset, nodeHeaderBounds.Y + HighDpi.GetSize(12, 12).Width, nodeHeaderBounds.Width, nodeHeaderBounds.Height / 2);

            // The centring works as in the other shapes. A box width of 200, a title of 60 and a
            // schema of 40 give 70, which becomes 50 after the schema shift. The schema is then
            // drawn at 50 and the title at 90 minus middleOffset.
            double titleOffsetWidth = (titleCenterBox.Width - m_sizeOfTitle.Width) / 2;

            if (isIncludedSchema)
            {
                titleOffsetWidth -= m_sizeOfSchemaTitle.Width / 2;

                // draw schema
                var titleCenterSchemaBox = new RectD(titleCenterBox.X + titleOffsetWidth, titleCenterBox.Y, m_sizeOfSchemaTitle.Width + HighDpi.GetSize(16, 16).Width, titleCenterBox.Height);
                // The schema box is 16 units wider than its measured text because
                // DrawTrimmedString clips anything outside the box.
                DrawTrimmedString(graphics, m_SchemaTitle, m_style.Colors.FontSchemaTitle, titleCenterSchemaBox.ToRectangleF());

                titleOffsetWidth += m_sizeOfSchemaTitle.Width;
            }

            // draw title
            var titleCenterTitleBox = new RectD(titleCenterBox.X + titleOffsetWidth - middleOffset, titleCenterBox.Y, m_sizeOfTitle.Width + titleOffset, titleCenterBox.Height);
            // For the same reason, the title box is widened by titleOffset.
            DrawTrimmedString(graphics, m_title, m_style.Colors.FontTitle, titleCenterTitleBox.ToRectangleF());

            //draw request for show constraints
            if (AppSettings.Instance.ShowConstrains && !AppSettings.Instance.ShowColumns)
            {
                // Constraints are drawn here only while columns are hidden, and only for a
                // TableViewModel with at least one constraint.
                IList<ConstraintsModel> constraints = (m_style.Object as TableViewModel)?.Constraints;
                if (constraints != null && constraints.Count > 0)
                {
                    m_maxLenghtOfConstraints = UtilString.CalculateMaxSizeOfConstraints(graphics, m_style.Colors.FontSubTitle, constraints);
                    // The text anchor is 10 units inside the right edge, and its height is the
                    // node top plus the icon height plus 11 units.
                    PointD startPointYForTex = new PointD(
                        layout.X + layout.Width - HighDpi.GetSize(10, 10).Width,
                        layout.Y + m_imageRect.Height + HighDpi.GetSize(11, 11).Width);

                    // With key icons enabled, the overload that also takes NodeStaticData.Instance
                    // is used.
                    if (AppSettings.Instance.OptionsSettings.KeyIcons)
                        DrawShowConstraints.DrawConstraints(node, graphics, m_style, constraints, (PointF) startPointYForTex, m_maxLenghtOfConstraints, m_ConstraintsFormat, NodeStaticData.Instance);
                    else
                    DrawShowConstraints.DrawConstraints(node, graphics, m_style, constraints, (PointF) startPointYForTex, m_maxLenghtOfConstraints, m_ConstraintsFormat);
                }
            }
        }

        /// <summary>
        /// The schema width is remeasured only while the schema is shown; otherwise the previous
        /// value stays and Paint does not read it.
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


        /// <summary>
        /// Draws one top-left aligned line without wrapping or trimming, clipped to the box, and
        /// returns at once for an empty box.
        /// </summary>
        private void DrawTrimmedString(Graphics gfx, string text, Font font, RectangleF box)
        {
            if (box.IsEmpty)
                return;

            Brush brushText = m_style.Colors.BrushText;
            // In this method every dimmed node uses the dark dimmed brush, whatever the theme.
            if (m_style.Dimmed)
                brushText = m_style.Colors.DarkDimmedBrushText;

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
