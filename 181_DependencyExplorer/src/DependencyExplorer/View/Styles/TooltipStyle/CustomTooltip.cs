/*
 * Owner-drawn WinForms tooltip that shows details for whichever graph node or edge is set as its
 * item. On Popup it computes the tooltip size from measured text and stores width and height in
 * fields; on Draw it paints the background at that size and lays out the content for a node or an
 * edge. Node tooltips show the object name and four rows of labels and values; edge tooltips show
 * a dependency kind and a row with source icon and name, an arrow, and target icon and name. Icons
 * come from the shared image dictionary, keyed by object class name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.View;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using DependencyExplorer.View.Styles.EdgeStyle;
using DependencyExplorer.View.Styles.NodeStyle;
using yWorks.Graph;

namespace DependencyExplorer.View.Styles.TooltipStyle
{
    using NodeStyle = global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle;

    /// <summary>
    /// The Item property must be set before the tooltip is shown, because both the size and the
    /// content depend on it.
    /// </summary>
    public class CustomTooltip : ToolTip
    {
        #region Member variables declaration

        /// <summary>
        /// Icon source for edge tooltips, looked up by object class name and by the "Arrow" key.
        /// </summary>
        private readonly TooltipStaticData m_images;
        /// <summary>
        /// Size computed in OnPopup and reused by the draw methods so the background fill matches
        /// the window size.
        /// </summary>
        private int m_tooltipHeight;
        private int m_tooltipWidth;

        #endregion Member variables declaration

        #region Constructors

        /// <summary>
        /// OwnerDraw must be true for the Draw event to be raised; Popup fires first and fixes the
        /// size that Draw then fills.
        /// </summary>
        public CustomTooltip(TooltipStaticData images)
        {
            m_images = images;
            Colors = new TooltipColorCustomization();
            OwnerDraw = true;
            Popup += OnPopup;
            Draw += OnDraw;
        }

        #endregion Constructors

        #region Properties

        public TooltipColorCustomization Colors { get; set; }
        public IModelItem Item { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Measures text through a temporary 1x1 bitmap, so sizes can be computed in OnPopup, where
        /// no Graphics from the tooltip is available.
        /// </summary>
        public static SizeF MeasureString(string s, Font font)
        {
            SizeF result;
            using (var bitmap = new Bitmap(1, 1))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    result = graphics.MeasureString(s, font);
                }
            }
            return result;
        }

        private void DrawEdgeTooltip(object sender, DrawToolTipEventArgs e, IEdge edge)
        {
            INode nodeSource = edge.GetSourceNode();
            INode nodeTarget = edge.GetTargetNode();
            NodeStyle nodestyleSource = nodeSource.Style as NodeStyle;
            NodeStyle nodestyleTarget = nodeTarget.Style as NodeStyle;
            EdgeStyleDecorator edgeTooltipStyle = edge.Style as EdgeStyleDecorator;
            string sourceObjectName = nodestyleSource.Object.ObjectName;
            string targetObjectName = nodestyleTarget.Object.ObjectName;

            e.Graphics.FillRectangle(Colors.BrushBackground, new Rectangle(0, 0, m_tooltipWidth, m_tooltipHeight));
            e.DrawBorder();
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            // ForeignKey maps to "Foreign key"; Schema, Udf and TableType map to "Schema"; every
            // other dependency type is shown as "Executable".
            string edgeTitle = "";
            if (edgeTooltipStyle.Dependency.DependencyType == SelsaRen.Common.Dependency.DependencyType.ForeignKey)
            {
                edgeTitle = "Foreign key";
            }
            else if (edgeTooltipStyle.Dependency.DependencyType == SelsaRen.Common.Dependency.DependencyType.Schema ||
                     edgeTooltipStyle.Dependency.DependencyType == SelsaRen.Common.Dependency.DependencyType.Udf ||
                     edgeTooltipStyle.Dependency.DependencyType == SelsaRen.Common.Dependency.DependencyType.TableType)
            {
                edgeTitle = "Schema";
            }
            else
            {
                edgeTitle = "Executable";
            }

            SizeF s1 = e.Graphics.MeasureString(edgeTitle, Colors.FontTitle);
            // The title is centered across the computed edge width, 8 pixels below the top.
            Rectangle r1 = new Rectangle(0, 8, GetEdgeTooltipWidth(edge), (int) s1.Height);
            e.Graphics.DrawString(edgeTitle, Colors.FontTitle, Colors.BrushTitleText, r1, sf);
            Point images = new Point(8, 14 + (int) s1.Height);
            SizeF s2 = e.Graphics.MeasureString(targetObjectName, Colors.FontText);
            SizeF s3 = e.Graphics.MeasureString(sourceObjectName, Colors.FontText);
            // Centers the icon row using both name widths plus 70 for icons and gaps, e.g. width
            // 300 with names 100 and 60 gives 150 - 115 = 35.
            images.X = (m_tooltipWidth / 2) - (((int) s2.Width + (int) s3.Width + 70) / 2);
            // The dictionary indexer throws KeyNotFoundException if the object class has no icon
            // entry.
            var image = m_images.DictionaryImages[nodestyleSource.Object.ObjectClass.ToString()];
            e.Graphics.DrawImage(image, images);
            // Each name is written 20 to the right of its icon and one pixel lower; Y is restored
            // before the next icon is drawn.
            images.Y += 1;
            images.X += 20;
            e.Graphics.DrawString(sourceObjectName, Colors.FontText, Colors.BrushTitleText, images);
            images.Y -= 1;
            // The arrow sits 8 pixels after the source name, and the target icon 19 pixels after
            // the arrow.
            images.X += (int) s3.Width + 8;
            image = m_images.DictionaryImages["Arrow"];
            e.Graphics.DrawImage(image, images);
            images.X += 19;
            image = m_images.DictionaryImages[nodestyleTarget.Object.ObjectClass.ToString()];
            e.Graphics.DrawImage(image, images);
            images.Y += 1;
            images.X += 19;
            e.Graphics.DrawString(targetObjectName, Colors.FontText, Colors.BrushTitleText, images);
        }

        /// <summary>
        /// Draws the object name centered at the top, then a label column and a value column for
        /// reference counts, schema and type.
        /// </summary>
        private void DrawNodeTooltip(object sender, DrawToolTipEventArgs e, INode node)
        {
            NodeStyle nodestyle = node.Style as NodeStyle;
            e.Graphics.FillRectangle(Colors.BrushBackground, new Rectangle(0, 0, m_tooltipWidth, m_tooltipHeight));
            e.DrawBorder();
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            SizeF s1 = e.Graphics.MeasureString(nodestyle.Object.ObjectName, Colors.FontTitle);
            Rectangle r1 = new Rectangle(0, 8, GetNodeTooltipWidth(node), (int) s1.Height);
            e.Graphics.DrawString(nodestyle.Object.ObjectName, Colors.FontTitle, Colors.BrushTitleText, r1, sf);

            s1 = e.Graphics.MeasureString("Referenced by: ", Colors.FontText);
            // Row height splits the tooltip height, less 23 and one label height, into four rows,
            // e.g. (100 - 23 - 15) / 4 = 15 with integer division.
            int wysEdite = (GetNodeTooltipHeight(node) - 23 - (int) s1.Height) / 4;
            int width1 = (int) s1.Width;
            string schemaName = nodestyle.Object.SchemaName;
            SizeF sType = e.Graphics.MeasureString(nodestyle.Object.ObjectClassName, Colors.FontText);
            SizeF sScheme = e.Graphics.MeasureString(schemaName, Colors.FontText);
            // The value column is as wide as the wider of the schema name and the type name.
            if (sScheme.Width < sType.Width) sScheme.Width = sType.Width;
            int width2 = (int) sScheme.Width;
            int center = 0;
            // Centers the label, the 20-pixel gap and the value column together; if they do not
            // fit inside the tooltip width, the offset stays 0.
            if (width1 + width2 + 20 < GetNodeTooltipWidth(node))
                center = (GetNodeTooltipWidth(node) - (width1 + width2 + 20)) / 2;
            // Each column rectangle is one pixel wider than its measured text.
            width1++;
            width2++;
            // Rows start 15 plus one label height below the top and step down by the row height;
            // labels sit at 8 + center, values at 12 + center + label width.
            r1 = new Rectangle(8 + center, 15 + (int) s1.Height, width1, wysEdite);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString("Referenced by:", Colors.FontText, Colors.BrushTitleText, r1, sf);
            r1 = new Rectangle(12 + center + width1, 15 + (int) s1.Height, width2, wysEdite);
            sf.Alignment = StringAlignment.Near;
            // Values are the counts of the style's ReferencedBy and Referencing collections.
            e.Graphics.DrawString(nodestyle.ReferencedBy.Count.ToString(), Colors.FontText, Colors.BrushTitleText, r1, sf);
            r1 = new Rectangle(8 + center, 15 + (int) s1.Height + wysEdite, width1, wysEdite);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString("Referencing:", Colors.FontText, Colors.BrushTitleText, r1, sf);
            r1 = new Rectangle(12 + center + width1, 15 + (int) s1.Height + wysEdite, width2, wysEdite);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString(nodestyle.Referencing.Count.ToString(), Colors.FontText, Colors.BrushTitleText, r1, sf);
            r1 = new Rectangle(8 + center, 15 + (int) s1.Height + 2 * wysEdite, width1, wysEdite);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString("Schema:", Colors.FontText, Colors.BrushTitleText, r1, sf);
            r1 = new Rectangle(12 + center + width1, 15 + (int) s1.Height + 2 * wysEdite, width2, wysEdite);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString(schemaName, Colors.FontText, Colors.BrushTitleText, r1, sf);
            r1 = new Rectangle(8 + center, 15 + (int) s1.Height + 3 * wysEdite, width1, wysEdite);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString("Type:", Colors.FontText, Colors.BrushTitleText, r1, sf);
            r1 = new Rectangle(12 + center + width1, 15 + (int) s1.Height + 3 * wysEdite, width2, wysEdite);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString(nodestyle.Object.ObjectClassName, Colors.FontText, Colors.BrushTitleText, r1, sf);
        }

        /// <summary>
        /// Height does not depend on the edge: one title-font line plus one text-font line plus 33
        /// pixels.
        /// </summary>
        private int GetEdgeTooltipHeight(IEdge edge)
        {
            int result = 0;
            SizeF s = MeasureString("Dependency name", Colors.FontText);
            result = (int) MeasureString("Dependency type", Colors.FontTitle).Height + (int) s.Height + 33;
            return result;
        }

        /// <summary>
        /// Both names are measured as one joined string, and 85 pixels are added for the two icons,
        /// the arrow and the gaps.
        /// </summary>
        private int GetEdgeTooltipWidth(IEdge edge)
        {
            int result = 0;
            INode nodeSource = edge.GetSourceNode();
            INode nodeTarget = edge.GetTargetNode();
            NodeStyle nodestyleSource = nodeSource.Style as NodeStyle;
            NodeStyle nodestyleTarget = nodeTarget.Style as NodeStyle;
            string sourceObjectName = nodestyleSource.Object.ObjectName;
            string targetObjectName = nodestyleTarget.Object.ObjectName;
            string kk = sourceObjectName + targetObjectName;
            result = (int) MeasureString(kk, Colors.FontText).Width + 85;
            return result;
        }

        /// <summary>
        /// One title line plus four bold text lines plus 38 pixels of padding.
        /// </summary>
        private int GetNodeTooltipHeight(INode node)
        {
            SizeF s1 = MeasureString("Referenced:", Colors.FontTitle);
            SizeF s2 = MeasureString("Referenced:", Colors.FontTextBold);
            int result = (int) s1.Height + (int) s2.Height * 4 + 38;
            return result;
        }

        /// <summary>
        /// Width is the wider of the title and of the label plus the wider of type and schema, plus
        /// 20, e.g. title 120, label 90, type 50, schema 70 give 160 + 20 = 180.
        /// </summary>
        private int GetNodeTooltipWidth(INode node)
        {
            int result = 0;
            NodeStyle nodestyle = node.Style as NodeStyle;
            string nameschema = nodestyle.Object.SchemaName;
            SizeF[] sString = new SizeF[4];
            sString[0] = MeasureString(nodestyle.Object.ObjectName, Colors.FontTitle);
            sString[1] = MeasureString("Referenced by:", Colors.FontTextBold);
            sString[2] = MeasureString(nodestyle.Object.ObjectClassName, Colors.FontTextBold);
            sString[3] = MeasureString(nameschema, Colors.FontTextBold);
            if (sString[2].Width < sString[3].Width) sString[2] = sString[3];
            sString[1].Width = sString[1].Width + sString[2].Width;
            if (sString[0].Width > sString[1].Width) result = (int) sString[0].Width + 20;
            else result = (int) sString[1].Width + 20;
            return result;
        }

        /// <summary>
        /// Returns 0 when the item is neither a node nor an edge.
        /// </summary>
        private int GetTooltipHeight(IModelItem item)
        {
            int result = 0;
            if (item is INode)
            {
                INode node = Item as INode;
                result = GetNodeTooltipHeight(node);
            }

            else if (item is IEdge)
            {
                IEdge edgel = Item as IEdge;
                result = GetEdgeTooltipHeight(edgel);
            }

            return result;
        }

        /// <summary>
        /// Returns 0 for items that are neither nodes nor edges, which gives an empty tooltip size.
        /// </summary>
        private int GetTooltipWidth(IModelItem item)
        {
            int result = 0;
            if (item is INode)
            {
                INode node = Item as INode;
                result = GetNodeTooltipWidth(node);
            }

            else if (item is IEdge)
            {
                IEdge edgel = item as IEdge;
                result = GetEdgeTooltipWidth(edgel);
            }

            return result;
        }

        // Event handler for ToolTip.Draw Event
        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            // Nothing is drawn unless Item is a node or an edge.
            if (Item is INode)
            {
                INode node = Item as INode;
                DrawNodeTooltip(sender, e, node);
            }

            else if (Item is IEdge)
            {
                IEdge edge = Item as IEdge;
                DrawEdgeTooltip(sender, e, edge);
            }
        }

        // Event handler for ToolTip.Popup Event
        private void OnPopup(object sender, PopupEventArgs e)
        {
            // Stores the size for OnDraw before handing it to the tooltip window through
            // e.ToolTipSize.
            m_tooltipHeight = GetTooltipHeight(Item);
            m_tooltipWidth = GetTooltipWidth(Item);
            e.ToolTipSize = new Size(m_tooltipWidth, m_tooltipHeight);
        }

        #endregion Methods
    }
}
