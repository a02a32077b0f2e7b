/*
 * Paints a table node as a filled, outlined rounded rectangle with a centred header made of an
 * optional schema name plus the table name. In constraint-only mode it also draws the constraint
 * list beside the node. The header strings are looked up and measured on the first paint and
 * remeasured while the schema-inclusion-changed setting is set, so positions come from cached
 * sizes. Fill and outline come from the node's NodeStyle colours and switch to the dimmed variants
 * when the style is dimmed.
 */
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.UI.Classes;
using DependencyExplorer.Model.Database_Model;
using DependencyExplorer.View.Styles.NodeStyle;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    using System;
    using yWorks.Controls;
    using yWorks.Graph;
    using yWorks.Geometry;
    using yWorks.Graph.Styles;
    /// <summary>
    /// This node style draws a rectangle with soft, round corners.
    /// </summary>
    [Serializable]
    public class DrawRoundedRect : IDrawNodeStyleObject
    {
        protected StringFormat m_constraintsFormat;

        protected StringFormat m_centerFormat;
        private IList<float> m_maxLenghtOfConstraints;
        private string m_SchemaTitle;
        private SizeF m_sizeOfSchemaTitle;
        protected SizeF m_sizeOfSubTitle;
        private SizeF m_sizeOfTitle;
        protected NodeStyle m_style;
        /// <summary>
        /// Null until the first paint; that null check triggers the one-time lookup of both header
        /// strings.
        /// </summary>
        private string m_title;

        public DrawRoundedRect()
        {
            m_centerFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center, 
                    LineAlignment = StringAlignment.Center
                };
            m_constraintsFormat = new StringFormat
                {Alignment = StringAlignment.Near};
        }

        /// <summary>
        /// Requires node.Style to be a NodeStyle, because its Object, Colors and flags are read
        /// without a null check.
        /// </summary>
        public virtual void Paint(
            INode node,
            Graphics graphics,
            IRenderContext renderContext)
        {
            var isIncludedSchema = AppSettings.Instance.OptionsSettings.HeaderIncludeSchema;
            m_style = node.Style as NodeStyle;
            var layout = node.Layout;

            if (m_title == null)
            {
                m_title = UtilNames.GetTitle(m_style.Object);
                m_SchemaTitle = UtilNames.GetSchemaTitle(m_style.Object);
                CalculateTextSize(isIncludedSchema, graphics);
            }

            // Remeasures on every paint while the flag stays set, because the measured sizes
            // depend on whether the schema title is shown.
            if (AppSettings.Instance.IsSchemaIncludedChanged)
                CalculateTextSize(isIncludedSchema, graphics);

            // A selected node gets PenSelectedNode for its outline. A dimmed node uses the dimmed
            // brush and pen whether or not it is selected.
            if (!m_style.Dimmed)
            {
                //Fill it with a semi-transparent background
                graphics.FillPath(m_style.Colors.BrushBackground, m_style.DrawRoudedRectangle(node));

                //draw the outline
                if (m_style.Selected)
                {
                    var penNode = m_style.Colors.PenSelectedNode;
                    graphics.DrawPath(penNode, m_style.DrawRoudedRectangle(node));
                }
                else
                {
                    graphics.DrawPath(m_style.Colors.PenEdge, m_style.DrawRoudedRectangle(node));
                }
            }
            else
            {
                //Fill it with a semi-transparent background
                graphics.FillPath(m_style.Colors.DimmedBrushBackground, m_style.DrawRoudedRectangle(node));

                //draw the outline
                graphics.DrawPath(m_style.Colors.DimmedPenEdge, m_style.DrawRoudedRectangle(node));
            }

            var nodeLayout = node.Layout.ToRectD();

            // A non-bold title font moves the header start from 3 to 12 scaled units right of the
            // node edge.
            var xShift = HighDpi.GetSize(3, 3).Width;
            if (!m_style.Colors.FontTitle.Bold)
                xShift = HighDpi.GetSize(12, 12).Width;

            // The header box spans the full node width from the shifted X, starts 12 scaled units
            // down and is half the node's height.
            var titleLayout = new RectD(nodeLayout.X + xShift,
                nodeLayout.Y + HighDpi.GetSize(12, 12).Width, nodeLayout.Width,
                nodeLayout.Height/2);

            //Calculate the Shift value for the center-title
            var shiftX = (titleLayout.Width - m_sizeOfTitle.Width)/2;
            // The table name is pulled left by 6 scaled units, or by 1 when the schema font is
            // bold, and its box is widened by 6 to match.
            var nodeNameShift = HighDpi.GetSize(6, 6).Width;
            if (m_style.Colors.FontSchemaTitle.Bold)
                nodeNameShift = HighDpi.GetSize(1, 1).Width;
            
            //Draw the Schema Name
            if(isIncludedSchema)
            {
                //Change the shift  value to consider the name of the schema
                shiftX -= m_sizeOfSchemaTitle.Width/2;
                // Schema and table names are centred as one unit. With a 200-wide header, an
                // 80-wide title and a 40-wide schema, shiftX goes from 60 to 40 and the schema is
                // drawn at offset 40. shiftX then moves to 80, where the table name goes, less
                // nodeNameShift.
                var titleSchemaLayout = new RectD(titleLayout.X + shiftX, titleLayout.Y,
                                                  m_sizeOfSchemaTitle.Width + HighDpi.GetSize(1, 1).Width,
                                                  titleLayout.Height);

                DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_SchemaTitle,
                                                        m_style.Colors.FontSchemaTitle,
                                                        titleSchemaLayout.ToRectangleF());

                //increase the X shift value for the table name 
                shiftX += m_sizeOfSchemaTitle.Width;
            }

            //Draw the Table Name
            var titleTableLayout = new RectD(titleLayout.X + shiftX - nodeNameShift, titleLayout.Y,
                                             m_sizeOfTitle.Width + HighDpi.GetSize(6, 6).Width,
                                             titleLayout.Height);

            // Without a schema, shiftX alone centres the title in the header box.
            DrawHeaderCenterString.DrawHeaderString(graphics, m_style, m_title, m_style.Colors.FontTitle,
                                                    titleTableLayout.ToRectangleF());

            //Draw the Constraints
            if (AppSettings.Instance.ShowConstrains && !AppSettings.Instance.ShowColumns)
            {
                // Constraints are drawn here only when columns are hidden.
                var constraintse = (m_style.Object as TableViewModel)?.Constraints;
               
                // A node that is not a table, or has no constraints, ends Paint here.
                if (constraintse == null || constraintse.Count <= 0) 
                    return;
                
                //Calculate the maximum length for the constraints
                m_maxLenghtOfConstraints = UtilString.CalculateMaxSizeOfConstraints(graphics,
                                                                                    m_style.Colors.FontSubTitle,
                                                                                    constraintse);

                var point = new PointD(layout.X + layout.Width,
                                       layout.Y + HighDpi.GetSize(48, 48).Width);

                // In this mode the widths are recomputed on every paint, and the list is anchored
                // at the node's right edge, 48 scaled units below its top.
                DrawShowConstraints.DrawConstraints(node, graphics, m_style, constraintse,
                                                    (PointF) point, m_maxLenghtOfConstraints,
                                                    m_constraintsFormat);
            }
        }

        /// <summary>
        /// Always remeasures the table title but measures the schema title only when it will be
        /// shown. A stale schema size does no harm, because drawing the schema is gated by the same
        /// setting.
        /// </summary>
        private void CalculateTextSize(bool isIncludedSchema, Graphics graphics)
        {
            if(isIncludedSchema)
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
