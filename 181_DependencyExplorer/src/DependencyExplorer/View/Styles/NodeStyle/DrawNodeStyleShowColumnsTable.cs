/*
 * Draws a table or view node as its base rounded-rectangle node. It then lists the node's columns
 * under the header through DrawShowColumnsTable. When the constraints option is on, it also lists
 * the constraints, starting where the column list ended, through DrawShowConstraints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
    public class DrawNodeStyleShowColumnsTable : DrawRoundedRect
    {
        readonly StringFormat m_format;
        private System.Drawing.Point m_imagePosition;
        private IList<float> m_maxLenghtOfColumns;
        private IList<float> m_maxLenghtOfConstraints;
        private float m_startX;

        public DrawNodeStyleShowColumnsTable()
        {
            m_format = new StringFormat
            {
                Alignment = StringAlignment.Far
            };
        }

        public override void Paint([NotNull] INode node, [NotNull] Graphics graphics, [NotNull] IRenderContext renderContext)
        {
            base.Paint(node, graphics, renderContext);

            var layout = node.Layout;
            m_style = (NodeStyle) node.Style;
            // Both lists are null when the node's object is not a TableViewModel.
            IList<ColumnModel> columns = (m_style.Object as TableViewModel)?.Columns;
            IList<ConstraintsModel> constraints = (m_style.Object as TableViewModel)?.Constraints;

            // Column rows start 10 HighDpi units inside the node's left edge and 55 below its top.
            m_startX = (float) (layout.X + HighDpi.GetSize(10, 10).Width);
            m_imagePosition = new System.Drawing.Point(
                Convert.ToInt32(m_startX),
                Convert.ToInt32(node.Layout.Y + HighDpi.GetSize(55, 55).Width));

            // The column widths are measured once per instance and then reused; only the first
            // width in the list is passed to DrawColumns.
            if (m_maxLenghtOfColumns == null)
                m_maxLenghtOfColumns = UtilString.CalculateMaxSizeOfColumns(graphics, m_style.Colors.FontSubTitle, columns);

            // DrawColumns returns the point below the last column, and that point becomes the top
            // of the constraints block.
            PointF nextStartPointYForConstrains = DrawShowColumnsTable.DrawColumns(node, graphics, m_style, columns,
                m_imagePosition, m_maxLenghtOfColumns.First(), m_startX, m_format);

            //draw request for show constraints
            if (AppSettings.Instance.ShowConstrains && constraints != null && constraints.Count > 0)
            {
                // Unlike the column widths, the constraint widths are measured again on every
                // paint.
                m_maxLenghtOfConstraints = UtilString.CalculateMaxSizeOfConstraints(graphics, m_style.Colors.FontSubTitle, constraints);
                DrawShowConstraints.DrawConstraints(node, graphics, m_style, constraints, nextStartPointYForConstrains, m_maxLenghtOfConstraints, m_constraintsFormat);
            }
        }
    }
}
