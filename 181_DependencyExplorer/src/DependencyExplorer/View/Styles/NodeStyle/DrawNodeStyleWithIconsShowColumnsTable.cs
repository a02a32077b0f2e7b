/*
 * Extends the icon node style so a table node also lists its columns and, when enabled, its
 * constraints. Paint lets the base style draw first, then works out where the first column row
 * goes. It caches the widest column and constraint text widths on first use and hands the drawing
 * to DrawShowColumnsTable and DrawShowConstraints. The point where the columns end becomes the
 * start of the constraints, so the columns must be drawn first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.UI.Classes;
using DependencyExplorer.Model.Database_Model;
using DependencyExplorer.View.Styles.NodeStyle;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    [Serializable]
    public class DrawNodeStyleWithIconsShowColumnsTable : DrawNodeStyleWithIcons
    {
        /// <summary>
        /// Near-aligned format for constraint text, while m_format right-aligns (Far) the column
        /// text.
        /// </summary>
        private readonly StringFormat m_constrainsFormat;
        private readonly NodeStaticData m_data;
        private readonly StringFormat m_format;
        private Point m_imagePosition;
        private IList<float> m_maxLenghtOfColumns;
        private IList<float> m_maxLenghtOfConstraints;
        private float m_startX;
        private PointF m_textPosition;
        public DrawNodeStyleWithIconsShowColumnsTable()
        {
            // Shared singleton data, passed to the column and constraint drawers only when key
            // icons are enabled.
            m_data = NodeStaticData.Instance;
            m_format = new StringFormat
                {
                    Alignment = StringAlignment.Far, 
                };
            m_constrainsFormat = new StringFormat
                { Alignment = StringAlignment.Near };
        }

        public override void Paint(
            INode node,
            Graphics graphics,
            IRenderContext renderContext)
        {
            base.Paint(node, graphics, renderContext);

            var layout = node.Layout;

            // If the node's object is not a TableViewModel, columns and constraints are both null.
            m_style = node.Style as NodeStyle;
            var columns = (m_style.Object as TableViewModel)?.Columns;
            var constraints = (m_style.Object as TableViewModel)?.Constraints;

            // Columns start 10 DPI-scaled units right of the node's left edge.
            m_startX = (float) (layout.X + HighDpi.GetSize(10, 10).Width);

            //STEP 2: Prepare where the columns should be drawn, what font it should have, etc..
            m_imagePosition = new Point(Convert.ToInt32(m_startX),
                                        Convert.ToInt32(node.Layout.Y + HighDpi.GetSize(61, 61).Width));
            // The net vertical start is 61 scaled units below the node top minus 1 scaled unit;
            // for example, 60 when GetSize returns its input unchanged.
            m_imagePosition.Y -= HighDpi.GetSize(1, 1).Width;

            //Calculate the constraint and column names
            if (m_maxLenghtOfColumns == null)
                m_maxLenghtOfColumns = UtilString.CalculateMaxSizeOfColumns
                    (graphics, m_style.Colors.FontSubTitle, columns);

            // Both width lists are computed on the first paint and then reused, so later changes
            // to columns, constraints or fonts do not resize them. The constraint widths stay null
            // while the node has no constraints.
            if (m_maxLenghtOfConstraints == null && constraints != null)
                m_maxLenghtOfConstraints = UtilString.CalculateMaxSizeOfConstraints
                    (graphics, m_style.Colors.FontSubTitle, constraints);

            if (!AppSettings.Instance.OptionsSettings.KeyIcons)
            {
                // Without key icons, the image row starts at the node's left edge and 60 scaled
                // units down, and the drawers are called without m_data.
                m_imagePosition = new Point(Convert.ToInt32(layout.X),
                                            Convert.ToInt32(node.Layout.Y + HighDpi.GetSize(60, 60).Width));

                // Only the first entry of the column width list is passed; the returned point is
                // where the constraint list begins.
                m_textPosition = DrawShowColumnsTable.DrawColumns(
                                                                  node, graphics, m_style, columns, m_imagePosition,
                                                                  m_maxLenghtOfColumns[0],
                                                                  m_startX, m_format);

                if (AppSettings.Instance.ShowConstrains && constraints != null && constraints.Count > 0)
                    DrawShowConstraints.DrawConstraints(node, graphics, m_style,
                                                        constraints, m_textPosition, m_maxLenghtOfConstraints,
                                                        m_constrainsFormat);
            }
            else
            {
                //STEP 3: Draw the Columns
                m_textPosition = DrawShowColumnsTable.DrawColumns(node, graphics, m_style, columns, m_imagePosition,
                                                                  m_maxLenghtOfColumns[0],
                                                                  m_startX, m_format, m_data);

                //STEP 4: Show the Constrains
                if (AppSettings.Instance.ShowConstrains && constraints != null)
                    if (constraints.Count > 0)
                        DrawShowConstraints.DrawConstraints(node, graphics, m_style, constraints, m_textPosition,
                                                            m_maxLenghtOfConstraints,
                                                            m_constrainsFormat, m_data);
            }
        }
    }
}
